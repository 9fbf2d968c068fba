/*
 * Drives the menu, profile and stage transition scenes. Start sets up logging and makes sure a
 * player config exists, creating and saving the initial one when the file is missing, and then
 * loads it. Start then fills the settings sliders, gathers every Button and every "Completed"
 * Image in the scene, and runs Init. Init shows lock overlays and completion ticks by parsing
 * stage buttons' names, and fills scene-specific texts. The public methods are click handlers that
 * load scenes or save settings through GameSession.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RGB.Service.Objects;
using UnityEngine;
using UnityEngine.UI;
using Factory = RGB.Service.Objects.Factory;

public class GameMenuManager : MonoBehaviour
{
    private List<Button> Buttons { get; set; }
    private List<Image> Ticks { get; set; }
    public GameObject OptionsMenu;
    public Slider SliderQuality;
    public Slider SliderSound;
    public Slider SliderSpeed;
    public Text textGrandTotals;
    public Text textPrimeStoryTotals;
    public Text textEnergyStoryTotals;
    public Text textRGBStoryTotals;
    public Text textPrimeChallengeTotals;
    public Text textEnergyChallengeTotals;
    public Text textRGBChallengeTotals;
    public Text Stats;

    void Start()
    {
        Logger.InitLogger(true, true, true);

        // Both branches run the same steps; they differ only in which config path is checked for
        // existence.
        if(GameSession.IsDebug)
        {
            if (!File.Exists(GameSession.ConfigFileDebug))
            {
                GameSession.Config = Factory.GetInitialPlayerConfig();
                GameSession.SaveConfig();
            }

            GameSession.LoadConfig();
        }
        else
        {
            if (!File.Exists(GameSession.ConfigFileRelease))
            {
                GameSession.Config = Factory.GetInitialPlayerConfig();
                GameSession.SaveConfig();
            }

            GameSession.LoadConfig();
        }

        // Only SliderQuality is null-checked, so the other two sliders must be assigned whenever
        // it is.
        if (SliderQuality != null)
        {
            SliderQuality.value = GameSession.Config.SettingQuality;
            SliderSound.value = GameSession.Config.SettingSound;
            SliderSpeed.value = GameSession.Config.SettingSpeed;
        }

        // FindObjectsOfType returns only active objects, so inactive buttons or ticks get no lock
        // or tick state.
        Buttons = FindObjectsOfType<Button>().ToList();
        Ticks = FindObjectsOfType<Image>().Where(it => it.name.StartsWith("Completed")).ToList();

        Init();
    }

    void Init()
    {
        InitStoryButtons();
        InitChallengeButtons();

        if (Application.loadedLevelName == "Profile")
        {
            PopulateTotals();
        }

        if (Application.loadedLevelName == "StageTransition")
        {
            SetStats();
        }
    }

    void InitStoryButtons()
    {
        List<Button> storyButtons = Buttons.Where(item => item.name.StartsWith("buttonStory")).ToList();

        foreach (Button button in storyButtons)
        {
            // Names are expected as "prefix_universe_level". For example, "buttonStory_2_3" splits
            // into three parts, giving universe 2 and level 3. A non-numeric part makes
            // Convert.ToInt32 throw.
            string[] splitted = button.name.Split(new[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (splitted.Length == 3)
            {
                int universe = System.Convert.ToInt32(splitted[1]);
                int level = System.Convert.ToInt32(splitted[2]);
                // First throws if the config has no stage with this universe and level.
                StoryStage stage = GameSession.Config.StoryStages.Where(item => item.Universe == universe && item.Level == level).First();

                GameObject buttonGameObject = button.gameObject;
                Transform lockedContainer = buttonGameObject.transform.FindChild("LockedContainer");
                // The overlay is visible exactly when the stage is locked.
                lockedContainer.gameObject.SetActive(stage.Locked);
            }
        }
    }

    private void InitChallengeButtons()
    {
        SetChallengeButtons();
        SetChallengeButtonTicks();
    }

    private void SetChallengeButtonTicks()
    {
        foreach (Image image in Ticks)
        {
            string[] splitted = GetSplittedUniverseStage(image.name);
            if (splitted.Length == 3)
            {
                int universe = System.Convert.ToInt32(splitted[1]);
                int level = System.Convert.ToInt32(splitted[2]);

                ChallengeStage challengeStage = GetChallengeStage(universe, level);

                // The tick image is shown only for completed challenge stages.
                image.enabled = challengeStage.Completed;
            }
        }
    }

    private static string[] GetSplittedUniverseStage(string name)
    {
        return name.Split(new[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    private static ChallengeStage GetChallengeStage(int universe, int level)
    {
        // Like the story lookup, First throws when no challenge stage matches.
        return GameSession.Config.ChallengeStages.Where(item => item.Universe == universe && item.Level == level).First();
    }

    private void SetChallengeButtons()
    {
        List<Button> challengeButtons = Buttons.Where(item => item.name.StartsWith("buttonChallenge")).ToList();

        foreach (Button button in challengeButtons)
        {
            string[] splitted = GetSplittedUniverseStage(button.name);
            if (splitted.Length == 3)
            {
                int universe = System.Convert.ToInt32(splitted[1]);
                int level = System.Convert.ToInt32(splitted[2]);
                ChallengeStage stage = GetChallengeStage(universe, level);

                GameObject buttonGameObject = button.gameObject;
                Transform lockedContainer = buttonGameObject.transform.FindChild("LockedContainer");
                lockedContainer.gameObject.SetActive(stage.Locked);
            }
        }
    }

    public void LoadGameMenu()
    {
        Application.LoadLevel("GameMenu");
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void StoryStageButtonClick(string level_name)
    {
        // Matches the scene name against the stage name with spaces removed. For example, stage
        // "Prime 3" matches "Prime3". Locked stages are never loaded.
        StoryStage stage = GameSession.Config.StoryStages.Where(item => item.StageName.Replace(" ", string.Empty) == level_name && item.Locked == false).FirstOrDefault();
        if (stage != null)
        {
            Application.LoadLevel(level_name);
        }
    }

    public void ChallengeStageButtonClick(string level_name)
    {
        // Unlike story stages, the name must match exactly, and the loaded scene name has spaces
        // turned into underscores. For example, "Energy 2" loads "Energy_2".
        ChallengeStage stage = GameSession.Config.ChallengeStages.Where(item => item.StageName == level_name && item.Locked == false).FirstOrDefault();
        if (stage != null)
        {
            Application.LoadLevel(stage.StageName.Replace(" ", "_"));
        }
    }

    public void LoadStartMenu()
    {
        Application.LoadLevel("StartMenu");
    }

    public void LoadProfile()
    {
        Application.LoadLevel("Profile");
    }

    public void LoadNextLevel()
    {
        // Acts only when GameSession.IsDemo is true. After Prime3 it shows the End Demo scene, and
        // otherwise it loads GameSession.NextLevel.
        if (GameSession.IsDemo)
        {
            if (GameSession.CurrentStoryStage.StageName.Replace(" ", string.Empty) == "Prime3")
            {
                Application.LoadLevel("End Demo");
            }
            else
            {
                Application.LoadLevel(GameSession.NextLevel);
            }
        }
    }

    public void LoadHelpScreen()
    {
        Application.LoadLevel("HelpScene");
    }

    public void LoadTutorial()
    {
        Application.LoadLevel("Tutorial");
    }

    public void ShowSettings()
    {
        OptionsMenu.SetActive(true);
    }

    public void ApplySettings()
    {
        // Convert.ToInt32 rounds half to even, so a slider value of 2.5 is stored as 2.
        GameSession.Config.SettingQuality = System.Convert.ToInt32(SliderQuality.value);
        GameSession.Config.SettingSound = System.Convert.ToInt32(SliderSound.value);
        GameSession.Config.SettingSpeed = System.Convert.ToInt32(SliderSpeed.value);

        // Saving comes first so that InitSound reads the updated config.
        GameSession.SaveConfig();
        GameSession.InitSound();

        OptionsMenu.SetActive(false);
    }

    void PopulateTotals()
    {
        textGrandTotals.text = GameSession.GetHeaderText();
        textPrimeStoryTotals.text = GameSession.GetPrimeStoryText();
        textEnergyStoryTotals.text = GameSession.GetEnergyStoryText();
        textRGBStoryTotals.text = GameSession.GetRGBStoryText();
        textPrimeChallengeTotals.text = GameSession.GetPrimeChallengeText();
        textEnergyChallengeTotals.text = GameSession.GetEnergyChallengeText();
        textRGBChallengeTotals.text = GameSession.GetRGBChallengeText();
    }

    public void SetStats()
    {
        Stats.text = GameSession.GetStats();
    }

    public void GoToSite()
    {
        // Opens the page in the browser, then leaves the End Demo scene for the start menu.
        Application.OpenURL("http://studio.example/rgbverse-2/rgbverse-screenshots/");

        if (Application.loadedLevelName == "End Demo")
        {
            Application.LoadLevel("StartMenu");
        }
    }

    public void GoToSteam()
    {
        // Behaves the same as GoToSite, but with a different page.
        Application.OpenURL("http://steamcommunity.com//sharedfiles/filedetails/?id=433620732");

        if (Application.loadedLevelName == "End Demo")
        {
            Application.LoadLevel("StartMenu");
        }
    }
}
