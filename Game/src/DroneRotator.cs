/*
 * Spins the object on all three axes at speeds picked once in Start. Each speed is drawn between
 * 200 and 400 divided by GameSession.GameSpeed. Rotate scales them by Time.deltaTime, so they act
 * as degrees per second; for example, a GameSpeed of 2 gives 100 to 200.
 */
using UnityEngine;

public class DroneRotator : MonoBehaviour {
	
	private float RotX {
		get;
		set;
	}
	
	private float RotY {
		get;
		set;
	}
	
	private float RotZ {
		get;
		set;
	}
	
	// Use this for initialization
	void Start () {
		RotX = UnityEngine.Random.Range (200.0f / GameSession.GameSpeed, 400.0f / GameSession.GameSpeed);
		RotY = UnityEngine.Random.Range (200.0f / GameSession.GameSpeed, 400.0f / GameSession.GameSpeed);
		RotZ = UnityEngine.Random.Range (200.0f / GameSession.GameSpeed, 400.0f / GameSession.GameSpeed);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Time.deltaTime * RotX, Time.deltaTime * RotY, Time.deltaTime * RotZ);
	}
}
