/*
 * Shows a window of per-driver best lap timings whose close is cancelled so the instance survives
 * and is only hidden, with MainWindow.pBestLapTimings set to false to record that it is no longer
 * shown. Clicking a row maps its DriverPos through MainWindow.m_Platz to a driver index, stores it
 * in MainWindow.drvIndex and refreshes that driver's stats. Key presses go to
 * MainWindow.keyEngineer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public partial class BestLapTimings : Window
    {

        public static SolidColorBrush? temp_bestS1Color;
        public static SolidColorBrush? temp_bestS2Color;
        public static SolidColorBrush? temp_bestS3Color;
        public static SolidColorBrush? m_LapColor;


        public BestLapTimings()
        {
            InitializeComponent();

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            MainWindow.pBestLapTimings = false;

            Visibility = Visibility.Collapsed;
        }


        private void Window_Closing(object sender, CancelEventArgs e)
        {
            MainWindow.pBestLapTimings = false;

            // Cancelling keeps this window object alive so it can be shown again later instead of
            // being recreated.
            e.Cancel = true;

            Visibility = Visibility.Hidden;
        }

        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Without a clicked item there is nothing to map.
            if ((sender as FrameworkElement)?.DataContext == null)
            {
                return;
            }

            // Map the clicked item back to our original Driver
            BestLapTimingsClass package = (sender as FrameworkElement)?.DataContext as BestLapTimingsClass;

            // If the DataContext is some other type, drvIndex keeps its previous value and
            // UpdateStats below still runs with it.
            if (package != null)
            {
                // Have we selected a driver?
                MainWindow.drvIndex = MainWindow.m_Platz[package.DriverPos];
            }

            // Update Stats for driver
            MainWindow.UpdateStats(MainWindow.drvIndex, 1);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow.keyEngineer(e);
        }

    }


}
