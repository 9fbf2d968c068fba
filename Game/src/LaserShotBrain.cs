/*
 * Moves a shot along negative x at a fixed speed, setting its velocity again on every physics
 * step. The shot is destroyed after SelfDestruct seconds or when it hits Player, Slider or Spikes.
 */
using UnityEngine;

public class LaserShotBrain : MonoBehaviour {
	public float Velocity;

	public float SelfDestruct = 2.5f;
	
	private Vector3 VelocityVector
	{
		get;
		set;
	}
	
	
	
	void Start () {
		// A Velocity of 20 gives (-20,0,0).
		VelocityVector = new Vector3(Velocity*(-1.0f),0,0);
		Destroy (gameObject, SelfDestruct);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		var collidingObjectName = collision.gameObject.name;
		
		if (collidingObjectName == "Player" || collidingObjectName == "Slider" || collidingObjectName == "Spikes")
		{
			Destroy(gameObject);
		}
	}
	
	void FixedUpdate () {
		GetComponent<Rigidbody>().velocity = VelocityVector;
	}
}
