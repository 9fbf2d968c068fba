/*
 * Marks the end of a stage. Start starts the timer, records the stage in GameSession, and for
 * non-tutorial stages increments the stage record's play count and saves. When the object named
 * Player enters, the timer stops and the outcome depends on the stage type. The tutorial returns
 * to StartMenu. Story stages update the high and total score and go to StageTransition. Challenge
 * stages add CollectibleValue to ChallengeScore, are marked completed, and go to GameMenu.
 */
using UnityEngine;
using RGB.Service.Objects;

public class VortexBrain : MonoBehaviour
{
    public bool IsChallenge;

    public string StageName;

    StoryStage CurrentStoryStage { get; set; }
    ChallengeStage CurrentChallengeStage { get; set; }

    void Start()
    {
        GameSession.StartTimer();
        GameSession.IsChallenge = IsChallenge;
        GameSession.CurrentLevelName = StageName;
        GameSession.StageDescription = StageName;
        if (!IsChallenge)
        {
            // The tutorial has no stage record, so CurrentStoryStage stays unset there. The
            // trigger handler repeats this check so it never touches that record.
            var isTutorial = Application.loadedLevelName == "Tutorial";
            if (!isTutorial)
            {
                CurrentStoryStage = GameSession.GetStoryStage(StageName);
                CurrentStoryStage.TimesPlayed++;
            }
        }
        else
        {
            CurrentChallengeStage = GameSession.GetChallengeStage(StageName);
            CurrentChallengeStage.TimesPlayed++;
        }
        // Saving here persists the increased play count even if the stage is never finished.
        GameSession.SaveConfig();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == "Player")
        {
            GameSession.StopTimer();

            if (!IsChallenge)
            {
                var isTutorial = Application.loadedLevelName == "Tutorial";
                if (isTutorial)
                {
                    GameSession.ResetTheScoreWhenBackOrVortexNextStage();
                    Application.LoadLevel("StartMenu");
                }
                else
                {
                    // The high score only goes up. For example, a stored 300 against a stage score
                    // of 250 stays 300.
                    if (GameSession.StageScore > CurrentStoryStage.HighScore)
                    {
                        CurrentStoryStage.HighScore = GameSession.StageScore;
                    }

                    // The total accumulates every finished run, and the config is saved before the
                    // stage is marked finished.
                    CurrentStoryStage.TotalScore += GameSession.StageScore;
                    GameSession.SaveConfig();
                    GameSession.FinishStage(StageName);
                    // Stored in its own field for the StageTransition scene, which is loaded at
                    // the end of this branch.
                    GameSession.StageScoreForTransition = GameSession.StageScore;
                    GameSession.ResetTheScoreWhenBackOrVortexNextStage();
                    GameSession.CurrentStoryStage = CurrentStoryStage;
                    Application.LoadLevel("StageTransition");
                }
            }
            else
            {
                // Challenge completion adds CollectibleValue, not the stage score.
                GameSession.Config.ChallengeScore += GameSession.CollectibleValue;
                CurrentChallengeStage.Completed = true;
                GameSession.SaveConfig();

                GameSession.ResetTheScoreWhenBackOrVortexNextStage();
                Application.LoadLevel("GameMenu");
            }
        }
    }
}
