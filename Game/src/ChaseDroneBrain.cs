/*
 * Flying drone that hovers at an oscillating offset from the player and fires colour-coded
 * missiles at the player after a visible laser aim. It also launches missiles at DroneTarget
 * platforms ahead of the player, and it is destroyed after three AntiScorpionShot hits. Start
 * gathers the targets, the LaserCannon and the laser LineRenderer, and hands the FiredAt list to
 * GameSession. Each Update, while the player exists and time is not paused, updates the offsets
 * and moves and turns the drone. Once the player has respawned, it runs the enabled attacks.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

public class ChaseDroneBrain : MonoBehaviour {
	public GameObject ReleasedProjectile;
	public GameObject RedProjectile;
	public GameObject GreenProjectile;
	public GameObject BlueProjectile;
	public GameObject Barrel;
	public GameObject Launcher;
	public bool ShootPlayer;
	public bool ShootPlatforms;
	public bool IsAhead;
	private float X;
	private float Y;
	private float Z;
	public float ShootRange;
	public GameObject Fire1;
	public GameObject Fire2;
	public GameObject DestroyedScorpion;

	public AudioClip ShootPlayerSound;
	public AudioClip ShootPlatformSound;
	public AudioClip LaserAimingSound;
	public AudioClip ScorpionExplosionSound;

	private GameObject Player{ get; set; }
	private float Smooth { get; set; }
	private List<GameObject> Targets { get; set; }
	private GameObject LaserCannon { get; set; }
	private LineRenderer LaserBeam { get; set; }
	private AudioSource ScorpionAudio { get; set; }

	void Start () {
		ScorpionAudio = GetComponent<AudioSource>();
		Targets = new List<GameObject>();
		Player = GameSession.Player;
		Smooth = 5;
		Y = y_base;
		Z = 0.0f;
		// FiredAt records platforms already shot at; Update clears it when the player dies, so
		// those platforms can be targeted again.
		FiredAt = new List<GameObject>();
		GameSession.SetFracturedPlatformsShotAt(FiredAt);
		Targets = GameObject.FindGameObjectsWithTag("DroneTarget").ToList();
		// With NextShot 3, the first aim can begin once more than 2 whole seconds have passed
		// since Start.
		LastShot = DateTime.Now;
		NextShot = 3;
		LaserCannon = GameObject.Find("LaserCannon").gameObject;
		LaserBeam = Barrel.GetComponent<LineRenderer>();
	}

	private float x_step { get { return 0.1f; } }
	private float x_range { get { return 5.0f; } }
	private bool x_flag = false;
	private float x_base{ get { return IsAhead ? 25 : 15; } }
	/// <summary>
	/// X grows by x_step each frame. When the drone passes player X + x_base + 5 the direction
	/// flips and X restarts at 0.1, and it flips back below x_base - 5. With IsAhead, x_base is 25,
	/// so the drone sweeps between about 20 and 30 units ahead of the player.
	/// </summary>
	private void CalculateX(){
		X += x_step;
		if(transform.position.x >= Player.transform.position.x + x_base + (x_range)) {
			x_flag = true;
			X = x_step;
		}

		if(transform.position.x <= Player.transform.position.x + x_base - x_range) {
			x_flag = false;
			X = x_step;
		}
	}
	
	private float SetX(float pos_x) {
		// Lerping with t = deltaTime moves only a small part of the way toward the swinging target
		// each frame.
		pos_x = x_flag ? 
			Mathf.Lerp (transform.position.x, Player.transform.position.x + x_base - X,  Time.deltaTime) 
				: Mathf.Lerp (transform.position.x, Player.transform.position.x + x_base + X,  Time.deltaTime);
		return pos_x;
	}
	
	private float y_step { get { return 0.05f; } }
	private float y_range { get { return 0.5f; } }
	private bool y_flag = false;
	private float y_base{ get { return IsAhead ? 5 : 5; } }
	/// <summary>
	/// Same swing as X but vertical: a band of ±0.5 around 5 units above the player, stepping 0.05
	/// per frame.
	/// </summary>
	private void CalculateY(){
		Y += y_step;
		if(transform.position.y >= Player.transform.position.y + y_base + (y_range)) {
			y_flag = true;
			Y = y_step;
		}
		
		if(transform.position.y <= Player.transform.position.y + y_base - y_range) {
			y_flag = false;
			Y = y_step;
		}
	}
	
	private float SetY(float pos_y) {
		pos_y = y_flag ? 
			Mathf.Lerp (transform.position.y, Player.transform.position.y + y_base - Y,  Time.deltaTime) 
				: Mathf.Lerp (transform.position.y, Player.transform.position.y + y_base + Y,  Time.deltaTime);
		return pos_y;
	}
	
	private float z_step { get { return 0.1f; } }
	private float z_range { get { return IsAhead ? 10.0f : 0.0f; } }
	private bool z_flag = false;
	private float z_base{ get { return IsAhead ? 0 : 45; } }
	private void CalculateZ(){
		// When ahead, the bounds are world Z +10 and -10 rather than offsets from the player.
		// Otherwise Z is held at 25 and z_flag is not touched, so SetZ aims at player Z + 25.
		if(IsAhead) {
			Z += z_step;
			if(transform.position.z >= z_range) {
				z_flag = true;
				Z = 0;
			}
			
			if(transform.position.z <= z_range * -1.0f){
				z_flag = false;
				Z = 0;
			}
		}
		else{
			Z = 25;
		}
	}
	
	private float SetZ(float pos_z) {
		pos_z = z_flag ? 
			Mathf.Lerp (transform.position.z, Player.transform.position.z - Z,  Time.deltaTime) 
				: Mathf.Lerp (transform.position.z, Player.transform.position.z + Z,  Time.deltaTime);
		return pos_z;
	}

	//Platform Shots
	private List<GameObject> FiredAt { get; set; }
	private GameObject CurrentTarget { get; set; }

	private void LaunchToPlatforms() {
		// Candidates are DroneTarget objects within ShootRange of the player, further along X than
		// the player, and not yet in FiredAt; each gets one missile and is recorded.
		var targets = Targets.Where (item => Vector3.Distance (Player.transform.position, item.transform.position) < ShootRange 
		                                  		 && item.transform.position.x > Player.transform.position.x
		                                  		 && !FiredAt.Contains(item)).ToList();
		foreach (var target in targets) {
			FiredAt.Add(target);
			ReleaseToPlatform(target);
		}
	}

	private void ReleaseToPlatform (GameObject target) {
		ScorpionAudio.PlayOneShot(ShootPlatformSound);
		
		// The missile spawns at the Launcher but with the drone's rotation, and SetTarget hands it
		// the platform.
		var releasedProjectile = Instantiate(ReleasedProjectile, Launcher.transform.position, transform.rotation) as GameObject;
		
		ScorpionMissileBrain projectileBrain = releasedProjectile.GetComponent<ScorpionMissileBrain>();
		
		projectileBrain.SetTarget(target);
	}
	
	private void ReleaseToPlayer () {
		ScorpionAudio.PlayOneShot(ShootPlayerSound);
		GameObject releasedProjectile = null;
		// ColorDecision was chosen when aiming began, so the missile colour matches the laser tint
		// the player saw.
		switch (ColorDecision) {
		case 1:
			releasedProjectile = Instantiate(RedProjectile, LaserCannon.transform.position, LaserCannon.transform.rotation) as GameObject;
			break;
		case 2:
			releasedProjectile = Instantiate(GreenProjectile, LaserCannon.transform.position, LaserCannon.transform.rotation) as GameObject;
			break;
		case 3:
			releasedProjectile = Instantiate(BlueProjectile, LaserCannon.transform.position, LaserCannon.transform.rotation) as GameObject;
			break;
		default:
			break;
		}
		
		ScorpionMissileBrain projectileBrain = releasedProjectile.GetComponent<ScorpionMissileBrain>();
		
		projectileBrain.SetTarget(Player);
	}

	//Player Shots
	private DateTime LastShot { get; set; }
	private int NextShot { get; set; }
	private int ColorDecision { get; set; }
	private bool Aiming { get; set; }

	private void Shoot() {
		// TimeSpan.Seconds counts whole seconds. With NextShot 3, aiming starts once it exceeds 2
		// (at 3 s) and the shot fires once it exceeds 3 (at 4 s), giving one second of visible
		// aim.
		if((DateTime.Now - LastShot).Seconds > NextShot - 1 && !Aiming) {
			// Integer Random.Range excludes the maximum, so this yields 1, 2 or 3: red, green or
			// blue.
			ColorDecision = UnityEngine.Random.Range (1, 4);
			StartAiming();
		}

		if((DateTime.Now - LastShot).Seconds > NextShot && Aiming) {
			LastShot = DateTime.Now;
			SetNextFire();
			ReleaseToPlayer();
			StopAiming();
		}
	}

	private void SetNextFire(){
		// Gives a gap of 2 or 3 below game speed 1.4, and 1 or 2 at or above it.
		if(GameSession.GameSpeed < 1.4f) {
			NextShot = UnityEngine.Random.Range (2, 4);
		}
		else {
			NextShot = UnityEngine.Random.Range (1, 3);
		}
	}

	private void StartAiming() {
		// Only sets the tint; Update enables and positions the beam each frame while aiming.
		ScorpionAudio.PlayOneShot(LaserAimingSound);
		Aiming = true;
		switch (ColorDecision) {
		case 1:
			LaserBeam.material.SetColor("_TintColor", new Color(1, 0, 0, 0.5f));
			break;
		case 2:
			LaserBeam.material.SetColor("_TintColor", new Color(0, 1, 0, 0.5f));
			break;
		case 3:
			LaserBeam.material.SetColor("_TintColor", new Color(0, 0.2f, 1, 0.5f));
			break;
		}
	}
	
	private void StopAiming() {
		Aiming = false;
		LaserBeam.enabled = false;
	}

	private int HitCount { get; set; }
	void OnTriggerEnter(Collider collider) {
		// The shot is destroyed on contact. Hits 1 and 2 shake the camera and light Fire1 and then
		// Fire2. Hit 3 plays the explosion, spawns DestroyedScorpion in place and removes the
		// drone.
		if(collider.gameObject.name.StartsWith("AntiScorpionShot")) { 
			Destroy(collider.gameObject);
			HitCount++;
			switch(HitCount) {
			case 1: 
				GameSession.ShakeCamera();
				Fire1.SetActive(true);
				break;
			case 2:
				GameSession.ShakeCamera();
				Fire2.SetActive(true);
				break;
			case 3:
				ScorpionAudio.PlayOneShot(ScorpionExplosionSound);
				GameSession.ShakeCamera();
				Instantiate(DestroyedScorpion, transform.position, transform.rotation);
				Destroy(gameObject);
				break;
			default:
				break;
			}
		}
	}

	void Update() {
		//Positions
		float pos_x = 0;
		float pos_y = Y;
		float pos_z = 0;
		
		// A timeScale of 0 freezes the drone's movement, aiming and attacks.
		if(Player != null && Time.timeScale > 0) {
			LaserCannon.transform.LookAt(Player.transform.position);
			// While the player is dead the beam is hidden, LastShot is held at now so the
			// countdown restarts after respawn, and FiredAt is emptied.
			if(!GameSession.PlayerIsAlive) {
				StopAiming ();
				LastShot = DateTime.Now;
				FiredAt.Clear();
			}
			
			if(Aiming && GameSession.PlayerIsAlive) {
				LaserBeam.SetPosition(0, LaserCannon.transform.position);
				LaserBeam.SetPosition(1, Player.transform.position);
				LaserBeam.enabled = true;
			}
			
			// The Calculate steps update offsets and direction flags from the current position
			// before the Set steps derive the new position from them.
			CalculateZ();
			CalculateY();
			CalculateX();
			pos_x = SetX(pos_x);
			pos_y = SetY (pos_y);
			pos_z = SetZ(pos_z);
			//new values
			transform.position = new Vector3(pos_x, pos_y, pos_z);
			
			//Follow Player
			gameObject.transform.LookAt(Player.transform);
			
			// Neither attack runs until GameSession reports that the player has respawned.
			if(GameSession.PlayerHasRespawned) {
				if(ShootPlatforms){
					LaunchToPlatforms();
				}
				
				if(ShootPlayer){
					Shoot ();
				}
			}
		}
	}
}
