using UnityEngine;

/// <summary>
/// Offset grows with Time.time, so the texture keeps scrolling and relies on wrap mode to repeat.
/// </summary>
public class PlanetTextureScroll : MonoBehaviour {
	private Renderer renderer
	{
		get;
		set;
	}
	public float scrollSpeedx = 0.025f;
	public float scrollSpeedy = 0.025f;
	
	// Use this for initialization
	void Start () {
		renderer = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		var offsetx = Time.time * scrollSpeedx;
		var offsety = Time.time * scrollSpeedy;
		renderer.material.SetTextureOffset(
			"_MainTex",
			new Vector2(offsetx, offsety));
	}
}
