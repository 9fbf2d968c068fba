/*
 * Fades a platform in as the player nears. The _Amount value on its own material instance starts
 * at 1. While GameSession reports the player alive and within RadarRange, it falls by EvolveSpeed
 * per second until it reaches 0. Platforms not marked IsSafe get a random red, green or blue
 * texture and a matching object name, while safe ones are named "Platform". Reset hides the
 * platform again and, if it is not safe, picks a new color.
 */
using UnityEngine;

public class EvolvePlatform : MonoBehaviour {
	
	public Material ShaderMaterial;
	public bool IsSafe;
	public Texture RedTex;
	public Texture GreenTex;
	public Texture BlueTex;
	public float EvolveSpeed;
	public float RadarRange;
	public bool DontPlayEvolveSound;
	
	private bool AudioPlayed {
		get;
		set;
	}
	
	private float Amount {
		get;
		set;
	}

	void Start ()
	{	
		ShaderMaterial = GetComponent<Renderer> ().material;
		Amount = 1f;
		ShaderMaterial.SetFloat ("_Amount", 1f);
		this.Appeared = false;
		
		if (this.IsSafe) {
			gameObject.name = "Platform";
		} else {
			ChooseColor ();
		}
		
		EvolveAudio = GetComponent<AudioSource> ();
	}
	
	private void ChooseColor ()
	{
		// Integer Range excludes its upper bound, so this gives 1, 2 or 3, and the default case is
		// never taken.
		int randomColor = UnityEngine.Random.Range (1, 4);
		
		switch (randomColor) {
		case 1:
			ShaderMaterial.SetTexture ("_MainTex", RedTex);
			gameObject.name = "RedFloor";
			break;
		case 2:
			ShaderMaterial.SetTexture ("_MainTex", GreenTex);
			gameObject.name = "GreenFloor";
			break;
		case 3:
			ShaderMaterial.SetTexture ("_MainTex", BlueTex);
			gameObject.name = "BlueFloor";
			break;
		default:
			break;
		}
	}
	
	private bool Appeared {
		get;
		set;
	}
	
	void Update ()
	{
		if (!this.Appeared && Vector3.Distance (GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange && GameSession.PlayerIsAlive) {
			PlaySound ();
			// With EvolveSpeed 0.5, the fade takes two seconds. The last step can push Amount
			// slightly below 0, and that value goes to the shader as it is.
			Amount -= EvolveSpeed * Time.deltaTime;
			ShaderMaterial.SetFloat ("_Amount", Amount);
			this.Appeared = Amount <= 0f;
		}
	}
	
	private AudioSource EvolveAudio {
		get;
		set;
	}
	
	private void PlaySound ()
	{
		if (!DontPlayEvolveSound && !AudioPlayed && EvolveAudio != null) {
			AudioPlayed = true;
			EvolveAudio.PlayOneShot (EvolveAudio.clip);
		}
	}
	
	public void Reset ()
	{
		this.Appeared = false;
		this.AudioPlayed = false;
		this.Amount = 1f;
		ShaderMaterial.SetFloat ("_Amount", 1f);
		
		if (!this.IsSafe) {
			ChooseColor ();
		}
	}
}
