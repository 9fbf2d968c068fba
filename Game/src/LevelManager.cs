/*
 * On scene start, turns on all three log levels and then initializes the level session.
 */
using UnityEngine;

public class LevelManager: MonoBehaviour
{
	void Start ()
	{
		Logger.InitLogger (true, true, true);
		GameSession.InitLevel ();
	}
}
