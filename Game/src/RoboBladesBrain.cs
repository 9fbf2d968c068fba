/*
 * Drives a hovering blade enemy. Each frame it spins two blade objects in opposite directions.
 * Once the player is left of LandDestination, within RadarRange and alive, it flies toward that
 * point, and after landing it can walk further left. Start records the spawn point and works out
 * the walk target. IsLanded and the audio flags limit the approach sound to one play per approach.
 * Reset puts the enemy back at its spawn so the cycle can run again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoboBladesBrain : MonoBehaviour
{
    public bool CanWalk;

    public GameObject UpperBlades;
    public GameObject LowerBlades;
    public float UpperRotationSpeed;
    public float LowerRotationSpeed;

    public Transform LandDestination;

    public float FlyingSpeed;

    public float WalkingSpeed;

    public float RadarRange;

    private Vector3 InitialPosition;

    public AudioClip RoboBladesSound;

	public float WalkDistance;

    private Vector3 WalkDestination { get; set; }

    void Start()
    {
        IsLanded = false;
        AudioPlayer = this.GetComponent<AudioSource>();
        InitialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
	    // The walk target is WalkDistance units left of the landing point: landing at x = 50 with
	    // WalkDistance 8 gives x = 42, with the same y and z.
	    WalkDestination = new Vector3(LandDestination.transform.position.x - WalkDistance, LandDestination.transform.position.y, LandDestination.transform.position.z);
    }

    private bool IsAudioPlayingOrigin { get; set; }

    private bool IsAudioPlayingDestination { get; set; }

    private bool IsLanded { get; set; }

    private AudioSource AudioPlayer { get; set; }

    void Update()
    {
        // Dividing by GameSession.GameSpeed means a higher game speed gives a smaller rotation per
        // frame. The lower blades are negated so they spin the other way.
        UpperBlades.transform.Rotate(0, UpperRotationSpeed / GameSession.GameSpeed, 0);
        LowerBlades.transform.Rotate(0, LowerRotationSpeed / GameSession.GameSpeed * -1, 0);

        if (GameSession.Player.transform.position.x < LandDestination.position.x)
        {
            if ((LandDestination.position.x - GameSession.Player.transform.position.x) < RadarRange && GameSession.PlayerIsAlive)
            {
                if (!IsLanded)
                {
                    // MoveTowards never overshoots, so the x position ends up exactly equal to the
                    // landing x, which the landed check below depends on.
                    transform.position = Vector3.MoveTowards(transform.position, LandDestination.position, FlyingSpeed * Time.deltaTime);

                    if (!IsAudioPlayingDestination)
                    {
                        AudioPlayer.PlayOneShot(RoboBladesSound);
                        IsAudioPlayingDestination = true;
                    }
                }
            }
        }

        // Landed
        if (!IsLanded)
        {
            // An exact float comparison works here only because MoveTowards lands exactly on its
            // target.
            if (transform.position.x == LandDestination.position.x)
            {
                IsLanded = true;
                IsAudioPlayingOrigin = false;
            }
        }

	    if (IsLanded && CanWalk)
	    {
				// Walking starts only after landing and only when CanWalk is set. It steps toward
				// the precomputed walk target at WalkingSpeed per second.
				gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position,
					WalkDestination, WalkingSpeed * Time.deltaTime);
	    }

		// Back to origin
		if (transform.position.x == InitialPosition.x)
		{
			// Reaching the spawn x re-arms the approach sound and snaps y and z back to the spawn
			// point as well.
			IsAudioPlayingDestination = false;
			transform.position = InitialPosition;
		}
	}

    public void Reset()
    {
        // Clearing IsLanded and the sound flag lets the next approach fly and play audio again.
        transform.position = InitialPosition;
        IsLanded = false;
        IsAudioPlayingDestination = false;
    }
}
