using UnityEngine;

/// <summary>
/// Spins the object at RotX/Y/Z degrees per second.
/// </summary>
public class PrimePlanetRotator : MonoBehaviour {
    
    public float RotX;
    public float RotY;
    public float RotZ;

    // Update is called once per frame
    void Update() {
        transform.Rotate(Time.deltaTime * RotX, Time.deltaTime * RotY, Time.deltaTime * RotZ);
    }
}
