/*
 * Handles menu scenes. Start writes the scores into the text in build index 5. Outside the splash
 * screen it finds the menu buttons by name, stores them in MenuSession and hides the help
 * controls. Button handlers then swap which group is visible, reset the session and load scenes,
 * or quit.
 */
using Object = UnityEngine.Object;
using MonoBehaviour =UnityEngine.MonoBehaviour;

using Button = UnityEngine.UI.Button;
using GameObject = UnityEngine.GameObject;
using Text = UnityEngine.UI.Text;
using Application = UnityEngine.Application;
using UnityEngine;

using System;

public class MenuManager :MonoBehaviour {

	private Text TextScores
	{
		get;
		set;
	}
	// Use this for initialization
	void Start () {


		// The scene is matched by build index, so reordering scenes in the build settings changes
		// where the scores appear.
		if (Application.loadedLevel == 5) {

			var textScoresObj = GameObject.Find("TextScores");
			TextScores = textScoresObj.GetComponent<Text>();

			// The \r\n breaks give three lines, such as "Scores", "High: 120" and "Current: 80".
			TextScores.text = string.Format("Scores\r\nHigh: {0}\r\nCurrent: {1}",GameSession.TopScore,GameSession.StageScore);
		}


		if (Application.loadedLevelName != "SplashScreen") {
			MenuSession.ButtonStart = GameObject.Find ("ButtonStart");
			MenuSession.ButtonHelp = GameObject.Find ("ButtonHelp");
			MenuSession.ButtonExit = GameObject.Find ("ButtonExit");

			// GameObject.Find only returns active objects, so the help controls are looked up
			// here, before they are hidden below.
			MenuSession.HelpText = GameObject.Find ("HelpText");
			MenuSession.ButtonCloseHelp = GameObject.Find ("ButtonCloseHelp");
			MenuSession.ButtonVisitSite = GameObject.Find ("ButtonVisitSite");
			
			MenuSession.ButtonHelpStart = GameObject.Find ("ButtonHelpStart");
			
			MenuSession.HelpText.SetActive (false);
			MenuSession.ButtonVisitSite.SetActive (false);
			MenuSession.ButtonCloseHelp.SetActive (false);
			MenuSession.ButtonHelpStart.SetActive (false);
		}
	}

	public void StartGame()
	{
		GameSession.ResetSession ();
		Application.LoadLevel ("GameMenu");

	}
		
	public void ExitRGB()
	{
		Application.Quit ();
	}

	public void VisitSite() {
		Application.OpenURL("http://www.studio.example/?page_id=22");
	}

	/// <summary>
	/// Help and Back are mirror images: they toggle the same seven MenuSession objects in opposite
	/// directions, and both rely on Start having found them.
	/// </summary>
	public void Help()
	{
		MenuSession.ButtonStart.SetActive (false);
		MenuSession.ButtonHelp.SetActive (false);
		MenuSession.ButtonExit.SetActive (false);

		MenuSession.HelpText.SetActive (true);
		MenuSession.ButtonVisitSite.SetActive (true);
		MenuSession.ButtonCloseHelp.SetActive (true);
		MenuSession.ButtonHelpStart.SetActive (true);
	}
	public void Back()
	{
		MenuSession.ButtonStart.SetActive (true);
		MenuSession.ButtonHelp.SetActive (true);
		MenuSession.ButtonExit.SetActive (true);
		
		MenuSession.HelpText.SetActive (false);
		MenuSession.ButtonVisitSite.SetActive (false);
		MenuSession.ButtonCloseHelp.SetActive (false);
		MenuSession.ButtonHelpStart.SetActive (false);
	}

	public void Menu() {
		// Destroys the persistent music object and clears AudioHasBeenStarted, so the next
		// MusicPlayerBrain Start sets up playback again.
		var music = GameObject.Find ("MainMusic");
		Destroy (music);
		GameSession.AudioHasBeenStarted = false;
		Application.LoadLevel("StartMenu");
	}
	public void LoadMenuFromSplash()
	{
		Application.LoadLevel("StartMenu");
	}
}
