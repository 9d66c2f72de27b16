/*
 * Code-behind for the race timing window, which shares its state through static MainWindow
 * members. Closing is cancelled, so the window is hidden and the same instance can be shown again.
 * Clicking a row selects that driver and refreshes the stats. Clicking a header toggles a
 * MainWindow flag and changes the matching column in this list and in windowTab's list. It then
 * sets both redraw triggers. Key presses are passed on to MainWindow.keyEngineer.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für RaceTimetable.xaml
    /// </summary>
    public partial class RaceTimeTable : Window
    {
        public RaceTimeTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Collapses the window if a close does go through.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears the flag that records this table as open.
            MainWindow.pRaceTableTiming = false;
            // Cancelling keeps the window object alive so that it can be shown again later.
            e.Cancel = true;
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        // *********************************************
        // ******** Race Timetable Buttons           ***
        // *********************************************
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //Choose driver by click on drivername
            // The clicked row, not SelectedItem: the selection changes only after this preview.
            if ((sender as FrameworkElement)?.DataContext == null)
            {
                return;
            }

            if ((sender as FrameworkElement).DataContext is RaceData item)
            {
                // For example, a row with DriverPos 3 selects the index stored in m_Platz[3].
                MainWindow.drvIndex = MainWindow.m_Platz[item.DriverPos];
            }

            // This also runs when the row's context is not a RaceData, and then it refreshes with
            // the index that was already selected.
            MainWindow.UpdateStats(MainWindow.drvIndex, 1);
        }

        private void Lb_m_session_time_left_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //turn ON/OFF colored sector times
            if (!MainWindow.pLiveTimeColors)
            {
                // Each click flips the colouring setting.
                MainWindow.pLiveTimeColors = true;
            }
            else
            {
                MainWindow.pLiveTimeColors = false;
            }
        }

        private void LvGapHeader_Click(object sender, RoutedEventArgs e)
        {
            // Stays empty if the click did not land on a column header, so neither branch below
            // matches.
            string headerClicked = "";

            // Ensure that we clicked on a column only
            var originalSource = e.OriginalSource as DependencyObject;
            // The click can land on a child of the header, such as its text, so the code climbs
            // the visual tree until it finds the header.
            while (originalSource != null && !(originalSource is System.Windows.Controls.GridViewColumnHeader))
                originalSource = VisualTreeHelper.GetParent(originalSource);

            if (originalSource is System.Windows.Controls.GridViewColumnHeader gvch)
            {
                // If the header has no content, headerClicked becomes null and no branch matches.
                headerClicked = gvch.Content?.ToString();
            }

            // Matches on the header text. Column 7 toggles between width 0, which hides it, and
            // width 100 in both lists.
            if (headerClicked == "Last Lap")
            {
                if (MainWindow.pLastLapDelta)
                {
                    MainWindow.pLastLapDelta = false;

                    ((System.Windows.Controls.GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Width = 0;
                    ((System.Windows.Controls.GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Width = 0;
                }
                else
                {
                    MainWindow.pLastLapDelta = true;

                    ((System.Windows.Controls.GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Width = 100;
                    ((System.Windows.Controls.GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Width = 100;
                }
            }
            // Column 8's header text is swapped between "Gap" and "Interval", so the next click
            // matches this branch again. Both lists need at least nine columns.
            if (headerClicked == "Gap" || headerClicked == "Interval")
            {
                if (MainWindow.pLiveTimingDelta)
                {
                    MainWindow.pLiveTimingDelta = false;

                    ((System.Windows.Controls.GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[8].Header = "Gap";
                    ((System.Windows.Controls.GridView)MainWindow.windowTab.lstNames_temp.View).Columns[8].Header = "Gap";
                }
                else
                {
                    MainWindow.pLiveTimingDelta = true;

                    ((System.Windows.Controls.GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[8].Header = "Interval";
                    ((System.Windows.Controls.GridView)MainWindow.windowTab.lstNames_temp.View).Columns[8].Header = "Interval";
                }

            }

            // Both triggers are set after any header click, even one that matched no branch.
            MainWindow.triggerRaceTable = true;
            MainWindow.triggerTabTable = true;
        }

        // Spotter / Engineer
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key press is forwarded, whatever the key.
            MainWindow.keyEngineer(e);
        }
    }
}
