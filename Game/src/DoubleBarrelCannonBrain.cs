/*
 * Fires ProjectilePrefab from this object's transform through ShotHelper.Fire whenever
 * ShotHelper.TargetInRange reports a target within RadarRange and enough time has passed since
 * StartTime. StartTime is a wall-clock DateTime that only ResetShot moves forward, and it does so
 * once per shot.
 */
using System;
using UnityEngine;

public class DoubleBarrelCannonBrain : MonoBehaviour {
	
	public Rigidbody ProjectilePrefab;
	public float FireInterval;
	public float RadarRange;
	
    /// <summary>
    /// Converted once from FireInterval by ShotHelper and then cached. Zero marks the cache as
    /// unset, so a zero result is recomputed on every read.
    /// </summary>
    private float FireIntervalMilliSeconds {
        get {
            if (_FireIntervalMilliSeconds == 0)
                _FireIntervalMilliSeconds = ShotHelper.GetFireIntervalMilliSeconds (FireInterval);
            return _FireIntervalMilliSeconds;
        }
    }
    private float _FireIntervalMilliSeconds;
    
    private double MilliSecondsEllapsed {
        get;
        set;
    }
    private DateTime StartTime;
	 
	 
	 
	 void Update () {
        if (ShotHelper.TargetInRange (gameObject, RadarRange)) {
            MilliSecondsEllapsed = ShotHelper.GetMillisecondsEllapsed (StartTime);
            
            if (MilliSecondsEllapsed >= FireIntervalMilliSeconds) {
                // The timer restarts before the shot, so the next interval counts from this shot.
                ResetShot ();
                ShotHelper.Fire (ProjectilePrefab, transform);
            }
        }
     }
     
     private void ResetShot () {
        MilliSecondsEllapsed = 0;
        StartTime = DateTime.Now;
    }
}
