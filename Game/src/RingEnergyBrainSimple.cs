/*
 * Plays EVRingSound each time any collider leaves this object's trigger, whatever that object is.
 */
using UnityEngine;

public class RingEnergyBrainSimple : MonoBehaviour {
    public AudioClip EVRingSound;

    private AudioSource RingAudio {
        get; set;
    }

    // Use this for initialization
    void Start() {
        RingAudio = GetComponent<AudioSource>();
    }

    void OnTriggerExit(Collider collider) {
        RingAudio.PlayOneShot(EVRingSound);
    }
}
