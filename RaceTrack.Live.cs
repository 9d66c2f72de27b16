using System.Windows.Shapes;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The race track widget, refreshed once a second while shown: the current track's map and the
    /// cars on it, drawn as the analysis window's Track tab draws them (MainWindow.ShowTrack).
    /// </summary>
    public partial class RaceTrack
    {
        private Ellipse[] carDots;

        public void UpdateLive()
        {
            MainWindow.ShowTrack(myPolyline, myCanvasRaceTrackPosition, ref carDots);
        }
    }
}
