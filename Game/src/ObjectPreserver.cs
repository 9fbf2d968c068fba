using UnityEngine;

/// <summary>
/// Keeps this object alive across scene loads.
/// </summary>
public class ObjectPreserver: MonoBehaviour
{
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
