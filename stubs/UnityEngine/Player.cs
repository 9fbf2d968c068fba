// Stand-in for the Unity engine (not the engine itself): time, screen, input, application and
// settings as the game's scripts read them. The host and tests set what the player would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's time, times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless the host sets it, whereas Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public enum KeyCode
    {
        None, Alpha1, Alpha2, Alpha3, Keypad1, Keypad2, Keypad3,
        Q, A, Z, R, W, S, X, G, E, D, C, B, Space, P, Escape,
        Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static Touch[] current = new Touch[0];

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        internal static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// The current working folder, unlike Unity's per-application data folder; GameTest points
        /// it at a fresh temporary folder.
        /// </summary>
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void LoadLevel(int index) { Engine.pendingLevel = Engine.BuildList[index]; }

        public static void Quit() { Engine.QuitRequested = true; }

        /// <summary>Recorded; nothing is opened.</summary>
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
    }

    public static class QualitySettings
    {
        private static int level;

        public static void SetQualityLevel(int index) { level = index; }

        public static int GetQualityLevel() { return level; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        internal static Texture2D texture;

        /// <summary>
        /// Only the texture is kept; hotspot and cursorMode are ignored, unlike Unity, which uses
        /// them.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }
}
