using System;
using System.IO;
using UnityEngine;
using Xunit;

// GameSession and the engine stand-in are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine in its own temporary folder, since the profile
/// file is relative to the working folder.</summary>
public abstract class GameTest : IDisposable
{
    private readonly string previous = Directory.GetCurrentDirectory();
    private readonly string folder = Path.Combine(Path.GetTempPath(), "rgb-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Engine.Reset();
        Engine.ThrowErrors = true;
        Engine.BuildList = Host.BuildList;
        Engine.SceneBuilder = Scenes.Build;
        GameSession.Config = null;
        GameSession.ResetSession();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.SetCurrentDirectory(previous);
        Directory.Delete(folder, true);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(1f / 60);
    }

    /// <summary>Loads a scene of the host's build list and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Engine.LoadNow(scene);
        Frames(1);
    }

    /// <summary>An object with a collider, for the scripts' contacts.</summary>
    protected static GameObject Thing(string name, string tag = "Untagged", bool trigger = false)
    {
        var go = new GameObject(name) { tag = tag };
        go.AddComponent<Collider>().isTrigger = trigger;
        return go;
    }

    /// <summary>A bare player ball with a collider, for scripts that only read where it is.</summary>
    protected static GameObject Player(float x, float y = 0)
    {
        var player = Thing("Player");
        player.transform.position = new Vector3(x, y, 0);
        return player;
    }

    /// <summary>The profile as saved in RGBverse.bin, leaving the cached one alone.</summary>
    protected static RGB.Service.Objects.PlayerConfig Saved()
    {
        return Utils.BinaryDeserialize<RGB.Service.Objects.PlayerConfig>(File.ReadAllBytes("RGBverse.bin"));
    }

    protected static void Click(string button)
    {
        Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Frames(1);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }
}
