/*
 * Shows a frames-per-second figure in this object's UI Text, averaged over about updateInterval
 * seconds and then restarted.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	
	private float accum;
	private int frames;
	private float timeleft;
	
	private Text FPSText {
		get;
		set;
	}
	
	void Start ()
	{
		FPSText = gameObject.GetComponent<Text> ();
		timeleft = this.updateInterval;
	}
	
	void Update ()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its own rate, scaled by timeScale. At 60 frames per second with
		// timeScale 1, 30 frames fill the 0.5 second window, each adding 60, so 1800 / 30 shows 60
		// FPS.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		if (timeleft <= 0.0) {
			float fps = accum / frames;
			FPSText.text = System.String.Format ("{0:F2} FPS", fps);
            
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
