/*
 * Runs loaded scenes frame by frame with simulated contacts, key presses and touches, then checks
 * the ball, the session state and the saved profile. Meet and Kills wrap Engine.Contact around the
 * session's player. Kills restores the ball after each trial, so one test can try many colour and
 * object pairs in a row. Several tests set GameSession.Config to null to force a reload, which
 * shows that a value reached the saved profile and not only the cached copy.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class StageTests : GameTest
{
    /// <summary>
    /// Shortcuts to the session's current player object and its brain, read again on each use so
    /// they follow a reloaded scene.
    /// </summary>
    private static GameObject Ball { get { return GameSession.Player; } }
    private static PlayerBrain Brain { get { return GameSession.PlayerBrain; } }

    private static void Meet(GameObject other, bool enter = true)
    {
        // Passing enter as true begins a contact and false ends it, as Kills does around its
        // waiting frames.
        Engine.Contact(Ball, other, enter);
    }

    /// <summary>Meets the object in that colour; true when the ball died of it. A dead ball is
    /// brought back at once.</summary>
    private static bool Kills(string color, GameObject other, int frames = 0)
    {
        // The colour is set before contact because the colour rules decide the outcome at the
        // moment of touching.
        Brain.SwitchColor(color);
        Meet(other);
        // Some hazards, such as RedFloor, need a few frames of contact before they kill, so
        // callers pass a frame count for those.
        Frames(frames);
        Meet(other, false);
        // Alive is read before Spawn because Spawn brings the ball back, and SetActive is needed
        // as well because a dead ball is hidden.
        bool died = !Brain.Alive;
        Brain.Spawn();
        Ball.SetActive(true);
        return died;
    }

    [Fact]
    public void StageSetupHidesTheOverlaysAndShowsColourButtonsOnlyOnAndroid()
    {
        Engine.LoadNow("Prime1");
        // The buttons are created after the load so that the first frame's setup finds them; off
        // Android they are gone by the assertions.
        new GameObject("ButtonRed"); new GameObject("ButtonGreen"); new GameObject("ButtonBlue");
        Frames(1);
        Assert.Null(Find("CheckpointText"));
        Assert.Null(Find("CanvasMessageBox"));
        Assert.Null(Find("ButtonRed"));
        Assert.Same(Find("MainCamera").GetComponent<CameraFollow>(), GameSession.CameraFollow);
        Assert.False(Cursor.visible);
        Assert.Equal(3, GameSession.Collectibles.Count);

        Application.platform = RuntimePlatform.Android;
        Engine.LoadNow("Prime1");
        new GameObject("ButtonRed"); new GameObject("ButtonGreen"); new GameObject("ButtonBlue");
        Frames(1);
        Assert.NotNull(Find("ButtonRed"));
    }

    [Fact]
    public void KeyboardJumpsHigherWhileHeldSwitchesColourPausesAndEscapes()
    {
        Load("Prime1");
        // Touching the floor grounds the ball so that a jump is allowed.
        Meet(Find("Floor"));
        Rigidbody body = Ball.GetComponent<Rigidbody>();

        Input.Press(KeyCode.Space);
        Frames(1);
        // The first held frame gives an upward force of 600; holding Space for 20 more frames
        // raises it to 1050.
        Assert.Equal(600f, body.force.y);
        Frames(20);
        Assert.Equal(1050f, body.force.y);
        Input.Release(KeyCode.Space);

        // Checks one key from the number row, the letters and the keypad, each picking a different
        // colour.
        foreach (var (key, color) in new[] { (KeyCode.Alpha1, "red"), (KeyCode.W, "green"), (KeyCode.Keypad3, "blue") })
        {
            Input.Press(key);
            Frames(1);
            Input.Release(key);
            Assert.Equal(color, Brain.PlayerColor);
        }

        // Each press and release toggles pause: the first sets timeScale to 0 and the second
        // restores GameSession.GameSpeed, not 1.
        Input.Press(KeyCode.P);
        Input.Release(KeyCode.P);
        Frames(1);
        Assert.Equal(0f, Time.timeScale);
        Input.Press(KeyCode.P);
        Input.Release(KeyCode.P);
        Frames(1);
        Assert.Equal(GameSession.GameSpeed, Time.timeScale);

        // Escape opens the message box, freezes time and shows the cursor, which stage setup had
        // hidden.
        Input.Press(KeyCode.Escape);
        Frames(1);
        Assert.NotNull(Find("CanvasMessageBox"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void TouchOnAndroidJumpsOnTheRightAndPicksColoursByThirdsOnTheLeft()
    {
        Application.platform = RuntimePlatform.Android;
        Load("Prime1");
        Meet(Find("Floor"));

        // All three touches are at x 100 on the left side; a higher touch picks red and a lower
        // one blue.
        foreach (var (y, color) in new[] { (600f, "red"), (300f, "green"), (100f, "blue") })
        {
            Input.current = new[] { new Touch { position = new Vector2(100, y) } };
            Frames(1);
            Assert.Equal(color, Brain.PlayerColor);
        }
        // A touch at x 1000 on the right jumps with the same 600 upward force as the first
        // keyboard frame.
        Input.current = new[] { new Touch { position = new Vector2(1000, 100) } };
        Frames(1);
        Assert.Equal(600f, Ball.GetComponent<Rigidbody>().force.y);
    }

    [Fact]
    public void ColourRulesDecideWhatKillsTheBall()
    {
        Load("Prime1");
        // A KillerRed tag spares a red ball but kills a green one, and the trigger shot tagged
        // KillerGreen kills a blue one.
        Assert.False(Kills("red", Thing("Hazard", "KillerRed")));
        Assert.True(Kills("green", Thing("Hazard", "KillerRed")));
        Assert.True(Kills("blue", Thing("Shot", "KillerGreen", true)));
        // For ColoredKiller objects the colour comes from the object's name, so a blue cannonball
        // spares a blue ball while a blue drone shot kills a red one.
        Assert.False(Kills("blue", Thing("CannonballBlue(Clone)", "ColoredKiller")));
        Assert.True(Kills("red", Thing("BlueDroneShot(Clone)", "ColoredKiller")));
        // KillerDrone and Killer tags kill in any colour.
        Assert.True(Kills("red", Thing("Drone", "KillerDrone")));
        Assert.True(Kills("green", Thing("Laser", "Killer", true)));
        // RedFloor needs two frames of contact, and a red ball survives it.
        Assert.False(Kills("red", Find("RedFloor"), 2));
        Assert.True(Kills("green", Find("RedFloor"), 2));
        // A BluePonger kills a red ball, but an untagged lower ponger harms nothing.
        Assert.True(Kills("red", Thing("BluePonger"), 2));
        Assert.False(Kills("green", Thing("PongerLower", "Untagged")));
    }

    [Fact]
    public void FloorsGroundOrNeutraliseAndPlatformsCarryOrHoldTheBall()
    {
        Load("Prime1");
        Brain.SwitchColor("red");
        // A neutral floor grounds the ball and turns it gray, and a Platform turns a red ball gray
        // as well.
        Meet(Thing("Ground", "NeutralFloor"));
        Assert.True(Brain.IsGrounded);
        Assert.Equal("gray", Brain.PlayerColor);
        Brain.SwitchColor("red");
        Meet(Thing("Platform"));
        Assert.Equal("gray", Brain.PlayerColor);

        var elevator = Thing("EnergyVerseElevator");
        // The elevator brain gets an AudioSource and one frame to start before the ball meets it.
        elevator.AddComponent<AudioSource>();
        elevator.AddComponent<EnergyVerseElevatorBrain>().DistanceToMove = 5;
        Frames(1);
        Meet(elevator);
        // On contact the ball's ConstantForce is turned off at once, but the ball becomes a child
        // of the elevator only on the next frame.
        Assert.False(Ball.GetComponent<ConstantForce>().enabled);
        Frames(1);
        Assert.Same(elevator.transform, Ball.transform.parent);
        // Leaving turns the force back on; the test removes the parent itself before the next
        // check.
        Meet(elevator, false);
        Ball.transform.parent = null;
        Assert.True(Ball.GetComponent<ConstantForce>().enabled);

        // A trigger PlatformFloor makes the ball its child at once on contact and releases it on
        // leaving.
        var lift = Thing("PlatformFloor", trigger: true);
        Meet(lift);
        Assert.Same(lift.transform, Ball.transform.parent);
        Meet(lift, false);
        Assert.Null(Ball.transform.parent);
    }

    [Fact]
    public void CheckpointMovesTheSpawnPointAndBanksTheScoreAndCollectiblesSound()
    {
        Load("Prime1");
        GameSession.StageScore = 6;
        // The checkpoint moves the spawn point to its own position and banks the current score of
        // 6.
        Meet(Find("CheckPoint"));
        Assert.Equal(Find("CheckPoint").transform.position, GameSession.SpawnPoint);
        Assert.Equal(6, GameSession.ScoreAtLastCheckpoint);

        Meet(Find("Collectible1"));
        // Picking up a collectible plays the brain's CollectibleSound through the ball's
        // AudioSource.
        Assert.Contains(Brain.CollectibleSound, Ball.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void DeathResetsTheLevelCountsATryAndRespawnsTheBallAtTheSpawnPoint()
    {
        Load("Prime1");
        // The banked score is 2, so a death should bring the stage score back to 2 whatever was
        // collected since.
        GameSession.ScoreAtLastCheckpoint = 2;
        Meet(Find("Collectible1"));
        Assert.Null(Find("Collectible1"));
        Ball.transform.position = new Vector3(60, 1, 0);
        Brain.SwitchColor("green");

        // A green ball on RedFloor dies after a single frame.
        Meet(Find("RedFloor"));
        Frames(1);

        Assert.False(Ball.activeSelf);
        // The explosion prefab matches the ball's colour, and the collected Collectible1 is put
        // back.
        Assert.NotNull(Find("GreenExplosion(Clone)"));
        Assert.NotNull(Find("Collectible1"));
        Assert.Equal(2, GameSession.StageScore);
        // StageTries reads 2 after this one death, while the profile, read fresh from the file,
        // has TimesTried 1 for the story stage named with a space.
        Assert.Equal(2, GameSession.StageTries);
        GameSession.Config = null;
        Assert.Equal(1, GameSession.GetStoryStage("Prime 1").TimesTried);

        // After 62 frames the ball is alive again and at the spawn point, but still hidden; it
        // shows 121 frames later and stays alive for 2 more frames.
        Frames(62);
        Assert.True(Brain.Alive);
        Assert.Equal(new Vector3(0, 1, 0), Ball.transform.position);
        Assert.False(Ball.activeSelf);
        Frames(121);
        Assert.True(Ball.activeSelf);
        Frames(2);
        Assert.True(Brain.Alive);
    }

    [Fact]
    public void CollectiblesScoreOnceByGameSpeedAndHideOutsideTheirRange()
    {
        // The speed setting is saved before the load so the stage picks it up; at this setting one
        // collectible is worth 4.
        GameSession.Config.SettingSpeed = 3;
        GameSession.SaveConfig();
        Load("Prime1");
        GameObject collectible = Find("Collectible1");
        Meet(collectible);
        // A second contact with the same collectible adds nothing.
        Meet(collectible);
        Assert.Equal(4, GameSession.StageScore);

        // From x -20, Collectible3 is out of range and its renderer is off, while Collectible2
        // stays shown.
        Ball.transform.position = new Vector3(-20, 1, 0);
        Frames(1);
        Assert.False(Find("Collectible3").GetComponent<MeshRenderer>().enabled);
        Assert.True(Find("Collectible2").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void CollectibleHolderAddsItsBonusOnceAllAreCollectedAheadOfThePlayer()
    {
        Player(0);
        var holder = new GameObject("Holder").AddComponent<RGBCollectibleHolderBrain>();
        holder.BonusPoints = 10;
        // The three children are placed at x 5, 10 and 15, ahead of a player at 0, and one frame
        // lets the holder take them up.
        for (int i = 1; i <= 3; i++)
        {
            var c = new GameObject("Collectible");
            c.transform.parent = holder.transform;
            c.transform.position = new Vector3(i * 5, 0, 0);
        }
        Frames(1);
        // Two of three collected gives nothing; the bonus of 10 arrives only after the third,
        // within three frames.
        holder.transform.GetChild(0).gameObject.SetActive(false);
        holder.transform.GetChild(1).gameObject.SetActive(false);
        Frames(1);
        Assert.Equal(0, GameSession.StageScore);

        holder.transform.GetChild(2).gameObject.SetActive(false);
        Frames(3);
        Assert.Equal(10, GameSession.StageScore);
    }

    [Fact]
    public void CheckpointShowsItsTextForTwoSecondsOnceAndItsParticlesAppearNearby()
    {
        Load("Prime1");
        var checkpoint = Find("CheckPoint").GetComponent<CheckpointBrain>();
        // Contact with an object other than the ball does not show the checkpoint text.
        Engine.Contact(Thing("KillerShot"), checkpoint.gameObject, true);
        Assert.Null(Find("CheckpointText"));
        Meet(checkpoint.gameObject);
        Assert.NotNull(Find("CheckpointText"));
        // Waits 337 frames (2*60*14/10 is 336, plus one) for the text to go; a second visit does
        // not show it again.
        Frames(2 * 60 * 14 / 10 + 1);
        Assert.Null(Find("CheckpointText"));
        Meet(checkpoint.gameObject);
        Assert.Null(Find("CheckpointText"));

        checkpoint.CanAppear = true;
        // After Reset with CanAppear set, the particles stay off until the ball comes near, here
        // at x 40.
        checkpoint.Reset();
        Assert.False(checkpoint.Particles1.activeSelf);
        Ball.transform.position = new Vector3(40, 1, 0);
        Frames(1);
        Assert.True(checkpoint.Particles1.activeSelf);
    }

    [Fact]
    public void ScoreTextShowsStoryOrChallengeLinesAndFpsShowsTheFrameRate()
    {
        Load("Prime1");
        GameSession.StageScore = 3;
        Ball.transform.position = new Vector3(40, 1, 0);
        Frames(1);
        // Story stages show top score, remaining distance and score on separate lines, joined with
        // CRLF.
        Assert.Equal("Top Score: 0\r\nRemaining Distance: 60m\r\nScore: 3", Text("TextScore"));

        Load("Prime_Challenge_2");
        Frames(1);
        // Challenge stages show the stage name, a blank line and the distance, with no score line.
        Assert.Equal("Prime Challenge 2\r\n\r\nRemaining Distance: 100m", Text("TextScore"));

        var fps = new GameObject("FPS");
        fps.AddComponent<Text>();
        fps.AddComponent<FPS>();
        Frames(60);
        // After 60 frames FPS writes the frame rate with two decimals.
        Assert.Equal("60.00 FPS", fps.GetComponent<Text>().text);
    }

    [Fact]
    public void PauseDialogResumesOrGoesBackToTheStartMenu()
    {
        Load("Prime1");
        Input.Press(KeyCode.Escape);
        Frames(1);
        // Resume closes the dialog and restores the game speed.
        Click("ButtonResume");
        Assert.Null(Find("CanvasMessageBox"));
        Assert.Equal(GameSession.GameSpeed, Time.timeScale);

        var music = new GameObject("MainMusic");
        GameSession.StageScore = 5;
        Input.Press(KeyCode.Escape);
        Frames(1);
        // The short sleep makes sure some play time passes, so the saved TotalTimePlayedTicks is
        // above zero.
        System.Threading.Thread.Sleep(5);
        // Going back destroys MainMusic, clears the stage score, loads StartMenu and saves the
        // time played.
        Click("ButtonGoBack");
        Assert.True(music == null);
        Assert.Equal(0, GameSession.StageScore);
        Assert.Equal("StartMenu", Application.loadedLevelName);
        GameSession.Config = null;
        Assert.True(GameSession.Config.TotalTimePlayedTicks > 0);
    }

    [Fact]
    public void GateRecordsAStoryStageAndOpensTheTransition()
    {
        Load("Prime1");
        // Loading a story stage already counts one play in the saved profile.
        Assert.Equal(1, Saved().StoryStages[0].TimesPlayed);
        GameSession.StageScore = 9;

        Meet(Find("NanoGate"));
        Frames(1);

        Assert.Equal("StageTransition", Application.loadedLevelName);
        var saved = Saved();
        // The gate stores 9 as both the high score and the total, unlocks the next story stage and
        // carries the score to StageTransition before clearing it.
        Assert.Equal((9, 9), (saved.StoryStages[0].HighScore, saved.StoryStages[0].TotalScore));
        Assert.False(saved.StoryStages[1].Locked);
        Assert.Equal(9, GameSession.StageScoreForTransition);
        Assert.Equal(0, GameSession.StageScore);
    }

    [Fact]
    public void GateCompletesAChallengeAndTheTutorialGateKeepsNoScore()
    {
        Load("Prime_Challenge_1");
        GameSession.StageScore = 2;
        Meet(Find("NanoGate"));
        Frames(1);
        // A challenge gate returns to GameMenu, marks the challenge completed and adds the score
        // of 2 to ChallengeScore.
        Assert.Equal("GameMenu", Application.loadedLevelName);
        Assert.Equal(0, GameSession.StageScore);
        GameSession.Config = null;
        Assert.True(GameSession.GetChallengeStage("Prime Challenge 1").Completed);
        Assert.Equal(2, GameSession.Config.ChallengeScore);

        Load("Tutorial");
        GameSession.StageScore = 4;
        Meet(Find("NanoGate"));
        Frames(1);
        // The tutorial gate goes to StartMenu and just clears the stage score.
        Assert.Equal("StartMenu", Application.loadedLevelName);
        Assert.Equal(0, GameSession.StageScore);
    }

    [Fact]
    public void TutorialTriggersShowTheirHintsAndTheWelcomePlaysOnce()
    {
        Load("Tutorial");
        // The hint trigger sets the tutorial text and plays one clip from its own AudioSource.
        Meet(Find("TapSpaceTrigger"));
        Assert.Equal("Tap SPACE for small jumps", Text("TutorialText"));
        Assert.Single(Find("TapSpaceTrigger").GetComponent<AudioSource>().played);

        // Meeting the welcome trigger twice still plays the welcome sound only once.
        Meet(Find("WelcomeTrigger"));
        Meet(Find("WelcomeTrigger"));
        var welcome = Find("WelcomeTrigger").GetComponent<WelcomeSoundPlayer>().WelcomeSound;
        Assert.Single(Find("WelcomeTrigger").GetComponent<AudioSource>().played, clip => clip == welcome);
        Assert.Equal("Welcome to the RGBverse tutorial stage", Text("TutorialText"));
    }

    [Fact]
    public void MusicIsStartedOnceKeptAcrossLoadsAndFollowsTheScene()
    {
        // Clearing AudioHasBeenStarted lets StartMenu create the music object.
        GameSession.AudioHasBeenStarted = false;
        Load("StartMenu");
        GameObject music = Find("MainMusic");
        AudioSource source = music.GetComponent<AudioSource>();
        Frames(1);
        Assert.Equal("Menus", source.clip.name);

        // The same music object survives each load, and its clip follows the scene's family.
        foreach (var (scene, clip) in new[] { ("Tutorial", "Prime"), ("Energy2", "Energy"), ("RGBverse_Challenge_3", "RGB") })
        {
            Load(scene);
            Assert.True(music != null);
            Assert.Equal(clip, source.clip.name);
        }
        int played = source.played.Count;
        // While the clip is playing, no further plays are started.
        Frames(5);
        Assert.Equal(played, source.played.Count);
        // A zero-sample clip, also set as the RGB clip, ends at once, so each of the next two
        // frames starts it again.
        source.clip = music.GetComponent<MusicPlayerBrain>().RGB = AudioClip.Create("RGB", 0, 1, 44100, false);
        Frames(2);
        Assert.Equal(played + 2, source.played.Count);

        var kept = new GameObject("Kept");
        // ObjectPreserver keeps its object through a scene load.
        kept.AddComponent<ObjectPreserver>();
        Load("StartMenu");
        Assert.True(kept != null);

        Load("Prime1");
        Input.Press(KeyCode.Escape);
        Frames(1);
        // Going back from a stage destroys the old music, and StartMenu then creates a new one
        // playing Menus.
        Click("ButtonGoBack");
        Frames(1);
        Assert.True(music == null);
        Assert.Equal("Menus", Find("MainMusic").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void CameraFollowsWithItsOffsetShakesAndSetsCullingAndBloom()
    {
        // Quality 1 is set before loading so the camera reads it during setup.
        GameSession.Config.SettingQuality = 1;
        Load("Prime1");
        var follow = Find("MainCamera").GetComponent<CameraFollow>();
        Assert.Equal(10f, follow.Y);
        Frames(300);
        // After 300 frames the camera rests at the ball's spawn position plus the offset: y 1 + 10
        // = 11, z -20.
        Assert.True(new Vector3(0, 11, -20) == follow.transform.position);
        Assert.False(follow.GetComponent<Bloom>().enabled);
        float[] distances = follow.GetComponent<Camera>().layerCullDistances;
        Assert.Equal(32, distances.Length);
        // At this quality bloom is off, layer 0 is culled at 280 and layer 9 at 5000.
        Assert.Equal((280f, 5000f), (distances[0], distances[9]));

        // A shake moves the camera away from its rest position, and within 20 frames the intensity
        // has fallen to zero or below.
        GameSession.ShakeCamera();
        Frames(1);
        Assert.True(new Vector3(0, 11, -20) != follow.transform.position);
        Frames(20);
        Assert.True(follow.shake_intensity <= 0);
    }

    [Fact]
    public void CursorAndOptimizerFollowThePlatform()
    {
        var texture = new Texture2D();
        var fx = new GameObject("FX");
        fx.AddComponent<MeshRenderer>();
        var host = new GameObject("Host");
        host.AddComponent<CursorManager>().cursorTexture = texture;
        host.AddComponent<Optimizer>().FX1 = fx;
        Frames(1);
        // CursorManager sets the cursor texture, and off Android the Optimizer leaves its FX1
        // renderer on.
        Assert.Same(texture, Cursor.texture);
        Assert.True(fx.GetComponent<MeshRenderer>().enabled);

        Application.platform = RuntimePlatform.Android;
        var android = new GameObject("Android");
        // On Android a new Optimizer turns off the renderer it holds as FX2.
        android.AddComponent<Optimizer>().FX2 = fx;
        Frames(1);
        Assert.False(fx.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void LoggerPassesOnlyTheLevelsSwitchedOn()
    {
        var error = new StringWriter();
        TextWriter previous = Console.Error;
        Console.SetError(error);
        try
        {
            // The three flags switch on info, warning and error output in that order, so only the
            // warning line should pass.
            Logger.InitLogger(false, true, false);
            Logger.LogInfo("info line");
            Logger.LogWarning("warning line");
            Logger.LogError("error line");
        }
        finally
        {
            // Console.Error is restored in finally so that a failing call does not leave other
            // tests writing into this buffer.
            Console.SetError(previous);
        }
        Assert.Equal("warning: warning line" + Environment.NewLine, error.ToString());
    }
}
