/*
 * On non-Android platforms, shows the cursor and swaps in cursorTexture with its hotspot at the
 * texture's top-left corner.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour {
	public Texture2D cursorTexture;
	CursorMode cursorMode = CursorMode.Auto;
	Vector2 hotSpot = Vector2.zero;
	void Start () {
		if(!GameSession.IsAndroid) {
			Cursor.visible = true;
			Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		}
	}
}
