using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The RacePrep tab's start control, refreshed with UpdateRacePrep: the start lights, the
    /// engine speed and throttle at the start against their limits and the reaction time.
    /// </summary>
    public partial class TabWindow
    {
        public void UpdateRaceStart()
        {
            RaceStart start = MainWindow.raceStart;
            Ellipse[] lights = { elControl1, elControl2, elControl3, elControl4, elControl5 };
            for (int i = 0; i < lights.Length; i++)
                lights[i].Fill = i < start.Lights ? Brushes.Red : Brushes.DimGray;
            lbRaceControlEpm.Content = start.Rpm.ToString("0") + " rpm";
            lbRaceControlApp.Content = start.Throttle.ToString("0") + " %";
            lbRaceControlReactionTime.Content = start.ReactionTime < 0 ? "" : start.ReactionTime.ToString("0.000") + " s";
            UpdateRaceControlMargins();
        }
    }
}
