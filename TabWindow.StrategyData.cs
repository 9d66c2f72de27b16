/*
 * Loads recorded lap rows from the shared SQLite connection into per-compound tyre wear arrays,
 * lets the user step the strategy's fuel load and per-stint lap times, and saves or restores a
 * strategy as a semicolon-separated text file. All of it works on fields of this partial TabWindow
 * class and on static fields of MainWindow, such as the connection, command, reader, paths, track
 * tables and section thresholds. Most handlers end by calling UpdatePitstopStrategyNumStints, or
 * PitStopValueTextUpdate followed by PitstopSimulation, so changed values reach the display and
 * the simulation. The export writes "Key;Value" lines that the import reads back by key, so the
 * two must keep the same key names and number formats.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TeamTelemetry_F1_2023;

public partial class TabWindow : Window
{
    /// <summary>
    /// Runs the caller's SQL text twice on MainWindow's shared connection. The first pass only
    /// counts rows so the arrays can be sized, and the second pass fills them. There are eighteen
    /// arrays: wear, worst single-wheel wear and time delta, for each of six compound groups. Every
    /// array uses the same write index. Index i therefore belongs to the i-th accepted row, and
    /// only the arrays of that row's compound group hold a value there.
    /// </summary>
    private void PitstopStrategyGetData(string tempCommandText)
    {
        // When pDatabase is false after this call, the method returns without touching
        // counterPitStopStrategy, laptime or any array.
        MainWindow.Datenbank_Laden();
        if (MainWindow.pDatabase)
        {
            try
            {
                // The command and reader are static fields on MainWindow, so any other code that
                // uses them shares these objects.
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                MainWindow.sqlite_cmd.CommandText = tempCommandText;
                MainWindow.sqlite_cmd.ExecuteNonQuery();
                // Counting pass. For example, a query that returns 40 rows gives
                // counterPitStopStrategy 40 and arrays of length 42.
                int tempCounter = 0;
                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                while (MainWindow.sqlite_datareader.Read())
                {
                    tempCounter++;
                }

                // Arrays are sized from the total row count. Only accepted rows take an index, so
                // the write index stays below the length as long as both passes return the same
                // rows. The two extra slots, and every slot past the last accepted row, stay 0.0.
                counterPitStopStrategy = tempCounter;
                // After the second pass, laptime holds column 6 of the last row read, whether that
                // row was accepted or not. When the query returns no rows it stays 0.
                laptime = 0;
                tyreWearDataSoft = new Double[counterPitStopStrategy + 2];
                tyreWearDataMedium = new Double[counterPitStopStrategy + 2];
                tyreWearDataHard = new Double[counterPitStopStrategy + 2];
                tyreWearDataInter = new Double[counterPitStopStrategy + 2];
                tyreWearDataWet = new Double[counterPitStopStrategy + 2];
                tyreWearDataSS = new Double[counterPitStopStrategy + 2];
                tyreWearWorstSoft = new Double[counterPitStopStrategy + 2];
                tyreWearWorstMedium = new Double[counterPitStopStrategy + 2];
                tyreWearWorstHard = new Double[counterPitStopStrategy + 2];
                tyreWearWorstInter = new Double[counterPitStopStrategy + 2];
                tyreWearWorstWet = new Double[counterPitStopStrategy + 2];
                tyreWearWorstSS = new Double[counterPitStopStrategy + 2];
                tyreWearTimeDeltaSoft = new Double[counterPitStopStrategy + 2];
                tyreWearTimeDeltaMedium = new Double[counterPitStopStrategy + 2];
                tyreWearTimeDeltaHard = new Double[counterPitStopStrategy + 2];
                tyreWearTimeDeltaInter = new Double[counterPitStopStrategy + 2];
                tyreWearTimeDeltaWet = new Double[counterPitStopStrategy + 2];
                tyreWearTimeDeltaSS = new Double[counterPitStopStrategy + 2];
                // Second execution of the same text, which gives a fresh reader that starts again
                // at the first row.
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                MainWindow.sqlite_cmd.CommandText = tempCommandText;
                MainWindow.sqlite_cmd.ExecuteNonQuery();
                // counterPitStopStrategy is now reused as the write index. After the loop it holds
                // the number of accepted rows, not the total row count from the first pass.
                counterPitStopStrategy = 0;
                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                while (MainWindow.sqlite_datareader.Read())
                {
                    MainWindow.sqlite_datareader.GetString(1);
                    MainWindow.sqlite_datareader.GetString(2);
                    var pVisualTyreCompound = MainWindow.sqlite_datareader.GetInt32(13);
                    var pTyresWear = MainWindow.sqlite_datareader.GetDouble(27);
                    MainWindow.sqlite_datareader.GetString(37);
                    var wear0 = MainWindow.sqlite_datareader.GetDouble(38);
                    var wear1 = MainWindow.sqlite_datareader.GetDouble(39);
                    var wear2 = MainWindow.sqlite_datareader.GetDouble(40);
                    var wear3 = MainWindow.sqlite_datareader.GetDouble(41);
                    // Largest of the four per-wheel values in columns 38 to 41. For example, 12.5,
                    // 14.1, 13.0 and 15.2 give 15.2.
                    double tyresWearMax = Math.Max(Math.Max(Math.Max(wear0, wear1), wear2), wear3);
                    var timeDeltaMs = MainWindow.sqlite_datareader.GetInt32(43);
                    String validText = MainWindow.sqlite_datareader.GetString(11);
                    int era = MainWindow.sqlite_datareader.GetInt32(30);
                    int sessionType = MainWindow.sqlite_datareader.GetInt32(5);
                    long weekendId = MainWindow.sqlite_datareader.GetInt64(32);
                    laptime = MainWindow.sqlite_datareader.GetDouble(6);
                    // A row is valid only when column 11 reads exactly "0". Any other text marks
                    // it invalid.
                    Boolean validStint = true;
                    if (validText == "0")
                    {
                        validStint = true;
                    }
                    else
                    {
                        validStint = false;
                    }

                    // A row is accepted only when its wear from column 27 is above zero, it is
                    // valid, and its era equals MainWindow.m_era. Rejected rows take no index.
                    if (pTyresWear > 0 & validStint && era == MainWindow.m_era)
                    {
                        // Routes by compound code: 16 or 20 to Soft, 17 or 21 to Medium, 18 or 22
                        // to Hard, 7 to Inter, 8 to Wet, and 19 to SS. The codes do not overlap,
                        // so a row writes to one group at most.
                        if (pVisualTyreCompound == 16 || pVisualTyreCompound == 20)
                        {
                            // Session types 15, 16 and 17 are accepted (the upper bound is
                            // exclusive).
                            if (sessionType >= 15 && sessionType < 18)
                            {
                                tyreWearDataSoft[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstSoft[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaSoft[counterPitStopStrategy] = timeDeltaMs;
                            }

                            // A row from the current weekend link is accepted regardless of session
                            // type. If it also matches the session-type range, the same values are
                            // written twice to the same slot, which leaves the result unchanged.
                            if (weekendId == MainWindow.m_weekendLinkIdentifier)
                            {
                                tyreWearDataSoft[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstSoft[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaSoft[counterPitStopStrategy] = timeDeltaMs;
                            }
                        }

                        if (pVisualTyreCompound == 17 || pVisualTyreCompound == 21)
                        {
                            if (sessionType >= 15 && sessionType < 18)
                            {
                                tyreWearDataMedium[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstMedium[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaMedium[counterPitStopStrategy] = timeDeltaMs;
                            }

                            if (weekendId == MainWindow.m_weekendLinkIdentifier)
                            {
                                tyreWearDataMedium[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstMedium[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaMedium[counterPitStopStrategy] = timeDeltaMs;
                            }
                        }

                        if (pVisualTyreCompound == 18 || pVisualTyreCompound == 22)
                        {
                            if (sessionType >= 15 && sessionType < 18)
                            {
                                tyreWearDataHard[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstHard[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaHard[counterPitStopStrategy] = timeDeltaMs;
                            }

                            if (weekendId == MainWindow.m_weekendLinkIdentifier)
                            {
                                tyreWearDataHard[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstHard[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaHard[counterPitStopStrategy] = timeDeltaMs;
                            }
                        }

                        if (pVisualTyreCompound == 7)
                        {
                            if (sessionType >= 15 && sessionType < 18)
                            {
                                tyreWearDataInter[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstInter[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaInter[counterPitStopStrategy] = timeDeltaMs;
                            }

                            if (weekendId == MainWindow.m_weekendLinkIdentifier)
                            {
                                tyreWearDataInter[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstInter[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaInter[counterPitStopStrategy] = timeDeltaMs;
                            }
                        }

                        if (pVisualTyreCompound == 8)
                        {
                            if (sessionType >= 15 && sessionType < 18)
                            {
                                tyreWearDataWet[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstWet[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaWet[counterPitStopStrategy] = timeDeltaMs;
                            }

                            if (weekendId == MainWindow.m_weekendLinkIdentifier)
                            {
                                tyreWearDataWet[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstWet[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaWet[counterPitStopStrategy] = timeDeltaMs;
                            }
                        }

                        if (pVisualTyreCompound == 19)
                        {
                            if (sessionType >= 15 && sessionType < 18)
                            {
                                tyreWearDataSS[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstSS[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaSS[counterPitStopStrategy] = timeDeltaMs;
                            }

                            if (weekendId == MainWindow.m_weekendLinkIdentifier)
                            {
                                tyreWearDataSS[counterPitStopStrategy] = pTyresWear;
                                tyreWearWorstSS[counterPitStopStrategy] = tyresWearMax;
                                tyreWearTimeDeltaSS[counterPitStopStrategy] = timeDeltaMs;
                            }
                        }

                        // Advances for every accepted row, even if the compound code or session/weekend
                        // check wrote nothing. Such rows leave a 0.0 slot in every compound array.
                        // All compound arrays share this one index, so at a given index only the
                        // array for that row's compound holds data.
                        counterPitStopStrategy++;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception in either pass ends the loop and is only shown to the user. If it
                // happens during the second pass, the new arrays keep the rows written so far and
                // counterPitStopStrategy holds the partial index. If it happens before allocation,
                // the previous arrays and count stay unchanged.
                MessageBox.Show("tabWindow: reading database / Exception " + ex.Message,
                    "TeamTelemetry Warning");
            }
        }
    }

    /// <summary>
    /// Parses the consumption with NumberStyles.Any and the invariant culture, so "1.85" means 1.85
    /// on any system locale. If parsing fails, stintFuelCons keeps its old value, but the start
    /// fuel load is still recomputed from it.
    /// </summary>
    private void tb_RaceFuelConsumption_TextChanged(object sender, TextChangedEventArgs e)
    {
        double value = 0;
        if (double.TryParse(tb_RaceFuelConsumption.Text, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out value))
        {
            stintFuelCons = value;
        }

        // Fuel load is laps times consumption, for example 50 × 1.85 = 92.50. Unlike the plus and
        // minus buttons, this path does not clamp the result to the range 0 to 150.
        pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
        // The check covers this handler running while tb_RaceFuelLoadStart is still unassigned.
        // The other handlers in this file use that text box without a check.
        if (tb_RaceFuelLoadStart != null)
            tb_RaceFuelLoadStart.Text =
                (pitstopStrategyFuelLoad).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        UpdatePitstopStrategyNumStints();
    }

    /// <summary>
    /// Steps the start fuel load down by 0.1 and floors it at 0, so 0.05 becomes -0.05 and then 0.
    /// The text box shows two decimals, which hides the small binary rounding left by repeated 0.1
    /// steps.
    /// </summary>
    private void button_FuelLoadMinus(object sender, MouseButtonEventArgs e)
    {
        pitstopStrategyFuelLoad -= (0.1);
        if (pitstopStrategyFuelLoad < 0) pitstopStrategyFuelLoad = 0;
        tb_RaceFuelLoadStart.Text =
            pitstopStrategyFuelLoad.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        UpdatePitstopStrategyNumStints();
    }

    /// <summary>
    /// Same as the 0.1 step, but by 1.0. For example, 0.6 becomes -0.4 and is floored to 0.
    /// </summary>
    private void buttonRight_FuelLoadMinus(object sender, MouseButtonEventArgs e)
    {
        pitstopStrategyFuelLoad -= (1.0);
        if (pitstopStrategyFuelLoad < 0) pitstopStrategyFuelLoad = 0;
        tb_RaceFuelLoadStart.Text =
            pitstopStrategyFuelLoad.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        UpdatePitstopStrategyNumStints();
    }

    /// <summary>
    /// Steps up by 0.1 with a ceiling of 150. For example, 149.95 becomes 150.05 and is clamped to
    /// 150.
    /// </summary>
    private void button_FuelLoadPlus(object sender, MouseButtonEventArgs e)
    {
        pitstopStrategyFuelLoad += (0.1);
        if (pitstopStrategyFuelLoad > 150) pitstopStrategyFuelLoad = 150;
        tb_RaceFuelLoadStart.Text =
            pitstopStrategyFuelLoad.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        UpdatePitstopStrategyNumStints();
    }

    /// <summary>
    /// Same as the 0.1 increase, but by 1.0, with the same ceiling of 150.
    /// </summary>
    private void buttonRight_FuelLoadPlus(object sender, MouseButtonEventArgs e)
    {
        pitstopStrategyFuelLoad += (1.0);
        if (pitstopStrategyFuelLoad > 150) pitstopStrategyFuelLoad = 150;
        tb_RaceFuelLoadStart.Text =
            pitstopStrategyFuelLoad.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        UpdatePitstopStrategyNumStints();
    }

    /// <summary>
    /// Lowers stint 1's base lap time by 0.1, floors it at 0 and shows it through
    /// MainWindow.timeFormat. It then copies the value into the average lap time of the compound
    /// chosen by stint1TyreType: 1 Soft, 2 Medium, 3 Hard, 4 Inter, 5 Wet, 6 SS. Any other type
    /// changes only the stint value. The average fields are kept per compound, so another stint on
    /// the same compound shares the new average, but its own base lap time does not change.
    /// </summary>
    private void button_stint1TimeMinus(object sender, MouseButtonEventArgs e)
    {
        lapTimeStint1Base -= 0.1;
        if (lapTimeStint1Base < 0) lapTimeStint1Base = 0;
        tb_PrepStint1LapTime.Text = MainWindow.timeFormat(lapTimeStint1Base);
        if (stint1TyreType == 1)
        {
            avgLapTimeSoft = lapTimeStint1Base;
        }

        if (stint1TyreType == 2)
        {
            avgLapTimeMedium = lapTimeStint1Base;
        }

        if (stint1TyreType == 3)
        {
            avgLapTimeHard = lapTimeStint1Base;
        }

        if (stint1TyreType == 4)
        {
            avgLapTimeInter = lapTimeStint1Base;
        }

        if (stint1TyreType == 5)
        {
            avgLapTimeWet = lapTimeStint1Base;
        }

        if (stint1TyreType == 6)
        {
            avgLapTimeSS = lapTimeStint1Base;
        }

        // The text refresh comes before the simulation, and every lap-time stepper in this file
        // uses the same order.
        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// Stint 2 counterpart of the stint 1 decrease. It works on lapTimeStint2Base and
    /// stint2TyreType, with the same floor at 0 and the same compound mapping.
    /// </summary>
    private void button_stint2TimeMinus(object sender, MouseButtonEventArgs e)
    {
        lapTimeStint2Base -= 0.1;
        if (lapTimeStint2Base < 0) lapTimeStint2Base = 0;
        tb_PrepStint2LapTime.Text = MainWindow.timeFormat(lapTimeStint2Base);
        if (stint2TyreType == 1)
        {
            avgLapTimeSoft = lapTimeStint2Base;
        }

        if (stint2TyreType == 2)
        {
            avgLapTimeMedium = lapTimeStint2Base;
        }

        if (stint2TyreType == 3)
        {
            avgLapTimeHard = lapTimeStint2Base;
        }

        if (stint2TyreType == 4)
        {
            avgLapTimeInter = lapTimeStint2Base;
        }

        if (stint2TyreType == 5)
        {
            avgLapTimeWet = lapTimeStint2Base;
        }

        if (stint2TyreType == 6)
        {
            avgLapTimeSS = lapTimeStint2Base;
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// Stint 3 counterpart of the stint 1 decrease. It works on lapTimeStint3Base and
    /// stint3TyreType.
    /// </summary>
    private void button_stint3TimeMinus(object sender, MouseButtonEventArgs e)
    {
        lapTimeStint3Base -= 0.1;
        if (lapTimeStint3Base < 0) lapTimeStint3Base = 0;
        tb_PrepStint3LapTime.Text = MainWindow.timeFormat(lapTimeStint3Base);
        if (stint3TyreType == 1)
        {
            avgLapTimeSoft = lapTimeStint3Base;
        }

        if (stint3TyreType == 2)
        {
            avgLapTimeMedium = lapTimeStint3Base;
        }

        if (stint3TyreType == 3)
        {
            avgLapTimeHard = lapTimeStint3Base;
        }

        if (stint3TyreType == 4)
        {
            avgLapTimeInter = lapTimeStint3Base;
        }

        if (stint3TyreType == 5)
        {
            avgLapTimeWet = lapTimeStint3Base;
        }

        if (stint3TyreType == 6)
        {
            avgLapTimeSS = lapTimeStint3Base;
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// Raises stint 1's base lap time by 0.1. There is no upper limit, unlike the floor at 0 on the
    /// decrease. The value is then copied to the matching compound average in the same way.
    /// </summary>
    private void button_stint1TimePlus(object sender, MouseButtonEventArgs e)
    {
        lapTimeStint1Base += 0.1;
        tb_PrepStint1LapTime.Text = MainWindow.timeFormat(lapTimeStint1Base);
        if (stint1TyreType == 1)
        {
            avgLapTimeSoft = lapTimeStint1Base;
        }

        if (stint1TyreType == 2)
        {
            avgLapTimeMedium = lapTimeStint1Base;
        }

        if (stint1TyreType == 3)
        {
            avgLapTimeHard = lapTimeStint1Base;
        }

        if (stint1TyreType == 4)
        {
            avgLapTimeInter = lapTimeStint1Base;
        }

        if (stint1TyreType == 5)
        {
            avgLapTimeWet = lapTimeStint1Base;
        }

        if (stint1TyreType == 6)
        {
            avgLapTimeSS = lapTimeStint1Base;
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// Stint 2 counterpart of the increase, with no upper limit.
    /// </summary>
    private void button_stint2TimePlus(object sender, MouseButtonEventArgs e)
    {
        lapTimeStint2Base += 0.1;
        tb_PrepStint2LapTime.Text = MainWindow.timeFormat(lapTimeStint2Base);
        if (stint2TyreType == 1)
        {
            avgLapTimeSoft = lapTimeStint2Base;
        }

        if (stint2TyreType == 2)
        {
            avgLapTimeMedium = lapTimeStint2Base;
        }

        if (stint2TyreType == 3)
        {
            avgLapTimeHard = lapTimeStint2Base;
        }

        if (stint2TyreType == 4)
        {
            avgLapTimeInter = lapTimeStint2Base;
        }

        if (stint2TyreType == 5)
        {
            avgLapTimeWet = lapTimeStint2Base;
        }

        if (stint2TyreType == 6)
        {
            avgLapTimeSS = lapTimeStint2Base;
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// Stint 3 counterpart of the increase, with no upper limit.
    /// </summary>
    private void button_stint3TimePlus(object sender, MouseButtonEventArgs e)
    {
        lapTimeStint3Base += 0.1;
        tb_PrepStint3LapTime.Text = MainWindow.timeFormat(lapTimeStint3Base);
        if (stint3TyreType == 1)
        {
            avgLapTimeSoft = lapTimeStint3Base;
        }

        if (stint3TyreType == 2)
        {
            avgLapTimeMedium = lapTimeStint3Base;
        }

        if (stint3TyreType == 3)
        {
            avgLapTimeHard = lapTimeStint3Base;
        }

        if (stint3TyreType == 4)
        {
            avgLapTimeInter = lapTimeStint3Base;
        }

        if (stint3TyreType == 5)
        {
            avgLapTimeWet = lapTimeStint3Base;
        }

        if (stint3TyreType == 6)
        {
            avgLapTimeSS = lapTimeStint3Base;
        }

        PitStopValueTextUpdate();
        PitstopSimulation();
    }

    /// <summary>
    /// The file name comes from the current track's entry in MainWindow.mTrack, giving
    /// "Strategy_&lt;track&gt;_default.csv" in the strategy folder. Each export for the same track
    /// therefore overwrites the previous one.
    /// </summary>
    private void TabRacePrep_ExportSession_Click(object sender, MouseButtonEventArgs e)
    {
        string fileName = ("Strategy_" + MainWindow.mTrack[racePrepTrackId] + "_default.csv");
        string strategyFilename = Path.Combine(MainWindow.pathStrategyString, fileName);
        // Creates the strategy folder on first use so that opening the writer does not fail on a
        // missing directory.
        if (!Directory.Exists(MainWindow.pathStrategyString))
            Directory.CreateDirectory(MainWindow.pathStrategyString);
        StrategySaveSessionFile(strategyFilename);
    }

    /// <summary>
    /// Writes the strategy as lines in a fixed order. The first line is the track name and the
    /// second a timestamp, and neither has a key the import recognises. Then come "Key;Value" lines
    /// for lengths, fuel, per-compound wear and lap times, stints, section thresholds and nine
    /// weather slots. Doubles are formatted with en-US, so the decimal mark is '.', which matches
    /// the invariant-culture parsing on import.
    /// </summary>
    private void StrategySaveSessionFile(string filename)
    {
        System.Globalization.CultureInfo oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;
        // Used only as an explicit format provider on the double values. Integer fields are
        // formatted with "0" and the thread's current culture.
        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
        try
        {
            var file = new System.IO.StreamWriter(filename);
            String outputString = MainWindow.mTrack[racePrepTrackId];
            file.WriteLine(outputString);
            // In the custom numeric format " 00:", the space and colon are literal. So hour 9
            // becomes " 09:", and with minute 5 the line ends in "09:05".
            outputString = DateTime.Now.ToString("dd.MM.yyyy") + DateTime.Now.Hour.ToString(" 00:") +
                           DateTime.Now.Minute.ToString("00");
            file.WriteLine(outputString);
            outputString = "TrackId;" + (racePrepTrackId).ToString("0");
            file.WriteLine(outputString);
            outputString = "SessionLengthIdx;" + (sessionLengthIdx).ToString("0");
            file.WriteLine(outputString);
            outputString = "LapNum;" + (raceLapLength).ToString("0");
            file.WriteLine(outputString);
            outputString = "PitStopTime;" + (stintPitStopTime).ToString("0");
            file.WriteLine(outputString);
            // Fuel and wear values keep two decimals and lap times three, so precision beyond that
            // is lost on a round trip through export and import.
            outputString = "FuelLoadStart;" + pitstopStrategyFuelLoad.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "FuelLoadFactor;" + pitstopStrategyFuelFactor.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "FuelCons;" + stintFuelCons.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "TyreWearSoft;" + avgTyreWearSoft.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "TyreWearMedium;" + avgTyreWearMedium.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "TyreWearHard;" + avgTyreWearHard.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "TyreWearInter;" + avgTyreWearInter.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "TyreWearWet;" + avgTyreWearWet.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "TyreWearSS;" + avgTyreWearSS.ToString("#0.00", ci);
            file.WriteLine(outputString);
            outputString = "LapTimeSoft;" + avgLapTimeSoft.ToString("#0.000", ci);
            file.WriteLine(outputString);
            outputString = "LapTimeMedium;" + avgLapTimeMedium.ToString("#0.000", ci);
            file.WriteLine(outputString);
            outputString = "LapTimeHard;" + avgLapTimeHard.ToString("#0.000", ci);
            file.WriteLine(outputString);
            outputString = "LapTimeInter;" + avgLapTimeInter.ToString("#0.000", ci);
            file.WriteLine(outputString);
            outputString = "LapTimeWet;" + avgLapTimeWet.ToString("#0.000", ci);
            file.WriteLine(outputString);
            outputString = "LapTimeSS;" + avgLapTimeSS.ToString("#0.000", ci);
            file.WriteLine(outputString);
            outputString = "Stint1Tyre;" + (stint1Tyre).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint2Tyre;" + (stint2Tyre).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint3Tyre;" + (stint3Tyre).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint1Begin;" + (stint1begin).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint1End;" + (stint1end).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint2Begin;" + (stint2begin).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint2End;" + (stint2end).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint3Begin;" + (stint3begin).ToString("0");
            file.WriteLine(outputString);
            outputString = "Stint3End;" + (stint3end).ToString("0");
            file.WriteLine(outputString);
            outputString = "StintNum;" + (numStints).ToString("0");
            file.WriteLine(outputString);
            outputString = "RainSectionBeginThd;" + (MainWindow.pRainSectionBeginThd).ToString("0");
            file.WriteLine(outputString);
            outputString = "RainSectionEndThd;" + (MainWindow.pRainSectionEndThd).ToString("0");
            file.WriteLine(outputString);
            outputString = "TyreSectionBeginThd;" + (MainWindow.pTyreSectionBeginThd).ToString("0");
            file.WriteLine(outputString);
            outputString = "TyreSectionEndThd;" + (MainWindow.pTyreSectionEndThd).ToString("0");
            file.WriteLine(outputString);
            // Writes slots 0 through 8, nine "Weather;index;rain;offset;type" lines. weatherRain,
            // weatherTimeOffset and weatherType must each have at least nine elements. A shorter
            // array throws into the catch below.
            int tempNumForecasts = 8;
            for (int i = 0; i <= tempNumForecasts; i++)
            {
                outputString = "Weather;" + (i).ToString("0") + ";" + (weatherRain[i]).ToString("0") + ";" +
                               (weatherTimeOffset[i]).ToString() + ";" + (weatherType[i]).ToString();
                file.WriteLine(outputString);
            }

            
            // Closing flushes the buffered lines, and the success message appears only after Close
            // returns.
            file.Close();
            MessageBox.Show("Export to " + filename + ".", "TeamTelemetry");
        }
        catch
        {
            // Any exception in the try reports the same message about the file being open
            // elsewhere, including a missing track entry or a weather index error.
            MessageBox.Show("Can't write file. " + filename + " Is it open somewhere?",
                "TeamTelemetry Warning");
        }
    }

    /// <summary>
    /// Lets the user pick a file in the strategy folder and reads it line by line. Each line is
    /// split on ';', and field 0 is matched against the export's key names. Keys can come in any
    /// order. Missing keys leave their fields unchanged, and unknown lines, including the two
    /// header lines, are ignored. Convert.ToInt32 and Double.Parse throw on malformed values, and
    /// nothing in this method catches them.
    /// </summary>
    private void TabRacePrep_ImportSession_Click(object sender, MouseButtonEventArgs e)
    {
        String tempFileName = "";
        Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog
        {
            InitialDirectory = MainWindow.pathStrategyString,
            Filter = "*.*|*.*"
        };
        if (dialog.ShowDialog() == true)
        {
            tempFileName = dialog.FileName;
            // The dialog's FileName is already a full path, and Path.Combine returns a rooted
            // second argument unchanged, so the picked file is opened as chosen.
            string filename = Path.Combine(MainWindow.pathStrategyString, tempFileName);
            int tempWeatherIdx = 0;
            string line = "";
            using (System.IO.StreamReader data = new System.IO.StreamReader(filename))
            {
                while ((line = data.ReadLine()) != null)
                {
                    // A line without ';' gives a single element. It can still be compared by key,
                    // but a recognised key with no value would throw when element 1 is read.
                    var tempStrings = line.Split(';');

                    if (tempStrings[0] == "TrackId")
                    {
                        racePrepTrackId = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "SessionLengthIdx")
                    {
                        sessionLengthIdx = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "LapNum")
                    {
                        raceLapLength = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "PitStopTime")
                    {
                        stintPitStopTime = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "FuelLoadStart")
                    {
                        // Doubles are parsed with the invariant culture, so they accept the '.'
                        // decimal mark that the en-US export writes.
                        pitstopStrategyFuelLoad =
                            Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "FuelLoadFactor")
                    {
                        pitstopStrategyFuelFactor =
                            Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "FuelCons")
                    {
                        stintFuelCons = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "TyreWearSoft")
                    {
                        avgTyreWearSoft = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "TyreWearMedium")
                    {
                        avgTyreWearMedium =
                            Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "TyreWearHard")
                    {
                        avgTyreWearHard = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "TyreWearInter")
                    {
                        avgTyreWearInter =
                            Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "TyreWearWet")
                    {
                        avgTyreWearWet = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "TyreWearSS")
                    {
                        avgTyreWearSS = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "LapTimeSoft")
                    {
                        avgLapTimeSoft = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "LapTimeMedium")
                    {
                        avgLapTimeMedium = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "LapTimeHard")
                    {
                        avgLapTimeHard = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "LapTimeInter")
                    {
                        avgLapTimeInter = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "LapTimeWet")
                    {
                        avgLapTimeWet = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "LapTimeSS")
                    {
                        avgLapTimeSS = Double.Parse(tempStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (tempStrings[0] == "Stint1Tyre")
                    {
                        stint1Tyre = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint2Tyre")
                    {
                        stint2Tyre = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint3Tyre")
                    {
                        stint3Tyre = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint1Begin")
                    {
                        stint1begin = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint2Begin")
                    {
                        stint2begin = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint3Begin")
                    {
                        stint3begin = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint1End")
                    {
                        stint1end = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint2End")
                    {
                        stint2end = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "Stint3End")
                    {
                        stint3end = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "StintNum")
                    {
                        numStints = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "RainSectionBeginThd")
                    {
                        MainWindow.pRainSectionBeginThd = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "RainSectionEndThd")
                    {
                        MainWindow.pRainSectionEndThd = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "TyreSectionBeginThd")
                    {
                        MainWindow.pTyreSectionBeginThd = Convert.ToInt32(tempStrings[1]);
                    }

                    if (tempStrings[0] == "TyreSectionEndThd")
                    {
                        MainWindow.pTyreSectionEndThd = Convert.ToInt32(tempStrings[1]);
                    }

                    // Weather lines fill slots in the order they appear. The index in field 1 is
                    // not used, and only rain and time offset are restored. The slot index is
                    // capped at 8, so any lines after the ninth keep overwriting slot 8.
                    if (tempStrings[0] == "Weather")
                    {
                        weatherRain[tempWeatherIdx] = Convert.ToInt32(tempStrings[2]);
                        weatherTimeOffset[tempWeatherIdx] = Convert.ToInt32(tempStrings[3]);
                        tempWeatherIdx++;
                        if (tempWeatherIdx > 8) tempWeatherIdx = 8;
                    }
                }
            }

            // UI refresh after parsing. The text update comes first, then the session length and
            // track selections, and finally the stint count update.
            PitStopValueTextUpdate();
            cmb_SessionLength.SelectedIndex = sessionLengthIdx;
            int trackSelectValue = -1;
            int iTrackSelectValue = 0;
            // Finds the position of racePrepTrackId among trackDict's keys in enumeration order
            // and uses that as the combo box index. For example, keys 0, 1, 2 and 5 with track id
            // 5 give index 3. An id that is not found leaves -1, which clears the selection.
            foreach (int key in MainWindow.trackDict.Keys)
            {
                if (key == racePrepTrackId)
                {
                    trackSelectValue = iTrackSelectValue;
                    break;
                }

                iTrackSelectValue++;
            }

            cmb_trackRacePrep.SelectedIndex = trackSelectValue;
            UpdatePitstopStrategyNumStints();
        }
    }

    /// <summary>
    /// Saves through MainWindow.SaveSettingsToFile with the settings path, then confirms to the
    /// user. No strategy field in this window is written here.
    /// </summary>
    private void TabRacePrep_SaveSettings_Click(object sender, MouseButtonEventArgs e)
    {
        MainWindow.SaveSettingsToFile(MainWindow.pathSettings, true);
        MessageBox.Show(
            "Settings for Tyre Wear and Rain Sections saved to genral TeamTelemetry settings file.",
            "TeamTelemetry");
    }

    /// <summary>
    /// Acts only on the Return key, and only while MainWindow.mTyreImg is not null. A race length
    /// of zero or below is corrected to 1 in both the field and the text box. Text that is not a
    /// number leaves raceLapLength as it was, but the steps after it still run.
    /// </summary>
    private void tb_PrepRaceLap_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return && MainWindow.mTyreImg != null)
        {
            int tempNumLaps;
            if (int.TryParse(tb_PrepRaceLength.Text, out tempNumLaps))
            {
                if (tempNumLaps <= 0)
                {
                    tempNumLaps = 1;
                    tb_PrepRaceLength.Text = "1";
                    raceLapLength = tempNumLaps;
                }
                else
                {
                    raceLapLength = tempNumLaps;
                }
            }

            // Resets the start fuel load to laps times consumption, for example 57 × 1.6 = 91.20.
            // This discards any earlier plus or minus adjustments and is not clamped to 150.
            pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
            tb_RaceFuelLoadStart.Text =
                (pitstopStrategyFuelLoad).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            // Values are recomputed first, then the text is refreshed, then the simulation runs on
            // the updated lap count.
            PitstopValueUpdate();

            PitStopValueTextUpdate();
            PitstopSimulation();
        }
    }
}
