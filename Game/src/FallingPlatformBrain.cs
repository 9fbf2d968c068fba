/*
 * When an object named exactly "Player" enters the trigger, plays the AudioSource's clip and hands
 * every "Fracture…" child to physics by enabling its collider and making its Rigidbody
 * non-kinematic. No flag guards this, so each new entry repeats it, sound included.
 */
using System.Collections.Generic;
using UnityEngine;

public class FallingPlatformBrain : MonoBehaviour {
	
	private AudioSource AudioPlayer {
		get;
		set;
	}
	
	void Start ()
	{
		AudioPlayer = GetComponent<AudioSource> ();
		this.Fractures = new List<GameObject> ();
		
		for (int i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild (i).gameObject;
			if (child.name.StartsWith ("Fracture")) {
				this.Fractures.Add (child);
			}
		}
	}
	
	private List<GameObject> Fractures {
		get;
		set;
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.name == "Player") {
			this.AudioPlayer.PlayOneShot (this.AudioPlayer.clip);
			foreach (var item in this.Fractures) {
				item.GetComponent<Collider> ().enabled = true;
				item.GetComponent<Rigidbody> ().WakeUp ();
				item.GetComponent<Rigidbody> ().isKinematic = false;
			}
		}
	}
}
