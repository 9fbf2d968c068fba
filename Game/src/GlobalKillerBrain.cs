using System;
using UnityEngine;

public class GlobalKillerBrain: MonoBehaviour
{
	/// <summary>
	/// Deactivates, rather than destroys, debris and drones that touch this object, selected by
	/// name prefix.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		string name = collision.gameObject.name;
		if (name.StartsWith("Fracture") || name.StartsWith("Pieces") || name.StartsWith("DroneEye") || name.StartsWith("ScorpionDrone")) {
			collision.gameObject.SetActive (false);
		}
	}
}
