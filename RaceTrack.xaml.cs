using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The race-track widget: an always-on-top window whose pit stop box Preferences sets from pPitStopSim.
    /// A click on the box sets pPitStopSim in turn.
    /// </summary>
    public partial class RaceTrack : Window
    {
        public RaceTrack()
        {
            InitializeComponent();
        }

        private void chk_pitStop_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.pPitStopSim = chk_pitStop.IsChecked == true;
        }
    }
}
