/*
 * Rebuilds one telemetry chart from the integer telemetryScenariosSelection2, after first emptying
 * its eight series. Selection 13 sorts the recorded samples into per-gear scatter series of engine
 * RPM against vehicle speed. Selections 1 to 8 pass one tyre temperature channel and the mR_gGes
 * channel to drawScatter and show its result in lb_tyreTempBest, while selections 9 to 12 do the
 * same for tyre pressure through drawScatterP. Selection 0 swaps the chart for two race-track
 * canvases and redraws the track setup. The method reads the mR_ sample arrays and the distance
 * count shared across the partial TabWindow class, so those must be filled before it runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;


//ADD: LiveCharts
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using LiveCharts.Helpers;
using LiveCharts.Definitions.Series;


namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        #region Diagram 7: Gear
        /// <summary>
        /// Every call starts by emptying all eight series so points from an earlier selection or
        /// earlier data never mix with the new ones. It therefore expects
        /// SeriesCollectionTelemetryEPMGear to hold at least eight series, indexes 0 to 7. Chart
        /// properties are then set per selection, and only the branch that runs changes them, so
        /// any property a branch does not touch keeps whatever an earlier call left.
        /// </summary>
        public void updateDiagram2()
        {
            // Default window passed to drawScatter by the temperature selections 1 to 8; the
            // pressure selections 9 to 12 overwrite both values with 19 and 10 before calling
            // drawScatterP.
            int scatterStart = 70;
            int scatterRange = 60;

            //Make sure everythink is deleted
            if(SeriesCollectionTelemetryEPMGear[0].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[0].Values.Clear();
            // Series index n holds gear n+1, matching the mapping in the selection 13 loop below;
            // the Count checks only skip Clear on series that are already empty.
            if (SeriesCollectionTelemetryEPMGear[1].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[1].Values.Clear();
            if (SeriesCollectionTelemetryEPMGear[2].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[2].Values.Clear();
            if (SeriesCollectionTelemetryEPMGear[3].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[3].Values.Clear();
            if (SeriesCollectionTelemetryEPMGear[4].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[4].Values.Clear();
            if (SeriesCollectionTelemetryEPMGear[5].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[5].Values.Clear();
            if (SeriesCollectionTelemetryEPMGear[6].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[6].Values.Clear();
            if (SeriesCollectionTelemetryEPMGear[7].Values.Count > 0)
                SeriesCollectionTelemetryEPMGear[7].Values.Clear();

            // Hidden by default on every call; only selection 13 makes the legend visible again,
            // and each temperature and pressure branch hides it again explicitly.
            myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;


            #region Scatterplotters
            // Selections are tested one after another; a value outside 0 to 13 matches no branch,
            // so the chart stays cleared with its legend hidden and is made visible by the final
            // block.
            if (telemetryScenariosSelection2 == 13)
            {
                lb_tyreTempBest.Content = "";
                // Fixed axis window for the gear plot: RPM from 2000 to 15500 on Y and speed from
                // 0 to 350 on X.
                myTelemetryEPMGear.AxisY[0].MinValue = 2000;
                myTelemetryEPMGear.AxisY[0].MaxValue = 15500;
                myTelemetryEPMGear.AxisX[0].MinValue = 0;
                myTelemetryEPMGear.AxisX[0].MaxValue = 350;

                myTelemetryEPMGear.AxisY[0].Title = "RPM";
                myTelemetryEPMGear.AxisX[0].Title = "Vehicle Speed";
                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Visible;

                // Scans samples 0 to distance-1, so mR_gear, mR_veh and mR_engine must each hold
                // at least distance entries, or indexing throws IndexOutOfRangeException. A gear
                // value outside 1 to 8 matches none of the tests below, and that sample is
                // dropped. For example, a sample with gear 3, speed 180 and RPM 11000 becomes
                // ScatterPoint(180, 11000) in series 2.
                for (int i = 0; i < distance; i++)
                {
                    // X of each point is the vehicle speed and Y is the engine value, the same
                    // order for all eight gears.
                    if (mR_gear[i] == 1)
                        SeriesCollectionTelemetryEPMGear[0].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));

                    if (mR_gear[i] == 2)
                        SeriesCollectionTelemetryEPMGear[1].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));

                    if (mR_gear[i] == 3)
                        SeriesCollectionTelemetryEPMGear[2].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));

                    if (mR_gear[i] == 4)
                        SeriesCollectionTelemetryEPMGear[3].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));

                    if (mR_gear[i] == 5)
                        SeriesCollectionTelemetryEPMGear[4].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));

                    if (mR_gear[i] == 6)
                        SeriesCollectionTelemetryEPMGear[5].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));

                    if (mR_gear[i] == 7)
                        SeriesCollectionTelemetryEPMGear[6].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));

                    if (mR_gear[i] == 8)
                        SeriesCollectionTelemetryEPMGear[7].Values.Add(new ScatterPoint(mR_veh[i], mR_engine[i]));
                }
                // The legend goes at the bottom so the eight gear series can be told apart; X
                // ticks fall every 20 speed units across the 0 to 350 range.
                myTelemetryEPMGear.LegendLocation = LegendLocation.Bottom;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 20
                };
            }
            else if (telemetryScenariosSelection2 == 1)
            {
                // Y range of -3 to 8 with the title g is shared by every temperature and pressure
                // selection.
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FL";
                // drawScatter receives the front-left surface temperature channel, the mR_gGes
                // channel, the window 70 and 60, and wheel index 0. Its return value is converted
                // with ToString and shown as the best temperature in degrees Celsius. Selections 2
                // to 4 repeat this with the FR, RL and RR arrays and wheel indexes 1, 2 and 3.
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceFL, mR_gGes, scatterStart, scatterRange, 0).ToString() + " °C";

                // Hiding the legend and setting LegendLocation.None undoes the bottom legend that
                // selection 13 may have left on the chart.
                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                // Separator Step sets the X tick spacing per channel: 5 for surface temperature, 2
                // for inner temperature and 0.1 for pressure.
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 5
                };

            }
            else if (telemetryScenariosSelection2 == 2)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceFR, mR_gGes, scatterStart, scatterRange, 1).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 5
                };
            }
            else if (telemetryScenariosSelection2 == 3)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RL";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceRL, mR_gGes, scatterStart, scatterRange, 2).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 5
                };
            }
            else if (telemetryScenariosSelection2 == 4)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempSurfaceRR, mR_gGes, scatterStart, scatterRange, 3).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 5
                };
            }
            else if (telemetryScenariosSelection2 == 5)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FL";
                // Selections 5 to 8 mirror selections 1 to 4 but use the inner temperature arrays,
                // with the same wheel indexes 0 to 3 and the same 70 and 60 window.
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerFL, mR_gGes, scatterStart, scatterRange, 0).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 2
                };
            }
            else if (telemetryScenariosSelection2 == 6)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerFR, mR_gGes, scatterStart, scatterRange, 1).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 2
                };
            }
            else if (telemetryScenariosSelection2 == 7)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RL";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerRL, mR_gGes, scatterStart, scatterRange, 2).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 2
                };
            }
            else if (telemetryScenariosSelection2 == 8)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatter(mR_tempInnerRR, mR_gGes, scatterStart, scatterRange, 3).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 2
                };
            }
            else if (telemetryScenariosSelection2 == 9)
            {
                // Pressure selections replace the 70 and 60 window with 19 and 10 before the call,
                // so the later branches pass these narrower values.
                scatterStart = 19;
                scatterRange = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure FL";
                // drawScatterP still runs with the front-left pressure channel, mR_gGes, the 19
                // and 10 window and index 3. The label text built from its result is replaced by
                // an empty string a few lines later, so pressure selections show no best value.
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureFL, mR_gGes, scatterStart, scatterRange, 3).ToString() + " °C";

                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                lb_tyreTempBest.Content = "";
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 0.1
                };
            }
            else if (telemetryScenariosSelection2 == 10)
            {
                scatterStart = 19;
                scatterRange = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure FR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureFR, mR_gGes, scatterStart, scatterRange, 3).ToString() + " °C";


                lb_tyreTempBest.Content = "";
                // Selections 10 to 12 repeat selection 9 with the FR, RL and RR pressure arrays,
                // also passing index 3, and likewise end with an empty label.
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 0.1
                };
                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;

            }
            else if (telemetryScenariosSelection2 == 11)
            {
                scatterStart = 19;
                scatterRange = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure RL";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureRL, mR_gGes, scatterStart, scatterRange, 3).ToString() + " °C";

                lb_tyreTempBest.Content = "";
                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 0.1
                };
            }
            else if (telemetryScenariosSelection2 == 12)
            {
                scatterStart = 19;
                scatterRange = 10;
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure RR";
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + drawScatterP(mR_tyrePressureRR, mR_gGes, scatterStart, scatterRange, 3).ToString() + " °C";

                lb_tyreTempBest.Content = "";
                myTelemetryEPMGear.ChartLegend.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.LegendLocation = LegendLocation.None;
                myTelemetryEPMGear.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                {
                    Step = 0.1
                };
            }

            else if(telemetryScenariosSelection2 == 0)
            {
                // Selection 0 hides the chart, shows both race-track canvases and clears the
                // label. It then redraws the setup track for the track id held in the static
                // MainWindow.setupTrackId.
                myTelemetryEPMGear.Visibility=System.Windows.Visibility.Hidden;
                my2CanvasRaceTrackSetup.Visibility=System.Windows.Visibility.Visible;
                my2CanvasRaceTrackPosition.Visibility = System.Windows.Visibility.Visible;
                lb_tyreTempBest.Content = "";
                DrawRaceTrackWindowSetup(MainWindow.setupTrackId);
            }
            // Kept outside the if-else chain so that any nonzero selection, including one that
            // matched no branch, restores the chart and hides both canvases that selection 0
            // showed.
            if (telemetryScenariosSelection2 != 0)
            {
                my2CanvasRaceTrackSetup.Visibility = System.Windows.Visibility.Hidden;
                my2CanvasRaceTrackPosition.Visibility = System.Windows.Visibility.Hidden;
                myTelemetryEPMGear.Visibility = System.Windows.Visibility.Visible;
            }
            #endregion
        }
        #endregion
    }
}
