/*
 * Spins the object about its x axis at Speed degrees per second, in the negative direction and
 * independent of frame rate.
 */
using UnityEngine;

public class NanoBrain : MonoBehaviour
{
	public int Speed;
	void Update()
	{
		transform.Rotate(Speed*-1*Time.deltaTime,0,0);
	}
	
	
}
