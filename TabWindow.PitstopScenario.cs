/*
 * Refreshes the tab window's pit-stop charts from database rows, with pitstopScenarioSelection
 * choosing one of two views. Both views first call PitstopStrategyGetData with a SQL query built
 * from the era in MainWindow.m_era, then read tyre arrays and counters held in the window's
 * fields, so the query call always comes before the loops. View 0 draws per-compound tyre wear
 * lines for the selected track into SeriesCollectionPitstopStrategyTyreWearInfo. View 1 plots
 * worst wear against negated time delta as scatter points into SeriesCollectionPitStopScenario and
 * overlays fitted curves for soft, medium and hard. The two charts share one screen area, so each
 * view shows its own chart and hides the other.
 */
using LiveCharts.Wpf;
using LiveCharts;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MathNet.Numerics.Distributions;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Takes no arguments and returns nothing: all input comes from window and MainWindow
        /// fields, and all output goes into the bound series collections, axis limits and chart
        /// visibility. A selection other than 0 or 1 only clears the wear-info series and leaves
        /// both charts' visibility as it was.
        /// </summary>
        private void UpdatePitStopScenario()
        {
            // The collection is indexed 0 to 5 below, so it must hold at least six series; a null
            // collection turns the whole refresh into a no-op.
            if (SeriesCollectionPitstopStrategyTyreWearInfo != null)
            {
                // With the database flag unset nothing is cleared or queried, so both charts keep
                // whatever they last showed.
                if (MainWindow.pDatabase)
                {
                    // All six wear-info series are emptied first in every view, so points from an
                    // earlier track, era or view never pile up on new ones; the Count check only
                    // skips clearing a series that is already empty.
                    if (SeriesCollectionPitstopStrategyTyreWearInfo[0].Values.Count > 0)
                    {
                        SeriesCollectionPitstopStrategyTyreWearInfo[0].Values.Clear();
                    }
                    if (SeriesCollectionPitstopStrategyTyreWearInfo[1].Values.Count > 0)
                    {
                        SeriesCollectionPitstopStrategyTyreWearInfo[1].Values.Clear();
                    }
                    if (SeriesCollectionPitstopStrategyTyreWearInfo[2].Values.Count > 0)
                    {
                        SeriesCollectionPitstopStrategyTyreWearInfo[2].Values.Clear();
                    }
                    if (SeriesCollectionPitstopStrategyTyreWearInfo[3].Values.Count > 0)
                    {
                        SeriesCollectionPitstopStrategyTyreWearInfo[3].Values.Clear();
                    }
                    if (SeriesCollectionPitstopStrategyTyreWearInfo[4].Values.Count > 0)
                    {
                        SeriesCollectionPitstopStrategyTyreWearInfo[4].Values.Clear();
                    }
                    // Series 5 is cleared in every era, but only era 2 refills it below, so in
                    // other eras it stays empty.
                    if (SeriesCollectionPitstopStrategyTyreWearInfo[5].Values.Count > 0)
                    {
                        SeriesCollectionPitstopStrategyTyreWearInfo[5].Values.Clear();
                    }

                    // View 0 matches rows by the text in column 6 of MainWindow.trackInformation
                    // for racePrepTrackId, together with the era written as text.
                    if (pitstopScenarioSelection == 0)
                    {
                        string tSqlStatement = "SELECT * FROM database WHERE Track='" + MainWindow.trackInformation[racePrepTrackId, 6] + "' AND FormulaType = '" + MainWindow.m_era.ToString() + "'; ";
                        // The compound arrays read below are used only after this call, and their
                        // lengths decide which compounds get a line.
                        PitstopStrategyGetData(tSqlStatement);

                        // The maximum starts at 0, so zero or negative readings never raise it,
                        // and the axis limit below is taken from that maximum.
                        double minYvalue = 100;
                        double maxYvalue = 0;

                        // Optimal pit stop strategy tyre wear information

                        if (tyreWearDataSoft.Length > 1)
                        {
                            // A compound needs at least two values to be drawn; an array of one
                            // entry or none is skipped entirely. Each index becomes the next point
                            // of series 0, so point order follows array order.
                            for (int i = 0; i < tyreWearDataSoft.Length; i++)
                            {
                                // Zero and negative entries stay off the chart but still enter the
                                // bounds: for {0, 2.5, 3.1} two points are drawn while the minimum
                                // drops to 0.
                                if (tyreWearDataSoft[i] > 0)
                                {
                                    SeriesCollectionPitstopStrategyTyreWearInfo[0].Values.Add(tyreWearDataSoft[i]);
                                }

                                // Minimum and maximum run across all compounds together, giving
                                // one shared axis range instead of one per compound.
                                if (tyreWearDataSoft[i] < minYvalue)
                                {
                                    minYvalue = tyreWearDataSoft[i];
                                }

                                if (tyreWearDataSoft[i] > maxYvalue)
                                {
                                    maxYvalue = tyreWearDataSoft[i];
                                }
                            }
                        }

                        // Medium goes into series 1 under the same rules as soft: at least two
                        // values, only positive ones plotted, all of them counted in the shared
                        // bounds.
                        if (tyreWearDataMedium.Length > 1)
                        {
                            for (int i = 0; i < tyreWearDataMedium.Length; i++)
                            {
                                if (tyreWearDataMedium[i] > 0)
                                {
                                    SeriesCollectionPitstopStrategyTyreWearInfo[1].Values.Add(tyreWearDataMedium[i]);
                                }

                                if (tyreWearDataMedium[i] < minYvalue)
                                {
                                    minYvalue = tyreWearDataMedium[i];
                                }

                                if (tyreWearDataMedium[i] > maxYvalue)
                                {
                                    maxYvalue = tyreWearDataMedium[i];
                                }
                            }
                        }

                        // Hard goes into series 2 the same way.
                        if (tyreWearDataHard.Length > 1)
                        {
                            for (int i = 0; i < tyreWearDataHard.Length; i++)
                            {
                                if (tyreWearDataHard[i] > 0)
                                {
                                    SeriesCollectionPitstopStrategyTyreWearInfo[2].Values.Add(tyreWearDataHard[i]);
                                }

                                if (tyreWearDataHard[i] < minYvalue)
                                {
                                    minYvalue = tyreWearDataHard[i];
                                }

                                if (tyreWearDataHard[i] > maxYvalue)
                                {
                                    maxYvalue = tyreWearDataHard[i];
                                }
                            }
                        }

                        // Intermediate goes into series 3 the same way.
                        if (tyreWearDataInter.Length > 1)
                        {
                            for (int i = 0; i < tyreWearDataInter.Length; i++)
                            {
                                if (tyreWearDataInter[i] > 0)
                                {
                                    SeriesCollectionPitstopStrategyTyreWearInfo[3].Values.Add(tyreWearDataInter[i]);
                                }

                                if (tyreWearDataInter[i] < minYvalue)
                                {
                                    minYvalue = tyreWearDataInter[i];
                                }

                                if (tyreWearDataInter[i] > maxYvalue)
                                {
                                    maxYvalue = tyreWearDataInter[i];
                                }
                            }
                        }

                        // Wet goes into series 4 the same way.
                        if (tyreWearDataWet.Length > 1)
                        {
                            for (int i = 0; i < tyreWearDataWet.Length; i++)
                            {
                                if (tyreWearDataWet[i] > 0)
                                {
                                    SeriesCollectionPitstopStrategyTyreWearInfo[4].Values.Add(tyreWearDataWet[i]);
                                }

                                if (tyreWearDataWet[i] < minYvalue)
                                {
                                    minYvalue = tyreWearDataWet[i];
                                }

                                if (tyreWearDataWet[i] > maxYvalue)
                                {
                                    maxYvalue = tyreWearDataWet[i];
                                }
                            }
                        }

                        // The SS array is read only when the era is 2; in any other era it is
                        // ignored and series 5 stays empty after the clear above.
                        if (MainWindow.m_era == 2)
                        {
                            if (tyreWearDataSS.Length > 1)
                            {
                                for (int i = 0; i < tyreWearDataSS.Length; i++)
                                {
                                    if (tyreWearDataSS[i] > 0)
                                    {
                                        SeriesCollectionPitstopStrategyTyreWearInfo[5].Values.Add(tyreWearDataSS[i]);
                                    }

                                    if (tyreWearDataSS[i] < minYvalue)
                                    {
                                        minYvalue = tyreWearDataSS[i];
                                    }

                                    if (tyreWearDataSS[i] > maxYvalue)
                                    {
                                        maxYvalue = tyreWearDataSS[i];
                                    }
                                }
                            }
                        }

                        // If no compound had a positive value, or every array was skipped, the
                        // maximum is still 0 and 15 is used so the axis still has a range.
                        if (maxYvalue == 0)
                        {
                            maxYvalue = 15;
                        }

                        PitstopStrategyTyreWearInfo.AxisY[0].MinValue = 0;
                        // The top of the axis is the maximum plus 10 percent, capped at 15: a peak
                        // of 8 gives 8.8, a peak of 14 gives 15.4 and is cut to 15, and the
                        // fallback 15 gives 16.5, also cut to 15.
                        PitstopStrategyTyreWearInfo.AxisY[0].MaxValue = Math.Min(15, maxYvalue + (maxYvalue * 0.1));

                        // Both charts occupy the same spot, so showing the wear chart means hiding
                        // the scenario scatter plot.
                        PitstopStrategyTyreWearInfo.Visibility = Visibility.Visible;
                        pitstopScenarioPlot.Visibility = Visibility.Hidden;
                    }
                    else if (pitstopScenarioSelection == 1)
                    {
                        // All ten scenario series are emptied first: 0 to 4 take measured points
                        // per compound and 6 to 8 the fitted curves for soft, medium and hard,
                        // while 5 and 9 are only cleared here.
                        if (SeriesCollectionPitStopScenario[0].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[0].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[1].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[1].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[2].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[2].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[3].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[3].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[4].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[4].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[5].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[5].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[6].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[6].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[7].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[7].Values.Clear();
                        }
                        if (SeriesCollectionPitStopScenario[8].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[8].Values.Clear();
                        }

                        if (SeriesCollectionPitStopScenario[9].Values.Count > 0)
                        {
                            SeriesCollectionPitStopScenario[9].Values.Clear();
                        }

                        // 1. Time delta vs. tyre wear
                        string tSqlStatement = "SELECT * FROM database WHERE sessionType >= 15 AND sessionType < 18 AND FormulaType = '" + MainWindow.m_era.ToString() + "';";
                        // Rows are chosen by sessionType from 15 to 17 and by era, not by track;
                        // the loops below read counterPitStopStrategy entries from each worst-wear
                        // and time-delta array after this call.
                        PitstopStrategyGetData(tSqlStatement);

                        // The names are swapped relative to the chart: the Y bounds collect worst
                        // wear, which goes on the X axis, and the X bounds collect negated time
                        // delta, which goes on the Y axis.
                        double minYvalue = 100;
                        double maxYvalue = 0;
                        double minXvalue = 10000;
                        double maxXvalue = 0;

                        // Counts every plotted point of all five compounds together; it later
                        // sizes the per-compound work arrays.
                        int count = 0;

                        // First pass: widen the bounds with every row of every compound, then plot
                        // the rows that pass the filter.
                        for (int i = 0; i < counterPitStopStrategy; i++)
                        {
                            // Wear bounds take each compound's value for the row, including rows
                            // the filter below keeps off the chart.
                            if (tyreWearWorstSoft[i] < minYvalue)
                            {
                                minYvalue = tyreWearWorstSoft[i];
                            }

                            if (tyreWearWorstSoft[i] > maxYvalue)
                            {
                                maxYvalue = tyreWearWorstSoft[i];
                            }

                            if (tyreWearWorstMedium[i] < minYvalue)
                            {
                                minYvalue = tyreWearWorstMedium[i];
                            }

                            if (tyreWearWorstMedium[i] > maxYvalue)
                            {
                                maxYvalue = tyreWearWorstMedium[i];
                            }

                            if (tyreWearWorstHard[i] < minYvalue)
                            {
                                minYvalue = tyreWearWorstHard[i];
                            }

                            if (tyreWearWorstHard[i] > maxYvalue)
                            {
                                maxYvalue = tyreWearWorstHard[i];
                            }

                            if (tyreWearWorstInter[i] < minYvalue)
                            {
                                minYvalue = tyreWearWorstInter[i];
                            }

                            if (tyreWearWorstInter[i] > maxYvalue)
                            {
                                maxYvalue = tyreWearWorstInter[i];
                            }

                            if (tyreWearWorstWet[i] < minYvalue)
                            {
                                minYvalue = tyreWearWorstWet[i];
                            }

                            if (tyreWearWorstWet[i] > maxYvalue)
                            {
                                maxYvalue = tyreWearWorstWet[i];
                            }

                            // Time deltas are negated throughout this view, so a stored -0.4
                            // counts as 0.4 in the bounds and is drawn at height 0.4.
                            if (-tyreWearTimeDeltaSoft[i] < minXvalue)
                            {
                                minXvalue = -tyreWearTimeDeltaSoft[i];
                            }

                            if (-tyreWearTimeDeltaSoft[i] > maxXvalue)
                            {
                                maxXvalue = -tyreWearTimeDeltaSoft[i];
                            }

                            if (-tyreWearTimeDeltaMedium[i] < minXvalue)
                            {
                                minXvalue = -tyreWearTimeDeltaMedium[i];
                            }

                            if (-tyreWearTimeDeltaMedium[i] > maxXvalue)
                            {
                                maxXvalue = -tyreWearTimeDeltaMedium[i];
                            }

                            if (-tyreWearTimeDeltaHard[i] < minXvalue)
                            {
                                minXvalue = -tyreWearTimeDeltaHard[i];
                            }

                            if (-tyreWearTimeDeltaHard[i] > maxXvalue)
                            {
                                maxXvalue = -tyreWearTimeDeltaHard[i];
                            }

                            if (-tyreWearTimeDeltaInter[i] < minXvalue)
                            {
                                minXvalue = -tyreWearTimeDeltaInter[i];
                            }

                            if (-tyreWearTimeDeltaInter[i] > maxXvalue)
                            {
                                maxXvalue = -tyreWearTimeDeltaInter[i];
                            }

                            if (-tyreWearTimeDeltaWet[i] < minXvalue)
                            {
                                minXvalue = -tyreWearTimeDeltaWet[i];
                            }

                            if (-tyreWearTimeDeltaWet[i] > maxXvalue)
                            {
                                maxXvalue = -tyreWearTimeDeltaWet[i];
                            }

                            // A point is kept only when the negated delta is positive and the wear
                            // is above 1: wear 12 with delta -0.6 gives (12, 0.6), while wear 0.8
                            // or a delta of +0.2 is dropped. Each compound is tested on its own,
                            // so one row can add up to five points.
                            if (-tyreWearTimeDeltaSoft[i] > 0 && tyreWearWorstSoft[i] > 1)
                            {
                                SeriesCollectionPitStopScenario[0].Values.Add(new LiveCharts.Defaults.ScatterPoint(tyreWearWorstSoft[i], -tyreWearTimeDeltaSoft[i]));
                                // Because count adds the kept points of every compound, any single
                                // compound's points fit in an array of this length.
                                count++;
                            }

                            if (-tyreWearTimeDeltaMedium[i] > 0 && tyreWearWorstMedium[i] > 1)
                            {
                                SeriesCollectionPitStopScenario[1].Values.Add(new LiveCharts.Defaults.ScatterPoint(tyreWearWorstMedium[i], -tyreWearTimeDeltaMedium[i]));
                                count++;
                            }

                            if (-tyreWearTimeDeltaHard[i] > 0 && tyreWearWorstHard[i] > 1)
                            {
                                SeriesCollectionPitStopScenario[2].Values.Add(new LiveCharts.Defaults.ScatterPoint(tyreWearWorstHard[i], -tyreWearTimeDeltaHard[i]));
                                count++;
                            }

                            if (-tyreWearTimeDeltaInter[i] > 0 && tyreWearWorstInter[i] > 1)
                            {
                                SeriesCollectionPitStopScenario[3].Values.Add(new LiveCharts.Defaults.ScatterPoint(tyreWearWorstInter[i], -tyreWearTimeDeltaInter[i]));
                                count++;
                            }

                            if (-tyreWearTimeDeltaWet[i] > 0 && tyreWearWorstWet[i] > 1)
                            {
                                SeriesCollectionPitStopScenario[4].Values.Add(new LiveCharts.Defaults.ScatterPoint(tyreWearWorstWet[i], -tyreWearTimeDeltaWet[i]));
                                count++;
                            }
                        }

                        pitstopScenarioPlot.AxisY[0].MinValue = 0;
                        // Provisional axes built from measured points only, each at least 10: a
                        // largest delta of 0.6 gives 10, and a largest wear of 40 gives 44. The Y
                        // limits are set again once the fitted curves are added.
                        pitstopScenarioPlot.AxisY[0].MaxValue = Math.Max(10, maxXvalue + (maxXvalue * 0.1));

                        pitstopScenarioPlot.AxisX[0].MinValue = 0;
                        pitstopScenarioPlot.AxisX[0].MaxValue = Math.Max(10, maxYvalue + (maxYvalue * 0.1));

                        PitstopStrategyTyreWearInfo.Visibility = Visibility.Hidden;
                        // Showing the scatter plot hides the wear chart used by view 0.
                        pitstopScenarioPlot.Visibility = Visibility.Visible;

                        // Per-compound buffers sized by the total count; only the first
                        // counterSoft, counterMedium and so on entries get filled, and the rest
                        // stay 0.
                        double[] xDataSoft = new double[count];
                        double[] yDataSoft = new double[count];
                        double[] xDataMedium = new double[count];
                        double[] yDataMedium = new double[count];
                        double[] xDataHard = new double[count];
                        double[] yDataHard = new double[count];
                        double[] xDataInter = new double[count];
                        double[] yDataInter = new double[count];
                        double[] xDataWet = new double[count];
                        double[] yDataWet = new double[count];

                        int counterSoft = 0;
                        int counterMedium = 0;
                        int counterHard = 0;
                        int counterInter = 0;
                        int counterWet = 0;

                        // Second pass repeats exactly the filter of the plotting loop, so each
                        // compound counter ends equal to the number of points that compound added
                        // to its series.
                        for (int i = 0; i < counterPitStopStrategy; i++)
                        {
                            if (-tyreWearTimeDeltaSoft[i] > 0 && tyreWearWorstSoft[i] > 1)
                            {
                                xDataSoft[counterSoft] = tyreWearWorstSoft[i];
                                yDataSoft[counterSoft] = -tyreWearTimeDeltaSoft[i];
                                counterSoft++;
                            }

                            if (-tyreWearTimeDeltaMedium[i] > 0 && tyreWearWorstMedium[i] > 1)
                            {
                                xDataMedium[counterMedium] = tyreWearWorstMedium[i];
                                yDataMedium[counterMedium] = -tyreWearTimeDeltaMedium[i];
                                counterMedium++;
                            }


                            if (-tyreWearTimeDeltaHard[i] > 0 && tyreWearWorstHard[i] > 1)
                            {
                                xDataHard[counterHard] = tyreWearWorstHard[i];
                                yDataHard[counterHard] = -tyreWearTimeDeltaHard[i];
                                counterHard++;
                            }


                            if (-tyreWearTimeDeltaInter[i] > 0 && tyreWearWorstInter[i] > 1)
                            {
                                xDataInter[counterInter] = tyreWearWorstInter[i];
                                yDataInter[counterInter] = -tyreWearTimeDeltaInter[i];
                                counterInter++;
                            }

                            if (-tyreWearTimeDeltaWet[i] > 0 && tyreWearWorstWet[i] > 1)
                            {
                                xDataWet[counterWet] = tyreWearWorstWet[i];
                                yDataWet[counterWet] = -tyreWearTimeDeltaWet[i];
                                counterWet++;
                            }
                        }

                        // Only the filled prefix of each buffer is copied, so the fit never sees
                        // the zeros left at the tail; with 9 soft points out of 20 in total, the
                        // soft arrays get length 9.
                        var xDataSoftSand = new double[counterSoft];
                        var yDataSoftRaw = new double[counterSoft];
                        Array.Copy(xDataSoft, xDataSoftSand, counterSoft);
                        Array.Copy(yDataSoft, yDataSoftRaw, counterSoft);

                        var xDataMediumSand = new double[counterMedium];
                        var yDataMediumRaw = new double[counterMedium];
                        Array.Copy(xDataMedium, xDataMediumSand, counterMedium);
                        Array.Copy(yDataMedium, yDataMediumRaw, counterMedium);

                        var xDataHardSand = new double[counterHard];
                        var yDataHardRaw = new double[counterHard];
                        Array.Copy(xDataHard, xDataHardSand, counterHard);
                        Array.Copy(yDataHard, yDataHardRaw, counterHard);

                        var xDataInterSand = new double[counterInter];
                        var yDataInterRaw = new double[counterInter];
                        Array.Copy(xDataInter, xDataInterSand, counterInter);
                        Array.Copy(yDataInter, yDataInterRaw, counterInter);

                        var xDataWetSand = new double[counterWet];
                        var yDataWetRaw = new double[counterWet];
                        Array.Copy(xDataWet, xDataWetSand, counterWet);
                        Array.Copy(yDataWet, yDataWetRaw, counterWet);

                        // Each wear value is paired with its delta and the pairs are sorted by
                        // wear, so x ascends while every y stays with its own x; equal wear values
                        // keep their earlier order.
                        List<(double X, double Y)> sortedPairsSoft = xDataSoftSand.Select((value, index) => (X: value, Y: yDataSoftRaw[index])).OrderBy(pair => pair.X).ToList();
                        List<(double X, double Y)> sortedPairsMedium = xDataMediumSand.Select((value, index) => (X: value, Y: yDataMediumRaw[index])).OrderBy(pair => pair.X).ToList();
                        List<(double X, double Y)> sortedPairsHard = xDataHardSand.Select((value, index) => (X: value, Y: yDataHardRaw[index])).OrderBy(pair => pair.X).ToList();
                        List<(double X, double Y)> sortedPairsInter = xDataInterSand.Select((value, index) => (X: value, Y: yDataInterRaw[index])).OrderBy(pair => pair.X).ToList();
                        List<(double X, double Y)> sortedPairsWet = xDataWetSand.Select((value, index) => (X: value, Y: yDataWetRaw[index])).OrderBy(pair => pair.X).ToList();

                        // The sorted pairs are split back into the x and y arrays that the fits
                        // below read.
                        xDataSoftSand = sortedPairsSoft.Select(pair => pair.X).ToArray();
                        yDataSoftRaw = sortedPairsSoft.Select(pair => pair.Y).ToArray();
                        xDataMediumSand = sortedPairsMedium.Select(pair => pair.X).ToArray();
                        yDataMediumRaw = sortedPairsMedium.Select(pair => pair.Y).ToArray();
                        xDataHardSand = sortedPairsHard.Select(pair => pair.X).ToArray();
                        yDataHardRaw = sortedPairsHard.Select(pair => pair.Y).ToArray();
                        xDataInterSand = sortedPairsInter.Select(pair => pair.X).ToArray();
                        yDataInterRaw = sortedPairsInter.Select(pair => pair.Y).ToArray();
                        xDataWetSand = sortedPairsWet.Select(pair => pair.X).ToArray();
                        yDataWetRaw = sortedPairsWet.Select(pair => pair.Y).ToArray();

                        // Fitted curves are sampled from wear 0 up to below this value. A compound
                        // needs more than three points to be fitted, and only soft, medium and
                        // hard get a curve; intermediate and wet keep their scatter points only.
                        int iterationMax = 70;

                        // Tyre degradation prediction
                        if (counterSoft > 3)
                        {
                            // Calculate fit curve
                            double[] fit = MathNet.Numerics.Fit.Polynomial(xDataSoftSand, yDataSoftRaw, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);

                            // Validate a range of x-values for this fit: 0 - maxIter, step = 0.1
                            double tyreWearDeltaTimeR = 0.0;

                            // The fit just above returns least-squares polynomial coefficients of
                            // degree order, solved by QR, for negated delta against wear. Stepping
                            // by 0.1 below 70 gives about 700 samples per curve; repeated addition
                            // of 0.1 in double precision is not exact, so later sample positions
                            // drift slightly from exact tenths.
                            for (double i = 0; i < iterationMax; i = i + 0.1)
                            {
                                // Each sample is CalcTyreWearDeltaTimeP at this wear with the fit
                                // coefficients and the value 16, times 1000, drawn in series 6 at
                                // that wear.
                                tyreWearDeltaTimeR = 1000.0 * CalcTyreWearDeltaTimeP(i, fit, 16);
                                SeriesCollectionPitStopScenario[6].Values.Add(new LiveCharts.Defaults.ScatterPoint(i, tyreWearDeltaTimeR));

                                // Fitted values widen the same delta bounds as the measured
                                // points, so the final Y axis also covers the curves.
                                if (tyreWearDeltaTimeR < minXvalue)
                                {
                                    minXvalue = tyreWearDeltaTimeR;
                                }

                                if (tyreWearDeltaTimeR > maxXvalue)
                                {
                                    maxXvalue = tyreWearDeltaTimeR;
                                }
                            }
                        }

                        // Medium uses the same fit and sampling, passing 17 and filling series 7.
                        if (counterMedium > 3)
                        {
                            // Calculate fit curve
                            double[] fit = MathNet.Numerics.Fit.Polynomial(xDataMediumSand, yDataMediumRaw, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);

                            // Validate a range of x-values for this fit: 0 - maxIter, step = 0.1
                            double tyreWearDeltaTimeR = 0.0;

                            for (double i = 0; i < iterationMax; i = i + 0.1)
                            {
                                tyreWearDeltaTimeR = 1000.0 * CalcTyreWearDeltaTimeP(i, fit, 17);
                                SeriesCollectionPitStopScenario[7].Values.Add(new LiveCharts.Defaults.ScatterPoint(i, tyreWearDeltaTimeR));

                                if (tyreWearDeltaTimeR < minXvalue)
                                {
                                    minXvalue = tyreWearDeltaTimeR;
                                }

                                if (tyreWearDeltaTimeR > maxXvalue)
                                {
                                    maxXvalue = tyreWearDeltaTimeR;
                                }
                            }
                        }

                        // Hard uses the same fit and sampling, passing 18 and filling series 8.
                        if (counterHard > 3)
                        {
                            // Calculate fit curve
                            double[] fit = MathNet.Numerics.Fit.Polynomial(xDataHardSand, yDataHardRaw, order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);

                            // Validate a range of x-values for this fit: 0 - maxIter, step = 0.1
                            double tyreWearDeltaTimeR = 0.0;

                            for (double i = 0; i < iterationMax; i = i + 0.1)
                            {
                                tyreWearDeltaTimeR = 1000.0 * CalcTyreWearDeltaTimeP(i, fit, 18);
                                SeriesCollectionPitStopScenario[8].Values.Add(new LiveCharts.Defaults.ScatterPoint(i, tyreWearDeltaTimeR));

                                if (tyreWearDeltaTimeR < minXvalue)
                                {
                                    minXvalue = tyreWearDeltaTimeR;
                                }

                                if (tyreWearDeltaTimeR > maxXvalue)
                                {
                                    maxXvalue = tyreWearDeltaTimeR;
                                }
                            }
                        }

                        // The Y axis is set again with the fitted values included, still at least
                        // 10: a curve peak of 300 gives 330.
                        pitstopScenarioPlot.AxisY[0].MinValue = 0;
                        pitstopScenarioPlot.AxisY[0].MaxValue = Math.Max(10, maxXvalue + (maxXvalue * 0.1));

                        pitstopScenarioPlot.AxisX[0].MinValue = 0;
                        // The X axis is fixed at 0 to 60, replacing the data-based limit set
                        // earlier, so curve samples between 60 and 70 fall outside the shown
                        // range.
                        pitstopScenarioPlot.AxisX[0].MaxValue = 60;
                    }


                }
            }
        }
    }
}
