using System;
using UnityEngine;

public static class ShotHelper
{
    /// <summary>
    /// Converts seconds to milliseconds, shortened by game speed: 2 s at speed 2 gives 1000 ms.
    /// </summary>
    public static float GetFireIntervalMilliSeconds(float fire_interval)
    {
        var result = fire_interval * 1000;
        fire_interval = result / GameSession.GameSpeed;
        return fire_interval;
    }

    public static bool TargetInRange(GameObject go, float radar_Range)
    {
        // In range only if close enough and the player is to the left of the shooter.
        return Vector3.Distance(go.transform.position, GameSession.Player.transform.position) < radar_Range && GameSession.Player.transform.position.x < go.transform.position.x;
    }

    public static double GetMillisecondsEllapsed(DateTime start_time)
    {
        var result = (System.DateTime.Now - start_time).TotalMilliseconds;
        return result;
    }

    public static void Fire(Rigidbody prefab, Transform transform)
    {
        GameObject.Instantiate(prefab, transform.position, transform.rotation);
    }

    public static void Fire(Rigidbody prefab, Vector3 position, Quaternion rotation)
    {
        GameObject.Instantiate(prefab, position, rotation);
    }
}
