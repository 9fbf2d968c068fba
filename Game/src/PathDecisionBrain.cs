/*
 * Plays Sound each time the object named "Player" enters this trigger.
 */
using UnityEngine;

public class PathDecisionBrain: MonoBehaviour
{
	public AudioClip Sound;
	
	private AudioSource _ChoosePathAudioSource;
	
	
	/// <summary>
	/// Looks up the AudioSource on first use and caches it, so later entries skip GetComponent.
	/// </summary>
	private AudioSource ChoosePathAudioSource
	{
		get
		{
			if (_ChoosePathAudioSource == null) {
				_ChoosePathAudioSource = GetComponent<AudioSource>();
			}
			return _ChoosePathAudioSource;
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.name == "Player")
		{
			ChoosePathAudioSource.PlayOneShot(Sound);
		}
	}
}
