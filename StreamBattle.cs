using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The stream window's battle of the player with the cars ahead and behind, worked out from the
    /// last lap data and car status once a refresh: which cars they are, whether the gap to the
    /// car ahead shrinks or grows, and whether DRS is open to the car ahead and for the car behind.
    /// </summary>
    public class StreamBattle
    {
        /// <summary>
        /// DRS opens within one second of the car ahead.
        /// </summary>
        public const uint DrsGapMs = 1000;

        /// <summary>
        /// Car indices of the cars ahead of and behind the player; -1 = none.
        /// </summary>
        public int Ahead = -1, Behind = -1;
        /// <summary>
        /// The gaps (ms) of the player to the car ahead and of the car behind to the player, and
        /// the trend of the first since the last update with the same car ahead: -1 shrinks,
        /// 1 grows, 0 not known yet (it stays while the gap stays).
        /// </summary>
        public uint Gap, BehindGap;
        public int Trend;
        public bool FrontDrs, BehindDrs;

        /// <summary>
        /// Takes the latest packets; without lap data nothing changes, without car status DRS is
        /// closed.
        /// </summary>
        public void Update(PacketLapData lap, PacketCarStatusData status, int player)
        {
            if (lap == null)
                return;
            int position = lap.m_lapData[player].m_carPosition;
            int ahead = CarAt(lap, position - 1);
            uint gap = lap.m_lapData[player].m_deltaToCarInFrontInMS;
            if (ahead < 0 || ahead != Ahead)
                Trend = 0;
            else if (gap != Gap)
                Trend = gap < Gap ? -1 : 1;
            Ahead = ahead;
            Behind = position > 0 ? CarAt(lap, position + 1) : -1;
            Gap = ahead < 0 ? 0 : gap;
            BehindGap = Behind < 0 ? 0 : lap.m_lapData[Behind].m_deltaToCarInFrontInMS;
            FrontDrs = ahead >= 0 && Drs(lap, status, player);
            BehindDrs = Behind >= 0 && Drs(lap, status, Behind);
        }

        private static bool Drs(PacketLapData lap, PacketCarStatusData status, int car)
        {
            return status != null && status.m_carStatusData[car].m_drsAllowed == 1 && lap.m_lapData[car].m_deltaToCarInFrontInMS < DrsGapMs;
        }

        /// <summary>
        /// The car index holding a race position (1..22), or -1.
        /// </summary>
        public static int CarAt(PacketLapData lap, int position)
        {
            if (position < 1)
                return -1;
            for (int i = 0; i < 22; i++)
                if (lap.m_lapData[i].m_carPosition == position)
                    return i;
            return -1;
        }

        /// <summary>
        /// The forecast of the running session after now: its next samples (at most count).
        /// </summary>
        public static WeatherForecastSample[] Forecast(PacketSessionData s, int count)
        {
            return StrategyTexts.Ahead(s).Take(count).ToArray();
        }

        public static double Fahrenheit(double celsius) => celsius * 9 / 5 + 32;
    }
}
