/*
 * Slides a spike object to Destination when the player is left of it and within RadarRange. After
 * ReturnDelay seconds it brings the spike back to its start at double speed. IsReturning keeps it
 * to one Reverse coroutine per trip. The two audio flags allow one clip play going out and one
 * coming back, and they are re-armed at each end of the trip.
 */
using System.Collections;
using UnityEngine;

public class SpikePositioner : MonoBehaviour
{
    public Transform Destination;
    public float Speed;
    public float RadarRange;

    private Vector3 InitialPosition;

    public int ReturnDelay;

    void Start()
    {
        // Captured once, so both the return trip and the end-of-trip checks compare against the
        // spawn point.
        InitialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        AudioPlayer = GetComponent<AudioSource>();
    }
    private AudioSource AudioPlayer { get; set; }
    private bool IsAudioPlayingOrigin { get; set; }
    private bool IsAudioPlayingDestination { get; set; }
    private bool IsReturning { get; set; }

    void Update()
    {
        if (GameSession.Player.transform.position.x < Destination.position.x)
	    {
	        if ((Destination.position.x - GameSession.Player.transform.position.x) < RadarRange)
	        {
                // Moves at Speed units per second. MoveTowards lands exactly on Destination, which
                // the exact x check below relies on.
                transform.position = Vector3.MoveTowards(transform.position, Destination.position, Speed * Time.deltaTime);

	            if (!IsAudioPlayingDestination)
	            {
                    AudioPlayer.PlayOneShot(AudioPlayer.clip);
	                IsAudioPlayingDestination = true;
	            }
	        }
	    }

        // Back to origin
        if (transform.position.x == Destination.position.x && !IsReturning)
        {
            // Set before the coroutine starts, so later frames spent at the destination don't
            // start another one.
            IsReturning = true;
            StartCoroutine(Reverse());
            IsAudioPlayingOrigin = false;
        }

        // Back to origin
        if (transform.position.x == InitialPosition.x)
        {
            // Reaching the start x re-arms the outbound sound for the next trip.
            IsAudioPlayingDestination = false;
        }
    }

    IEnumerator Reverse()
    {
        // One coroutine per trip brings the spikes back after the delay, a step each frame.
        yield return new WaitForSeconds(ReturnDelay);

        if (!IsAudioPlayingOrigin)
        {
            AudioPlayer.PlayOneShot(AudioPlayer.clip);
            IsAudioPlayingOrigin = true;
        }
        
        while (true)
        {
            // The return runs at twice the outbound speed: Speed 3 returns at 6 units per second.
            transform.position = Vector3.MoveTowards(transform.position, InitialPosition, (Speed * 2) * Time.deltaTime);
            // An exact x match ends the loop, because MoveTowards lands exactly on
            // InitialPosition.
            if (transform.position.x == InitialPosition.x) break;
            yield return null;
        }
        IsReturning = false;
    }

    public void MoveToInitialPosition()
    {
        // Moves only one step, at four times Speed, so the caller must call it every frame to get
        // all the way back.
        transform.position = Vector3.MoveTowards(transform.position, InitialPosition, (Speed * 4) * Time.deltaTime);
    }
}
