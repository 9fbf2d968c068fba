/*
 * Fires the cannonball prefab through ShotHelper whenever a target is in RadarRange and
 * FireInterval has passed since the last shot. Timing uses wall-clock DateTime rather than game
 * time.
 */
using UnityEngine;
using System;

public class CannonballFactoryBrain:MonoBehaviour {
	public Rigidbody CannonBallProjectilePrefab;
	public float FireInterval;
	public float RadarRange;

	private float _FireIntervalMilliSeconds;
	private float FireIntervalMilliSeconds {
		get {
			// Computed on first use and cached; a result of zero is recomputed on every read.
			if(_FireIntervalMilliSeconds == 0){
				_FireIntervalMilliSeconds = ShotHelper.GetFireIntervalMilliSeconds(FireInterval);
			}
			return _FireIntervalMilliSeconds;
		}
	}
	private double MilliSecondsEllapsed { get; set; }
	private DateTime StartTime;
	
	void Update () {
		if(ShotHelper.TargetInRange(this.gameObject, RadarRange)){
			MilliSecondsEllapsed = ShotHelper.GetMillisecondsEllapsed(StartTime);
			if (MilliSecondsEllapsed >= FireIntervalMilliSeconds) {
				// Stamping StartTime before firing makes the next interval count from this shot.
				ResetShot();
				ShotHelper.Fire(CannonBallProjectilePrefab, transform);
			}
		}
	}
	
	private void ResetShot () {
		MilliSecondsEllapsed = 0;
		StartTime = DateTime.Now;
	}
}
