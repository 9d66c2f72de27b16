/*
 * Loads two benchmark CSV captures into paired chart series and summary labels, runs queries and
 * deletes against the Career SQLite table through the shared connection on MainWindow, and fills
 * the season filter combo box from a CSV lookup table. For each benchmark button, LoadBenchmark1
 * or LoadBenchmark2 fills the per-sample arrays and the sample counter. The handler then clears
 * its own series slots and rebuilds them while working out max, average and min per metric. The
 * database handlers build a SELECT and pass it to CareerDatabaseLoad, and the season lookup lives
 * in the static dictionary MainWindow.CareerSessionIdTable, which getSeasonIdTable fills and the
 * selection handler reads back.
 */
using System;
using System.Data.SQLite;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Media;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Linq;
using TeamTelemetry_F1_2023;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {                   

        #region benchmarks

        /// <summary>
        /// Fills benchmark slot 1, which is index 0 of the usage, power, CPU and FPS series and
        /// indices 0 and 2 of the temperature series. It reads the mB1_* arrays up to
        /// benchmarkCounter1 and writes the b1 labels. The series are cleared and rebuilt even when
        /// the dialog is cancelled, so a cancel redraws whatever the arrays already hold.
        /// </summary>
        private void Click_LoadBench1(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "*.csv|*.csv";
            // The second dialog is the one that is configured and shown; dlg is only built and
            // given a filter.
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();

            // InitialDirectory
            string initialDirectory = @"C:\%userprofile%\sampleuser\AppData\Local\AMD\CN";
            openFileDialog1.InitialDirectory = initialDirectory;

            // Filter
            openFileDialog1.Filter = "*.csv|*.csv";

            // Dialog
            if (openFileDialog1.ShowDialog() == true)
            {
                // show path
                string fileName1 = openFileDialog1.FileName;
                // The dialog's FileName is already a full path, and Path.Combine returns its
                // second argument unchanged when that argument is rooted, so benchPath1 is the
                // chosen file's path.
                string benchPath1 = Path.Combine(initialDirectory, fileName1);
                lb_benchmarkFile1.Content = benchPath1;
                // Must run before the loops below, because it sets mB1_* and benchmarkCounter1,
                // which they read.
                LoadBenchmark1(benchPath1);
            }

            // Clearing first keeps a second load from appending its samples after the previous
            // file's samples in the same series.
            if (SeriesCollectionGPUUsage[0].Values.Count > 0)
            {
                SeriesCollectionGPUUsage[0].Values.Clear();
            }
            if (SeriesCollectionGPUPower[0].Values.Count > 0)
            {
                SeriesCollectionGPUPower[0].Values.Clear();
            }
            if (SeriesCollectionCPUUsage[0].Values.Count > 0)
            {
                SeriesCollectionCPUUsage[0].Values.Clear();
            }
            if (SeriesCollectionFPS[0].Values.Count > 0)
            {
                SeriesCollectionFPS[0].Values.Clear();
            }
            if (SeriesCollectionTempFan[0].Values.Count > 0)
            {
                SeriesCollectionTempFan[0].Values.Clear();
            }
            if (SeriesCollectionTempFan[2].Values.Count > 0)
            {
                SeriesCollectionTempFan[2].Values.Clear();
            }

            // The running max starts at 0 and the running min at 999, so a metric with no samples
            // shows Max 0 and Min 999. Its average is 0 divided by 0 in double arithmetic, which
            // gives NaN.
            double maxima = 0;
            double summ = 0;
            double minima = 999;
            int gpuUtilAbove95 = 0;
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionGPUUsage[0].Values.Add(mB1_GPU[i]);
                if (mB1_GPU[i] > maxima)
                {
                    maxima = mB1_GPU[i];
                }
                if (mB1_GPU[i] < minima)
                {
                    minima = mB1_GPU[i];
                }
                summ = summ + mB1_GPU[i];
                if (mB1_GPU[i] > 95)
                {
                    gpuUtilAbove95 = gpuUtilAbove95 + 1;
                }
            }
            // Share of samples strictly above 95 % GPU usage; for example, 30 of 120 samples gives
            // 25.00 % on the >95% label.
            var gpuHighLoadPercentage = ((double)gpuUtilAbove95 / (double)benchmarkCounter1) * 100;
            lb_b1GPUmax.Content = "Max: " + maxima.ToString() + " %";
            // The max label turns red outside the 80–95 band and white inside it; for example, 97
            // gives red, 88 gives white and 70 gives red.
            if (maxima > 95)
            {
                lb_b1GPUmax.Foreground = Brushes.Red;
            }
            else if (maxima < 80)
            {
                lb_b1GPUmax.Foreground = Brushes.Red;
            }
            else
            {
                lb_b1GPUmax.Foreground = Brushes.White;
            }
            // The "0" format rounds, so an average of 87.6 shows as "88". Max and min use plain
            // ToString() and keep their decimals, so 97.5 stays "97.5".
            lb_b1GPUavg.Content = "Avg: " + (summ / benchmarkCounter1).ToString("0") + " %";
            lb_b1GPUmin.Content = "Min: " + minima.ToString() + " %";
            lb_b1GPU95.Content = ">95%: " + gpuHighLoadPercentage.ToString("0.00") + " %";

            chart_GPUUsage.AxisY[0].MinValue = 110;
            chart_GPUUsage.AxisY[0].MinValue = 0;

            maxima = 0;
            summ = 0;
            minima = 999;
            // Same max, sum and min pass as for GPU usage, here over board power in watts with no
            // threshold count.
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionGPUPower[0].Values.Add(mB1_GPUPower[i]);
                if (mB1_GPUPower[i] > maxima)
                {
                    maxima = mB1_GPUPower[i];
                }
                if (mB1_GPUPower[i] < minima)
                {
                    minima = mB1_GPUPower[i];
                }
                summ = summ + mB1_GPUPower[i];
            }
            lb_b1PowerMax.Content = "Max: " + maxima.ToString() + " W";
            lb_b1PowerAvg.Content = "Avg: " + (summ / benchmarkCounter1).ToString("0") + " W";
            lb_b1PowerMin.Content = "Min: " + minima.ToString() + " W";
            chart_GPUPower.AxisY[0].MinValue = 0;

            maxima = 0;
            summ = 0;
            minima = 999.9;
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionCPUUsage[0].Values.Add(mB1_CPUUsage[i]);
                if (mB1_CPUUsage[i] > maxima)
                {
                    maxima = mB1_CPUUsage[i];
                }
                if (mB1_CPUUsage[i] < minima)
                {
                    minima = mB1_CPUUsage[i];
                }
                summ = summ + mB1_CPUUsage[i];
            }
            // CPU values are rounded with "0" in every label, unlike the GPU max and min above.
            lb_b1CPUMax.Content = "Max: " + maxima.ToString("0") + " %";
            lb_b1CPUAvg.Content = "Avg: " + (summ / benchmarkCounter1).ToString("0") + " %";
            lb_b1CPUMin.Content = "Min: " + minima.ToString("0") + " %";
            chart_CPUUsage.AxisY[0].MinValue = 110;
            chart_CPUUsage.AxisY[0].MinValue = 0;

            maxima = 0; 
            summ = 0;
            minima = 999;
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionFPS[0].Values.Add(mB1_FPS[i]);
                if (mB1_FPS[i] > maxima)
                {
                    maxima = mB1_FPS[i];
                }
                if (mB1_FPS[i] < minima)
                {
                    minima = mB1_FPS[i];
                }
                summ = summ + mB1_FPS[i];
            }
            lb_b1FPSMax.Content = "Max: " + maxima.ToString("0");
            lb_b1FPSAvg.Content = "Avg: " + (summ / benchmarkCounter1).ToString("0");
            lb_b1FPSMin.Content = "Min: " + minima.ToString("0");
            chart_FPS.AxisY[0].MinValue = 0;

            // GPU temperature and hotspot temperature go through one loop with separate trackers;
            // they go into series 0 and 2 of the temperature chart.
            maxima = 0; // for GPU
            summ = 0;
            minima = 999;
            double maximaH = 0; // for hotspot
            double summH = 0;
            double minimaH = 999;
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionTempFan[0].Values.Add(mB1_GPUTemp[i]);  // for GPU
                SeriesCollectionTempFan[2].Values.Add(mB1_GPUTempH[i]); // for hotspot
                if (mB1_GPUTemp[i] > maxima)
                {
                    maxima = mB1_GPUTemp[i];
                }
                if (mB1_GPUTemp[i] < minima)
                {
                    minima = mB1_GPUTemp[i];
                }
                summ = summ + mB1_GPUTemp[i];
                if (mB1_GPUTempH[i] > maximaH)
                {
                    maximaH = mB1_GPUTempH[i];
                }
                if (mB1_GPUTempH[i] < minimaH)
                {
                    minimaH = mB1_GPUTempH[i];
                }
                summH = summH + mB1_GPUTempH[i];
            }
            lb_b1TempMax.Content = "Max: " + maxima.ToString("0");
            lb_b1TempAvg.Content = "Avg: " + (summ / benchmarkCounter1).ToString("0");
            lb_b1TempMin.Content = "Min: " + minima.ToString("0");
            lb_b1TempHMax.Content = "Max: " + maximaH.ToString("0");
            lb_b1TempHAvg.Content = "Avg: " + (summH / benchmarkCounter1).ToString("0");
            lb_b1TempHMin.Content = "Min: " + minimaH.ToString("0");
            // The Y axis gets 50 degrees of margin on each side of both curves; for example, GPU
            // 40–75 and hotspot 45–90 gives an axis from -10 to 140.
            chart_TempFan.AxisY[0].MaxValue = Math.Max(maxima, maximaH) + 50;
            chart_TempFan.AxisY[0].MinValue = Math.Min(minima, minimaH) - 50;
        }


        /// <summary>
        /// Mirror of Click_LoadBench1 for slot 2, which is index 1 of each series and indices 1 and
        /// 3 of the temperature series, using mB2_* and benchmarkCounter2. It leaves the usage,
        /// power, CPU and FPS axes as they are.
        /// </summary>
        private void Click_LoadBench2(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "*.csv|*.csv";
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();

            // InitialDirectory
            string initialDirectory = @"C:\%userprofile%\sampleuser\AppData\Local\AMD\CN";
            openFileDialog1.InitialDirectory = initialDirectory;

            // Filter
            openFileDialog1.Filter = "*.csv|*.csv";

            // Dialog
            if (openFileDialog1.ShowDialog() == true)
            {
                // show path
                string fileName2 = openFileDialog1.FileName;
                string benchPath2 = Path.Combine(initialDirectory, fileName2);
                lb_benchmarkFile2.Content = benchPath2;
                LoadBenchmark2(benchPath2);
            }

            // Only slot 2's series are cleared, so a loaded benchmark 1 stays on the charts for
            // comparison.
            if (SeriesCollectionGPUUsage[1].Values.Count > 0)
            {
                SeriesCollectionGPUUsage[1].Values.Clear();
            }
            if (SeriesCollectionGPUPower[1].Values.Count > 0)
            {
                SeriesCollectionGPUPower[1].Values.Clear();
            }
            if (SeriesCollectionCPUUsage[1].Values.Count > 0)
            {
                SeriesCollectionCPUUsage[1].Values.Clear();
            }
            if (SeriesCollectionFPS[1].Values.Count > 0)
            {
                SeriesCollectionFPS[1].Values.Clear();
            }
            if (SeriesCollectionTempFan[1].Values.Count > 0)
            {
                SeriesCollectionTempFan[1].Values.Clear();
            }
            if (SeriesCollectionTempFan[3].Values.Count > 0)
            {
                SeriesCollectionTempFan[3].Values.Clear();
            }

            double maxima = 0;
            double summ = 0;
            double minima = 999;
            int gpuUtilAbove95 = 0;
            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionGPUUsage[1].Values.Add(mB2_GPU[i]);
                if (mB2_GPU[i] > maxima)
                {
                    maxima = mB2_GPU[i];
                }
                if (mB2_GPU[i] < minima)
                {
                    minima = mB2_GPU[i];
                }
                summ = summ + mB2_GPU[i];
                if (mB2_GPU[i] > 95)
                {
                    gpuUtilAbove95 = gpuUtilAbove95 + 1;
                }
            }
            var gpuHighLoadPercentage = ((double)gpuUtilAbove95 / (double)benchmarkCounter2) * 100;
            lb_b2GPUmax.Content = "Max: " + maxima.ToString() + " %";
            if (maxima > 95)
            {
                lb_b2GPUmax.Foreground = Brushes.Red;
            }
            else if (maxima < 80)
            {
                lb_b2GPUmax.Foreground = Brushes.Red;
            }
            else
            {
                lb_b2GPUmax.Foreground = Brushes.White;
            }
            lb_b2GPUavg.Content = "Avg: " + (summ / benchmarkCounter2).ToString("0") + " %";
            lb_b2GPUmin.Content = "Min: " + minima.ToString() + " %";
            lb_b2GPU95.Content = ">95%: " + gpuHighLoadPercentage.ToString("0.00") + " %";

            maxima = 0;
            summ = 0;
            minima = 999;
            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionGPUPower[1].Values.Add(mB2_GPUPower[i]);
                if (mB2_GPUPower[i] > maxima)
                {
                    maxima = mB2_GPUPower[i];
                }
                if (mB2_GPUPower[i] < minima)
                {
                    minima = mB2_GPUPower[i];
                }
                summ = summ + mB2_GPUPower[i];
            }
            lb_b2PowerMax.Content = "Max: " + maxima.ToString() + " W";
            lb_b2PowerAvg.Content = "Avg: " + (summ / benchmarkCounter2).ToString("0") + " W";
            lb_b2PowerMin.Content = "Min: " + minima.ToString() + " W";

            maxima = 0;
            summ = 0;
            minima = 999;
            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionCPUUsage[1].Values.Add(mB2_CPUUsage[i]);
                if (mB2_CPUUsage[i] > maxima)
                {
                    maxima = mB2_CPUUsage[i];
                }
                if (mB2_CPUUsage[i] < minima)
                {
                    minima = mB2_CPUUsage[i];
                }
                summ = summ + mB2_CPUUsage[i];
            }
            lb_b2CPUMax.Content = "Max: " + maxima.ToString("0") + " %";
            lb_b2CPUAvg.Content = "Avg: " + (summ / benchmarkCounter2).ToString("0") + " %";
            lb_b2CPUMin.Content = "Min: " + minima.ToString("0") + " %";

            maxima = 0;
            summ = 0;
            minima = 999;
            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionFPS[1].Values.Add(mB2_FPS[i]);
                if (mB2_FPS[i] > maxima)
                {
                    maxima = mB2_FPS[i];
                }
                if (mB2_FPS[i] < minima)
                {
                    minima = mB2_FPS[i];
                }
                summ = summ + mB2_FPS[i];
            }
            lb_b2FPSMax.Content = "Max: " + maxima.ToString("0");
            lb_b2FPSAvg.Content = "Avg: " + (summ / benchmarkCounter2).ToString("0");
            lb_b2FPSMin.Content = "Min: " + minima.ToString("0");

            // The temperature figures are kept in the T2* fields instead of locals, so they stay
            // readable after this handler returns.
            T2max = 0; // for GPU
            T2avgSum = 0;
            T2min = 999;
            T2maxH = 0; // for hotspot
            T2avgSumH = 0;
            T2minH = 999;
            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionTempFan[1].Values.Add(mB2_GPUTemp[i]);  // for GPU
                SeriesCollectionTempFan[3].Values.Add(mB2_GPUTempH[i]); // for hotspot
                if (mB2_GPUTemp[i] > T2max)
                {
                    T2max = mB2_GPUTemp[i];
                }
                if (mB2_GPUTemp[i] < T2min)
                {
                    T2min = mB2_GPUTemp[i];
                }
                T2avgSum = T2avgSum + mB2_GPUTemp[i];
                if (mB2_GPUTempH[i] > T2maxH)
                {
                    T2maxH = mB2_GPUTempH[i];
                }
                if (mB2_GPUTempH[i] < T2minH)
                {
                    T2minH = mB2_GPUTempH[i];
                }
                T2avgSumH = T2avgSumH + mB2_GPUTempH[i];
            }
            lb_b2TempMax.Content = "Max: " + T2max.ToString("0");
            lb_b2TempAvg.Content = "Avg: " + (T2avgSum / benchmarkCounter2).ToString("0");
            lb_b2TempMin.Content = "Min: " + T2min.ToString("0");
            lb_b2TempHMax.Content = "Max: " + T2maxH.ToString("0");
            lb_b2TempHAvg.Content = "Avg: " + (T2avgSumH / benchmarkCounter2).ToString("0");
            lb_b2TempHMin.Content = "Min: " + T2minH.ToString("0");
            // Both load handlers set the same temperature axis, so its range fits whichever
            // benchmark was loaded last.
            chart_TempFan.AxisY[0].MaxValue = Math.Max(T2max, T2maxH) + 50;
            chart_TempFan.AxisY[0].MinValue = Math.Min(T2min, T2minH) - 50;
        }
        #endregion


        #region database operations

        /// <summary>
        /// Lists every Career row, newest Date first, and does nothing while MainWindow.pDatabase
        /// is false.
        /// </summary>
        private void MenuItem_ShowAll(object sender, RoutedEventArgs e)
        {
            string dbcmd = $"SELECT * FROM Career ORDER BY Date DESC;";

            if (MainWindow.pDatabase == true)
            {
                CareerDatabaseLoad(dbcmd);
            }
        }

        /// <summary>
        /// Filters the grid to the season of the selected rows. Each selected item reopens the
        /// database and runs its SELECT through ExecuteNonQuery, which discards the rows. Only the
        /// last item's query reaches CareerDatabaseLoad, and with nothing selected that query is
        /// the empty string.
        /// </summary>
        private void MenuItem_ShowSeason(object sender, RoutedEventArgs e)
        {
            string _seasonID = "";
            string dbcmd = "";

            foreach (CareerHistory item in selectedCareerItems)
            {
                // Doubling single quotes keeps the value inside the quoted SQL literal, so an id
                // containing ' does not end the string early.
                _seasonID = item.SeasonId.ToString().Replace("'", "''");

                MainWindow.Datenbank_Laden();
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                dbcmd = "SELECT * FROM Career WHERE SeasonId = '" + _seasonID + "' ORDER BY Date DESC;";
                Console.WriteLine(dbcmd);
                MainWindow.sqlite_cmd.CommandText = dbcmd;
                MainWindow.sqlite_cmd.ExecuteNonQuery();

            }
            CareerDatabaseLoad(dbcmd);
        }

        /// <summary>
        /// Same flow as MenuItem_ShowSeason, keyed on the Track column; only the last selected
        /// item's track decides the filter.
        /// </summary>
        private void MenuItem_ShowTrack(object sender, RoutedEventArgs e)
        {
            string _trackID = "";
            string dbcmd = "";

            foreach (CareerHistory item in selectedCareerItems)
            {
                _trackID = item.Track.ToString().Replace("'", "''");

                MainWindow.Datenbank_Laden();
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                dbcmd = "SELECT * FROM Career WHERE Track = '" + _trackID + "' ORDER BY Date DESC;";
                Console.WriteLine(dbcmd);
                MainWindow.sqlite_cmd.CommandText = dbcmd;
                MainWindow.sqlite_cmd.ExecuteNonQuery();

            }
            CareerDatabaseLoad(dbcmd);
        }

        /// <summary>
        /// Same flow as MenuItem_ShowSeason, keyed on WeekEndId.
        /// </summary>
        private void MenuItem_ShowWeekend(object sender, RoutedEventArgs e)
        {
            string _weekendID = "";
            string dbcmd = "";

            foreach (CareerHistory item in selectedCareerItems)
            {
                _weekendID = item.WeekEndId.ToString().Replace("'", "''");

                MainWindow.Datenbank_Laden();
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                dbcmd = "SELECT * FROM Career WHERE WeekEndId = '" + _weekendID + "' ORDER BY Date DESC;";
                Console.WriteLine(dbcmd);
                MainWindow.sqlite_cmd.CommandText = dbcmd;
                MainWindow.sqlite_cmd.ExecuteNonQuery();

            }
            CareerDatabaseLoad(dbcmd);
        }

        /// <summary>
        /// Deletes the Career rows of every selected item after confirmation. It then reloads the
        /// grid with lastSQLCommand, so the current filter survives, and this reload also runs when
        /// the user answers No.
        /// </summary>
        private void MenuItem_DeleteEntry(object sender, RoutedEventArgs e)
        {
            string _dateData = "";

            MessageBoxResult delete_dialog = MessageBox.Show("Do you really want to delete these items?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question);

            // Any result other than No goes ahead, so only an explicit No cancels.
            if (delete_dialog != MessageBoxResult.No)
            {
                // handle yes
                foreach (CareerHistory item in selectedCareerItems)
                {
                    // The item's Id is compared against the Date column, so rows are matched by
                    // the value their Date column holds.
                    _dateData = item.Id.ToString();
                    Console.WriteLine($"DELETE FROM Career WHERE Date = '{_dateData}';");
                    MainWindow.Datenbank_Laden();
                    // A new command is created for each item, so the single @date parameter is not
                    // added twice to the same command.
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = "DELETE FROM Career WHERE Date = @date;";
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@date", _dateData);
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                }
            }
            CareerDatabaseLoad(lastSQLCommand);
        }
        #endregion

        #region Career mode session grid comboboxes
        /// <summary>
        /// Reads semicolon-separated "id;name" lines from CareerSeasonIDTable.csv in the telemetry
        /// directory into MainWindow.CareerSessionIdTable. An id already present keeps its first
        /// name, so reloading never throws on duplicate keys.
        /// </summary>
        public static void getSeasonIdTable()
        {
            // lade .csv mit Ids
            string path = Path.Combine(MainWindow.telemetryDirectory, "CareerSeasonIDTable.csv");

            try
            {
                // FileShare.ReadWrite lets the file be read while another handle still has it open
                // for writing.
                using (StreamReader sr = new StreamReader((Stream)new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                {
                    while (true)
                    {
                        string line = sr.ReadLine();
                        if (line == null)
                        {
                            break;
                        }
                        // A line without ';' makes texts[1] throw, which jumps to the catch;
                        // entries added from earlier lines stay in the table.
                        string[] texts = line.Split(';');
                        Console.WriteLine($"{texts[0]}:{texts[1]}");
                        if (!MainWindow.CareerSessionIdTable.ContainsKey(texts[0]))
                        {
                            MainWindow.CareerSessionIdTable.Add(texts[0].ToString(), texts[1].ToString());
                        }
                    }
                    sr.Close();
                }
            }
            catch
            {
                // Any failure, whether a missing file, an unreadable file or a malformed line,
                // ends up here as one warning naming the path, and no exception is rethrown.
                MessageBox.Show("Can't read file \n" + path, "TeamTelemetry Warning");
            }
        }

        /// <summary>
        /// Builds the combo box list from the dictionary's display names. Selections are later
        /// mapped back to ids by reverse lookup, so a name shared by two ids resolves to the first
        /// match.
        /// </summary>
        private void cmb_CareerSeasonID_Loaded(object sender, RoutedEventArgs e)
        {
            // fügt alle Einträge in die Liste ein
            if (!MainWindow.CareerSessionIdTable.ContainsKey("*"))
            {
                // The "*" key stands for "no season filter"; the selection handler checks for it
                // and queries every row.
                MainWindow.CareerSessionIdTable.Add("*", "All");
            }
            // Runs on each Loaded event, and the ContainsKey checks in getSeasonIdTable keep
            // repeat loads from adding duplicates.
            getSeasonIdTable();
            // fügt alle Einträge (Name) in die ComboBox ein
            List<string> CareerSessNames = MainWindow.CareerSessionIdTable.Values.ToList();
            ((sender as ComboBox) as ComboBox).ItemsSource = CareerSessNames;
        }

        /// <summary>
        /// Turns the chosen display name back into a season id and reloads the Career grid with the
        /// matching query.
        /// </summary>
        private void cmb_CareerSessionId_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            string value = comboBox.SelectedItem as string;
            // FirstOrDefault returns a default pair when no value matches, so GUID_ is then null.
            string GUID_ = MainWindow.CareerSessionIdTable.FirstOrDefault(x => x.Value == value).Key;

            // Only the "All" entry maps to "*"; every other id, including null, falls to the
            // filtered branch.
            if (GUID_ == "*")// Show all entries
            {
                tempCareerSessionSelection = "SELECT * FROM Career ORDER BY Date DESC;";
            }
            else // Show selected season only
            {
                // With a null GUID_, the ?. gives null and the concatenation inserts nothing, so
                // the query becomes WHERE SeasonId = ''.
                tempCareerSessionSelection = "SELECT * FROM Career WHERE SeasonId = '" + GUID_?.Replace("'", "''") + "' ORDER BY Date DESC;";
            }
            // The query is stored in tempCareerSessionSelection even when the database is off, but
            // it is only run when pDatabase is true.
            if (MainWindow.pDatabase == true)
            {
                CareerDatabaseLoad(tempCareerSessionSelection);
            }
        }
        #endregion
    }
}
