/*
 * Makes this object's position the spawn point and brings the player back after death. Update sees
 * a dead player not yet respawned, plays a sound, and sets Respawned so this happens only once. It
 * then moves here and starts Spawn.
 */
using System.Collections;
using UnityEngine;

public class LifeController : MonoBehaviour {

	public GameObject PlayerRef;
	
	private GameObject SpawnFX
	{
		get;
		set;
	}

	private AudioSource AudioPlayer
	{
		get;
		set;
	}
	// Use this for initialization
	void Start () {
		GameSession.SpawnPoint = gameObject.transform.position;
		AudioPlayer = GetComponent<AudioSource> ();
		PlayerRef.SetActive (true);
		SpawnFX = GameObject.Find ("SpawnFX");
	}
	
	void Update () {
		if (!GameSession.PlayerBrain.Alive && !GameSession.Respawned) {
			AudioPlayer.PlayOneShot(AudioPlayer.clip,1.0F);
			GameSession.Respawned = true;
			gameObject.transform.position = GameSession.SpawnPoint;
			StartCoroutine (Spawn ());
		}
	}
	
	/// <summary>
	/// After one second, replays the spawn effect, respawns the player and moves it here. After two
	/// more seconds it reactivates the player. Turning SpawnFX off before on forces a new enable
	/// even if it was still active.
	/// </summary>
	IEnumerator Spawn() {
		yield return new WaitForSeconds(1);
		SpawnFX.SetActive (false);
		SpawnFX.SetActive (true);
		GameSession.PlayerBrain.Spawn ();
		GameSession.Player.transform.position = gameObject.transform.position;
		yield return new WaitForSeconds(2);
		GameSession.Player.SetActive (true);
	}
}
