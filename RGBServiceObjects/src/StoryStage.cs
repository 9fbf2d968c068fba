using System;

namespace RGB.Service.Objects
{
    /// <summary>
    /// Class object representing a StoryStage
    /// </summary>
    [Serializable()]
    public class StoryStage
    {
        //
        // Instance Variables
        //
        private string stageName;
        /// <summary>
        /// Binary serialization stores these private fields by name, so renaming or retyping one
        /// stops stages saved earlier from loading.
        /// </summary>
        private int universe;
        private int level;
        private int highScore;
        private int totalScore;
        private int timesPlayed;
        private int timesTried;
        private bool locked;

        //
        // Constructors
        //
        public StoryStage() { }

        /// <summary>
        /// Constructor to initialize a StoryStage with the parameters
        /// </summary>
        /// <param name="StageName">String value of the Name of the Story Stage</param>
        /// <param name="HighScore">Int value of the highest score recorded for the Story Stage</param>
        /// <param name="TotalScore">Int value of the total score for all recorded Story Stage playthroughs</param>
        /// <param name="TimesPlayed">Int value of the number of times the Story Stage has been played</param>
        /// <param name="Universe">Int value of the Stage's Universe</param>
        /// <param name="Level">Int value of the Story Stage's Level</param>
        /// <param name="Locked">Bool value indicating if the Story Stage is currently locked</param>
        /// <param name="TimesTried">Int value indicating the number of times the Story Stage has been played and not finished</param>
        public StoryStage(string StageName, int HighScore, int TotalScore, int TimesPlayed,
            int Universe, int Level, bool Locked,int TimesTried)
        {
            // Values are assigned through the properties with no checks. Five int arguments sit
            // side by side, with HighScore and TotalScore first, so swapped values compile and are
            // stored silently.
            this.StageName = StageName;
            this.HighScore = HighScore;
            this.TotalScore = TotalScore;
            this.TimesPlayed = TimesPlayed;
            this.Universe = Universe;
            this.Level = Level;
            this.Locked = Locked;
            this.TimesTried = TimesTried;
        }

        //
        // Methods
        // 
        public override string ToString()
        {
            // TimesTried is not part of the summary. A null StageName prints as an empty name.
            return string.Format("Name: {0} | High Score: {1} | Total Score: {2} | Times Played: {3} | Universe: {4} | Stage Level {5} | Locked: {6}",
                this.StageName, this.HighScore, this.TotalScore, this.TimesPlayed, this.Universe, this.Level, this.Locked.ToString());
        }

        //
        // Sets and gets
        //
        public string StageName
        {
            get
            {
                return this.stageName;
            }
            set
            {
                this.stageName = value;
            }
        }

        public int Universe
        {
            get
            {
                return this.universe;
            }
            set
            {
                this.universe = value;
            }
        }

        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }

        /// <summary>
        /// The setter does not compare with the previous value, so callers must keep the maximum
        /// themselves.
        /// </summary>
        public int HighScore
        {
            get
            {
                return this.highScore;
            }
            set
            {
                this.highScore = value;
            }
        }

        /// <summary>
        /// The total is a plain int that the setter stores as given. A caller adding scores must
        /// handle sums past int.MaxValue (2,147,483,647) itself. Nothing here keeps TotalScore at
        /// or above HighScore.
        /// </summary>
        public int TotalScore
        {
            get
            {
                return this.totalScore;
            }
            set
            {
                this.totalScore = value;
            }
        }

        public int TimesPlayed
        {
            get
            {
                return this.timesPlayed;
            }
            set
            {
                this.timesPlayed = value;
            }
        }

        public int TimesTried
        {
            get
            {
                return this.timesTried;
            }
            set
            {
                this.timesTried = value;
            }
        }

        public bool Locked
        {
            get
            {
                return this.locked;
            }
            set
            {
                this.locked = value;
            }
        }
    }
}
