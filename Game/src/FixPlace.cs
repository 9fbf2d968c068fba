/*
 * Moves the whoto object to the fixed world position (0, 6, 0) once, when the scene starts.
 */
using UnityEngine;

public class FixPlace : MonoBehaviour {
	public GameObject whoto;
	Vector3 fixedPosition = new Vector3 (0, 6, 0);
	
	void Start () {
		whoto.transform.position = fixedPosition;
	}
	

}
