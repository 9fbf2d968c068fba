/*
 * Bounces the player off a ponger: on contact with an object named Player it plays the optional
 * animation and its clip, then pushes the player sideways and up if the ponger's color fits.
 */
using UnityEngine;

public class PongerBrain : MonoBehaviour {

    public float PongSpeed;
    public float UpSpeed;
    public Animation PongAnimation;

    private AudioSource AudioPlayer {
        get; set;
    }

    private Rigidbody _PlayerRigidbody;

    /// <summary>
    /// The player's Rigidbody is fetched from GameSession.Player on first use and cached.
    /// </summary>
    private Rigidbody PlayerRigidbody {
        get {
            if (_PlayerRigidbody == null) {
                _PlayerRigidbody = GameSession.Player.GetComponent<Rigidbody>();
            }

            return _PlayerRigidbody;
        }
    }

    // Use this for initialization
    void Start() {
        AudioPlayer = GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.name == "Player") {
            PlayAnimation();
            PlaySound();
            HandleBoost();
        }
    }

    private void HandleBoost() {
        // For PlayerColor "red" the target is "redponger", which matches an object named RedPonger
        // in any letter case; PongerLower boosts whatever the color.
        string matchingPongerName = GameSession.PlayerBrain.PlayerColor + "ponger";
        if (matchingPongerName == gameObject.name.ToLower() || gameObject.name == "PongerLower") {
            // Left times negative PongSpeed pushes along positive x.
            PlayerRigidbody.AddForce(Vector3.left * -PongSpeed);
            PlayerRigidbody.AddForce(Vector3.up * UpSpeed);
        }
    }

    private void PlaySound() {
        AudioPlayer.PlayOneShot(AudioPlayer.clip, 1.0f);
    }

    private void PlayAnimation() {
        if (PongAnimation != null) {
            PongAnimation.Play();
        }
    }
}
