/*
 * Fires a pair of saw projectiles, one from the upper and one from the lower spawn point, when the
 * player is in range and to the left. It fires at most one pair per FireInterval. Timing uses
 * wall-clock time through ShotHelper. StartTime is reset at each shot, and the elapsed
 * milliseconds are compared with the interval scaled by game speed.
 */
using System;
using UnityEngine;

public class SawFactoryBrain : MonoBehaviour
{
	public GameObject LowerSpawnPoint;
	public GameObject UpperSpawnPoint;
	public GameObject Saw;
    public float FireInterval;
    float _FireIntervalMilliSeconds;
    public float RadarRange;

    float FireIntervalMilliSeconds
    {
        get
        {
            // The interval is computed lazily, with zero meaning "not yet computed". A result of
            // zero is therefore recomputed on every read.
            if (_FireIntervalMilliSeconds == 0)
            {
                _FireIntervalMilliSeconds = ShotHelper.GetFireIntervalMilliSeconds(FireInterval);
            }
            return _FireIntervalMilliSeconds;
        }
    }

    /// <summary>
    /// Before the first shot this holds the default DateTime. The elapsed time is then huge, so the
    /// first pair fires as soon as the player comes into range.
    /// </summary>
    DateTime StartTime;
    double MilliSecondsEllapsed { get; set; }

	private AudioSource AudioPlayer { get; set; }
	
	void Start()
	{
        UpperSawQuaternion = new Quaternion(0, 90, 90, 0);
        LowerSawQuaternion = new Quaternion(0, 90, -90, 0);
	    MilliSecondsEllapsed = FireIntervalMilliSeconds;
		AudioPlayer = this.GetComponent<AudioSource>();
	}

	void Update()
	{
        if (ShotHelper.TargetInRange(gameObject, RadarRange))
        {
            MilliSecondsEllapsed = ShotHelper.GetMillisecondsEllapsed(StartTime);
            if (MilliSecondsEllapsed >= FireIntervalMilliSeconds)
            {
                // The timer resets before firing, so the next pair waits a full interval from this
                // moment.
                ResetShot();
                Fire();
            }
        }
    }

    private void ResetShot()
    {
        MilliSecondsEllapsed = 0;
        StartTime = System.DateTime.Now;
    }

    private Quaternion UpperSawQuaternion { get; set; }
    private Quaternion LowerSawQuaternion { get; set; }
	private void Fire()
	{
		// Plays whatever clip is assigned to this object's AudioSource.
		AudioPlayer.PlayOneShot(AudioPlayer.clip);
        ShotHelper.Fire(Saw.GetComponent<Rigidbody>(), UpperSpawnPoint.transform.position, UpperSawQuaternion);
        ShotHelper.Fire(Saw.GetComponent<Rigidbody>(), LowerSpawnPoint.transform.position, LowerSawQuaternion);
	}
}
