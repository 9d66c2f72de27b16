/*
 * Defines the row types bound to the race timing lists and the window that shows them. RaceData
 * holds one driver row and RaceStats one lap row, each pairing display strings with brushes and
 * tyre image URIs. RaceLapTimeFriends holds one friend's lap entry. RaceTimeTable keeps no state
 * of its own: its handlers read and write static fields on MainWindow. Clicking a row turns the
 * row's position into a driver index through MainWindow.m_Platz, then calls UpdateStats. Other
 * handlers flip display flags, and key presses are passed on to MainWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    // RaceControl stuffs
    public class RaceData
    {
        /// <summary>
        /// A row click uses this value as an index into MainWindow.m_Platz, so it must stay within
        /// that array's bounds.
        /// </summary>
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public SolidColorBrush ColorDriverName { get; set; }
        public SolidColorBrush ColorTeam { get; set; }
        public string DriverS1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string DriverS2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string DriverS3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string DriverLastLap { get; set; }
        public SolidColorBrush ColorLastLap { get; set; }
        public string DriverDiff { get; set; }
        public string DriverWarnings { get; set; }
        public string DriverPenalty { get; set; }
        public string DriverBestLap { get; set; }
        public SolidColorBrush ColorBestLap { get; set; }
        /// <summary>
        /// The eight DriverTyresN and DriverTyresHistN properties form eight numbered slots, each
        /// holding one image URI and one text value.
        /// </summary>
        public Uri DriverTyres1 { get; set; }
        public string DriverTyresHist1 { get; set; }
        public Uri DriverTyres2 { get; set; }
        public string DriverTyresHist2 { get; set; }
        public Uri DriverTyres3 { get; set; }
        public string DriverTyresHist3 { get; set; }
        public Uri DriverTyres4 { get; set; }
        public string DriverTyresHist4 { get; set; }
        public Uri DriverTyres5 { get; set; }
        public string DriverTyresHist5 { get; set; }
        public Uri DriverTyres6 { get; set; }
        public string DriverTyresHist6 { get; set; }
        public Uri DriverTyres7 { get; set; }
        public string DriverTyresHist7 { get; set; }
        public Uri DriverTyres8 { get; set; }
        public string DriverTyresHist8 { get; set; }
        public string DriverPit { get; set; }
        public int DriverGridPos { get; set; }
    }
    // Friends Timing
    public class RaceLapTimeFriends 
    {
        public string friendName { get; set; }
        public string friendDate { get; set; }
        public string friendLapTime { get; set; }
        public string friendS1 { get; set; }
        public string friendS2 { get; set; }
        public string friendS3 { get; set; }
        public string friendSession { get; set; }
        public string friendCar { get; set; }
        public string friendDelta { get; set; }
    }
    // RaceStats stuffs
    public class RaceStats
    {
        public int lap { get; set; }
        public string t_S1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string t_S2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string t_S3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string t_lapTime { get; set; }
        public SolidColorBrush ColorLapTime { get; set; }
        public Uri tyres { get; set; }
        public double tyresWidth { get; set; }
        public string wear { get; set; }
        public string fuel { get; set; }
        public string ers { get; set; }
        public string fullLoad { get; set; }
        public string coasting { get; set; }
        public string KPIsteer { get; set; }
        public string topSpeed { get; set; }
    }
    /// <summary>
    /// Interaction logic for RaceTimeTable.xaml
    /// </summary>
    public partial class RaceTimeTable : Window
    {
        
        public RaceTimeTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets Visibility to Collapsed, which hides the window and also removes it from layout.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancelling the close keeps this window instance alive so it can be shown again later.
        /// The pRaceTableTiming flag is cleared so MainWindow records that the table is no longer
        /// shown.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MainWindow.pRaceTableTiming = false;
            e.Cancel = true;
            Visibility = Visibility.Hidden;
        }

        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Uses the clicked element's DataContext, which is the bound row item. If that is
            // null, it falls back to the list's SelectedItem, and with neither it returns.
            Object thingy = (sender as FrameworkElement)?.DataContext ?? LstNamesTemp.SelectedItem;
            if (thingy == null)
            {
                return;
            }
            // If the item is not a RaceData, drvIndex keeps its previous value, and UpdateStats
            // below still runs with that value.
            RaceData myData = thingy as RaceData;
            if (myData != null)
            {
                // Maps a race position to a driver index. For example, DriverPos 3 selects
                // whatever index m_Platz[3] holds.
                MainWindow.drvIndex = MainWindow.m_Platz[myData.DriverPos];
            }
            MainWindow.UpdateStats(MainWindow.drvIndex, 1);
        }

        private void lb_m_session_time_left_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each click on the session time label inverts pLiveTimeColors.
            if (MainWindow.pLiveTimeColors == false)
            {
                MainWindow.pLiveTimeColors = true;
            }
            else
            {
                MainWindow.pLiveTimeColors = false;
            }
        }

        private void lvGapHeader_Click(object sender, RoutedEventArgs e)
        {
            // Column 7 must be the gap column in both this window's GridView and windowTab's
            // GridView. Each click switches the flag and both headers together between "Gap" and
            // "Interval", so the two lists stay in step.
            if (MainWindow.pLiveTimingDelta == true)
            {
                MainWindow.pLiveTimingDelta = false;
                ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Header = "Gap";
                ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Header = "Gap";
            }
            else
            {
                MainWindow.pLiveTimingDelta = true;
                ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Header = "Interval";
                ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Header = "Interval";
            }
            // Both trigger flags are set whichever branch ran, because the header change touches
            // both tables.
            MainWindow.triggerRaceTable = true;
            MainWindow.triggerTabTable = true;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Passes every previewed key event in this window, unfiltered, to
            // MainWindow.keyEngineer.
            MainWindow.keyEngineer(e);
        }
    }
}
