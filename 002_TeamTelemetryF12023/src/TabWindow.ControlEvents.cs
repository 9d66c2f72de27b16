/*
 * Event handlers for the telemetry tab window, which mostly move user input into static state on
 * MainWindow and then redraw the LiveCharts-style charts that the window owns. The chart handlers
 * work on shared series collections: they clear them, refill them from MainWindow's best-lap
 * arrays or from a loaded measurement, and then call Update so the change becomes visible. The
 * measurement handlers share one path: an open-file dialog, then LoadMeasurement, which fills the
 * window fields laengeMessung1, mR_Lap_t, mR_lapDistance, m_world_x, m_world_z and mR_sector that
 * the later steps read. The text boxes feed the race control limits, and Window_Loaded writes
 * those limits back into the boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.IO;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {

        /// <summary>
        /// Empties both series of the GPU usage, GPU power, CPU usage and FPS charts and all four
        /// temperature/fan series, then redraws each chart; the Count guard only skips the Clear
        /// call on a series that is already empty.
        /// </summary>
        private void Click_Clear(object sender, RoutedEventArgs e)
        {

            // clear GPU Usage graph
            if (SeriesCollectionGPUUsage[0].Values.Count > 0) SeriesCollectionGPUUsage[0].Values.Clear();
            // clear GPU Power graph
            if (SeriesCollectionGPUPower[0].Values.Count > 0) SeriesCollectionGPUPower[0].Values.Clear();
            // clear CPU Usage graph
            if (SeriesCollectionCPUUsage[0].Values.Count > 0) SeriesCollectionCPUUsage[0].Values.Clear();
            // clear FPS graph
            if (SeriesCollectionFPS[0].Values.Count > 0) SeriesCollectionFPS[0].Values.Clear();

            // clear second GPU Usage series
            if (SeriesCollectionGPUUsage[1].Values.Count > 0) SeriesCollectionGPUUsage[1].Values.Clear();
            // clear second GPU Power series
            if (SeriesCollectionGPUPower[1].Values.Count > 0) SeriesCollectionGPUPower[1].Values.Clear();
            // clear second CPU Usage series
            if (SeriesCollectionCPUUsage[1].Values.Count > 0) SeriesCollectionCPUUsage[1].Values.Clear();
            // clear second FPS series
            if (SeriesCollectionFPS[1].Values.Count > 0) SeriesCollectionFPS[1].Values.Clear();

            // clear Temp / Fan
            if (SeriesCollectionTempFan[0].Values.Count > 0) SeriesCollectionTempFan[0].Values.Clear();
            if (SeriesCollectionTempFan[1].Values.Count > 0) SeriesCollectionTempFan[1].Values.Clear();
            if (SeriesCollectionTempFan[2].Values.Count > 0) SeriesCollectionTempFan[2].Values.Clear();
            if (SeriesCollectionTempFan[3].Values.Count > 0) SeriesCollectionTempFan[3].Values.Clear();

            // update chart
            chart_CPUUsage.Update(false, false);
            chart_GPUUsage.Update(false, false);
            chart_GPUPower.Update(false, false);
            chart_FPS.Update(false, false);
            chart_TempFan.Update(false, false);


        }


        /// <summary>
        /// Only the last item of selectedCareerItems sets sessionIdSelected, because each pass
        /// overwrites it; with nothing selected the previous value stays, and the save window opens
        /// either way.
        /// </summary>
        private void MenuItem_SaveSeason(object sender, RoutedEventArgs e)
        {
            // reconstruct sessionID where UDP data was stored
            foreach (CareerHistory a in selectedCareerItems)
            {
                Console.WriteLine(a.SeasonId);
                sessionIdSelected = a.SeasonId.ToString();
            }

            // Show on an already visible window does nothing new, so Activate is what brings it to
            // the front on a repeated click.
            windowSaveSeasonId.Show();
            windowSaveSeasonId.Activate();
        }


        /// <summary>
        /// Rebuilds the race preparation tab on demand; tab_info_SelectionChanged calls the same
        /// UpdateRacePrep when displayTabCycle is 9.
        /// </summary>
        private void TabRacePrep_RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            UpdateRacePrep();
        }

        /// <summary>
        /// The checkbox state is mirrored into the static MainWindow.pWarningsFilter, so the flag
        /// holds the last checked or unchecked event.
        /// </summary>
        private void WarningsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pWarningsFilter = false;
        }

        private void WarningsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pWarningsFilter = true;
        }


        private void Cmd_RivalSelection_Loaded(object sender, RoutedEventArgs e)
        {
            cmd_RivalSelection.SelectedItem = 0;
        }

        /// <summary>
        /// When no rival is selected (SelectedIndex -1) this falls back to car index 1; any real
        /// selection also raises triggerNewLapTimeRival, which the lap-selection handler below does
        /// not do.
        /// </summary>
        private void Cmd_Rival_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (cmd_RivalSelection.SelectedIndex == -1)
            {
                MainWindow.rivalPlayerIndex = 1;
            }
            else
            {
                MainWindow.rivalPlayerIndex = cmd_RivalSelection.SelectedIndex;
                MainWindow.triggerNewLapTimeRival = true;
            }
        }

        /// <summary>
        /// The sender is the lap ComboBox, which is bound here to rivalLapSelection when it loads.
        /// </summary>
        private void Cmd_RivalLapSelection_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var combobox = sender as ComboBox;
            combobox.ItemsSource = rivalLapSelection;
            cmd_RivalLapSelection.SelectedItem = 0;
        }

        /// <summary>
        /// Binds the rival list to MainWindow.RivalNameItems and shows each item's Name.
        /// SelectedIndex, not the Idx value, is what the selection handlers store as
        /// rivalPlayerIndex, so list position must match car index.
        /// </summary>
        private void cmd_RivalSelection_Loaded_1(object sender, RoutedEventArgs e)
        {
            cmd_RivalSelection.ItemsSource = MainWindow.RivalNameItems;
            cmd_RivalSelection.DisplayMemberPath = "Name";
            cmd_RivalSelection.SelectedValuePath = "Idx";
        }

        /// <summary>
        /// Uses the same fallback to index 1 as Cmd_Rival_SelectionChanged, but does not raise
        /// triggerNewLapTimeRival.
        /// </summary>
        private void cmd_RivalLapSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmd_RivalSelection.SelectedIndex == -1)
            {
                MainWindow.rivalPlayerIndex = 1;
            }
            else
            {
                MainWindow.rivalPlayerIndex = cmd_RivalSelection.SelectedIndex;
            }
        }

        /// <summary>
        /// Builds the rival-versus-player lap comparison from the best-lap arrays in MainWindow,
        /// indexed by car and sample.
        /// </summary>
        private void btn_RivalLapCompRefresh_Click(object sender, RoutedEventArgs e)
        {

            if (SeriesCollectionRivalComparison[0].Values.Count > 0) SeriesCollectionRivalComparison[0].Values.Clear();
            if (SeriesCollectionRivalComparison[1].Values.Count > 0) SeriesCollectionRivalComparison[1].Values.Clear();

            // m_s_zaehlerBestLapTime holds the number of stored best-lap samples per car. Clamping
            // it to at least 1 keeps the arrays non-empty and makes the index distanceRival - 1
            // (or distancePersonal - 1) valid when no lap has been recorded.
            distanceRival = MainWindow.m_s_zaehlerBestLapTime[MainWindow.rivalPlayerIndex];
            distancePersonal = MainWindow.m_s_zaehlerBestLapTime[(int)MainWindow.m_playerCarIndex];
            distanceRival = Math.Max(distanceRival, 1);
            distancePersonal = Math.Max(distancePersonal, 1);
            double[] rLapTime = new double[distanceRival];
            double[] pLapTime = new double[distancePersonal];

            double[] rLapDistance = new double[distanceRival];
            double[] pLapDistance = new double[distancePersonal];

            // Copies the rival's time and distance samples into flat arrays that PrepareOptimizer
            // can take.
            for (int ii = 0; ii < distanceRival; ii++)
            {
                rLapTime[ii] = MainWindow.m_s_lapBestTime[MainWindow.rivalPlayerIndex, ii];
                rLapDistance[ii] = MainWindow.m_s_BestLapDistance[MainWindow.rivalPlayerIndex, ii];
            }
            for (int ii = 0; ii < distancePersonal; ii++)
            {
                pLapTime[ii] = MainWindow.m_s_lapBestTime[(int)MainWindow.m_playerCarIndex, ii];
                pLapDistance[ii] = MainWindow.m_s_BestLapDistance[(int)MainWindow.m_playerCarIndex, ii];
            }

            // FITTING
            RLapTime = PrepareOptimizer(
                rLapTime,
                rLapDistance,
                (int)MainWindow.m_s_BestLapDistance[MainWindow.rivalPlayerIndex, distanceRival - 1]);
            Console.WriteLine("Rival Distance: " + distance.ToString());

            PLapTime = PrepareOptimizer(
                pLapTime,
                pLapDistance,
                (int)MainWindow.m_s_BestLapDistance[(int)MainWindow.m_playerCarIndex, distancePersonal - 1]);
            Console.WriteLine("Personal Distance: " + distance.ToString());

            // Write Results
            int tempMaxLength = Convert.ToInt16( Math.Min(rLapTime.Length, pLapTime.Length));
            Console.WriteLine("tempMaxLength: " + tempMaxLength.ToString());
            // Every tenth fitted value is plotted, thinning the chart by a factor of ten; series 0
            // holds the rival and series 1 the player.
            for (int ii = 0; ii < tempMaxLength; ii = ii + 10)
            {
                SeriesCollectionRivalComparison[0].Values.Add((double)(RLapTime[ii]));
            }
            for (int ii = 0; ii < tempMaxLength; ii = ii + 10)
            {
                SeriesCollectionRivalComparison[1].Values.Add((double)(PLapTime[ii]));
            }

            chart_RivalComparison.Update(false, false);
        }

        /// <summary>
        /// Loads a measurement file and plots its lap time curve into series 0 with matching x-axis
        /// labels.
        /// </summary>
        private void btn_PersonalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {
            // create a window dialog for csv data file
            Microsoft.Win32.OpenFileDialog dlg1 = new Microsoft.Win32.OpenFileDialog();
            dlg1.Filter = "*.*|*.*";
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"
            };

            // show open file dialog box
            Nullable<bool> resultn = dlg.ShowDialog();

            if (resultn == true)
            {
                // get file path
                string path1 = dlg.FileName;
                // FileName from the dialog is an absolute path, so Path.Combine returns it
                // unchanged and the measurement folder only serves as the dialog's starting
                // directory.
                string path = System.IO.Path.Combine(MainWindow.pathMeasString, path1);

                LoadMeasurement(path);
            }

            // The plotting below runs whether or not a file was chosen, so after a cancelled
            // dialog it redraws from whatever mR_Lap_t and laengeMessung1 already hold.
            List<string> labelList = new List<string> { };
            if (SeriesCollectionRivalComparison[0].Values.Count > 0) SeriesCollectionRivalComparison[0].Values.Clear();
            // One label is created per plotted point, using the same stride of 10. For
            // laengeMessung1 = 35, points come from indices 0, 10, 20 and 30, labelled A0, A10,
            // A20 and A30.
            for (int ii = 0; ii < laengeMessung1; ii = ii + 10)
            {
                SeriesCollectionRivalComparison[0].Values.Add((double)(mR_Lap_t[ii]));
                labelList.Add("A" + ii.ToString());
            }
            xLabelRival = labelList.ToArray();
            chart_RivalComparison.Update(false, false);
        }

        /// <summary>
        /// Same load path as the personal button, but the curve goes into series 1 and the x labels
        /// are left as they are. Both buttons read the same shared fields, so each plots whatever
        /// was loaded last.
        /// </summary>
        private void btn_RivalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {
            // create a window dialog for csv data file
            Microsoft.Win32.OpenFileDialog dlg1 = new Microsoft.Win32.OpenFileDialog();
            dlg1.Filter = "*.*|*.*";
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"
            };

            // show open file dialog box
            Nullable<bool> resultn = dlg.ShowDialog();

            if (resultn == true)
            {
                // get file path
                string path1 = dlg.FileName;
                string path = System.IO.Path.Combine(MainWindow.pathMeasString, path1);

                LoadMeasurement(path);
            }
            if (SeriesCollectionRivalComparison[1].Values.Count > 0) SeriesCollectionRivalComparison[1].Values.Clear();
            for (int ii = 0; ii < laengeMessung1; ii = ii + 10)
            {
                SeriesCollectionRivalComparison[1].Values.Add((double)(mR_Lap_t[ii]));
            }
            chart_RivalComparison.Update(false, false);
        }

        /// <summary>
        /// Loads a measurement and exports its track geometry as a semicolon-separated CSV file in
        /// the measurement folder.
        /// </summary>
        private void ConvertTrackData(object sender, RoutedEventArgs e)
        {
            // create a window dialog for csv data file
            Microsoft.Win32.OpenFileDialog dlg1 = new Microsoft.Win32.OpenFileDialog();
            dlg1.Filter = "*.*|*.*";
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"
            };

            // show open file dialog box
            Nullable<bool> resultn = dlg.ShowDialog();

            if (resultn == true)
            {
                // get file path
                string path1 = dlg.FileName;
                string path = System.IO.Path.Combine(MainWindow.pathMeasString, path1);

                LoadMeasurement(path);
            }

            // The file name takes the form yyyyMMdd_HHmm_newTrackData.csv. StreamWriter replaces
            // an existing file, so two exports within the same minute leave only the second.
            string date = DateTime.Now.ToString("yyyyMMdd");
            string stamp = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
            string path2;

            // create filename
            path2 = date + "_" + stamp + "_newTrackData.csv";
            path2 = Path.Combine(MainWindow.pathMeasString, path2);

            // creat csv file
            StreamWriter outputFile1 = new StreamWriter(path2);

            string line = "";

            // write main data
            for (int ii = 0; ii < laengeMessung1; ii = ii + 1)
            {
                // Each row is lap distance, world X and world Z scaled by 100 and rounded to
                // integers, then the sector as an int. For example, a distance of 1234.567 becomes
                // "123457". The "#####" format prints all integer digits but turns a value of zero
                // into an empty field.
                line = (mR_lapDistance[ii] * 100).ToString("#####")
                    + ";" + (100 * m_world_x[ii]).ToString("#####")
                    + ";" + (100 * m_world_z[ii]).ToString("#####")
                    + ";" + ((int)mR_sector[ii]).ToString()
                    ;

                // Samples whose world X is exactly 0 are left out of the file.
                if (m_world_x[ii] != 0) outputFile1.WriteLine(line);
            }
            outputFile1.Close();
        }

        /// <summary>
        /// Zeroes the laps, wear, sum, average, minimum and maximum statistics for all six tyre
        /// compounds, but only at the player's car index; the entries of every other car are kept.
        /// </summary>
        private void btn_TyreTempReset_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.data_tyreWearHardLaps[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardWear[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardSum[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardAvrg[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardMin[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardMax[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumLaps[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumWear[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumSum[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumAvrg[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumMin[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumMax[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftLaps[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftWear[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftSum[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftAvrg[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftMin[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftMax[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterLaps[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterWear[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterSum[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterAvrg[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterMin[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterMax[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetLaps[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetWear[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetSum[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetAvrg[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetMin[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetMax[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftLaps[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftWear[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftSum[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftAvrg[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftMin[(int)MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftMax[(int)MainWindow.m_playerCarIndex] = 0;

        }


        /// <summary>
        /// Only whole-number text is taken: input such as "12.5", an empty box or a partly typed
        /// value fails TryParse and leaves the previous limit in place. Parsed values are stored as
        /// double.
        /// </summary>
        private void tbRaceControlEpmMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;
            if (Int32.TryParse(tbRaceControlEpmMin.Text, out number))
            {
                MainWindow.pRaceControlEpmMin = Convert.ToDouble(number);
            }
        }

        private void tbRaceControlEpmMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;
            if (Int32.TryParse(tbRaceControlEpmMax.Text, out number))
            {
                MainWindow.pRaceControlEpmMax = Convert.ToDouble(number);
            }
        }

        private void tbRaceControlAppMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;
            if (Int32.TryParse(tbRaceControlAppMin.Text, out number))
            {
                MainWindow.pRaceControlAppMin = Convert.ToDouble(number);
            }
        }

        private void UpdateRaceControlMargins()
        {

        }

        private void tbRaceControlAppMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            int number = 0;
            if (Int32.TryParse(tbRaceControlAppMax.Text, out number))
            {
                MainWindow.pRaceControlAppMax = Convert.ToDouble(number);
            }
        }

        /// <summary>
        /// Setting Text here raises the TextChanged handlers, which parse the value back into
        /// MainWindow. A stored limit with a fractional part fails the int parse and so stays
        /// unchanged.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbRaceControlEpmMin.Text = MainWindow.pRaceControlEpmMin.ToString();
            tbRaceControlEpmMax.Text = MainWindow.pRaceControlEpmMax.ToString();
            tbRaceControlAppMin.Text = MainWindow.pRaceControlAppMin.ToString();
            tbRaceControlAppMax.Text = MainWindow.pRaceControlAppMax.ToString();

        }




        /// <summary>
        /// The branch is chosen by MainWindow.displayTabCycle, not by the tab control's own
        /// selection. Value 4 redraws the tyre wear and temperature charts, value 9 rebuilds race
        /// preparation, and any other value does nothing.
        /// </summary>
        private void tab_info_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //tab on team management
            if (MainWindow.displayTabCycle == 4)
            {
                myChartTyreWear.Update(false, true);
                myChartTyreTemp.Update(false, true);
            }
            if (MainWindow.displayTabCycle == 9)
            {
                UpdateRacePrep();
            }
        }
    }
}
