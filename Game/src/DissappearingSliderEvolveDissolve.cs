/*
 * Fades a slider in, and then part of it out, through the "_Amount" float on two materials. While
 * a living player is within RadarRange, Amount falls from 1 to 0 on both, making the slider
 * appear. When the player enters its trigger, only DissappearingPart's value climbs back to 1.
 * Reset restores both materials to 1 and clears the flags so the sequence can replay.
 */
using UnityEngine;

public class DissappearingSliderEvolveDissolve : MonoBehaviour {
	public GameObject DissappearingPart;
	public GameObject MainSlider;
	public float EvolveSpeed;
	public float RadarRange;

	private Material DissappearingPartShaderMaterial { get; set; }
	private Material MainSliderShaderMaterial { get; set; }
	
	void Start () {
		// Reading Renderer.material gives this renderer its own material instance, so these
		// changes do not reach other objects that share the material.
		DissappearingPartShaderMaterial = DissappearingPart.GetComponent<Renderer>().material;
		MainSliderShaderMaterial = MainSlider.GetComponent<Renderer>().material;
		Amount = 1.0f;
		DissappearingPartAmount = 0.0f;
		DissappearingPartShaderMaterial.SetFloat("_Amount", 1f);
		MainSliderShaderMaterial.SetFloat("_Amount", 1f);
		Appeared = false;
		ToDissappear = false;
		Dissappeared = false;
	}

	private float Amount { get; set; }
	private float DissappearingPartAmount { get; set; }
	private bool Appeared { get; set; }
	private bool ToDissappear { get; set; }
	private bool Dissappeared { get; set; }
	void Update () {
		if(!Appeared && Vector3.Distance(GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange && GameSession.PlayerIsAlive) {
			// Progress pauses whenever the player leaves range; with EvolveSpeed 0.5, going from 1
			// to 0 takes two seconds in range.
			Amount -= EvolveSpeed * Time.deltaTime;
			DissappearingPartShaderMaterial.SetFloat("_Amount", Amount);
			MainSliderShaderMaterial.SetFloat("_Amount", Amount);
			Appeared = Amount <= 0.0f;
		}

		if(ToDissappear && !Dissappeared) {
			DissappearingPartAmount += EvolveSpeed * Time.deltaTime;
			DissappearingPartShaderMaterial.SetFloat("_Amount", DissappearingPartAmount);
			// Once the part reaches 1 this block stops. Re-entering the trigger resets the value,
			// but Dissappeared keeps the block from running again until Reset.
			Dissappeared = DissappearingPartAmount >= 1.0f;
		}

	}

	void OnTriggerEnter(Collider collider) {
		if(collider.name == "Player") {
			DissappearingPartAmount = 0.0f;
			ToDissappear = true;
		}
	}

	public void Reset() {
		Appeared = false;
		ToDissappear = false;
		Amount = 1.0f;
		Dissappeared = false;
		DissappearingPartShaderMaterial.SetFloat("_Amount", 1f);
		MainSliderShaderMaterial.SetFloat("_Amount", 1f);
	}
}
