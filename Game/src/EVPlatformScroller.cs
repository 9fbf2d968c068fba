/*
 * Scrolls the main texture by setting its offset to total game time times each speed. At the
 * default 0.025, the offset reaches 1, one full repeat, after 40 seconds.
 */
using UnityEngine;

public class EVPlatformScroller : MonoBehaviour {
	
	public float scrollSpeedx = 0.025f;
	public float scrollSpeedy = 0.025f;
	
	private Renderer EV_renderer {
		get;
		set;
	}
	
	void Start ()
	{
		EV_renderer = GetComponent<Renderer> ();
	}
	
	void Update ()
	{
		float offsetx = Time.time * scrollSpeedx;
		float offsety = Time.time * scrollSpeedy;
		
		EV_renderer.material.SetTextureOffset ("_MainTex", new Vector2 (offsetx, offsety));
	}
}
