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

        private static string setupFileRead;
        private static DateTime setupFileTime;
        private static int setupNumberRead;

        /// <summary>
        /// The number the export appends the next setup of the track as: the setups in the
        /// track's file (its second line lists their numbers) + 1, so 1 without a file. The file
        /// is read again only when it changes; null while it cannot be read (tried again on the
        /// next call). The Setup tab and the Vehicle Status window show it.
        /// </summary>
        public static int? SetupNumber(string track)
        {
            string file = System.IO.Path.Combine(MainWindow.pathSetupString, track + ".csv");
            try
            {
                DateTime time = File.Exists(file) ? File.GetLastWriteTime(file) : DateTime.MinValue;
                if (file != setupFileRead || time != setupFileTime)
                {
                    int setups = time == DateTime.MinValue ? 0 : (File.ReadLines(file).Skip(1).FirstOrDefault() ?? "").Split(';').Length - 1;
                    setupNumberRead = Math.Max(setups, 0) + 1;
                    setupFileRead = file;
                    setupFileTime = time;
                }
                return setupNumberRead;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return null;
            }
        }

        public void UpdateSetupLive(bool sameAsMeasurement)
        {
            int car = MainWindow.m_playerCarIndex;
            lb_setupPath.Content = MainWindow.pathSetupString;
            // The number stays as it was while the file cannot be read.
            if (MainWindow.mTrack.TryGetValue(MainWindow.m_trackId, out string trackName) && SetupNumber(trackName) is int number)
                lb_SetupNumber.Content = number.ToString();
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
