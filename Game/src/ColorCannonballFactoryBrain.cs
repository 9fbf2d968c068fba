/*
 * Colour variant of the cannonball factory. While a target is in RadarRange, it fires once
 * FireInterval has passed since the previous shot, each time picking the red, green or blue prefab
 * at random and firing it through ShotHelper.
 */
using UnityEngine;
using System;

public class ColorCannonballFactoryBrain : MonoBehaviour {
	public Rigidbody CannonBallProjectilePrefabRed;
	public Rigidbody CannonBallProjectilePrefabGreen;
	public Rigidbody CannonBallProjectilePrefabBlue;
	public float FireInterval;
	public float RadarRange;

	private float _FireIntervalMilliSeconds;
	private float FireIntervalMilliSeconds {
		get {
			// Cached after first use; a zero result is recomputed on every read.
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
				// Resetting first makes the next interval count from this shot.
				ResetShot();
				Fire ();
			}
		}
	}
	
	private void ResetShot () {
		MilliSecondsEllapsed = 0;
		StartTime = DateTime.Now;
	}

	private void Fire() {
		// Integer Random.Range excludes 4, so 1, 2 and 3 are equally likely and the default branch
		// fires nothing.
		int colorDecision = UnityEngine.Random.Range (1, 4);
		switch (colorDecision) {
		case 1: 
			ShotHelper.Fire(CannonBallProjectilePrefabRed, transform);
			break;
		case 2:
			ShotHelper.Fire(CannonBallProjectilePrefabGreen, transform);
			break;
		case 3:
			ShotHelper.Fire(CannonBallProjectilePrefabBlue, transform);
			break;
		default:
			break;
		}
	}
}
