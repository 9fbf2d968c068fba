/*
 * Keeps a public DestructionDistance and, on Start, fills a private list with six object names.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfiniteDestroyerBrain : MonoBehaviour {
public float DestructionDistance = 10;
	// Use this for initialization
	void Start () {
		// The list is created in Start, so it stays null until Start has run. The names are
		// exact-case strings.
		DestructionExclusionList = new List<string>();
	DestructionExclusionList.Add("InfiniteDestroyer");
	DestructionExclusionList.Add("InfiniteSector");
	DestructionExclusionList.Add("StartPoint");
		DestructionExclusionList.Add("EndPoint");
		DestructionExclusionList.Add("IgnoreInfiniteDestruction");
	DestructionExclusionList.Add("explosion");
	}	
	private List<string> DestructionExclusionList
	{
		get;
		set;
	}
	
	
}
