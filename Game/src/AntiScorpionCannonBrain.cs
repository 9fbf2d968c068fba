/*
 * Turret that keeps turning its AntiScorpionMain part toward the EVScorpionDrone object until
 * WeaponsFree is called, then fires a single Shot from the factory point with sound and animation.
 */
using UnityEngine;

public class AntiScorpionCannonBrain : MonoBehaviour {

	public GameObject AntiScorpionMain;
	public Animation FireAnimation;
	public GameObject AntiScorpionShotFactory;
	public Rigidbody Shot;

	private GameObject Scorpion { get; set; }
	/// <summary>
	/// Once true, both WeaponsFree and the aiming in Update stop, so the turret fires once and
	/// freezes.
	/// </summary>
	private bool Fired { get; set; }
	private AudioSource AudioPlayer { get; set; }

	void Start () {
		Fired = false;
		Scorpion = GameObject.Find("EVScorpionDrone");
		AudioPlayer = GetComponent<AudioSource>();
	}

	public void WeaponsFree() {
		if(!Fired) {
			AudioPlayer.PlayOneShot(AudioPlayer.clip);
			Fired = true;
			FireAnimation.Play();
			Instantiate(Shot, AntiScorpionShotFactory.transform.position, AntiScorpionShotFactory.transform.rotation);
		}
	}
	
	void Update () {
		if(Scorpion != null && !Fired) {
			AntiScorpionMain.transform.LookAt(Scorpion.transform);
		}
	}
}
