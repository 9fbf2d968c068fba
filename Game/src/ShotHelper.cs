/*
 * Shared turret helpers: fire-interval conversion scaled by game speed, a range test against the
 * player, wall-clock elapsed time, and prefab instantiation.
 */
using System;
using UnityEngine;

public static class ShotHelper
{
    public static float GetFireIntervalMilliSeconds(float fire_interval)
    {
        // A 1.5 second interval at GameSpeed 2 gives 750 ms.
        return fire_interval * 1000 / GameSession.GameSpeed;
    }

    public static bool TargetInRange(GameObject go, float radar_Range)
    {
        // In range means both closer than radar_Range and the player being to the left of the
        // object.
        return Vector3.Distance(go.transform.position, GameSession.Player.transform.position) < radar_Range && GameSession.Player.transform.position.x < go.transform.position.x;
    }

    public static double GetMillisecondsEllapsed(DateTime start_time)
    {
        return (System.DateTime.Now - start_time).TotalMilliseconds;
    }

    /// <summary>
    /// This overload copies the pose of the given transform.
    /// </summary>
    public static void Fire(Rigidbody prefab, Transform transform)
    {
        GameObject.Instantiate(prefab, transform.position, transform.rotation);
    }

    public static void Fire(Rigidbody prefab, Vector3 position, Quaternion rotation)
    {
        GameObject.Instantiate(prefab, position, rotation);
    }
}
