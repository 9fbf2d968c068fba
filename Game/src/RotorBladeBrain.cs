/*
 * Moves a spinning saw around a loop of four waypoints, and plays its audio only while the player
 * is within RadarRange. The next destination is picked by an exact position match: reaching
 * waypoint N targets N+1, and waypoint 4 wraps to 1. Out of range it stops in place and its audio
 * is stopped. Whenever the player is dead, it is snapped back to waypoint 1, heading for waypoint
 * 2.
 */
using UnityEngine;

public class RotorBladeBrain : MonoBehaviour
{
    public GameObject WayPoint1;
    public GameObject WayPoint2;
    public GameObject WayPoint3;
    public GameObject WayPoint4;
    public float RotateSpeed;
    public float TravelSpeed;
    public float RadarRange;

    /// <summary>
    /// This keeps its value between waypoints, because a match in the chain below happens only on
    /// arrival.
    /// </summary>
    private GameObject CurrentDestination { get; set; }

    private AudioSource SawPlatformAudio { get; set; }

    void Start()
    {
        SawPlatformAudio = this.GetComponent<AudioSource>();
        MoveToInitialPosition();
    }

    private void MoveToInitialPosition()
    {
        CurrentDestination = WayPoint2;
        gameObject.transform.position = WayPoint1.transform.position;
    }

    void Update()
    {
        if (!GameSession.PlayerIsAlive)
        {MoveToInitialPosition();}
        if (Vector3.Distance(transform.position, GameSession.Player.transform.position) < RadarRange)
        {
            if (!SawPlatformAudio.isPlaying)
            {SawPlatformAudio.Play();}
            // Horizontal offsets between the saw and the player, measured in each direction.
            var rel1 = transform.position.x - GameSession.Player.transform.position.x;
            var rel2 = GameSession.Player.transform.position.x - transform.position.x;

            if (((rel1 < RadarRange) || (rel2 > RadarRange)))
            {
                // Unity's Vector3 equality is an approximate comparison, and MoveTowards lands
                // exactly on the target anyway, so arrival is detected.
                if (gameObject.transform.position == WayPoint1.transform.position)
                {
                    CurrentDestination = WayPoint2;
                }
                else if (gameObject.transform.position == WayPoint2.transform.position)
                {
                    CurrentDestination = WayPoint3;
                }
                else if (gameObject.transform.position == WayPoint3.transform.position)
                {
                    CurrentDestination = WayPoint4;
                }
                else if (gameObject.transform.position == WayPoint4.transform.position)
                {
                    CurrentDestination = WayPoint1;
                }

                // Advances at TravelSpeed units per second toward the current waypoint, without
                // overshooting it.
                transform.position = Vector3.MoveTowards(gameObject.transform.position, CurrentDestination.transform.position, TravelSpeed * Time.deltaTime);

                // Spins around the z axis, scaled down by game speed in the same way as the other
                // rotating enemies.
                gameObject.transform.Rotate(0, 0, RotateSpeed / GameSession.GameSpeed);
            }
        }
        else
        {
            // Audio stops only when the player leaves the radar distance.
            if (SawPlatformAudio.isPlaying)
            {
                SawPlatformAudio.Stop();
            }
        }
    }
}
