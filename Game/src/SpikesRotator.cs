/*
 * Tumbles an object on all three axes at speeds chosen once at start, scaled by frame time so they
 * are in degrees per second.
 */
using UnityEngine;

public class SpikesRotator : MonoBehaviour
{
    float RotX;
    float RotY;
    float RotZ;

    void Start()
    {
        // This is the integer overload, so each speed is a whole number from 200 to 399.
        RotX = Random.Range(200, 400);
        RotY = Random.Range(200, 400);
        RotZ = Random.Range(200, 400);
    }

    void Update()
    {
        transform.Rotate(Time.deltaTime * RotX, Time.deltaTime * RotY, Time.deltaTime * RotZ);
    }
}
