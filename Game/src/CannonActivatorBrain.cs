/*
 * Trigger that, the first time the Player object enters it, tells the linked
 * AntiScorpionCannonBrain to fire.
 */
using UnityEngine;

public class CannonActivatorBrain : MonoBehaviour {
	public GameObject TargetSystem;

	private AntiScorpionCannonBrain TargetSystemBrain { get; set; } 
	void Start () {
		TriggeredOnce = false;
		TargetSystemBrain = TargetSystem.GetComponent<AntiScorpionCannonBrain>();
	}

	private bool TriggeredOnce { get; set; }
	void OnTriggerEnter(Collider collider) {
		// TriggeredOnce blocks any repeat call, whichever object enters later.
		if(!TriggeredOnce && collider.gameObject.name == "Player") {
			TriggeredOnce = true;
			TargetSystemBrain.WeaponsFree();
		}
	}
}
