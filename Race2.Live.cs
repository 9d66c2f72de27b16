using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// One row of widget 2, bound by name from its XAML.
    /// </summary>
    public class SideTableRow
    {
        public int Position { get; set; }
        public string Name { get; set; }
        public SolidColorBrush NameColour { get; set; }
        public SolidColorBrush TeamColour { get; set; }
        public Uri Logo { get; set; }
        public Visibility LogoShown { get; set; }
        public string Info { get; set; }
    }

    /// <summary>
    /// Widget 2, the side timing table (SideTable), refreshed while it is shown with new lap data
    /// at least pW2Update game frames after the last time (Options' update slider: left fast,
    /// right slow), at once when the cycle key (pButton1) shows the next value. Team colour and
    /// name colour as the timing table has them, the team logo (mTeamLogo, the player's from
    /// Options) with Logo (pTeamLogo).
    /// </summary>
    public partial class Race2
    {
        private int infoShown;
        private uint frameShown;
        private PacketLapData lapShown;

        public void NextInfo()
        {
            infoShown++;
            UpdateLive(true);
        }

        public void UpdateLive(bool now)
        {
            PacketLapData lap = MainWindow.m_lastLapData;
            if (lap == null || !now && (lap == lapShown || lap.m_overallFrameIdentifier >= frameShown && lap.m_overallFrameIdentifier - frameShown < MainWindow.pW2Update))
                return;
            lapShown = lap;
            frameShown = lap.m_overallFrameIdentifier;
            List<SideTable.Info> cycle = SideTable.Cycle(MainWindow.pW2PositionOnly, MainWindow.pW2LastLapTimes, MainWindow.pW2TyreWear, MainWindow.pW2Stops, MainWindow.pW2Penalty, MainWindow.pW2PositionChange);
            SideTable.Info? info = cycle.Count > 0 ? cycle[infoShown % cycle.Count] : null;
            lb_W2Info.Content = info.HasValue ? SideTable.Title(info.Value, MainWindow.pW2Interval) : "";
            SolidColorBrush normal = Foreground as SolidColorBrush ?? Brushes.White;
            double wearPerLap = MainWindow.vehicleLive.StintWearPerLap();
            var rows = new List<SideTableRow>();
            foreach (TimingRow t in LiveTiming.Rows(lap, MainWindow.m_lastSessionHistory, MainWindow.m_playerCarIndex, MainWindow.m_sessionType, MainWindow.pW2Interval, false))
            {
                var team = MainWindow.TeamOf(t.Car);
                rows.Add(new SideTableRow
                {
                    Position = t.Position, Name = MainWindow.CarName(t.Car), NameColour = MainWindow.NameBrush(t.Car, normal), TeamColour = team.Colour,
                    Logo = team.Logo, LogoShown = MainWindow.pTeamLogo ? Visibility.Visible : Visibility.Collapsed,
                    Info = info.HasValue ? SideTable.Text(info.Value, t, MainWindow.m_lastCarDamage, MainWindow.m_lastCarStatus, MainWindow.pW2TyreWearSelect, wearPerLap, MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage]) : ""
                });
            }
            lst_W2.ItemsSource = rows;
        }
    }
}
