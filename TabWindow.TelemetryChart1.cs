using System.Collections;
using System.Windows;
using System.Windows.Markup;
using static System.Math;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Rebuilds the first telemetry chart for samples begin (inclusive) to end (exclusive),
        /// using the channel picked by telemetryScenariosSelection1. In the four-wheel branches,
        /// series 0 to 3 hold RL, RR, FL and FR in that order. Series 4 holds the comparison lap
        /// and series 5 the lap-time delta. A selection outside 0 to 13 only clears the chart and
        /// then redraws it.
        /// </summary>
        public void updateDiagram1(int begin, int end)
        {
            // num is the average, num2 the running sum, num3 the minimum and num4 the maximum.
            // num5 and num6 count readings above and below the optimal band. Each branch seeds
            // these again itself.
            double num = 0.0;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            double num5 = 0.0;
            double num6 = 0.0;
            // These two extra labels are cleared on every call, so only the branches that set them
            // (wheel slip and lap time) show any text.
            lb_Telemetry1_label1.Content = "";
            lb_Telemetry1_label2.Content = "";
            // Every series is emptied before refilling, so the new range replaces the old points
            // instead of being appended to them. Only series 0 to 7 are cleared, so any series
            // beyond those keeps its points.
            if (((ICollection)SeriesCollectionTelemetry1[0].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[0].Values).Clear();
            }
            if (((ICollection)SeriesCollectionTelemetry1[1].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[1].Values).Clear();
            }
            if (((ICollection)SeriesCollectionTelemetry1[2].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[2].Values).Clear();
            }
            if (((ICollection)SeriesCollectionTelemetry1[3].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[3].Values).Clear();
            }
            if (((ICollection)SeriesCollectionTelemetry1[4].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[4].Values).Clear();
            }
            if (((ICollection)SeriesCollectionTelemetry1[5].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[5].Values).Clear();
            }
            if (((ICollection)SeriesCollectionTelemetry1[6].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[6].Values).Clear();
            }
            if (((ICollection)SeriesCollectionTelemetry1[7].Values).Count > 0)
            {
                ((IList)SeriesCollectionTelemetry1[7].Values).Clear();
            }
            // 99999 stands for "to the end of the recorded data" and is replaced by the current
            // distance.
            if (end == 99999)
            {
                end = distance;
            }
            // This is the default width. Most branches set their own width afterwards, and the
            // last assignment made before Update is the one used.
            myTelemetry1.Width = 966.0;
            if (telemetryScenariosSelection1 == 0)
            {
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                // The minimum starts at 200, so readings above 200 never lower it. In that case
                // the reported minimum stays at 200.
                num3 = 200.0;
                num5 = 0.0;
                num6 = 0.0;
                myTelemetry1.AxisY[0].Title = "Suspension in mm";
                myTelemetry1.Width = 964.0;
                for (int i = begin; i < end; i++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_susRL[i]);
                    ((IList)SeriesCollectionTelemetry1[1].Values).Add((double)mR_susRR[i]);
                    ((IList)SeriesCollectionTelemetry1[2].Values).Add((double)mR_susFL[i]);
                    ((IList)SeriesCollectionTelemetry1[3].Values).Add((double)mR_susFR[i]);
                    num2 += mR_susRL[i];
                    num2 += mR_susRR[i];
                    num2 += mR_susFL[i];
                    num2 += mR_susFR[i];
                    num4 = Max(num4, mR_susRL[i]);
                    num4 = Max(num4, mR_susRR[i]);
                    num4 = Max(num4, mR_susFL[i]);
                    num4 = Max(num4, mR_susFR[i]);
                    num3 = Min(num3, mR_susRL[i]);
                    num3 = Min(num3, mR_susRR[i]);
                    num3 = Min(num3, mR_susFL[i]);
                    num3 = Min(num3, mR_susFR[i]);
                }
                // The sum covers four wheels per sample, so it is divided by both the sample count
                // and 4. For example, a sum of 4000 over 100 samples gives 4000 / 100 / 4 = 10.0
                // mm.
                num = num2 / (double)(end - begin) / 4.0;
                lbDiagr1_Avg.Content = "Susp Avg: " + num.ToString("0.0") + " mm";
                lbDiagr1_Min.Content = "Susp Min: " + num3.ToString("0.0") + " mm";
                lbDiagr1_Max.Content = "Susp Max: " + num4.ToString("0.0") + " mm";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                // A zero-width section at 0 hides the band that the selection-14 style branches
                // might otherwise leave drawn.
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = num3 - 5.0;
                myTelemetry1.AxisY[0].MaxValue = num4 + 5.0;
            }
            else if (telemetryScenariosSelection1 == 1)
            {
                myTelemetry1.AxisY[0].Title = "Surface Tyre Temp in °C";
                num = 0.0;
                num2 = 0.0;
                // The maximum is seeded at 105 rather than 0, so the axis top never drops below
                // 105 + 10 = 115 °C, even on a cold lap.
                num4 = 105.0;
                num3 = 200.0;
                num5 = 0.0;
                num6 = 0.0;
                for (int j = begin; j < end; j++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_tempSurfaceRL[j]);
                    ((IList)SeriesCollectionTelemetry1[1].Values).Add((double)mR_tempSurfaceRR[j]);
                    ((IList)SeriesCollectionTelemetry1[2].Values).Add((double)mR_tempSurfaceFL[j]);
                    ((IList)SeriesCollectionTelemetry1[3].Values).Add((double)mR_tempSurfaceFR[j]);
                    // The maximum is taken before the zero filter, so every reading, including
                    // zeros, takes part in it.
                    num4 = Max(num4, mR_tempSurfaceRL[j]);
                    num4 = Max(num4, mR_tempSurfaceRR[j]);
                    num4 = Max(num4, mR_tempSurfaceFL[j]);
                    num4 = Max(num4, mR_tempSurfaceFR[j]);
                    // Readings of zero or below are left out of the sum, the minimum and the
                    // under-band count. The average below still divides by every sample times
                    // four, so zero readings pull the average down. For one sample of 100, 100,
                    // 100 and 0, the average is 300 / 1 / 4 = 75.
                    if (mR_tempSurfaceRL[j] > 0.0)
                    {
                        num2 += mR_tempSurfaceRL[j];
                        num3 = Min(num3, mR_tempSurfaceRL[j]);
                        // A reading counts as under the band only if it is positive and below
                        // optTyreTempAreaMin.
                        if (mR_tempSurfaceRL[j] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tempSurfaceRR[j] > 0.0)
                    {
                        num2 += mR_tempSurfaceRR[j];
                        num3 = Min(num3, mR_tempSurfaceRR[j]);
                        if (mR_tempSurfaceRR[j] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tempSurfaceFL[j] > 0.0)
                    {
                        num2 += mR_tempSurfaceFL[j];
                        num3 = Min(num3, mR_tempSurfaceFL[j]);
                        if (mR_tempSurfaceFL[j] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tempSurfaceFR[j] > 0.0)
                    {
                        num2 += mR_tempSurfaceFR[j];
                        num3 = Min(num3, mR_tempSurfaceFR[j]);
                        if (mR_tempSurfaceFR[j] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    // The over-band count has no positive check, since any value above
                    // optTyreTempAreaMax is already above zero whenever that option is
                    // non-negative.
                    if (mR_tempSurfaceRL[j] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tempSurfaceRR[j] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tempSurfaceFL[j] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tempSurfaceFR[j] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                }
                num = num2 / (double)(end - begin) / 4.0;
                // The counts become a percentage of all wheel readings in the range. For example,
                // 20 over-band readings in 50 samples gives 20 / 50 / 4 × 100 = 10 %.
                num5 = num5 / (double)(end - begin) / 4.0 * 100.0;
                num6 = num6 / (double)(end - begin) / 4.0 * 100.0;
                lbDiagr1_Avg.Content = "Temp Avg: " + num.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + num3.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + num4.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The axis is padded by a fixed 10 °C on both sides.
                myTelemetry1.AxisY[0].MinValue = num3 - 10.0;
                myTelemetry1.AxisY[0].MaxValue = num4 + 10.0;
            }
            else if (telemetryScenariosSelection1 == 2)
            {
                // This branch leaves Sections[0] as the previous selection left it, because it
                // does not reset the section.
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                // Here the maximum starts at 0, unlike the surface branch, so the axis follows the
                // data downward.
                num3 = 200.0;
                num5 = 0.0;
                num6 = 0.0;
                myTelemetry1.AxisY[0].Title = "Inner Tyre Temp in °C";
                for (int k = begin; k < end; k++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_tempInnerRL[k]);
                    ((IList)SeriesCollectionTelemetry1[1].Values).Add((double)mR_tempInnerRR[k]);
                    ((IList)SeriesCollectionTelemetry1[2].Values).Add((double)mR_tempInnerFL[k]);
                    ((IList)SeriesCollectionTelemetry1[3].Values).Add((double)mR_tempInnerFR[k]);
                    num4 = Max(num4, mR_tempInnerRL[k]);
                    num4 = Max(num4, mR_tempInnerRR[k]);
                    num4 = Max(num4, mR_tempInnerFL[k]);
                    num4 = Max(num4, mR_tempInnerFR[k]);
                    if (mR_tempInnerRL[k] > 0.0)
                    {
                        num2 += mR_tempInnerRL[k];
                        num3 = Min(num3, mR_tempInnerRL[k]);
                        if (mR_tempInnerRL[k] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tempInnerRR[k] > 0.0)
                    {
                        num2 += mR_tempInnerRR[k];
                        num3 = Min(num3, mR_tempInnerRR[k]);
                        if (mR_tempInnerRR[k] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tempInnerFL[k] > 0.0)
                    {
                        num2 += mR_tempInnerFL[k];
                        num3 = Min(num3, mR_tempInnerFL[k]);
                        if (mR_tempInnerFL[k] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tempInnerFR[k] > 0.0)
                    {
                        num2 += mR_tempInnerFR[k];
                        num3 = Min(num3, mR_tempInnerFR[k]);
                        if (mR_tempInnerFR[k] < (double)optTyreTempAreaMin)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tempInnerRL[k] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tempInnerRR[k] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tempInnerFL[k] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tempInnerFR[k] > (double)optTyreTempAreaMax)
                    {
                        num5 += 1.0;
                    }
                }
                num = num2 / (double)(end - begin) / 4.0;
                num5 = num5 / (double)(end - begin) / 4.0 * 100.0;
                num6 = num6 / (double)(end - begin) / 4.0 * 100.0;
                lbDiagr1_Avg.Content = "Temp Avg: " + num.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + num3.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + num4.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                // The inner temperatures get a wider fixed margin of 15 °C.
                myTelemetry1.AxisY[0].MinValue = num3 - 15.0;
                myTelemetry1.AxisY[0].MaxValue = num4 + 15.0;
            }
            else if (telemetryScenariosSelection1 == 3)
            {
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                // The minimum seed is 2000 here because brake temperatures can exceed the 200 used
                // elsewhere.
                num3 = 2000.0;
                num5 = 0.0;
                num6 = 0.0;
                myTelemetry1.AxisY[0].Title = "Brake Temp in °C";
                for (int l = begin; l < end; l++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_brakeRL[l]);
                    ((IList)SeriesCollectionTelemetry1[1].Values).Add((double)mR_brakeRR[l]);
                    ((IList)SeriesCollectionTelemetry1[2].Values).Add((double)mR_brakeFL[l]);
                    ((IList)SeriesCollectionTelemetry1[3].Values).Add((double)mR_brakeFR[l]);
                    // Brake temperatures are summed with no zero filter, while the minimum below
                    // ignores zero readings.
                    num2 += mR_brakeRL[l];
                    num2 += mR_brakeRR[l];
                    num2 += mR_brakeFL[l];
                    num2 += mR_brakeFR[l];
                    num4 = Max(num4, mR_brakeRL[l]);
                    num4 = Max(num4, mR_brakeRR[l]);
                    num4 = Max(num4, mR_brakeFL[l]);
                    num4 = Max(num4, mR_brakeFR[l]);
                    // Only positive readings can lower the minimum, so idle zero readings do not
                    // drag the axis floor to zero.
                    if (mR_brakeRL[l] > 0.0)
                    {
                        num3 = Min(num3, mR_brakeRL[l]);
                    }
                    if (mR_brakeRR[l] > 0.0)
                    {
                        num3 = Min(num3, mR_brakeRR[l]);
                    }
                    if (mR_brakeFL[l] > 0.0)
                    {
                        num3 = Min(num3, mR_brakeFL[l]);
                    }
                    if (mR_brakeFR[l] > 0.0)
                    {
                        num3 = Min(num3, mR_brakeFR[l]);
                    }
                }
                num = num2 / (double)(end - begin) / 4.0;
                lbDiagr1_Avg.Content = "Temp Avg: " + num.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + num3.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + num4.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = num3 - 10.0;
                myTelemetry1.AxisY[0].MaxValue = num4 + 10.0;
            }
            else if (telemetryScenariosSelection1 == 4)
            {
                // num9 counts rear slip events under braking, and num10 counts front ones.
                double num7 = 0.0;
                double num8 = 0.0;
                int num9 = 0;
                int num10 = 0;
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 2000.0;
                num5 = 0.0;
                num6 = 0.0;
                myTelemetry1.AxisY[0].Title = "Wheel Slip";
                for (int m = begin; m < end; m++)
                {
                    // A sample counts when mR_brk is above 90 and either rear wheel's slip is
                    // below -0.1. The front check is separate, so a single sample can count for
                    // both axles.
                    if (mR_brk[m] > 90.0 && (mR_wheelSlipRL[m] < -0.1 || mR_wheelSlipRR[m] < -0.1))
                    {
                        num9++;
                    }
                    if (mR_brk[m] > 90.0 && (mR_wheelSlipFL[m] < -0.1 || mR_wheelSlipFR[m] < -0.1))
                    {
                        num10++;
                    }
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_wheelSlipRL[m]);
                    ((IList)SeriesCollectionTelemetry1[1].Values).Add((double)mR_wheelSlipRR[m]);
                    ((IList)SeriesCollectionTelemetry1[2].Values).Add((double)mR_wheelSlipFL[m]);
                    ((IList)SeriesCollectionTelemetry1[3].Values).Add((double)mR_wheelSlipFR[m]);
                    num2 += mR_wheelSlipRL[m];
                    num2 += mR_wheelSlipRR[m];
                    num2 += mR_wheelSlipFL[m];
                    num2 += mR_wheelSlipFR[m];
                    num4 = Max(num4, mR_wheelSlipRL[m]);
                    num4 = Max(num4, mR_wheelSlipRR[m]);
                    num4 = Max(num4, mR_wheelSlipFL[m]);
                    num4 = Max(num4, mR_wheelSlipFR[m]);
                    // The slip minimum has no zero filter, because slip can be negative.
                    num3 = Min(num3, mR_wheelSlipRL[m]);
                    num3 = Min(num3, mR_wheelSlipRR[m]);
                    num3 = Min(num3, mR_wheelSlipFL[m]);
                    num3 = Min(num3, mR_wheelSlipFR[m]);
                }
                num = num2 / (double)(end - begin) / 4.0;
                // Front and rear events are shown as shares of their combined total. For example,
                // 3 front and 1 rear gives 75 % front and 25 % rear.
                num8 = (double)num10 / ((double)num10 + (double)num9) * 100.0;
                num7 = (double)num9 / ((double)num10 + (double)num9) * 100.0;
                lb_Telemetry1_label1.Content = "Wheel Slip Brake Front: " + num8.ToString("0.0") + " %";
                lb_Telemetry1_label2.Content = "Wheel Slip Brake Rear: " + num7.ToString("0.0") + " %";
                // The slip average divides by samples times four, like the other channels.
                lbDiagr1_Avg.Content = "Wheel Slip Avg: " + num.ToString("0.0");
                lbDiagr1_Min.Content = "Wheel Slip Min: " + num3.ToString("0.0");
                lbDiagr1_Max.Content = "Wheel Slip Max: " + num4.ToString("0.0");
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The chart is widened for large slip values. The minimum check runs second, so
                // when both apply the width is 970.
                if (num4 >= 1000.0)
                {
                    myTelemetry1.Width = 971.0;
                }
                if (num3 <= -100.0)
                {
                    myTelemetry1.Width = 970.0;
                }
                // Each bound is padded by half of its own magnitude, so the padding always points
                // outward. For example, a minimum of -0.4 becomes -0.6 and a maximum of 0.2
                // becomes 0.3.
                myTelemetry1.AxisY[0].MinValue = num3 - Abs(num3) * 0.5;
                myTelemetry1.AxisY[0].MaxValue = num4 + Abs(num4) * 0.5;
            }
            else if (telemetryScenariosSelection1 == 5)
            {
                // The wheel speed minimum starts at 200, so speeds above 200 on every wheel leave
                // the minimum at 200.
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                num5 = 0.0;
                num6 = 0.0;
                myTelemetry1.Width = 961.0;
                myTelemetry1.AxisY[0].Title = "Wheel Speed";
                for (int n = begin; n < end; n++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_wheelSpeedRL[n]);
                    ((IList)SeriesCollectionTelemetry1[1].Values).Add((double)mR_wheelSpeedRR[n]);
                    ((IList)SeriesCollectionTelemetry1[2].Values).Add((double)mR_wheelSpeedFL[n]);
                    ((IList)SeriesCollectionTelemetry1[3].Values).Add((double)mR_wheelSpeedFR[n]);
                    num2 += mR_wheelSpeedRL[n];
                    num2 += mR_wheelSpeedRR[n];
                    num2 += mR_wheelSpeedFL[n];
                    num2 += mR_wheelSpeedFR[n];
                    num4 = Max(num4, mR_wheelSpeedRL[n]);
                    num4 = Max(num4, mR_wheelSpeedRR[n]);
                    num4 = Max(num4, mR_wheelSpeedFL[n]);
                    num4 = Max(num4, mR_wheelSpeedFR[n]);
                    // Stationary (zero) wheel speeds are kept out of the minimum but still count
                    // in the average.
                    if (mR_wheelSpeedRL[n] > 0.0)
                    {
                        num3 = Min(num3, mR_wheelSpeedRL[n]);
                    }
                    if (mR_wheelSpeedRR[n] > 0.0)
                    {
                        num3 = Min(num3, mR_wheelSpeedRR[n]);
                    }
                    if (mR_wheelSpeedFL[n] > 0.0)
                    {
                        num3 = Min(num3, mR_wheelSpeedFL[n]);
                    }
                    if (mR_wheelSpeedFR[n] > 0.0)
                    {
                        num3 = Min(num3, mR_wheelSpeedFR[n]);
                    }
                }
                num = num2 / (double)(end - begin) / 4.0;
                lbDiagr1_Avg.Content = "Wheel Speed Avg: " + num.ToString("0.0");
                lbDiagr1_Min.Content = "Wheel Speed Min: " + num3.ToString("0.0");
                lbDiagr1_Max.Content = "Wheel Speed Max: " + num4.ToString("0.0");
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The padding here is 10 % of the raw value, without Abs, which assumes both
                // bounds are positive. For example, 50 to 300 becomes 45 to 330.
                myTelemetry1.AxisY[0].MinValue = num3 - num3 * 0.1;
                myTelemetry1.AxisY[0].MaxValue = num4 + num4 * 0.1;
            }
            else if (telemetryScenariosSelection1 == 6)
            {
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                myTelemetry1.Width = 961.0;
                myTelemetry1.AxisY[0].Title = "Lap Time";
                // Plotting starts five samples after begin. The distance label below still uses
                // the full end - begin span.
                for (int num11 = begin + 5; num11 < end; num11++)
                {
                    // With a comparison lap, only the delta goes to series 5. Without one, the raw
                    // lap time goes to series 0.
                    if (lapCompChecked)
                    {
                        // The delta is this lap minus the comparison lap at the same sample index,
                        // scaled by 1000. A positive value means this lap is behind.
                        double num12 = (mR_Lap_t[num11] - mC_Lap_t[num11]) * 1000.0;
                        ((IList)SeriesCollectionTelemetry1[5].Values).Add(num12);
                        // The delta goes into the axis extents only when both laps have a positive
                        // time. Points where either lap has no time are still plotted, but they do
                        // not stretch the axis.
                        if (mR_Lap_t[num11] > 0.0 && mC_Lap_t[num11] > 0.0)
                        {
                            num4 = Max(num4, num12);
                        }
                        if (mR_Lap_t[num11] > 0.0 && mC_Lap_t[num11] > 0.0)
                        {
                            num3 = Min(num3, num12);
                        }
                    }
                    else
                    {
                        ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_Lap_t[num11]);
                        // Without a comparison lap the minimum starts at 200, so lap times above
                        // 200 leave it at 200.
                        num4 = Max(num4, mR_Lap_t[num11]);
                        num3 = Min(num3, mR_Lap_t[num11]);
                    }
                }
                // The label shows the sample span end - begin as metres.
                lb_Telemetry1_label1.Content = "Distance: " + (end - begin).ToString("0.0") + " m";
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The chart is widened for three-digit deltas. The check below runs last, so
                // values beyond ±1000 always get 975.
                if (num4 > 100.0 || num3 < -100.0)
                {
                    myTelemetry1.Width = 969.0;
                }
                else
                {
                    myTelemetry1.Width = 961.0;
                }
                if (num3 < -1000.0 || num4 > 1000.0)
                {
                    myTelemetry1.Width = 975.0;
                }
                // Each bound moves by 1 % of itself. A negative minimum moves down (-200 becomes
                // -202), but a positive minimum moves up (50 becomes 50.5), so points sitting
                // exactly on the minimum can touch the axis edge.
                myTelemetry1.AxisY[0].MinValue = num3 + num3 * 0.01;
                myTelemetry1.AxisY[0].MaxValue = num4 + num4 * 0.01;
            }
            else if (telemetryScenariosSelection1 == 7)
            {
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                num5 = 0.0;
                num6 = 0.0;
                myTelemetry1.Width = 961.0;
                myTelemetry1.AxisY[0].Title = "Tyre pressures in PSI";
                for (int num13 = begin; num13 < end; num13++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_tyrePressureRL[num13]);
                    ((IList)SeriesCollectionTelemetry1[1].Values).Add((double)mR_tyrePressureRR[num13]);
                    ((IList)SeriesCollectionTelemetry1[2].Values).Add((double)mR_tyrePressureFL[num13]);
                    ((IList)SeriesCollectionTelemetry1[3].Values).Add((double)mR_tyrePressureFR[num13]);
                    // The pressure maximum includes zero readings. The minimum and sum skip them.
                    num4 = Max(num4, mR_tyrePressureRL[num13]);
                    num4 = Max(num4, mR_tyrePressureRR[num13]);
                    num4 = Max(num4, mR_tyrePressureFL[num13]);
                    num4 = Max(num4, mR_tyrePressureFR[num13]);
                    if (mR_tyrePressureRL[num13] > 0.0)
                    {
                        num2 += mR_tyrePressureRL[num13];
                        num3 = Min(num3, mR_tyrePressureRL[num13]);
                        // The pressure bands are fixed at 80 and 100 rather than taken from the
                        // tyre temperature options.
                        if (mR_tyrePressureRL[num13] < 80.0)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tyrePressureRR[num13] > 0.0)
                    {
                        num2 += mR_tyrePressureRR[num13];
                        num3 = Min(num3, mR_tyrePressureRR[num13]);
                        if (mR_tyrePressureRR[num13] < 80.0)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tyrePressureFL[num13] > 0.0)
                    {
                        num2 += mR_tyrePressureFL[num13];
                        num3 = Min(num3, mR_tyrePressureFL[num13]);
                        if (mR_tyrePressureFL[num13] < 80.0)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tyrePressureFR[num13] > 0.0)
                    {
                        num2 += mR_tyrePressureFR[num13];
                        num3 = Min(num3, mR_tyrePressureFR[num13]);
                        if (mR_tyrePressureFR[num13] < 80.0)
                        {
                            num6 += 1.0;
                        }
                    }
                    if (mR_tyrePressureRL[num13] > 100.0)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tyrePressureRR[num13] > 100.0)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tyrePressureFL[num13] > 100.0)
                    {
                        num5 += 1.0;
                    }
                    if (mR_tyrePressureFR[num13] > 100.0)
                    {
                        num5 += 1.0;
                    }
                }
                // Over-band and under-band pressure counts become percentages of all wheel
                // readings, the same way as the temperature counts.
                num = num2 / (double)(end - begin) / 4.0;
                num5 = num5 / (double)(end - begin) / 4.0 * 100.0;
                num6 = num6 / (double)(end - begin) / 4.0 * 100.0;
                lbDiagr1_Avg.Content = "Pressure Avg: " + num.ToString("0.0") + " PSI";
                lbDiagr1_Min.Content = "Pressure Min: " + num3.ToString("0.0") + " PSI";
                lbDiagr1_Max.Content = "Pressure Max: " + num4.ToString("0.0") + " PSI";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // The axis is padded by a fixed 0.3 PSI.
                myTelemetry1.AxisY[0].MinValue = num3 - 0.3;
                myTelemetry1.AxisY[0].MaxValue = num4 + 0.3;
            }
            else if (telemetryScenariosSelection1 == 8)
            {
                myTelemetry1.AxisY[0].Title = "Pitch Angle in °";
                myTelemetry1.Width = 959.0;
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                // The single-series branches plot only series 0, and the statistics labels are
                // left blank.
                for (int num14 = begin; num14 < end; num14++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_rakeAngle[num14]);
                    // Because the extents are seeded at 0 and 200, the axis always includes 0, and
                    // the minimum is at most 200.
                    num4 = Max(num4, mR_rakeAngle[num14]);
                    num3 = Min(num3, mR_rakeAngle[num14]);
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                // Padding by 10 % of each bound's magnitude keeps it pointing outward for negative
                // values too. For example, a minimum of -2 becomes -2.2.
                myTelemetry1.AxisY[0].MinValue = num3 - Abs(num3) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = num4 + Abs(num4) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 9)
            {
                myTelemetry1.AxisY[0].Title = "Longitudinal G-Forces m/s2";
                myTelemetry1.Width = 960.0;
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                for (int num15 = begin; num15 < end; num15++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_gLon[num15]);
                    num4 = Max(num4, mR_gLon[num15]);
                    num3 = Min(num3, mR_gLon[num15]);
                    // Comparison values feed the same extents, so both traces fit on one axis.
                    if (lapCompChecked)
                    {
                        num4 = Max(num4, mC_gLon[num15]);
                        num3 = Min(num3, mC_gLon[num15]);
                        ((IList)SeriesCollectionTelemetry1[4].Values).Add((double)mC_gLon[num15]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = num3 - Abs(num3) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = num4 + Abs(num4) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 10)
            {
                myTelemetry1.AxisY[0].Title = "Lateral G-Forces m/s2";
                myTelemetry1.Width = 960.0;
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                for (int num16 = begin; num16 < end; num16++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_gLat[num16]);
                    num4 = Max(num4, mR_gLat[num16]);
                    num3 = Min(num3, mR_gLat[num16]);
                    if (lapCompChecked)
                    {
                        num4 = Max(num4, mC_gLat[num16]);
                        num3 = Min(num3, mC_gLat[num16]);
                        ((IList)SeriesCollectionTelemetry1[4].Values).Add((double)mC_gLat[num16]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = num3 - Abs(num3) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = num4 + Abs(num4) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 11)
            {
                myTelemetry1.AxisY[0].Title = "Yaw angle";
                myTelemetry1.Width = 960.0;
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                for (int num17 = begin; num17 < end; num17++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_yaw[num17]);
                    num4 = Max(num4, mR_yaw[num17]);
                    num3 = Min(num3, mR_yaw[num17]);
                    if (lapCompChecked)
                    {
                        num4 = Max(num4, mC_yaw[num17]);
                        num3 = Min(num3, mC_yaw[num17]);
                        ((IList)SeriesCollectionTelemetry1[4].Values).Add((double)mC_yaw[num17]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = num3 - Abs(num3) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = num4 + Abs(num4) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 12)
            {
                myTelemetry1.AxisY[0].Title = "Pitch angle";
                myTelemetry1.Width = 960.0;
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                for (int num18 = begin; num18 < end; num18++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_pitch[num18]);
                    num4 = Max(num4, mR_pitch[num18]);
                    num3 = Min(num3, mR_pitch[num18]);
                    if (lapCompChecked)
                    {
                        num4 = Max(num4, mC_pitch[num18]);
                        num3 = Min(num3, mC_pitch[num18]);
                        ((IList)SeriesCollectionTelemetry1[4].Values).Add((double)mC_pitch[num18]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = num3 - Abs(num3) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = num4 + Abs(num4) * 0.1;
            }
            else if (telemetryScenariosSelection1 == 13)
            {
                myTelemetry1.AxisY[0].Title = "Roll angle";
                myTelemetry1.Width = 960.0;
                num = 0.0;
                num2 = 0.0;
                num4 = 0.0;
                num3 = 200.0;
                for (int num19 = begin; num19 < end; num19++)
                {
                    ((IList)SeriesCollectionTelemetry1[0].Values).Add((double)mR_roll[num19]);
                    num4 = Max(num4, mR_roll[num19]);
                    num3 = Min(num3, mR_roll[num19]);
                    if (lapCompChecked)
                    {
                        num4 = Max(num4, mC_roll[num19]);
                        num3 = Min(num3, mC_roll[num19]);
                        ((IList)SeriesCollectionTelemetry1[4].Values).Add((double)mC_roll[num19]);
                    }
                }
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";
                myTelemetry1.AxisY[0].Sections[0].Value = 0.0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0.0;
                myTelemetry1.AxisY[0].MinValue = num3 - Abs(num3) * 0.1;
                myTelemetry1.AxisY[0].MaxValue = num4 + Abs(num4) * 0.1;
            }
            // The series and axis changes are applied together here, after the branch has
            // finished.
            myTelemetry1.Update();
        }
    }
}
