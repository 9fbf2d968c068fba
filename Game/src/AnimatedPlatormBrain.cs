/*
 * Moves a platform to the right after something collides with it, then snaps it back after a
 * pause. Update records the start position on its first frame and slides the object while IsMoving
 * is set. On arrival it clears IsMoving and starts the Reverse coroutine. OnCollisionEnter plays
 * the clip and sets IsMoving.
 */
using UnityEngine;
using System.Collections;

public class AnimatedPlatormBrain : MonoBehaviour {

	public float DistanceToMove;
	public float Speed;

	private float InitialPositionX { get; set; }
	private Vector3 InitialPosition { get; set; }
	private float DestinationPoint { get; set; }
	private AudioSource AudioPlayer { get; set; }
	
	void Start () {
		AudioPlayer = GetComponent<AudioSource>();
	}
	
	void Update () {
		// A zero X means the start has not been recorded yet; the destination is the start X plus
		// DistanceToMove, e.g. start 4 and distance 6 give 10.
		if(InitialPositionX == 0) {
			InitialPositionX = transform.position.x;
			InitialPosition = transform.position;
			DestinationPoint = InitialPositionX + DistanceToMove;
		}
		if(IsMoving) {
			if(transform.position.x < DestinationPoint) {
				transform.position += Vector3.right * Speed * Time.deltaTime;
			}
			else {
				IsMoving = false;
				StartCoroutine(Reverse());
			}
		}
	}

	/// <summary>
	/// Waits two seconds, then teleports back to the recorded start; IsMoving stays false, so the
	/// next collision sends the platform out again.
	/// </summary>
	IEnumerator Reverse() {
		yield return new WaitForSeconds(2);
		transform.position = InitialPosition;
	}

	public bool IsMoving{ get; set; }

	void OnCollisionEnter(Collision collision) {
		// The clip plays on every collision, including while the platform is already moving.
		AudioPlayer.PlayOneShot(AudioPlayer.clip);
		if(!IsMoving) {
			IsMoving = true;
		}
	}
}
