/*
 * Spawns level sectors one at a time. When InfiniteGeneratorStateManager reports readiness, Update
 * instantiates one prefab at the manager's next position and marks it created. That clears
 * readiness until a trigger sets it again. The prefab is chosen at random from the easy, medium or
 * hard set, depending on how far along x the player is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InfiniteGenerator : MonoBehaviour {
	public float IntervalDistance = 50;
	public GameObject EasySector01;
	public GameObject EasySector02;
	public GameObject EasySector03;
	public GameObject MediumSector01;
	public GameObject MediumSector02;
	public GameObject MediumSector03;
	public GameObject HardSector01;
	public GameObject HardSector02;
	public GameObject HardSector03;
	public int EasyIntervals;
	public int MediumIntervals;
	
	private List<GameObject> EasySectors
	{
		get;
		set;
	}
	private List<GameObject> MediumSectors
	{
		get;
		set;
	}
	private List<GameObject> HardSectors
	{
		get;
		set;
	}
	
	// Use this for initialization
	void Start () {
		EasySectors = new List<GameObject> ();
		EasySectors.Add (EasySector01);
		EasySectors.Add (EasySector02);
		EasySectors.Add (EasySector03);
		MediumSectors = new List<GameObject> ();
		MediumSectors.Add (MediumSector01);
		MediumSectors.Add (MediumSector02);
		MediumSectors.Add (MediumSector03);
		HardSectors = new List<GameObject> ();
		HardSectors.Add (HardSector01);
		HardSectors.Add (HardSector02);
		HardSectors.Add (HardSector03);
	}

	void Update () {
		if (InfiniteGeneratorStateManager.GetSectorCreationReadiness ()) {
			// SetSectorCreated must follow Instantiate: it advances the next position and clears
			// readiness. Without it a sector would spawn every frame at the same spot.
			Instantiate (GetSector (), InfiniteGeneratorStateManager.GetNextSectorPosition (), Quaternion.identity);
			InfiniteGeneratorStateManager.SetSectorCreated ();
		}
	}
	
	
	private List<GameObject> EndPoints
	{ 
		get; 
		set; 
	}

	private List<GameObject> StartPoints
	{
		get;
		set;
	}

	private GameObject GetSector()
	{
		var list = new List<GameObject>();

		var playerpos = GameSession.Player.transform.position.x;

		// With IntervalDistance 50, EasyIntervals 4 and MediumIntervals 2, x below 200 is easy,
		// 200 to 300 inclusive is medium, and above 300 is hard.
		var listLimitEasy = IntervalDistance * EasyIntervals;
		var listLimitMedium = (IntervalDistance * MediumIntervals) + listLimitEasy;

		if (playerpos < listLimitEasy) {
			Debug.LogWarning ("EASY");
			list = EasySectors;
		} else if (playerpos >= listLimitEasy && playerpos <= listLimitMedium) {
			Debug.LogWarning ("MEDIUM");
			list = MediumSectors;
		} else if (playerpos > listLimitMedium) {
			Debug.LogWarning ("HARD");
			list = HardSectors;
		}

		// Integer Random.Range excludes the maximum, so index runs from 0 to Count-1. Each list
		// holds the three slots filled in Start.
		var index = UnityEngine.Random.Range (0, list.Count);

		return list [index];
	}
	private void PopulatePoints()
	{
		// Both lists are sorted by ascending x, leftmost first.
		EndPoints = GameObject.FindGameObjectsWithTag("EndPoint").OrderBy(it => it.transform.position.x).ToList<GameObject>();
		StartPoints = GameObject.FindGameObjectsWithTag("StartPoint").OrderBy (it => it.transform.position.x).ToList<GameObject> ();	
	}
}
