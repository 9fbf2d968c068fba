/*
 * Scrolls the ponger's texture by elapsed time times each speed; the defaults move it only
 * vertically, half a unit per second.
 */
using UnityEngine;

public class PongerTextureScroller : MonoBehaviour {
    public float scrollSpeedx = 0.0f;
    public float scrollSpeedy = 0.5f;

    void Update() {
        float offsetx = Time.time * scrollSpeedx;
        float offsety = Time.time * scrollSpeedy;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offsetx, offsety));
    }
}
