using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The race-track widget: an always-on-top window whose pit stop box Preferences sets from pPitStopSim.
    /// </summary>
    public partial class RaceTrack : Window
    {
        public RaceTrack()
        {
            InitializeComponent();
        }
    }
}
