/*
 * Redraws the third telemetry chart of the tab window for one range of samples. updateDiagram3
 * empties the chart's four series and then picks one of eleven views from
 * telemetryScenariosSelection3. It copies values at indices begin to end-1 from the matching mR_
 * arrays, and in views 0 to 4 it also copies from the mC_ arrays when lapCompChecked is set. Each
 * view sets the Y-axis title, range and separator, the chart width, cursorX_offset and the series
 * colours, and the method ends with a single LiveCharts redraw. Settings such as the separator
 * object and the stroke brushes are changed in place, so they carry over to the next call unless a
 * later view sets them again.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Data.SQLite;
using MySqlConnector;

using System.IO.Compression;
using MaterialDesignThemes.Wpf;
using LiveCharts.Wpf;
using LiveCharts;

using System.Windows.Documents.DocumentStructures;

using Newtonsoft.Json.Linq;
using System.Security.Policy;
using MahApps.Metro;
using System.CodeDom;
using Microsoft.Win32;
using System.CodeDom.Compiler;
using MahApps.Metro.IconPacks;
using LiveCharts.Defaults;
using MathNet.Numerics.Statistics;
using System.Windows.Markup;
using System.Runtime.InteropServices.ComTypes;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {

        /// <summary>
        /// Rebuilds the chart for samples begin to end-1 inclusive. Every array read by the chosen
        /// view must hold at least end entries, or the indexer throws. If begin is not below end,
        /// no loop runs and the series stay empty. The axis limits then come only from the start
        /// values of the trackers; for example, the suspension view would get 190 and 10.
        /// </summary>
        public void updateDiagram3(int begin, int end)
        {

            // The series are emptied before anything else so the new range replaces the old values
            // instead of being appended to them. Any series a view does not fill stays empty after
            // this step.
            if (SeriesCollectionTelemetry3[0].Values.Count > 0)
            {
                SeriesCollectionTelemetry3[0].Values.Clear();
            }
            if (SeriesCollectionTelemetry3[1].Values.Count > 0)
            {
                SeriesCollectionTelemetry3[1].Values.Clear();
            }
            if (SeriesCollectionTelemetry3[2].Values.Count > 0)
            {
                SeriesCollectionTelemetry3[2].Values.Clear();
            }
            if (SeriesCollectionTelemetry3[3].Values.Count > 0)
            {
                SeriesCollectionTelemetry3[3].Values.Clear();
            }

            // These are the running total and the extremes for the per-wheel views, and each of
            // those views resets them with its own start values. The start value of min_val or
            // max_val becomes the axis limit when no reading goes past it.
            double sum = 0;
            double max_val = 0;
            double min_val = 200;
            double count_val = 0;
            double count_val2 = 0;

            // An end of 99999 selects the range up to distance, which then serves as the exclusive
            // upper bound of every loop below.
            if (end == 99999) end = distance;

            // These are the default width and cursor offset, and most views override the width.
            // Views 6, 7 and 8 keep both defaults. A selection outside 0 to 10 matches no branch,
            // so the chart is left with cleared series and these defaults.
            myTelemetry3.Width = 966;
            cursorX_offset = 0;
            // View 0 plots app and brake together on one percentage axis. The reference lap goes
            // in series 0 and 1, and the comparison lap goes in series 2 and 3.
            if (telemetryScenariosSelection3 == 0)
            {
                // performance curve: app vs brake
                cursorX_offset = -2;
                myTelemetry3.Width = 964;
                myTelemetry3.AxisY[0].Title = "App / Brake in %";
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 50;
                myTelemetry3.AxisY[0].Separator.IsEnabled = true;

                // Both series are bound to axis 0, whose fixed limits are set just below.
                SeriesCollectionTelemetry3[0].ScalesYAt = 0; // app lap1,
                SeriesCollectionTelemetry3[1].ScalesYAt = 0; // brake lap1,

                // The limits of -10 and 110 leave a margin around the 0 to 100 percentage range,
                // so full and zero input are not drawn on the chart edge.
                myTelemetry3.AxisY[0].MinValue = -10;
                myTelemetry3.AxisY[0].MaxValue = 110;
                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_app[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_brk[i]);
                    // When lapCompChecked is off, series 2 and 3 stay empty because of the clear
                    // at the top.
                    if (lapCompChecked == true)
                    {
                        SeriesCollectionTelemetry3[2].Values.Add(mC_app[i]);
                        SeriesCollectionTelemetry3[3].Values.Add(mC_brk[i]);
                    }
                }
                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Yellow;
                ((LineSeries)myTelemetry3.Series[1]).Stroke = System.Windows.Media.Brushes.Red;


            }
            else if (telemetryScenariosSelection3 == 1)
            {

                // View 1 fills only series 0 and, when comparison is on, series 3. Series 1 and 2
                // stay empty, and series 3 keeps whatever stroke an earlier view gave it.
                myTelemetry3.AxisY[0].Title = "Engine Speed * 100";

                cursorX_offset = 0;
                myTelemetry3.Width = 966;
                // performance curve: engineSpeed
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;

                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 50;
                myTelemetry3.AxisY[0].Separator.IsEnabled = true;

                for (int i = begin; i < end; ++i)
                {
                    // Dividing by 100d forces a double result whatever the element type of the
                    // array, so 11550 becomes 115.5. The 0 to 180 axis below therefore covers raw
                    // values up to 18000.
                    SeriesCollectionTelemetry3[0].Values.Add(mR_engine[i] / 100d);
                    if (lapCompChecked == true)
                    {
                        SeriesCollectionTelemetry3[3].Values.Add(mC_engine[i] / 100d);
                    }
                }
                myTelemetry3.AxisY[0].MinValue = 0;
                myTelemetry3.AxisY[0].MaxValue = 180;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Orange;
            }
            else if (telemetryScenariosSelection3 == 2)
            {

                // View 2 plots gear values without scaling against a fixed 0 to 9 axis. Any value
                // outside that range is not used to widen the axis.
                myTelemetry3.AxisY[0].Title = "Gear";

                // View 2 is one of only two views with a non-zero cursorX_offset; the other is
                // view 0 with -2.
                cursorX_offset = -10;
                myTelemetry3.Width = 955;
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;

                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 2;
                myTelemetry3.AxisY[0].Separator.IsEnabled = true;
                // gear
                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_gear[i]);
                    if (lapCompChecked == true)
                    {
                        SeriesCollectionTelemetry3[3].Values.Add(mC_gear[i]);
                    }
                }
                myTelemetry3.AxisY[0].MinValue = 0;
                myTelemetry3.AxisY[0].MaxValue = 9;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
            }
            else if (telemetryScenariosSelection3 == 3)
            {
                // performance curve: speed vehicle
                myTelemetry3.AxisY[0].Title = "Vehicle speed";

                // View 3 sets the step of 100 on whatever separator object the axis holds at this
                // point. That object may be one created by an earlier per-wheel view, and its
                // IsEnabled flag is left as it was.
                myTelemetry3.Width = 966;
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;

                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 100;

                // speed
                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_veh[i]);
                    if (lapCompChecked == true)
                    {
                        SeriesCollectionTelemetry3[3].Values.Add(mC_veh[i]);
                    }
                }
                // The range is fixed at 0 to 370, so the speed extremes are not measured here.
                myTelemetry3.AxisY[0].MinValue = 0;
                myTelemetry3.AxisY[0].MaxValue = 370;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.OrangeRed;

            }
            else if (telemetryScenariosSelection3 == 4)
            {
                // ERS deployed

                myTelemetry3.AxisY[0].Title = "ERS deployed";

                myTelemetry3.Width = 971;
                SeriesCollectionTelemetry3[0].ScalesYAt = 0;

                // The thickness and the step of 100 are applied to the existing separator first. A
                // few lines below, that separator is replaced by a new one that steps by 1000, so
                // these two settings do not survive this view.
                myTelemetry3.AxisY[0].Separator.StrokeThickness = 1;
                myTelemetry3.AxisY[0].Separator.Step = 100;

                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_ersDeployed[i]);
                    if (lapCompChecked == true)
                    {
                        SeriesCollectionTelemetry3[3].Values.Add(mC_ersDeployed[i]);
                    }
                }
                // The range is fixed at 0 to 4000. With the separator stepping by 1000, lines fall
                // at every quarter of the axis.
                myTelemetry3.AxisY[0].MinValue = 0;
                myTelemetry3.AxisY[0].MaxValue = 4000;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.OrangeRed;

                // A new Separator object carries LiveCharts defaults for everything except Step.
                // It stays on the axis after this call, so views 0 to 3 later edit this object
                // rather than the one they edited before.
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 1000 };

            }
            else if (telemetryScenariosSelection3 == 5)
            {
                // wheel load

                sum = 0;
                // View 5 puts one wheel in each series, RL, RR, FL and FR in series 0 to 3,
                // whatever lapCompChecked says. The minimum includes every reading, zeros and
                // negatives too.
                max_val = 0;
                min_val = 200;
                count_val = 0;
                count_val2 = 0;

                myTelemetry3.Width = 964;
                myTelemetry3.AxisY[0].Title = "Suspension in mm";
                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_susRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_susRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_susFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_susFR[i]);
                    sum += mR_susRL[i];
                    sum += mR_susRR[i];
                    sum += mR_susFL[i];
                    sum += mR_susFR[i];
                    max_val = Math.Max(max_val, mR_susRL[i]);
                    max_val = Math.Max(max_val, mR_susRR[i]);
                    max_val = Math.Max(max_val, mR_susFL[i]);
                    max_val = Math.Max(max_val, mR_susFR[i]);

                    min_val = Math.Min(min_val, mR_susRL[i]);
                    min_val = Math.Min(min_val, mR_susRR[i]);
                    min_val = Math.Min(min_val, mR_susFL[i]);
                    min_val = Math.Min(min_val, mR_susFR[i]);
                }
                _ = sum / (end - begin) / 4;
                // The axis is padded by 10 beyond the extremes of all four wheels. For example,
                // readings between 25 and 60 give an axis of 15 to 70. If every reading is above
                // 200, the lower limit stays at 190.
                myTelemetry3.AxisY[0].MinValue = min_val - 10;
                myTelemetry3.AxisY[0].MaxValue = max_val + 10;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Green;
                ((LineSeries)myTelemetry3.Series[1]).Stroke = System.Windows.Media.Brushes.LightGreen;
                ((LineSeries)myTelemetry3.Series[2]).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                ((LineSeries)myTelemetry3.Series[3]).Stroke = System.Windows.Media.Brushes.LightBlue;

                // This step-20 separator replaces the axis separator and stays there for later
                // calls.
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 20 };
            }
            else if (telemetryScenariosSelection3 == 6)
            {
                // tyre surface temp

                myTelemetry3.AxisY[0].Title = "Surface Tyre Temp in °C";

                // Because max_val starts at 105, the upper axis limit is never below 115, even
                // when all readings are lower.
                sum = 0;
                max_val = 105;
                min_val = 200;
                count_val = 0;
                count_val2 = 0;

                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_tempSurfaceRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_tempSurfaceRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_tempSurfaceFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_tempSurfaceFR[i]);

                    max_val = Math.Max(max_val, mR_tempSurfaceRL[i]);
                    max_val = Math.Max(max_val, mR_tempSurfaceRR[i]);
                    max_val = Math.Max(max_val, mR_tempSurfaceFL[i]);
                    max_val = Math.Max(max_val, mR_tempSurfaceFR[i]);

                    // A reading counts toward the sum, the minimum and the
                    // below-optTyreTempAreaMin count only when it is positive, so zero samples do
                    // not drag the lower limit down. The above-optTyreTempAreaMax checks further
                    // down look at every reading without this filter.
                    if (mR_tempSurfaceRL[i] > 0)
                    {
                        sum += mR_tempSurfaceRL[i];
                        min_val = Math.Min(min_val, mR_tempSurfaceRL[i]);

                        if (mR_tempSurfaceRL[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempSurfaceRR[i] > 0)
                    {
                        sum += mR_tempSurfaceRR[i];
                        min_val = Math.Min(min_val, mR_tempSurfaceRR[i]);

                        if (mR_tempSurfaceRR[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempSurfaceFL[i] > 0)
                    {
                        sum += mR_tempSurfaceFL[i];
                        min_val = Math.Min(min_val, mR_tempSurfaceFL[i]);

                        if (mR_tempSurfaceFL[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempSurfaceFR[i] > 0)
                    {
                        sum += mR_tempSurfaceFR[i];
                        min_val = Math.Min(min_val, mR_tempSurfaceFR[i]);
                        if (mR_tempSurfaceFR[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempSurfaceRL[i] > optTyreTempAreaMax) count_val++;
                    if (mR_tempSurfaceRR[i] > optTyreTempAreaMax) count_val++;
                    if (mR_tempSurfaceFL[i] > optTyreTempAreaMax) count_val++;
                    if (mR_tempSurfaceFR[i] > optTyreTempAreaMax) count_val++;

                }
                _ = sum / (end - begin) / 4;
                count_val = count_val / (end - begin) / 4 * 100;
                count_val2 = count_val2 / (end - begin) / 4 * 100;

                // View 6 empties both diagram labels. No other view in this method writes them, so
                // they stay empty after switching to another view.
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";


                // For example, positive readings between 80 and 112 give an axis of 70 to 122. If
                // no positive reading is below 200, the lower limit stays at 190.
                myTelemetry3.AxisY[0].MinValue = min_val - 10;
                myTelemetry3.AxisY[0].MaxValue = max_val + 10;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Green;
                ((LineSeries)myTelemetry3.Series[1]).Stroke = System.Windows.Media.Brushes.LightGreen;
                ((LineSeries)myTelemetry3.Series[2]).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                ((LineSeries)myTelemetry3.Series[3]).Stroke = System.Windows.Media.Brushes.LightBlue;

                // This step-50 separator replaces the axis separator and persists for later calls.
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 50 };

            }
            else if (telemetryScenariosSelection3 == 7)
            {
                // tyre inner temp

                sum = 0;
                // View 7 follows the same reading rules as view 6 but for inner temperature. Here
                // max_val starts at 0, the padding is 15, the separators step by 10, and the
                // diagram labels are left untouched.
                max_val = 0;
                min_val = 200;
                count_val = 0;
                count_val2 = 0;

                myTelemetry3.AxisY[0].Title = "Inner Tyre Temp in °C";

                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_tempInnerRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_tempInnerRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_tempInnerFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_tempInnerFR[i]);
                    max_val = Math.Max(max_val, mR_tempInnerRL[i]);
                    max_val = Math.Max(max_val, mR_tempInnerRR[i]);
                    max_val = Math.Max(max_val, mR_tempInnerFL[i]);
                    max_val = Math.Max(max_val, mR_tempInnerFR[i]);

                    if (mR_tempInnerRL[i] > 0)
                    {
                        sum += mR_tempInnerRL[i];
                        min_val = Math.Min(min_val, mR_tempInnerRL[i]);

                        if (mR_tempInnerRL[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempInnerRR[i] > 0)
                    {
                        sum += mR_tempInnerRR[i];
                        min_val = Math.Min(min_val, mR_tempInnerRR[i]);

                        if (mR_tempInnerRR[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempInnerFL[i] > 0)
                    {
                        sum += mR_tempInnerFL[i];
                        min_val = Math.Min(min_val, mR_tempInnerFL[i]);

                        if (mR_tempInnerFL[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempInnerFR[i] > 0)
                    {
                        sum += mR_tempInnerFR[i];
                        min_val = Math.Min(min_val, mR_tempInnerFR[i]);
                        if (mR_tempInnerFR[i] < optTyreTempAreaMin) count_val2++;
                    }
                    if (mR_tempInnerRL[i] > optTyreTempAreaMax) count_val++;
                    if (mR_tempInnerRR[i] > optTyreTempAreaMax) count_val++;
                    if (mR_tempInnerFL[i] > optTyreTempAreaMax) count_val++;
                    if (mR_tempInnerFR[i] > optTyreTempAreaMax) count_val++;

                }
                _ = sum / (end - begin) / 4;
                count_val = count_val / (end - begin) / 4 * 100;
                count_val2 = count_val2 / (end - begin) / 4 * 100;

                // For example, positive readings between 90 and 104 give an axis of 75 to 119.
                myTelemetry3.AxisY[0].MinValue = min_val - 15;
                myTelemetry3.AxisY[0].MaxValue = max_val + 15;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Green;
                ((LineSeries)myTelemetry3.Series[1]).Stroke = System.Windows.Media.Brushes.LightGreen;
                ((LineSeries)myTelemetry3.Series[2]).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                ((LineSeries)myTelemetry3.Series[3]).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 10 };

            }
            else if (telemetryScenariosSelection3 == 8)
            {
                // brake temp

                myTelemetry3.AxisY[0].Title = "Brake Temp in °C";

                // Starting min_val at 2000 lets the lower limit follow brake readings above 200.
                // Only when no positive reading is below 2000 does the limit stay at 1990.
                sum = 0;
                max_val = 0;
                min_val = 2000;
                count_val = 0;
                count_val2 = 0;

                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_brakeRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_brakeRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_brakeFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_brakeFR[i]);
                    sum += mR_brakeRL[i];
                    sum += mR_brakeRR[i];
                    sum += mR_brakeFL[i];
                    sum += mR_brakeFR[i];
                    max_val = Math.Max(max_val, mR_brakeRL[i]);
                    max_val = Math.Max(max_val, mR_brakeRR[i]);
                    max_val = Math.Max(max_val, mR_brakeFL[i]);
                    max_val = Math.Max(max_val, mR_brakeFR[i]);

                    // Only positive readings can lower the minimum, while the sum and the maximum
                    // take every reading.
                    if (mR_brakeRL[i] > 0) min_val = Math.Min(min_val, mR_brakeRL[i]);
                    if (mR_brakeRR[i] > 0) min_val = Math.Min(min_val, mR_brakeRR[i]);
                    if (mR_brakeFL[i] > 0) min_val = Math.Min(min_val, mR_brakeFL[i]);
                    if (mR_brakeFR[i] > 0) min_val = Math.Min(min_val, mR_brakeFR[i]);
                }
                _ = sum / (end - begin) / 4;
                // For example, positive readings between 300 and 900 give an axis of 290 to 910.
                myTelemetry3.AxisY[0].MinValue = min_val - 10;
                myTelemetry3.AxisY[0].MaxValue = max_val + 10;

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Green;
                ((LineSeries)myTelemetry3.Series[1]).Stroke = System.Windows.Media.Brushes.LightGreen;
                ((LineSeries)myTelemetry3.Series[2]).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                ((LineSeries)myTelemetry3.Series[3]).Stroke = System.Windows.Media.Brushes.LightBlue;

                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 300 };
            }
            else if (telemetryScenariosSelection3 == 9)
            {

                myTelemetry3.AxisY[0].Title = "Wheel Slip";

                myTelemetry3.Width = 969;

                // These counters only consider samples where mR_brk is above 90. cntOversteer
                // counts samples where either rear slip is below -0.1, and cntUndersteer counts
                // samples where either front slip is below -0.1, so one sample can add to both.
                int cntOversteer = 0;
                int cntUndersteer = 0;


                sum = 0;
                max_val = 0;
                min_val = 2000;
                count_val = 0;
                count_val2 = 0;

                for (int i = begin; i < end; ++i)
                {
                    if (mR_brk[i] > 90)
                    {
                        if ((mR_wheelSlipRL[i] < -0.1) || (mR_wheelSlipRR[i] < -0.1))
                            cntOversteer++;
                    }
                    if (mR_brk[i] > 90)
                    {

                        if ((mR_wheelSlipFL[i] < -0.1) || (mR_wheelSlipFR[i] < -0.1))
                            cntUndersteer++;
                    }


                    SeriesCollectionTelemetry3[0].Values.Add(mR_wheelSlipRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_wheelSlipRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_wheelSlipFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_wheelSlipFR[i]);
                    sum += mR_wheelSlipRL[i];
                    sum += mR_wheelSlipRR[i];
                    sum += mR_wheelSlipFL[i];
                    sum += mR_wheelSlipFR[i];
                    max_val = Math.Max(max_val, mR_wheelSlipRL[i]);
                    max_val = Math.Max(max_val, mR_wheelSlipRR[i]);
                    max_val = Math.Max(max_val, mR_wheelSlipFL[i]);
                    max_val = Math.Max(max_val, mR_wheelSlipFR[i]);

                    min_val = Math.Min(min_val, mR_wheelSlipRL[i]);
                    min_val = Math.Min(min_val, mR_wheelSlipRR[i]);
                    min_val = Math.Min(min_val, mR_wheelSlipFL[i]);
                    min_val = Math.Min(min_val, mR_wheelSlipFR[i]);
                }
                _ = sum / (end - begin) / 4;
                _ = (double)cntUndersteer / (double)(cntUndersteer + cntOversteer);
                _ = (double)cntOversteer / (double)(cntUndersteer + cntOversteer);

                // The padding is half the magnitude of each extreme, so it scales with the slip
                // values. For example, a min of -0.4 and a max of 0.2 give -0.6 to 0.3. Since
                // max_val starts at 0, the upper limit is at least 0, and if every slip is 0 both
                // limits are 0.
                myTelemetry3.AxisY[0].MinValue = min_val - (Math.Abs(min_val) * 0.5);
                myTelemetry3.AxisY[0].MaxValue = max_val + (Math.Abs(max_val) * 0.5);

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Green;
                ((LineSeries)myTelemetry3.Series[1]).Stroke = System.Windows.Media.Brushes.LightGreen;
                ((LineSeries)myTelemetry3.Series[2]).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                ((LineSeries)myTelemetry3.Series[3]).Stroke = System.Windows.Media.Brushes.LightBlue;
                // This step-500 separator replaces the axis separator and stays on the axis for
                // later calls.
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 500 };
            }
            else if (telemetryScenariosSelection3 == 10)
            {
                // wheel speed

                myTelemetry3.AxisY[0].Title = "Wheel Speed";

                // View 10 restarts min_val at 200 and, like view 8, leaves zero readings out of
                // the minimum but keeps them in the sum and the maximum.
                myTelemetry3.Width = 961;

                sum = 0;
                max_val = 0;
                min_val = 200;
                count_val = 0;
                count_val2 = 0;

                for (int i = begin; i < end; ++i)
                {
                    SeriesCollectionTelemetry3[0].Values.Add(mR_wheelSpeedRL[i]);
                    SeriesCollectionTelemetry3[1].Values.Add(mR_wheelSpeedRR[i]);
                    SeriesCollectionTelemetry3[2].Values.Add(mR_wheelSpeedFL[i]);
                    SeriesCollectionTelemetry3[3].Values.Add(mR_wheelSpeedFR[i]);
                    sum += mR_wheelSpeedRL[i];
                    sum += mR_wheelSpeedRR[i];
                    sum += mR_wheelSpeedFL[i];
                    sum += mR_wheelSpeedFR[i];
                    max_val = Math.Max(max_val, mR_wheelSpeedRL[i]);
                    max_val = Math.Max(max_val, mR_wheelSpeedRR[i]);
                    max_val = Math.Max(max_val, mR_wheelSpeedFL[i]);
                    max_val = Math.Max(max_val, mR_wheelSpeedFR[i]);

                    if (mR_wheelSpeedRL[i] > 0) min_val = Math.Min(min_val, mR_wheelSpeedRL[i]);
                    if (mR_wheelSpeedRR[i] > 0) min_val = Math.Min(min_val, mR_wheelSpeedRR[i]);
                    if (mR_wheelSpeedFL[i] > 0) min_val = Math.Min(min_val, mR_wheelSpeedFL[i]);
                    if (mR_wheelSpeedFR[i] > 0) min_val = Math.Min(min_val, mR_wheelSpeedFR[i]);
                }
                _ = sum / (end - begin) / 4;
                // The padding is 10 percent of each extreme. For example, a min of 80 and a max of
                // 300 give 72 to 330. If no positive reading is below 200, the lower limit is 180.
                myTelemetry3.AxisY[0].MinValue = min_val - (min_val * 0.1);
                myTelemetry3.AxisY[0].MaxValue = max_val + (max_val * 0.1);

                ((LineSeries)myTelemetry3.Series[0]).Stroke = System.Windows.Media.Brushes.Green;
                ((LineSeries)myTelemetry3.Series[1]).Stroke = System.Windows.Media.Brushes.LightGreen;
                ((LineSeries)myTelemetry3.Series[2]).Stroke = System.Windows.Media.Brushes.CornflowerBlue;
                ((LineSeries)myTelemetry3.Series[3]).Stroke = System.Windows.Media.Brushes.LightBlue;
                // This step-20 separator replaces the axis separator and persists for later calls.
                myTelemetry3.AxisY[0].Separator = new LiveCharts.Wpf.Separator { Step = 20 };
            }
            // A single redraw runs after all values, limits, widths and strokes are set, so the
            // chart shows the new range and the new data together. Every branch reaches this call,
            // including a selection that matched no view.
            myTelemetry3.Update(false, false);
        }

    }
   
}
