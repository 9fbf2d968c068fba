/*
 * Exercises the menu scenes through the test engine by loading scenes, clicking named buttons,
 * stepping frames and reading texts, then checking scene changes, UI state and the GameSession
 * values behind them. Several tests first persist a profile with SavedProfile. Some clear
 * GameSession.Config so that later reads come from the saved profile rather than the in-memory
 * object. The expected values act as worked examples of how settings, scores and locks map to what
 * the scenes show.
 */
using System;
using System.IO;
using System.Linq;
using RGB.Service.Objects;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Builds the initial profile, lets the caller change it, saves it and clears the cached
    /// config, so the scene loaded next starts from that saved profile.
    /// </summary>
    private static PlayerConfig SavedProfile(Action<PlayerConfig> change)
    {
        var config = Factory.GetInitialPlayerConfig();
        change(config);
        GameSession.Config = config;
        GameSession.SaveConfig();
        GameSession.Config = null;
        return config;
    }

    [Fact]
    public void SplashScreenFadesOutAndInThenOpensTheStartMenu()
    {
        Load("SplashScreen");
        Image image = Find("SplashImage").GetComponent<Image>();
        float lowest = 1;

        // Steps at most four seconds of frames at 60 per second and stops once the splash scene
        // has gone. The lowest alpha is recorded only while the splash scene is still loaded.
        for (int i = 0; i < 4 * 60 && Application.loadedLevelName == "SplashScreen"; i++)
        {
            Frames(1);
            if (Application.loadedLevelName == "SplashScreen") lowest = Math.Min(lowest, image.color.a);
        }

        // The check uses two decimal places, so the image only has to fade to nearly transparent.
        Assert.Equal(0f, lowest, 2);
        Assert.Equal("StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void StartMenuSwapsHelpWithTheMainButtonsAndStartGameResetsTheScore()
    {
        Load("StartMenu");
        Assert.Null(Find("HelpText"));

        Click("ButtonHelp");
        Assert.Null(Find("ButtonStart"));
        Assert.NotNull(Find("HelpText"));
        Click("ButtonCloseHelp");
        Assert.NotNull(Find("ButtonStart"));
        // The site button belongs to the help view, so it disappears again once help is closed.
        Assert.Null(Find("ButtonVisitSite"));

        GameSession.StageScore = 9;
        Click("ButtonStart");
        Assert.Equal(0, GameSession.StageScore);
        Assert.Equal("GameMenu", Application.loadedLevelName);
    }

    [Fact]
    public void StartMenuOpensTheSiteQuitsAndMenuDropsTheMusic()
    {
        GameSession.AudioHasBeenStarted = false;
        Load("StartMenu");
        var menu = UnityEngine.Object.FindObjectsOfType<MenuManager>().Single();
        GameObject music = Find("MainMusic");
        Click("ButtonExit");
        Click("ButtonHelp");
        Click("ButtonVisitSite");
        Assert.Single(Engine.OpenedUrls);
        Assert.True(Engine.QuitRequested);

        menu.Menu();
        Frames(2);
        // Unity's overloaded equality makes a destroyed object compare equal to null, which
        // Assert.Null would miss because it checks the bare reference.
        Assert.True(music == null);
        Assert.Equal("StartMenu", Application.loadedLevelName);
        Assert.Equal("Menus", Find("MainMusic").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void ScoresSceneShowsTheHighAndCurrentScore()
    {
        GameSession.TopScore = 30;
        GameSession.StageScore = 12;

        Load("Scores");

        Assert.Equal(5, Application.loadedLevel);
        Assert.Equal("Scores\r\nHigh: 30\r\nCurrent: 12", Text("TextScores"));
        UnityEngine.Object.FindObjectsOfType<MenuManager>().Single().LoadMenuFromSplash();
        Frames(1);
        Assert.Equal("StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void GameMenuAppliesTheSavedSettingsAndShowsLocksAndTicks()
    {
        SavedProfile(c => {
            c.SettingSpeed = 0;
            c.SettingQuality = 1;
            c.SettingSound = 2;
            c.StoryStages[1].Locked = false;
            c.ChallengeStages[3].Completed = true;
        });

        Load("GameMenu");

        // Speed 0, quality 1 and sound 2 are expected to show as time scale 1.3, quality level 2
        // and volume 0.6, while the quality slider keeps the saved 1.
        Assert.Equal(1.3f, Time.timeScale);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(0.6f, AudioListener.volume);
        Click("ButtonSettings");
        Assert.Equal(1f, Find("SliderQuality").GetComponent<Slider>().value);
        // Story 1_1 starts unlocked and story 1_2 was unlocked above, so only 1_3 keeps a lock
        // overlay. Challenge index 3 is button 1_4, whose tick shows while the tick on 1_5 stays
        // hidden.
        Assert.Null(Find("buttonStory_1_1/LockedContainer"));
        Assert.Null(Find("buttonStory_1_2/LockedContainer"));
        Assert.NotNull(Find("buttonStory_1_3/LockedContainer"));
        Assert.NotNull(Find("buttonChallenge_1_4/LockedContainer"));
        Assert.True(Find("buttonChallenge_1_4/Completed_1_4").GetComponent<Image>().enabled);
        Assert.False(Find("buttonChallenge_1_5/Completed_1_5").GetComponent<Image>().enabled);
    }

    [Fact]
    public void StageButtonsLoadOnlyUnlockedStagesAndNavigationOpensScenes()
    {
        Load("GameMenu");
        // Story 1_2 and challenge 1_1 are locked in the default profile, so neither click leaves
        // GameMenu.
        Click("buttonStory_1_2");
        Click("buttonChallenge_1_1");
        Assert.Equal("GameMenu", Application.loadedLevelName);

        Click("buttonStory_1_1");
        Assert.Equal("Prime1", Application.loadedLevelName);

        GameSession.Config.ChallengeStages[0].Locked = false;
        GameSession.SaveConfig();
        Load("GameMenu");
        Click("buttonChallenge_1_1");
        Assert.Equal("Prime_Challenge_1", Application.loadedLevelName);

        foreach (var (button, scene) in new[] { ("ButtonProfile", "Profile"), ("ButtonTutorial", "Tutorial"), ("ButtonHelp", "HelpScene"), ("ButtonBack", "StartMenu") })
        {
            Load("GameMenu");
            Click(button);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        Load("GameMenu");
        Click("ButtonQuit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ApplySettingsRoundsTheSlidersSavesThemAndReappliesTheSound()
    {
        Load("GameMenu");
        Click("ButtonSettings");
        // The values 0.6, 2.5 and 3.4 are expected to be saved as 1, 2 and 3; 2.5 becoming 2
        // matches rounding half to even.
        Find("SliderQuality").GetComponent<Slider>().value = 0.6f;
        Find("SliderSound").GetComponent<Slider>().value = 2.5f;
        Find("SliderSpeed").GetComponent<Slider>().value = 3.4f;

        Click("ButtonApply");

        Assert.Null(Find("OptionsMenu"));
        Assert.Equal(0.6f, AudioListener.volume);
        GameSession.Config = null;
        Assert.Equal((1, 2, 3), (GameSession.Config.SettingQuality, GameSession.Config.SettingSound, GameSession.Config.SettingSpeed));
    }

    [Fact]
    public void ProfileShowsTheTotals()
    {
        SavedProfile(c => {
            c.ChallengeScore = 5;
            c.StoryStages[0].HighScore = 7;
            c.StoryStages[0].TotalScore = 10;
            c.StoryStages[0].TimesTried = 2;
            c.ChallengeStages[10].TimesTried = 1;
            c.TotalTimePlayedTicks = new TimeSpan(1, 2, 3).Ticks;
        });

        Load("Profile");

        // Game Score 12 is the challenge score 5 plus the story high score 7, and Prime Score 10
        // is that stage's total score rather than its high score.
        Assert.Equal("Game Score: 12\r\nTried 5 times\r\nTotal Time Played: 1 h, 2 m, 3 s", Text("TextGrandTotals"));
        Assert.Equal("Prime Score: 10\r\nTried 3 times", Text("TextPrimeStoryTotals"));
        Assert.Equal("Energy Score: 0\r\nTried 0 times", Text("TextEnergyStoryTotals"));
        Assert.Equal("Tried 2 times", Text("TextEnergyChallengeTotals"));
        Assert.Equal("Tried 0 times", Text("TextRGBChallengeTotals"));
    }

    [Fact]
    public void StageTransitionShowsTheStatsAndGoesOnToTheNextStageOrTheDemosEnd()
    {
        // The transition reads the current level and story stage set here; with Prime 1 current,
        // Next loads Prime2.
        GameSession.CurrentLevel = Array.IndexOf(Host.BuildList, "Prime1");
        GameSession.CurrentStoryStage = GameSession.GetStoryStage("Prime 1");
        GameSession.StageScoreForTransition = 7;
        GameSession.StageTries = 2;

        Load("StageTransition");
        Assert.EndsWith("Stage score: 7\r\n\r\nTried 2 times", Text("Stats"));
        Click("ButtonNext");
        Assert.Equal("Prime2", Application.loadedLevelName);

        // Next from Prime 3 opens End Demo instead of another stage, and each of its two buttons
        // opens a different URL and returns to StartMenu.
        GameSession.CurrentStoryStage = GameSession.GetStoryStage("Prime 3");
        Load("StageTransition");
        Click("ButtonNext");
        Assert.Equal("End Demo", Application.loadedLevelName);
        Click("ButtonSteam");
        Assert.Equal("StartMenu", Application.loadedLevelName);
        Load("End Demo");
        Click("ButtonSite");
        Assert.Equal("StartMenu", Application.loadedLevelName);
        Assert.Equal(2, Engine.OpenedUrls.Distinct().Count());
    }

    [Fact]
    public void FinishingAStageUnlocksTheNextAndTheLastUnlocksOnlyItsChallenges()
    {
        // Finishing Prime 1 unlocks only the next story stage. Finishing Prime 3 unlocks every
        // universe-1 challenge but nothing in Energy.
        GameSession.FinishStage("Prime 1");
        GameSession.Config = null;
        Assert.False(GameSession.GetStoryStage("Prime 2").Locked);
        Assert.True(GameSession.GetChallengeStage("Prime Challenge 1").Locked);

        GameSession.FinishStage("Prime 3");
        GameSession.Config = null;
        Assert.All(GameSession.Config.ChallengeStages.Where(s => s.Universe == 1), s => Assert.False(s.Locked));
        Assert.True(GameSession.GetChallengeStage("Energy Challenge 1").Locked);
        Assert.True(GameSession.GetStoryStage("Energy 1").Locked);
    }

    [Fact]
    public void XmlRoundTripKeepsTheProfile()
    {
        var config = Factory.GetInitialPlayerConfig();
        config.PlayerName = "Ada";
        config.ChallengeScore = 8;
        config.StoryStages[2].HighScore = 40;
        config.ChallengeStages[5].Completed = true;

        // The expected 48 is the challenge score 8 plus the story high score 40, so the derived
        // total survives because its inputs do.
        var read = Utils.XMLDeserialize<PlayerConfig>(Utils.XMLSerialize(config));

        Assert.Equal("Ada", read.PlayerName);
        Assert.Equal(48, read.GrandTotalScore);
        Assert.Equal(9, read.StoryStages.Count);
        Assert.True(read.ChallengeStages[5].Completed);
    }
}
