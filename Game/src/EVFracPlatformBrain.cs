/*
 * Explodes the platform when a trigger collider tagged "DronePlatformMissile" enters. It plays the
 * AudioSource's clip, hides the solid and wireframe, shows the inside filler, turns off the
 * particles, and releases every child named "Pieces…" to physics with its collider and renderer
 * on. Exploded keeps this to a single time until EVFracPlatform.ResetPieces clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EVFracPlatformBrain : MonoBehaviour {
	
	public GameObject FractureSolid;
	public GameObject FractureSolidWireframe;
	public GameObject InsideFiller;
	public GameObject Particles;
	
	private List<GameObject> Fractures {
		get;
		set;
	}
	
	void Start ()
	{
		AudioPlayer = GetComponent<AudioSource> ();
		this.Fractures = new List<GameObject> ();
		this.Exploded = false;
		
		for (int i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild (i).gameObject;
			if (child.name.StartsWith ("Pieces")) {
				this.Fractures.Add (child);
			}
		}
	}
	
	private AudioSource AudioPlayer {
		get;
		set;
	}
	
	public bool Exploded {
		get;
		set;
	}
	
	void OnTriggerEnter (Collider collider)
	{
		// Objects whose name starts with "Pieces" never set off the explosion, whatever their tag.
		if (collider.gameObject.tag == "DronePlatformMissile" && !collider.gameObject.name.StartsWith ("Pieces") && !this.Exploded) {
			this.Exploded = true;
			this.AudioPlayer.PlayOneShot (this.AudioPlayer.clip);
			FractureSolid.GetComponent<MeshRenderer> ().enabled = false;
			FractureSolidWireframe.GetComponent<MeshRenderer> ().enabled = false;
			InsideFiller.GetComponent<MeshRenderer> ().enabled = true;
			Particles.SetActive (false);
			
			foreach (var item in this.Fractures) {
				item.GetComponent<Collider> ().enabled = true;
				item.GetComponent<MeshRenderer> ().enabled = true;
				item.GetComponent<Rigidbody> ().isKinematic = false;
			}
		}
	}
}
