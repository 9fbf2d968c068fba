/*
 * Button handlers for the in-game dialog: GoBack returns to the start menu with music and scores
 * reset, and Resume restarts the timer and hides the dialog.
 */
using UnityEngine;

public class DialogBackFunctions : MonoBehaviour {
	public void GoBack() {
		GameSession.StopTimer();
		GameObject mainMusic = GameObject.Find("MainMusic");
		Destroy(mainMusic);
		GameSession.AudioHasBeenStarted = false;
		Time.timeScale = GameSession.GameSpeed;
		GameSession.ResetTheScoreWhenBackOrVortexNextStage();
		GameSession.ResetCurrentScore();
		Application.LoadLevel("StartMenu");
	}
	
	public void Resume() {
		GameSession.StartTimer();
		Cursor.visible = true;
		// GameObject.Find returns only active objects, so the dialog must still be showing when
		// Resume runs.
		GameObject dialog = GameObject.Find ("CanvasMessageBox");
		dialog.SetActive(false);
		Time.timeScale = GameSession.GameSpeed;
	}
}
