using System;
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Widget 1, the race widget, refreshed once a second while it is on: the player's team
    /// (colour and name as MainWindow.TeamOf gives them), position and lap, the time remaining
    /// (Time Remaining, pTimeRemain) and the clock (Clock, pClockOn: pClockOnType 0 the game's
    /// time of day, 1 the computer's). With Race (pW1RaceDisabled) it is hidden while a race runs
    /// and comes back after it.
    /// </summary>
    public partial class Race1
    {
        private bool hiddenInRace;

        public void UpdateLive()
        {
            if (MainWindow.pW1RaceDisabled && LiveTiming.IsRace(MainWindow.m_sessionType))
            {
                if (IsVisible)
                {
                    Hide();
                    hiddenInRace = true;
                }
                return;
            }
            if (hiddenInRace)
            {
                hiddenInRace = false;
                Show();
            }
            int car = MainWindow.m_playerCarIndex;
            var team = MainWindow.TeamOf(car);
            rec_W1TeamColor.Fill = team.Colour;
            lb_W1Team.Content = team.Name;
            PacketSessionData session = MainWindow.m_lastSession;
            PacketLapData lap = MainWindow.m_lastLapData;
            if (lap != null)
            {
                LapData d = lap.m_lapData[car];
                lb_W1Position.Content = "P" + d.m_carPosition + "/" + MainWindow.m_numCars;
                lb_W1Lap.Content = "Lap " + d.m_currentLapNum + (session != null && LiveTiming.IsRace(session.m_sessionType) ? "/" + session.m_totalLaps : "");
            }
            lb_W1TimeRemain.Visibility = MainWindow.pTimeRemain ? Visibility.Visible : Visibility.Collapsed;
            lb_W1TimeRemain.Content = session != null ? MainWindow.timeRemaining(MainWindow.m_sessionTimeLeft) : "";
            lb_W1Clock.Visibility = MainWindow.pClockOn ? Visibility.Visible : Visibility.Collapsed;
            lb_W1Clock.Content = LapTimeFormat.Clock(MainWindow.pClockOnType, session?.m_timeOfDay, DateTime.Now);
        }
    }
}
