/*
 * Runs two independent effects on a ring carrying red, green and blue balls. The first runs while
 * ShotHelper.TargetInRange reports a target within RadarRange: after each RotateInterval it sets
 * the ring collider's tag from whichever ball is highest, plays the "MegaRing" clip, and starts a
 * one-second turn by a further 120 degrees about X. The second starts once the player is alive and
 * within RadarRange: it starts the three emission particle systems and fades the ring and balls in
 * together, lowering _Amount from 1 to 0 at EvolveSpeed per second. Reset undoes only the fade and
 * the particles, not the rotation or the tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EvolveRGBMegaRingBrain : MonoBehaviour {
	
	public GameObject RGBMegaRing;
	
	public GameObject RedBall;
	public GameObject GreenBall;
	public GameObject BlueBall;
	
	public GameObject RedEmmision;
	public GameObject GreenEmmision;
	public GameObject BlueEmmision;
	
	public bool DontPlayEvolveSound;
	
	public float EvolveSpeed;
	public float RadarRange;
	
	public float RotateInterval;
	
	/// <summary>
	/// Duration of each turn in seconds; RotateMe divides frame time by it to advance the blend.
	/// </summary>
	private float in_time = 1f;
	
	/// <summary>
	/// Converted once from RotateInterval by ShotHelper and cached, with zero meaning not yet
	/// computed.
	/// </summary>
	private float RotateIntervalMilliSeconds {
		get {
			if (_RotateIntervalMilliSeconds == 0)
				_RotateIntervalMilliSeconds = ShotHelper.GetFireIntervalMilliSeconds (RotateInterval);
			return _RotateIntervalMilliSeconds;
		}
	}
	private float _RotateIntervalMilliSeconds;
	
	private double MilliSecondsEllapsed {
		get;
		set;
	}
	private DateTime StartTime;
	
	private Material RingMaterial {
		get;
		set;
	}
	
	private Material RedBallMaterial {
		get;
		set;
	}
	
	private Material GreenBallMaterial {
		get;
		set;
	}
	
	private Material BlueBallMaterial {
		get;
		set;
	}

	public AudioSource EvolveAudio {
		get;
		set;
	}
	
	public AudioSource RotateAudio {
		get;
		set;
	}
	
	private ParticleSystem RedEmmisionParticles {
		get;
		set;
	}
	
	private ParticleSystem GreenEmmisionParticles {
		get;
		set;
	}
	
	private ParticleSystem BlueEmmisionParticles {
		get;
		set;
	}
	
	private Collider RingCollider {
		get;
		set;
	}

	/// <summary>
	/// Sorts the balls by world Y, highest first, and maps the top ball's name to red, green or
	/// blue. Any other name gives white, which matches no tag branch in Update.
	/// </summary>
	private Color CurrentColor {
		get {
			var orderedColoredBalls = ColoredBalls.OrderByDescending (item => item.transform.position.y);
			var orderedColoredBall = orderedColoredBalls.First ();
			var color = Color.white;
			
			switch (orderedColoredBall.name) {
			case "RedBall":
				color = Color.red;
				break;
			case "GreenBall":
				color = Color.green;
				break;
			case "BlueBall":
				color = Color.blue;
				break;
			default:
				break;
			}
			
			return color;
		}
	}

	private List<GameObject> ColoredBalls {
		get;
		set;
	}
	
	private bool AudioPlayed {
		get;
		set;
	}
	
	private float Amount {
		get;
		set;
	}
	
	private bool Appeared {
		get;
		set;
	}
	
	private bool ParticlesInitialized {
		get;
		set;
	}
	
	void Start ()
	{	
		Amount = 1f;
		this.Appeared = false;
		this.ParticlesInitialized = false;
		
		RingMaterial = RGBMegaRing.GetComponent<Renderer> ().material;
		RedBallMaterial = RedBall.GetComponent<Renderer> ().material;
		GreenBallMaterial = GreenBall.GetComponent<Renderer> ().material;
		BlueBallMaterial = BlueBall.GetComponent<Renderer> ().material;
		
		RedEmmisionParticles = RedEmmision.GetComponent<ParticleSystem> ();
		GreenEmmisionParticles = GreenEmmision.GetComponent<ParticleSystem> ();
		BlueEmmisionParticles = BlueEmmision.GetComponent<ParticleSystem> ();
		
		ColoredBalls = new List<GameObject> ();
		ColoredBalls.Add (RedBall);
		ColoredBalls.Add (GreenBall);
		ColoredBalls.Add (BlueBall);
		
		RingCollider = GetComponent<Collider> ();

		SetPartsAmount (1f);
		StopParticles ();

		// The audio sources are told apart by clip name. FirstOrDefault leaves a property null
		// when no source has that clip, and both Update and PlaySound check for null.
		var audioSources = GetComponents<AudioSource> ().ToList ();
		EvolveAudio = audioSources.Where (it => it.clip.name == "Evolve").FirstOrDefault ();
		RotateAudio = audioSources.Where (it => it.clip.name == "MegaRing").FirstOrDefault ();
	}
	
	private void SetPartsAmount (float amount)
	{
		RingMaterial.SetFloat ("_Amount", amount);
		
		RedBallMaterial.SetFloat ("_Amount", amount);
		GreenBallMaterial.SetFloat ("_Amount", amount);
		BlueBallMaterial.SetFloat ("_Amount", amount);
	}
	
	private void StartParticles ()
	{
		RedEmmisionParticles.Play ();
		GreenEmmisionParticles.Play ();
		BlueEmmisionParticles.Play ();
	}
	
	private void StopParticles ()
	{
		RedEmmisionParticles.Stop ();
		GreenEmmisionParticles.Stop ();
		BlueEmmisionParticles.Stop ();
	}
	
	void Update ()
	{
		if (ShotHelper.TargetInRange (gameObject, RadarRange)) {
			MilliSecondsEllapsed = ShotHelper.GetMillisecondsEllapsed (StartTime);
			
			if (MilliSecondsEllapsed >= RotateIntervalMilliSeconds) {

				// Each top color selects a different killer tag: red gives KillerBlue, green gives
				// KillerRed and blue gives KillerGreen. The tag is set before the turn starts, so
				// it follows the ball that was on top before this rotation.
				if (CurrentColor == Color.red) {
					RingCollider.tag = "KillerBlue";
				} else if (CurrentColor == Color.green) {
					RingCollider.tag = "KillerRed";
				} else if (CurrentColor == Color.blue) {
					RingCollider.tag = "KillerGreen";
				}

				if (RotateAudio != null) {
					RotateAudio.PlayOneShot (RotateAudio.clip);
				}

				// The timer resets right after the coroutine starts, so the next turn comes one
				// RotateInterval later.
				StartCoroutine (RotateMe ());
				ResetRotation ();
			}
		}
		
		if (!this.Appeared && Vector3.Distance (GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange && GameSession.PlayerIsAlive) {
			// The particles start once per appearance; Reset clears this flag and stops them.
			if (!this.ParticlesInitialized) {
				this.ParticlesInitialized = true;
				StartParticles ();
			}
			PlaySound ();
			Amount -= EvolveSpeed * Time.deltaTime;
			SetPartsAmount (Amount);
			this.Appeared = Amount <= 0f;
		}
	}
	
	private void PlaySound ()
	{
		if (!DontPlayEvolveSound && !AudioPlayed && EvolveAudio != null) {
			AudioPlayed = true;
			EvolveAudio.PlayOneShot (EvolveAudio.clip);
		}
	}
	
	float current_degrees { 
		get;
		set;
	}

	IEnumerator RotateMe ()
	{
		// The angle cycles through 120, 240 and 360. After 360, adding 120 gives 480, which is
		// above 360, so it wraps back to 120.
		current_degrees += 120f;
		if (current_degrees > 360f) {
			current_degrees = 120f;
		}
		Quaternion fromAngle = transform.rotation;
		Quaternion toAngle = Quaternion.Euler (current_degrees, 0f, 0f);
		float t = 0f;
		// Each frame adds frame time divided by in_time to t, so with in_time at 1 the blend from
		// the current rotation to the target lasts about one second.
		while (t < 1) {
			transform.rotation = Quaternion.Lerp (fromAngle, toAngle, t);
			yield return null;
			t += Time.deltaTime / in_time;
		}
	}

	private void ResetRotation ()
	{
		MilliSecondsEllapsed = 0;
		StartTime = DateTime.Now;
	}
	
	public void Reset ()
	{
		this.Appeared = false;
		this.AudioPlayed = false;
		this.Amount = 1f;
		SetPartsAmount (1f);
		this.ParticlesInitialized = false;
		StopParticles ();
	}
}
