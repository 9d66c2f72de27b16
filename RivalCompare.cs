namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The plain values the analysis window's Rival tab shows beside each other for the player and
    /// the chosen rival, worked out from the decoded packets (no WPF type; linked into the tests).
    /// </summary>
    public static class RivalCompare
    {
        /// <summary>
        /// Seconds the rival runs behind the player (negative: ahead of the player), from both
        /// cars' gaps to the race leader.
        /// </summary>
        public static double Interval(LapData player, LapData rival)
        {
            return ((double)rival.m_deltaToRaceLeaderInMS - player.m_deltaToRaceLeaderInMS) / 1000.0;
        }

        /// <summary>
        /// What the car is doing: its result once it is no longer active (resultNames by the game's
        /// result status), else its way through the pit lane, else its driver status (both as
        /// LiveTiming.DriverStatus gives them).
        /// </summary>
        public static string Status(LapData d, string[] resultNames)
        {
            if (d.m_resultStatus == 2 && d.m_pitStatus == 1)
                return "Pitting";
            if (d.m_resultStatus == 2 && d.m_pitStatus == 2)
                return "In Pit Area";
            return LiveTiming.DriverStatus(d.m_driverStatus, d.m_resultStatus, resultNames);
        }

        /// <summary>
        /// The participant's platform (m_platform).
        /// </summary>
        public static string Platform(byte platform)
        {
            switch (platform)
            {
                case 1: return "Steam";
                case 3: return "PlayStation";
                case 4: return "Xbox";
                case 6: return "Origin";
                default: return "unknown";
            }
        }

        /// <summary>
        /// The time (s) of the car's lap that lies back laps before its last completed one (0 = the
        /// last), from lap times by car and lap number (laps numbered from 1); 0 when the car has not
        /// driven that lap.
        /// </summary>
        public static double LapBack(double[,] lapTimes, int car, int laps, int back)
        {
            int lap = laps - back;
            return lap >= 1 ? lapTimes[car, lap] : 0;
        }
    }

    /// <summary>
    /// By car: the mean of each wheel's value (RL, RR, FL, FR) over the samples of the car's
    /// running lap; a new lap number starts the mean again.
    /// </summary>
    public class LapAverage
    {
        private readonly int[] lap = new int[22], samples = new int[22];
        private readonly double[,] sum = new double[22, 4];

        public void Add(int car, int lapNumber, byte[] wheels)
        {
            if (lapNumber != lap[car])
            {
                lap[car] = lapNumber;
                samples[car] = 0;
                for (int k = 0; k < 4; k++)
                    sum[car, k] = 0;
            }
            samples[car]++;
            for (int k = 0; k < 4; k++)
                sum[car, k] += wheels[k];
        }

        /// <summary>
        /// 0 before the car's first sample.
        /// </summary>
        public double Average(int car, int wheel)
        {
            return samples[car] > 0 ? sum[car, wheel] / samples[car] : 0;
        }
    }
}
