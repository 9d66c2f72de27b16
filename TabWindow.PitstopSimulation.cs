/*
 * Turns the race plan typed into this tab's text boxes into a lap-by-lap forecast on the
 * PitstopStrategyInfo chart, and also clears the comparison column of the setup view.
 * PitstopValueUpdate parses the boxes into shared fields such as raceLapLength, the stint ends,
 * the fuel and wear figures, and the MainWindow rain and tyre thresholds. PitstopSimulation reads
 * those fields, clamps the stint bounds through PitStopStrategyStintValueCheck and refills the
 * chart series. For each lap it builds tyre wear for up to three stints, a lap time from base
 * time, wear delta, fuel load and a split pit time, and a running race total. A rain projection is
 * then interpolated against that total time, and at most two lap ranges of it are shaded as
 * sections on the X axis.
 */
using System;
using System.Globalization;
using System.Windows;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Being static, it reaches the window only through MainWindow.windowTab, so that reference
        /// must be set before the call; it unticks the comparison flags and then blanks every label
        /// of the C column.
        /// </summary>
        public static void resetLapComp()
        {
            // Only the first setupDataCount flags are reset, so infoLapTimeLapCompChecked must
            // hold at least that many entries or the loop throws.
            for (int i = 0; i < setupDataCount; i++)
            {
                infoLapTimeLapCompChecked[i] = false;
            }

            // Each label is set to an empty string rather than hidden, so the column keeps its
            // layout while showing nothing.
            MainWindow.windowTab.lb_selectionC.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontWingAero.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontWingAero.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearWingAero.Content = "";
            MainWindow.windowTab.lb_setupMeasC_DiffOnThrottle.Content = "";
            MainWindow.windowTab.lb_setupMeasC_DiffOffThrottle.Content = "";
            MainWindow.windowTab.lb_setupMeasC_EngineBraking.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontCamber.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearCamber.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontToe.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearToe.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontSusp.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearSusp.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontRollBar.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearRollBar.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontRideHeight.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearRideHeight.Content = "";
            MainWindow.windowTab.lb_setupMeasC_BrakePressure.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontBrakeBias.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontRightTyrePressure.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FrontLeftTyrePressure.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearRightTyrePressure.Content = "";
            MainWindow.windowTab.lb_setupMeasC_RearLeftTyrePressure.Content = "";
            MainWindow.windowTab.lb_setupMeasC_FuelLoad.Content = "";

            // Lap number, air and track temperature, top speed and tyre of the compared lap are
            // cleared next, followed by lap and sector times and then the session details.
            MainWindow.windowTab.LbLabNumValC.Content = "";
            MainWindow.windowTab.LbAirtempValC.Content = "";
            MainWindow.windowTab.lb_tracktempValC.Content = "";
            MainWindow.windowTab.lb_topSpeedMeasC.Content = "";
            MainWindow.windowTab.lb_tyreValC.Content = "";

            MainWindow.windowTab.lb_lapTimeValC.Content = "";
            MainWindow.windowTab.lb_S1ValC.Content = "";
            MainWindow.windowTab.lb_S2ValC.Content = "";
            MainWindow.windowTab.lb_S3ValC.Content = "";

            MainWindow.windowTab.lb_dateValC.Content = "";
            MainWindow.windowTab.lb_carValC.Content = "";
            MainWindow.windowTab.lb_weatherValC.Content = "";
        }

        /// <summary>
        /// Stores 3 in the shared typeOfSession before handing it to prepareSetupData, so the field
        /// still holds this choice for any later reader.
        /// </summary>
        private void btn_SetupDataP_Click(object sender, RoutedEventArgs e)
        {
            typeOfSession = 3;
            prepareSetupData(typeOfSession);
        }

        /// <summary>
        /// Same pattern with 4; the field is overwritten on every click.
        /// </summary>
        private void btn_SetupDataQ_Click(object sender, RoutedEventArgs e)
        {
            typeOfSession = 4;
            prepareSetupData(typeOfSession);
        }

        /// <summary>
        /// Same pattern with 5.
        /// </summary>
        private void btn_SetupDataR_Click(object sender, RoutedEventArgs e)
        {
            typeOfSession = 5;
            prepareSetupData(typeOfSession);
        }


        ////PIT STOP STRATEGY

        public void PitstopValueUpdate()
        {
            // The clamp runs on the values held before this call parses the text boxes; the
            // freshly parsed stint ends are clamped on the next PitStopStrategyStintValueCheck
            // call, which PitstopSimulation makes at its start.
            PitStopStrategyStintValueCheck();

            int intValue = 0;

            // Int32.TryParse without a culture uses the current culture; text that fails to parse
            // leaves the field as it was, so a half-typed or empty box keeps the previous value.
            if (Int32.TryParse(tb_PrepRaceLength.Text, out intValue))
            {
                raceLapLength = Convert.ToInt32(tb_PrepRaceLength.Text);
            }

            if (Int32.TryParse(tb_PrepStint1End.Text, out intValue))
            {
                stint1end = Convert.ToInt32(tb_PrepStint1End.Text);
            }
            if (Int32.TryParse(tb_PrepStint2End.Text, out intValue))
            {
                stint2end = Convert.ToInt32(tb_PrepStint2End.Text);
            }
            if (Int32.TryParse(tb_PrepStint3End.Text, out intValue))
            {
                stint3end = Convert.ToInt32(tb_PrepStint3End.Text);
            }

            // The pit stop time is stored in whole seconds; the simulation splits it in halves,
            // e.g. 21 becomes 10.5 on the lap before the stop and 10.5 on the lap after it.
            if (Int32.TryParse(tb_RacePitStopTime.Text, out intValue))
            {
                int seconds = Convert.ToInt32(tb_RacePitStopTime.Text);
                stintPitStopTime = seconds;
            }


            double doubleValue = 0;

            // Doubles are parsed with InvariantCulture, so a point is the decimal separator
            // whatever the system locale; NumberStyles.Any also accepts signs, exponents,
            // thousands separators and currency symbols.
            if (double.TryParse(tb_RaceFuelConsumption.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue))
            {
                stintFuelCons = doubleValue;
            }

            // Resetting here has no effect on the outcome, because TryParse writes the out value
            // on both success and failure and only a successful parse updates the field.
            doubleValue = 0;

            if (double.TryParse(tb_RaceFuelLoadFactor.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue))
            {
                pitstopStrategyFuelFactor = doubleValue;
            }

            doubleValue = 0;

            if (double.TryParse(tb_RaceFuelLoadStart.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleValue))
            {
                pitstopStrategyFuelLoad = doubleValue;
            }

            // The rain and tyre thresholds go into static MainWindow fields, so other windows
            // share them; the simulation compares the rain projection with the two rain values and
            // draws the tyre pair as a band on the wear axis.
            if (Int32.TryParse(tb_RainSectionBegin.Text, out intValue))
            {
                MainWindow.pRainSectionBeginThd = Convert.ToInt32(tb_RainSectionBegin.Text);
            }
            if (Int32.TryParse(tb_RainSectionEnd.Text, out intValue))
            {
                MainWindow.pRainSectionEndThd = Convert.ToInt32(tb_RainSectionEnd.Text);
            }

            if (Int32.TryParse(tb_TyreSectionBegin.Text, out intValue))
            {
                MainWindow.pTyreSectionBeginThd = Convert.ToInt32(tb_TyreSectionBegin.Text);
            }
            if (Int32.TryParse(tb_TyreSectionEnd.Text, out intValue))
            {
                MainWindow.pTyreSectionEndThd = Convert.ToInt32(tb_TyreSectionEnd.Text);
            }

            doubleValue = 0;

            // The stint 1 wear value goes to the avgTyreWear field chosen by stint1TyreType (1 to
            // 6) and always to tyreWearStint1Base; any other type only updates the base. When two
            // stints share a type, the later stint's value is the one left in that avg field.
            if (double.TryParse(tb_PrepStint1TyreWear.Text, CultureInfo.InvariantCulture, out doubleValue))
            {
                if (stint1TyreType == 1)
                {
                    avgTyreWearSoft = doubleValue;
                }
                if (stint1TyreType == 2)
                {
                    avgTyreWearMedium = doubleValue;
                }
                if (stint1TyreType == 3)
                {
                    avgTyreWearHard = doubleValue;
                }
                if (stint1TyreType == 4)
                {
                    avgTyreWearInter = doubleValue;
                }
                if (stint1TyreType == 5)
                {
                    avgTyreWearWet = doubleValue;
                }
                if (stint1TyreType == 6)
                {
                    avgTyreWearSS = doubleValue;
                }

                // tyreWearStint1Base is the per-lap wear step that PitstopSimulation adds lap
                // after lap for stint 1.
                tyreWearStint1Base = doubleValue;
            }

            // Stint 2 follows the same pattern keyed on stint2TyreType and fills
            // tyreWearStint2Base.
            if (double.TryParse(tb_PrepStint2TyreWear.Text, CultureInfo.InvariantCulture, out doubleValue))
            {
                if (stint2TyreType == 1)
                {
                    avgTyreWearSoft = doubleValue;
                }
                if (stint2TyreType == 2)
                {
                    avgTyreWearMedium = doubleValue;
                }
                if (stint2TyreType == 3)
                {
                    avgTyreWearHard = doubleValue;
                }
                if (stint2TyreType == 4)
                {
                    avgTyreWearInter = doubleValue;
                }
                if (stint2TyreType == 5)
                {
                    avgTyreWearWet = doubleValue;
                }
                if (stint2TyreType == 6)
                {
                    avgTyreWearSS = doubleValue;
                }
                tyreWearStint2Base = doubleValue;
            }

            // Stint 3 follows the same pattern keyed on stint3TyreType and fills
            // tyreWearStint3Base.
            if (double.TryParse(tb_PrepStint3TyreWear.Text, CultureInfo.InvariantCulture, out doubleValue))
            {
                if (stint3TyreType == 1)
                {
                    avgTyreWearSoft = doubleValue;
                }
                if (stint3TyreType == 2)
                {
                    avgTyreWearMedium = doubleValue;
                }
                if (stint3TyreType == 3)
                {
                    avgTyreWearHard = doubleValue;
                }
                if (stint3TyreType == 4)
                {
                    avgTyreWearInter = doubleValue;
                }
                if (stint3TyreType == 5)
                {
                    avgTyreWearWet = doubleValue;
                }
                if (stint3TyreType == 6)
                {
                    avgTyreWearSS = doubleValue;
                }
                tyreWearStint3Base = doubleValue;
            }
        }

        /// <summary>
        /// Keeps the stints inside the race and end to end: the last of numStints stints ends at
        /// raceLapLength, earlier ends are capped at it, and each later stint begins where the
        /// previous one ends. Example with raceLapLength 50, numStints 2 and stint1end 20:
        /// stint2end becomes 50 and stint2begin becomes 20. A numStints outside 1 to 3 only gets
        /// the general caps further down.
        /// </summary>
        private void PitStopStrategyStintValueCheck()
        {
            if (numStints == 1)
            {
                stint1end = raceLapLength;
            }
            if (numStints == 2)
            {
                stint2end = raceLapLength;
                if (stint2begin > raceLapLength)
                {
                    stint2begin = raceLapLength;
                }
            }
            if (numStints == 3)
            {
                stint3end = raceLapLength;
                if (stint2end > raceLapLength)
                {
                    stint2end = raceLapLength;
                }
                if (stint3begin > raceLapLength)
                {
                    stint2begin = raceLapLength;
                }
                if (stint3begin > raceLapLength)
                {
                    stint3begin = raceLapLength;
                }
            }
            if (stint2begin > stint2end)
            {
                stint2begin = stint2end;
            }
            if (stint1end > raceLapLength)
            {
                stint1end = raceLapLength;
            }

            // These assignments override any earlier begin values, so each begin is always taken
            // from the previous stint's end; the caps that follow keep them within raceLapLength
            // when a previous end is still above it.
            stint2begin = stint1end;
            stint3begin = stint2end;
            if (stint2begin > raceLapLength)
            {
                stint2begin = raceLapLength;
            }
            if (stint3begin > raceLapLength)
            {
                stint3begin = raceLapLength;
            }
        }

        /// <summary>
        /// Needs the chart's series collection and the fields set by PitstopValueUpdate; series 0
        /// to 3 and 6 are refilled in lap order and the axes are rescaled from the results.
        /// </summary>
        public void PitstopSimulation()
        {
            double a, b, c;
            a = 0;
            b = 0;
            c = 0;

            // Until the series collection exists nothing is computed and the chart keeps its old
            // data.
            if (SeriesCollectionPitstopStrategyInfo != null)
            {
                // Clamping again here keeps every stint end within raceLapLength, which the arrays
                // below are sized from.
                PitStopStrategyStintValueCheck();
                UpdatePitstopStrategyStint();

                // Six rows, one for each position PosSeries can return (0 to 5), and raceLapLength
                // + 2 columns, so lap index raceLapLength and the slot after it are in range.
                double[,] lapStint1 = new double[6, raceLapLength + 2];
                double[,] lapStint2 = new double[6, raceLapLength + 2];
                double[,] lapStint3 = new double[6, raceLapLength + 2];


                // The loops below only append, so each series is emptied first; the Count check
                // skips series that are already empty.
                if (SeriesCollectionPitstopStrategyInfo[0].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[0].Values.Clear();
                }
                if (SeriesCollectionPitstopStrategyInfo[1].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[1].Values.Clear();
                }
                if (SeriesCollectionPitstopStrategyInfo[2].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[2].Values.Clear();
                }
                if (SeriesCollectionPitstopStrategyInfo[3].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[3].Values.Clear();
                }
                if (SeriesCollectionPitstopStrategyInfo[4].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[4].Values.Clear();
                }
                if (SeriesCollectionPitstopStrategyInfo[5].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[5].Values.Clear();
                }
                if (SeriesCollectionPitstopStrategyInfo[5].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[5].Values.Clear();
                }
                if (SeriesCollectionPitstopStrategyInfo[6].Values.Count > 0)
                {
                    SeriesCollectionPitstopStrategyInfo[6].Values.Clear();
                }

                // Only one row of each array is used: the row chosen from that stint's tyre by
                // PosSeries.
                int lapStint1Pos = PosSeries(stint1Tyre);
                int lapStint2Pos = PosSeries(stint2Tyre);
                int lapStint3Pos = PosSeries(stint3Tyre);

                // Each stint's wear starts at 0 on the lap it begins, so wear restarts after every
                // stop.
                lapStint1[lapStint1Pos, 0] = 0;
                lapStint2[lapStint2Pos, stint2begin] = 0;
                lapStint3[lapStint3Pos, stint3begin] = 0;

                // Stint 1 wear grows linearly: lap i holds i times tyreWearStint1Base, e.g. a base
                // of 2.5 gives 25 at lap 10.
                for (int i = 1; i <= stint1end; i++)
                {
                    lapStint1[lapStint1Pos, i] = lapStint1[lapStint1Pos, i - 1] + tyreWearStint1Base;
                }

                // With a single stint the stint 2 row stays at 0 and series 2 is left empty after
                // the clear above.
                if (numStints >= 2)
                {
                    // Laps before the stint are filled with -10, a value under the 0 minimum that
                    // AxisY[0] is given below.
                    for (int i = 0; i < stint1end; i++)
                    {
                        double lapCounter = -10;

                        lapStint2[lapStint2Pos, i] = lapCounter;
                    }

                    // Starting at stint2begin + 1 relies on stint2begin equalling stint1end; index
                    // stint2begin itself holds the 0 set above.
                    for (int i = stint2begin + 1; i <= stint2end; i++)
                    {
                        lapStint2[lapStint2Pos, i] = lapStint2[lapStint2Pos, i - 1] + tyreWearStint2Base;
                    }
                }

                if (numStints >= 3)
                {
                    for (int i = 0; i < stint2end; i++)
                    {
                        double lapCounter = -10;

                        lapStint3[lapStint3Pos, i] = lapCounter;
                    }

                    // Stint 3 wear likewise starts at 0 on stint3begin, which equals stint2end.
                    for (int i = stint3begin + 1; i <= stint3end; i++)
                    {
                        lapStint3[lapStint3Pos, i] = lapStint3[lapStint3Pos, i - 1] + tyreWearStint3Base;
                    }
                }

                // Each stint series gets one value per lap index from 0 to the stint's end, so its
                // points line up with the lap numbers on the X axis, with earlier laps carrying
                // the -10 filler.
                for (int i = 0; i <= stint1end; i++)
                {
                    SeriesCollectionPitstopStrategyInfo[1].Values.Add(lapStint1[lapStint1Pos, i]);
                }

                if (numStints >= 2)
                {
                    for (int i = 0; i <= stint2end; i++)
                    {
                        SeriesCollectionPitstopStrategyInfo[2].Values.Add(lapStint2[lapStint2Pos, i]);
                    }
                }
                if (numStints >= 3)
                {
                    for (int i = 0; i <= stint3end; i++)
                    {
                        SeriesCollectionPitstopStrategyInfo[3].Values.Add(lapStint3[lapStint3Pos, i]);
                    }
                }

                ((LineSeries)PitstopStrategyInfo.Series[1]).Stroke = MainWindow.colorTyreBrushes[stint1Tyre];
                ((LineSeries)PitstopStrategyInfo.Series[2]).Stroke = MainWindow.colorTyreBrushes[stint2Tyre];
                ((LineSeries)PitstopStrategyInfo.Series[3]).Stroke = MainWindow.colorTyreBrushes[stint3Tyre];

                // The wear axis is fixed to 0 to 100, while the lap-time axis AxisY[1] is scaled
                // from the computed times further down.
                PitstopStrategyInfo.AxisY[0].MinValue = 0;
                PitstopStrategyInfo.AxisY[0].MaxValue = 100;

                // totalLapTimeArray holds the race time at the end of each lap in the units of the
                // lap times, which the weather code later compares with offsets multiplied by 60;
                // fuelLoadArray holds the fuel left after each lap.
                double[] totalLapTimeArray = new double[raceLapLength + 2];
                double[] fuelLoadArray = new double[raceLapLength + 2];
                // Seeds for the running min and max; the first lap time under 300 replaces the min
                // and the first over 30 replaces the max.
                double calcMinLapTime = 300, calcMaxLapTime = 30;

                totalLapTimeArray[0] = 0;
                fuelLoadArray[0] = pitstopStrategyFuelLoad;

                a = lapTimeStint1Base;
                double lapTimeStint = 0;
                // Point for lap 0: base time plus the delta for zero wear plus the full starting
                // fuel times the fuel factor, so series 6 has one point per lap index like the
                // wear series.
                SeriesCollectionPitstopStrategyInfo[6].Values.Add(a + CalcTyreWearDeltaTime(lapStint1[lapStint1Pos, 0], lapStint1Pos) + fuelLoadArray[0] * pitstopStrategyFuelFactor);

                ////Calc Stint 1
                for (int i = 1; i <= stint1end; i++)
                {
                    // Lap i uses the fuel left after lap i - 1; e.g. start fuel 100, factor 0.03
                    // and consumption 1.5 add 3.0 on lap 1 and 2.955 on lap 2.
                    a = lapTimeStint1Base + CalcTyreWearDeltaTime(lapStint1[lapStint1Pos, i], lapStint1Pos) + fuelLoadArray[i - 1] * pitstopStrategyFuelFactor;
                    // The array is freshly zeroed, so += here just stores the previous total plus
                    // this lap.
                    totalLapTimeArray[i] += totalLapTimeArray[i - 1] + a;
                    fuelLoadArray[i] = fuelLoadArray[i - 1] - stintFuelCons;

                    // On the last lap of stint 1, half the pit time is added when another stint
                    // follows; the other half goes on the first lap of stint 2, e.g. 20 splits as
                    // 10 + 10.
                    if (i == stint1end)
                    {
                        if (numStints > 1)
                        {
                            totalLapTimeArray[i] += stintPitStopTime / 2.0;
                            lapTimeStint = a + stintPitStopTime / 2.0;
                            SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                        }
                        else
                        {
                            lapTimeStint = a;
                            SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                        }
                    }
                    else
                    {
                        lapTimeStint = a;
                        SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                    }

                    // These min and max values set the padding of AxisY[1] after all stints are
                    // done.
                    if (a > calcMaxLapTime)
                    {
                        calcMaxLapTime = lapTimeStint;
                    }

                    if (a < calcMinLapTime)
                    {
                        calcMinLapTime = lapTimeStint;
                    }
                }

                /////Calc Stint 2
                b = lapTimeStint2Base;
                if (numStints >= 2)
                {

                    // Stint 2 continues from the fuel and race time at stint2begin, so fuel is not
                    // refilled at the stop and the total keeps running.
                    for (int i = stint2begin + 1; i <= stint2end; i++)
                    {
                        b = lapTimeStint2Base + CalcTyreWearDeltaTime(lapStint2[lapStint2Pos, i], lapStint2Pos) + fuelLoadArray[i - 1] * pitstopStrategyFuelFactor;
                        totalLapTimeArray[i] += totalLapTimeArray[i - 1] + b;
                        fuelLoadArray[i] = fuelLoadArray[i - 1] - stintFuelCons;

                        // The out-lap gets the second half of the first stop; when stint 2 does
                        // not end the race, its last lap also takes the first half of the second
                        // stop. If stint 2 is a single lap, only the out-lap half is added.
                        if (i == stint2begin + 1)
                        {
                            totalLapTimeArray[i] += stintPitStopTime / 2.0;
                            lapTimeStint = b + stintPitStopTime / 2.0;
                            SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                        }
                        else if(i == stint2end && stint2end != raceLapLength)
                        {
                            totalLapTimeArray[i] += stintPitStopTime / 2.0;
                            lapTimeStint = b + stintPitStopTime / 2.0;
                            SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                        }
                        else
                        {
                            lapTimeStint = b;
                            SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                        }

                        if (b > calcMaxLapTime)
                        {
                            calcMaxLapTime = lapTimeStint;
                        }

                        if (b < calcMinLapTime)
                        {
                            calcMinLapTime = lapTimeStint;
                        }
                    }
                }
                c = lapTimeStint3Base;
                ////Calc Stint 3
                if (numStints >= 3)
                {
                    // Stint 3 only takes the out-lap half, since with three stints its end is
                    // raceLapLength.
                    for (int i = stint3begin + 1; i <= stint3end; i++)
                    {
                        c = lapTimeStint3Base + CalcTyreWearDeltaTime(lapStint3[lapStint3Pos, i], lapStint3Pos) + fuelLoadArray[i - 1] * pitstopStrategyFuelFactor;
                        totalLapTimeArray[i] += totalLapTimeArray[i - 1] + c;
                        fuelLoadArray[i] = fuelLoadArray[i - 1] - stintFuelCons;

                        if (i == stint3begin + 1)
                        {
                            totalLapTimeArray[i] += stintPitStopTime / 2.0;
                            lapTimeStint = c + stintPitStopTime / 2.0;
                            SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                        }
                        else
                        {
                            lapTimeStint = c;
                            SeriesCollectionPitstopStrategyInfo[6].Values.Add(lapTimeStint);
                        }

                        if (c > calcMaxLapTime)
                        {
                            calcMaxLapTime = lapTimeStint;
                        }

                        if (c < calcMinLapTime)
                        {
                            calcMinLapTime = lapTimeStint;
                        }
                    }
                }

                // Pads the lap-time axis by 15% on each side, floored at 0: a min of 90 and a max
                // of 100 give a range of 76.5 to 115.
                PitstopStrategyInfo.AxisY[1].MinValue = Math.Max(calcMinLapTime - calcMinLapTime * 0.15, 0);
                PitstopStrategyInfo.AxisY[1].MaxValue = calcMaxLapTime + calcMaxLapTime * 0.15;

                // Reads the total at raceLapLength, which is filled only when the last stint
                // reaches that lap; PitStopStrategyStintValueCheck sets that end for numStints 1
                // to 3.
                LbRaceTimeComplete.Content = "Complete Race Time: " + MainWindow.timeFormatFinish(totalLapTimeArray[raceLapLength]);

                /////Calc Weather
                double weatherSeg0b = 0;
                // Each weatherSeg value keeps the race time of the last lap that fell in the
                // previous segment, and the next segment interpolates from that time rather than
                // from its own start offset.
                double weatherSeg1b = 0;
                double weatherSeg2b = 0;
                double weatherSeg3b = 0;
                double weatherSeg4b = 0;
                double weatherSeg5b = 0;
                double weatherSeg6b = 0;
                // Laps whose race time is at or past weatherTimeOffset[8] * 60 match no branch and
                // keep the array's default 0.
                double[] weatherProjectionArray = new double[raceLapLength + 2];
                double[] weatherSlopeArray = new double[raceLapLength + 2];

                double weatherChange;
                double weatherValue = 0;

                for (int i = 0; i <= raceLapLength; i++)
                {
                    // Piecewise-linear rain forecast: weatherTimeOffset is multiplied by 60 for
                    // comparison with race time, weatherRain is read at indices 0 to 8 and
                    // weatherTimeOffset at 1 to 8. Example: offset[1] of 5 with rain values 10 and
                    // 30 gives a slope of 20 / 300, so a lap ending at 150 projects 20.
                    if (totalLapTimeArray[i] < weatherTimeOffset[1] * 60)
                    {
                        // The cast makes the slope a floating-point division.
                        weatherChange = (double)(weatherRain[1] - weatherRain[0]) / (weatherTimeOffset[1] * 60);
                        weatherValue = weatherRain[0] + weatherChange * totalLapTimeArray[i];

                        weatherProjectionArray[i] = weatherValue;

                        weatherSeg0b = totalLapTimeArray[i];
                    }
                    else if (totalLapTimeArray[i] < weatherTimeOffset[2] * 60)
                    {
                        // The second segment starts from weatherRain[1] at weatherSeg0b, which is
                        // still 0 if no lap fell in the first segment.
                        weatherChange = (double)(weatherRain[2] - weatherRain[1]) / ((weatherTimeOffset[2] - weatherTimeOffset[1]) * 60);
                        weatherValue = weatherRain[1] + weatherChange * (totalLapTimeArray[i] - weatherSeg0b);

                        weatherProjectionArray[i] = weatherValue;

                        weatherSeg1b = totalLapTimeArray[i];
                    }
                    else if (totalLapTimeArray[i] < weatherTimeOffset[3] * 60)
                    {
                        weatherChange = (double)(weatherRain[3] - weatherRain[2]) / ((weatherTimeOffset[3] - weatherTimeOffset[2]) * 60);
                        weatherValue = weatherRain[2] + weatherChange * (totalLapTimeArray[i] - weatherSeg1b);

                        weatherProjectionArray[i] = weatherValue;

                        weatherSeg2b = totalLapTimeArray[i];
                    }
                    else if (totalLapTimeArray[i] < weatherTimeOffset[4] * 60)
                    {
                        weatherChange = (double)(weatherRain[4] - weatherRain[3]) / ((weatherTimeOffset[4] - weatherTimeOffset[3]) * 60);
                        weatherValue = weatherRain[3] + weatherChange * (totalLapTimeArray[i] - weatherSeg2b);

                        weatherProjectionArray[i] = weatherValue;

                        weatherSeg3b = totalLapTimeArray[i];
                    }
                    else if (totalLapTimeArray[i] < weatherTimeOffset[5] * 60)
                    {
                        weatherChange = (double)(weatherRain[5] - weatherRain[4]) / ((weatherTimeOffset[5] - weatherTimeOffset[4]) * 60);
                        weatherValue = weatherRain[4] + weatherChange * (totalLapTimeArray[i] - weatherSeg3b);

                        weatherProjectionArray[i] = weatherValue;

                        weatherSeg4b = totalLapTimeArray[i];
                    }
                    else if (totalLapTimeArray[i] < weatherTimeOffset[6] * 60)
                    {
                        weatherChange = (double)(weatherRain[6] - weatherRain[5]) / ((weatherTimeOffset[6] - weatherTimeOffset[5]) * 60);
                        weatherValue = weatherRain[5] + weatherChange * (totalLapTimeArray[i] - weatherSeg4b);

                        weatherProjectionArray[i] = weatherValue;

                        weatherSeg5b = totalLapTimeArray[i];
                    }
                    else if (totalLapTimeArray[i] < weatherTimeOffset[7] * 60)
                    {
                        weatherChange = (double)(weatherRain[7] - weatherRain[6]) / ((weatherTimeOffset[7] - weatherTimeOffset[6]) * 60);
                        weatherValue = weatherRain[6] + weatherChange * (totalLapTimeArray[i] - weatherSeg5b);

                        weatherProjectionArray[i] = weatherValue;

                        weatherSeg6b = totalLapTimeArray[i];
                    }
                    else if (totalLapTimeArray[i] < weatherTimeOffset[8] * 60)
                    {
                        // The last segment ends at weatherTimeOffset[8] and sets no seg value,
                        // since nothing follows it.
                        weatherChange = (double)(weatherRain[8] - weatherRain[7]) / ((weatherTimeOffset[8] - weatherTimeOffset[7]) * 60);
                        weatherValue = weatherRain[7] + weatherChange * (totalLapTimeArray[i] - weatherSeg6b);

                        weatherProjectionArray[i] = weatherValue;
                    }
                }

                // Begin and end laps of up to two rain sections; only indices 0 and 1 are used for
                // the chart.
                int[] varSectionBegin = new int[raceLapLength + 2];
                int[] varSectionEnd = new int[raceLapLength + 2];
                int sectionNum = 0;
                bool sectionBeginCheck = false;
                bool sectionEndCheck = false;

                for (int i = 0; i < raceLapLength; i++)
                {
                    varSectionBegin[i] = 0;
                    varSectionEnd[i] = 0;
                }

                for (int i = 0; i <= raceLapLength; i++)
                {
                    // Each lap's projection is appended to series 0 while the section scan runs.
                    SeriesCollectionPitstopStrategyInfo[0].Values.Add(weatherProjectionArray[i]);

                    // A section opens on the first lap above the begin threshold whose next lap is
                    // higher, i.e. rain still rising; on the last lap the next slot is the unused
                    // 0 at raceLapLength + 1, so no section opens there.
                    if (weatherProjectionArray[i] > MainWindow.pRainSectionBeginThd && sectionBeginCheck == false && sectionNum < 2 && weatherProjectionArray[i + 1] > weatherProjectionArray[i])
                    {
                        varSectionBegin[sectionNum] = i;
                        sectionBeginCheck = true;
                    }
                    // Records that the projection has been above the end threshold at some point
                    // since the last close; a section closes only after that, on the first lap
                    // below the end threshold.
                    if (weatherProjectionArray[i] > MainWindow.pRainSectionEndThd)
                    {
                        sectionEndCheck = true;
                    }
                    if (weatherProjectionArray[i] < MainWindow.pRainSectionEndThd && sectionNum < 2 && sectionEndCheck && sectionBeginCheck)
                    {
                        varSectionEnd[sectionNum] = i;
                        // After two closed sections sectionNum is 2, and no further section is
                        // opened or closed.
                        sectionNum = sectionNum + 1;
                        sectionBeginCheck = false;
                        sectionEndCheck = false;
                    }
                }
                // A section still open when the laps run out is closed at the race's last lap.
                if (sectionBeginCheck && varSectionEnd[sectionNum] == 0)
                {
                    varSectionEnd[sectionNum] = raceLapLength;
                }

                //Filter unrealistic sections
                if (varSectionBegin[0] > varSectionEnd[0])
                {
                    // A begin after its end is not a usable range, so the section is reset to zero
                    // width.
                    varSectionEnd[0] = 0;
                    varSectionBegin[0] = 0;
                }
                if (varSectionBegin[1] > varSectionEnd[1])
                {
                    varSectionEnd[1] = 0;
                    varSectionBegin[1] = 0;
                }
                if (varSectionBegin[0] > 0 && sectionBeginCheck && sectionNum == 0)
                {
                    // An opened first section that never closed is stretched to the last lap; the
                    // next check does the same for the second.
                    varSectionEnd[0] = raceLapLength;
                }
                if (varSectionBegin[1] > 0 && sectionBeginCheck && sectionNum == 1)
                {
                    varSectionEnd[1] = raceLapLength;
                }

                ((AxisSection)PitstopStrategyInfo.AxisX[0].Sections[0]).Value = varSectionBegin[0];
                ((AxisSection)PitstopStrategyInfo.AxisX[0].Sections[0]).SectionWidth = varSectionEnd[0] - varSectionBegin[0];
                ((AxisSection)PitstopStrategyInfo.AxisX[0].Sections[1]).Value = varSectionBegin[1];
                ((AxisSection)PitstopStrategyInfo.AxisX[0].Sections[1]).SectionWidth = varSectionEnd[1] - varSectionBegin[1];
                ((AxisSection)PitstopStrategyInfo.AxisY[0].Sections[0]).Value = MainWindow.pTyreSectionBeginThd;
                ((AxisSection)PitstopStrategyInfo.AxisY[0].Sections[0]).SectionWidth = MainWindow.pTyreSectionEndThd - MainWindow.pTyreSectionBeginThd;
            }
        }

        /// <summary>
        /// Maps a tyre code to the row used in the stint arrays: 16, 17, 18, 19, 7 and 8 give 1, 2,
        /// 3, 3, 4 and 5, and any other code gives 0.
        /// </summary>
        private int PosSeries(int tyre)
        {
            int tyrePos = 0;
            switch (tyre)
            {
                case 16:
                    tyrePos = 1;
                    break;
                case 17:
                    tyrePos = 2;
                    break;
                case 18:
                    tyrePos = 3;
                    break;
                case 19:
                    tyrePos = 3;
                    break;
                case 7:
                    tyrePos = 4;
                    break;
                case 8:
                    tyrePos = 5;
                    break;

            }
            return tyrePos;
        }
    }
}
