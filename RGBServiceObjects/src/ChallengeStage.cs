using System;

namespace RGB.Service.Objects
{
    /// <summary>
    /// Class object for a ChallengeStage
    /// </summary>
    [Serializable()]
    public class ChallengeStage
    {
        //
        // Instance Variables
        //
        private int universe;
        /// <summary>
        /// Binary serialization stores these private fields by name, so renaming or retyping any of
        /// them stops stages saved earlier from loading.
        /// </summary>
        private int level;
        private string stageName;
        private int timesPlayed;
        private int timesTried;
        private bool locked;
        private bool completed;

        //
        // Constructors
        //
        public ChallengeStage() {}

        /// <summary>
        /// Constructor that initializes a ChallengeStage with the passed parameters
        /// </summary>
        /// <param name="StageName">String value of the Challenge Stage Name</param>
        /// <param name="TimesPlayed">Int value of the number of times the Challenge Stage has been Played</param>
        /// <param name="Universe">Int Value of the Universe the Challenge Stage is in</param>
        /// <param name="Level">Int Vlaue of the Challenge Level of the Stage</param>
        /// <param name="Locked">Bool value indicating if the Challenge Stage is currently locked</param>
        /// <param name="Completed">Bool value indicationg if the Challenge Stage has been completed</param>
        /// <param name="TimesTried">Int value of the number of times the Challenge Stage has been played and not completed</param>
        public ChallengeStage(string StageName, int TimesPlayed, int Universe, int Level, bool Locked, bool Completed, int TimesTried)
        {
            // Values pass through the properties unchecked, so negative counts and a null name are
            // kept as given. The int arguments are positional and ordered unlike the StoryStage
            // constructor, so a swapped pair still compiles.
            this.StageName = StageName;
            this.TimesPlayed = TimesPlayed;
            this.Universe = Universe;
            this.Level = Level;
            this.Locked = Locked;
            this.Completed = Completed;
            this.TimesTried = TimesTried;
        }

        //
        // Methods
        //
        public override string ToString()
        {
            // The summary leaves out Completed and TimesTried. A null StageName prints as an empty
            // name, and Locked prints as True or False.
            return string.Format("Name: {0} | Times Played: {1} | Universe: {2} | Challenge Level: {3} | Locked: {4}",
                this.StageName, this.TimesPlayed, this.Universe, this.Level, this.Locked.ToString());
        }

        //
        // Sets and Gets
        //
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

        /// <summary>
        /// No setter here validates. Nothing ties TimesTried to TimesPlayed or keeps either count
        /// at zero or above.
        /// </summary>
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

        public bool Completed
        {
            get
            {
                return this.completed;
            }
            set
            {
                this.completed = value;
            }
        }


    }
}
