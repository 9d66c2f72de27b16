using MaterialDesignThemes.Wpf;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The Setup tab's live part beside the current setup values (UpdateWindowTabSetup): the
    /// number the next export gives the setup, the setup folder, a bar for each tyre pressure in
    /// the game's setup range and the mark whether the current setup is the loaded measurement's.
    /// Only labels, bars and the mark change, never the boxes the user types in.
    /// </summary>
    public partial class TabWindow
    {
        /// <summary>
        /// The game's setup range of the tyre pressures (psi), front and rear.
        /// </summary>
        private const float FrontPressureMin = 22.5f, FrontPressureMax = 29.5f, RearPressureMin = 20.5f, RearPressureMax = 26.5f;

        public void UpdateSetupLive(bool sameAsMeasurement)
        {
            int car = MainWindow.m_playerCarIndex;
            lb_setupPath.Content = MainWindow.pathSetupString;
            // The export appends the setup as number "setups in the track's file + 1".
            if (MainWindow.mTrack.TryGetValue(MainWindow.m_trackId, out string trackName))
            {
                string file = System.IO.Path.Combine(MainWindow.pathSetupString, trackName + ".csv");
                try
                {
                    int setups = File.Exists(file) ? (File.ReadLines(file).Skip(1).FirstOrDefault() ?? "").Split(';').Length - 1 : 0;
                    lb_SetupNumber.Content = (Math.Max(setups, 0) + 1).ToString();
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // The number stays as it was while the file cannot be read.
                }
            }
            PressureBar(recTyrePressureFR, MainWindow.frontRightTyrePressure[car], FrontPressureMin, FrontPressureMax);
            PressureBar(recTyrePressureFL, MainWindow.frontLeftTyrePressure[car], FrontPressureMin, FrontPressureMax);
            PressureBar(recTyrePressureRR, MainWindow.rearRightTyrePressure[car], RearPressureMin, RearPressureMax);
            PressureBar(recTyrePressureRL, MainWindow.rearLeftTyrePressure[car], RearPressureMin, RearPressureMax);
            // A star when the setup is the loaded measurement's, a cross where it differs.
            icSetupnorm.Visibility = lb_selection.Content == null ? Visibility.Hidden : Visibility.Visible;
            icSetupnorm.Kind = sameAsMeasurement ? PackIconKind.Star : PackIconKind.Close;
            icSetupnorm.Foreground = sameAsMeasurement ? Brushes.LightGreen : Brushes.Red;
        }

        /// <summary>
        /// The bar is 60 wide at the top of the range, 0 at its bottom.
        /// </summary>
        private static void PressureBar(Rectangle bar, float pressure, float min, float max)
        {
            bar.Height = 10;
            bar.Width = 60 * Math.Clamp((pressure - min) / (max - min), 0, 1);
            bar.Fill = Brushes.CornflowerBlue;
        }
    }
}
