/*
 * When the object named "Player" enters, requests a new sector and disables its own collider so it
 * fires only once.
 */
using UnityEngine;

public class InfiniteMidPointBrain: MonoBehaviour
{
	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.name == "Player")
		{
			InfiniteGeneratorStateManager.SetReadyToCreateSector();
			gameObject.GetComponent<Collider>().enabled = false;
		}
	}
}
