/*
 * Scrolls the main texture horizontally at 0.5 per second of game time, so the offset reaches 1.5
 * after 3 seconds.
 */
using UnityEngine;

public class PlatformTextureScoller : MonoBehaviour
{
	float scrollSpeedx = 0.5f;
	float scrollSpeedy = 0.0f;
	
	private Material material
	{
		get;
		set;
	}
	void Start() {
		// Reading .material gives this renderer its own material instance, so only this object
		// scrolls.
		material = GetComponent<Renderer>().material;
	}
	
	void Update () {
		var offsetx = Time.time * scrollSpeedx;
		var offsety = Time.time * scrollSpeedy;
		material.SetTextureOffset("_MainTex", new Vector2(offsetx, offsety));
	}
}
