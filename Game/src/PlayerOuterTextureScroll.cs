/*
 * Scrolls the player's outer texture diagonally by half a unit per second on each axis, so at 4
 * seconds the offset is (2, 2).
 */
using UnityEngine;

public class PlayerOuterTextureScroll : MonoBehaviour {
    private float scrollSpeedx = 0.5f;
    private float scrollSpeedy = 0.5f;

    void Update() {
        float offsetx = Time.time * scrollSpeedx;
        float offsety = Time.time * scrollSpeedy;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offsetx, offsety));
    }
}
