/*
 * Camera that eases toward its Target plus an X, Y, Z offset each frame and can be shaken briefly.
 * Shake records the current pose and sets an intensity that Update spends down, jittering position
 * and rotation around the recorded pose. When the intensity runs out, the rotation is restored.
 */
using UnityEngine;

public class CameraFollow:MonoBehaviour {
	
	public Transform Target;
	public float Smooth = 5;
	public float X;
	public float Y;
	public float Z;

	private float pos_x;
	private float pos_y;
	private float pos_z;

	private Vector3 originPosition;
	private Quaternion originRotation;
	
	public float shake_decay;
	public float shake_intensity;
	
	void Start() {
		// Overrides any inspector value: the height offset is 8 on Android and 10 elsewhere.
		Y = GameSession.IsAndroid ? 8 : 10;
	}
	
	void Update() {
		if(Target != null){
			SetPositions();
			transform.position = new Vector3(pos_x, pos_y, pos_z);

			if (shake_intensity > 0) {		
				SetPosition ();
				SetRotation ();
				// With Shake's values, 0.2 falling by 0.01 per frame gives about 20 shaking
				// frames.
				shake_intensity -= shake_decay;
				if (shake_intensity <= 0) {
					transform.rotation = originRotation;
				}
			}
		} 
	}

	private void SetRotation() {
		transform.rotation = new Quaternion(
			originRotation.x + Random.Range (-shake_intensity, shake_intensity) * .2f,
			originRotation.y + Random.Range (-shake_intensity, shake_intensity) * .2f,
			originRotation.z + Random.Range (-shake_intensity, shake_intensity) * .2f,
			originRotation.w + Random.Range (-shake_intensity, shake_intensity) * .2f);
	}
	
	private void SetPosition() {
		// Replaces this frame's follow position with the pose saved by Shake plus a random offset
		// up to the intensity.
		transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
	}

	private void SetPositions() {
		// The lerp factor is deltaTime times Smooth; at 0.02 s and Smooth 5 it is 0.1, closing a
		// tenth of the gap each frame.
		float bumper = Time.deltaTime * Smooth;
		pos_x = Mathf.Lerp (transform.position.x, Target.position.x + X,  bumper);
		pos_y = Mathf.Lerp (transform.position.y, Target.position.y + Y,  bumper);
		pos_z = Mathf.Lerp (transform.position.z, Target.position.z + Z,  bumper);
	}
	
	public void Shake () {
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = .2f;
		shake_decay = 0.01f;
	}
}
