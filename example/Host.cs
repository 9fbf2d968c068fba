/*
 * Runs the game as a console program driven by typed lines. Run gives the engine the build list
 * and Scenes.Build, loads scene 0 at once, and starts a thread that queues each input line until
 * the input ends. The main loop takes commands from that queue. In real-time mode it steps one
 * frame whenever the queue is empty, and it prints a report after every pass. Execute turns a
 * command into held keys, clicks, slider values, contacts, moves or loads, most followed by one
 * frame. Report keeps the last scene, the text values and the URL count between calls, so it
 * prints only what changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the engine player's part. It holds the build list, opens scene 0, runs 60 frames
/// a second and reads typed commands until quit, printing after each what changed.
/// </summary>
public static class Host
{
    /// <summary>
    /// Nine menu scenes come first, then three story stages per universe named like "Prime1", then
    /// ten challenges each named like "Prime_Challenge_1". That makes 48 names, and every stage
    /// comes after "End Demo", which Scenes.Build relies on.
    /// </summary>
    public static readonly string[] BuildList = new[] {
        "SplashScreen", "StartMenu", "GameMenu", "Profile", "StageTransition", "Scores", "HelpScene", "Tutorial", "End Demo" }
        .Concat(Scenes.Universes.SelectMany(u => Enumerable.Range(1, 3).Select(l => u + l)))
        .Concat(Scenes.Universes.SelectMany(u => Enumerable.Range(1, 10).Select(l => u + "_Challenge_" + l)))
        .ToArray();

    private const float FrameTime = 1f / 60;

    public static void Main()
    {
        Run(Console.In, Console.Out, true);
    }

    /// <summary>With realTime the frames keep running between commands at 60 a second; without it
    /// they run only for commands, which is how the tests drive it.</summary>
    public static void Run(TextReader input, TextWriter output, bool realTime)
    {
        Engine.BuildList = BuildList;
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadNow(BuildList[0]);
        var lines = new BlockingCollection<string>();
        // ReadLine blocks, so reading runs on its own thread and the main loop can keep stepping
        // frames. CompleteAdding at end of input lets the loop see IsCompleted, and as a
        // background thread the reader never keeps the process alive.
        var reader = new Thread(() => {
            string line;
            while ((line = input.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();

        var clock = Stopwatch.StartNew();
        long frames = 0;
        Action frame = null;
        frame = () => {
            string scene = Application.loadedLevelName;
            Engine.Step(FrameTime);
            frames++;
            // Milliseconds the frame count is ahead of the clock: after 120 frames the target is
            // 2000 ms, so at 1990 ms it sleeps 10. When behind, it does not sleep and no frame is
            // skipped.
            long ahead = frames * 1000 / 60 - clock.ElapsedMilliseconds;
            if (realTime && ahead > 0) Thread.Sleep((int)ahead);
            // A newly loaded scene shows once its first frame has run its scripts' Start.
            if (scene != Application.loadedLevelName) frame();
        };
        var report = new Report(output);
        report.Print();
        while (!Engine.QuitRequested)
        {
            string command;
            // In real time a zero timeout returns at once, so an empty queue means run a frame.
            // Otherwise TryTake blocks and fails only once the input has ended.
            if (!lines.TryTake(out command, realTime ? 0 : Timeout.Infinite))
            {
                if (lines.IsCompleted) break;
                frame();
                report.Print();
                continue;
            }
            if (!Execute(command.Trim(), frame, output)) break;
            report.Print();
        }
    }

    private static bool Execute(string command, Action frame, TextWriter output)
    {
        string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // Everything after the first word, so names with spaces such as "End Demo" reach click,
        // enter, leave and load whole.
        string rest = command.Substring(words[0].Length).Trim();
        GameObject player = GameObject.Find("Player");
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                Frames(Number(words, 1), frame);
                return true;
            case "key":
                if (!Enum.TryParse(words.Length > 1 ? words[1] : "", out KeyCode key)) break;
                Input.Press(key);
                // The key is held for S seconds of frames, or one frame when S is missing, and
                // released before the single frame run after the switch.
                Frames(Number(words, 2), frame);
                Input.Release(key);
                break;
            case "click":
                Button button = GameObject.Find(rest)?.GetComponent<Button>();
                if (button == null) output.WriteLine("no button " + rest);
                else button.onClick.Invoke();
                break;
            case "slider":
                Slider slider = words.Length > 2 ? GameObject.Find(words[1])?.GetComponent<Slider>() : null;
                if (slider == null) output.WriteLine("no slider " + rest);
                else slider.value = Number(words, 2);
                break;
            case "enter":
            case "leave":
                GameObject other = words[0] == "enter" ? GameObject.Find(rest) : Engine.Live().FirstOrDefault(g => g.name == rest);
                if (player == null || other == null) output.WriteLine("no " + (player == null ? "player" : rest));
                else Engine.Contact(player, other, words[0] == "enter");
                break;
            case "move":
                if (player == null) output.WriteLine("no player");
                else
                {
                    Vector3 p = player.transform.position;
                    // X falls back to 0 when missing. Y keeps its current value when omitted, and
                    // Z always stays: "move 50" from (0, 1, 0) gives (50, 1, 0).
                    player.transform.position = new Vector3(Number(words, 1), words.Length > 2 ? Number(words, 2) : p.y, p.z);
                }
                break;
            case "load":
                Application.LoadLevel(rest);
                break;
            default:
                // Unknown commands print this help and run no frame.
                output.WriteLine("commands: wait S, key KEYCODE [S], click BUTTON, slider NAME VALUE, enter NAME, leave NAME, move X [Y], load SCENE, quit");
                return true;
        }
        // Every other handled command runs one frame here, so the handler's effects show in the
        // report that follows.
        frame();
        return true;
    }

    private static float Number(string[] words, int index)
    {
        float value;
        // Missing or unparsable numbers give 0. The invariant culture makes "0.5" parse the same
        // under any system locale.
        return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
    }

    private static void Frames(float seconds, Action frame)
    {
        // Seconds become frames at 60 a second, rounded: 0.5 gives 30, and 0 or less still gives
        // 1. A quit stops the run early.
        int count = Math.Max(1, (int)Math.Round(seconds * 60));
        for (int i = 0; i < count && !Engine.QuitRequested; i++) frame();
    }

    /// <summary>Prints the scene, active UI texts, opened URLs and Quit when they change.</summary>
    private class Report
    {
        private readonly TextWriter output;
        private string scene;
        private Dictionary<Text, string> texts = new Dictionary<Text, string>();
        private int urls;

        public Report(TextWriter output) { this.output = output; }

        public void Print()
        {
            if (Application.loadedLevelName != scene)
            {
                scene = Application.loadedLevelName;
                output.WriteLine("scene: " + scene);
            }
            var now = Object.FindObjectsOfType<Text>().ToDictionary(t => t, t => t.text);
            // Only non-empty texts that are new or differ from the last snapshot are printed, so a
            // text cleared to empty prints nothing. CRLF line breaks become " / ".
            foreach (var t in now.Where(t => t.Value.Length > 0 && (!texts.TryGetValue(t.Key, out string old) || old != t.Value)))
                output.WriteLine("  {0}: {1}", t.Key.name, t.Value.Replace("\r\n", " / "));
            texts = now;
            for (; urls < Engine.OpenedUrls.Count; urls++) output.WriteLine("  url: " + Engine.OpenedUrls[urls]);
            if (Engine.QuitRequested) output.WriteLine("quit");
            output.Flush();
        }
    }
}
