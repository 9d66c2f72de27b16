/*
 * Builds the pit-stop strategy tab from stored lap history. UpdatePitstopStrategyPreparation first
 * copies the race-session weather forecast, then runs the same SQLite query twice for the selected
 * track and formula type. The first pass averages fuel per lap and counts rows; the second sizes
 * per-row tyre arrays and averages tyre wear and lap times per compound, split into race-session
 * and current-weekend samples. Those averages fill two data grids and the fields the stint
 * calculations read, with race values preferred and weekend values used when no race samples
 * exist. The remaining handlers react to combo boxes, text boxes, keys and a plus button by
 * adjusting race length, stint ends and fuel load, then rerun PitstopValueUpdate and
 * PitstopSimulation, while two helpers turn a wear value into a predicted lap-time loss in
 * seconds.
 */
#pragma warning disable CC0022, CC0057, format, CC0006, CC0180, CC0100, CC0001, CC0090, CC0017, CC0048, CC0020, CC0187, CC0045
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        /// Recomputes every fuel, tyre-wear and lap-time average for the track at racePrepTrackId
        /// and era m_era, and pushes them into the grids, the text boxes and the fields that
        /// PitStopValueTextUpdate and the stint simulation read. It does nothing when pDatabase is
        /// false. On any database error it logs and returns before touching the UI, so the values
        /// shown before stay on screen.
        /// </summary>
        public void UpdatePitstopStrategyPreparation()
        {
            if (pDatabase)
            {
                // Overwritten by the first database pass; a counter still at 0 there gives 0/0,
                // which is NaN, and that NaN is what the fallbacks near the end test for.
                double avgFuelCons = 0;
                double avgFuelConsWeekend = 0;

                // Running sums of per-lap wear from race-session rows, one per compound group;
                // each is divided by its matching rD counter.
                double tyreWearRaceCounterSoft = 0;
                double tyreWearRaceCounterMedium = 0;
                double tyreWearRaceCounterHard = 0;
                double tyreWearRaceCounterInter = 0;
                double tyreWearRaceCounterWet = 0;
                double tyreWearRaceCounterSS = 0;

                // Count the rows whose fuel value went into raceFuelSum and weekendFuelSum; shown
                // in the fuel grid as race / weekend.
                int fuelRaceCounter = 0;
                int fuelWeekendCounter = 0;

                // Same wear sums for rows whose link id matches the current weekend; each is
                // divided by its matching rW counter.
                double tyreWearWeekendCounterSoft = 0;
                double tyreWearWeekendCounterMedium = 0;
                double tyreWearWeekendCounterHard = 0;
                double tyreWearWeekendCounterInter = 0;
                double tyreWearWeekendCounterWet = 0;
                double tyreWearWeekendCounterSS = 0;

                // laptimeCounter counts valid laps of era m_era with a positive time from any
                // session; laptimeCounterWeekend counts only those of this weekend.
                long laptimeCounter = 0;
                long laptimeCounterWeekend = 0;

                // Per-compound lap counts, incremented in the same blocks as the rD and rW
                // counters, so each pair ends with equal values; they also fill the DataCount
                // column.
                long laptimeCounterRaceSoft = 0;
                long laptimeCounterRaceMedium = 0;
                long laptimeCounterRaceHard = 0;
                long laptimeCounterRaceInter = 0;
                long laptimeCounterRaceWet = 0;
                long laptimeCounterRaceSS = 0;

                long laptimeCounterWeekendSoft = 0;
                long laptimeCounterWeekendMedium = 0;
                long laptimeCounterWeekendHard = 0;
                long laptimeCounterWeekendInter = 0;
                long laptimeCounterWeekendWet = 0;
                long laptimeCounterWeekendSS = 0;

                double sumLapTimeWeekend = 0;

                double sumLapTimeRaceSoft = 0;
                double sumLapTimeRaceMedium = 0;
                double sumLapTimeRaceHard = 0;
                double sumLapTimeRaceInter = 0;
                double sumLapTimeRaceWet = 0;
                double sumLapTimeRaceSS = 0;

                double sumLapTimeWeekendSoft = 0;
                double sumLapTimeWeekendMedium = 0;
                double sumLapTimeWeekendHard = 0;
                double sumLapTimeWeekendInter = 0;
                double sumLapTimeWeekendWet = 0;
                double sumLapTimeWeekendSS = 0;

                // rD counters count race-session wear samples and rW counters weekend wear
                // samples, per compound; they are the divisors of the wear averages.
                long rDcounterSoft = 0, rDcounterMedium = 0, rDcounterHard = 0, rDcounterInter = 0, rDcounterWet = 0, rDcounterSS = 0;
                long rWcounterSoft = 0, rWcounterMedium = 0, rWcounterHard = 0, rWcounterInter = 0, rWcounterWet = 0, rWcounterSS = 0;

                // Both passes use this parameterised filter on the track name from column 6 of
                // trackInformation and on FormulaType given as the text of m_era.
                string sqlCMD = "SELECT * FROM database WHERE Track=@track AND FormulaType = @formulaType; ";

                int w_cntr = 0;
                // Packs only forecast samples with session type 15 into the front of weatherType,
                // weatherTimeOffset and weatherRain, so w_cntr ends as their count; exactly 57
                // entries are read, and slots from w_cntr onward are not cleared here.
                for (int w = 0; w < 57; w++)
                {
                    if (m_weatherForecastSample[w].m_sessionType == 15)
                    {
                        weatherType[w_cntr] = m_weatherForecastSample[w].m_weather;
                        weatherTimeOffset[w_cntr] = m_weatherForecastSample[w].m_timeOffset;
                        weatherRain[w_cntr] = m_weatherForecastSample[w].m_rainPercentage;
                        w_cntr++;
                    }
                }


                if (pDatabase)
                {
                    try
                    {

                        // Called before each of the two query passes.
                        Datenbank_Laden();

                        sqlite_cmd = sqlite_conn.CreateCommand();
                        sqlite_cmd.CommandText = sqlCMD;
                        sqlite_cmd.Parameters.AddWithValue("@track", trackInformation[racePrepTrackId, 6]);
                        sqlite_cmd.Parameters.AddWithValue("@formulaType", m_era.ToString());
                        sqlite_cmd.ExecuteNonQuery();
                        sqlite_datareader = sqlite_cmd.ExecuteReader();

                        double raceFuelSum = 0;
                        double weekendFuelSum = 0;

                        // First pass: sums fuel per lap and advances counterPitStopStrategy once
                        // for every row read, whatever its validity; that count later sets the
                        // tyre array length.
                        while (sqlite_datareader.Read())
                        {
                            bool boolDataCheck = true;
                            // Columns are read by position, so the index of each field must match
                            // the table's column order.
                            double dataFuelInLap = sqlite_datareader.GetDouble(26); //PrevLapFuelUsage
                            string dataValid = sqlite_datareader.GetString(11); //Datavalid
                            int dataSessionType = sqlite_datareader.GetInt32(5); //SessionType
                            long dataLinkId = sqlite_datareader.GetInt64(32); //linkId

                            // A Datavalid text of "0" marks a row as usable; any other value keeps
                            // it out of every sum.
                            if (dataValid == "0") boolDataCheck = true; else boolDataCheck = false; //Datavalid
                            // Race sample: fuel strictly between 0 and 10 per lap and session type
                            // 15, 16 or 17. For example 1.85 in session 16 counts, while 0 or 12.3
                            // is skipped.
                            if ((dataFuelInLap > 0 && dataFuelInLap < 10) && boolDataCheck && dataSessionType >= 15 && dataSessionType < 18)
                            {
                                raceFuelSum += dataFuelInLap;
                                fuelRaceCounter++;
                            }
                            // Weekend sample: same fuel range and validity, any session type,
                            // matched only on m_weekendLinkIdentifier; one row can count for both
                            // race and weekend.
                            if ((dataLinkId == m_weekendLinkIdentifier && dataFuelInLap > 0 && dataFuelInLap < 10) && boolDataCheck)
                            {
                                weekendFuelSum += dataFuelInLap;
                                fuelWeekendCounter++;
                            }
                            counterPitStopStrategy++;
                        }

                        // A double divided by an int: with no samples this is 0/0 and yields NaN
                        // rather than throwing; 18.6 over 10 laps gives 1.86.
                        avgFuelCons = raceFuelSum / fuelRaceCounter;
                        avgFuelConsWeekend = weekendFuelSum / fuelWeekendCounter;

                        sqlite_datareader.Close();

                        // Each array gets two slots more than the rows counted in the first pass;
                        // the second pass restarts counterPitStopStrategy at 0 and advances it
                        // only for rows with positive wear, using it as the write index.
                        tyreWearDataSoft = new double[counterPitStopStrategy + 2];
                        tyreWearDataMedium = new double[counterPitStopStrategy + 2];
                        tyreWearDataHard = new double[counterPitStopStrategy + 2];
                        tyreWearDataInter = new double[counterPitStopStrategy + 2];
                        tyreWearDataWet = new double[counterPitStopStrategy + 2];
                        tyreWearDataSS = new double[counterPitStopStrategy + 2];

                        tyreWearWorstSoft = new double[counterPitStopStrategy + 2];
                        tyreWearWorstMedium = new double[counterPitStopStrategy + 2];
                        tyreWearWorstHard = new double[counterPitStopStrategy + 2];
                        tyreWearWorstInter = new double[counterPitStopStrategy + 2];
                        tyreWearWorstWet = new double[counterPitStopStrategy + 2];
                        tyreWearWorstSS = new double[counterPitStopStrategy + 2];

                        tyreWearTimeDeltaSoft = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaMedium = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaHard = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaInter = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaWet = new double[counterPitStopStrategy + 2];
                        tyreWearTimeDeltaSS = new double[counterPitStopStrategy + 2];

                        Datenbank_Laden();

                        {
                            // Second pass over the same query collects lap times and tyre wear.
                            sqlite_cmd = sqlite_conn.CreateCommand();
                            sqlite_cmd.CommandText = sqlCMD;
                            sqlite_cmd.Parameters.AddWithValue("@track", trackInformation[racePrepTrackId, 6]);
                            sqlite_cmd.Parameters.AddWithValue("@formulaType", m_era.ToString());
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_datareader = sqlite_cmd.ExecuteReader();

                            // Reset so it becomes the write index into the tyre arrays; laptime is
                            // a shared field reassigned for every row.
                            counterPitStopStrategy = 0;
                            laptime = 0;

                            while (sqlite_datareader.Read())
                            {
                                string dataId = sqlite_datareader.GetString(1); //SessionUID
                                string dataId0 = sqlite_datareader.GetString(2); //PlayerCarUID
                                int visualTyre = sqlite_datareader.GetInt32(13); //VisualTyre
                                double dataTyreWear = sqlite_datareader.GetDouble(27); //PrevLapTyreWear
                                string dataId1 = sqlite_datareader.GetString(37); //MotionArrayUID
                                double wearFL = sqlite_datareader.GetDouble(38);
                                double wearFR = sqlite_datareader.GetDouble(39);
                                double wearRL = sqlite_datareader.GetDouble(40);
                                double wearRR = sqlite_datareader.GetDouble(41);
                                // Worst single-corner wear is the highest of the four wheel
                                // values, e.g. 3.1, 3.4, 2.8 and 2.9 give 3.4.
                                double wearMax = Math.Max(Math.Max(Math.Max(wearFL, wearFR), wearRL), wearRR);
                                int dataTimeDelta = sqlite_datareader.GetInt32(43); //TimeDeltaToWeekendBest
                                string dataValid = sqlite_datareader.GetString(11); //Datavalid
                                int dataEra = sqlite_datareader.GetInt32(30); //Era
                                int dataSessionType = sqlite_datareader.GetInt32(5); //SessionType
                                long dataLinkId = sqlite_datareader.GetInt64(32); //linkId


                                laptime = sqlite_datareader.GetDouble(6); //LapTime
                                bool boolDataCheck = true;
                                if (dataValid == "0") boolDataCheck = true; else boolDataCheck = false; //Datavalid
                                // Lap time counts toward the overall and weekend averages when
                                // positive, valid and of era m_era, independent of whether the row
                                // has tyre wear.
                                if (laptime > 0 && boolDataCheck && dataEra == m_era) //Datavalid
                                {
                                    sumLapTime += laptime;
                                    laptimeCounter++;
                                    if (dataLinkId == m_weekendLinkIdentifier)
                                    {
                                        sumLapTimeWeekend += laptime;
                                        laptimeCounterWeekend++;
                                    }
                                }
                                // Only rows with positive wear enter the compound blocks and
                                // advance the index; each array is freshly allocated, so slots
                                // belonging to another compound stay zero.
                                if (dataTyreWear > 0 && boolDataCheck && dataEra == m_era) //Datavalid
                                {
                                    // Visual tyre ids 16 and 20 are grouped as Soft; the following
                                    // blocks group 17/21 as Medium, 18/22 as Hard, 7 as Inter, 8
                                    // as Wet and 19 as SuperSoft.
                                    if (visualTyre == 16 || visualTyre == 20)
                                    {
                                        // Race samples are session types 15 to 17.
                                        if (dataSessionType >= 15 && dataSessionType < 18)
                                        {
                                            tyreWearDataSoft[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstSoft[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaSoft[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearRaceCounterSoft += dataTyreWear;
                                            rDcounterSoft++;
                                            sumLapTimeRaceSoft += laptime;
                                            laptimeCounterRaceSoft++;
                                        }
                                        // The weekend block writes the same three values into the
                                        // same slot as the race block, so a row matching both only
                                        // adds to both sets of sums and counters.
                                        if (dataLinkId == m_weekendLinkIdentifier)
                                        {
                                            tyreWearDataSoft[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstSoft[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaSoft[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearWeekendCounterSoft += dataTyreWear;
                                            rWcounterSoft++;
                                            sumLapTimeWeekendSoft += laptime;
                                            laptimeCounterWeekendSoft++;
                                        }
                                    }
                                    // Medium ids 17 and 21, with the same race and weekend split
                                    // as Soft.
                                    if (visualTyre == 17 || visualTyre == 21)
                                    {
                                        if (dataSessionType >= 15 && dataSessionType < 18)
                                        {
                                            tyreWearDataMedium[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstMedium[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaMedium[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearRaceCounterMedium += dataTyreWear;
                                            rDcounterMedium++;
                                            sumLapTimeRaceMedium += laptime;
                                            laptimeCounterRaceMedium++;
                                        }
                                        if (dataLinkId == m_weekendLinkIdentifier)
                                        {
                                            tyreWearDataMedium[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstMedium[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaMedium[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearWeekendCounterMedium += dataTyreWear;
                                            rWcounterMedium++;
                                            sumLapTimeWeekendMedium += laptime;
                                            laptimeCounterWeekendMedium++;
                                        }
                                    }
                                    // Hard ids 18 and 22, with the same race and weekend split.
                                    if (visualTyre == 18 || visualTyre == 22)
                                    {
                                        if (dataSessionType >= 15 && dataSessionType < 18)
                                        {
                                            tyreWearDataHard[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstHard[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaHard[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearRaceCounterHard += dataTyreWear;
                                            rDcounterHard++;
                                            sumLapTimeRaceHard += laptime;
                                            laptimeCounterRaceHard++;
                                        }
                                        if (dataLinkId == m_weekendLinkIdentifier)
                                        {
                                            tyreWearDataHard[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstHard[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaHard[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearWeekendCounterHard += dataTyreWear;
                                            rWcounterHard++;
                                            sumLapTimeWeekendHard += laptime;
                                            laptimeCounterWeekendHard++;
                                        }
                                    }
                                    // Inter id 7, same split.
                                    if (visualTyre == 7)
                                    {
                                        if (dataSessionType >= 15 && dataSessionType < 18)
                                        {
                                            tyreWearDataInter[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstInter[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaInter[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearRaceCounterInter += dataTyreWear;
                                            rDcounterInter++;
                                            sumLapTimeRaceInter += laptime;
                                            laptimeCounterRaceInter++;
                                        }
                                        if (dataLinkId == m_weekendLinkIdentifier)
                                        {
                                            tyreWearDataInter[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstInter[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaInter[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearWeekendCounterInter += dataTyreWear;
                                            rWcounterInter++;
                                            sumLapTimeWeekendInter += laptime;
                                            laptimeCounterWeekendInter++;
                                        }
                                    }
                                    // Wet id 8, same split.
                                    if (visualTyre == 8)
                                    {
                                        if (dataSessionType >= 15 && dataSessionType < 18)
                                        {
                                            tyreWearDataWet[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstWet[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaWet[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearRaceCounterWet += dataTyreWear;
                                            rDcounterWet++;
                                            sumLapTimeRaceWet += laptime;
                                            laptimeCounterRaceWet++;
                                        }
                                        if (dataLinkId == m_weekendLinkIdentifier)
                                        {
                                            tyreWearDataWet[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstWet[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaWet[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearWeekendCounterWet += dataTyreWear;
                                            rWcounterWet++;
                                            sumLapTimeWeekendWet += laptime;
                                            laptimeCounterWeekendWet++;
                                        }
                                    }
                                    // SuperSoft id 19, same split; its averages are computed for
                                    // every era even though the grid shows them only for era 2.
                                    if (visualTyre == 19)
                                    {
                                        if (dataSessionType >= 15 && dataSessionType < 18)
                                        {
                                            tyreWearDataSS[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstSS[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaSS[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearRaceCounterSS += dataTyreWear;
                                            rDcounterSS++;
                                            sumLapTimeRaceSS += laptime;
                                            laptimeCounterRaceSS++;
                                        }
                                        if (dataLinkId == m_weekendLinkIdentifier)
                                        {
                                            tyreWearDataSS[counterPitStopStrategy] = dataTyreWear;
                                            tyreWearWorstSS[counterPitStopStrategy] = wearMax;
                                            tyreWearTimeDeltaSS[counterPitStopStrategy] = dataTimeDelta;
                                            tyreWearWeekendCounterSS += dataTyreWear;
                                            rWcounterSS++;
                                            sumLapTimeWeekendSS += laptime;
                                            laptimeCounterWeekendSS++;
                                        }
                                    }
                                    // Advanced once per row with wear whether or not any compound
                                    // matched, so a visual tyre outside the listed ids leaves a
                                    // zero slot in every array.
                                    counterPitStopStrategy++;
                                }
                            }
                            // Overall and weekend lap-time averages; a zero count gives NaN.
                            avgLapTime = sumLapTime / laptimeCounter;
                            avgLapTimeWeekend = sumLapTimeWeekend / laptimeCounterWeekend;

                            // Per-compound wear averages; a compound without race rows gets NaN
                            // here, which the fallbacks replace with the weekend value. Example:
                            // Soft race sum 12.6 over 6 rows gives 2.1.
                            avgTyreWearSoftRace = tyreWearRaceCounterSoft / rDcounterSoft;
                            avgTyreWearSoftWeekend = tyreWearWeekendCounterSoft / rWcounterSoft;
                            avgTyreWearMediumRace = tyreWearRaceCounterMedium / rDcounterMedium;
                            avgTyreWearMediumWeekend = tyreWearWeekendCounterMedium / rWcounterMedium;
                            avgTyreWearHardRace = tyreWearRaceCounterHard / rDcounterHard;
                            avgTyreWearHardWeekend = tyreWearWeekendCounterHard / rWcounterHard;
                            avgTyreWearInterRace = tyreWearRaceCounterInter / rDcounterInter;
                            avgTyreWearInterWeekend = tyreWearWeekendCounterInter / rWcounterInter;
                            avgTyreWearWetRace = tyreWearRaceCounterWet / rDcounterWet;
                            avgTyreWearWetWeekend = tyreWearWeekendCounterWet / rWcounterWet;
                            avgTyreWearSSRace = tyreWearRaceCounterSS / rDcounterSS;
                            avgTyreWearSSWeekend = tyreWearWeekendCounterSS / rWcounterSS;

                            // Per-compound lap-time averages with the same NaN rule, built from
                            // the lap time read in the same row as the wear.
                            avgLapTimeSoftRace = sumLapTimeRaceSoft / laptimeCounterRaceSoft;
                            avgLapTimeSoftWeekend = sumLapTimeWeekendSoft / laptimeCounterWeekendSoft;
                            avgLapTimeMediumRace = sumLapTimeRaceMedium / laptimeCounterRaceMedium;
                            avgLapTimeMediumWeekend = sumLapTimeWeekendMedium / laptimeCounterWeekendMedium;
                            avgLapTimeHardRace = sumLapTimeRaceHard / laptimeCounterRaceHard;
                            avgLapTimeHardWeekend = sumLapTimeWeekendHard / laptimeCounterWeekendHard;
                            avgLapTimeInterRace = sumLapTimeRaceInter / laptimeCounterRaceInter;
                            avgLapTimeInterWeekend = sumLapTimeWeekendInter / laptimeCounterWeekendInter;
                            avgLapTimeWetRace = sumLapTimeRaceWet / laptimeCounterRaceWet;
                            avgLapTimeWetWeekend = sumLapTimeWeekendWet / laptimeCounterWeekendWet;
                            avgLapTimeSSRace = sumLapTimeRaceSS / laptimeCounterRaceSS;
                            avgLapTimeSSWeekend = sumLapTimeWeekendSS / laptimeCounterWeekendSS;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Logs a timestamped message with the exception text; returning here skips
                        // the grid, text box and field updates below.
                        SimpleDebugText(DateTime.Now.ToString() + ": " + "Trackmap" + " / " + "can't load history data" + ". " + "Reason" + ": " + ex.Message);
                        return;
                    }


                    {
                        // Refills the shared collection so the grid shows one row per compound for
                        // the current era, in the order Soft, Medium, Hard, Inter, Wet.
                        if (tyreWearCollection.Count > 0)
                        {
                            tyreWearCollection.Clear();
                        }
                        // Wear is formatted with at most two decimals in invariant culture, so 2.1
                        // shows as 2.1 and NaN as NaN; DataCount reads race count / weekend count.
                        tyreWearCollection.Add(new SessionHistortyData()
                        {
                            FormulaType = mFormula[m_era],
                            TyreType = "Soft",
                            TyreWearRaceAvg = avgTyreWearSoftRace.ToString("0.##", CultureInfo.InvariantCulture),
                            TyreWearWeekendAvg = avgTyreWearSoftWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                            LapTimeRaceAvg = timeFormat(avgLapTimeSoftRace),
                            LapTimeWeekendAvg = timeFormat(avgLapTimeSoftWeekend),
                            DataCount = laptimeCounterRaceSoft.ToString() + " / " + laptimeCounterWeekendSoft.ToString()
                        });
                        tyreWearCollection.Add(new SessionHistortyData()
                        {
                            FormulaType = mFormula[m_era],
                            TyreType = "Medium",
                            TyreWearRaceAvg = avgTyreWearMediumRace.ToString("0.##", CultureInfo.InvariantCulture),
                            TyreWearWeekendAvg = avgTyreWearMediumWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                            LapTimeRaceAvg = timeFormat(avgLapTimeMediumRace),
                            LapTimeWeekendAvg = timeFormat(avgLapTimeMediumWeekend),
                            DataCount = laptimeCounterRaceMedium.ToString() + " / " + laptimeCounterWeekendMedium.ToString()
                        });
                        tyreWearCollection.Add(new SessionHistortyData()
                        {
                            FormulaType = mFormula[m_era],
                            TyreType = "Hard",
                            TyreWearRaceAvg = avgTyreWearHardRace.ToString("0.##", CultureInfo.InvariantCulture),
                            TyreWearWeekendAvg = avgTyreWearHardWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                            LapTimeRaceAvg = timeFormat(avgLapTimeHardRace),
                            LapTimeWeekendAvg = timeFormat(avgLapTimeHardWeekend),
                            DataCount = laptimeCounterRaceHard.ToString() + " / " + laptimeCounterWeekendHard.ToString()
                        });
                        tyreWearCollection.Add(new SessionHistortyData()
                        {
                            FormulaType = mFormula[m_era],
                            TyreType = "Inter",
                            TyreWearRaceAvg = avgTyreWearInterRace.ToString("0.##", CultureInfo.InvariantCulture),
                            TyreWearWeekendAvg = avgTyreWearInterWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                            LapTimeRaceAvg = timeFormat(avgLapTimeInterRace),
                            LapTimeWeekendAvg = timeFormat(avgLapTimeInterWeekend),
                            DataCount = laptimeCounterRaceInter.ToString() + " / " + laptimeCounterWeekendInter.ToString()
                        });
                        tyreWearCollection.Add(new SessionHistortyData()
                        {
                            FormulaType = mFormula[m_era],
                            TyreType = "Wet",
                            TyreWearRaceAvg = avgTyreWearWetRace.ToString("0.##", CultureInfo.InvariantCulture),
                            TyreWearWeekendAvg = avgTyreWearWetWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                            LapTimeRaceAvg = timeFormat(avgLapTimeWetRace),
                            LapTimeWeekendAvg = timeFormat(avgLapTimeWetWeekend),
                            DataCount = laptimeCounterRaceWet.ToString() + " / " + laptimeCounterWeekendWet.ToString()
                        });
                        // The SuperSoft row is added only for era 2.
                        if (m_era == 2)
                        {
                            tyreWearCollection.Add(new SessionHistortyData()
                            {
                                FormulaType = mFormula[m_era],
                                TyreType = "SuperSoft",
                                TyreWearRaceAvg = avgTyreWearSSRace.ToString("0.##", CultureInfo.InvariantCulture),
                                TyreWearWeekendAvg = avgTyreWearSSWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                                LapTimeRaceAvg = timeFormat(avgLapTimeSSRace),
                                LapTimeWeekendAvg = timeFormat(avgLapTimeSSWeekend),
                                DataCount = laptimeCounterRaceSS.ToString() + " / " + laptimeCounterWeekendSS.ToString()
                            });
                        }

                        // The fuel grid always holds exactly one row after this refill.
                        if (fuelConsumptionCollection.Count > 0)
                        {
                            fuelConsumptionCollection.Clear();
                        }
                        fuelConsumptionCollection.Add(new SessionHistoryDataFuel()
                        {
                            FormulaType = mFormula[m_era],
                            FuelRaceAvg = avgFuelCons.ToString("0.##", CultureInfo.InvariantCulture),
                            FuelWeekendAvg = avgFuelConsWeekend.ToString("0.##", CultureInfo.InvariantCulture),
                            DataCount = fuelRaceCounter.ToString() + " / " + fuelWeekendCounter.ToString()
                        });

                        // Prefers the race-session fuel average and falls back to the weekend
                        // average when no race rows existed; when both are NaN, stintFuelCons is
                        // NaN too.
                        if (double.IsNaN(avgFuelCons)) stintFuelCons = avgFuelConsWeekend; else stintFuelCons = avgFuelCons;

                        DataGridTyreWear.ItemsSource = tyreWearCollection;
                        DataGridFuel.ItemsSource = fuelConsumptionCollection;


                        // Start fuel is laps times per-lap use, e.g. 50 laps at 1.8 gives 90.00.
                        pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
                        tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);

                        LbPitStrategyInfo1.Content = "Track: " + trackInformation[racePrepTrackId, 6];
                        tb_RaceFuelConsumption.Text = stintFuelCons.ToString("0.00", CultureInfo.InvariantCulture);
                        // pitStopDur is shown without decimals and copied into stintPitStopTime
                        // for the stint calculation.
                        tb_RacePitStopTime.Text = pitStopDur.ToString("0");
                        stintPitStopTime = pitStopDur;

                        // Per-compound lap times used by the strategy: the race average unless it
                        // is NaN, then the weekend average, which may itself be NaN.
                        if (double.IsNaN(avgLapTimeSoftRace)) avgLapTimeSoft = avgLapTimeSoftWeekend; else avgLapTimeSoft = avgLapTimeSoftRace;
                        if (double.IsNaN(avgLapTimeMediumRace)) avgLapTimeMedium = avgLapTimeMediumWeekend; else avgLapTimeMedium = avgLapTimeMediumRace;
                        if (double.IsNaN(avgLapTimeHardRace)) avgLapTimeHard = avgLapTimeHardWeekend; else avgLapTimeHard = avgLapTimeHardRace;
                        if (double.IsNaN(avgLapTimeSSRace)) avgLapTimeSS = avgLapTimeSSWeekend; else avgLapTimeSS = avgLapTimeSSRace;
                        if (double.IsNaN(avgLapTimeInterRace)) avgLapTimeInter = avgLapTimeInterWeekend; else avgLapTimeInter = avgLapTimeInterRace;
                        if (double.IsNaN(avgLapTimeWetRace)) avgLapTimeWet = avgLapTimeWetWeekend; else avgLapTimeWet = avgLapTimeWetRace;

                        // Per-compound wear follows the same race-then-weekend choice.
                        if (double.IsNaN(avgTyreWearSoftRace)) avgTyreWearSoft = avgTyreWearSoftWeekend; else avgTyreWearSoft = avgTyreWearSoftRace;
                        if (double.IsNaN(avgTyreWearMediumRace)) avgTyreWearMedium = avgTyreWearMediumWeekend; else avgTyreWearMedium = avgTyreWearMediumRace;
                        if (double.IsNaN(avgTyreWearHardRace)) avgTyreWearHard = avgTyreWearHardWeekend; else avgTyreWearHard = avgTyreWearHardRace;
                        if (double.IsNaN(avgTyreWearSSRace)) avgTyreWearSS = avgTyreWearSSWeekend; else avgTyreWearSS = avgTyreWearSSRace;
                        if (double.IsNaN(avgTyreWearInterRace)) avgTyreWearInter = avgTyreWearInterWeekend; else avgTyreWearInter = avgTyreWearInterRace;
                        if (double.IsNaN(avgTyreWearWetRace)) avgTyreWearWet = avgTyreWearWetWeekend; else avgTyreWearWet = avgTyreWearWetRace;
                        // Runs last so it reads the fields set just above.
                        PitStopValueTextUpdate();
                    }
                }
            }
        }








        /// <summary>
        /// Predicts lap-time loss in seconds for a wear value by summing a fourth-degree polynomial
        /// whose coefficients are in ascending power and in milliseconds. tyreType 1 picks soft, 2
        /// medium, and 3 or any other value hard. Example soft at wear 10: 12.88 + 134.81 + 293.98
        /// − 69.69 + 4.61 ≈ 376.58 ms, returned as about 0.3766.
        /// </summary>
        private double CalcTyreWearDeltaTime(double tyreWear, int tyreType)
        {
            // softTyreWearFactors in millisec 
            double[] softTyreWearFactor = { 12.881283162039768,
            13.480622942105539,
            2.9398358739703756,
            -0.0696927808488872,
            0.0004605109156972654
            };

            double[] mediumTyreWearFactor = { -63.42146025977832,
            17.7162256822605,
            2.165790838165895,
            -0.0538958442429392,
            0.0003648580542097746
            };

            double[] hardTyreWearFactor = {
            -57.347851468382,
            17.725804041687393,
            1.2569097296947191,
            -0.031516044864666685,
            0.000218363944463913
            };

            double timeDeltaPredict = 0;
            // Replaced by one of the three tables in every branch, so the loop always sums five
            // terms.
            double[] tyreWearFactor = new double[softTyreWearFactor.Length];
            if (tyreType == 1)
            {
                tyreWearFactor = softTyreWearFactor;
            }
            else if (tyreType == 2)
            {
                tyreWearFactor = mediumTyreWearFactor;
            }
            else if (tyreType == 3)
            {
                tyreWearFactor = hardTyreWearFactor;
            }
            else
            {
                tyreWearFactor = hardTyreWearFactor;
            }
            // Term i is coefficient i times wear raised to the power i; at wear 0 only the
            // constant term remains.
            for (int i = 0; i < tyreWearFactor.Length; i++)
            {
                timeDeltaPredict = timeDeltaPredict + tyreWearFactor[i] * Math.Pow(tyreWear, i);
            }
            // Coefficients yield milliseconds; dividing by 1000 returns seconds.
            return timeDeltaPredict / 1000;
        }

        /// <summary>
        /// Same polynomial keyed by visual tyre id: 16 soft, 17 medium, 18 and any other id hard,
        /// while 0 evaluates the caller's array p, which may have any length. Example: tyreType 0
        /// with p = {100, 50} at wear 2 gives (100 + 100) / 1000 = 0.2.
        /// </summary>
        private double CalcTyreWearDeltaTimeP(double tyreWear, double[] p, int tyreType)
        {
            // softTyreWearFactors in millisec 
            double[] softTyreWearFactor = { 12.881283162039768,
            13.480622942105539,
            2.9398358739703756,
            -0.0696927808488872,
            0.0004605109156972654
            };

            double[] mediumTyreWearFactor = { -63.42146025977832,
            17.7162256822605,
            2.165790838165895,
            -0.0538958442429392,
            0.0003648580542097746
            };

            double[] hardTyreWearFactor = {
            -57.347851468382,
            17.725804041687393,
            1.2569097296947191,
            -0.031516044864666685,
            0.000218363944463913
            };

            double timeDeltaPredict = 0;
            // Only tyreType 0 keeps the passed coefficients; every other value ignores p.
            if (tyreType == 0)
            {
                p = p;
            }
            else if (tyreType == 16)
            {
                p = softTyreWearFactor;
            }
            else if (tyreType == 17)
            {
                p = mediumTyreWearFactor;
            }
            else if (tyreType == 18)
            {
                p = hardTyreWearFactor;
            }
            else
            {
                p = hardTyreWearFactor;
            }
            for (int i = 0; i < p.Length; i++)
            {
                timeDeltaPredict = timeDeltaPredict + p[i] * Math.Pow(tyreWear, i);
            }
            return timeDeltaPredict / 1000;
        }

        /// <summary>
        /// Shows each of the three stints as a tyre image picked from mTyreImg by the stint's tyre
        /// index plus a label such as "Lap 1 - 18"; mTyreImg needs an entry at stint1Tyre,
        /// stint2Tyre and stint3Tyre.
        /// </summary>
        private void UpdatePitstopStrategyStint()
        {
            img_PrepStint1.Source = new BitmapImage(mTyreImg[stint1Tyre]); lb_PrepStint1Range.Content = "Lap" + " " + stint1begin.ToString("0") + " - " + stint1end.ToString("0");
            img_PrepStint2.Source = new BitmapImage(mTyreImg[stint2Tyre]); lb_PrepStint2Range.Content = "Lap" + " " + stint2begin.ToString("0") + " - " + stint2end.ToString("0");
            img_PrepStint3.Source = new BitmapImage(mTyreImg[stint3Tyre]); lb_PrepStint3Range.Content = "Lap" + " " + stint3begin.ToString("0") + " - " + stint3end.ToString("0");
        }

        /// <summary>
        /// Stores the chosen history era index and rebuilds the race preparation view through
        /// UpdateRacePrep.
        /// </summary>
        private void cmb_TyreHistorySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object item = (sender as ComboBox).SelectedItem;
            tyreHistorySelectedEra = cmb_TyreHistory.SelectedIndex;
            UpdateRacePrep();
        }

        /// <summary>
        /// Offers every entry of mSessionEra except the last; mSessionEra needs at least one entry,
        /// or RemoveAt gets index -1 and throws.
        /// </summary>
        private void cmb_FormulaTypes_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> FormulaTypes = mSessionEra.ToList();
            FormulaTypes.RemoveAt(FormulaTypes.Count - 1);
            (sender as ComboBox).ItemsSource = FormulaTypes;
        }

        /// <summary>
        /// Offers the entries of mSessionLength as a fresh list.
        /// </summary>
        private void cmb_SessionLength_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> SessionLength = mSessionLength.ToList();
            (sender as ComboBox).ItemsSource = SessionLength;
        }

        /// <summary>
        /// Maps a session length choice to a lap count, writes it to the race length box,
        /// recomputes start fuel from stintFuelCons and reruns the value update and the simulation.
        /// </summary>
        private void cmb_SessionLength_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Total race laps come from column 0 of trackInformation; Convert.ToInt16 throws if
            // that entry cannot be converted to a short.
            int totalRaceLaps = Convert.ToInt16(trackInformation[racePrepTrackId, 0]);
            sessionLengthIdx = cmb_SessionLength.SelectedIndex;
            // Index 0 and any index outside 1 to 7 keep the typed length, or raceLapLength when
            // the box text does not parse.
            int cmb_raceLength = int.TryParse(tb_PrepRaceLength.Text, out int typedLength) ? typedLength : raceLapLength;
            switch (sessionLengthIdx)
            {
                case 1:
                    cmb_raceLength = 3;
                    break;
                case 2:
                    cmb_raceLength = 3;
                    break;
                case 3:
                    cmb_raceLength = 5;
                    break;
                case 4:
                    // Fractions are truncated: a 57-lap track gives 14 laps at 25%, 19 at 35%
                    // (from 19.95) and 28 at 50%.
                    cmb_raceLength = (int)(totalRaceLaps * 0.25);
                    break;
                case 5:
                    cmb_raceLength = (int)(totalRaceLaps * 0.35);
                    break;
                case 6:
                    cmb_raceLength = (int)(totalRaceLaps * 0.5);
                    break;
                case 7:
                    cmb_raceLength = totalRaceLaps;
                    break;
            }
            tb_PrepRaceLength.Text = cmb_raceLength.ToString("0"); ;
            // Fuel uses the chosen lap count directly, e.g. 28 laps at 1.8 gives 50.40.
            pitstopStrategyFuelLoad = cmb_raceLength * stintFuelCons;
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", CultureInfo.InvariantCulture);
            PitstopValueUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Any edit to the stint 1 wear box reruns the simulation.
        /// </summary>
        private void tb_PrepStint1TyreWear_TextChanged(object sender, TextChangedEventArgs e)
        {
            PitstopSimulation();
        }

        /// <summary>
        /// Copies a parsed race length into raceLapLength, capped at 99; zero or negative input
        /// becomes 3, and the clamped value is written back to the box. Text that does not parse
        /// leaves raceLapLength unchanged.
        /// </summary>
        private void tb_PrepRaceLength_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (int.TryParse(tb_PrepRaceLength.Text, out int value))
            {
                raceLapLength = value;
                if (raceLapLength > 99) raceLapLength = 99;
                if (raceLapLength < 1) raceLapLength = 3;
                tb_PrepRaceLength.Text = raceLapLength.ToString("0", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Enter reruns the simulation; the check skips it while mTyreImg is still null.
        /// </summary>
        private void tb_PrepStint1End_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter && mTyreImg != null)
            {
                PitstopSimulation();
            }
        }

        /// <summary>
        /// Same Enter and mTyreImg guard as the stint end handler, but both value updates run
        /// before the simulation.
        /// </summary>
        private void tb_PrepStint_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && mTyreImg != null)
            {
                PitstopValueUpdate();
                PitStopValueTextUpdate();
                PitstopSimulation();
            }
        }

        /// <summary>
        /// Leaving the box applies its value as Enter does, without the text refresh; marking the
        /// event handled stops it from bubbling to parent elements.
        /// </summary>
        private void tb_PrepStint1End_LostFocus(object sender, RoutedEventArgs e)
        {
            if (mTyreImg != null)
            {
                PitstopValueUpdate();
                PitstopSimulation();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Leaving the wear box reruns only the simulation, under the same mTyreImg guard.
        /// </summary>
        private void tb_PrepStint1TyreWear_LostFocus(object sender, RoutedEventArgs e)
        {
            if (mTyreImg != null)
            {
                PitstopSimulation();
            }
            e.Handled = true;
        }
        /// <summary>
        /// Filters typed input for decimal boxes: the composed text must be digits with at most one
        /// dot, and a dot is refused when the box already holds one. Typing 5 passes, a letter is
        /// blocked, and a second dot in 1.2 is blocked.
        /// </summary>
        private void NumberDoubleValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // The pattern also matches an empty string, so empty composition text is let through.
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                if (e.Text == "." && (sender as TextBox).Text.Contains(e.Text))
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves the end of stint 1 one lap later, starts stint 2 there and drags stint 2's end
        /// along when it would fall before it. Example: end 20 becomes 21, stint2begin becomes 21,
        /// and a stint2end of 19 becomes 21.
        /// </summary>
        private void button_stint1plus(object sender, MouseButtonEventArgs e)
        {
            stint1end = stint1end + 1;
            stint2begin = stint1end;
            if (stint2end < stint1end)
            {
                stint2end = stint1end;
            }
            // The single | evaluates both tests; with one stint, or past the race length, stint 1
            // ends at raceLapLength.
            if (numStints == 1 | stint1end > raceLapLength)
            {
                stint1end = raceLapLength;
            }
            // The box shows the new end as a whole number before the simulation reruns.
            tb_PrepStint1End.Text = stint1end.ToString("0");
            PitstopSimulation();
        }
    }
}
