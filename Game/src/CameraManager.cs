/*
 * Sets per-layer cull distances for the attached camera and turns Bloom on only when the quality
 * setting is above 1.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraManager : MonoBehaviour {
	void Start(){
		Camera camera = GetComponent<Camera>();
		float[] distances = new float[32];
		for(int i = 0; i < distances.Length ; i++){
			distances[i] = 280f;
		}
		// Layer 9 is drawn out to 5000 units; the other 31 layers cull at 280.
		distances[9] = 5000f;
		camera.layerCullDistances = distances;

		Bloom bloom = GetComponent<Bloom>();
		if(bloom != null) {
			bloom.enabled = GameSession.Config.SettingQuality > 1;
		}
	}
}
