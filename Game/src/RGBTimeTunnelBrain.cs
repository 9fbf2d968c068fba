/*
 * Spins the helix and four warp tubes about their z axes by fixed degrees each frame, the tubes in
 * opposite-direction pairs at two speeds, so the rate follows the frame rate.
 */
using UnityEngine;

public class RGBTimeTunnelBrain : MonoBehaviour {

    public GameObject Helix;
    public GameObject WarpTube1;
    public GameObject WarpTube2;
    public GameObject WarpTube3;
    public GameObject WarpTube4;


	// Update is called once per frame
	void Update () {
        Helix.transform.Rotate(0, 0, 0.1f);
        WarpTube1.transform.Rotate(0, 0, 0.25f);
        WarpTube2.transform.Rotate(0, 0, -0.25f);
        WarpTube3.transform.Rotate(0, 0, 0.125f);
        WarpTube4.transform.Rotate(0, 0, -0.125f);
	}
}
