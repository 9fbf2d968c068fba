using UnityEngine;

/// <summary>
/// Copies the player's position each frame; rotation is not copied.
/// </summary>
public class PlayerAttacher : MonoBehaviour {

	public GameObject Player;
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position = Player.transform.position;
	}
}
