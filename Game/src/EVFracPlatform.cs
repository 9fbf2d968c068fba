/*
 * Remembers a fracturable platform's starting state and can put it back. The constructor finds the
 * named visual children and the EVFracPlatformBrain, collects every direct child whose name starts
 * with "Pieces", and stores each one's world position and rotation in a new empty GameObject.
 * ResetPieces undoes what the brain's trigger does on explosion: it shows the solid and wireframe
 * again, hides the filler and the pieces, moves each piece back to its stored pose, and clears the
 * brain's Exploded flag so the platform can explode again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EVFracPlatform {
	
	public EVFracPlatform ()
	{
	}
	
	public EVFracPlatform (GameObject platform)
	{
		Platform = platform;
		// Each of these four children must exist under the platform; if a name is not found,
		// FindChild gives null and the .gameObject access fails.
		FractureSolid = platform.transform.FindChild ("FractureSolid").gameObject;
		FractureSolidWireframe = platform.transform.FindChild ("FractureSolidWireframe").gameObject;
		InsideFiller = platform.transform.FindChild ("InsideFiller").gameObject;
		InnerParticles = platform.transform.FindChild ("InnerParticles").gameObject;
		this.EVFracPlatformBrain = platform.GetComponent<EVFracPlatformBrain> ();
		
		Pieces = new List<GameObject> ();
		InitialPiecesCopies = new List<GameObject> ();
		
		// Pieces and InitialPiecesCopies are appended together, so index i in one always matches
		// index i in the other, and ResetPieces depends on that.
		for (int i = 0; i < Platform.transform.childCount; i++) {
			var child = Platform.transform.GetChild (i).gameObject;
			if (child.name.StartsWith ("Pieces")) {
				Pieces.Add (child);
				// The snapshot is a new parentless scene object, so later movement of the platform
				// or the piece does not change the stored pose.
				var copy = new GameObject ();
				copy.transform.position = new Vector3 (child.transform.position.x, child.transform.position.y, child.transform.position.z);
				copy.transform.rotation = new Quaternion (child.transform.rotation.x, child.transform.rotation.y, child.transform.rotation.z, child.transform.rotation.w);
				InitialPiecesCopies.Add (copy);
			}
		}
	
	}
	
	public EVFracPlatformBrain EVFracPlatformBrain {
		get;
		set;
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
	
	private GameObject FractureSolid {
		get;
		set;
	}
	
	private GameObject FractureSolidWireframe {
		get;
		set;
	}
	
	private GameObject InsideFiller {
		get;
		set;
	}
	
	private GameObject InnerParticles {
		get;
		set;
	}

	
	public void ResetPieces ()
	{	
		FractureSolid.GetComponent<MeshRenderer> ().enabled = true;
		FractureSolidWireframe.GetComponent<MeshRenderer> ().enabled = true;
		InsideFiller.GetComponent<MeshRenderer> ().enabled = false;
		InnerParticles.SetActive (true);
		
		this.EVFracPlatformBrain.Exploded = false;
		
		// Each piece goes back to collider off, kinematic and invisible, the reverse of the
		// brain's explosion state, before it is moved onto its stored pose.
		for (int i = 0; i < Pieces.Count; i++) {
			Pieces [i].GetComponent<Collider> ().enabled = false;
			Pieces [i].GetComponent<Rigidbody> ().isKinematic = true;
			Pieces [i].GetComponent<MeshRenderer> ().enabled = false;
			Pieces [i].SetActive (true);
			
			Pieces [i].transform.position = new Vector3 (InitialPiecesCopies [i].transform.position.x, InitialPiecesCopies [i].transform.position.y, InitialPiecesCopies [i].transform.position.z);
			Pieces [i].transform.rotation = new Quaternion (InitialPiecesCopies [i].transform.rotation.x, InitialPiecesCopies [i].transform.rotation.y, InitialPiecesCopies [i].transform.rotation.z, InitialPiecesCopies [i].transform.rotation.w);
		}
	}
}
