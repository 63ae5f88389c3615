using System.Linq;

namespace Simple_SDL
{
    /// <summary>
    /// Countdown that is advanced by the caller each frame; it never reads a clock itself.
    /// </summary>
    public class SimpleSDLTimer
    {
        private bool Working = false;
        private int Time = 0;
        private bool end = false;
        /// <summary>
        /// Set the timer
        /// </summary>
        /// <param name="TimeInMs">Time to set in milliseconds</param>
        public void SetTimer(int TimeInMs)
        {
            this.end = false;
            this.Working = true;
            this.Time = TimeInMs;
        }
        /// <summary>
        /// Disables timer
        /// </summary>
        public void DisableTimer()
        {
            this.Working = false;
            this.Time = 0;
            this.end = false;
        }

        /// <summary>
        /// Takes time from main timer
        /// </summary>
        /// <param name="TimeInMs">Time to take from main timer</param>
        public void TakeTime(int TimeInMs)
        {
            if (this.Working)
                this.Time -= TimeInMs;
        }

        /// <summary>
        /// Add time to main timer
        /// </summary>
        /// <param name="TimeInMs">Time to add to main timer</param>
        public void AddTime(int TimeInMs)
        {
            if (this.Working)
                this.Time += TimeInMs;

        }


        /// <summary>
        /// returns true if time is 0
        /// </summary>
        /// <returns>Returns true if time passed</returns>
        public bool TimePassed()
        {
            // A zero or negative time ends a running timer once. A timer that was never set or was
            // disabled also has time 0, but it stays not ended.
            if (this.Time < 1)
            {
                if(this.Working)
                this.end = true;
                this.Working = false;
            }
            // Stays true after the countdown ends, until SetTimer or DisableTimer clears it.
            return end;
        }

        /// <summary>
        /// returns remaining time
        /// </summary>
        /// <returns>Remaining time in milliseconds</returns>
        public int RemainingTime()
        {
            return this.Time;
        }

        /// <summary>
        /// Returns if timer is working
        /// </summary>
        /// <returns>Returns true if timer is working</returns>
        public bool IsWorking()
        {
            return this.Working;
        }
    }
}
