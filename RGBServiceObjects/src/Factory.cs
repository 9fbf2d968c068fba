/*
 * Builds the starting state for a new player: GetInitialPlayerConfig fills a PlayerConfig with
 * fixed settings and zero play time, then adds fresh stage lists from the two list builders below.
 * Each call constructs new lists and new stage objects. Two players created this way share no
 * stage instances, so changing one player's progress leaves the other's untouched.
 */
using System.Collections.Generic;
using RGB.Service.Objects;

namespace RGB.Service.Objects
{
    public static class Factory
    {
        /// <summary>
        /// Settings start at quality 3, sound 3 and speed 1. PlayerName and PlayerKey are left
        /// unset, so ToString reports N/A until SetPlayerName gives a non-empty name.
        /// ChallengeScore keeps its default of zero, so GrandTotalScore starts at zero too.
        /// </summary>
        public static PlayerConfig GetInitialPlayerConfig()
        {
            return new PlayerConfig()
            {
                SettingQuality = 3,
                SettingSound = 3,
                SettingSpeed = 1,

                TotalTimePlayedTicks = 0,

                StoryStages = GetInitialStoryStages(),
                ChallengeStages = GetInitialChallengeStages()
            };
        }

        /// <summary>
        /// Returns nine story stages in three named groups of three. The fourth constructor
        /// argument holds 1, 2 or 3 for the whole group, and the fifth counts 1 to 3 within it.
        /// Only the first entry passes false for the boolean; all the others pass true. The
        /// remaining numeric arguments all start at zero.
        /// </summary>
        public static List<StoryStage> GetInitialStoryStages()
        {
            return new List<StoryStage>(){
                new StoryStage("Prime 1", 0,0,0,1, 1, false,0),
                new StoryStage("Prime 2", 0,0,0,1, 2, true,0),
                new StoryStage("Prime 3", 0,0,0,1, 3, true,0),

                new StoryStage("Energy 1", 0,0,0,2, 1, true,0),
                new StoryStage("Energy 2", 0,0,0,2, 2, true,0),
                new StoryStage("Energy 3", 0,0,0,2, 3, true,0),

                new StoryStage("RGBverse 1", 0,0,0,3, 1, true,0),
                new StoryStage("RGBverse 2", 0,0,0,3, 2, true,0),
                new StoryStage("RGBverse 3", 0,0,0,3, 3, true,0) 
            };
        }

        /// <summary>
        /// Returns thirty challenge stages, ten per named group, ordered by group and then by
        /// number. The third argument is fixed per group at 1, 2 or 3, and the fourth numbers the
        /// stages 1 to 10. Unlike the story stages, every entry passes the same flags, true then
        /// false, and zero for the other numbers.
        /// </summary>
        public static List<ChallengeStage> GetInitialChallengeStages() {
            return new List<ChallengeStage>() {

                new ChallengeStage("Prime Challenge 1",0, 1, 1, true, false,0),
                new ChallengeStage("Prime Challenge 2",0, 1, 2, true, false,0),
                new ChallengeStage("Prime Challenge 3",0, 1, 3, true, false,0),
                new ChallengeStage("Prime Challenge 4",0, 1, 4, true, false,0),
                new ChallengeStage("Prime Challenge 5",0, 1, 5, true, false,0),
                new ChallengeStage("Prime Challenge 6",0, 1, 6, true, false,0),
                new ChallengeStage("Prime Challenge 7",0, 1, 7, true, false,0),
                new ChallengeStage("Prime Challenge 8",0, 1, 8, true, false,0),
                new ChallengeStage("Prime Challenge 9",0, 1, 9, true, false,0),
                new ChallengeStage("Prime Challenge 10",0, 1, 10, true, false, 0),

                new ChallengeStage("Energy Challenge 1", 0, 2, 1, true, false, 0),
                new ChallengeStage("Energy Challenge 2", 0, 2, 2, true, false, 0),
                new ChallengeStage("Energy Challenge 3", 0, 2, 3, true, false, 0),
                new ChallengeStage("Energy Challenge 4", 0, 2, 4, true, false, 0),
                new ChallengeStage("Energy Challenge 5", 0, 2, 5, true, false, 0),
                new ChallengeStage("Energy Challenge 6", 0, 2, 6, true, false, 0),
                new ChallengeStage("Energy Challenge 7", 0, 2, 7, true, false, 0),
                new ChallengeStage("Energy Challenge 8", 0, 2, 8, true, false, 0),
                new ChallengeStage("Energy Challenge 9", 0, 2, 9, true, false, 0),
                new ChallengeStage("Energy Challenge 10", 0, 2, 10, true, false, 0),
                
                new ChallengeStage("RGBverse Challenge 1", 0, 3, 1, true, false, 0),
                new ChallengeStage("RGBverse Challenge 2", 0, 3, 2, true, false, 0),
                new ChallengeStage("RGBverse Challenge 3", 0, 3, 3, true, false, 0),
                new ChallengeStage("RGBverse Challenge 4", 0, 3, 4, true, false, 0),
                new ChallengeStage("RGBverse Challenge 5", 0, 3, 5, true, false, 0),
                new ChallengeStage("RGBverse Challenge 6", 0, 3, 6, true, false, 0),
                new ChallengeStage("RGBverse Challenge 7", 0, 3, 7, true, false, 0),
                new ChallengeStage("RGBverse Challenge 8", 0, 3, 8, true, false, 0),
                new ChallengeStage("RGBverse Challenge 9", 0, 3, 9, true, false, 0),
                new ChallengeStage("RGBverse Challenge 10", 0, 3, 10, true, false, 0)
            };
        }
    }
}
