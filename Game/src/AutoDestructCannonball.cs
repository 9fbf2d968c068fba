/*
 * Cannonball lifetime rules: it lives two seconds when a player exists and dies on hitting a
 * Killer-tagged object. On hitting the Player it dies only if its colour matches the player's, and
 * that colour is read from the spawned instance's name.
 */
using UnityEngine;

public class AutoDestructCannonball:MonoBehaviour {
	void Start() {
		if(GameSession.Player != null) {
			Destroy(gameObject, 2);
		}
		else {
			Destroy (gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {
		CheckKiller(collision);
		CheckPlayer(collision);
	}

	private void CheckPlayer(Collision collision) {
		if (collision.gameObject.name == "Player") {
			CheckPlayerCases ();
		}
	}

	private void CheckPlayerCases() {
		// Instantiated copies carry the "(Clone)" suffix, so a ball with any other name never
		// matches and is left alone.
		switch (gameObject.name) {
		case "CannonballRed(Clone)":
			CheckPlayerRed ();
			break;
		case "CannonballGreen(Clone)":
			CheckPlayerGreen ();
			break;
		case "CannonballBlue(Clone)":
			CheckPlayerBlue ();
			break;
		default:
			break;
		}
	}

	private void CheckPlayerBlue () {
		if(GameSession.PlayerBrain.PlayerColor == "blue") {
			Destroy (gameObject);
		}
	}
	
	private void CheckPlayerGreen () {
		if(GameSession.PlayerBrain.PlayerColor == "green") {
			Destroy (gameObject);
		}
	}
	
	private void CheckPlayerRed () {
		if(GameSession.PlayerBrain.PlayerColor == "red") {
			Destroy (gameObject);
		}
	}
	
	private void CheckKiller(Collision collision) {
		if(collision.gameObject.tag == "Killer") {
			Destroy(gameObject);
		}
	}
}
