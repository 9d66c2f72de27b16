/*
 * Rebuilds the race-preparation tab from static state held on MainWindow. When a weather forecast
 * is available, it clears and refills the temperature and rain chart series. It does this for
 * session type 15 and for session types 16 or 17, retitles the weather group boxes and lays out up
 * to nine weather icons per row across a fixed width. It then positions the EPM and APP marker
 * rectangles and writes the session-length line. If the database option is on, it reads Career
 * rows through MainWindow's shared SQLite command and reader. From these it averages fuel use and
 * per-compound tyre wear, first over this track and era and then over the current weekend. Every
 * path ends by calling UpdateRaceStart.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023;

public partial class TabWindow : Window
{
    /// <summary>
    /// Reads only static MainWindow state plus the racePrepTrackId field, and writes its results
    /// straight into controls. The one stored value is the fuelConsAvg field: it holds the weekend
    /// average at the end, or 0 when no weekend row qualifies.
    /// </summary>
    public void UpdateRacePrep()
    {
        // Without a forecast, the charts and icons are left untouched and keep whatever an earlier
        // call drew; the marker, label and database parts below still run.
        if (MainWindow.weatherAvailable)
        {
            // Every series is emptied before refilling so repeated calls rebuild the charts
            // instead of appending to old points.
            if (SeriesCollectionRacePrepWeatherInfo1[0].Values.Count > 0)
            {
                SeriesCollectionRacePrepWeatherInfo1[0].Values.Clear();
            }
            if (SeriesCollectionRacePrepWeatherInfo1[1].Values.Count > 0)
            {
                SeriesCollectionRacePrepWeatherInfo1[1].Values.Clear();
            }
            if (SeriesCollectionRacePrepWeatherInfo2[0].Values.Count > 0)
            {
                SeriesCollectionRacePrepWeatherInfo2[0].Values.Clear();
            }
            // The second-row series are cleared here too, before any filling, so both rows are
            // rebuilt from the same forecast snapshot.
            if (SeriesCollectionRace2PrepWeatherInfo1[0].Values.Count > 0)
            {
                SeriesCollectionRace2PrepWeatherInfo1[0].Values.Clear();
            }
            if (SeriesCollectionRace2PrepWeatherInfo1[1].Values.Count > 0)
            {
                SeriesCollectionRace2PrepWeatherInfo1[1].Values.Clear();
            }
            if (SeriesCollectionRace2PrepWeatherInfo2[0].Values.Count > 0)
            {
                SeriesCollectionRace2PrepWeatherInfo2[0].Values.Clear();
            }
            // In sprint mode the first group takes entry 21 and the second takes entry 0;
            // otherwise the first takes entry 0 plus an accuracy note and the second takes entry
            // 1.
            if (MainWindow.sprintRace)
            {
                MainWindow.windowTab.gr_WeatherInfo.Header = MainWindow.langOptionsTabWindowRacePrep[21, MainWindow.pLanguage];
                MainWindow.windowTab.gb_Weather2Info.Header = MainWindow.langOptionsTabWindowRacePrep[0, MainWindow.pLanguage];
            }
            else
            {
                var headerText = MainWindow.langOptionsTabWindowRacePrep[0, MainWindow.pLanguage] + " (";
                // An m_forecastAccuracy of 0 selects weather entry 7 and any other value selects
                // entry 8, closed with a parenthesis.
                if (MainWindow.m_forecastAccuracy == 0)
                {
                    headerText = headerText + MainWindow.langOptionsGeneralmWeather[7, MainWindow.pLanguage] + ")";
                }
                else
                {
                    headerText = headerText + MainWindow.langOptionsGeneralmWeather[8, MainWindow.pLanguage] + ")";
                }

                MainWindow.windowTab.gr_WeatherInfo.Header = headerText;
                MainWindow.windowTab.gb_Weather2Info.Header = MainWindow.langOptionsTabWindowRacePrep[1, MainWindow.pLanguage];
            }
            // Counts the session-type-15 samples put on the charts; the guard below stops at 9, so
            // LabelsX is written only at indices 0 to 8.
            var raceSampleCount = 0;
            // All 57 forecast slots are scanned and matching samples need not be contiguous; array
            // order becomes chart order.
            for (var i = 0; i < 57; i++)
            {
                if (MainWindow.m_weatherForecastSample[i].m_sessionType == 15 && raceSampleCount < 9)
                {
                    SeriesCollectionRacePrepWeatherInfo1[0].Values.Add((double)MainWindow.m_weatherForecastSample[i].m_trackTemperature);
                    SeriesCollectionRacePrepWeatherInfo1[1].Values.Add((double)MainWindow.m_weatherForecastSample[i].m_airTemperature);
                    SeriesCollectionRacePrepWeatherInfo2[0].Values.Add((double)MainWindow.m_weatherForecastSample[i].m_rainPercentage);
                    // The second-row loop below writes the same LabelsX slots from index 0, so
                    // where both rows have samples the labels end up as the second row's time
                    // offsets.
                    LabelsX[raceSampleCount] = MainWindow.m_weatherForecastSample[i].m_timeOffset + "";
                    raceSampleCount++;
                    if (raceSampleCount >= 9)
                    {
                        raceSampleCount = 9;
                    }
                }
            }
            // Counts matching samples again in the icon pass, so icon k lines up with chart point
            // k.
            var iconIndex = 0;
            // All nine icons are hidden first so slots beyond the current sample count do not keep
            // icons from an earlier call.
            iconRaceWeather0.Foreground = Brushes.Transparent;
            iconRaceWeather1.Foreground = Brushes.Transparent;
            iconRaceWeather2.Foreground = Brushes.Transparent;
            iconRaceWeather3.Foreground = Brushes.Transparent;
            iconRaceWeather4.Foreground = Brushes.Transparent;
            iconRaceWeather5.Foreground = Brushes.Transparent;
            iconRaceWeather6.Foreground = Brushes.Transparent;
            iconRaceWeather7.Foreground = Brushes.Transparent;
            iconRaceWeather8.Foreground = Brushes.Transparent;
            // Layout in pixels: icons start 30 from the left at a top offset of 410 and spread
            // over a 620-wide span.
            var iconLeft = 30.0;
            var iconTop = 410.0;
            var iconSpacing = 620.0;
            // With 0 or 1 samples the spacing stays 620, but only icon 0 is placed, at left 30.
            if (raceSampleCount > 1)
            {
                // Both operands are integers, so this is integer division before conversion to
                // double: 9 samples give 620/8 = 77 (not 77.5), and 4 samples give 206.
                iconSpacing = 620 / (raceSampleCount - 1);
            }

            // Uses the same type filter and order as the chart loop, so the n-th matching sample
            // gets the n-th icon.
            for (var j = 0; j < 57; j++)
            {
                if (MainWindow.m_weatherForecastSample[j].m_sessionType != 15)
                {
                    continue;
                }

                // From the tenth matching sample on, iconIndex is above 8 and matches no case, so
                // no icon is set, in line with the nine-point chart cap.
                switch (iconIndex)
                {
                    case 0:
                        iconRaceWeather0.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        // The inner expression reduces to iconIndex, so the left margin is 30 +
                        // spacing × index; with spacing 77, icon 3 sits at 261.
                        iconRaceWeather0.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        // Turning the icon white makes it visible again after the transparent
                        // reset above.
                        iconRaceWeather0.Foreground = Brushes.White;
                        break;
                    case 1:
                        iconRaceWeather1.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather1.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather1.Foreground = Brushes.White;
                        break;
                    case 2:
                        iconRaceWeather2.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather2.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather2.Foreground = Brushes.White;
                        break;
                    case 3:
                        iconRaceWeather3.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather3.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather3.Foreground = Brushes.White;
                        break;
                    case 4:
                        iconRaceWeather4.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather4.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather4.Foreground = Brushes.White;
                        break;
                    case 5:
                        iconRaceWeather5.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather5.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather5.Foreground = Brushes.White;
                        break;
                    case 6:
                        iconRaceWeather6.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather6.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather6.Foreground = Brushes.White;
                        break;
                    case 7:
                        iconRaceWeather7.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather7.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather7.Foreground = Brushes.White;
                        break;
                    case 8:
                        iconRaceWeather8.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[j].m_weather);
                        iconRaceWeather8.Margin = new Thickness(iconLeft + (iconSpacing * (raceSampleCount - (raceSampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRaceWeather8.Foreground = Brushes.White;
                        break;
                }

                iconIndex++;
            }

            // Redraws the first-row charts once their series are refilled.
            myRacePrepWeatherInfo1.Update();
            myRacePrepWeatherInfo2.Update();
            // The second row takes samples of session type 16 and of type 17 together, under the
            // same nine-sample cap.
            var race2SampleCount = 0;
            for (var k = 0; k < 57; k++)
            {
                if (MainWindow.m_weatherForecastSample[k].m_sessionType is not (16 or 17))
                {
                    continue;
                }

                if (race2SampleCount < 9)
                {
                    SeriesCollectionRace2PrepWeatherInfo1[0].Values.Add((double)MainWindow.m_weatherForecastSample[k].m_trackTemperature);
                    SeriesCollectionRace2PrepWeatherInfo1[1].Values.Add((double)MainWindow.m_weatherForecastSample[k].m_airTemperature);
                    SeriesCollectionRace2PrepWeatherInfo2[0].Values.Add((double)MainWindow.m_weatherForecastSample[k].m_rainPercentage);
                    LabelsX[race2SampleCount] = MainWindow.m_weatherForecastSample[k].m_timeOffset + "";
                    race2SampleCount++;
                    if (race2SampleCount >= 9)
                    {
                        race2SampleCount = 9;
                    }
                }
            }

            // The second-row icons are hidden first for the same reason as the first row.
            iconRace2Weather0.Foreground = Brushes.Transparent;
            iconRace2Weather1.Foreground = Brushes.Transparent;
            iconRace2Weather2.Foreground = Brushes.Transparent;
            iconRace2Weather3.Foreground = Brushes.Transparent;
            iconRace2Weather4.Foreground = Brushes.Transparent;
            iconRace2Weather5.Foreground = Brushes.Transparent;
            iconRace2Weather6.Foreground = Brushes.Transparent;
            iconRace2Weather7.Foreground = Brushes.Transparent;
            iconRace2Weather8.Foreground = Brushes.Transparent;
            // iconTop keeps its value of 410 from the first row; only the index, left start and
            // spacing are reset.
            iconIndex = 0;
            iconLeft = 30.0;
            iconSpacing = 620.0;
            if (race2SampleCount > 1)
            {
                // Same integer division as the first row: for example, 5 samples give 620/4 = 155.
                iconSpacing = 620 / (race2SampleCount - 1);
            }

            for (var l = 0; l < 57; l++)
            {
                if (MainWindow.m_weatherForecastSample[l].m_sessionType is not (16 or 17))
                {
                    continue;
                }

                switch (iconIndex)
                {
                    case 0:
                        iconRace2Weather0.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        // This reduces to 30 + spacing × iconIndex, exactly as in the first row.
                        iconRace2Weather0.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather0.Foreground = Brushes.White;
                        break;
                    case 1:
                        iconRace2Weather1.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather1.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather1.Foreground = Brushes.White;
                        break;
                    case 2:
                        iconRace2Weather2.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather2.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather2.Foreground = Brushes.White;
                        break;
                    case 3:
                        iconRace2Weather3.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather3.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather3.Foreground = Brushes.White;
                        break;
                    case 4:
                        iconRace2Weather4.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather4.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather4.Foreground = Brushes.White;
                        break;
                    case 5:
                        iconRace2Weather5.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather5.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather5.Foreground = Brushes.White;
                        break;
                    case 6:
                        iconRace2Weather6.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather6.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather6.Foreground = Brushes.White;
                        break;
                    case 7:
                        iconRace2Weather7.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather7.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather7.Foreground = Brushes.White;
                        break;
                    case 8:
                        iconRace2Weather8.Kind = MainWindow.weatherSelect(MainWindow.m_weatherForecastSample[l].m_weather);
                        iconRace2Weather8.Margin = new Thickness(iconLeft + (iconSpacing * (race2SampleCount - (race2SampleCount - iconIndex))), iconTop, 0.0, 0.0);
                        iconRace2Weather8.Foreground = Brushes.White;
                        break;
                }

                iconIndex++;
            }
        }

        // Maps the EPM setting from 0–13000 onto a bottom margin of 20–170; for example, 6500
        // gives 20 + 75 = 95.
        var epmMinMargin = new Thickness(12.0, 0.0, 0.0, 20.0 + (MainWindow.pRaceControlEpmMin * 150.0 / 13000.0));
        var epmMaxMargin = new Thickness(12.0, 0.0, 0.0, 20.0 + (MainWindow.pRaceControlEpmMax * 150.0 / 13000.0));
        MainWindow.windowTab.recRaceControlEpmMin.Margin = epmMinMargin;
        MainWindow.windowTab.recRaceControlEpmMax.Margin = epmMaxMargin;
        // Maps the APP setting from 0–100 onto the same 20–170 range; for example, 40 gives 20 +
        // 60 = 80.
        var appMinMargin = new Thickness(252.0, 0.0, 0.0, 20.0 + (MainWindow.pRaceControlAppMin * 150.0 / 100.0));
        var appMaxMargin = new Thickness(252.0, 0.0, 0.0, 20.0 + (MainWindow.pRaceControlAppMax * 150.0 / 100.0));
        MainWindow.windowTab.recRaceControlAppMin.Margin = appMinMargin;
        MainWindow.windowTab.recRaceControlAppMax.Margin = appMaxMargin;
        // Track columns 1 and 2 are joined with " in ". The session length and formula names are
        // looked up by casting m_sessionLength and m_era to array indices; this runs outside the
        // try, so a bad index throws to the caller.
        lbSessionLength.Content = MainWindow.trackInformation[racePrepTrackId, 1] + " in " + MainWindow.trackInformation[racePrepTrackId, 2] + " - " + MainWindow.langOptionsTabWindowRacePrep[5, MainWindow.pLanguage] + ": " + MainWindow.mSessionLength[(int)MainWindow.m_sessionLength] + " " +
                                  MainWindow.mFormula[(int)MainWindow.m_era];
        // History is read only when the database option is on; otherwise the fuel labels show
        // notice entries 12 and 13 in yellow.
        if (MainWindow.pDatabase)
        {
            // Any failure from here on is logged below and the labels not yet written keep their
            // earlier content.
            try
            {
                MainWindow.Datenbank_Laden();
                // The command and reader are shared static fields on MainWindow, so this replaces
                // whatever command was stored there before.
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                // Restricts rows to this track and formula with SessionType from 15 to 17, the
                // same session types charted above.
                var commandText = "SELECT * FROM Career WHERE Track=@track AND FormulaType = @formulaType AND (SessionType >= 15 AND SessionType < 18);";
                MainWindow.sqlite_cmd.CommandText = commandText;
                MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", MainWindow.mTrack[racePrepTrackId]);
                // The era is bound as m_era.ToString(), so FormulaType is compared against that
                // text form.
                MainWindow.sqlite_cmd.Parameters.AddWithValue("@formulaType", MainWindow.m_era.ToString());
                MainWindow.sqlite_cmd.ExecuteNonQuery();
                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                // Sums and counts are kept per measure; each average is computed only when its
                // count is above zero, which avoids dividing by zero.
                var fuelConsSum = 0.0;
                var fuelConsCount = 0;
                var softCount = 0;
                var mediumCount = 0;
                var hardCount = 0;
                var superSoftCount = 0;
                var interCount = 0;
                var wetCount = 0;
                var softSum = 0.0;
                var mediumSum = 0.0;
                var hardSum = 0.0;
                var superSoftSum = 0.0;
                var interSum = 0.0;
                var wetSum = 0.0;
                var softAvg = 0.0;
                var mediumAvg = 0.0;
                var hardAvg = 0.0;
                var superSoftAvg = 0.0;
                var interAvg = 0.0;
                var wetAvg = 0.0;
                // Track column 0 is taken as the race lap count; if it does not convert to Int16,
                // the exception goes to the catch and no history label is updated.
                var totalLaps = Convert.ToInt16(MainWindow.trackInformation[racePrepTrackId, 0]);
                while (MainWindow.sqlite_datareader.Read())
                {
                    MainWindow.convertDatum(MainWindow.sqlite_datareader.GetString(1));
                    // These ordinals are tied to the Career column order: 25 is fuel, 21 to 24 are
                    // soft, medium, hard and supersoft wear, and 54 to 55 are inter and wet wear.
                    var fuelCons = MainWindow.sqlite_datareader.GetDouble(25);
                    var softWear = MainWindow.sqlite_datareader.GetDouble(21);
                    var mediumWear = MainWindow.sqlite_datareader.GetDouble(22);
                    var hardWear = MainWindow.sqlite_datareader.GetDouble(23);
                    var superSoftWear = MainWindow.sqlite_datareader.GetDouble(24);
                    var interWear = MainWindow.sqlite_datareader.GetDouble(54);
                    var wetWear = MainWindow.sqlite_datareader.GetDouble(55);
                    // Only values strictly between 0 and 10 are counted, so a 0 or a 12.5 is
                    // skipped and does not dilute the average.
                    if (fuelCons is > 0.0 and < 10.0)
                    {
                        fuelConsSum += fuelCons;
                        fuelConsCount++;
                    }

                    if (softWear > 0.0 && softWear < 10.0)
                    {
                        softSum += softWear;
                        softCount++;
                    }

                    if (mediumWear > 0.0 && mediumWear < 10.0)
                    {
                        mediumSum += mediumWear;
                        mediumCount++;
                    }

                    if (hardWear > 0.0 && hardWear < 10.0)
                    {
                        hardSum += hardWear;
                        hardCount++;
                    }

                    // Supersoft wear accepts values up to 15, while the other compounds stop at
                    // 10.
                    if (superSoftWear > 0.0 && superSoftWear < 15.0)
                    {
                        superSoftSum += superSoftWear;
                        superSoftCount++;
                    }

                    if (interWear > 0.0 && interWear < 10.0)
                    {
                        interSum += interWear;
                        interCount++;
                    }

                    if (wetWear > 0.0 && wetWear < 10.0)
                    {
                        wetSum += wetWear;
                        wetCount++;
                    }
                }

                if (fuelConsCount > 0)
                {
                    // For example, sums of 4.8 over 3 sessions give 1.6; the label shows the
                    // session count and the average with up to two decimals.
                    fuelConsAvg = fuelConsSum / fuelConsCount;
                    lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[6, MainWindow.pLanguage] + " (" + fuelConsCount + " " + MainWindow.langOptionsTabWindowRacePrep[8, MainWindow.pLanguage] + ") " + fuelConsAvg.ToString("0.##") + " " + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage];
                    // Fuel for the full race is laps × average; for 50, 35 and 25 percent the fuel
                    // uses the lap count rounded up, but the lap count shown is rounded to
                    // nearest. With 57 laps at 1.6, this gives 91.2, 29 laps 46.4, 20 laps 32, and
                    // 14 laps shown with 24 kg, which is fuel for 15 laps.
                    lbFuelConsCalc.Content = "100% - " + totalLaps + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + (totalLaps * fuelConsAvg).ToString("0.##") + " kg  50% - " + (totalLaps * 0.5).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + (Math.Ceiling(totalLaps * 0.5) * fuelConsAvg).ToString("0.##") + " kg  35% - " + (totalLaps * 0.35).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + (Math.Ceiling(totalLaps * 0.35) * fuelConsAvg).ToString("0.##") +
                                             " kg  25% - " + (totalLaps * 0.25).ToString("0") + " " + MainWindow.langOptionsGameOverlay[13, MainWindow.pLanguage] + " " + (Math.Ceiling(totalLaps * 0.25) * fuelConsAvg).ToString("0.##") + " kg";
                }
                else
                {
                    lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[9, MainWindow.pLanguage];
                    lbFuelConsCalc.Content = "";
                }

                // Resets the colour to white, overriding the yellow left by a call made while the
                // database option was off.
                lbAvgFuelCons.Foreground = Brushes.White;
                lbFuelConsCalc.Foreground = Brushes.White;
                // For example, three soft values summing to 4.2 give 1.4, shown with one decimal
                // and the unit text from VehicleStatus entry 58.
                if (softCount > 0)
                {
                    softAvg = softSum / softCount;
                    lbAvgTyreWearSoft.Content = "Average Soft Tyre Wear based on " + softCount.ToString("0") + " Race Sessions:        \t" + softAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                }
                else
                {
                    lbAvgTyreWearSoft.Content = "Average Soft Tyre Wear in all Race Sessions:    \t No Data";
                }

                if (mediumCount > 0)
                {
                    mediumAvg = mediumSum / mediumCount;
                    lbAvgTyreWearMedium.Content = "Average Medium Tyre Wear based on " + mediumCount.ToString("0") + " Race Sessions: \t" + mediumAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                }
                else
                {
                    lbAvgTyreWearMedium.Content = "Average Medium Tyre Wear in all Race Sessions: \t No Data";
                }

                if (hardCount > 0)
                {
                    hardAvg = hardSum / hardCount;
                    lbAvgTyreWearHard.Content = "Average Hard Tyre Wear based on " + hardCount.ToString("0") + " Race Sessions:       \t" + hardAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                }
                else
                {
                    lbAvgTyreWearHard.Content = "Average Hard Tyre Wear in all Race Sessions:    \t No Data";
                }

                if (superSoftCount > 0)
                {
                    superSoftAvg = superSoftSum / superSoftCount;
                    lbAvgTyreWearSuperSoft.Content = "Average SuperSoft Tyre Wear based on " + superSoftCount.ToString("0") + " Race Sessions:       \t" + superSoftAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                }
                else
                {
                    lbAvgTyreWearSuperSoft.Content = "Average SuperSoft Tyre Wear in all Race Sessions: \t No Data";
                }

                if (interCount > 0)
                {
                    interAvg = interSum / interCount;
                    lbAvgTyreWearInter.Content = "Average Inter Tyre Wear based on " + interCount.ToString("0") + " Race Sessions:       \t" + interAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                }
                else
                {
                    lbAvgTyreWearInter.Content = "Average Inter Tyre Wear in all Race Sessions:    \t No Data";
                }

                if (wetCount > 0)
                {
                    wetAvg = wetSum / wetCount;
                    lbAvgTyreWearWet.Content = "Average Wet Tyre Wear based on " + wetCount.ToString("0") + " Race Sessions:        \t" + wetAvg.ToString("0.0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
                }
                else
                {
                    lbAvgTyreWearWet.Content = "Average Wet Tyre Wear in all Race Sessions:     \t No Data";
                }

                // The first reader is closed before the shared command is pointed at the weekend
                // query.
                MainWindow.sqlite_datareader.Close();
                // Rows are matched by weekend id alone, with no track, era or session-type filter,
                // so every stored session of this weekend counts.
                MainWindow.sqlite_cmd.CommandText = "SELECT * FROM Career WHERE WeekendId = @weekendId";
                // Clears the old parameters so @track and @formulaType from the first query do not
                // stay bound to the reused command.
                MainWindow.sqlite_cmd.Parameters.Clear();
                MainWindow.sqlite_cmd.Parameters.AddWithValue("@weekendId", MainWindow.m_weekendLinkIdentifier.ToString());
                MainWindow.sqlite_cmd.ExecuteNonQuery();
                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                fuelConsSum = 0.0;
                // Resetting the field here is why it ends as 0 when no weekend row passes the
                // filter.
                fuelConsAvg = 0.0;
                fuelConsCount = 0;
                softCount = 0;
                mediumCount = 0;
                hardCount = 0;
                superSoftCount = 0;
                softSum = 0.0;
                mediumSum = 0.0;
                hardSum = 0.0;
                softAvg = 0.0;
                mediumAvg = 0.0;
                hardAvg = 0.0;
                while (MainWindow.sqlite_datareader.Read())
                {
                    var weekendFuelCons = MainWindow.sqlite_datareader.GetDouble(25);
                    // Uses the same open range from 0 to 10 as the history pass.
                    if (weekendFuelCons is > 0.0 and < 10.0)
                    {
                        fuelConsSum += weekendFuelCons;
                        fuelConsCount++;
                    }
                }

                if (fuelConsCount > 0)
                {
                    fuelConsAvg = fuelConsSum / fuelConsCount;
                    // The figures appear in a different order from the history label: average,
                    // unit, then session count.
                    lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[10, MainWindow.pLanguage] + " " + fuelConsAvg.ToString("0.##") + " " + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage] + " " + fuelConsCount + " " +
                                                   MainWindow.langOptionsTabWindowRacePrep[8, MainWindow.pLanguage];
                    // Uses the same projection as the history label, still based on the track's
                    // lap count, but takes the laps word from VehicleStatus entry 57.
                    lbWeekendFuelConsCalc.Content = "100% - " + totalLaps + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + (totalLaps * fuelConsAvg).ToString("0.##") + " kg  50% - " + (totalLaps * 0.5).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + (Math.Ceiling(totalLaps * 0.5) * fuelConsAvg).ToString("0.##") +
                                                    " kg  35% - " + (totalLaps * 0.35).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " + (Math.Ceiling(totalLaps * 0.35) * fuelConsAvg).ToString("0.##") + " kg  25% - " + (totalLaps * 0.25).ToString("0") + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + " " +
                                                    (Math.Ceiling(totalLaps * 0.25) * fuelConsAvg).ToString("0.##") + " kg";
                }
                else
                {
                    // With no qualifying weekend row, entry 11 is shown and the projection is
                    // blanked.
                    lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[11, MainWindow.pLanguage];
                    lbWeekendFuelConsCalc.Content = "";
                }

                lbWeekendAvgFuelCons.Foreground = Brushes.White;
                lbWeekendFuelConsCalc.Foreground = Brushes.White;
                MainWindow.sqlite_datareader.Close();
            }
            catch (Exception ex)
            {
                // The exception is logged with a timestamp and is not rethrown, so UpdateRaceStart
                // still runs after a failed read.
                MainWindow.SimpleDebugText(DateTime.Now + ": RacePrep / can't load history data. Reason: " + ex.Message);
            }
        }
        else
        {
            // Tyre-wear labels are not touched on this path and keep whatever they showed before.
            lbAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[12, MainWindow.pLanguage];
            lbFuelConsCalc.Content = MainWindow.langOptionsTabWindowRacePrep[13, MainWindow.pLanguage];
            lbFuelConsCalc.Foreground = Brushes.Yellow;
            lbAvgFuelCons.Foreground = Brushes.Yellow;
            lbWeekendAvgFuelCons.Content = MainWindow.langOptionsTabWindowRacePrep[12, MainWindow.pLanguage];
            lbWeekendFuelConsCalc.Content = MainWindow.langOptionsTabWindowRacePrep[13, MainWindow.pLanguage];
            lbWeekendAvgFuelCons.Foreground = Brushes.Yellow;
            lbWeekendFuelConsCalc.Foreground = Brushes.Yellow;
        }
        // Reached on every path of this method, including after a logged database failure.
        UpdateRaceStart();
    }
}
