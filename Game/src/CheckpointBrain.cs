/*
 * Checkpoint that records itself as GameSession.LastCheckpoint when the player enters, plays its
 * clip and shows the shared checkpoint text for two seconds. With CanAppear off, its particles
 * show from Start. With CanAppear on, they stay hidden until a living player comes within
 * RadarRange, and Reset hides them again.
 */
using UnityEngine;
using System.Collections;

public class CheckpointBrain : MonoBehaviour {
	public float RadarRange;
	public GameObject Particles1;
	public GameObject Particles2;
	public bool CanAppear = false;

	private AudioSource AudioPlayer { get; set; }
	
	void Start() {
		AudioPlayer = GetComponent<AudioSource>();
		if(!CanAppear){
			SetParticles(true);
		}
		else{
			SetParticles(false);
		}
	}
	

	void Update () {
		if(CanAppear && Vector3.Distance(GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange 
		   && !Particles1.activeSelf && !Particles2.activeSelf && GameSession.PlayerIsAlive) {
			SetParticles(true);
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		// Only the player reaches a checkpoint. Re-entering the current checkpoint does nothing, so
		// the sound and text play once per new checkpoint.
		if(collider.name == "Player" && GameSession.LastCheckpoint != gameObject) {
			AudioPlayer.PlayOneShot(AudioPlayer.clip, 1);	
			GameSession.LastCheckpoint = gameObject;
			StartCoroutine(Display(2));
		}
	}
	
	/// <summary>
	/// Runs as a coroutine on this object; WaitForSeconds uses scaled time, so a paused game delays
	/// hiding the text.
	/// </summary>
	IEnumerator Display(int secs){
		GameSession.CheckpointText.SetActive(true);
		yield return new WaitForSeconds(secs);
		GameSession.CheckpointText.SetActive(false);
	}

	private void SetParticles(bool active) {
		Particles1.SetActive(active);
		Particles2.SetActive(active);
	}

	public void Reset() {
		if(CanAppear) {
			SetParticles(false);
		}
	}
}
