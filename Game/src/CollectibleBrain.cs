/*
 * Collectible that is shown only while the player is within RadarRange. When the player touches
 * it, it deactivates itself and adds GameSession.CollectibleValue to the stage score.
 */
using UnityEngine;

public class CollectibleBrain : MonoBehaviour {
	public float RadarRange;
	public GameObject SparkleParticles;
	public GameObject SparkleParticlesSecondary;

	void Update() {
		// A RadarRange of zero or less leaves the renderers in whatever state they already have.
		if(RadarRange > 0) {
			if(Vector3.Distance(GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange) {
				gameObject.GetComponent<MeshRenderer>().enabled = true;
				SparkleParticles.GetComponent<ParticleRenderer>().enabled = true;
				SparkleParticlesSecondary.GetComponent<ParticleRenderer>().enabled = true;
			}
			else {
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				SparkleParticles.GetComponent<ParticleRenderer>().enabled = false;
				SparkleParticlesSecondary.GetComponent<ParticleRenderer>().enabled = false;
			}
		}
	}

	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name == "Player") {
			// Deactivating stops further triggers and Update calls, so each pickup scores once.
			gameObject.SetActive(false);
			GameSession.StageScore += GameSession.CollectibleValue;
		}
	}
}
