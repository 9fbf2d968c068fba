/*
 * Lifts the object straight up at Speed units per second after something collides with it, playing
 * the AudioSource's clip on every collision. It stops once it is DistanceToMove above its starting
 * height, and two seconds later the Reverse coroutine puts it back at the start position in one
 * step.
 */
using System.Collections;
using UnityEngine;

public class EnergyVerseElevatorBrain : MonoBehaviour {
	
	public float DistanceToMove;
	public float Speed;
	
	private float InitialPositionY {
		get;
		set;
	}
	
	private Vector3 InitialPosition {
		get;
		set;
	}
	
	private float DestinationPoint {
		get;
		set;
	}
	
	private AudioSource AudioPlayer {
		get;
		set;
	}
	
	void Start ()
	{
		AudioPlayer = GetComponent<AudioSource> ();
	}
	
	void Update ()
	{
		
		// The start pose is captured on the first Update, with a Y of zero standing for "not yet
		// captured".
		if (InitialPositionY == 0) {
			InitialPositionY = transform.position.y;
			InitialPosition = transform.position;
			DestinationPoint = InitialPositionY + DistanceToMove;
		}
		
		if (this.IsMoving) {
			if (transform.position.y < DestinationPoint) {
				transform.position += Vector3.up * Speed * Time.deltaTime;
			} else {
				this.IsMoving = false;
				StartCoroutine (Reverse ());
			}
		}
	}
	
	IEnumerator Reverse ()
	{
		yield return new WaitForSeconds (2.0f);
		transform.position = InitialPosition;
	}
	
	public bool IsMoving {
		get;
		set;
	}
	
	void OnCollisionEnter (Collision collision)
	{
		AudioPlayer.PlayOneShot (AudioPlayer.clip);
		if (!this.IsMoving) {
			this.IsMoving = true;
		}
	}
}
