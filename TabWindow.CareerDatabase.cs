/*
 * Backs the career-statistics and benchmark parts of the telemetry window. CareerDatabaseLoad
 * hands a SQL command to CareerDatabaseDataGridLoad. That method reads the shared MainWindow
 * SQLite connection row by row, fills the history list and seven wear chart series, and sums
 * counters that end up in the statistic labels. LoadBenchmark1 and LoadBenchmark2 parse CSV
 * captures into the mB1_ and mB2_ arrays and leave their row counts in benchmarkCounter1 and
 * benchmarkCounter2. PrepareOptimizer resamples a measurement onto whole lap-distance slots and
 * sets the shared distance field, and Decompress unpacks a gzip file beside itself. The event
 * handlers keep combo boxes, the setup comment and the selected career rows in step with fields of
 * this window and MainWindow.
 */
using MathNet.Numerics.LinearAlgebra.Double;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        // Funktion liefert sortierten Array von Messdaten zurück
        public static double[] PrepareOptimizer(double[] mR, double[] mR_lapDistance, int laengeMessung)
        {
            int lapDistanceDifference;
            int roundCeiling;
            int roundFloor;
            double diffValue;
            int hilfFloor;

            // distance is a shared field and is reset first. If laengeMessung is 0 or less it
            // stays 0 and the returned array is all zeros; otherwise it ends as the whole part of
            // the last lap distance.
            distance = 0;

            // Slots are indexed by whole lap distance, so every (int)mR_lapDistance[i] reached
            // below must lie between 0 and mR.Length, or the write throws
            // IndexOutOfRangeException. Slots that no sample or interpolation reaches stay 0.
            double[] mR_newArray = new double[mR.Length + 1];

            if (laengeMessung > 0)
            {

                // Starts at 1 because each step compares a sample with the one before it. With
                // laengeMessung of 1 the loop body never runs, and only distance is set.
                for (int i = 1; i < laengeMessung; i++)
                {
                    // Both distances are truncated before subtracting, so samples at 10.9 and 11.1
                    // count as a step of 1 even though they are only 0.2 apart.
                    lapDistanceDifference = ((int)mR_lapDistance[i]) - ((int)mR_lapDistance[i - 1]);

                    roundCeiling = 0;
                    roundFloor = 0;

                    // A gap of more than one slot is filled by linear interpolation. Example:
                    // distances 10.4 and 13.7 with values 2 and 8 give slot 10 = 2 and slot 13 =
                    // 8. The slope is 6 / 3.3 ≈ 1.818, so slot 11 ≈ 3.818 and slot 12 ≈ 5.636.
                    if (lapDistanceDifference > 1)
                    {      // Sprung in Abstandswert
                        roundFloor = (int)mR_lapDistance[i - 1];
                        roundCeiling = (int)mR_lapDistance[i];

                        mR_newArray[roundFloor] = mR[i - 1];
                        mR_newArray[roundCeiling] = mR[i];

                        // The slope uses the unrounded distances, while the loop below steps one
                        // whole slot at a time from the floor slot's value.
                        diffValue = (mR[i] - mR[i - 1]) / (mR_lapDistance[i] - mR_lapDistance[i - 1]);

                        hilfFloor = 1;

                        // Fills only the slots strictly between the two endpoints; the endpoints
                        // themselves were written just above.
                        for (int j = (roundFloor + 1); j < roundCeiling; j++)
                        {
                            mR_newArray[j] = mR_newArray[roundFloor] + hilfFloor * diffValue;
                            hilfFloor++;
                        }
                    }
                    else if (lapDistanceDifference != 0)
                    {
                        // Reached for a step of exactly 1 or a backward step, and writes the
                        // sample into its own slot. A step of 0 writes nothing, so the first
                        // sample that lands in a slot keeps it.
                        mR_newArray[(int)mR_lapDistance[i]] = mR[i];
                    }
        
                }
                // Taken from the last used sample, not the largest distance seen, so a measurement
                // that ends after a backward jump reports that smaller value.
                distance = (int)mR_lapDistance[laengeMessung - 1];
            }

            return mR_newArray;
        }
        /// <summary>
        /// Loads the list and statistics with the given command, which ends in an ORDER BY clause.
        /// An empty command (no season or item chosen yet) loads nothing. The race-only filter is
        /// inserted before the ORDER BY clause.
        /// </summary>
        public void CareerDatabaseLoad(string commandText)
        {
            // With pDatabase false nothing is queried, and the list and labels keep their previous
            // contents.
            if (MainWindow.pDatabase == true && commandText != "")
            {
                CareerDatabaseDataGridLoad(commandText);

                // The command must contain "ORDER" in upper case. IndexOf returns -1 otherwise,
                // and Substring(0, -1) throws ArgumentOutOfRangeException, which is not caught
                // here. Example: "SELECT * FROM Career ORDER BY Date DESC;" is cut to "SELECT *
                // FROM Career " before the filter is appended.
                var substring = "ORDER";
                var indexOfSubstring = commandText.IndexOf(substring);
                commandText = commandText.Substring(0, indexOfSubstring);

                commandText = commandText + "WHERE (SessionType='15' OR SessionType='16' OR SessionType='17') ORDER BY Date DESC;";
            }
        }
        /// <summary>
        /// Runs the career query and rebuilds the history list, the seven component-wear chart series
        /// and all statistic labels. Columns are read by fixed position, so the SELECT must return
        /// the table's columns in the expected order.
        /// </summary>
        public void CareerDatabaseDataGridLoad(string commandText)
        {
            // Stored before the query runs, so it holds the command even when reading later fails.
            lastSQLCommand = commandText;

            int numPole = 0;
            double avgQual = 0;
            int numValidQualResults = 0;
            int qSum = 0;
            int numQ3 = 0;
            int numWins = 0;
            double avgRace = 0;
            int numDnf = 0;
            int aktRaces = 0;
            int bestres = 22;
            int racesum = 0;
            int fastestLaps = 0;
            int retirements = 0;
            int DQs = 0;
            int penSum = 0;
            int numberPodiums = 0;
            int points = 0;
            int numOvertakes = 0;
            int driverLaps = 0;
            double avgStartReaction = 0;
            int startReactionCounter = 0;
            double startReactionSum = 0;
            int leadLapsSum = 0;
            int leadDistanceSum = 0;

            try
            {
                if (MainWindow.pDatabase == true)
                {
                    try
                    {
                        // Reopens the shared connection through MainWindow.Datenbank_Laden when it
                        // is not open.
                        if (MainWindow.sqlite_conn.State != System.Data.ConnectionState.Open)
                        {

                            MainWindow.Datenbank_Laden();
                            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Local Database reopened!");
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed reopen is only logged; execution goes on to CreateCommand, and
                        // any resulting error lands in the outer catch with a message box.
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Can't open local database (Reason: " + e.Message + ").");
                    }

                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = commandText;
                    MainWindow.sqlite_cmd.ExecuteNonQuery();

                    // Rows arrive in the command's ORDER BY order, which is also the order of the
                    // list entries and the chart points.
                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                    careerHistoryData = new ObservableCollection<CareerHistory>
                    {
                        new CareerHistory
                        {
                            Track = "Melbourne"
                        }
                    };

                    // The list is bound to a fresh collection and emptied before rows are added,
                    // so the loop's additions reach the view through the binding.
                    LstCareerHistory.ItemsSource = careerHistoryData;

                    careerHistoryData.Clear();

                    // Indices 0 to 6 must exist in SeriesCollectionCareerHistory. They match the
                    // seven component-wear values added further down.
                    if (SeriesCollectionCareerHistory[0].Values.Count > 0) SeriesCollectionCareerHistory[0].Values.Clear();
                    if (SeriesCollectionCareerHistory[1].Values.Count > 0) SeriesCollectionCareerHistory[1].Values.Clear();
                    if (SeriesCollectionCareerHistory[2].Values.Count > 0) SeriesCollectionCareerHistory[2].Values.Clear();
                    if (SeriesCollectionCareerHistory[3].Values.Count > 0) SeriesCollectionCareerHistory[3].Values.Clear();
                    if (SeriesCollectionCareerHistory[4].Values.Count > 0) SeriesCollectionCareerHistory[4].Values.Clear();
                    if (SeriesCollectionCareerHistory[5].Values.Count > 0) SeriesCollectionCareerHistory[5].Values.Clear();
                    if (SeriesCollectionCareerHistory[6].Values.Count > 0) SeriesCollectionCareerHistory[6].Values.Clear();

                    while (MainWindow.sqlite_datareader.Read())
                    {
                        // The Id comes from the text of the Date column and must parse as a whole
                        // number, or long.Parse throws. The shown date is formatted from column 1
                        // by convertDatum.
                        long Id = long.Parse(MainWindow.sqlite_datareader["Date"].ToString());
                        string Date = MainWindow.convertDatum(MainWindow.sqlite_datareader.GetString(1));
                        Int64 SeasonId = MainWindow.sqlite_datareader.GetInt64(2);
                        Int64 SessionId = MainWindow.sqlite_datareader.GetInt64(4);
                        Int64 WeekEndId = MainWindow.sqlite_datareader.GetInt64(3);
                        Int16 SessionType = MainWindow.sqlite_datareader.GetInt16(5);
                        Boolean sprintKnown = MainWindow.sqlite_datareader.GetBoolean(56);
                        Int16 SessionEra = MainWindow.sqlite_datareader.GetInt16(38);
                        string Track = MainWindow.sqlite_datareader.GetString(6);
                        double BestLapTime = MainWindow.sqlite_datareader.GetDouble(10);
                        string Car = MainWindow.sqlite_datareader.GetString(26);
                        int Pos = MainWindow.sqlite_datareader.GetInt16(27);

                        // Pole counts need position 1 in one of session types 7, 8, 9 or 12, the
                        // same set used for the qualifying average below.
                        if (Pos == 1)
                        {
                            if (SessionType == 7 || SessionType == 8 || SessionType == 9 || SessionType == 12) numPole++;

                        }

                        if (SessionType == 7 || SessionType == 8 || SessionType == 9 || SessionType == 12)
                        {
                            numValidQualResults++;
                            qSum = qSum + Pos;
                            // Running average recomputed on each qualifying row. Example:
                            // positions 3 then 5 give qSum 8 over 2 results, so avgQual is 4.
                            avgQual = qSum / (double)numValidQualResults;
                        }

                        // Only types 7 and 12, a subset of the qualifying set, raise numQ3.
                        if (SessionType == 7 || SessionType == 12)
                        {
                            numQ3++;
                        }

                        // Grid position is read only for session types 15 and above; other rows
                        // show "x".
                        var DriverGridPos = "x";
                        if (SessionType >= 15)
                            DriverGridPos = MainWindow.sqlite_datareader.GetInt16(28).ToString();

                        string DriverStatus = MainWindow.sqlite_datareader.GetString(36);

                        // Wear values are rounded to four decimals here and then range-checked
                        // further down.
                        double iceWear = Math.Round(MainWindow.sqlite_datareader.GetDouble(15), 4);
                        double mguhWear = Math.Round(MainWindow.sqlite_datareader.GetDouble(16), 4);
                        double esWear = Math.Round(MainWindow.sqlite_datareader.GetDouble(17), 4);
                        double ceWear = Math.Round(MainWindow.sqlite_datareader.GetDouble(18), 4);
                        double mgukWear = Math.Round(MainWindow.sqlite_datareader.GetDouble(19), 4);
                        double tcWear = Math.Round(MainWindow.sqlite_datareader.GetDouble(20), 4);
                        double gearboxWear = Math.Round(MainWindow.sqlite_datareader.GetDouble(57), 4);
                        double TyreWear1 = MainWindow.sqlite_datareader.GetDouble(21);
                        double TyreWear2 = MainWindow.sqlite_datareader.GetDouble(22);
                        double TyreWear3 = MainWindow.sqlite_datareader.GetDouble(23);
                        double MassFractionFuel = MainWindow.sqlite_datareader.GetDouble(25);
                        double FastestLapTime = MainWindow.sqlite_datareader.GetDouble(29);

                        if (SessionType >= 15)
                        {
                            // Exact double equality, so a fastest lap is counted only when both
                            // stored times are identical to the last bit.
                            if (FastestLapTime == BestLapTime) fastestLaps++;
                        }

                        int NumLaps = MainWindow.sqlite_datareader.GetInt16(31);
                        // Laps, overtakes and lead distance or laps are summed over every row,
                        // whatever its session type.
                        driverLaps = driverLaps + NumLaps;
                        int NumPenalties = MainWindow.sqlite_datareader.GetInt16(32);
                        int DriverPenaltyTime = MainWindow.sqlite_datareader.GetInt16(33);
                        int NumPitStops = MainWindow.sqlite_datareader.GetInt16(34);
                        int Points = MainWindow.sqlite_datareader.GetInt16(35);
                        int driverOvertakes = MainWindow.sqlite_datareader.GetInt16(39);
                        int leadDistance = MainWindow.sqlite_datareader.GetInt16(40);
                        leadDistanceSum = leadDistanceSum + leadDistance;
                        int leadLaps = MainWindow.sqlite_datareader.GetInt16(41);
                        leadLapsSum = leadLapsSum + leadLaps;
                        numOvertakes = numOvertakes + driverOvertakes;

                        double startReaction = MainWindow.sqlite_datareader.GetDouble(47);

                        // Zero or negative reactions are left out of the average. If no row has a
                        // positive value, the label shows 0.00.
                        if (startReaction > 0)
                        {
                            startReactionSum = startReactionSum + startReaction;
                            startReactionCounter++;
                            avgStartReaction = startReactionSum / startReactionCounter;
                        }

                        int network = -1;
                        try
                        {
                            // Any failure reading column 53, such as a missing column or a null
                            // value, is swallowed and leaves the -1 sentinel.
                            network = MainWindow.sqlite_datareader.GetInt16(53);
                        }
                        catch (Exception)
                        {
                        }

                        string networkGame = "";
                        // 1 shows Online, the -1 sentinel shows n.a., and any other value shows
                        // Offline.
                        if (network == 1)
                            networkGame = "Online";
                        else if (network == -1)
                            networkGame = "n.a.";
                        else
                            networkGame = "Offline";

                        // Wins and podiums count only session types 15 and above. A podium is any
                        // position from 1 to 3, so a win also counts as a podium.
                        if ((SessionType >= 15) && (Pos == 1)) numWins++;
                        if ((SessionType >= 15) && (Pos <= 3)) numberPodiums++;

                        if (SessionType >= 15)
                        {
                            // bestres starts at 22. With no race rows the label shows 22; with
                            // race positions 4 and 2 it ends at 2.
                            if (Pos < bestres) bestres = Pos;
                            aktRaces++;
                            racesum = racesum + Pos;
                            avgRace = (double)racesum / aktRaces;

                            // retirements
                            if (DriverStatus == MainWindow.mResultStatus[7]) retirements++;
                            // Status strings are compared by exact equality with fixed entries of
                            // MainWindow.mResultStatus. A row matching none of them adds to no
                            // counter.
                            if (DriverStatus == MainWindow.mResultStatus[5]) DQs++;
                            if (DriverStatus == MainWindow.mResultStatus[4]) numDnf++;

                            // Penalty time is summed only over race rows, while points below are
                            // summed over every row.
                            penSum = penSum + DriverPenaltyTime;
                        }

                        points = points + Points;

                        // Any wear outside 0 to 1 is charted as 0 rather than dropped, so each
                        // series keeps one point per qualifying race.
                        if (iceWear < 0 || iceWear > 1) iceWear = 0;
                        if (esWear < 0 || esWear > 1) esWear = 0;
                        if (mguhWear < 0 || mguhWear > 1) mguhWear = 0;
                        if (ceWear < 0 || ceWear > 1) ceWear = 0;
                        if (mgukWear < 0 || mgukWear > 1) mgukWear = 0;
                        if (tcWear < 0 || tcWear > 1) tcWear = 0;
                        if (gearboxWear < 0 || gearboxWear > 1) gearboxWear = 0;

                        // Only races longer than 10 laps go into the component-wear charts.
                        if ((SessionType >= 15) && NumLaps > 10)
                        {
                            // The series order is ice, mguk, mguh, es, tc, ce, gearbox. This
                            // differs from the column read order above, so chart legends must
                            // follow this mapping.
                            SeriesCollectionCareerHistory[0].Values.Add(iceWear);
                            SeriesCollectionCareerHistory[1].Values.Add(mgukWear);
                            SeriesCollectionCareerHistory[2].Values.Add(mguhWear);
                            SeriesCollectionCareerHistory[3].Values.Add(esWear);
                            SeriesCollectionCareerHistory[4].Values.Add(tcWear);
                            SeriesCollectionCareerHistory[5].Values.Add(ceWear);
                            SeriesCollectionCareerHistory[6].Values.Add(gearboxWear);
                        }

                        if (NumLaps >= 15 && DriverStatus == "finished")
                        {
                            string trackCode = Track;
                            var key = MainWindow.trackDictOld.FirstOrDefault(x => x.Value == trackCode).Key;
                            int trackIndex = (byte)key;

                            int LapTotalComplete = NumLaps;

                            int lapTotal2 = int.Parse(MainWindow.trackInformation[trackIndex, 0]);
                        }


                        string type = "";

                        // Session type 15 with the sprint flag set is shown as Sprint; every other
                        // type is looked up in MainWindow.mSession4, so the type must be a valid
                        // index there.
                        if ((SessionType == 15) && (sprintKnown))
                            type = "Sprint";
                        else
                            type = MainWindow.mSession4[SessionType];



                        // One list entry is added per row, with tyre wear and fuel rounded to two
                        // decimals and the best lap formatted by timeFormat.
                        careerHistoryData.Add(new CareerHistory
                        {
                            Id = Id,
                            Date = Date,
                            SeasonId = SeasonId,
                            SessionId = SessionId,
                            WeekEndId = WeekEndId,
                            SessionType = type,
                            SessionEra = MainWindow.mSessionEra[SessionEra],
                            Track = Track,
                            Pos = Pos,
                            DriverGridPos = DriverGridPos,
                            Car = Car,
                            DriverBestLapTime = (MainWindow.timeFormat(BestLapTime)),
                            DriverNumPenalty = NumPenalties,
                            DriverPenaltyTime = DriverPenaltyTime,
                            DriverNumPitStops = NumPitStops,
                            DriverPoints = Points,
                            DriverStatus = DriverStatus,
                            TyreWearSoft = Math.Round(TyreWear1, 2),
                            TyreWearMedium = Math.Round(TyreWear2, 2),
                            TyreWearHard = Math.Round(TyreWear3, 2),
                            NetworkGame = networkGame,
                            DriverOvertakes = driverOvertakes,
                            DriverLaps = NumLaps,
                            DriverFuel = Math.Round(MassFractionFuel, 2)
                        });
                    }

                    // Closed only after the loop ends normally; the next load creates a new
                    // command and reader.
                    MainWindow.sqlite_datareader.Close();

                    // Set only inside the try, so after an error the overtakes label keeps its
                    // previous text.
                    lb_Overtakes.Content = MainWindow.langOptionsTabWindowCareer[44, MainWindow.pLanguage] + " " + numOvertakes.ToString("0");
                }
            }
            catch (Exception e)
            {
                // Any error while reading shows a message box. The labels below are still written
                // from whatever the counters reached before the failure.
                MessageBox.Show("Career Database has an error. " + e.Message, "TeamTelemetry Warning");
            }
            // Each label text comes from MainWindow.langOptionsTabWindowCareer, with the row
            // chosen by index and the column by MainWindow.pLanguage, followed by the value.
            lb_Pole.Content = MainWindow.langOptionsTabWindowCareer[9, MainWindow.pLanguage] + " " + numPole.ToString();
            // Format "0" shows the averages without decimals.
            lb_AvgQualPos.Content = MainWindow.langOptionsTabWindowCareer[10, MainWindow.pLanguage] + " " + avgQual.ToString("0");
            lb_AvgQualPos.ToolTip = MainWindow.langOptionsTabWindowCareer[11, MainWindow.pLanguage] + " " + numValidQualResults.ToString() + " " + MainWindow.langOptionsTabWindowCareer[46, MainWindow.pLanguage];
            lb_Q3Achieved.Content = MainWindow.langOptionsTabWindowCareer[11, MainWindow.pLanguage] + " " + numQ3.ToString();
            lb_Wins.Content = MainWindow.langOptionsTabWindowCareer[13, MainWindow.pLanguage] + " " + numWins.ToString("0");
            lb_StartReaction.Content = MainWindow.langOptionsTabWindowCareer[12, MainWindow.pLanguage] + " " + avgStartReaction.ToString("0.00") + " s";
            lb_Podiums.Content = MainWindow.langOptionsTabWindowCareer[14, MainWindow.pLanguage] + " " + numberPodiums.ToString("0");
            lb_AvgRacePos.Content = MainWindow.langOptionsTabWindowCareer[15, MainWindow.pLanguage] + " " + avgRace.ToString("0");
            lb_BestResult.Content = MainWindow.langOptionsTabWindowCareer[16, MainWindow.pLanguage] + " " + bestres.ToString();
            lb_FastestLaps.Content = MainWindow.langOptionsTabWindowCareer[17, MainWindow.pLanguage] + " " + fastestLaps.ToString();
            lb_Starts.Content = MainWindow.langOptionsTabWindowCareer[19, MainWindow.pLanguage] + " " + aktRaces.ToString("0");
            lb_Points.Content = MainWindow.langOptionsTabWindowCareer[26, MainWindow.pLanguage] + " " + points.ToString("0");
            lb_DnF.Content = MainWindow.langOptionsTabWindowCareer[20, MainWindow.pLanguage] + " " + numDnf.ToString("0");
            lb_Retirements.Content = MainWindow.langOptionsTabWindowCareer[21, MainWindow.pLanguage] + " " + retirements.ToString("0");
            lb_Disqualifications.Content = MainWindow.langOptionsTabWindowCareer[22, MainWindow.pLanguage] + " " + DQs.ToString("0");
            lb_PenSum.Content = MainWindow.langOptionsTabWindowCareer[23, MainWindow.pLanguage] + " " + penSum.ToString("0");

            // Lead distance is shown as the plain column sum with a km suffix; no unit conversion
            // is done here.
            lb_LeadershipDistance.Content = MainWindow.langOptionsTabWindowCareer[24, MainWindow.pLanguage] + " " + leadDistanceSum.ToString("0") + " km";
            lb_LeadershipLaps.Content = MainWindow.langOptionsTabWindowCareer[25, MainWindow.pLanguage] + " " + leadLapsSum.ToString("0") + " " + MainWindow.langOptionsTabWindowCareer[49, MainWindow.pLanguage];

            lb_LapsDriven.Content = MainWindow.langOptionsTabWindowCareer[27, MainWindow.pLanguage] + " " + driverLaps.ToString("0");
        }
        /// <summary>
        /// Decompresses a gzip file into a file of the same path without its last extension, and
        /// writes nothing if that file already exists.
        /// </summary>
        public static void Decompress(FileInfo fileToDecompress)
        {
            using (FileStream originalFileStream = fileToDecompress.OpenRead())
            {
                string currentFileName = fileToDecompress.FullName;
                // Drops only the last extension. Example: "run.csv.gz" becomes "run.csv".
                string newFileName = currentFileName.Remove(currentFileName.Length - fileToDecompress.Extension.Length);

                if (!File.Exists(newFileName))
                {
                    using (FileStream decompressedFileStream = File.Create(newFileName))
                    {
                        // The gzip stream reads from the opened source file and is copied in full
                        // to the new file.
                        using (System.IO.Compression.GZipStream decompressionStream = new(originalFileStream, System.IO.Compression.CompressionMode.Decompress))
                        {
                            decompressionStream.CopyTo(decompressedFileStream);
                            Console.WriteLine("Decompressed: {0}", fileToDecompress.Name);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loaded handler that attaches the first scenario list and restores the stored selection
        /// by index.
        /// </summary>
        private void Cmd_TelemetryScenario1(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios1;
            cmd_TelemetryScenario1.SelectedIndex = telemetryScenariosSelection1;
        }
        private void Cmd_TelemetryScenario1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Stores the new index before redrawing, and updateDiagram1 receives the cursor range
            // cut to whole numbers.
            telemetryScenariosSelection1 = cmd_TelemetryScenario1.SelectedIndex;
            updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
        }

        private void tb_setupComment_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting Text here raises TextChanged, which writes the same value back to
            // MainWindow.setupComment.
            tb_setupComment.Text = MainWindow.setupComment;
        }
        private void tb_setupComment_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            // Each edit updates the shared comment and mirrors it into the vehicle status window,
            // which must already exist.
            MainWindow.setupComment = tb_setupComment.Text;
            MainWindow.windowVehicleStatus.TbSetupComment.Text = MainWindow.setupComment;
        }
        private void Cmd_TelemetryScenario2(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios2;
            // Assigns the stored selection value to SelectedItem, while the SelectionChanged
            // handler stores SelectedIndex.
            cmd_TelemetryScenario2.SelectedItem = telemetryScenariosSelection2;
        }

        private void Cmd_TelemetryScenario2_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Stores the index and redraws diagram 2, which takes no cursor range.
            telemetryScenariosSelection2 = cmd_TelemetryScenario2.SelectedIndex;
            updateDiagram2();
        }
        private void Cmd_TelemetryScenario3(object sender, System.Windows.RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = telemetryScenarios3;
            // Same pattern as scenario 2: the stored value goes to SelectedItem.
            cmd_TelemetryScenario3.SelectedItem = telemetryScenariosSelection3;
        }

        private void Cmd_TelemetryScenario3_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            telemetryScenariosSelection3 = cmd_TelemetryScenario3.SelectedIndex;
            // Like scenario 1, redraws with the cursor range cut to whole numbers.
            updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
        }

        private void ButtonRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Reruns the last chosen career selection. If nothing has been chosen yet, the command
            // is empty and nothing loads.
            CareerDatabaseLoad(tempCareerSessionSelection);
        }

        private void lst_careerHistory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Takes a snapshot of the selected rows, so later list changes do not alter
            // selectedCareerItems until the selection changes again.
            selectedCareerItems = LstCareerHistory.SelectedItems.Cast<CareerHistory>().ToList();
        }
        /// <summary>
        /// Reads a comma-separated capture with a header row into the mB1_ arrays and sets
        /// benchmarkCounter1 to the number of data rows stored.
        /// </summary>
        private void LoadBenchmark1(string filename)
        {
            Console.WriteLine("Measurement path: {0}", filename);

            int gpuUtilIndex = -1;
            int gpuPowerIndex = -1;
            int cpuUtilIndex = -1;
            int fpsIndex = -1;
            int gpuTempIndex = -1;
            int gpuTempHIndex = -1;

            try
            {
                using (StreamReader sr = new StreamReader(filename))
                {
                    // An empty file yields null here, and Split then throws, which the catch below
                    // reports.
                    string currentLine = sr.ReadLine();
                    String[] splittedLine = currentLine.Split(",");

                    for (int i = 0; i < splittedLine.Count(); i++)
                    {
                        // Columns are found by English or German header name. If a name repeats,
                        // the last match wins; a column that is never found keeps -1 and is
                        // skipped for every row.
                        if (splittedLine[i] == "GPU UTIL" || splittedLine[i] == "GPU-AUSLASTUNG") gpuUtilIndex = i;
                        if (splittedLine[i] == "GPU PWR" || splittedLine[i] == "GPU-LEISTUNG") gpuPowerIndex = i;
                        if (splittedLine[i] == "CPU UTIL" || splittedLine[i] == "CPU-AUSLASTUNG") cpuUtilIndex = i;
                        if (splittedLine[i] == "FPS") fpsIndex = i;
                        if (splittedLine[i] == "GPU TEMP" || splittedLine[i] == "GPU-TEMP.") gpuTempIndex = i;
                        if (splittedLine[i] == "GPU HOTSPOT TEMP" || splittedLine[i] == "GPU-HOTSPOT-TEMP") gpuTempHIndex = i;
                    }

                    // Reset before reading, so after a failure it holds the number of rows stored
                    // before the error.
                    benchmarkCounter1 = 0;

                    do
                    {
                        currentLine = sr.ReadLine();
                        Console.WriteLine(currentLine);
                        // End of file ends the loop; otherwise reading stops after 100000 rows.
                        if (currentLine == null) break;

                        splittedLine = currentLine.Split(",");

                        // Values are parsed with the invariant culture, so decimals must use a
                        // point. Each mB1_ array must have room for every index up to 99999.
                        if (gpuUtilIndex >= 0)
                            mB1_GPU[benchmarkCounter1] = Convert.ToDouble(splittedLine[gpuUtilIndex],
                                System.Globalization.CultureInfo.InvariantCulture);
                        if (gpuPowerIndex >= 0)
                            mB1_GPUPower[benchmarkCounter1] = Convert.ToDouble(splittedLine[gpuPowerIndex],
                                System.Globalization.CultureInfo.InvariantCulture);
                        if (cpuUtilIndex >= 0)
                            mB1_CPUUsage[benchmarkCounter1] = Convert.ToDouble(splittedLine[cpuUtilIndex],
                                System.Globalization.CultureInfo.InvariantCulture);
                        // An "N/A" FPS entry writes nothing, so that slot keeps whatever value was
                        // stored there before.
                        if (fpsIndex >= 0 && splittedLine[fpsIndex] != "N/A")
                            mB1_FPS[benchmarkCounter1] = Convert.ToDouble(splittedLine[fpsIndex],
                                System.Globalization.CultureInfo.InvariantCulture);
                        if (gpuTempIndex >= 0)
                            mB1_GPUTemp[benchmarkCounter1] = Convert.ToDouble(splittedLine[gpuTempIndex],
                                System.Globalization.CultureInfo.InvariantCulture);
                        if (gpuTempHIndex >= 0)
                            mB1_GPUTempH[benchmarkCounter1] = Convert.ToDouble(splittedLine[gpuTempHIndex],
                                System.Globalization.CultureInfo.InvariantCulture);

                        benchmarkCounter1++;
                    } while (benchmarkCounter1 != 100000);
                }
            }
            catch (Exception ex)
            {
                // Any read or parse failure is shown in a message box, and arrays keep the rows
                // stored so far.
                MessageBox.Show("Can't open benchmark-file. Reason: " + ex.Message, "TeamTelemetry Warning");
            }
        }
        /// <summary>
        /// Same parsing as LoadBenchmark1 into the mB2_ arrays and benchmarkCounter2, but with no
        /// try/catch, so file or parse errors reach the caller.
        /// </summary>
        private void LoadBenchmark2(string filename)
        {
            Console.WriteLine("Measurement path: {0}", filename);

            int gpuUtilIndex = -1;
            int gpuPowerIndex = -1;
            int cpuUtilIndex = -1;
            int fpsIndex = -1;
            int gpuTempIndex = -1;
            int gpuTempHIndex = -1;

            using (StreamReader sr = new StreamReader(filename))
            {
                string currentLine = sr.ReadLine();
                String[] splittedLine = currentLine.Split(",");

                for (int i = 0; i < splittedLine.Count(); i++)
                {
                    if (splittedLine[i] == "GPU UTIL" || splittedLine[i] == "GPU-AUSLASTUNG") gpuUtilIndex = i;
                    if (splittedLine[i] == "GPU PWR" || splittedLine[i] == "GPU-LEISTUNG") gpuPowerIndex = i;
                    if (splittedLine[i] == "CPU UTIL" || splittedLine[i] == "CPU-AUSLASTUNG") cpuUtilIndex = i;
                    if (splittedLine[i] == "FPS") fpsIndex = i;
                    if (splittedLine[i] == "GPU TEMP" || splittedLine[i] == "GPU-TEMP.") gpuTempIndex = i;
                    if (splittedLine[i] == "GPU HOTSPOT TEMP" || splittedLine[i] == "GPU-HOTSPOT-TEMP") gpuTempHIndex = i;
                }

                benchmarkCounter2 = 0;

                do
                {
                    currentLine = sr.ReadLine();
                    Console.WriteLine(currentLine);
                    // Returning here has the same effect as breaking out of the loop, since
                    // nothing follows it in the method.
                    if (currentLine == null) return;

                    splittedLine = currentLine.Split(",");

                    if (gpuUtilIndex >= 0)
                        mB2_GPU[benchmarkCounter2] = Convert.ToDouble(splittedLine[gpuUtilIndex],
                            System.Globalization.CultureInfo.InvariantCulture);
                    if (gpuPowerIndex >= 0)
                        mB2_GPUPower[benchmarkCounter2] = Convert.ToDouble(splittedLine[gpuPowerIndex],
                            System.Globalization.CultureInfo.InvariantCulture);
                    if (cpuUtilIndex >= 0)
                        mB2_CPUUsage[benchmarkCounter2] = Convert.ToDouble(splittedLine[cpuUtilIndex],
                            System.Globalization.CultureInfo.InvariantCulture);
                    if (fpsIndex >= 0 && splittedLine[fpsIndex] != "N/A")
                        mB2_FPS[benchmarkCounter2] = Convert.ToDouble(splittedLine[fpsIndex],
                            System.Globalization.CultureInfo.InvariantCulture);
                    if (gpuTempIndex >= 0)
                        mB2_GPUTemp[benchmarkCounter2] = Convert.ToDouble(splittedLine[gpuTempIndex],
                            System.Globalization.CultureInfo.InvariantCulture);
                    if (gpuTempHIndex >= 0)
                        mB2_GPUTempH[benchmarkCounter2] = Convert.ToDouble(splittedLine[gpuTempHIndex],
                            System.Globalization.CultureInfo.InvariantCulture);

                    benchmarkCounter2++;
                } while (benchmarkCounter2 != 100000);
            }
        }
    }
}
