using System;
using System.Collections.Generic;


namespace Common.Performance
{
    /// <summary>
    /// One named timing span. Setting Start marks it running and setting End marks it stopped, so
    /// the order of the assignments decides Running.
    /// </summary>
    public class PerformanceTimer
    {
        private bool running;
        private DateTime start;
        private readonly String timerName;
        private DateTime end;

        #region Public Constructors

        public PerformanceTimer()
        {
        }

        /// <summary>
        /// A timer built here is already running; the parameterless constructor leaves it stopped
        /// with default times.
        /// </summary>
        public PerformanceTimer(DateTime start, String timerName)
        {
            this.start = start;
            this.timerName = timerName;
            this.running = true;
        }

        #endregion

        #region Public Properties

        public String TimerName
        {
            get { return this.timerName; }
        }

        public DateTime Start
        {
            get
            {
                return this.start;
            }

            set
            {
                this.start = value;
                this.Running = true;
            }
        }

        public DateTime End
        {
            get
            {
                return this.end;
            }

            set
            {
                this.end = value;
                this.Running = false;
            }
        }

        public bool Running
        {
            get
            {
                return this.running;
            }

            set
            {
                this.running = value;
            }
        }

        /// <summary>
        /// Before End is set this is default DateTime minus Start, so it gives a large negative
        /// span.
        /// </summary>
        public TimeSpan TotalTimeSpan
        {
            get
            {
                return this.End - this.Start;
            }
        }

        public String TotalTime
        {
            get
            {
                return (this.End - this.Start).ToString();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops through the registry by name, which also lowers the shared indent rank. If this
        /// name was restarted, the stopped timer is the newer one.
        /// </summary>
        public void StopTimer()
        {
            PerformanceTimers.EndCount(this.timerName);
        }

        #endregion
    }


    /// <summary>
    /// Process-wide registry of timers keyed by name. A name holds at most one timer, and starting
    /// it again replaces the earlier one.
    /// </summary>
    public static class PerformanceTimers
    {
        /// <summary>
        /// Starts at -1 so the first started timer gets rank 0. Each start adds one and each end
        /// takes one away.
        /// </summary>
        private static int indentRank = -1;
        private static readonly Dictionary<String, PerformanceTimer> timers = new Dictionary<String, PerformanceTimer>();
        private static int indentRankSpace = 1;
        private static readonly Object lockObject = new Object();

        #region Public Methods

        /// <summary>
        /// Starts a new timer based on the value passed in as the timer name.
        /// </summary>
        /// <param name="timerName">The name of the timer to be started.</param>
        /// <returns>The PerformanceTimer instance created for this timer name.</returns>
        public static PerformanceTimer StartCount(String timerName)
        {
            lock (lockObject)
            {
                // remove this timer if it is there
                if (timers.ContainsKey(timerName))
                {
                    timers.Remove(timerName);
                }

                // Restarting an existing name still raises the rank, so every start must be paired
                // with its own end.
                indentRank++;

                timers.Add(timerName, new PerformanceTimer(DateTime.Now, timerName));

                return timers[timerName];
            }
        }

        /// <summary>
        /// Ends a timer based on the timer name value.
        /// </summary>
        /// <param name="timer">The name of the timer to be ended.</param>
        public static void EndCount(String timer)
        {
            lock (lockObject)
            {
                if (timers.ContainsKey(timer) && timers[timer].Running)
                {
                    timers[timer].End = DateTime.Now;
                }

                // The rank goes down even when the name is unknown or already stopped.
                indentRank--;
            }
        }

        /// <summary>
        /// Ends all currently runningtimers, typically called on app shutdown.
        /// </summary>
        public static void EndAllTimers()
        {
            lock (lockObject)
            {
                // Timers already stopped keep their End. The indent rank is left unchanged.
                foreach (var timer in timers)
                {
                    if (timer.Value.Running)
                    {
                        timer.Value.End = DateTime.Now;
                    }
                }
            }
        }

        #endregion
    }
}
