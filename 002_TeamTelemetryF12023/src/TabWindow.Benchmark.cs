/*
 * Loads two benchmark CSV recordings into side-by-side chart series and summary labels, and
 * filters the career history table through SQLite queries. Each benchmark button opens a file
 * dialog, hands the file to LoadBenchmark1 or LoadBenchmark2 to fill the mB1_ or mB2_ arrays and
 * counters, then rebuilds its own chart series from those arrays. Benchmark 1 owns series index 0
 * in every collection and 2 in the temperature chart; benchmark 2 owns 1 and 3, so both runs
 * overlay on the same charts. The career menu items and the season combo box build SELECT text and
 * pass it to CareerDatabaseLoad. The season combo box also relies on the shared
 * CareerSessionIdTable, which getSeasonIdTable fills from a CSV file.
 */
using LiveCharts;
using LiveCharts.Wpf;
using Microsoft.Win32;
using System;
using System.Data.SQLite;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Loads the first benchmark and redraws its series. Clearing and refilling runs even when
        /// the dialog is cancelled, so the charts are then rebuilt from whatever the mB1_ arrays
        /// and benchmarkCounter1 already hold.
        /// </summary>
        private void Click_LoadBench1(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            string path = @"C:\%userprofile%\SampleUser\AppData\Local\AMD\CN";
            openFileDialog.InitialDirectory = path;
            openFileDialog.Filter = "*.csv|*.csv";

            if (openFileDialog.ShowDialog() == true)
            {
                string filename = openFileDialog.FileName;
                // Path.Combine returns the second argument unchanged when it is rooted, and
                // FileName from the dialog is a full path, so datei is the selected file itself.
                string datei = Path.Combine(path, filename);
                lb_benchmarkFile1.Content = Convert.ToString(datei);

                // LoadBenchmark1 must run before the loops below, because they read mB1_ arrays up
                // to benchmarkCounter1.
                LoadBenchmark1(datei);

            }


            // Old points are removed before new ones are added; without this a second load would
            // append to the previous run's curve.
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

            // Max starts at 0 and min at 999, so the first sample normally replaces both. A value
            // of 999 or more can never become the minimum, and a negative value can never become
            // the maximum.
            double B1GPUMax = 0;
            double B1GPUAvg = 0;
            double B1GPUMin = 999;
            int B1GPUHigh = 0;

            // One pass both feeds the chart and gathers max, min, sum and the count above 95. Only
            // indices below benchmarkCounter1 are read, even if the arrays are longer.
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionGPUUsage[0].Values.Add(mB1_GPU[i]);

                if (mB1_GPU[i] > B1GPUMax)
                {
                    B1GPUMax = mB1_GPU[i];

                }

                if (mB1_GPU[i] < B1GPUMin)
                {
                    B1GPUMin = mB1_GPU[i];

                }

                B1GPUAvg = B1GPUAvg + mB1_GPU[i];

                if (mB1_GPU[i] > 95)
                {
                    B1GPUHigh++;

                }

            }

            lb_b1GPUmax.Content = "Max: " + Convert.ToString(B1GPUMax) + " %";
            // The maximum is red outside 80 to 95 and white inside that range (inclusive). For
            // example, 97 gives red, 88 gives white and 70 gives red.
            if (B1GPUMax > 95)
            {
                lb_b1GPUmax.Foreground = Brushes.Red;

            }
            else if (B1GPUMax < 80)
            {
                lb_b1GPUmax.Foreground = Brushes.Red;

            }
            else
            {
                lb_b1GPUmax.Foreground = Brushes.White;

            }
            // The sum is divided by the sample count here. With zero samples the double division
            // gives NaN, and the min label keeps its seed of 999.
            lb_b1GPUavg.Content = "Avg: " + (B1GPUAvg / benchmarkCounter1).ToString("0") + " %";
            lb_b1GPUmin.Content = "Min: " + Convert.ToString(B1GPUMin) + " %";
            // The share of samples above 95 percent is shown with two decimals. For example, 300
            // of 1200 samples gives 0.25 × 100 = 25.00 %.
            lb_b1GPU95.Content = ">95%: " + ((Convert.ToDouble(B1GPUHigh) / Convert.ToDouble(benchmarkCounter1)) * 100d).ToString("0.00") + " %";

            chart_GPUUsage.AxisY[0].MinValue = 110;
            chart_GPUUsage.AxisY[0].MinValue = 0;


            //---- GPU Power 
            var B1GPUPowerMax = 0.0;
            var B1GPUPowerAvg = 0.0;
            var B1GPUPowerMin = 999.0;

            // The power loop follows the same max/min/sum pattern as GPU usage, but without a
            // threshold count or colouring.
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionGPUPower[0].Values.Add(mB1_GPUPower[i]);

                if (mB1_GPUPower[i] > B1GPUPowerMax)
                {
                    B1GPUPowerMax = mB1_GPUPower[i];

                }

                if (mB1_GPUPower[i] < B1GPUPowerMin)
                {
                    B1GPUPowerMin = mB1_GPUPower[i];

                }

                B1GPUPowerAvg = B1GPUPowerAvg + mB1_GPUPower[i];

            }

            lb_b1PowerMax.Content = "Max: " + Convert.ToString(B1GPUPowerMax) + " W";
            lb_b1PowerAvg.Content = "Avg: " + (B1GPUPowerAvg / benchmarkCounter1).ToString("0") + " W";
            lb_b1PowerMin.Content = "Min: " + Convert.ToString(B1GPUPowerMin) + " W";

            chart_GPUPower.AxisY[0].MinValue = 0;


            //---- CPU Usage 
            var B1CPUUsageMax = 0.0;
            var B1CPUUsageAvg = 0.0;
            var B1CPUUsageMin = 999.9;

            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionCPUUsage[0].Values.Add(mB1_CPUUsage[i]);

                if (mB1_CPUUsage[i] > B1CPUUsageMax)
                {
                    B1CPUUsageMax = mB1_CPUUsage[i];

                }

                if (mB1_CPUUsage[i] < B1CPUUsageMin)
                {
                    B1CPUUsageMin = mB1_CPUUsage[i];

                }

                B1CPUUsageAvg = B1CPUUsageAvg + mB1_CPUUsage[i];

            }

            // CPU values are rounded to whole numbers for display, while GPU power max and min
            // above are printed unformatted.
            lb_b1CPUMax.Content = "Max: " + Convert.ToString(B1CPUUsageMax.ToString("0")) + " %";
            lb_b1CPUAvg.Content = "Avg: " + (B1CPUUsageAvg / benchmarkCounter1).ToString("0") + " %";
            lb_b1CPUMin.Content = "Min: " + Convert.ToString(B1CPUUsageMin.ToString("0")) + " %";

            chart_CPUUsage.AxisY[0].MinValue = 110;
            chart_CPUUsage.AxisY[0].MinValue = 0;


            //---- FPS
            var B1FPSMax = 0.0;
            var B1FPSAvg = 0.0;
            var B1FPSMin = 999.0;

            // FPS max/min/avg are shown without a unit suffix.
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionFPS[0].Values.Add(mB1_FPS[i]);

                if (mB1_FPS[i] > B1FPSMax)
                {
                    B1FPSMax = mB1_FPS[i];

                }

                if (mB1_FPS[i] < B1FPSMin)
                {
                    B1FPSMin = mB1_FPS[i];

                }

                B1FPSAvg = B1FPSAvg + mB1_FPS[i];

            }

            lb_b1FPSMax.Content = "Max: " + Convert.ToString(B1FPSMax.ToString("0"));
            lb_b1FPSAvg.Content = "Avg: " + (B1FPSAvg / benchmarkCounter1).ToString("0");
            lb_b1FPSMin.Content = "Min: " + Convert.ToString(B1FPSMin.ToString("0"));

            chart_FPS.AxisY[0].MinValue = 0;


            //---- Temp and Fan

            var B1TGPUMax = 0.0;
            var B1TGPUAvg = 0.0;
            var B1TGPUMin = 999.0;
            var B1TGPUHMax = 0.0;
            var B1TGPUHAvg = 0.0;
            var B1TGPUHMin = 999.0;

            // Edge temperature (series 0) and the H temperature (series 2) are filled in the same
            // loop, since both arrays are indexed by the same sample counter.
            for (int i = 0; i < benchmarkCounter1; i++)
            {
                SeriesCollectionTempFan[0].Values.Add(mB1_GPUTemp[i]);
                SeriesCollectionTempFan[2].Values.Add(mB1_GPUTempH[i]);

                if (mB1_GPUTemp[i] > B1TGPUMax)
                {
                    B1TGPUMax = mB1_GPUTemp[i];

                }

                if (mB1_GPUTemp[i] < B1TGPUMin)
                {
                    B1TGPUMin = mB1_GPUTemp[i];

                }

                B1TGPUAvg = B1TGPUAvg + mB1_GPUTemp[i];

                if (mB1_GPUTempH[i] > B1TGPUHMax)
                {
                    B1TGPUHMax = mB1_GPUTempH[i];

                }

                if (mB1_GPUTempH[i] < B1TGPUHMin)
                {
                    B1TGPUHMin = mB1_GPUTempH[i];

                }

                B1TGPUHAvg = B1TGPUHAvg + mB1_GPUTempH[i];

            }

            lb_b1TempMax.Content = "Max: " + Convert.ToString(B1TGPUMax.ToString("0"));
            lb_b1TempAvg.Content = "Avg: " + (B1TGPUAvg / benchmarkCounter1).ToString("0");
            lb_b1TempMin.Content = "Min: " + Convert.ToString(B1TGPUMin.ToString("0"));

            lb_b1TempHMax.Content = "Max: " + Convert.ToString(B1TGPUHMax.ToString("0"));
            lb_b1TempHAvg.Content = "Avg: " + (B1TGPUHAvg / benchmarkCounter1).ToString("0");
            lb_b1TempHMin.Content = "Min: " + Convert.ToString(B1TGPUHMin.ToString("0"));

            // The temperature axis is padded by 50 beyond the extremes of both curves. For
            // example, maxima of 78 and 92 give 142, and minima of 40 and 55 give −10.
            chart_TempFan.AxisY[0].MaxValue = Math.Max(B1TGPUMax, B1TGPUHMax) + 50;
            chart_TempFan.AxisY[0].MinValue = Math.Min(B1TGPUMin, B1TGPUHMin) - 50;

        }

        /// <summary>
        /// Mirrors Click_LoadBench1 for the second run, using the mB2_ arrays, benchmarkCounter2
        /// and series index 1 (and 3 for the second temperature curve).
        /// </summary>
        private void Click_LoadBench2(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            string path = @"C:\%userprofile%\SampleUser\AppData\Local\AMD\CN";
            openFileDialog.InitialDirectory = path;
            openFileDialog.Filter = "*.csv|*.csv";

            if (openFileDialog.ShowDialog() == true)
            {
                string filename = openFileDialog.FileName;
                string datei = Path.Combine(path, filename);
                lb_benchmarkFile2.Content = Convert.ToString(datei);

                // LoadBenchmark2 fills the mB2_ arrays and benchmarkCounter2 that every loop below
                // depends on.
                LoadBenchmark2(datei);

            }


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

            // Series 3 is the second run's H temperature curve, which pairs with series 2 used by
            // benchmark 1.
            if (SeriesCollectionTempFan[3].Values.Count > 0)
            {
                SeriesCollectionTempFan[3].Values.Clear();

            }

            double B2GPUMax = 0;
            double B2GPUAvg = 0;
            double B2GPUMin = 999;
            int B2GPUHigh = 0;

            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionGPUUsage[1].Values.Add(mB2_GPU[i]);

                if (mB2_GPU[i] > B2GPUMax)
                {
                    B2GPUMax = mB2_GPU[i];

                }

                if (mB2_GPU[i] < B2GPUMin)
                {
                    B2GPUMin = mB2_GPU[i];

                }

                B2GPUAvg = B2GPUAvg + mB2_GPU[i];

                if (mB2_GPU[i] > 95)
                {
                    B2GPUHigh++;

                }

            }

            lb_b2GPUmax.Content = "Max: " + Convert.ToString(B2GPUMax) + " %";
            if (B2GPUMax > 95)
            {
                lb_b2GPUmax.Foreground = Brushes.Red;

            }
            else if (B2GPUMax < 80)
            {
                lb_b2GPUmax.Foreground = Brushes.Red;

            }
            else
            {
                lb_b2GPUmax.Foreground = Brushes.White;

            }
            lb_b2GPUavg.Content = "Avg: " + (B2GPUAvg / benchmarkCounter2).ToString("0") + " %";
            lb_b2GPUmin.Content = "Min: " + Convert.ToString(B2GPUMin) + " %";
            // The same above-95 share as benchmark 1, computed over benchmarkCounter2 samples.
            lb_b2GPU95.Content = ">95%: " + ((Convert.ToDouble(B2GPUHigh) / Convert.ToDouble(benchmarkCounter2)) * 100d).ToString("0.00") + " %";


            //---- GPU Power 
            var B2GPUPowerMax = 0.0;
            var B2GPUPowerAvg = 0.0;
            var B2GPUPowerMin = 999.0;

            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionGPUPower[1].Values.Add(mB2_GPUPower[i]);

                if (mB2_GPUPower[i] > B2GPUPowerMax)
                {
                    B2GPUPowerMax = mB2_GPUPower[i];

                }

                if (mB2_GPUPower[i] < B2GPUPowerMin)
                {
                    B2GPUPowerMin = mB2_GPUPower[i];

                }

                B2GPUPowerAvg = B2GPUPowerAvg + mB2_GPUPower[i];

            }

            lb_b2PowerMax.Content = "Max: " + Convert.ToString(B2GPUPowerMax) + " W";
            lb_b2PowerAvg.Content = "Avg: " + (B2GPUPowerAvg / benchmarkCounter2).ToString("0") + " W";
            lb_b2PowerMin.Content = "Min: " + Convert.ToString(B2GPUPowerMin) + " W";


            //---- CPU Usage 
            var B2CPUUsageMax = 0.0;
            var B2CPUUsageAvg = 0.0;
            var B2CPUUsageMin = 999.0;

            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionCPUUsage[1].Values.Add(mB2_CPUUsage[i]);

                if (mB2_CPUUsage[i] > B2CPUUsageMax)
                {
                    B2CPUUsageMax = mB2_CPUUsage[i];

                }

                if (mB2_CPUUsage[i] < B2CPUUsageMin)
                {
                    B2CPUUsageMin = mB2_CPUUsage[i];

                }
                B2CPUUsageAvg = B2CPUUsageAvg + mB2_CPUUsage[i];

            }

            lb_b2CPUMax.Content = "Max: " + Convert.ToString(B2CPUUsageMax.ToString("0")) + " %";
            lb_b2CPUAvg.Content = "Avg: " + (B2CPUUsageAvg / benchmarkCounter2).ToString("0") + " %";
            lb_b2CPUMin.Content = "Min: " + Convert.ToString(B2CPUUsageMin.ToString("0")) + " %";


            //---- FPS
            var B2FPSMax = 0.0;
            var B2FPSAvg = 0.0;
            var B2FPSMin = 999.0;

            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionFPS[1].Values.Add(mB2_FPS[i]);

                if (mB2_FPS[i] > B2FPSMax)
                {
                    B2FPSMax = mB2_FPS[i];

                }

                if (mB2_FPS[i] < B2FPSMin)
                {
                    B2FPSMin = mB2_FPS[i];

                }

                B2FPSAvg = B2FPSAvg + mB2_FPS[i];

            }

            lb_b2FPSMax.Content = "Max: " + Convert.ToString(B2FPSMax.ToString("0"));
            lb_b2FPSAvg.Content = "Avg: " + (B2FPSAvg / benchmarkCounter2).ToString("0");
            lb_b2FPSMin.Content = "Min: " + Convert.ToString(B2FPSMin.ToString("0"));


            //---- Temp and Fan

            T2max = 0.0;
            // Unlike benchmark 1, these temperature statistics live in class fields rather than
            // locals. They are reset here so that values from an earlier load do not carry into
            // this one.
            T2avgSum = 0.0;
            T2min = 999.00;
            T2maxH = 0.0;
            T2avgSumH = 0.0;
            T2minH = 999.00;

            for (int i = 0; i < benchmarkCounter2; i++)
            {
                SeriesCollectionTempFan[1].Values.Add(mB2_GPUTemp[i]);
                SeriesCollectionTempFan[3].Values.Add(mB2_GPUTempH[i]);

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

            lb_b2TempMax.Content = "Max: " + Convert.ToString(T2max.ToString("0"));
            lb_b2TempAvg.Content = "Avg: " + (T2avgSum / benchmarkCounter2).ToString("0");
            lb_b2TempMin.Content = "Min: " + Convert.ToString(T2min.ToString("0"));

            lb_b2TempHMax.Content = "Max: " + Convert.ToString(T2maxH.ToString("0"));
            lb_b2TempHAvg.Content = "Avg: " + (T2avgSumH / benchmarkCounter2).ToString("0");
            lb_b2TempHMin.Content = "Min: " + Convert.ToString(T2minH.ToString("0"));

            // This overwrites the axis range set by benchmark 1 using only the second run's
            // temperatures, so the range reflects whichever button was pressed last.
            chart_TempFan.AxisY[0].MaxValue = Math.Max(T2max, T2maxH) + 50;
            chart_TempFan.AxisY[0].MinValue = Math.Min(T2min, T2minH) - 50;

        }
        /// <summary>
        /// Lists every career row, newest Date first, but only when pDatabase is true.
        /// </summary>
        private void MenuItem_ShowAll(object sender, RoutedEventArgs e)
        {
            string command = "SELECT * FROM Career ORDER BY Date DESC;";

            if (pDatabase == true)
            {
                CareerDatabaseLoad(command);
            }

        }

        /// <summary>
        /// Each selected row's SeasonId becomes a filter. The loop keeps only the last command
        /// built, so with several rows selected the last one decides the listing, and with none
        /// CareerDatabaseLoad receives an empty command.
        /// </summary>
        private void MenuItem_ShowSeason(object sender, RoutedEventArgs e)
        {
            string? season = "";
            string command = "";

            foreach (CareerHistory o in selectedCareerItems)
            {
                season = o.SeasonId.ToString();


                // Datenbank_Laden runs before each use of sqlite_conn, and a fresh command object
                // is created for every selected item.
                Datenbank_Laden();
                sqlite_cmd = sqlite_conn.CreateCommand();
                // Single quotes are doubled to stay inside the SQL string literal; for example,
                // a'b becomes a''b.
                command = "SELECT * FROM Career WHERE SeasonId = '" + season.Replace("'", "''") + "' ORDER BY Date DESC;";
                Console.WriteLine(command);
                sqlite_cmd.CommandText = command;
                // ExecuteNonQuery runs the SELECT but discards its rows; the listing itself comes
                // from CareerDatabaseLoad after the loop.
                sqlite_cmd.ExecuteNonQuery();

            }

            CareerDatabaseLoad(command);
        }

        /// <summary>
        /// Works like MenuItem_ShowSeason but filters on the Track column, again keeping only the
        /// last selected row's command.
        /// </summary>
        private void MenuItem_ShowTrack(object sender, RoutedEventArgs e)
        {
            string? track = "";
            string command = "";

            foreach (CareerHistory o in selectedCareerItems)
            {
                track = o.Track.ToString();


                Datenbank_Laden();
                sqlite_cmd = sqlite_conn.CreateCommand();
                command = "SELECT * FROM Career WHERE Track = '" + track.Replace("'", "''") + "' ORDER BY Date DESC;";
                Console.WriteLine(command);
                sqlite_cmd.CommandText = command;
                sqlite_cmd.ExecuteNonQuery();

            }

            CareerDatabaseLoad(command);
        }

        /// <summary>
        /// Works like MenuItem_ShowSeason but filters on WeekEndId.
        /// </summary>
        private void MenuItem_ShowWeekend(object sender, RoutedEventArgs e)
        {
            string? weekend = "";
            string command = "";

            foreach (CareerHistory o in selectedCareerItems)
            {
                weekend = o.WeekEndId.ToString();


                Datenbank_Laden();
                sqlite_cmd = sqlite_conn.CreateCommand();
                command = "SELECT * FROM Career WHERE WeekEndId = '" + weekend.Replace("'", "''") + "' ORDER BY Date DESC;";
                Console.WriteLine(command);
                sqlite_cmd.CommandText = command;
                sqlite_cmd.ExecuteNonQuery();

            }

            CareerDatabaseLoad(command);
        }

        /// <summary>
        /// Deletes the Career rows whose Date equals each selected item's Id. The query reloads
        /// with lastSQLCommand afterwards whether or not the user confirmed.
        /// </summary>
        private void MenuItem_DeleteEntry(object sender, RoutedEventArgs e)
        {
            string weekend = "";

            if (MessageBox.Show("Do you really want to delete these items?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                foreach (CareerHistory o in selectedCareerItems)
                {
                    weekend = o.Id.ToString();

                    // This console line only logs the statement; the delete actually sent uses the
                    // @date parameter below.
                    Console.WriteLine("DELETE FROM Career WHERE Date = '" + weekend + "';");

                    Datenbank_Laden();
                    // A new command is created per item, so the @date parameter is added once to
                    // each command rather than piling up on one.
                    sqlite_cmd = sqlite_conn.CreateCommand();
                    sqlite_cmd.CommandText = "DELETE FROM Career WHERE Date = @date;";
                    sqlite_cmd.Parameters.AddWithValue("@date", weekend);
                    sqlite_cmd.ExecuteNonQuery();

                }



            }

            CareerDatabaseLoad(lastSQLCommand);
        }

        /// <summary>
        /// Reads CareerSeasonIDTable.csv from the telemetry directory into the static
        /// MainWindow.CareerSessionIdTable, one key;value pair per line.
        /// </summary>
        public static void getSeasonIdTable()
        {

            string filePath = Path.Combine(MainWindow.telemetryDirectory, "CareerSeasonIDTable.csv");

            try

            {
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing. Encoding.Default decodes it with the platform's default encoding.
                using (System.IO.StreamReader file = new System.IO.StreamReader(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                {


                    while (true)
                    {
                        // Read the current line
                        string? line = file.ReadLine();
                        if (line == null)
                            break;


                        // Each line is split on semicolons, with column 0 as the key and column 1
                        // as the label. A line without a semicolon makes items[1] throw, which
                        // ends reading and shows the message box below.
                        var items = line.Split(';');

                        Console.WriteLine("{0}:{1}", items[0], items[1]);

                        // Keys already in the table are skipped, so the first value read for a key
                        // wins and repeated calls add nothing new.
                        if (!MainWindow.CareerSessionIdTable.ContainsKey(items[0]))
                        {
                            MainWindow.CareerSessionIdTable.Add(items[0].ToString(), items[1].ToString());
                        }


                    }

                    file.Close();




                }



            }
            catch
            {
                // Any failure, from a missing file to a malformed line, ends up here. Pairs added
                // before the failure stay in the table.
                MessageBox.Show("Can't read file \n" + filePath);

            }





        }

        /// <summary>
        /// Fills the season combo box each time it is loaded. The ContainsKey guards keep repeated
        /// Loaded events from adding duplicates.
        /// </summary>
        private void cmb_CareerSeasonID_Loaded(object sender, RoutedEventArgs e)
        {


            if (!CareerSessionIdTable.ContainsKey("*"))
            {
                // The "*" key supplies the "All" entry, which the selection handler maps back to
                // an unfiltered query.
                CareerSessionIdTable.Add("*", "All");
            }



            getSeasonIdTable();
            // The list of display values becomes the ItemsSource; keys are recovered later by
            // reverse lookup.
            var list = CareerSessionIdTable.Values.ToList();

            (sender as ComboBox).ItemsSource = list;


        }

        private void cmb_CareerSessionId_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            string selectedValue = comboBox.SelectedItem as string;
            // Looks up the key by its display value. If two keys share a label, the first match
            // wins; if none matches, FirstOrDefault yields a default pair whose Key is null.
            string? key = CareerSessionIdTable.FirstOrDefault(x => x.Value == selectedValue).Key;

            if(key == "*")
            {
                tempCareerSessionSelection = "SELECT * FROM Career ORDER BY Date DESC;";
            }
            else
            {
                // A null key turns into an empty string through the null-conditional call, giving
                // SeasonId = ''. The query is kept in tempCareerSessionSelection even when no
                // database is loaded.
                tempCareerSessionSelection = "SELECT * FROM Career WHERE SeasonId = '" + key?.Replace("'", "''") + "' ORDER BY Date DESC;";
            }

            // The query is only run against the database when pDatabase is true; otherwise the
            // stored selection waits for a later load.
            if (pDatabase == true)
            {
                CareerDatabaseLoad(tempCareerSessionSelection);
            }

        }
    }
}
