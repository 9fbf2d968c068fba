/*
 * Records each direct child whose name starts with "Fracture", along with a snapshot of its world
 * position and rotation held in a new parentless GameObject. ResetPieces puts every piece back:
 * collider off, kinematic, active, and at its snapshot pose. This reverses what
 * FallingPlatformBrain does when the player enters its trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class FallingPlatform {
	
	public FallingPlatform ()
	{
	}
	
	public FallingPlatform (GameObject platform)
	{
		Platform = platform;
		Pieces = new List<GameObject> ();
		InitialPiecesCopies = new List<GameObject> ();
		
		// The two lists are appended together, so Pieces[i] always matches InitialPiecesCopies[i].
		for (int i = 0; i < Platform.transform.childCount; i++) {
			var child = Platform.transform.GetChild (i).gameObject;
			if (child.name.StartsWith ("Fracture")) {
				Pieces.Add (child);
				var copy = new GameObject ();
				copy.transform.position = new Vector3 (child.transform.position.x, child.transform.position.y, child.transform.position.z);
				copy.transform.rotation = new Quaternion (child.transform.rotation.x, child.transform.rotation.y, child.transform.rotation.z, child.transform.rotation.w);
				InitialPiecesCopies.Add (copy);
			}
		}

	}
	
	public GameObject Platform {
		get;
		private set;
	}
	
	public List<GameObject> Pieces {
		get;
		private set;
	}
	
	private List<GameObject> InitialPiecesCopies {
		get;
		set;
	}
	
	public void ResetPieces ()
	{	
		for (int i = 0; i < Pieces.Count; i++) {
			Pieces [i].GetComponent<Collider> ().enabled = false;
			Pieces [i].GetComponent<Rigidbody> ().isKinematic = true;
			// SetActive brings back pieces that were deactivated. Renderers are left untouched
			// here, unlike in EVFracPlatform.ResetPieces.
			Pieces [i].SetActive (true);
			
			Pieces [i].transform.position = new Vector3 (InitialPiecesCopies [i].transform.position.x, InitialPiecesCopies [i].transform.position.y, InitialPiecesCopies [i].transform.position.z);
			Pieces [i].transform.rotation = new Quaternion (InitialPiecesCopies [i].transform.rotation.x, InitialPiecesCopies [i].transform.rotation.y, InitialPiecesCopies [i].transform.rotation.z, InitialPiecesCopies [i].transform.rotation.w);
		}
	}
}
