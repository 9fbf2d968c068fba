/*
 * Holds one player's saved profile: identity, settings, play time, and the story and challenge
 * stage lists. Scores and try counts are recomputed from those lists on every read and are never
 * cached, so they always reflect the lists' current contents. The stage list getters create an
 * empty list when none is set, so the computed properties can run on a new instance without null
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RGB.Service.Objects;

namespace RGB.Service.Objects
{
    [Serializable]
    public class PlayerConfig
    {
        /// <summary>
        /// Player Name
        /// </summary>
        public string PlayerName { get; set; }

        /// <summary>
        /// Player Key
        /// </summary>
        public string PlayerKey { get; set; }

        /// <summary>
        /// Total Time Played (Ticks)
        /// </summary>
        public long TotalTimePlayedTicks { get; set; }

        /// <summary>
        /// Stored directly rather than summed from ChallengeStages, so it does not change when
        /// challenge stages change.
        /// </summary>
        public int ChallengeScore { get; set; }

        /// <summary>
        /// Example: a ChallengeScore of 40 plus story high scores of 10 and 25 gives 75.
        /// </summary>
        public int GrandTotalScore {
            get {
                return ChallengeScore + StoryScore;
            }
        }
        /// <summary>
        /// Sums HighScore over all story stages and returns zero when the list is empty.
        /// </summary>
        public int StoryScore {
            get {
                return this.StoryStages.Sum(it => it.HighScore);
            }
        }
        
        /// <summary>
        /// Sums TotalScore rather than HighScore, so the three per-universe story totals need not
        /// add up to StoryScore.
        /// </summary>
        public int PrimeStoryScore {
            get {
                return this.StoryStages.Where(it => it.Universe == 1)
                .Sum(it => it.TotalScore);
            }  
        }

        public int EnergyStoryScore {
            get {
                return this.StoryStages.Where(it => it.Universe == 2)
                .Sum(it => it.TotalScore);
            }  
        }

        public int RGBStoryScore {
            get {
                return this.StoryStages.Where(it => it.Universe == 3)
                .Sum(it => it.TotalScore);
            }  
        }

        /// <summary>
        /// Adds one to any non-zero sum. For example, universe 1 stages with TimesTried 2 and 3
        /// give 6, while a universe with no tries gives 0. The other five tries properties follow
        /// the same rule.
        /// </summary>
        public int PrimeStoryTries {
            get {
                var val = this.StoryStages.Where(it => it.Universe == 1)
                .Sum(it => it.TimesTried);

                return val > 0 ? val+1 : val;
            }  
        }

        public int EnergyStoryTries {
            get {
                var val = this.StoryStages.Where(it => it.Universe == 2)
                .Sum(it => it.TimesTried);
                return val > 0 ? val+1 : val;
            }  
        }

        public int RGBStoryTries {
            get {
                var val = this.StoryStages.Where(it => it.Universe == 3)
                .Sum(it => it.TimesTried);
                return val > 0 ? val+1 : val;
            }  
        }

        /// <summary>
        /// Applies the same plus-one rule to challenge stages filtered by Universe.
        /// </summary>
        public int PrimeChallengeTries {
            get {
                var val = this.ChallengeStages.Where(it => it.Universe == 1)
                .Sum(it => it.TimesTried);
                return val > 0 ? val+1 : val;
            }  
        }

        public int EnergyChallengeTries {
            get {
                var val = this.ChallengeStages.Where(it => it.Universe == 2)
                .Sum(it => it.TimesTried);

                return val > 0 ? val+1 : val;
            }  
        }

        public int RGBChallengeTries {
            get {
                var val = this.ChallengeStages.Where(it => it.Universe == 3)
                .Sum(it => it.TimesTried);

                return val > 0 ? val+1 : val;
            }  
        }

        /// <summary>
        /// Each part already carries its own plus one, so one story try and one challenge try give
        /// 2 + 2 = 4.
        /// </summary>
        public int PrimeTotalTries {
            get {
                return PrimeStoryTries + PrimeChallengeTries;
            }
        }

        public int EnergyTotalTries {
            get {
                return EnergyStoryTries + EnergyChallengeTries;
            }
        }

        public int RGBTotalTries {
            get {
                return RGBStoryTries + RGBChallengeTries;
            }
        }

        /// <summary>
        /// Quality Setting
        /// </summary>
        public int SettingQuality { get; set; }

        /// <summary>
        /// Sound Setting
        /// </summary>
        public int SettingSound { get; set; }

        /// <summary>
        /// Speed Setting
        /// </summary>
        public int SettingSpeed { get; set; }

        private List<StoryStage> _StoryStages;

        /// <summary>
        /// Never returns null. Whenever the field is null, either because it was never set or
        /// because null was assigned, the next read stores and returns a new empty list.
        /// </summary>
        public List<StoryStage> StoryStages { 
            get {
                if (_StoryStages == null) {
                    _StoryStages = new List<StoryStage>();
                }
                return _StoryStages;
            }
            set {
                _StoryStages = value;
            }
        }

        private List<ChallengeStage> _ChallengeStages;

        /// <summary>
        /// Follows the same lazy rule as StoryStages: a null field becomes an empty list on the
        /// next read.
        /// </summary>
        public List<ChallengeStage> ChallengeStages { 
            get {
                if (_ChallengeStages == null) {
                    _ChallengeStages = new List<ChallengeStage>();
                }
                return _ChallengeStages;
            }
            set {
                _ChallengeStages = value;
            }
        }

        /// <summary>
        /// The parameter shadows the property, so the this. prefix is what makes this line assign
        /// the property.
        /// </summary>
        public void SetPlayerName(string PlayerName) {
            this.PlayerName = PlayerName;
        }

        public void SetPlayerKey(string PlayerKey) {
            this.PlayerKey = PlayerKey;
        }

        public override string ToString()
        {
            // A null or empty name is printed as N/A.
            return string.Format("Player Config: {0}", string.IsNullOrEmpty(PlayerName) ? "N/A" : PlayerName);
        }
    }
}
