/*
 * Fades in a seven-part ponger as the player nears, moving every part together. All seven
 * materials start with _Amount at 1 and, while GameSession reports the player alive and within
 * RadarRange, drop by EvolveSpeed per second until 0. Unless IsSafe is set, Start picks red, green
 * or blue at random, applies that texture to both ponger bodies, and gives PongerLower the
 * matching killer tag. A safe ponger's lower body is untagged instead. Reset hides the parts again
 * and picks a new color.
 */
using System;
using UnityEngine;

public class EvolveRGBPonger : MonoBehaviour {
	
	public GameObject LowerJoint;
	public GameObject MiddleSphere;
	public GameObject PongerLower;
	public GameObject LowerSphere;
	public GameObject PongerUpper;
	public GameObject UpperJoint;
	public GameObject UpperSphere;
	
	public bool DontPlayEvolveSound;
	
	public Texture RedTex;
	public Texture GreenTex;
	public Texture BlueTex;
	
	public float EvolveSpeed;
	public float RadarRange;
	public bool IsSafe;
	
	private bool AudioPlayed {
		get;
		set;
	}
	
	private Material LowerJointMaterial {
		get;
		set;
	}

	private Material MiddleSphereMaterial {
		get;
		set;
	}

	private Material PongerLowerMaterial {
		get;
		set;
	}

	private Material LowerSphereMaterial {
		get;
		set;
	}

	private Material PongerUpperMaterial {
		get;
		set;
	}

	private Material UpperJointMaterial {
		get;
		set;
	}

	private Material UpperSphereMaterial {
		get;
		set;
	}
	
	private float Amount {
		get;
		set;
	}
	
	void Start ()
	{	
		this.Appeared = false;
		Amount = 1f;
		
		// Reading Renderer.material gives each part its own material instance, so _Amount and
		// texture changes affect only this ponger.
		LowerJointMaterial = LowerJoint.GetComponent<Renderer> ().material;
		MiddleSphereMaterial = MiddleSphere.GetComponent<Renderer> ().material;
		PongerLowerMaterial = PongerLower.GetComponent<Renderer> ().material;
		LowerSphereMaterial = LowerSphere.GetComponent<Renderer> ().material;
		PongerUpperMaterial = PongerUpper.GetComponent<Renderer> ().material;
		UpperJointMaterial = UpperJoint.GetComponent<Renderer> ().material;
		UpperSphereMaterial = UpperSphere.GetComponent<Renderer> ().material;
		
		HidePonger ();
		
		if (this.IsSafe) {
			// Only PongerLower ever gets a tag; the upper body gets the texture but no tag.
			this.PongerLower.tag = "Untagged";
		} else {
			ChooseColor ();
		}
		
		EvolveAudio = GetComponent<AudioSource> ();
	}
	
	private void HidePonger ()
	{
		LowerJointMaterial.SetFloat ("_Amount", 1f);
		MiddleSphereMaterial.SetFloat ("_Amount", 1f);
		PongerLowerMaterial.SetFloat ("_Amount", 1f);
		LowerSphereMaterial.SetFloat ("_Amount", 1f);
		PongerUpperMaterial.SetFloat ("_Amount", 1f);
		UpperJointMaterial.SetFloat ("_Amount", 1f);
		UpperSphereMaterial.SetFloat ("_Amount", 1f);
	}
	
	private void ChooseColor ()
	{
		// Integer Range excludes 4, so the result is 1, 2 or 3, and the default branch is never
		// reached.
		int randomColor = UnityEngine.Random.Range (1, 4);
		
		switch (randomColor) {
		case 1:
			PongerLowerMaterial.SetTexture ("_MainTex", RedTex);
			PongerUpperMaterial.SetTexture ("_MainTex", RedTex);
			PongerLower.tag = "KillerRed";
			break;
		case 2:
			PongerLowerMaterial.SetTexture ("_MainTex", GreenTex);
			PongerUpperMaterial.SetTexture ("_MainTex", GreenTex);
			PongerLower.tag = "KillerGreen";
			break;
		case 3:
			PongerLowerMaterial.SetTexture ("_MainTex", BlueTex);
			PongerUpperMaterial.SetTexture ("_MainTex", BlueTex);
			PongerLower.tag = "KillerBlue";
			break;
		default:
			break;
		}
	}
	
	void Update ()
	{
		if (!this.Appeared && Vector3.Distance (GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange && GameSession.PlayerIsAlive) {
			PlaySound ();
			// With EvolveSpeed 0.25, the parts take four seconds to appear. Appeared stops further
			// updates once Amount reaches 0 or below.
			Amount -= EvolveSpeed * Time.deltaTime;
			LowerJointMaterial.SetFloat ("_Amount", Amount);
			MiddleSphereMaterial.SetFloat ("_Amount", Amount);
			PongerLowerMaterial.SetFloat ("_Amount", Amount);
			LowerSphereMaterial.SetFloat ("_Amount", Amount);
			PongerUpperMaterial.SetFloat ("_Amount", Amount);
			UpperJointMaterial.SetFloat ("_Amount", Amount);
			UpperSphereMaterial.SetFloat ("_Amount", Amount);
			this.Appeared = Amount <= 0f;
		}
	}
	
	private AudioSource EvolveAudio {
		get;
		set;
	}
	
	void PlaySound ()
	{
		// The sound plays on the first frame of the fade only. AudioPlayed stays true until Reset,
		// and a missing AudioSource simply skips it.
		if (!DontPlayEvolveSound && !AudioPlayed && EvolveAudio != null) {
			AudioPlayed = true;
			EvolveAudio.PlayOneShot (EvolveAudio.clip);
		}
	}
	
	private bool Appeared {
		get;
		set;
	}
	
	/// <summary>
	/// Reset leaves PongerLower's current tag in place; only a non-safe ponger gets a fresh one
	/// through ChooseColor.
	/// </summary>
	public void Reset ()
	{
		this.Appeared = false;
		this.AudioPlayed = false;
		this.Amount = 1f;
		HidePonger ();
		
		if (!this.IsSafe) {
			ChooseColor ();
		}
	}
}
