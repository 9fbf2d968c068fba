/*
 * Holds the game's process-wide state in one static class: player references, the persisted player
 * configuration, stage scores, play timing and the cached scene objects that a level restart
 * resets. Config is loaded lazily from disk the first time it is read, and loading also applies
 * its speed, quality and sound settings to the engine. Scores move between StageScore and
 * ScoreAtLastCheckpoint through the session methods, while StopTimer and FinishStage write
 * progress back to disk. InitLevel must run in each loaded scene before ResetLevel, because
 * ResetLevel only walks the lists that InitLevel filled.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using RGB.Service.Objects;

using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

#endregion

public static class GameSession {

    // MAIN ==============================================

    public static bool IsDemo { get { return true; } }
    /// <summary>
    /// Because this is constant false, SaveConfig and LoadConfig always take the binary branch and
    /// the RGBverse.bin file, never the XML one.
    /// </summary>
    public static bool IsDebug { get { return false; } }

    public static StoryStage CurrentStoryStage { get; set; }

    public static bool AudioHasBeenStarted { get; set; }

    public static string CurrentLevelName { get; set; }

    /// <summary>
    /// Looks up the points per collectible for the current speed, building the table on first use.
    /// For example, SettingSpeed 2 gives GameSpeed 1.5, which maps to 3 points.
    /// </summary>
    public static int CollectibleValue {
        get {
            if (CollectibleValues == null) {
                InitializeCollectibleValuesCollection();
            }
            return CollectibleValues[GameSpeed];
        }
    }

    /// <summary>
    /// The keys are compared by exact float equality, so they must be the same literals that
    /// GameSpeed returns for SettingSpeed 0 to 3.
    /// </summary>
    static void InitializeCollectibleValuesCollection() {
        CollectibleValues = new Dictionary<float, int>();
        CollectibleValues.Add(1.3f, 1);
        CollectibleValues.Add(1.4f, 2);
        CollectibleValues.Add(1.5f, 3);
        CollectibleValues.Add(1.6f, 4);
    }

    static Dictionary<float, int> CollectibleValues { get; set; }

    // PLAYER ============================================

    private static GameObject _Player;
    /// <summary>
    /// Caches the object named "Player". Unity's overloaded null check treats a destroyed object as
    /// null, so after a scene change the getter searches again.
    /// </summary>
    public static GameObject Player {
        get {
            if (_Player == null)
                _Player = GameObject.Find("Player");
            return _Player;
        }
    }

    public static Vector3 PlayerPosition { get { return Player.transform.position; } }

    private static PlayerBrain _PlayerBrain;
    /// <summary>
    /// Depends on Player, so it searches for the player first if needed, then caches the component
    /// that object carries.
    /// </summary>
    public static PlayerBrain PlayerBrain {
        get {
            if (_PlayerBrain == null)
                _PlayerBrain = Player.GetComponent<PlayerBrain>();
            return _PlayerBrain;
        }
    }

    public static bool PlayerIsAlive { get; set; }

    // CONFIG ============================================

    private static PlayerConfig _Config;
    /// <summary>
    /// The first read triggers LoadConfig, which assigns this property itself. Anything that reads
    /// Config therefore also applies the speed, quality and sound settings once.
    /// </summary>
    public static PlayerConfig Config {
        get {
            if (_Config == null)
                LoadConfig();
            return _Config;
        }
        set { _Config = value; }
    }

    public static bool PlayerHasRespawned { get; set; }
    public static Vector3 SpawnPoint { get; set; }

    /// <summary>
    /// Snapshot taken by RegisterCheckpointScore. ResetCurrentScore restores StageScore from it, so
    /// a respawn loses only the points gained since the last checkpoint.
    /// </summary>
    public static int ScoreAtLastCheckpoint { get; set; }
    public static int StageScore { get; set; }

    public static int StageScoreForTransition { get; set; }
    public static int TopScore { get; set; }

    public static GameObject LastCheckpoint { get; set; }
    public static GameObject CheckpointText { get; set; }
    public static bool Respawned { get; set; }

    public static bool WelcomeSoundPlayed { get; set; }

    public static bool IsAndroid
	{
        get {
            return Application.platform == RuntimePlatform.Android;
        }
    }

    public static void ShakeCamera()
	{
        CameraFollow.Shake();
    }

    // STAGE =============================================

    public static int CurrentLevel { get; set; }
    public static int NextLevel { get { return CurrentLevel + 1; } }

    /// <summary>
    /// Maps SettingSpeed 0 to 3 onto time scales 1.3 to 1.6 in steps of 0.1. Any other setting
    /// leaves the result at 0.
    /// </summary>
    public static float GameSpeed {
        get {
            float speed = 0;
            switch (Config.SettingSpeed) {
                case 0:
                    speed = 1.3f;
                    break;
                case 1:
                    speed = 1.4f;
                    break;
                case 2:
                    speed = 1.5f;
                    break;
                case 3:
                    speed = 1.6f;
                    break;
                default:
                    break;
            }

            return speed;
        }
    }

    // SESSION ===========================================

    public static void ResetTheScoreWhenBackOrVortexNextStage() {
        // Clearing both values means a later ResetCurrentScore cannot restore points from an
        // earlier stage.
        StageScore = 0;
        ScoreAtLastCheckpoint = 0;
    }

    /// <summary>
    /// Rolls the score back to the checkpoint snapshot. For example, a StageScore of 40 with a
    /// snapshot of 25 becomes 25.
    /// </summary>
    public static void ResetCurrentScore() {
        StageScore = ScoreAtLastCheckpoint;
    }

    /// <summary>
    /// Call this when a checkpoint is reached, so that later rollbacks return to this score.
    /// </summary>
    public static void RegisterCheckpointScore() {
        ScoreAtLastCheckpoint = StageScore;
    }

    /// <summary>
    /// Works like the stage reset but also clears WelcomeSoundPlayed, so the welcome sound can play
    /// again in the new session.
    /// </summary>
    public static void ResetSession() {
        StageScore = 0;
        ScoreAtLastCheckpoint = 0;
        WelcomeSoundPlayed = false;
    }

    // PERSISTENCE =======================================

    public static string ConfigFileDebug {
        // On Android the file sits under the app's persistent data folder. Elsewhere the path is
        // relative, so it resolves against the process's working directory.
        get {
            return IsAndroid ? string.Format("{0}/PlayerConfig.xml", Application.persistentDataPath) : "PlayerConfig.xml";
        }
    }

    public static string ConfigFileRelease {
        get {
            return IsAndroid ? string.Format("{0}/RGBverse.bin", Application.persistentDataPath) : "RGBverse.bin";
        }
    }

    /// <summary>
    /// First throws if no story stage has this name. As a side effect, the stage's stored high
    /// score is copied into TopScore.
    /// </summary>
    public static StoryStage GetStoryStage(string stage_name) {
        var stage = Config.StoryStages.Where(item => item.StageName == stage_name).First();
        TopScore = stage.HighScore;
        return stage;
    }

    public static ChallengeStage GetChallengeStage(string stage_name) {
        return Config.ChallengeStages.Where(item => item.StageName == stage_name).First();
    }

    /// <summary>
    /// Only unlocks the following stage and leaves CurrentStoryStage unchanged. It then saves, so
    /// the unlock and any challenge unlocks made by GetNextLevel are persisted right away.
    /// </summary>
    public static void FinishStage(string stage_name) {
        var finished_stage = Config.StoryStages.Where(item => item.StageName == stage_name).First();

        StoryStage next_stage = null;
        next_stage = GetNextLevel(finished_stage, next_stage);

        if (next_stage != null) {
            // unlock it, but don't make it the active stage, so as to allow the option of revisiting it
            next_stage.Locked = false;
        }

        SaveConfig();
    }

    /// <summary>
    /// Serializes the whole Config object on every call. The boolean flag decides between XML text
    /// and a binary file, which are written to different paths.
    /// </summary>
    public static void SaveConfig() {
        if (IsDebug) {
            var config_file = Utils.XMLSerialize(Config);
            File.WriteAllText(ConfigFileDebug, config_file);
        } else {
            var config_file = Utils.BinarySerialize(Config);
            File.WriteAllBytes(ConfigFileRelease, config_file);
        }
    }

    /// <summary>
    /// When no file exists, a factory config is assigned first, so the Config getter inside
    /// SaveConfig finds a value and does not call LoadConfig again. The file just written is then
    /// read back. Either way, Config always comes from disk.
    /// </summary>
    public static void LoadConfig() {

        if (IsDebug) {
            if (!File.Exists(ConfigFileDebug)) {
                Config = Factory.GetInitialPlayerConfig();
                SaveConfig();
            }

            Config = Utils.XMLDeserialize<PlayerConfig>(File.ReadAllText(ConfigFileDebug));
        } else {
            if (!File.Exists(ConfigFileRelease)) {
                Config = Factory.GetInitialPlayerConfig();
                SaveConfig();
            }

            // This overwrites the in-memory factory config with the deserialized copy, so the
            // settings applied below are those that were actually stored.
            Config = Utils.BinaryDeserialize<PlayerConfig>(File.ReadAllBytes(ConfigFileRelease));
        }

        // These run after Config is set because each one reads a setting from it. SetSpeed drives
        // Time.timeScale through GameSpeed.
        SetSpeed();
        SetQuality();
        SetSound();
    }

    private static void SetSpeed() {
        Time.timeScale = GameSpeed;
    }

    /// <summary>
    /// Maps the four menu choices onto Unity quality level indices 1, 2, 4 and 5. An unknown
    /// setting falls back to index 0. The indices refer to the project's quality levels list.
    /// </summary>
    private static void SetQuality() {

        int quality_level = 0;
        switch (Config.SettingQuality) {
            case 0:
                quality_level = 1;
                break;
            case 1:
                quality_level = 2;
                break;
            case 2:
                quality_level = 4;
                break;
            case 3:
                quality_level = 5;
                break;
            default:
                break;
        }

        QualitySettings.SetQualityLevel(quality_level);
    }

    /// <summary>
    /// Sets the global listener volume. Settings 0 to 3 give 0, 0.3, 0.6 and 1, and an unknown
    /// setting gives silence.
    /// </summary>
    private static void SetSound() {
        float volume = 0;
        switch (Config.SettingSound) {
            case 0:
                volume = 0;
                break;
            case 1:
                volume = 0.3f;
                break;
            case 2:
                volume = 0.6f;
                break;
            case 3:
                volume = 1;
                break;
            default:
                break;
        }
        AudioListener.volume = volume;
    }

    /// <summary>
    /// Applies only the stored volume, without the rest of LoadConfig. It still reads Config, so it
    /// triggers the load if nothing has read Config yet.
    /// </summary>
    public static void InitSound() {
        SetSound();
    }

    /// <summary>
    /// The caller passes null for next_stage, and it stays null when the finished stage was the
    /// last one of the last universe. It also stays null in demo mode at the end of any universe,
    /// because the branch that picks level 1 of the next universe is skipped while IsDemo is true.
    /// </summary>
    static StoryStage GetNextLevel(StoryStage finished_stage, StoryStage next_stage) {
        // next step depends on whether they're done with a universe or not
        if (IsLastStageOfUniverse(finished_stage)) {

            // if this is the end of a universe, determine if we should unlock the following universe
            if (IsLastUniverse(finished_stage)) {
                // no universe to unlock after this, so user won!
            } else {
                // this was the last stage of a universe, but not the last universe, so
                // proceed to the next universe
                if (!IsDemo) {
                    next_stage = Config.StoryStages.Where(item => item.Universe == finished_stage.Universe + 1 && item.Level == 1).First();
                }
            }

            // either way, also unlock the challenge stages
            var challenge_stages = Config.ChallengeStages.Where(item => item.Universe == finished_stage.Universe).ToList();
            // These unlocks change Config in place. They are only saved because FinishStage calls
            // SaveConfig afterwards.
            challenge_stages.ForEach(it => { it.Locked = false; });
        } else {
            // this was not the last stage of a universe, so proceed to the next stage
            next_stage = Config.StoryStages.Where(item => item.Universe == finished_stage.Universe && item.Level == finished_stage.Level + 1).First();
        }

        return next_stage;
    }

    /// <summary>
    /// Compares the stage with the highest Level across all story stages of every universe. For
    /// example, if levels run from 1 to 5, only stages at level 5 count as last.
    /// </summary>
    public static bool IsLastStageOfUniverse(StoryStage stage) {
        var max_level = Config.StoryStages.Max(it => it.Level);

        return stage.Level == max_level;
    }

    public static bool IsLastUniverse(StoryStage stage) {
        // Distinct removes duplicate universe numbers before Max. For example, universes {1, 1, 2,
        // 2, 3} give 3.
        var universes = Config.StoryStages.Select(it => it.Universe).Distinct();
        var max_universe = universes.Max();

        return stage.Universe == max_universe;
    }

    public static string GetHeaderText() {
        string grandtotalscore_message = string.Format("Game Score: {0}", Config.GrandTotalScore);
        // The try count is the sum of the three per-universe totals stored in Config.
        string tries_message = string.Format("Tried {0} times", Config.PrimeTotalTries + Config.EnergyTotalTries + Config.RGBTotalTries);

        TimeSpan ttp = new TimeSpan(Config.TotalTimePlayedTicks);
        // TotalHours is cast to int, so hours are not capped at 24. For example, 93,784 seconds
        // shows as 26 h, 3 m, 4 s.
        string totaltimeplayed_message = string.Format("Total Time Played: {0} h, {1} m, {2} s", (int)ttp.TotalHours, ttp.Minutes, ttp.Seconds);

        return string.Format("{0}\r\n{1}\r\n{2}", grandtotalscore_message, tries_message, totaltimeplayed_message);
    }

    public static string GetPrimeStoryText()
	{
        string score_text = string.Format("Prime Score: {0}", Config.PrimeStoryScore);
        string tries_text = string.Format("Tried {0} times", Config.PrimeStoryTries);
        return string.Format("{0}\r\n{1}",
            score_text,
            tries_text);
    }

    public static string GetEnergyStoryText() {
        string score_text = string.Format("Energy Score: {0}", Config.EnergyStoryScore);
        string tries_text = string.Format("Tried {0} times", Config.EnergyStoryTries);
        return string.Format("{0}\r\n{1}",
            score_text,
            tries_text);
    }

    public static string GetRGBStoryText() {
        string score_text = string.Format("RGB Score: {0}", Config.RGBStoryScore);
        string tries_text = string.Format("Tried {0} times", Config.RGBStoryTries);
        return string.Format("{0}\r\n{1}",
            score_text,
            tries_text);
    }

    public static string GetPrimeChallengeText() {
        return string.Format("Tried {0} times", Config.PrimeChallengeTries);
    }

    public static string GetEnergyChallengeText() {
        return string.Format("Tried {0} times", Config.EnergyChallengeTries);
    }

    public static string GetRGBChallengeText() {
        return string.Format("Tried {0} times", Config.RGBChallengeTries);
    }

    private static TimeSpan StageTimePlayed { get; set; }
    public static int StageTries { get; set; }

    /// <summary>
    /// Reports the stage time that StopTimer recorded, the score saved for the transition screen
    /// and the stage's try count. The parts are separated by blank lines.
    /// </summary>
    public static string GetStats() {
        string time = string.Format("Completion time: {0} hours, {1} minutes, {2} seconds", StageTimePlayed.Hours, StageTimePlayed.Minutes, StageTimePlayed.Seconds);
        string score_text = string.Format("Stage score: {0}", StageScoreForTransition);
        string tries_text = string.Format("Tried {0} times", StageTries);
        return string.Format("{0}\r\n\r\n{1}\r\n\r\n{2}", time, score_text, tries_text);
    }

    /// <summary>
    /// Created lazily and shared by every timer method. Elapsed time builds up across Start and
    /// Pause calls until StopTimer resets it.
    /// </summary>
    private static Stopwatch GameTimer {
        get {
            if (_GameTimer == null)
                _GameTimer = new Stopwatch();
            return _GameTimer;
        }
    }
    private static Stopwatch _GameTimer;

    public static void StartTimer() {
        GameTimer.Start();
    }

    /// <summary>
    /// Stopwatch.Stop keeps the elapsed time, so a later StartTimer resumes counting from where it
    /// stopped.
    /// </summary>
    public static void PauseTimer() {
        GameTimer.Stop();
    }

    /// <summary>
    /// The elapsed time is read into the lifetime total and the stage time before Reset clears it,
    /// and the new total is saved to disk at once.
    /// </summary>
    public static void StopTimer() {
        GameTimer.Stop();

        Config.TotalTimePlayedTicks += GameTimer.Elapsed.Ticks;
        StageTimePlayed = new TimeSpan(GameTimer.Elapsed.Ticks);

        GameTimer.Reset();

        SaveConfig();
    }

    // RESOURCES =========================================
    public static bool IsChallenge { get; set; }

    public static string StageDescription { get; set; }

    public static CameraFollow CameraFollow { get; set; }

    public static List<GameObject> Collectibles { get; set; }

    public static List<GameObject> KillerDrones { get; set; }
    public static List<SpikePositioner> KillerDroneBrains { get; set; }

    public static List<GameObject> LaserCannons { get; set; }
    public static List<FireballFactoryBrain> LaserCannonBrains { get; set; }

    public static List<GameObject> BallCannons { get; set; }
    public static List<CannonballFactoryBrain> BallCannonBrains { get; set; }

    public static List<FallingPlatform> FallingPlatforms { get; set; }

    public static List<GameObject> RoboBlades { get; set; }
    public static List<RoboBladesBrain> RoboBladeBrains { get; set; }

    public static List<EVFracPlatform> FracturedPlatforms { get; set; }
    public static List<GameObject> FracturedPlatformsShotAt { get; set; }

    public static List<GameObject> RGBCollectibleHolders { get; set; }
    public static List<RGBCollectibleHolderBrain> RGBCollectibleHolderBrains { get; set; }

    public static List<EvolvePlatform> EvolvingPlatforms { get; set; }
    public static List<GeneralEvolver> EvolvingPrefabs { get; set; }
    public static List<TripleCannonEvolver> EvolvingTripleCannons { get; set; }
    public static List<DissappearingSliderEvolveDissolve> EvolvingDissolvingSliders { get; set; }
    public static List<EvolveRGBPonger> EvolvingRGBPongers { get; set; }
    public static List<EvolveRGBMegaRingBrain> EvolvingMegaRings { get; set; }
    public static List<RGBMineBrain> EvolvingRGBMines { get; set; }
    public static List<RGBRingBrain> EvolvingRGBRings { get; set; }

    public static List<CheckpointBrain> AppearingCheckPoints { get; set; }

    public static GameObject Dialog { get; set; }

    /// <summary>
    /// Refreshes every cached scene reference for the newly loaded level. The lists hold only what
    /// exists in the scene at this moment, so anything spawned later is not reset by ResetLevel.
    /// </summary>
    public static void InitLevel() {
        PlayerHasRespawned = false;

        // init collectibles so that this reference is updated, particularly to allow for the player height resolution
        SetCollectibles();

        SetKillerDrones();

        SetLaserCannons();

        SetBallCannons();

        SetFallingPlatforms();

        SetRoboBlades();

        SetFracturedPlatforms();

        SetRGBCollectibles();

        SetEvolvingPrefabs();

        // GameObject.Find returns only active objects, so the text is found before it is hidden
        // below. If it is not at the top level, the path under BasicStuff is tried.
        CheckpointText = GameObject.Find("CheckpointText");
        // moving a lot of stuff into the "BasicStuff" object
		if (CheckpointText == null)
		{
            CheckpointText = GameObject.Find(string.Format("BasicStuff/CanvasText/{0}", "CheckpointText"));
        }
		// This is called without a null check, so the scene must contain CheckpointText under one
		// of the two names.
		CheckpointText.SetActive(false);

		GameObject cam = GameObject.Find("MainCamera");
		if (cam == null)
		{
            cam = GameObject.Find("BasicStuff/MainCamera");
        }
		// A camera is also required, either at the top level or under BasicStuff. Its CameraFollow
		// component is kept for later use.
		CameraFollow = cam.GetComponent<CameraFollow>();

		var primeParticles = GameObject.Find("PrimeParticles");
        // The particles are optional. When present, they are turned off on Android and on
        // everywhere else.
        if (primeParticles != null) {
            primeParticles.SetActive(!IsAndroid);
        }

        Dialog = GameObject.Find("CanvasMessageBox");
        if (Dialog != null) {
            Dialog.SetActive(false);
        }

        // allow users to access the entire screen real estate
        Cursor.visible = false;

        HandleUIButtons();

        SetPlanetVisibility();
    }

    /// <summary>
    /// The three on-screen color buttons are shown only on Android. If any one of them is missing,
    /// none is changed.
    /// </summary>
    private static void HandleUIButtons() {
        GameObject red = GameObject.Find("ButtonRed");
        GameObject green = GameObject.Find("ButtonGreen");
        GameObject blue = GameObject.Find("ButtonBlue");

        if (red != null && green != null && blue != null) {
            if (IsAndroid) {
                red.SetActive(true);
                green.SetActive(true);
                blue.SetActive(true);
            } else {
                red.SetActive(false);
                green.SetActive(false);
                blue.SetActive(false);
            }
        }
    }

    private static void SetCollectibles() {
        Collectibles = GameObject.FindGameObjectsWithTag("Collectible").ToList();
    }

    private static void SetFallingPlatforms() {
        List<GameObject> platforms = GameObject.FindGameObjectsWithTag("FallingPlatform").ToList();

        // Each tagged object is wrapped in a new FallingPlatform, so ResetLevel works through
        // these wrappers rather than the raw objects.
        FallingPlatforms = platforms.Select(item => new FallingPlatform(item)).ToList();
    }

    private static void SetFracturedPlatforms() {
        List<GameObject> platforms = GameObject.FindGameObjectsWithTag("FracturedPlatform").ToList();

        FracturedPlatforms = platforms.Select(item => new EVFracPlatform(item)).ToList();
    }

    public static void SetFracturedPlatformsShotAt(List<GameObject> platforms) {
        FracturedPlatformsShotAt = platforms;
    }

    /// <summary>
    /// The brain list is built in the same order as the object list, so both share indices. An
    /// object without the component adds a null entry.
    /// </summary>
    private static void SetBallCannons() {
        BallCannonBrains = new List<CannonballFactoryBrain>();

        BallCannons = GameObject.FindGameObjectsWithTag("BallCannon").ToList();

        foreach (var cannon in BallCannons) {
            BallCannonBrains.Add(cannon.GetComponent<CannonballFactoryBrain>());
        }
    }

    private static void SetLaserCannons() {
        LaserCannonBrains = new List<FireballFactoryBrain>();

        LaserCannons = GameObject.FindGameObjectsWithTag("BeamCannon").ToList();
        foreach (var cannon in LaserCannons) {
            LaserCannonBrains.Add(cannon.GetComponent<FireballFactoryBrain>());
        }
    }

    private static void SetKillerDrones() {
        KillerDroneBrains = new List<SpikePositioner>();

        KillerDrones = GameObject.FindGameObjectsWithTag("KillerDrone").ToList();
        foreach (var drone in KillerDrones) {
            KillerDroneBrains.Add(drone.GetComponent<SpikePositioner>());
        }
    }

    private static void SetRoboBlades() {
        RoboBladeBrains = new List<RoboBladesBrain>();

        RoboBlades = GameObject.FindGameObjectsWithTag("RoboBlade").ToList();

        foreach (var robo in RoboBlades) {
            RoboBladeBrains.Add(robo.GetComponent<RoboBladesBrain>());
        }
    }

    private static void SetRGBCollectibles() {
        RGBCollectibleHolderBrains = new List<RGBCollectibleHolderBrain>();

        RGBCollectibleHolders = GameObject.FindGameObjectsWithTag("RGBCollectibleHolder").ToList();

        foreach (var holder in RGBCollectibleHolders) {
            RGBCollectibleHolderBrains.Add(holder.GetComponent<RGBCollectibleHolderBrain>());
        }
    }

    /// <summary>
    /// Collects scene components by type rather than by tag. Each list feeds a matching Reset loop
    /// in ResetLevel.
    /// </summary>
    private static void SetEvolvingPrefabs() {
        EvolvingPlatforms = Object.FindObjectsOfType<EvolvePlatform>().ToList();

        EvolvingPrefabs = Object.FindObjectsOfType<GeneralEvolver>().ToList();

        EvolvingTripleCannons = Object.FindObjectsOfType<TripleCannonEvolver>().ToList();

        EvolvingDissolvingSliders = Object.FindObjectsOfType<DissappearingSliderEvolveDissolve>().ToList();

        EvolvingRGBPongers = Object.FindObjectsOfType<EvolveRGBPonger>().ToList();

        EvolvingMegaRings = Object.FindObjectsOfType<EvolveRGBMegaRingBrain>().ToList();

        EvolvingRGBMines = Object.FindObjectsOfType<RGBMineBrain>().ToList();

        EvolvingRGBRings = Object.FindObjectsOfType<RGBRingBrain>().ToList();

        AppearingCheckPoints = Object.FindObjectsOfType<CheckpointBrain>().ToList();
    }

    /// <summary>
    /// The planets are only switched on, never off, and only outside Android when all three are
    /// found.
    /// </summary>
    private static void SetPlanetVisibility() {
        // fix planet visibility
        GameObject blue_planet = GameObject.Find("PrimePlanetBlue");
        GameObject red_planet = GameObject.Find("PrimePlanetRed");
        GameObject green_planet = GameObject.Find("PrimePlanetGreen");

        if (!IsAndroid && blue_planet != null && red_planet != null && green_planet != null) {
            blue_planet.SetActive(true);
            red_planet.SetActive(true);
            green_planet.SetActive(true);
        }
    }

    /// <summary>
    /// Restores the level after a death without reloading the scene. It needs the lists from
    /// InitLevel, since a null list would fail here. Live missiles are destroyed first, and
    /// collected items are switched back on.
    /// </summary>
    public static void ResetLevel() {
		List<GameObject> missiles = GameObject.FindGameObjectsWithTag("DronePlatformMissile").ToList();
        missiles.ForEach(it => Object.Destroy(it));

        {
            // reset collectibles
            Collectibles.ForEach(it => it.SetActive(true));
        }

        {
            // reset KillerDrones
            KillerDroneBrains.ForEach(it => it.MoveToInitialPosition());
        }

        {
            // reset FallingPlatforms
            FallingPlatforms.ForEach(it => it.ResetPieces());
        }

        {
            // reset RoboBlades
            RoboBladeBrains.ForEach(it => it.Reset());
        }

        {
            // reset FracturedPlatforms
            FracturedPlatforms.ForEach(it => it.ResetPieces());

            // A new empty list replaces the record of platforms shot at, rather than clearing the
            // list a caller passed to SetFracturedPlatformsShotAt.
            FracturedPlatformsShotAt = new List<GameObject>();
        }

        {
            // reset RGBCollectibles
            RGBCollectibleHolderBrains.ForEach(it => it.Reset());
        }

        {
            // reset EvolvePlatforms
            EvolvingPlatforms.ForEach(it => it.Reset());
        }

        {
            // reset EvolvingPrefabs
            EvolvingPrefabs.ForEach(it => it.Reset());

            EvolvingTripleCannons.ForEach(it => it.Reset());
            EvolvingDissolvingSliders.ForEach(it => it.Reset());
            EvolvingRGBPongers.ForEach(it => it.Reset());
            EvolvingMegaRings.ForEach(it => it.Reset());
            EvolvingRGBMines.ForEach(it => it.Reset());
            EvolvingRGBRings.ForEach(it => it.Reset());
        }

        {
            // reset checkpoints
            AppearingCheckPoints.ForEach(it => it.Reset());
        }
    }

    /// <summary>
    /// Removes every active object tagged Impact. Object.Destroy takes effect at the end of the
    /// current frame, not at once.
    /// </summary>
    public static void Collect() {
        List<GameObject> effects = GameObject.FindGameObjectsWithTag("Impact").ToList();
        effects.ForEach(it => {
            Object.Destroy(it);
        });
    }
}
