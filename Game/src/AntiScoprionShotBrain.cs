/*
 * Homing shot that glides toward the object named EVScorpionDrone and removes itself after three
 * seconds.
 */
using UnityEngine;

public class AntiScoprionShotBrain : MonoBehaviour {
	private GameObject Target{ get; set; }
	private float moveTime;
	private float Velocity { get { return 0.5f; } }
	
	void Start () {
		Target = GameObject.Find("EVScorpionDrone");
		Destroy(gameObject, 3);		
		var rb = gameObject.GetComponent<Rigidbody>();
		rb.useGravity = false;
	}
	
	void Update () {
		// The Lerp factor grows by 0.5 per second and reaches 1 after two seconds, when the shot
		// lands on the target.
		moveTime += Time.deltaTime * Velocity;
		transform.position = Vector3.Lerp (transform.position, Target.transform.position, moveTime);
	}
}
