/*
 * Flies a saw projectile leftward at a constant Velocity while spinning it 5 degrees per frame. It
 * removes itself after two seconds, or when it hits an object named Player, Slider or Spikes.
 */
using UnityEngine;

public class SawProjectileBrain : MonoBehaviour
{
    public float Velocity;
    
    Vector3 VelocityVector { get; set; }

    void Start()
    {
        VelocityVector = new Vector3(Velocity * -1, 0, 0);
        Destroy(gameObject, 2);
    }

    void Update()
    {
        gameObject.transform.Rotate(0, 0, 5);
    }

    void OnCollisionEnter(Collision collision)
    {
        var collidingObjectName = collision.gameObject.name;
        if (collidingObjectName == "Player" || collidingObjectName == "Slider" || collidingObjectName == "Spikes")
        {
            Destroy(gameObject);
        }
    }

	void FixedUpdate()
	{
	    // Velocity is reassigned at every physics step, so the saw keeps moving left at the same
	    // speed whatever collisions or gravity did in between.
	    GetComponent<Rigidbody>().velocity = VelocityVector;
	}
}
