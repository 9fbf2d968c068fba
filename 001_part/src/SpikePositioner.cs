using System.Collections;
using UnityEngine;

/// <summary>
/// Pushes spikes toward Destination when the player approaches from the left, then pulls them back
/// after ReturnDelay seconds.
/// </summary>
public class SpikePositioner : MonoBehaviour
{
    public Transform Destination;
    public float Speed;
    public float RadarRange;

    private Vector3 InitialPosition;

    public int ReturnDelay;

    void Start()
    {
        InitialPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        AudioPlayer = GetComponent<AudioSource>();
    }
    private AudioSource AudioPlayer { get; set; }
    private bool IsAudioPlayingOrigin { get; set; }
    private bool IsAudioPlayingDestination { get; set; }

    void Update()
    {
        if (GameSession.Player.transform.position.x < Destination.position.x)
	    {
	        if ((Destination.position.x - GameSession.Player.transform.position.x) < RadarRange)
	        {
                transform.position = Vector3.MoveTowards(transform.position, Destination.position, Speed * Time.deltaTime);

	            if (!IsAudioPlayingDestination)
	            {
                    AudioPlayer.PlayOneShot(AudioPlayer.clip);
	                IsAudioPlayingDestination = true;
	            }
	        }
	    }

        // Back to origin
        if (transform.position.x == Destination.position.x)
        {
            StartCoroutine(Reverse());
            IsAudioPlayingOrigin = false;
        }

        // Back to origin
        if (transform.position.x == InitialPosition.x)
        {
            IsAudioPlayingDestination = false;
        }
    }

    IEnumerator Reverse()
    {
        // Each coroutine makes a single step back after the delay, so the return distance depends
        // on how many were started.
        yield return new WaitForSeconds(ReturnDelay);

        if (!IsAudioPlayingOrigin)
        {
            AudioPlayer.PlayOneShot(AudioPlayer.clip);
            IsAudioPlayingOrigin = true;
        }
        
        // Return is twice the outgoing speed.
        transform.position = Vector3.MoveTowards(transform.position, InitialPosition, (Speed * 2) * Time.deltaTime);
    }

    public void MoveToInitialPosition()
    {
        // One step per call at four times the speed; callers must call repeatedly to get fully
        // back.
        transform.position = Vector3.MoveTowards(transform.position, InitialPosition, (Speed * 4) * Time.deltaTime);
    }
}
