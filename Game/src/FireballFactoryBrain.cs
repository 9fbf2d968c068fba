/*
 * Fires projectiles from this object on a timer while a target is within radar range. Each Update
 * asks ShotHelper whether a target is in range and how many milliseconds have passed since
 * StartTime. When that reaches the interval, ResetShot restarts the clock before the cannon
 * animation plays and ShotHelper.Fire launches the prefab. StartTime and the cached interval are
 * the only state shared across frames.
 */
using UnityEngine;
using System;

public class FireballFactoryBrain : MonoBehaviour 
{
	public Animation LaserCannonAnim;
	public Rigidbody ProjectilePrefab;
	public float FireInterval;
	/// <summary>
	/// Caches the converted FireInterval; 0 means "not yet computed".
	/// </summary>
	private float _FireIntervalMilliSeconds = 0;
	public float RadarRange;

	private DateTime StartTime;
	private double MilliSecondsEllapsed { get; set; }
    private bool StartedFiring { get; set; }

	private float FireIntervalMilliSeconds
	{
		get
		{
			// A conversion that yields 0 is never cached, so it is recomputed on every read.
			if (_FireIntervalMilliSeconds == 0)
			{
				_FireIntervalMilliSeconds = ShotHelper.GetFireIntervalMilliSeconds(FireInterval);
			}
			return _FireIntervalMilliSeconds;
		}
	}

	void Update()
	{
        if (ShotHelper.TargetInRange(this.gameObject, RadarRange))
        {
            MilliSecondsEllapsed = ShotHelper.GetMillisecondsEllapsed(StartTime);

            if (MilliSecondsEllapsed >= FireIntervalMilliSeconds)
            {
                // Restarting the clock before firing makes the next shot wait a full interval from
                // this frame.
                ResetShot();

                LaserCannonAnim.Play();
                ShotHelper.Fire(ProjectilePrefab, transform);
            }
        }
		
	}	

	void ResetShot()
	{
        MilliSecondsEllapsed = 0;
        StartTime = System.DateTime.Now;

    }

	void Fire()
	{
		LaserCannonAnim.Play();
		Instantiate(ProjectilePrefab, transform.position, transform.rotation);
		
	}


}
