/*
 * Fills the first telemetry chart of the window with one chosen data set over a sample range, and
 * writes summary figures to the labels beside it. updateDiagram1 first empties all eight series of
 * SeriesCollectionTelemetry1. It then branches on telemetryScenariosSelection1 (0 to 13) and
 * copies the per-sample mR_ arrays into the series; some views also copy the matching mC_ arrays
 * when lapCompChecked is set. While copying, it builds a sum, a minimum and a maximum, which drive
 * the average, min and max labels and the Y-axis range. The method reads shared window state (the
 * sample arrays, distance, lapCompChecked and the optimal tyre temperature bounds), changes only
 * chart and label properties, and ends with one redraw call.
 */
using System.Collections;
using System.Windows;
using System.Windows.Markup;
using static System.Math;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Redraws chart 1 for the half-open sample range begin to end-1. Each index reads the same
        /// position of every mR_ and mC_ array, so both bounds must lie within those arrays. If
        /// begin equals end, no points are added, the divisions below give NaN, and min and max
        /// keep their seed values.
        /// </summary>
        public void updateDiagram1(int begin, int end)
        {
            // overBand and underBand count readings above and below the optimal band. Each branch
            // seeds these values again itself.
            double avg = 0.0;
            // min and max are seeded per branch, not from the first sample, so a seed can win. A
            // min seed of 200 stays if every reading is above 200, and a max seed of 0 stays if
            // every reading is negative; the label then shows the seed.
            double sum = 0.0;
            double min = 0.0;
            double max = 0.0;
            double overBand = 0.0;
            double underBand = 0.0;
            // These two labels are blanked here because only the wheel slip and lap time views
            // write to them, so every other view leaves them empty.
            lb_Telemetry1_label1.Content = "";
            lb_Telemetry1_label2.Content = "";
            // All eight series are emptied before any branch runs, so a series the chosen view
            // does not fill stays empty instead of showing the previous view's points. The indexes
            // need the collection to hold at least eight series.
            if (SeriesCollectionTelemetry1[0].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[0].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[1].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[1].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[2].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[2].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[3].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[3].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[4].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[4].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[5].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[5].Values.Clear();
            }
            if (SeriesCollectionTelemetry1[6].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[6].Values.Clear();
            }
            // No branch below fills series 6 or 7; clearing them still removes any points they
            // hold.
            if (SeriesCollectionTelemetry1[7].Values.Count > 0)
            {
                SeriesCollectionTelemetry1[7].Values.Clear();
            }
            // An end of 99999 asks for the full range and is replaced by distance, which is then
            // used as the exclusive upper sample index.
            if (end == 99999)
            {
                end = distance;
            }
            // The width persists between calls, so it is reset to a default each time. Views 1 to
            // 3 keep this value, view 4 keeps it unless its extremes are large, and the other
            // views set their own.
            myTelemetry1.Width = 966.0;
            // View 0 plots the four suspension arrays into series 0 to 3 in the order RL, RR, FL,
            // FR, the same slot order used by every four-wheel view below.
            if (telemetryScenariosSelection1 == 0)
            {
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                overBand = 0.0;
                underBand = 0.0;
                myTelemetry1.AxisY[0].Title = "Suspension in mm";
                myTelemetry1.Width = 964.0;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_susRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_susRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_susFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_susFR[i]);
                    sum += mR_susRL[i];
                    sum += mR_susRR[i];
                    sum += mR_susFL[i];
                    sum += mR_susFR[i];
                    max = Max(max, mR_susRL[i]);
                    max = Max(max, mR_susRR[i]);
                    max = Max(max, mR_susFL[i]);
                    max = Max(max, mR_susFR[i]);
                    min = Min(min, mR_susRL[i]);
                    min = Min(min, mR_susRR[i]);
                    min = Min(min, mR_susFL[i]);
                    min = Min(min, mR_susFR[i]);
                }
                // The average is per wheel reading: the sum over all four wheels, divided by the
                // sample count and then by four. Example: two samples reading 10, 12, 14, 16 and
                // 12, 14, 16, 18 give sum 112, and 112 / 2 / 4 = 14.0.
                avg = sum / (double)(end - begin) / 4.0;
                lbDiagr1_Avg.Content = "Susp Avg: " + avg.ToString("0.0") + " mm";
                lbDiagr1_Min.Content = "Susp Min: " + min.ToString("0.0") + " mm";
                lbDiagr1_Max.Content = "Susp Max: " + max.ToString("0.0") + " mm";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                // A value and width of zero leave Sections[0] with no visible band.
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The Y range is padded by 5 on each side: min 8 and max 40 give an axis from 3 to
                // 45.
                myTelemetry1.AxisY[0].MinValue = min - 5.0;
                myTelemetry1.AxisY[0].MaxValue = max + 5.0;
            }
            else if (telemetryScenariosSelection1 == 1)
            {
                // View 1 plots surface tyre temperatures and counts readings outside the band
                // given by optTyreTempAreaMin and optTyreTempAreaMax.
                myTelemetry1.AxisY[0].Title = "Surface Tyre Temp in °C";
                avg = 0.0;
                sum = 0.0;
                // Because max starts at 105, the max label never reads below 105.0 and the axis
                // top is at least 115, even when all tyres are cooler.
                max = 105.0;
                min = 200.0;
                overBand = 0.0;
                underBand = 0.0;
                for (int j = begin; j < end; j++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_tempSurfaceRL[j]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tempSurfaceRR[j]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tempSurfaceFL[j]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tempSurfaceFR[j]);
                    // max takes every reading, zero included. The blocks below skip readings that
                    // are not positive for the sum, the minimum and the under-band count.
                    max = Max(max, mR_tempSurfaceRL[j]);
                    max = Max(max, mR_tempSurfaceRR[j]);
                    max = Max(max, mR_tempSurfaceFL[j]);
                    max = Max(max, mR_tempSurfaceFR[j]);
                    if (mR_tempSurfaceRL[j] > 0.0)
                    {
                        sum += mR_tempSurfaceRL[j];
                        min = Min(min, mR_tempSurfaceRL[j]);
                        if (mR_tempSurfaceRL[j] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tempSurfaceRR[j] > 0.0)
                    {
                        sum += mR_tempSurfaceRR[j];
                        min = Min(min, mR_tempSurfaceRR[j]);
                        if (mR_tempSurfaceRR[j] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tempSurfaceFL[j] > 0.0)
                    {
                        sum += mR_tempSurfaceFL[j];
                        min = Min(min, mR_tempSurfaceFL[j]);
                        if (mR_tempSurfaceFL[j] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tempSurfaceFR[j] > 0.0)
                    {
                        sum += mR_tempSurfaceFR[j];
                        min = Min(min, mR_tempSurfaceFR[j]);
                        if (mR_tempSurfaceFR[j] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    // Over-band counts are taken from every reading, without the positive test
                    // used above.
                    if (mR_tempSurfaceRL[j] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tempSurfaceRR[j] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tempSurfaceFL[j] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tempSurfaceFR[j] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                }
                // The divisor counts all four wheels of every sample even though only positive
                // readings were summed, so zero readings lower the average. Example: two samples,
                // one wheel at 0 and the other seven readings at 100, give sum 700, and 700 / 2 /
                // 4 = 87.5.
                avg = sum / (double)(end - begin) / 4.0;
                // Band counts become percentages of all wheel readings: 8 over-band readings in 10
                // samples give 8 / 10 / 4 * 100 = 20 percent.
                overBand = overBand / (double)(end - begin) / 4.0 * 100.0;
                underBand = underBand / (double)(end - begin) / 4.0 * 100.0;
                lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The padding here is 10 on each side, so min 70 and max 110 give an axis from 60
                // to 120.
                myTelemetry1.AxisY[0].MinValue = min - 10.0;
                myTelemetry1.AxisY[0].MaxValue = max + 10.0;
            }
            else if (telemetryScenariosSelection1 == 2)
            {
                // View 2 repeats the view 1 computation on the inner tyre temperature arrays, but
                // seeds max at 0 instead of 105, so its axis follows the data.
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                overBand = 0.0;
                underBand = 0.0;
                myTelemetry1.AxisY[0].Title = "Inner Tyre Temp in °C";
                for (int k = begin; k < end; k++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_tempInnerRL[k]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tempInnerRR[k]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tempInnerFL[k]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tempInnerFR[k]);
                    max = Max(max, mR_tempInnerRL[k]);
                    max = Max(max, mR_tempInnerRR[k]);
                    max = Max(max, mR_tempInnerFL[k]);
                    max = Max(max, mR_tempInnerFR[k]);
                    if (mR_tempInnerRL[k] > 0.0)
                    {
                        sum += mR_tempInnerRL[k];
                        min = Min(min, mR_tempInnerRL[k]);
                        if (mR_tempInnerRL[k] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tempInnerRR[k] > 0.0)
                    {
                        sum += mR_tempInnerRR[k];
                        min = Min(min, mR_tempInnerRR[k]);
                        if (mR_tempInnerRR[k] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tempInnerFL[k] > 0.0)
                    {
                        sum += mR_tempInnerFL[k];
                        min = Min(min, mR_tempInnerFL[k]);
                        if (mR_tempInnerFL[k] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tempInnerFR[k] > 0.0)
                    {
                        sum += mR_tempInnerFR[k];
                        min = Min(min, mR_tempInnerFR[k]);
                        if (mR_tempInnerFR[k] < optTyreTempAreaMin)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tempInnerRL[k] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tempInnerRR[k] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tempInnerFL[k] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tempInnerFR[k] > optTyreTempAreaMax)
                    {
                        overBand += 1.0;
                    }
                }
                avg = sum / (double)(end - begin) / 4.0;
                overBand = overBand / (double)(end - begin) / 4.0 * 100.0;
                underBand = underBand / (double)(end - begin) / 4.0 * 100.0;
                lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                // This branch pads by 15 and does not write Sections[0], so that section keeps
                // whatever value and width an earlier call left on it.
                myTelemetry1.AxisY[0].MinValue = min - 15.0;
                myTelemetry1.AxisY[0].MaxValue = max + 15.0;
            }
            else if (telemetryScenariosSelection1 == 3)
            {
                // View 3 plots brake temperatures. min is seeded at 2000 and only positive
                // readings can lower it, while the sum and max take every reading.
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 2000.0;
                overBand = 0.0;
                underBand = 0.0;
                myTelemetry1.AxisY[0].Title = "Brake Temp in °C";
                for (int l = begin; l < end; l++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_brakeRL[l]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_brakeRR[l]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_brakeFL[l]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_brakeFR[l]);
                    sum += mR_brakeRL[l];
                    sum += mR_brakeRR[l];
                    sum += mR_brakeFL[l];
                    sum += mR_brakeFR[l];
                    max = Max(max, mR_brakeRL[l]);
                    max = Max(max, mR_brakeRR[l]);
                    max = Max(max, mR_brakeFL[l]);
                    max = Max(max, mR_brakeFR[l]);
                    if (mR_brakeRL[l] > 0.0)
                    {
                        min = Min(min, mR_brakeRL[l]);
                    }
                    if (mR_brakeRR[l] > 0.0)
                    {
                        min = Min(min, mR_brakeRR[l]);
                    }
                    if (mR_brakeFL[l] > 0.0)
                    {
                        min = Min(min, mR_brakeFL[l]);
                    }
                    if (mR_brakeFR[l] > 0.0)
                    {
                        min = Min(min, mR_brakeFR[l]);
                    }
                }
                // The sum includes zero readings, so the average is taken over all four wheels of
                // every sample, as in view 0.
                avg = sum / (double)(end - begin) / 4.0;
                lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = min - 10.0;
                myTelemetry1.AxisY[0].MaxValue = max + 10.0;
            }
            else if (telemetryScenariosSelection1 == 4)
            {
                // View 4 plots wheel slip and also compares how often the front and rear axles
                // slip under braking.
                double rearSlipPct = 0.0;
                double frontSlipPct = 0.0;
                int rearSlipCount = 0;
                int frontSlipCount = 0;
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 2000.0;
                overBand = 0.0;
                underBand = 0.0;
                myTelemetry1.AxisY[0].Title = "Wheel Slip";
                for (int m = begin; m < end; m++)
                {
                    // A sample counts for an axle when mR_brk is above 90 and at least one wheel
                    // on that axle has slip below -0.1. A single sample can count for both axles.
                    if (mR_brk[m] > 90.0 && (mR_wheelSlipRL[m] < -0.1 || mR_wheelSlipRR[m] < -0.1))
                    {
                        rearSlipCount++;
                    }
                    if (mR_brk[m] > 90.0 && (mR_wheelSlipFL[m] < -0.1 || mR_wheelSlipFR[m] < -0.1))
                    {
                        frontSlipCount++;
                    }
                    SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSlipRL[m]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSlipRR[m]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSlipFL[m]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSlipFR[m]);
                    sum += mR_wheelSlipRL[m];
                    sum += mR_wheelSlipRR[m];
                    sum += mR_wheelSlipFL[m];
                    sum += mR_wheelSlipFR[m];
                    max = Max(max, mR_wheelSlipRL[m]);
                    max = Max(max, mR_wheelSlipRR[m]);
                    max = Max(max, mR_wheelSlipFL[m]);
                    max = Max(max, mR_wheelSlipFR[m]);
                    min = Min(min, mR_wheelSlipRL[m]);
                    min = Min(min, mR_wheelSlipRR[m]);
                    min = Min(min, mR_wheelSlipFL[m]);
                    min = Min(min, mR_wheelSlipFR[m]);
                }
                avg = sum / (double)(end - begin) / 4.0;
                // Both percentages share the combined count, so they add up to 100: 6 front and 2
                // rear samples give 75.0 and 25.0. With no counted samples both divisions are 0 /
                // 0 and give NaN.
                frontSlipPct = (double)frontSlipCount / ((double)frontSlipCount + (double)rearSlipCount) * 100.0;
                rearSlipPct = (double)rearSlipCount / ((double)frontSlipCount + (double)rearSlipCount) * 100.0;
                lb_Telemetry1_label1.Content = "Wheel Slip Brake Front: " + frontSlipPct.ToString("0.0") + " %";
                lb_Telemetry1_label2.Content = "Wheel Slip Brake Rear: " + rearSlipPct.ToString("0.0") + " %";
                lbDiagr1_Avg.Content = "Wheel Slip Avg: " + avg.ToString("0.0");
                lbDiagr1_Min.Content = "Wheel Slip Min: " + min.ToString("0.0");
                lbDiagr1_Max.Content = "Wheel Slip Max: " + max.ToString("0.0");
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The width grows with large extremes: 971 when max reaches 1000 and 970 when min
                // reaches -100. The later check wins when both hold.
                if (max >= 1000.0)
                {
                    myTelemetry1.Width = 971.0;
                }
                if (min <= -100.0)
                {
                    myTelemetry1.Width = 970.0;
                }
                // Each bound is pushed outward by half its own magnitude: min -0.4 gives -0.6 and
                // max 0.2 gives 0.3. If max stays at its 0 seed, the axis top is 0.
                myTelemetry1.AxisY[0].MinValue = min - Abs(min) * 0.5;
                myTelemetry1.AxisY[0].MaxValue = max + Abs(max) * 0.5;
            }
            else if (telemetryScenariosSelection1 == 5)
            {
                // View 5 plots wheel speeds. As in view 3, zero readings are kept out of the
                // minimum but are still summed and averaged.
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                overBand = 0.0;
                underBand = 0.0;
                myTelemetry1.Width = 961.0;
                myTelemetry1.AxisY[0].Title = "Wheel Speed";
                for (int n = begin; n < end; n++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSpeedRL[n]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSpeedRR[n]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSpeedFL[n]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSpeedFR[n]);
                    sum += mR_wheelSpeedRL[n];
                    sum += mR_wheelSpeedRR[n];
                    sum += mR_wheelSpeedFL[n];
                    sum += mR_wheelSpeedFR[n];
                    max = Max(max, mR_wheelSpeedRL[n]);
                    max = Max(max, mR_wheelSpeedRR[n]);
                    max = Max(max, mR_wheelSpeedFL[n]);
                    max = Max(max, mR_wheelSpeedFR[n]);
                    if (mR_wheelSpeedRL[n] > 0.0)
                    {
                        min = Min(min, mR_wheelSpeedRL[n]);
                    }
                    if (mR_wheelSpeedRR[n] > 0.0)
                    {
                        min = Min(min, mR_wheelSpeedRR[n]);
                    }
                    if (mR_wheelSpeedFL[n] > 0.0)
                    {
                        min = Min(min, mR_wheelSpeedFL[n]);
                    }
                    if (mR_wheelSpeedFR[n] > 0.0)
                    {
                        min = Min(min, mR_wheelSpeedFR[n]);
                    }
                }
                avg = sum / (double)(end - begin) / 4.0;
                lbDiagr1_Avg.Content = "Wheel Speed Avg: " + avg.ToString("0.0");
                lbDiagr1_Min.Content = "Wheel Speed Min: " + min.ToString("0.0");
                lbDiagr1_Max.Content = "Wheel Speed Max: " + max.ToString("0.0");
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // min is always positive here, since only positive readings or the seed 200 reach
                // it, so this widens the range by 10 percent of each bound: min 50 and max 300
                // give 45 and 330.
                myTelemetry1.AxisY[0].MinValue = min - min * 0.1;
                myTelemetry1.AxisY[0].MaxValue = max + max * 0.1;
            }
            else if (telemetryScenariosSelection1 == 6)
            {
                // View 6 plots either the mR_Lap_t array alone or, when lapCompChecked is set, the
                // difference between mR_Lap_t and mC_Lap_t.
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                myTelemetry1.Width = 961.0;
                myTelemetry1.AxisY[0].Title = "Lap Time";
                // The loop starts five samples after begin, so the first five samples of the range
                // are neither plotted nor counted toward min or max.
                for (int i = begin + 5; i < end; i++)
                {
                    if (lapCompChecked)
                    {
                        // The difference at each index is scaled by 1000 and goes to series 5,
                        // leaving series 0 empty. A positive value means the mR_ value is the
                        // larger one.
                        double lapDelta = (mR_Lap_t[i] - mC_Lap_t[i]) * 1000.0;
                        SeriesCollectionTelemetry1[5].Values.Add(lapDelta);
                        // Every difference is plotted, but only samples where both times are
                        // positive count toward min and max, so zero entries in either array
                        // cannot stretch the axis.
                        if (mR_Lap_t[i] > 0.0 && mC_Lap_t[i] > 0.0)
                        {
                            max = Max(max, lapDelta);
                        }
                        if (mR_Lap_t[i] > 0.0 && mC_Lap_t[i] > 0.0)
                        {
                            min = Min(min, lapDelta);
                        }
                    }
                    else
                    {
                        // Without comparison, the raw mR_Lap_t values go to series 0, and all of
                        // them, zeros included, feed min and max.
                        SeriesCollectionTelemetry1[0].Values.Add(mR_Lap_t[i]);
                        max = Max(max, mR_Lap_t[i]);
                        min = Min(min, mR_Lap_t[i]);
                    }
                }
                // The label shows end minus begin, including the five skipped samples, with one
                // decimal: begin 0 and end 1200 give 1200.0.
                lb_Telemetry1_label1.Content = "Distance: " + (end - begin).ToString("0.0") + " m";
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The width steps with the size of the extremes: 961 normally, 969 beyond ±100 and
                // 975 beyond ±1000. The second check overrides the first.
                if (max > 100.0 || min < -100.0)
                {
                    myTelemetry1.Width = 969.0;
                }
                else
                {
                    myTelemetry1.Width = 961.0;
                }
                if (min < -1000.0 || max > 1000.0)
                {
                    myTelemetry1.Width = 975.0;
                }
                // Adding one percent of each bound to itself moves it outward only where its sign
                // points that way. Min -250 becomes -252.5 and max 400 becomes 404, while a
                // positive min of 20 becomes 20.2.
                myTelemetry1.AxisY[0].MinValue = min + min * 0.01;
                myTelemetry1.AxisY[0].MaxValue = max + max * 0.01;
            }
            else if (telemetryScenariosSelection1 == 7)
            {
                // View 7 plots tyre pressures with the same sum, minimum and band counting as view
                // 1, but with fixed bounds. Positive readings below 80 count as under band, and
                // any reading above 100 counts as over band.
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                overBand = 0.0;
                underBand = 0.0;
                myTelemetry1.Width = 961.0;
                myTelemetry1.AxisY[0].Title = "Tyre pressures in PSI";
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_tyrePressureRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tyrePressureRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tyrePressureFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tyrePressureFR[i]);
                    max = Max(max, mR_tyrePressureRL[i]);
                    max = Max(max, mR_tyrePressureRR[i]);
                    max = Max(max, mR_tyrePressureFL[i]);
                    max = Max(max, mR_tyrePressureFR[i]);
                    if (mR_tyrePressureRL[i] > 0.0)
                    {
                        sum += mR_tyrePressureRL[i];
                        min = Min(min, mR_tyrePressureRL[i]);
                        if (mR_tyrePressureRL[i] < 80.0)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tyrePressureRR[i] > 0.0)
                    {
                        sum += mR_tyrePressureRR[i];
                        min = Min(min, mR_tyrePressureRR[i]);
                        if (mR_tyrePressureRR[i] < 80.0)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tyrePressureFL[i] > 0.0)
                    {
                        sum += mR_tyrePressureFL[i];
                        min = Min(min, mR_tyrePressureFL[i]);
                        if (mR_tyrePressureFL[i] < 80.0)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tyrePressureFR[i] > 0.0)
                    {
                        sum += mR_tyrePressureFR[i];
                        min = Min(min, mR_tyrePressureFR[i]);
                        if (mR_tyrePressureFR[i] < 80.0)
                        {
                            underBand += 1.0;
                        }
                    }
                    if (mR_tyrePressureRL[i] > 100.0)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tyrePressureRR[i] > 100.0)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tyrePressureFL[i] > 100.0)
                    {
                        overBand += 1.0;
                    }
                    if (mR_tyrePressureFR[i] > 100.0)
                    {
                        overBand += 1.0;
                    }
                }
                avg = sum / (double)(end - begin) / 4.0;
                overBand = overBand / (double)(end - begin) / 4.0 * 100.0;
                underBand = underBand / (double)(end - begin) / 4.0 * 100.0;
                lbDiagr1_Avg.Content = "Pressure Avg: " + avg.ToString("0.0") + " PSI";
                lbDiagr1_Min.Content = "Pressure Min: " + min.ToString("0.0") + " PSI";
                lbDiagr1_Max.Content = "Pressure Max: " + max.ToString("0.0") + " PSI";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The padding is 0.3 on each side, so min 21.5 and max 23.0 give an axis from 21.2
                // to 23.3.
                myTelemetry1.AxisY[0].MinValue = min - 0.3;
                myTelemetry1.AxisY[0].MaxValue = max + 0.3;
            }
            else if (telemetryScenariosSelection1 == 8)
            {
                // View 8 plots only mR_rakeAngle in series 0, with no comparison array and no
                // summary labels.
                myTelemetry1.AxisY[0].Title = "Pitch Angle in °";
                myTelemetry1.Width = 959.0;
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_rakeAngle[i]);
                    max = Max(max, mR_rakeAngle[i]);
                    min = Min(min, mR_rakeAngle[i]);
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The bounds move outward by 10 percent of their magnitude: min -2 gives -2.2 and
                // max 1.5 gives 1.65. Because max starts at 0, the axis top never falls below 0.
                myTelemetry1.AxisY[0].MinValue = min - Abs(min) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = max + Abs(max) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 9)
            {
                // Views 9 to 13 share one pattern. The mR_ array goes to series 0, and when
                // lapCompChecked is set the matching mC_ array goes to series 4. min and max are
                // taken over both, so the axis fits both lines.
                myTelemetry1.AxisY[0].Title = "Longitudinal G-Forces m/s2";
                myTelemetry1.Width = 960.0;
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_gLon[i]);
                    max = Max(max, mR_gLon[i]);
                    min = Min(min, mR_gLon[i]);
                    if (lapCompChecked)
                    {
                        max = Max(max, mC_gLon[i]);
                        min = Min(min, mC_gLon[i]);
                        SeriesCollectionTelemetry1[4].Values.Add(mC_gLon[i]);
                    }
                }
                // These views show no summary figures; min and max only set the axis range.
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = min - Abs(min) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = max + Abs(max) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 10)
            {
                // Same as view 9, applied to mR_gLat and mC_gLat.
                myTelemetry1.AxisY[0].Title = "Lateral G-Forces m/s2";
                myTelemetry1.Width = 960.0;
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_gLat[i]);
                    max = Max(max, mR_gLat[i]);
                    min = Min(min, mR_gLat[i]);
                    if (lapCompChecked)
                    {
                        max = Max(max, mC_gLat[i]);
                        min = Min(min, mC_gLat[i]);
                        SeriesCollectionTelemetry1[4].Values.Add(mC_gLat[i]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = min - Abs(min) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = max + Abs(max) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 11)
            {
                // Same as view 9, applied to mR_yaw and mC_yaw.
                myTelemetry1.AxisY[0].Title = "Yaw angle";
                myTelemetry1.Width = 960.0;
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_yaw[i]);
                    max = Max(max, mR_yaw[i]);
                    min = Min(min, mR_yaw[i]);
                    if (lapCompChecked)
                    {
                        max = Max(max, mC_yaw[i]);
                        min = Min(min, mC_yaw[i]);
                        SeriesCollectionTelemetry1[4].Values.Add(mC_yaw[i]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = min - Abs(min) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = max + Abs(max) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 12)
            {
                // Same as view 9, applied to mR_pitch and mC_pitch.
                myTelemetry1.AxisY[0].Title = "Pitch angle";
                myTelemetry1.Width = 960.0;
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_pitch[i]);
                    max = Max(max, mR_pitch[i]);
                    min = Min(min, mR_pitch[i]);
                    if (lapCompChecked)
                    {
                        max = Max(max, mC_pitch[i]);
                        min = Min(min, mC_pitch[i]);
                        SeriesCollectionTelemetry1[4].Values.Add(mC_pitch[i]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = min - Abs(min) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = max + Abs(max) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 13)
            {
                // Same as view 9, applied to mR_roll and mC_roll.
                myTelemetry1.AxisY[0].Title = "Roll angle";
                myTelemetry1.Width = 960.0;
                avg = 0.0;
                sum = 0.0;
                max = 0.0;
                min = 200.0;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_roll[i]);
                    max = Max(max, mR_roll[i]);
                    min = Min(min, mR_roll[i]);
                    if (lapCompChecked)
                    {
                        max = Max(max, mC_roll[i]);
                        min = Min(min, mC_roll[i]);
                        SeriesCollectionTelemetry1[4].Values.Add(mC_roll[i]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = min - Abs(min) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = max + Abs(max) * 0.1;
            }
            // The redraw runs once, after whichever branch ran. If the selection is outside 0 to
            // 13, the series stay empty, the two extra labels stay blank, and the summary labels
            // keep the text from the previous call.
            myTelemetry1.Update();
        }
    }
}
