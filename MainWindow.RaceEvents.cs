using System;
using System.Collections.Concurrent;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// What the game's events leave for the analysis window: the start (RacePrep tab) and the
    /// messages waiting for the Strategy tab's radio list and the Statistic tab's engineer list
    /// (the tabs take them on their refresh).
    /// </summary>
    public partial class MainWindow
    {
        public static RaceStart raceStart = new RaceStart();
        public static ConcurrentQueue<string> radioMessages = new ConcurrentQueue<string>();
        public static ConcurrentQueue<string> engineerMessages = new ConcurrentQueue<string>();

        /// <summary>
        /// Radio messages leave out the warnings while pWarningsFilter is on; the engineer passes
        /// on what concerns the player's car or the whole session.
        /// </summary>
        private static void RecordRaceEvent(PacketEventData e)
        {
            raceStart.Event(e);
            string text = StrategyTexts.Message(e, CarName);
            if (text == null)
                return;
            text = DateTime.Now.ToLongTimeString() + ": " + text;
            if (!(pWarningsFilter && StrategyTexts.IsWarning(e)))
                radioMessages.Enqueue(text);
            if (StrategyTexts.ConcernsCar(e, m_playerCarIndex))
                engineerMessages.Enqueue(text);
        }
    }
}
