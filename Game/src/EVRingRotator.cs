/*
 * Turns the object about its own Y axis at RotY degrees per second.
 */
using UnityEngine;

public class EVRingRotator : MonoBehaviour {
	
	public float RotY;
	
	void Update ()
	{
		transform.Rotate (0, Time.deltaTime * RotY, 0);
	}
}
