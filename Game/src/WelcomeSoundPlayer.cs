/*
 * Plays WelcomeSound the first time any collider enters this trigger. A flag on GameSession makes
 * it play once per session, even across several such triggers.
 */
using UnityEngine;

public class WelcomeSoundPlayer : MonoBehaviour
{
    public AudioClip WelcomeSound;

    void OnTriggerEnter()
    {
        if (!GameSession.WelcomeSoundPlayed)
        {
            GameSession.WelcomeSoundPlayed = true;
            gameObject.GetComponent<AudioSource>().PlayOneShot(WelcomeSound);
        }
    }
}
