/*
 * Deactivates, but does not destroy, any colliding object whose name starts with one of four
 * prefixes.
 */
using System;
using UnityEngine;

public class GlobalKillerBrain: MonoBehaviour
{
	void OnCollisionEnter(Collision collision)
	{
		string objectName = collision.gameObject.name;
		if (objectName.StartsWith("Fracture") || objectName.StartsWith("Pieces") || objectName.StartsWith("DroneEye") || objectName.StartsWith("ScorpionDrone")) {
			collision.gameObject.SetActive (false);
		}
	}
}
