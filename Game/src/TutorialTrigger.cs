/*
 * When any collider enters, shows a tutorial message chosen by this trigger object's own name,
 * then plays TutSound. Names without a case leave the text as it is but still play the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTrigger : MonoBehaviour
{
	public Text TutorialText;
    public AudioClip TutSound;

	void OnTriggerEnter(Collider collider)
	{
        // The switch reads this object's name, not the name of whatever entered, so the same
        // script serves every tutorial checkpoint.
        switch (gameObject.name)
        {
            case "WelcomeTrigger":
                TutorialText.text = "Welcome to the RGBverse tutorial stage";
                break;
            case "TapSpaceTrigger":
                TutorialText.text = "Tap SPACE for small jumps";
                break;
            case "PressSpaceTrigger":
                TutorialText.text = "Keep SPACE pressed for higher jumps";
                break;
            case "ChangeColorTrigger":
                TutorialText.text = "Change your color! Press 1 for RED, \r\n2 for GREEN, 3 for BLUE";
                break;
            case "CheckPointTrigger":
                TutorialText.text = "You made it to the CHECKPOINT!";
                break;
            case "ColTrigger":
                TutorialText.text = "Collect the GLOBES for higher score";
                break;
            case "WelldoneTrigger":
                TutorialText.text = "WELLDONE!";
                break;
            default:
                break;
        }

        // Needs an AudioSource on the same object.
        var sound = gameObject.GetComponent<AudioSource>();
        sound.PlayOneShot(TutSound);
	}
}
