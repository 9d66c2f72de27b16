/*
 * A debug window whose track combo box, once loaded, lists MainWindow's track names and selects
 * the first. Each selection maps the name back to its track number, copies that track's start
 * offsets, scale and raster into MainWindow's static fields, then fills MainWindow's track and pit
 * arrays from two semicolon-separated files named by that number. Closing the window hides it
 * instead, so the same instance can be shown again.
 */
using MahApps.Metro.IconPacks;
using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für debug.xaml
    /// </summary>
    public partial class DebugWindow : Window
    {
        public DebugWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancelling the close keeps this instance alive, and pDebugWindow is set to false while
        /// it stays hidden.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MainWindow.pDebugWindow = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;

        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each line holds distance, X, Z and sector, split on ';'; the first three are divided by
        /// 100, so "12345" gives 123.45, parsed with the current culture. Rows fill MainWindow's
        /// arrays from index 0, and m1_gesamt1 is set to the count after every row. An empty file
        /// leaves the previous count, and a failing row stops reading with the count at the rows
        /// already stored.
        /// </summary>
        private static void LoadTrack(string path)
        {
            char[] endings = { ' ', ',', '.', ':', '\t' };
            try
            {
                StreamReader sr = new StreamReader(path);
                int line_counter = 0;
                String line;

                while ((line = sr.ReadLine()) != null)
                {
                    string[] temp = line.Split(';');

                    // Track Curves and Straights
                    MainWindow.dist1[line_counter] = Convert.ToDouble(temp[0]) / 100;
                    MainWindow.trackX1[line_counter] = Convert.ToDouble(temp[1]) / 100;
                    MainWindow.trackZ1[line_counter] = Convert.ToDouble(temp[2]) / 100;
                    MainWindow.sector1[line_counter] = Convert.ToDouble(temp[3]);
                    line_counter++;
                    MainWindow.m1_gesamt1 = line_counter;

                }
                sr.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error reading file. " + path);
            }
        }

        /// <summary>
        /// Same scheme for the pit lane with three fields (distance, X, Y, each divided by 100),
        /// counted in m1_gesamtBox. The reader uses a byte-order mark if present, else the system
        /// default encoding.
        /// </summary>
        private static void LoadBox(string path)
        {
            char[] endings = { ' ', ',', '.', ':', '\t' };
            try
            {
                StreamReader sr = new StreamReader(path, System.Text.Encoding.Default, true);
                int line_counter = 0;
                String line;

                while ((line = sr.ReadLine()) != null)
                {
                    string[] temp = line.Split(';');

                    // Track Pits
                    MainWindow.distBox[line_counter] = Convert.ToDouble(temp[0]) / 100;
                    MainWindow.trackBoxX[line_counter] = Convert.ToDouble(temp[1]) / 100;
                    MainWindow.trackBoxY[line_counter] = Convert.ToDouble(temp[2]) / 100;
                    line_counter++;
                    MainWindow.m1_gesamtBox = line_counter;

                }
                sr.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error reading file.");
            }
        }

        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo is not null)
            {
                String m_selectedTrackName = combo.SelectedItem as string;
                // With no matching name, FirstOrDefault returns a default pair, so the key is 0
                // and track 0's data is used.
                int tNumber = MainWindow.mTrack.FirstOrDefault(x => x.Value == m_selectedTrackName).Key;

                MainWindow.zx_start = MainWindow.track_x[tNumber];
                MainWindow.zy_start = MainWindow.track_y[tNumber];
                // The scale is stored as a percentage, so 250 becomes 2.5.
                MainWindow.f_scale = Convert.ToDouble(MainWindow.track_scale[tNumber] / 100.0F);
                MainWindow.f_raster = MainWindow.track_raster[tNumber];
                MainWindow.m_trackId = (byte)tNumber;

                // The track files lie beside the program, where MainWindow.LoadTrack reads them.
                LoadTrack(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\Track_" + tNumber + ".csv"));
                LoadBox(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\Box_" + tNumber + ".csv"));
            }
        }

        /// <summary>
        /// Setting SelectedIndex to 0 raises SelectionChanged, so the first track's files load as
        /// soon as the list is filled.
        /// </summary>
        private void cmb_track_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = MainWindow.mTrack.Values.ToList();
            ((ComboBox)sender).SelectedIndex = (0);
        }
    }
}
