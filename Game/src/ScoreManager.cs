/*
 * Rewrites a UI Text each frame from GameSession data. Normal stages show top score, remaining
 * distance and stage score. Challenge stages show the stage description and remaining distance.
 * Remaining distance is the x gap between the object named NanoGate and the player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	void Start()
	{
	    ScoreText = gameObject.GetComponent<Text>();
        // Found once by name. GetPlayerDistance needs this object to exist in the scene.
        NanoGate = GameObject.Find("NanoGate");
	}

    void Update()
    {
        if (GameSession.Player != null)
        {
            if (!GameSession.IsChallenge)
            {
                ScoreText.text =
                    string.Format("Top Score: {0}\r\nRemaining Distance: {1}m\r\nScore: {2}", GameSession.TopScore,
                        GetPlayerDistance(), GameSession.StageScore);
            }
            else
            {
                ScoreText.text =
                    string.Format("{0}\r\n\r\nRemaining Distance: {1}m", GameSession.StageDescription,
                        GetPlayerDistance());
            }
        }
    }

    private Text ScoreText { get; set; }

	private GameObject NanoGate { get; set; }

	private int GetPlayerDistance()
	{
        var result = 0;
        if (GameSession.Player != null)
        {
            // Convert.ToInt32 rounds to the nearest whole number. With the gate at 120.6 and the
            // player at 20, this shows 101. The value turns negative once the player passes the
            // gate.
            result = Convert.ToInt32(NanoGate.gameObject.transform.position.x -
                       GameSession.Player.gameObject.transform.position.x);
        }
        return result;
    }
}
