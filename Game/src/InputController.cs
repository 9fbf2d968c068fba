/*
 * Turns input into player actions each frame. On Android every touch is scanned: the right half of
 * the screen jumps, and the left half picks a colour by which horizontal third was touched.
 * Elsewhere, held keys or joystick buttons jump and switch colour, P toggles pause, and Escape
 * shows a message box and freezes time. All actions go through GameSession.PlayerBrain.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InputController : MonoBehaviour {
	
	public GameObject CanvasMessageBox;
	private int ScreenHeight{ get; set; }

	// Use this for initialization
	void Start () {
		// One third of the screen height in pixels. It is computed once, so a resolution change
		// after Start keeps the old bands.
		ScreenHeight = Screen.height / 3;
	}
	
	// Update is called once per frame
	void Update () {
		if (GameSession.IsAndroid) {
			if (Input.touchCount > 0) {
				var touches = new List<Touch> (Input.touchCount);
				touches.AddRange (Input.touches);
				ScanTouches (touches);
			}
		}
		else{
			TestJumpPC();
			TestSwitchColorPC();
			TestExitPC();
			TestPausePC();
		}
		
	}
	
	private void TestPausePC()
	{
		if (Input.GetKeyUp(KeyCode.P))
		{
			// Toggles between 0 and GameSession.GameSpeed, so resuming restores the session speed
			// rather than 1. GetKeyUp fires once per release, so holding P does not flip it back
			// and forth.
			Time.timeScale = Time.timeScale == 0 ? GameSession.GameSpeed : 0;

			if (Time.timeScale == 0)
				GameSession.PauseTimer ();
			else
				GameSession.StartTimer ();
		}
	}
	private void TestExitPC()
	{  
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Cursor.visible = true;
			CanvasMessageBox.SetActive (true);
			
			Time.timeScale = 0;
			GameSession.PauseTimer();
		}
	}
	private void TestSwitchColorPC()
	{
		// The three checks are independent. If keys for several colours are held in one frame, all
		// of them run and blue is applied last.
		if (HitRed())
		{
			GameSession.PlayerBrain.SwitchColor("red");
		}
		
		if (HitGreen())
		{
			GameSession.PlayerBrain.SwitchColor("green");
		}
		if (HitBlue())
		{
			GameSession.PlayerBrain.SwitchColor("blue");
		}
	}
	
	private Boolean HitRed() {
		// GetKey is true on every frame the key is held, so SwitchColor is called repeatedly while
		// it stays down.
		return Input.GetKey (KeyCode.Alpha1) || 
			Input.GetKey (KeyCode.Keypad1) || 
				Input.GetKey (KeyCode.Q) || 
				Input.GetKey (KeyCode.A) ||
				Input.GetKey (KeyCode.Z) ||
				Input.GetKey (KeyCode.R) ||
			Input.GetKey (KeyCode.Joystick1Button3);
	}
	
	private Boolean HitGreen() {
		return Input.GetKey (KeyCode.Alpha2) || 
			Input.GetKey (KeyCode.Keypad2) || 
				Input.GetKey (KeyCode.W) || 
				Input.GetKey (KeyCode.S) ||
				Input.GetKey (KeyCode.X) ||
				Input.GetKey (KeyCode.G) ||
			Input.GetKey (KeyCode.Joystick1Button2);
	}
	private Boolean HitBlue() {
		return Input.GetKey (KeyCode.Alpha3) || 
			Input.GetKey (KeyCode.Keypad3) || 
				Input.GetKey (KeyCode.E) || 
				Input.GetKey (KeyCode.D) ||
				Input.GetKey (KeyCode.C) ||
				Input.GetKey (KeyCode.B) ||
			Input.GetKey (KeyCode.Joystick1Button1);
	}

	private void TestJumpPC()
	{
		if (Input.GetKey (KeyCode.Space) || 
				Input.GetKey (KeyCode.Joystick1Button4) ||
				Input.GetKey (KeyCode.Joystick1Button6) ||
				Input.GetKey (KeyCode.Joystick1Button5) ||
				Input.GetKey (KeyCode.Joystick1Button7))
			GameSession.PlayerBrain.Jump();
	}
	
	private void ScanTouches(List<Touch> touches)
	{
		foreach (var touch in touches) {
			
			var touchPosX = touch.position.x;
			var touchPosY = touch.position.y;

			// Screen.width / 2 is integer division: a 1081-pixel-wide screen splits at 540. Each
			// continue lets one touch trigger only one action.
			if (touchPosX > (Screen.width / 2))
			{
				GameSession.PlayerBrain.Jump();
				continue;
			}

			// Touch y counts up from the bottom, so the bottom third gives blue and the top third
			// red. With ScreenHeight 300, y 250 is blue, 450 green and 750 red. A y of
			// 3*ScreenHeight or more matches no band.
			if (touchPosY < ScreenHeight) {
				GameSession.PlayerBrain.SwitchColor("blue");
				continue;
			}
			if (touchPosY >= ScreenHeight && touchPosY < (ScreenHeight * 2)) {
				GameSession.PlayerBrain.SwitchColor("green");
				continue;
			}
			if (touchPosY >= (ScreenHeight * 2) && touchPosY < (ScreenHeight * 3)) {
				GameSession.PlayerBrain.SwitchColor("red");
				continue;
			}
		}	
	}
}
