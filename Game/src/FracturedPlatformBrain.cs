using UnityEngine;

public class FracturedPlatformBrain : MonoBehaviour 
{
    public GameObject PlatformToDisable;
    public GameObject PlatformToActivate;
    public GameObject PlatformPiecesToActivate;

    /// <summary>
    /// Swaps the platforms when any collider enters the trigger, since the collider is not checked.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
            PlatformToDisable.SetActive(false);
            PlatformToActivate.SetActive(true);
            PlatformPiecesToActivate.SetActive(true);
    }
}
