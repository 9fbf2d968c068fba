/*
 * Keeps one music player alive across scenes and picks the clip from the loaded scene's name. The
 * first Start marks audio as started, keeps its object across loads and starts the menu clip.
 * Update then tests the menu, Prime, Energy and RGB groups in order. The first group that matches
 * restarts its own clip if another clip is set or the current one has run its length.
 */
using System;
using UnityEngine;

public class MusicPlayerBrain : MonoBehaviour {
	public AudioClip Menus;
	public AudioClip Prime;
	public AudioClip Energy;
	public AudioClip RGB;
	
	/// <summary>
	/// Static, so it keeps the first instance's AudioSource. Later instances see
	/// AudioHasBeenStarted set and stay uninitialized.
	/// </summary>
	private static AudioSource AudioPlayer;
	
	void Start ()
	{
		if (!GameSession.AudioHasBeenStarted) {
			GameSession.AudioHasBeenStarted = true;
			Logger.InitLogger (true, true, true);
			DontDestroyOnLoad (gameObject);
			
			if (AudioPlayer == null) {
				AudioPlayer = GetComponent<AudioSource> ();
				StartTime = System.DateTime.Now;
				AudioPlayer.PlayOneShot (Menus);
			}
			Initialized = true;
		}
	}
	
	private Boolean Initialized
	{
		get;
		set;
	}
	
	private Boolean ClipShouldBePlaying()
	{
		var now = System.DateTime.Now;
		var span = now - StartTime;
		// Whole seconds elapsed: 1 minute 30.7 seconds gives 90, so a 95-second clip still counts
		// as playing.
		var secs = (span.Minutes * 60) + span.Seconds;
		
		return AudioPlayer.clip.length > secs;
	}
	
	private DateTime StartTime
	{
		get;
		set;
	}
	
	void Update ()
	{
		if (Initialized) {
			var level = Application.loadedLevelName;
			// The || stops at the first group that matches, so a scene whose name holds both
			// "Energy" and "RGB" gets the Energy clip.
			var x = CheckMenus (level) || CheckPrime (level) || CheckEnergy (level) || CheckRGB (level);
		}
	}
	
	private Boolean CheckRGB (string level)
	{
		var result = false;
		if (level.Contains ("RGB")) {
			result = true;

			// The check compares clip names, so this works only if the clip asset is named "RGB".
			// With any other name the clip restarts every frame.
			if (AudioPlayer.clip == null || AudioPlayer.clip.name != "RGB" || !ClipShouldBePlaying ()) {
				PlayClip (RGB);
			}
		}
		return result;
	}
	private Boolean CheckEnergy (string level)
	{
		var result = false;
		if (level.Contains ("Energy")) {
			result = true;
			
			if (AudioPlayer.clip == null || AudioPlayer.clip.name != "Energy" || !ClipShouldBePlaying ()) {
				PlayClip (Energy);
			}
		}
		return result;
	}
	private Boolean CheckPrime (string level)
	{
		var result = false;
		if (level.Contains ("Prime") || level.Contains ("Tutorial")) {
			result = true;
			
			if (AudioPlayer.clip == null || AudioPlayer.clip.name != "Prime" || !ClipShouldBePlaying ()) {
				PlayClip (Prime);
			}
		}
		return result;
	}
	
	private Boolean CheckMenus (string level)
	{
		var result = false;
		if (level == "GameMenu" || level == "StartMenu" || level == "Profile" || level == "Help") {
			result = true;
			
			if (AudioPlayer.clip == null || AudioPlayer.clip.name != "Menus" || !ClipShouldBePlaying ()) {
				PlayClip (Menus);
			}
		}
		return result;
	}
	
	private void PlayClip (AudioClip clip)
	{
		// Resets the elapsed timer and assigns clip so later name checks see it. PlayOneShot then
		// plays the passed clip.
		StartTime = System.DateTime.Now;
		AudioPlayer.Stop ();
		AudioPlayer.clip = clip;
		AudioPlayer.PlayOneShot (clip);
	}
}
