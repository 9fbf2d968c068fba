/*
 * Turns a platform's prepared fragments into falling physics debris when the player touches it.
 * Start collects the fragments once, so later triggers use that cached list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FracturedPlatformParentBrain : MonoBehaviour {
	public AudioClip Debris;
	public GameObject OneFracContainer;
	public GameObject TwoFracContainer;
	private List<GameObject> Fractures1 { get; set; }
	private List<GameObject> Fractures2 { get; set; }

	void Start()
	{
		Fractures1 = new List<GameObject>();
		Fractures2 = new List<GameObject>();
		// Only direct children are scanned; deeper descendants are never collected.
		int frac1count = OneFracContainer.transform.childCount;
		int frac2count = TwoFracContainer.transform.childCount;

		for (int i = 0; i < frac1count; i++)
		{
			GameObject frag1 = OneFracContainer.transform.GetChild(i).gameObject;
			// Children without the matching name prefix are left out of the fragment lists.
			if (frag1.name.StartsWith("OneFrac"))
			{
				Fractures1.Add(frag1);
			}
		}		

		for (int i = 0; i < frac2count; i++)
		{
			GameObject frag2 = TwoFracContainer.transform.GetChild(i).gameObject;
			if (frag2.name.StartsWith("TwoFrac"))
			{
				Fractures2.Add(frag2);
			}
		}
	}
	
	void OnTriggerEnter(Collider collider) 
	{ 

		if (collider.gameObject.name == "Player") 
		{ 
			// Each fragment needs both a Collider and a Rigidbody, or GetComponent returns null
			// and the loop fails at that fragment.
			foreach (GameObject go in Fractures1.Concat(Fractures2))
			{
				go.GetComponent<Collider>().enabled = true;
				go.GetComponent<Rigidbody>().WakeUp ();
				// Turning off isKinematic hands the fragment to the physics engine, so gravity and
				// collisions now move it.
				go.GetComponent<Rigidbody>().isKinematic = false;
			}
			
		} 
	} 

}
