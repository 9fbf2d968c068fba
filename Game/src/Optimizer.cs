/*
 * On Android, hides up to two effect objects by disabling their renderers. An unassigned slot is
 * skipped.
 */
using UnityEngine;

public class Optimizer: MonoBehaviour
{
	public GameObject FX1;
	public GameObject FX2;
	
	void Start()
	{
		if (GameSession.IsAndroid)
		{
			if (FX1 != null)
			{
				FX1.GetComponent<Renderer>().enabled = false;
			}
			
			if (FX2 != null)
			{
				FX2.GetComponent<Renderer>().enabled = false;
			}
		}
	}
}
