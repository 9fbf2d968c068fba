/*
 * Creates the objects of one scene when the engine asks for it. Build chooses by name, wires UI
 * buttons to the handler methods of the scene's scripts, and sets the fields and sounds those
 * scripts read. Menu scenes get their manager, buttons and labels. "Tutorial" and every build-list
 * name after "End Demo" get the one generic stage from Stage, and for the tutorial Stage adds hint
 * triggers. Small helpers make named objects (optionally parented), labels, buttons, lock markers,
 * silent clips and placed colliders.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene's objects in code: only the objects, names, tags, components and inspector
/// values that the scene's scripts look up. Unknown scene names load empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Prefixes of the stage names in Host.BuildList. Their order gives the 1-based universe number
    /// in GameMenu's button names.
    /// </summary>
    public static readonly string[] Universes = { "Prime", "Energy", "RGBverse" };

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "SplashScreen":
                var splash = Add<SplashScreenBrain>("SplashScreenBrain");
                splash.SplashImage = Add<Image>("SplashImage");
                splash.Step = 0.5f;
                // The skip button's handler lives on a MenuManager made for it alone.
                Button("ButtonSkip", Add<MenuManager>("MenuManager").LoadMenuFromSplash);
                break;
            case "StartMenu":
            case "Scores":
                // Scores is the start menu plus a score text and a ButtonMenu wired to the
                // manager's Menu method.
                StartMenu(scene == "Scores");
                break;
            case "GameMenu":
                GameMenu();
                break;
            case "Profile":
                var profile = Add<GameMenuManager>("GameMenuManager");
                profile.textGrandTotals = Label("TextGrandTotals");
                profile.textPrimeStoryTotals = Label("TextPrimeStoryTotals");
                profile.textEnergyStoryTotals = Label("TextEnergyStoryTotals");
                profile.textRGBStoryTotals = Label("TextRGBStoryTotals");
                profile.textPrimeChallengeTotals = Label("TextPrimeChallengeTotals");
                profile.textEnergyChallengeTotals = Label("TextEnergyChallengeTotals");
                profile.textRGBChallengeTotals = Label("TextRGBChallengeTotals");
                Button("ButtonBack", profile.LoadGameMenu);
                break;
            case "StageTransition":
                var transition = Add<GameMenuManager>("GameMenuManager");
                transition.Stats = Label("Stats");
                Button("ButtonNext", transition.LoadNextLevel);
                Button("ButtonMenu", transition.LoadGameMenu);
                break;
            case "End Demo":
                var end = Add<GameMenuManager>("GameMenuManager");
                Button("ButtonSite", end.GoToSite);
                Button("ButtonSteam", end.GoToSteam);
                break;
            default:
                // Build-list order decides: "Prime2" has index 10, after "End Demo" at 8, so it
                // becomes a stage. "HelpScene" at 6 and unknown names at -1 fall through with
                // nothing built.
                if (scene == "Tutorial" || Array.IndexOf(Host.BuildList, scene) > Array.IndexOf(Host.BuildList, "End Demo"))
                    Stage(scene);
                break;
        }
    }

    private static void StartMenu(bool scores)
    {
        var menu = Add<MenuManager>("MenuManager");
        Button("ButtonStart", menu.StartGame);
        Button("ButtonHelp", menu.Help);
        Button("ButtonExit", menu.ExitRGB);
        Label("HelpText", "Roll to the NanoGate. Touch only what has your colour: 1 red, 2 green, 3 blue; SPACE jumps.");
        Button("ButtonCloseHelp", menu.Back);
        Button("ButtonVisitSite", menu.VisitSite);
        Button("ButtonHelpStart", menu.StartGame);
        if (scores)
        {
            Label("TextScores", string.Empty);
            Button("ButtonMenu", menu.Menu);
        }
        var music = Add<MusicPlayerBrain>("MainMusic");
        music.gameObject.AddComponent<AudioSource>();
        music.Menus = Clip("Menus", 90);
        music.Prime = Clip("Prime", 120);
        music.Energy = Clip("Energy", 120);
        music.RGB = Clip("RGB", 120);
    }

    private static void GameMenu()
    {
        var menu = Add<GameMenuManager>("GameMenuManager");
        // Three universes by ten levels make 30 challenge buttons. Levels 1 to 3 also get story
        // buttons, 9 in all, named with 1-based numbers such as "buttonStory_2_3".
        for (int u = 1; u <= 3; u++)
        {
            for (int l = 1; l <= 10; l++)
            {
                // These are locals made inside the loop, so each handler captures its own universe
                // and level. The loop variable l is shared by all iterations and would read 11 in
                // every handler.
                string universe = Universes[u - 1];
                int level = l;
                if (l <= 3)
                    Locked(Button(string.Format("buttonStory_{0}_{1}", u, l), () => menu.StoryStageButtonClick(universe + level)));
                var challenge = Button(string.Format("buttonChallenge_{0}_{1}", u, l),
                    () => menu.ChallengeStageButtonClick(universe + " Challenge " + level));
                Locked(challenge);
                // Each challenge button carries a Completed image and, through Locked, a
                // LockedContainer child.
                Add<Image>(string.Format("Completed_{0}_{1}", u, l), challenge.transform);
            }
        }
        var options = new GameObject("OptionsMenu");
        menu.OptionsMenu = options;
        menu.SliderQuality = Add<Slider>("SliderQuality", options.transform);
        menu.SliderSound = Add<Slider>("SliderSound", options.transform);
        menu.SliderSpeed = Add<Slider>("SliderSpeed", options.transform);
        Button("ButtonApply", menu.ApplySettings, options.transform);
        // The panel is deactivated only after its sliders and Apply button are added under it, so
        // the whole settings panel starts hidden.
        options.SetActive(false);
        Button("ButtonSettings", menu.ShowSettings);
        Button("ButtonProfile", menu.LoadProfile);
        Button("ButtonBack", menu.LoadStartMenu);
        Button("ButtonTutorial", menu.LoadTutorial);
        Button("ButtonHelp", menu.LoadHelpScreen);
        Button("ButtonQuit", menu.Quit);
    }

    private static void Stage(string scene)
    {
        bool challenge = scene.Contains("_Challenge_");
        // Display name of the stage: "Prime_Challenge_4" becomes "Prime Challenge 4", and
        // "Energy2" becomes "Energy 2" by a space inserted before its last character. "Tutorial"
        // stays as it is.
        string stageName = scene == "Tutorial" ? scene
            : challenge ? scene.Replace("_", " ") : scene.Insert(scene.Length - 1, " ");

        Add<LevelManager>("LevelManager");
        // The life controller starts before the player, so the spawn point is this stage's.
        var life = Add<LifeController>("LifeController");
        life.transform.position = new Vector3(0, 1, 0);
        Sound(life.gameObject, "Spawn");
        new GameObject("SpawnFX");

        var player = new GameObject("Player");
        life.PlayerRef = player;
        var brain = player.AddComponent<PlayerBrain>();
        brain.PlayerRef = player;
        brain.RedExplosionGO = new GameObject("RedExplosion", true);
        brain.GreenExplosionGO = new GameObject("GreenExplosion", true);
        brain.BlueExplosionGO = new GameObject("BlueExplosion", true);
        brain.NeutralExplosionGO = new GameObject("NeutralExplosion", true);
        brain.CollectibleSound = Clip("Collect", 1);
        brain.JumpSound = Clip("Jump", 1);
        player.AddComponent<Rigidbody>();
        player.AddComponent<ConstantForce>();
        player.AddComponent<AudioSource>();
        player.AddComponent<MeshRenderer>();
        // The player's collider is solid, so whether a contact counts as a trigger depends on the
        // other object's collider.
        player.AddComponent<Collider>();

        var camera = new GameObject("MainCamera");
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.Target = player.transform;
        follow.Z = -20;
        camera.AddComponent<CameraManager>();
        camera.AddComponent<Bloom>();

        Label("CheckpointText", "CHECKPOINT");
        var dialog = Add<DialogBackFunctions>("CanvasMessageBox");
        Button("ButtonResume", dialog.Resume, dialog.transform);
        Button("ButtonGoBack", dialog.GoBack, dialog.transform);
        Add<InputController>("InputController").CanvasMessageBox = dialog.gameObject;
        // The score script shares its object with a Text component.
        Add<ScoreManager>("TextScore").gameObject.AddComponent<Text>();

        var vortex = Add<VortexBrain>("NanoGate");
        vortex.StageName = stageName;
        vortex.IsChallenge = challenge;
        // The NanoGate sits at x = 100 as a trigger, past every other stage object.
        Place(vortex.gameObject, 100, 1, true);

        // Three tagged collectibles at x = 10, 20 and 30, each with two particle child objects.
        for (int i = 1; i <= 3; i++)
        {
            var collectible = Add<CollectibleBrain>("Collectible" + i);
            collectible.tag = "Collectible";
            collectible.RadarRange = 40;
            collectible.gameObject.AddComponent<MeshRenderer>();
            collectible.SparkleParticles = Add<ParticleRenderer>("Sparkle", collectible.transform).gameObject;
            collectible.SparkleParticlesSecondary = Add<ParticleRenderer>("SparkleSecondary", collectible.transform).gameObject;
            Place(collectible.gameObject, 10 * i, 1, true);
        }

        var checkpoint = Add<CheckpointBrain>("CheckPoint");
        checkpoint.RadarRange = 20;
        checkpoint.Particles1 = new GameObject("Particles1");
        checkpoint.Particles2 = new GameObject("Particles2");
        // The chained assignment parents both particle objects to the checkpoint.
        checkpoint.Particles1.transform.parent = checkpoint.Particles2.transform.parent = checkpoint.transform;
        Sound(checkpoint.gameObject, "Checkpoint");
        Place(checkpoint.gameObject, 50, 1, true);

        // Floor at x = 0 and RedFloor at x = 60 are solid, so an enter command on them starts a
        // contact that gets OnCollisionStay every frame until leave.
        Place(new GameObject("Floor") { tag = "Floor" }, 0, 0, false);
        Place(new GameObject("RedFloor"), 60, 0, false);

        if (scene != "Tutorial") return;
        var hint = Label("TutorialText", string.Empty);
        string[] triggers = { "WelcomeTrigger", "TapSpaceTrigger", "PressSpaceTrigger", "ChangeColorTrigger", "CheckPointTrigger", "ColTrigger", "WelldoneTrigger" };
        // Seven triggers at x = 5, 17, 29 and so on up to 77, all given the one shared hint label,
        // each with its own hint clip and audio source.
        for (int i = 0; i < triggers.Length; i++)
        {
            var trigger = Add<TutorialTrigger>(triggers[i]);
            trigger.TutorialText = hint;
            trigger.TutSound = Clip("Hint", 1);
            trigger.gameObject.AddComponent<AudioSource>();
            Place(trigger.gameObject, 5 + 12 * i, 1, true);
        }
        // Found by name after the loop: only the first trigger gets the welcome sound, a 2-second
        // clip.
        GameObject.Find("WelcomeTrigger").AddComponent<WelcomeSoundPlayer>().WelcomeSound = Clip("Welcome", 2);
    }

    /// <summary>
    /// Makes a new object with the given name, optionally under parent, carrying one new component
    /// of type T, which is returned.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    private static Text Label(string name, string text = "")
    {
        var label = Add<Text>(name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the button so the caller can lock it or parent children to it.
    /// </summary>
    private static Button Button(string name, UnityAction onClick, Transform parent = null)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    private static void Locked(Button button)
    {
        // A lock is only a child object named LockedContainer; nothing else changes on the button.
        new GameObject("LockedContainer").transform.parent = button.transform;
    }

    private static AudioClip Clip(string name, float seconds)
    {
        // Mono at 44100 samples a second: 2 seconds gives 88200 samples.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    private static void Sound(GameObject go, string clip)
    {
        go.AddComponent<AudioSource>().clip = Clip(clip, 1);
    }

    private static void Place(GameObject go, float x, float y, bool trigger)
    {
        go.transform.position = new Vector3(x, y, 0);
        // Each call adds a collider, and isTrigger decides whether Engine.Contact sends trigger
        // messages or collision messages with a held contact.
        go.AddComponent<Collider>().isTrigger = trigger;
    }
}
