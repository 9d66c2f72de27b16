/*
 * Builds the career tab's statistics and history from a local SQLite query, and loads telemetry
 * and benchmark data for the charts. PrepareOptimizer turns samples taken at uneven lap distances
 * into an array with one value per whole metre. CareerDatabaseLoad reads every row that
 * MainWindow's shared command returns and fills the history list and the six tyre-wear series. It
 * then fills the summary labels from totals it builds as it goes. LoadBenchmark1 and
 * LoadBenchmark2 parse comma-separated benchmark logs into the mB1_ and mB2_ arrays. The remaining
 * handlers keep the scenario combo boxes, setup comment, refresh button and list selection in step
 * with shared fields and redraw the diagrams.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TeamTelemetry_F1_2023;
using MahApps.Metro.IconPacks;
using Microsoft.Win32;
using MySqlConnector;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Resamples mR onto a grid indexed by whole metres of lap distance, filling gaps by linear
        /// interpolation. It also sets the static field distance to the last sample's distance in
        /// whole metres. Slots that no sample reaches stay 0, for example those before the first
        /// sample. Every lap distance, cut to whole metres, must be below mR.Length + 1, or the
        /// write throws. If laengeMessung is 0 or less, the result is all zeros and distance stays
        /// 0.
        /// </summary>
        public static double[] PrepareOptimizer(double[] mR , double[] mR_lapDistance, int laengeMessung)
        {
            // Reset first, so a call with no samples leaves 0 and not the distance of an earlier
            // lap.
            distance = 0;
            double[] mR2 = new double[mR.Length + 1];

            if (laengeMessung > 0)
            {
                for (int i = 1; i < laengeMessung; i++)
                {
                    // Gap in whole metres. Casting each distance before subtracting means 10.4 and
                    // 13.9 give 13 - 10 = 3.
                    int abstand = (int)mR_lapDistance[i] - (int)mR_lapDistance[i - 1];
                    int distVonIndex = 0;
                    int distBisIndex = 0;

                    // For a gap of two metres or more, both end samples are written and the metres
                    // between them are interpolated. Example: values 100 and 135 at 10.4 m and
                    // 13.9 m. The step is 35 / 3.5 = 10, so slot 11 gets 110, slot 12 gets 120 and
                    // slot 13 gets 135.
                    if (abstand > 1)
                    {
                        distVonIndex = (int)mR_lapDistance[i-1];
                        distBisIndex = (int)mR_lapDistance[i];
                        mR2[distVonIndex] = mR[i - 1];
                        mR2[distBisIndex] = mR[i];
                        // The step divides by the unrounded distance gap, but the loop fills
                        // whole-metre slots counted up from the start slot.
                        double step = (mR[i] - mR[i - 1]) / (mR_lapDistance[i] - mR_lapDistance[i - 1]);
                        int counter = 1;
                        for (int d = distVonIndex+1; d < distBisIndex; d++)
                        {
                            mR2[d] = mR2[distVonIndex] + counter * step;
                            counter++;
                        }
                    }
                    else if (abstand != 0) 
                        mR2[(int)mR_lapDistance[i]] = mR[i];
                }
                // The last sample's distance, cut to whole metres, is the measured length in
                // metres.
                distance = (int)mR_lapDistance[laengeMessung-1];
                
                Console.WriteLine("Samples: {0} / Distance: {1} m", laengeMessung, distance);
            }
            return mR2;
        }

        /// <summary>
        /// Runs commandText against the local database and rebuilds the career view from the rows
        /// it returns. Columns are read by position, so the query must return them in the expected
        /// order, with at least 54 columns for the session status read. The totals start at zero on
        /// every call. The labels at the end are written even when the query fails, so they then
        /// show the totals gathered up to the error.
        /// </summary>
        public void CareerDatabaseLoad(string commandText)
        {
            // Kept so the view can be reloaded with the same query later.
            lastSQLCommand = commandText;
            int gesamtPole = 0;
            double gesamtPositionenqualSchnitt = 0;
            int gesamtPositionenqual = 0;
            int gesamtPositionenqualMale = 0;
            int gesamtQ3Male = 0;
            int gesamtSiege = 0;
            int gesamtPodium = 0;
            double gesamtRennPositionsschnitt = 0;
            int gesamtRennPositionsGes = 0;
            // Starts above any position, so the first race row lowers it. If no race rows come
            // back, the label shows 22.
            int gesamtRennBestResult = 22;
            int gesamtRennSchnellsteRunden = 0;
            int gesamtLaps = 0;
            int gesamtDnF = 0;
            int gesamtOvertakes = 0;
            int gesamtPenSum = 0;
            int gesamtStartsGes = 0;
            int gesamtRetirements = 0;
            int gesamtDisqualifications = 0;
            int gesamtBonusPoints = 0;
            double gesamtLeadershipReaction = 0;
            double gesamtLeadershipReactionSchnitt = 0;
            int gesamtLeadershipReactionAnzahl = 0;
            int gesamtWarnings = 0;
            int gesamtPoints = 0;
            try
            {
                // Nothing is read unless the shared database flag is set. In that case only the
                // labels below are written, all with zero totals.
                if (MainWindow.pDatabase == true)
                {
                    try
                    {
                        // Tries to reopen a closed connection. A failure is only logged, and the
                        // command below then fails and reaches the outer catch.
                        if (MainWindow.sqlite_conn.State != ConnectionState.Open)
                        {
                            MainWindow.Datenbank_Laden();
                            MainWindow.SimpleDebugText(DateTime.Now + ": Local Database reopened!");
                        }
                    }
                    catch (Exception ex)
                    {
                        MainWindow.SimpleDebugText(DateTime.Now + ": Can't open local database (Reason: " + ex.Message + ").");
                    }
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = commandText;
                    Console.WriteLine(MainWindow.sqlite_cmd.CommandText);//Kontrollausgabe
                    MainWindow.sqlite_cmd.ExecuteNonQuery();

                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                    Console.WriteLine("Database Career contains {0} fields.", MainWindow.sqlite_datareader.FieldCount);
                    MainWindow.DebugText(DateTime.Now + ": Database Career contains " + MainWindow.sqlite_datareader.FieldCount + " fields.");

                    // Binds a fresh collection to the list and then empties it, so the list starts
                    // blank and fills as rows are added below.
                    careerHistoryData = new ObservableCollection<CareerHistory>
                    {
                    new CareerHistory
                    {
                        Track="Melbourne" 
                    }
                    };
                    LstCareerHistory.ItemsSource = careerHistoryData;
                    careerHistoryData.Clear();

                    // Empties all six tyre-wear series so that repeated loads do not pile up
                    // points.
                    if (SeriesCollectionCareerHistory[0].Values.Count > 0)
                        SeriesCollectionCareerHistory[0].Values.Clear();
                    if (SeriesCollectionCareerHistory[1].Values.Count > 0)
                        SeriesCollectionCareerHistory[1].Values.Clear();
                    if (SeriesCollectionCareerHistory[2].Values.Count > 0)
                        SeriesCollectionCareerHistory[2].Values.Clear();
                    if (SeriesCollectionCareerHistory[3].Values.Count > 0)
                        SeriesCollectionCareerHistory[3].Values.Clear();
                    if (SeriesCollectionCareerHistory[4].Values.Count > 0)
                        SeriesCollectionCareerHistory[4].Values.Clear();
                    if (SeriesCollectionCareerHistory[5].Values.Count > 0)
                        SeriesCollectionCareerHistory[5].Values.Clear();

                    // One pass over the result set. Each row adds one history entry and updates
                    // the running totals.
                    while (MainWindow.sqlite_datareader.Read())
                    {
                        long gesamtDate = long.Parse(MainWindow.sqlite_datareader["Date"].ToString());
                        string tempDate = MainWindow.convertDatum(MainWindow.sqlite_datareader.GetString(1));
                        long tempSeasonId = MainWindow.sqlite_datareader.GetInt64(2);
                        long tempSessionId = MainWindow.sqlite_datareader.GetInt64(4);
                        long tempWeekEndId = MainWindow.sqlite_datareader.GetInt64(3);
                        int tempSessionType = MainWindow.sqlite_datareader.GetInt16(5);
                        int tempGameMode = MainWindow.sqlite_datareader.GetInt16(38);
                        string tempTrack = MainWindow.sqlite_datareader.GetString(6);
                        double tempDriverBestLapTime = MainWindow.sqlite_datareader.GetDouble(10);
                        string tempTeam = MainWindow.sqlite_datareader.GetString(26);
                        int driverPosition = MainWindow.sqlite_datareader.GetInt16(27);

                        // A position of 1 in session type 7, 8 or 9 counts towards the pole total.
                        if (driverPosition == 1)
                        {
                            if (tempSessionType == 7 || tempSessionType == 8 || tempSessionType == 9)
                                gesamtPole += 1;
                        }

                        // Session types 7, 8 and 9 feed the average qualifying position. The
                        // average is recomputed after every row, so it is already current when the
                        // loop ends.
                        if (tempSessionType == 7 || tempSessionType == 8 || tempSessionType == 9)
                        {
                            gesamtPositionenqual += driverPosition;

                            gesamtPositionenqualMale += 1;
                            gesamtPositionenqualSchnitt = (double)gesamtPositionenqual / gesamtPositionenqualMale;
                        }

                        if (tempSessionType == 7)
                            gesamtQ3Male += 1;

                        // Rows with a session type below 10 show "x" in the grid-position column.
                        // Rows of type 10 or above show column 28.
                        string DNScheck = "x";

                        if (tempSessionType >= 10)
                        {
                            DNScheck = MainWindow.sqlite_datareader.GetInt16(28).ToString();
                        }

                        string driverStatus = MainWindow.sqlite_datareader.GetString(36);

                        double driverWearSoft = Math.Round(MainWindow.sqlite_datareader.GetDouble(15),4);
                        double driverWearMedium = Math.Round(MainWindow.sqlite_datareader.GetDouble(16),4);
                        double driverWearHard = Math.Round(MainWindow.sqlite_datareader.GetDouble(17),4);
                        double driverWearWetIntermediate = Math.Round(MainWindow.sqlite_datareader.GetDouble(18),4);
                        double driverWearWetWet = Math.Round(MainWindow.sqlite_datareader.GetDouble(19),4);
                        double driverWearF2 = Math.Round(MainWindow.sqlite_datareader.GetDouble(20), 4);

                        double driverBestAirTemp = MainWindow.sqlite_datareader.GetDouble(21);
                        double driverBestTrackTemp = MainWindow.sqlite_datareader.GetDouble(22);
                        double driverBestHumidity = MainWindow.sqlite_datareader.GetDouble(23);
                        double driverFuel = MainWindow.sqlite_datareader.GetDouble(25);

                        double driverBestLapTime = MainWindow.sqlite_datareader.GetDouble(29);

                        // A row of type 10 or above adds a fastest lap when its two lap-time
                        // columns, 29 and 10, hold exactly the same value.
                        if (tempSessionType >= 10 && driverBestLapTime == tempDriverBestLapTime)
                            gesamtRennSchnellsteRunden += 1;

                        int numLaps = MainWindow.sqlite_datareader.GetInt16(31);
                        gesamtLaps += numLaps;
                        int numPenalties = MainWindow.sqlite_datareader.GetInt16(32);
                        int penaltyTime = MainWindow.sqlite_datareader.GetInt16(33);
                        int numPitStops = MainWindow.sqlite_datareader.GetInt16(34);
                        int driverPoints = MainWindow.sqlite_datareader.GetInt16(35);
                        int driverOvertakes = MainWindow.sqlite_datareader.GetInt16(39);
                        int driverBonusPoints = MainWindow.sqlite_datareader.GetInt16(40);
                        gesamtBonusPoints += driverBonusPoints;
                        int driverWarnings = MainWindow.sqlite_datareader.GetInt16(41);
                        gesamtWarnings += driverWarnings;
                        gesamtOvertakes += driverOvertakes;

                        double driverLeadershipReaction = MainWindow.sqlite_datareader.GetDouble(47);
                        // Only positive reaction times count towards the average. Zero or negative
                        // values are treated as not recorded, so they do not pull the average
                        // down.
                        if (driverLeadershipReaction > 0)
                        {
                            gesamtLeadershipReaction += driverLeadershipReaction;
                            gesamtLeadershipReactionAnzahl += 1;
                            gesamtLeadershipReactionSchnitt = gesamtLeadershipReaction / gesamtLeadershipReactionAnzahl;
                        }

                        int datSessionStatus = -1;

                        // If column 53 cannot be read as a number, the status stays -1 and the row
                        // shows "n.a.". A value of 1 shows "Online", and any other value shows
                        // "Offline".
                        try
                        {
                            datSessionStatus = MainWindow.sqlite_datareader.GetInt16(53);
                        }
                        catch(Exception ex)
                        {
                            Console.WriteLine("str53int: " + ex.Message);
                        }
                     
                        string networkGame = "";
                        if (datSessionStatus == 1) networkGame = "Online";
                        else if (datSessionStatus == -1) networkGame = "n.a.";
                        else networkGame = "Offline";

                        // Session types 10 and above make up the race totals. A position of 3 or
                        // lower counts as a podium, and a win also counts as a podium.
                        if (tempSessionType >= 10)
                        {
                            if (driverPosition == 1) { gesamtSiege += 1; }
                            if (driverPosition <= 3) { gesamtPodium += 1; }

                            if (driverPosition < gesamtRennBestResult)
                                gesamtRennBestResult = driverPosition;

                            gesamtStartsGes += 1;
                            gesamtRennPositionsGes += driverPosition;
                            gesamtRennPositionsschnitt = (double)gesamtRennPositionsGes / gesamtStartsGes;

                            // The finish status string is matched against entries 7, 5 and 4 of
                            // MainWindow.mResultStatus, so those entries must match the text
                            // stored in column 36.
                            if (driverStatus == MainWindow.mResultStatus[7]) { gesamtRetirements += 1; }
                            if (driverStatus == MainWindow.mResultStatus[5]) { gesamtDisqualifications += 1; }
                            if (driverStatus == MainWindow.mResultStatus[4]) { gesamtDnF += 1; }

                            gesamtPenSum += penaltyTime;
                        }

                        // Points are summed for every row, whatever its session type.
                        gesamtPoints += driverPoints;

                        // Only wear values above zero are plotted. Each series therefore holds
                        // just the rows where that compound has a value, in query order. The order
                        // of the series is soft, wet, medium, hard, F2 and intermediate.
                        if (driverWearSoft > 0)
                            SeriesCollectionCareerHistory[0].Values.Add(Convert.ToDouble(driverWearSoft));
                        if (driverWearWetWet > 0)
                            SeriesCollectionCareerHistory[1].Values.Add(Convert.ToDouble(driverWearWetWet));
                        if (driverWearMedium > 0)
                            SeriesCollectionCareerHistory[2].Values.Add(Convert.ToDouble(driverWearMedium));
                        if (driverWearHard > 0)
                            SeriesCollectionCareerHistory[3].Values.Add(Convert.ToDouble(driverWearHard));
                        if (driverWearF2 > 0)
                            SeriesCollectionCareerHistory[4].Values.Add(Convert.ToDouble(driverWearF2));
                        if (driverWearWetIntermediate > 0)
                            SeriesCollectionCareerHistory[5].Values.Add(Convert.ToDouble(driverWearWetIntermediate));

                        // mSession2 and mSessionEra are indexed directly by the session type and
                        // game mode columns. Values outside those arrays throw and reach the outer
                        // catch.
                        careerHistoryData.Add(new CareerHistory()
                        {
                            Id = gesamtDate,
                            Date = tempDate,
                            SeasonId = tempSeasonId,
                            SessionId = tempSessionId,
                            WeekEndId = tempWeekEndId,
                            SessionType = MainWindow.mSession2[tempSessionType],
                            SessionEra = MainWindow.mSessionEra[tempGameMode],
                            Track = tempTrack,
                            Pos = driverPosition,
                            DriverGridPos = DNScheck,
                            Car = tempTeam,
                            DriverBestLapTime = MainWindow.timeFormat(tempDriverBestLapTime),
                            DriverNumPenalty = numPenalties,
                            DriverPenaltyTime = penaltyTime,
                            DriverNumPitStops = numPitStops,
                            DriverPoints = driverPoints,
                            DriverStatus = driverStatus,
                            TyreWearSoft = Math.Round(driverBestAirTemp,2),
                            TyreWearMedium = Math.Round(driverBestTrackTemp,2),
                            TyreWearHard = Math.Round(driverBestHumidity,2),
                            NetworkGame = networkGame,
                            DriverOvertakes = driverOvertakes,
                            DriverLaps = numLaps,
                            DriverFuel = Math.Round(driverFuel, 2)
                        });
                    }
                    // The reader is closed here only on success. The overtakes label is set only
                    // on this path as well.
                    MainWindow.sqlite_datareader.Close();
                    lb_Overtakes.Content = MainWindow.langOptionsTabWindowCareer[44, MainWindow.pLanguage] + " " + gesamtOvertakes.ToString("0");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Database has an error. " + ex.Message);
            }

            // The averages use the format "0", so they are rounded to whole positions. For
            // example, 3.4 is shown as "3".
            lb_Pole.Content = MainWindow.langOptionsTabWindowCareer[9, MainWindow.pLanguage] + " " + gesamtPole.ToString();
            lb_AvgQualPos.Content = MainWindow.langOptionsTabWindowCareer[10, MainWindow.pLanguage] + " " + gesamtPositionenqualSchnitt.ToString("0");
            lb_AvgQualPos.ToolTip = MainWindow.langOptionsTabWindowCareer[11, MainWindow.pLanguage] + " " + gesamtPositionenqualMale.ToString() + " " + MainWindow.langOptionsTabWindowCareer[46, MainWindow.pLanguage];
            lb_Q3Achieved.Content = MainWindow.langOptionsTabWindowCareer[11, MainWindow.pLanguage] + " " + gesamtQ3Male.ToString();
            lb_Wins.Content = MainWindow.langOptionsTabWindowCareer[13, MainWindow.pLanguage] + " " + gesamtSiege.ToString("0");
            lb_StartReaction.Content = MainWindow.langOptionsTabWindowCareer[12, MainWindow.pLanguage] + " " + gesamtLeadershipReactionSchnitt.ToString("0.00") + " s";
            lb_Podiums.Content = MainWindow.langOptionsTabWindowCareer[14, MainWindow.pLanguage] + " " + gesamtPodium.ToString("0");
            lb_AvgRacePos.Content = MainWindow.langOptionsTabWindowCareer[15, MainWindow.pLanguage] + " " + gesamtRennPositionsschnitt.ToString("0");
            lb_BestResult.Content = MainWindow.langOptionsTabWindowCareer[16, MainWindow.pLanguage] + " " + gesamtRennBestResult.ToString();
            lb_FastestLaps.Content = MainWindow.langOptionsTabWindowCareer[17, MainWindow.pLanguage] + " " + gesamtRennSchnellsteRunden.ToString();
            lb_Starts.Content = MainWindow.langOptionsTabWindowCareer[19, MainWindow.pLanguage] + " " + gesamtStartsGes.ToString("0");
            lb_Points.Content = MainWindow.langOptionsTabWindowCareer[26, MainWindow.pLanguage] + " " + gesamtPoints.ToString("0");
            lb_DnF.Content = MainWindow.langOptionsTabWindowCareer[20, MainWindow.pLanguage] + " " + gesamtDnF.ToString("0");
            lb_Retirements.Content = MainWindow.langOptionsTabWindowCareer[21, MainWindow.pLanguage] + " " + gesamtRetirements.ToString("0");
            lb_Disqualifications.Content = MainWindow.langOptionsTabWindowCareer[22, MainWindow.pLanguage] + " " + gesamtDisqualifications.ToString("0");
            lb_PenSum.Content = MainWindow.langOptionsTabWindowCareer[23, MainWindow.pLanguage] + " " + gesamtPenSum.ToString("0");
            lb_LeadershipDistance.Content = MainWindow.langOptionsTabWindowCareer[24, MainWindow.pLanguage] + " " + gesamtBonusPoints.ToString("0") + " km";
            lb_LeadershipLaps.Content = MainWindow.langOptionsTabWindowCareer[25, MainWindow.pLanguage] + " " + gesamtWarnings.ToString("0") + " " + MainWindow.langOptionsTabWindowCareer[49, MainWindow.pLanguage];
            lb_LapsDriven.Content = MainWindow.langOptionsTabWindowCareer[27, MainWindow.pLanguage] + " " + gesamtLaps.ToString("0");            
        }

        /// <summary>
        /// Decompresses a gzip file next to itself by dropping its last extension, so "run.csv.gz"
        /// becomes "run.csv". If that target already exists, nothing is written, so an earlier
        /// result is never overwritten.
        /// </summary>
        public static void Decompress(FileInfo fileToDecompress)
        {
            using(FileStream originalFileStream = fileToDecompress.OpenRead())
            {
                string currentFileName = fileToDecompress.FullName;
                string newFileName = currentFileName.Remove(currentFileName.Length - fileToDecompress.Extension.Length);

                if (!File.Exists(newFileName))
                {
                    using (FileStream decompressedFileStream = File.Create(newFileName))
                    {
                        using (System.IO.Compression.GZipStream decompressionStream = new System.IO.Compression.GZipStream(originalFileStream, System.IO.Compression.CompressionMode.Decompress))
                        {
                            decompressionStream.CopyTo(decompressedFileStream);
                            Console.WriteLine("Decompressed: {0}", fileToDecompress.Name);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Loaded handler. It fills the combo box with the first scenario list and restores the
        /// stored selection.
        /// </summary>
        private void Cmd_TelemetryScenario1(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios1;
            cmd_TelemetryScenario1.SelectedItem = telemetryScenariosSelection1;
        }
        /// <summary>
        /// Stores the chosen index and redraws the first diagram over the range between the two
        /// cursor X positions.
        /// </summary>
        private void Cmd_TelemetryScenario1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            telemetryScenariosSelection1 = cmd_TelemetryScenario1.SelectedIndex;
            updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
        }

        /// <summary>
        /// Shows the shared setup comment when the box loads.
        /// </summary>
        private void tb_setupComment_Loaded(object sender, RoutedEventArgs e)
        {
            tb_setupComment.Text = MainWindow.setupComment;
        }
        /// <summary>
        /// Each edit is written back to MainWindow and copied into the vehicle status window, so
        /// both places show the same text.
        /// </summary>
        private void tb_setupComment_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            MainWindow.setupComment = tb_setupComment.Text;
            MainWindow.windowVehicleStatus.TbSetupComment.Text = MainWindow.setupComment;
        }

        private void Cmd_TelemetryScenario2(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios2;
            cmd_TelemetryScenario2.SelectedItem = telemetryScenariosSelection2;
        }
        /// <summary>
        /// The second diagram is redrawn without a cursor range, unlike the first and third.
        /// </summary>
        private void Cmd_TelemetryScenario2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            telemetryScenariosSelection2 = cmd_TelemetryScenario2.SelectedIndex;
            updateDiagram2();
        }

        private void Cmd_TelemetryScenario3(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios3;
            cmd_TelemetryScenario3.SelectedItem = telemetryScenariosSelection3;
        }
        private void Cmd_TelemetryScenario3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            telemetryScenariosSelection3 = cmd_TelemetryScenario3.SelectedIndex;
            updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
        }

        /// <summary>
        /// Reloads the career view with the stored session selection query.
        /// </summary>
        private void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            CareerDatabaseLoad(tempCareerSessionSelection);
        }

        /// <summary>
        /// Keeps a list copy of the selected history rows in selectedCareerItems.
        /// </summary>
        private void lst_careerHistory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedCareerItems = LstCareerHistory.SelectedItems.Cast<CareerHistory>().ToList();
        }

        /// <summary>
        /// Reads a comma-separated benchmark log into the mB1_ arrays. The header row sets which
        /// columns to use, and each following row fills the next index. benchmarkCounter1 ends as
        /// the number of data rows read, at most 100000. Any error, including an empty file, shows
        /// a message box and keeps the rows read so far.
        /// </summary>
        private void LoadBenchmark1(string filename)
        {
            Console.WriteLine("Measurement path: {0}", filename);
            int gpuNr = -1;
            int gpuPowerNr = -1;
            int cpuUsageNr = -1;
            int fpsNr = -1;
            int gpuTempNr = -1;
            int gpuTempHNr = -1;

            try
            {
                using (StreamReader sr = new StreamReader(filename))
                {
                    string line;
                    line = sr.ReadLine();
                    string[] tempString = line.Split(',');
                    // Finds each metric's column by its English or German header name. If a name
                    // appears twice, the later column wins. A column that is not found stays -1,
                    // and its array is left untouched.
                    for (int i = 0; i < tempString.Count(); i++)
                    {
                        if (tempString[i] == "GPU UTIL" || tempString[i] == "GPU-AUSLASTUNG") gpuNr = i;
                        if (tempString[i] == "GPU PWR" || tempString[i] == "GPU-LEISTUNG") gpuPowerNr = i;
                        if (tempString[i] == "CPU UTIL" || tempString[i] == "CPU-AUSLASTUNG") cpuUsageNr = i;
                        if (tempString[i] == "FPS") fpsNr = i;
                        if (tempString[i] == "GPU TEMP" || tempString[i] == "GPU-TEMP.") gpuTempNr = i;
                        if (tempString[i] == "GPU HOTSPOT TEMP" || tempString[i] == "GPU-HOTSPOT-TEMP") gpuTempHNr = i;
                    }
                    benchmarkCounter1 = 0;
                    do
                    {
                        line = sr.ReadLine();
                        Console.WriteLine(line);
                        if (line == null) break;
                        tempString = line.Split(',');
                        // Values are parsed with the invariant culture, so the file must use "."
                        // as its decimal separator whatever the system locale is.
                        if (gpuNr >= 0) mB1_GPU[benchmarkCounter1] = double.Parse(tempString[gpuNr], CultureInfo.InvariantCulture);
                        if (gpuPowerNr >= 0) mB1_GPUPower[benchmarkCounter1] = double.Parse(tempString[gpuPowerNr], CultureInfo.InvariantCulture);
                        if (cpuUsageNr >= 0) mB1_CPUUsage[benchmarkCounter1] = double.Parse(tempString[cpuUsageNr], CultureInfo.InvariantCulture);
                        // An "N/A" frame rate is skipped. That slot keeps whatever value the array
                        // already held.
                        if (fpsNr >= 0 && tempString[fpsNr] != "N/A") mB1_FPS[benchmarkCounter1] = double.Parse(tempString[fpsNr], CultureInfo.InvariantCulture);
                        if (gpuTempNr >= 0) mB1_GPUTemp[benchmarkCounter1] = double.Parse(tempString[gpuTempNr], CultureInfo.InvariantCulture);
                        if (gpuTempHNr >= 0) mB1_GPUTempH[benchmarkCounter1] = double.Parse(tempString[gpuTempHNr], CultureInfo.InvariantCulture);
                        benchmarkCounter1++;
                    } while (benchmarkCounter1 != 100000);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Can't open benchmark-file. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Does the same as LoadBenchmark1 for the mB2_ arrays and benchmarkCounter2. It has no try
        /// block, so a missing file, an empty file or a parse error passes the exception to the
        /// caller.
        /// </summary>
        private void LoadBenchmark2(string filename)
        {
            Console.WriteLine("Measurement path: {0}", filename);
            int gpuNr = -1;
            int gpuPowerNr = -1;
            int cpuUsageNr = -1;
            int fpsNr = -1;
            int gpuTempNr = -1;
            int gpuTempHNr = -1;

            using (StreamReader sr = new StreamReader(filename))
            {
                string line;
                line = sr.ReadLine();
                string[] tempString = line.Split(',');
                for (int i = 0; i < tempString.Count(); i++)
                {
                    if (tempString[i] == "GPU UTIL" || tempString[i] == "GPU-AUSLASTUNG") gpuNr = i;
                    if (tempString[i] == "GPU PWR" || tempString[i] == "GPU-LEISTUNG") gpuPowerNr = i;
                    if (tempString[i] == "CPU UTIL" || tempString[i] == "CPU-AUSLASTUNG") cpuUsageNr = i;
                    if (tempString[i] == "FPS") fpsNr = i;
                    if (tempString[i] == "GPU TEMP" || tempString[i] == "GPU-TEMP.") gpuTempNr = i;
                    if (tempString[i] == "GPU HOTSPOT TEMP" || tempString[i] == "GPU-HOTSPOT-TEMP") gpuTempHNr = i;
                }
                benchmarkCounter2 = 0;
                do
                {
                    line = sr.ReadLine();
                    Console.WriteLine(line);
                    if (line == null) { break; }
                    tempString = line.Split(',');
                    if (gpuNr >= 0) mB2_GPU[benchmarkCounter2] = double.Parse(tempString[gpuNr], CultureInfo.InvariantCulture);
                    if (gpuPowerNr >= 0) mB2_GPUPower[benchmarkCounter2] = double.Parse(tempString[gpuPowerNr], CultureInfo.InvariantCulture);
                    if (cpuUsageNr >= 0) mB2_CPUUsage[benchmarkCounter2] = double.Parse(tempString[cpuUsageNr], CultureInfo.InvariantCulture);
                    if (fpsNr >= 0 && tempString[fpsNr] != "N/A") mB2_FPS[benchmarkCounter2] = double.Parse(tempString[fpsNr], CultureInfo.InvariantCulture);
                    if (gpuTempNr >= 0) mB2_GPUTemp[benchmarkCounter2] = double.Parse(tempString[gpuTempNr], CultureInfo.InvariantCulture);
                    if (gpuTempHNr >= 0) mB2_GPUTempH[benchmarkCounter2] = double.Parse(tempString[gpuTempHNr], CultureInfo.InvariantCulture);
                    benchmarkCounter2++;
                } while (benchmarkCounter2 != 100000);
            }
        }
    }
}
