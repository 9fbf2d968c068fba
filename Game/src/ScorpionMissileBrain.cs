/*
 * A homing missile. After a quarter second it turns off gravity and begins easing toward the
 * Target given through SetTarget. The easing factor grows over time, so it closes in faster and
 * faster. Hitting anything except drone-platform missiles or the scorpion drone spawns a copy of
 * Impact and removes the missile. It destroys itself after three seconds in any case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ScorpionMissileBrain : MonoBehaviour
{
	public GameObject Impact;
	private float Velocity { get { return 0.5f; } }
	
	void Start ()
	{
        // Impact is hidden at start and activated just before it is cloned on a hit, so the clone
        // starts out active.
        Impact.SetActive(false);
		OkToMove = false;
        StartCoroutine(InitiateLaunch());
		Destroy(gameObject, 3);
	}

	IEnumerator InitiateLaunch()
	{
		yield return new WaitForSeconds(0.25f);

		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		// Gravity is switched off at the same moment homing begins, so the steered flight isn't
		// pulled downward.
		rb.useGravity = false;

		OkToMove = true;
	}

	GameObject Target { get; set; }
	public void SetTarget(GameObject target)
	{
		Target = target;
	}

	void OnCollisionEnter(Collision collision)
	{
        string objectTag = collision.gameObject.tag;
        string objectName = collision.gameObject.name;

        // Prefix checks exempt the missile's own kind and its launcher, so it doesn't blow up on
        // launch.
        if (!objectTag.StartsWith("DronePlatformMissile") && !objectName.StartsWith("EVScorpionDrone"))
		{
			Impact.SetActive(true);
            Instantiate(Impact, transform.position, transform.rotation);
            Destroy(gameObject);
		}
	}

    void OnTriggerEnter(Collider collider)
    {
        string objectTag = collider.gameObject.tag;
        string objectName = collider.gameObject.name;

        if (!objectTag.StartsWith("DronePlatformMissile") && !objectName.StartsWith("EVScorpionDrone"))
        {
            Impact.SetActive(true);
            Instantiate(Impact, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

	private bool OkToMove { get; set; }
	float moveTime;
	void Update()
	{
		if (OkToMove)
		{
			// At 60 fps, moveTime grows by about 0.0083 per frame and reaches 0.5 after one
			// second, so by then each frame covers half the remaining gap. Lerp clamps the factor
			// at 1, which is reached after two seconds.
			moveTime += Time.deltaTime * Velocity;
			// Target must be set through SetTarget before the quarter-second delay ends.
			transform.position = Vector3.Lerp(transform.position,	Target.transform.position, moveTime);
		}
	}
}
