/*
 * Rotates the object about its z axis at -10 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class NanoGuiRotator : MonoBehaviour {
	void Update () {
		transform.Rotate(new Vector3(0,0,-10)*Time.deltaTime);
	}
}
