/*
 * Refreshes the race-preparation tab from shared telemetry state and the local history database.
 * When weatherAvailable is set, it rebuilds the chart series, axis labels and two rows of nine
 * weather icons from the forecast samples: one set for samples of session type 10 and one for type
 * 11. It then places four marker rectangles from MainWindow settings and fills the session-length
 * label. With pDatabase set, it queries the Career table twice through the shared sqlite_cmd and
 * sqlite_datareader to average fuel use and tyre wear, and turns the fuel average into fuel
 * amounts for fractions of the track's lap count.
 */
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Buffers;
using System.IO.Pipes;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {       
        #region Race Preparation 

        /// <summary>
        /// Meant to be called after the forecast, track and session fields have been filled. Every
        /// series is cleared before it is refilled, so repeated calls replace the charts rather
        /// than appending to them. The track label and the database section run even when
        /// weatherAvailable is false.
        /// </summary>
        public void UpdateRacePrep()
        {
            // Without forecast data, the charts, icons and group headers keep whatever an earlier
            // call left in them.
            if (weatherAvailable)
            {
                // Index 0 of the first collections holds track temperature and index 1 holds air
                // temperature, while the second collections hold rain percentage. The Race2
                // collections mirror this layout for session type 11.
                if (SeriesCollectionRacePrepWeatherInfo1[0].Values.Count > 0)
                    SeriesCollectionRacePrepWeatherInfo1[0].Values.Clear();

                if (SeriesCollectionRacePrepWeatherInfo1[1].Values.Count > 0)
                    SeriesCollectionRacePrepWeatherInfo1[1].Values.Clear();

                if (SeriesCollectionRacePrepWeatherInfo2[0].Values.Count > 0)
                    SeriesCollectionRacePrepWeatherInfo2[0].Values.Clear();

                if (SeriesCollectionRace2PrepWeatherInfo1[0].Values.Count > 0)
                    SeriesCollectionRace2PrepWeatherInfo1[0].Values.Clear();

                if (SeriesCollectionRace2PrepWeatherInfo1[1].Values.Count > 0)
                    SeriesCollectionRace2PrepWeatherInfo1[1].Values.Clear();

                if (SeriesCollectionRace2PrepWeatherInfo2[0].Values.Count > 0)
                    SeriesCollectionRace2PrepWeatherInfo2[0].Values.Clear();

                // In sprint mode the two group boxes get fixed headers from the race-prep table.
                // Otherwise the first header also names the forecast accuracy.
                if (MainWindow.sprintRace)
                {
                    MainWindow.windowTab.gr_WeatherInfo.Header = MainWindow.langOptionsTabWindowRacePrep[21, pLanguage];
                    MainWindow.windowTab.gb_Weather2Info.Header = MainWindow.langOptionsTabWindowRacePrep[0, pLanguage];
                }
                else
                {
                    // For example, with m_forecastAccuracy at 0 the header reads entry 0 followed
                    // by weather entry 7 in brackets. Any other accuracy value uses weather entry
                    // 8.
                    string tmpHeader = MainWindow.langOptionsTabWindowRacePrep[0, pLanguage] + " (";

                    if (m_forecastAccuracy == 0)
                        tmpHeader += MainWindow.langOptionsGeneralmWeather[7, pLanguage] + ")";
                    else
                        tmpHeader += MainWindow.langOptionsGeneralmWeather[8, pLanguage] + ")";

                    MainWindow.windowTab.gr_WeatherInfo.Header = tmpHeader;
                    MainWindow.windowTab.gb_Weather2Info.Header = MainWindow.langOptionsTabWindowRacePrep[1, pLanguage];
                }

                // count ends as the number of type 10 samples charted, at most 9. The icon spacing
                // below depends on it.
                int count = 0;
                // Assumes m_weatherForecastSample has at least 56 entries. Samples are taken in
                // array order, not sorted by time offset.
                for (int i = 0; i < 56; i++)
                {
                    // Only the first nine matching samples are charted, because the count < 9 test
                    // stops any further additions.
                    if (m_weatherForecastSample[i].m_sessionType == 10 && count < 9)
                    {
                        SeriesCollectionRacePrepWeatherInfo1[0].Values.Add((double)m_weatherForecastSample[i].m_trackTemperature);
                        SeriesCollectionRacePrepWeatherInfo1[1].Values.Add((double)m_weatherForecastSample[i].m_airTemperature);
                        SeriesCollectionRacePrepWeatherInfo2[0].Values.Add((double)m_weatherForecastSample[i].m_rainPercentage);
                        // LabelsX is shared by both charts. The type 11 loop below overwrites the
                        // same slots, so the labels that remain on screen belong to the type 11
                        // samples wherever that loop wrote.
                        LabelsX[count] = m_weatherForecastSample[i].m_timeOffset.ToString();
                        count++;
                        if (count >= 9)
                            count = 9;
                    }
                }

                // countW counts every type 10 sample, including those past the ninth, but only
                // values 0 to 8 match a switch case.
                int countW = 0;
                // All nine icons are hidden first, so a slot with no matching sample this time
                // stays invisible instead of showing stale weather.
                iconRaceWeather0.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather1.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather2.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather3.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather4.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather5.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather6.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather7.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRaceWeather8.Foreground = System.Windows.Media.Brushes.Transparent;
                // The icons start 30 units from the left at a fixed top of 410 and are spread
                // across 620 units of width.
                double left = 30.0;
                double top = 410;
                double right = 620;
                // This is integer division: 9 samples give 620 / 8 = 77, and 2 samples give 620.
                // With zero or one sample the width stays 620, and only slot 0 can be placed, at
                // 30.
                if (count > 1)
                    right = 620 / (count - 1);

                for (int i = 0; i < 56; i++)
                {
                    if (m_weatherForecastSample[i].m_sessionType == 10)
                    {
                        // The switch picks the icon control by its position among the matching
                        // samples. Indices 9 and above fall through without changes.
                        switch (countW)
                        {
                            case 0:
                                iconRaceWeather0.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                // count - (count - countW) reduces to countW, so the left margin
                                // is 30 + spacing × countW. For example, with spacing 77 the
                                // fourth icon (countW 3) sits at 30 + 231 = 261.
                                iconRaceWeather0.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0); 
                                iconRaceWeather0.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 1:
                                iconRaceWeather1.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather1.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather1.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 2:
                                iconRaceWeather2.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather2.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather2.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 3:
                                iconRaceWeather3.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather3.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather3.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 4:
                                iconRaceWeather4.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather4.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather4.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 5:
                                iconRaceWeather5.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather5.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather5.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 6:
                                iconRaceWeather6.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather6.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather6.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 7:
                                iconRaceWeather7.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather7.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather7.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 8:
                                iconRaceWeather8.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRaceWeather8.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRaceWeather8.Foreground = System.Windows.Media.Brushes.White;
                                break;
                        }

                        // countW advances only on matching samples, so icons are packed left to
                        // right regardless of gaps in the sample array.
                        countW++;
                    }
                }

                // Redraws the two type 10 charts after their series were rebuilt above.
                myRacePrepWeatherInfo1.Update();
                myRacePrepWeatherInfo2.Update();

                // Resetting count lets the type 11 pass apply the same nine-sample cap and spacing
                // as the type 10 pass.
                count = 0;
                for (int i = 0; i < 56; i++)
                {
                    // The same collection rules apply here for session type 11, writing into the
                    // Race2 series.
                    if (m_weatherForecastSample[i].m_sessionType == 11 && count < 9)
                    {
                        SeriesCollectionRace2PrepWeatherInfo1[0].Values.Add((double)m_weatherForecastSample[i].m_trackTemperature);
                        SeriesCollectionRace2PrepWeatherInfo1[1].Values.Add((double)m_weatherForecastSample[i].m_airTemperature);
                        SeriesCollectionRace2PrepWeatherInfo2[0].Values.Add((double)m_weatherForecastSample[i].m_rainPercentage);
                        LabelsX[count] = m_weatherForecastSample[i].m_timeOffset.ToString();
                        count++;
                        if (count >= 9)
                            count = 9;
                    }
                }

                // The second icon row is cleared the same way, so slots without a type 11 sample
                // stay hidden.
                iconRace2Weather0.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather1.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather2.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather3.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather4.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather5.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather6.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather7.Foreground = System.Windows.Media.Brushes.Transparent;
                iconRace2Weather8.Foreground = System.Windows.Media.Brushes.Transparent;

                // top is not reset, so both rows share the vertical position 410. Only left and
                // the spacing are recomputed here, from the type 11 count.
                countW = 0;
                left = 30.0;
                right = 620;
                // If no type 11 samples exist, count is 0, the spacing stays 620 and every icon in
                // this row remains transparent.
                if (count > 1)
                    right = 620 / (count - 1);

                for (int i = 0; i < 56; i++)
                {
                    if (m_weatherForecastSample[i].m_sessionType == 11)
                    {
                        switch (countW)
                        {
                            case 0:
                                iconRace2Weather0.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                // The left margin is again 30 + spacing × countW, so this row
                                // lines up with the first one whenever both have the same number
                                // of samples.
                                iconRace2Weather0.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather0.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 1:
                                iconRace2Weather1.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather1.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather1.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 2:
                                iconRace2Weather2.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather2.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather2.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 3:
                                iconRace2Weather3.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather3.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather3.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 4:
                                iconRace2Weather4.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather4.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather4.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 5:
                                iconRace2Weather5.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather5.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather5.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 6:
                                iconRace2Weather6.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather6.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather6.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 7:
                                iconRace2Weather7.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather7.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather7.Foreground = System.Windows.Media.Brushes.White;
                                break;

                            case 8:
                                iconRace2Weather8.Kind = weatherSelect(m_weatherForecastSample[i].m_weather);
                                iconRace2Weather8.Margin = new System.Windows.Thickness(left + right * (count - (count - countW)), top, 0, 0);
                                iconRace2Weather8.Foreground = System.Windows.Media.Brushes.White;
                                break;
                        }

                        countW++;
                    }
                }
            }

            // The bottom margin maps 0 to 13000 onto a 150-unit band above a base of 20. For
            // example, 6500 gives 20 + 75 = 95. Values outside that range move the marker past the
            // band.
            MainWindow.windowTab.recRaceControlEpmMin.Margin = new System.Windows.Thickness(12.0, 0, 0, 20 + MainWindow.pRaceControlEpmMin * 150.0 / 13000);
            MainWindow.windowTab.recRaceControlEpmMax.Margin = new System.Windows.Thickness(12.0, 0, 0, 20 + MainWindow.pRaceControlEpmMax * 150.0 / 13000);

            // These markers use a 0 to 100 scale onto the same 150-unit band, so 50 gives 20 + 75
            // = 95. They sit at a left offset of 252 instead of 12.
            MainWindow.windowTab.recRaceControlAppMin.Margin = new System.Windows.Thickness(252.0, 0, 0, 20 + MainWindow.pRaceControlAppMin * 150.0 / 100);
            MainWindow.windowTab.recRaceControlAppMax.Margin = new System.Windows.Thickness(252.0, 0, 0, 20 + MainWindow.pRaceControlAppMax * 150.0 / 100);

            // m_trackId indexes trackInformation and m_sessionLength indexes sessionLength
            // directly. Out-of-range values throw here, outside the try block below.
            lbSessionLength.Content = trackInformation[(int)m_trackId, 1] + " in " + trackInformation[(int)m_trackId, 2] + " - " + MainWindow.langOptionsTabWindowRacePrep[5, pLanguage] + ": " + sessionLength[(int)m_sessionLength];

            // Only this branch reads history data. Its try block catches any failure, logs it and
            // leaves the fuel and wear labels as they were.
            if (MainWindow.pDatabase)
            {
                try
                {
                    // Datenbank_Laden is called before sqlite_conn is used, and a fresh command is
                    // created from the connection.
                    Datenbank_Laden();

                    sqlite_cmd = sqlite_conn.CreateCommand();
                    Console.WriteLine("Database for RacePrep loaded!");

                    // Matches all history rows for the same track name and formula type whose
                    // SessionType is above 9. The values are bound as parameters rather than
                    // spliced into the text.
                    sqlite_cmd.CommandText = "SELECT * FROM Career WHERE Track=@track AND FormulaType = @formulaType AND (SessionType > 9);";
                    sqlite_cmd.Parameters.AddWithValue("@track", mTrack[(int)m_trackId]);
                    sqlite_cmd.Parameters.AddWithValue("@formulaType", m_era.ToString());
                    sqlite_cmd.ExecuteNonQuery();

                    // The columns below are read by position: 25 for fuel, and 21, 22 and 23 for
                    // the three tyre compounds. A change to the Career column order would silently
                    // change what is averaged.
                    sqlite_datareader = sqlite_cmd.ExecuteReader();

                    // Each quantity has its own sum and record count, because a row can supply a
                    // valid fuel value but not a valid wear value, or the reverse.
                    double avgFuelCons = 0.0;
                    int records = 0;
                    int recordsSoft = 0;
                    int recordsMedium = 0;
                    int recordsHard = 0;
                    double wearSoft = 0.0;
                    double wearMedium = 0.0;
                    double wearHard = 0.0;
                    double avgWearSoft = 0.0;
                    double avgWearMedium = 0.0;
                    double avgWearHard = 0.0;

                    // Column 0 of the track's trackInformation row is taken as the lap count for
                    // the fuel estimates. A non-numeric value throws and lands in the catch below.
                    int fuelCalcCalc_Laps = Convert.ToInt16(trackInformation[(int)m_trackId, 0]);

                    while (sqlite_datareader.Read())
                    {
                        double fuelCons = sqlite_datareader.GetDouble(25);
                        double wearTyreSoft = sqlite_datareader.GetDouble(21);
                        double wearTyreMedium = sqlite_datareader.GetDouble(22);
                        double wearTyreHard = sqlite_datareader.GetDouble(23);

                        // Values of 0 or less and of 10 or more are left out of both the sum and
                        // the count, so they do not shift the average.
                        if (fuelCons > 0.0 && fuelCons < 10.0)
                        {
                            avgFuelCons += fuelCons;
                            records++;
                        }

                        if (wearTyreSoft > 0.0 && wearTyreSoft < 10.0)
                        {
                            wearSoft += wearTyreSoft;
                            recordsSoft++;
                        }

                        if (wearTyreMedium > 0.0 && wearTyreMedium < 10.0)
                        {
                            wearMedium += wearTyreMedium;
                            recordsMedium++;
                        }

                        if (wearTyreHard > 0.0 && wearTyreHard < 10.0)
                        {
                            wearHard += wearTyreHard;
                            recordsHard++;
                        }
                    }

                    // Averaging only when records > 0 avoids a division by zero when no row passed
                    // the filter.
                    if (records > 0)
                    {
                        double returnVal = avgFuelCons / records;
                        lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[6, MainWindow.pLanguage] + " (" + records.ToString() + " " + MainWindow.langOptionsTabWindowRacePrep[8, MainWindow.pLanguage] + ") " + returnVal.ToString("0.##") + " " + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage];
                        // Each fraction shows the lap count rounded by the "0" format, but fuel is
                        // computed from the lap count rounded up. For example, 57 laps at an
                        // average of 1.6 gives 91.2 kg for 100%. At 25%, 14.25 laps is shown as 14
                        // while fuel uses 15 × 1.6 = 24 kg.
                        lbFuelConsCalc.Content = "100% - " + fuelCalcCalc_Laps.ToString() + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + (fuelCalcCalc_Laps * returnVal).ToString("0.##") + " kg  50% - " + ((double)(fuelCalcCalc_Laps * 0.5)).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + ((Math.Ceiling((double)(fuelCalcCalc_Laps * 0.5))) * returnVal).ToString("0.##") + " kg  35% - " + ((double)(fuelCalcCalc_Laps * 0.35)).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + ((Math.Ceiling((double)(fuelCalcCalc_Laps * 0.35))) * returnVal).ToString("0.##") + " kg  25% - " + ((double)(fuelCalcCalc_Laps * 0.25)).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + ((Math.Ceiling((double)(fuelCalcCalc_Laps * 0.25))) * returnVal).ToString("0.##") + " kg";
                    }
                    else
                    {
                        // With no usable fuel records, a notice text replaces the average and the
                        // calculation line is emptied.
                        lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[9, MainWindow.pLanguage];
                        lbFuelConsCalc.Content = "";
                    }

                    // The foreground is reset to white here because the no-database branch paints
                    // these labels yellow.
                    lbAvgFuelCons.Foreground = System.Windows.Media.Brushes.White;
                    lbFuelConsCalc.Foreground = System.Windows.Media.Brushes.White;

                    // Each compound is averaged on its own count. For example, soft values of 2.0
                    // and 3.0 from two rows show 2.5 with a count of 2.
                    if (recordsSoft > 0)
                    {
                        avgWearSoft = wearSoft / recordsSoft;
                        // These texts are fixed English apart from the unit, which comes from the
                        // vehicle-status language table.
                        lbAvgTyreWearSoft.Content = "Average Soft Tyre Wear based on " + recordsSoft.ToString("0") + " Race Sessions:        \t" + avgWearSoft.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                        lbAvgTyreWearSoft.Content = "Average Soft Tyre Wear in all Race Sessions: \t No Data";

                    if (recordsMedium > 0)
                    {
                        avgWearMedium = wearMedium / recordsMedium;
                        lbAvgTyreWearMedium.Content = "Average Medium Tyre Wear based on " + recordsMedium.ToString("0") + " Race Sessions: \t" + avgWearMedium.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                        lbAvgTyreWearMedium.Content = "Average Medium Tyre Wear in all Race Sessions: \t No Data";

                    if (recordsHard > 0)
                    {
                        avgWearHard = wearHard / recordsHard;
                        lbAvgTyreWearHard.Content = "Average Hard Tyre Wear based on " + recordsHard.ToString("0") + " Race Sessions:       \t" + avgWearHard.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                    }
                    else
                        lbAvgTyreWearHard.Content = "Average Hard Tyre Wear in all Race Sessions: \t No Data";

                    // The reader must be closed before the same command object runs its next
                    // query.
                    sqlite_datareader.Close();

                    // Clearing the parameters removes the @track and @formulaType bindings, so
                    // only @weekendId is bound to the second query.
                    sqlite_cmd.Parameters.Clear();
                    // This query matches every Career row of the current weekend, regardless of
                    // session type.
                    sqlite_cmd.CommandText = "SELECT * FROM Career WHERE WeekendId = @weekendId";
                    sqlite_cmd.Parameters.AddWithValue("@weekendId", m_weekendLinkIdentifier.ToString());
                    sqlite_cmd.ExecuteNonQuery();
                    sqlite_datareader = sqlite_cmd.ExecuteReader();

                    // The totals are reset so the weekend average does not include the track-wide
                    // rows counted above.
                    avgFuelCons = 0.0;
                    records = 0;
                    recordsSoft = 0;
                    recordsMedium = 0;
                    recordsHard = 0;
                    wearSoft = 0.0;
                    wearMedium = 0.0;
                    wearHard = 0.0;
                    avgWearSoft = 0.0;
                    avgWearMedium = 0.0;
                    avgWearHard = 0.0;

                    // Only fuel is read for the weekend, with the same 0 to 10 exclusive filter.
                    // Tyre wear is not shown per weekend.
                    while (sqlite_datareader.Read())
                    {
                        double fuelCons = sqlite_datareader.GetDouble(25);

                        if (fuelCons > 0.0 && fuelCons < 10.0)
                        {
                            avgFuelCons += fuelCons;
                            records++;
                        }
                    }

                    if (records > 0)
                    {
                        double returnVal = avgFuelCons / records;
                        lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[10, MainWindow.pLanguage] + " " + returnVal.ToString("0.##") + " " + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage] + " " + records.ToString() + " " + MainWindow.langOptionsTabWindowRacePrep[8, MainWindow.pLanguage];
                        // This follows the same 100, 50, 35 and 25 percent arithmetic as the
                        // track-wide line. The lap word comes from the vehicle-status table
                        // instead of the game-overlay table.
                        lbWeekendFuelConsCalc.Content = "100% - " + fuelCalcCalc_Laps.ToString() + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + (fuelCalcCalc_Laps * returnVal).ToString("0.##") + " kg  50% - " + ((double)(fuelCalcCalc_Laps * 0.5)).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + ((Math.Ceiling((double)(fuelCalcCalc_Laps * 0.5))) * returnVal).ToString("0.##") + " kg  35% - " + ((double)(fuelCalcCalc_Laps * 0.35)).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + ((Math.Ceiling((double)(fuelCalcCalc_Laps * 0.35))) * returnVal).ToString("0.##") + " kg  25% - " + ((double)(fuelCalcCalc_Laps * 0.25)).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + ((Math.Ceiling((double)(fuelCalcCalc_Laps * 0.25))) * returnVal).ToString("0.##") + " kg";
                    }
                    else
                    {
                        // Without valid weekend records, entry 11 is shown and the calculation
                        // line is emptied.
                        lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[11, MainWindow.pLanguage];
                        lbWeekendFuelConsCalc.Content = "";
                    }

                    lbWeekendAvgFuelCons.Foreground = System.Windows.Media.Brushes.White;
                    lbWeekendFuelConsCalc.Foreground = System.Windows.Media.Brushes.White;

                    sqlite_datareader.Close();
                }
                catch (Exception e)
                {
                    // Any failure in the block, such as a missing table, a bad column type or a
                    // non-numeric lap count, is written as a timestamped debug line. It is not
                    // shown to the user.
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": RacePrep / can't load history data. Reason: " + e.Message);
                }
            }
            else
            {
                // With the database disabled, all four fuel labels show entries 12 and 13 in
                // yellow. The tyre wear labels are left unchanged.
                lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[12, MainWindow.pLanguage];
                lbFuelConsCalc.Content = MainWindow.langOptionsTabWindowRacePrep[13, MainWindow.pLanguage];
                lbFuelConsCalc.Foreground = System.Windows.Media.Brushes.Yellow;
                lbAvgFuelCons.Foreground = System.Windows.Media.Brushes.Yellow;
                lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[12, MainWindow.pLanguage];
                lbWeekendFuelConsCalc.Content = MainWindow.langOptionsTabWindowRacePrep[13, MainWindow.pLanguage];
                lbWeekendAvgFuelCons.Foreground = System.Windows.Media.Brushes.Yellow;
                lbWeekendFuelConsCalc.Foreground = System.Windows.Media.Brushes.Yellow;
            }
        }
        #endregion
    }
}
