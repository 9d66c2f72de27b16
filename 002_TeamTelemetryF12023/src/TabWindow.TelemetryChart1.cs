/*
 * Rebuilds the first telemetry chart of the window for the sample range from begin up to but not
 * including end, drawing whichever quantity telemetryScenariosSelection1 picks. The value of end
 * is resolved first, then one branch fills the four series of SeriesCollectionTelemetry1 from the
 * matching mR_ arrays, works out average, minimum and maximum, writes them into the lbDiagr1_
 * labels and sets the Y axis title, range and highlighted band. All branches share the same chart,
 * series collection and labels, so each one has to overwrite or blank every value an earlier
 * scenario may have left behind. The chart update is requested only at the end, after the series
 * and axis are complete.
 */
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using System;
using System.Linq;
using System.Management;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using TeamTelemetry_F1_2023.Enums;
using TeamTelemetry_F1_2023.Structs;
using static TeamTelemetry_F1_2023.MathUtils;
using static TeamTelemetry_F1_2023.Helpers;
namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>

    public partial class TabWindow : Window
    {
        /// <summary>
        /// Precondition: begin must be non-negative, and the resolved end must not exceed the
        /// length of every array the chosen scenario reads. SeriesCollectionTelemetry1 must hold at
        /// least four series, indexed 0 to 3.
        /// </summary>
        public void updateDiagram1( int begin, int end)
        {
            // Each branch sets these working values itself. With a selection outside 0 to 8 no
            // branch runs: the series stay empty and the lbDiagr1_ labels keep their earlier text.
            double avg;
            double sum;
            double min;
            double max;
            double count;
            double countChanged;

            // Only the wheel slip and lap time branches write these two labels, so they are
            // blanked here before any branch runs. The four series are then emptied so that the
            // values of a previous range or scenario are not appended to.
            lb_Telemetry1_label1.Content = "";
            lb_Telemetry1_label2.Content = "";

            //  clear diagram
            if (SeriesCollectionTelemetry1[0].Values.Count > 0)
                SeriesCollectionTelemetry1[0].Values.Clear();
            if (SeriesCollectionTelemetry1[1].Values.Count > 0)
                SeriesCollectionTelemetry1[1].Values.Clear();
            if (SeriesCollectionTelemetry1[2].Values.Count > 0)
                SeriesCollectionTelemetry1[2].Values.Clear();
            if (SeriesCollectionTelemetry1[3].Values.Count > 0)
                SeriesCollectionTelemetry1[3].Values.Clear();

            // The value 99999 is not used as an index. It is replaced by the field distance, which
            // then serves as the exclusive upper bound of every loop below.
            if (end == 99999)
                end = distance;

            // 0 suspension, 1 surface tyre temp, 2 inner tyre temp, 3 brake temp, 4 wheel slip, 5
            // wheel speed, 6 lap time, 7 tyre pressure, 8 pitch angle.
            if (telemetryScenariosSelection1 == 0)
            {
                // suspension
                avg = 0;
                sum = 0;
                max = 0;
                // Start value for the running minimum. It only drops when a positive reading is
                // lower than 200. If all readings are zero or at least 200, the minimum shown
                // stays 200.
                min = 200; //mm
                count = 0; //%
                countChanged = 0; //%

                myTelemetry1.AxisY[0].Title = "Suspension in mm";

                // Each index adds one point to each of the four series, so every series ends with
                // end - begin points.
                for (int i = begin; i < end; i++)
                {

                    // Series order is fixed across the four-wheel scenarios: 0 rear left, 1 rear
                    // right, 2 front left, 3 front right.
                    SeriesCollectionTelemetry1[0].Values.Add((mR_susRL[i]));
                    SeriesCollectionTelemetry1[1].Values.Add((mR_susRR[i]));
                    SeriesCollectionTelemetry1[2].Values.Add((mR_susFL[i]));
                    SeriesCollectionTelemetry1[3].Values.Add((mR_susFR[i]));



                    // Zeros are summed here as well, and the divisor below counts all four wheels
                    // at every index.
                    sum = sum + mR_susRL[i] + mR_susRR[i] + mR_susFL[i] + mR_susFR[i]; //average
                    max = Math.Max(max, mR_susRL[i]);
                    max = Math.Max(max, mR_susRR[i]);
                    max = Math.Max(max, mR_susFL[i]);
                    max = Math.Max(max, mR_susFR[i]);
                    // Only positive readings reach the minimum, so zero samples do not pull it
                    // down. Example: RL 0, RR 42, FL 38, FR 40 gives 38.
                    if (mR_susRL[i] > 0)
                        min = Math.Min(min, mR_susRL[i]);
                    if (mR_susRR[i] > 0)
                        min = Math.Min(min, mR_susRR[i]);
                    if (mR_susFL[i] > 0)
                        min = Math.Min(min, mR_susFL[i]);
                    if (mR_susFR[i] > 0)
                        min = Math.Min(min, mR_susFR[i]);
                }

                // The mean over every wheel and sample. Example: 10 samples with a total sum of
                // 2000 give 2000 / 10 / 4 = 50. When begin equals end this is 0.0 / 0, which is
                // NaN in double arithmetic.
                avg = sum / (end - begin) / 4;
                lbDiagr1_Avg.Content = "Susp Avg: " + avg.ToString("0.0") + " mm";
                lbDiagr1_Min.Content = "Susp Min: " + min.ToString("0.0") + " mm";
                lbDiagr1_Max.Content = "Susp Max: " + max.ToString("0.0") + " mm";

                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                // Sections[0] is shared by all scenarios. Only the inner tyre temp branch gives it
                // a width, so every other branch sets it back to zero width.
                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;

                // Pads the axis 5 mm past the extremes so that the outer lines do not touch the
                // plot edge.
                myTelemetry1.AxisY[0].MinValue = min - 5;
                myTelemetry1.AxisY[0].MaxValue = max + 5;
            }
            else if (telemetryScenariosSelection1 == 1)
            {
                // surface tyre temp
                myTelemetry1.AxisY[0].Title = "Surface Tyre Temp in °C";
                avg = 0;
                sum = 0;
                max = 0;
                min = 200;
                count = 0; //%
                countChanged = 0; //%

                // Same loop shape as for suspension, but here only positive readings are summed
                // and counted against the thresholds.
                for (int i = begin; i < end; i++)
                {

                    SeriesCollectionTelemetry1[0].Values.Add(mR_tempSurfaceRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tempSurfaceRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tempSurfaceFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tempSurfaceFR[i]);


                    // The maximum starts at 0 and takes every reading, so it is never below 0.
                    max = Math.Max(max, mR_tempSurfaceRL[i]);
                    max = Math.Max(max, mR_tempSurfaceRR[i]);
                    max = Math.Max(max, mR_tempSurfaceFL[i]);
                    max = Math.Max(max, mR_tempSurfaceFR[i]);
                    // A zero reading adds nothing to the sum or the minimum, but the average below
                    // still divides by four readings per index. Example: 10 samples with RL always
                    // 0 and the other three at 100 give 3000 / 10 / 4 = 75.
                    if (mR_tempSurfaceRL[i] > 0)
                    {
                        sum = sum + mR_tempSurfaceRL[i]; //average
                        min = Math.Min(min, mR_tempSurfaceRL[i]);
                        if (mR_tempSurfaceRL[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tempSurfaceRR[i] > 0)
                    {
                        sum = sum + mR_tempSurfaceRR[i]; //average
                        min = Math.Min(min, mR_tempSurfaceRR[i]);
                        if (mR_tempSurfaceRR[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tempSurfaceFL[i] > 0)
                    {
                        sum = sum + mR_tempSurfaceFL[i]; //average
                        min = Math.Min(min, mR_tempSurfaceFL[i]);
                        if (mR_tempSurfaceFL[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tempSurfaceFR[i] > 0)
                    {
                        sum = sum + mR_tempSurfaceFR[i]; //average
                        min = Math.Min(min, mR_tempSurfaceFR[i]);
                        if (mR_tempSurfaceFR[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }

                    // Readings above optTyreTempAreaMax are counted here, and positive readings
                    // below optTyreTempAreaMin are counted in countChanged above.
                    if (mR_tempSurfaceRL[i] > optTyreTempAreaMax) count = count + 1;
                    if (mR_tempSurfaceRR[i] > optTyreTempAreaMax) count = count + 1;
                    if (mR_tempSurfaceFL[i] > optTyreTempAreaMax) count = count + 1;
                    if (mR_tempSurfaceFR[i] > optTyreTempAreaMax) count = count + 1;
                }

                avg = sum / (end - begin) / 4;
                // Turns each count into a percentage of all readings. Example: 20 hits over 10
                // samples give 20 / 10 / 4 * 100 = 50.
                count = count / (end - begin) / 4 * 100;
                countChanged = countChanged / (end - begin) / 4 * 100;
                lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;

                // The axis is padded by 10 °C on each side.
                myTelemetry1.AxisY[0].MinValue = min - 10;
                myTelemetry1.AxisY[0].MaxValue = max + 10;
            }
            else if (telemetryScenariosSelection1 == 2)
            {
                // inner tyre temp
                avg = 0;
                sum = 0;
                max = 0;
                min = 200;
                count = 0; //%
                countChanged = 0; //%

                myTelemetry1.AxisY[0].Title = "Inner Tyre Temp in °C";

                // Inner temperatures follow the surface temperature logic exactly, including the
                // zero handling and the threshold counts.
                for (int i = begin; i < end; i++)
                {

                    SeriesCollectionTelemetry1[0].Values.Add(mR_tempInnerRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tempInnerRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tempInnerFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tempInnerFR[i]);



                    max = Math.Max(max, mR_tempInnerRL[i]);
                    max = Math.Max(max, mR_tempInnerRR[i]);
                    max = Math.Max(max, mR_tempInnerFL[i]);
                    max = Math.Max(max, mR_tempInnerFR[i]);
                    if (mR_tempInnerRL[i] > 0)
                    {
                        sum = sum + mR_tempInnerRL[i]; //average
                        min = Math.Min(min, mR_tempInnerRL[i]);
                        if (mR_tempInnerRL[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tempInnerRR[i] > 0)
                    {
                        sum = sum + mR_tempInnerRR[i]; //average
                        min = Math.Min(min, mR_tempInnerRR[i]);
                        if (mR_tempInnerRR[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tempInnerFL[i] > 0)
                    {
                        sum = sum + mR_tempInnerFL[i]; //average
                        min = Math.Min(min, mR_tempInnerFL[i]);
                        if (mR_tempInnerFL[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tempInnerFR[i] > 0)
                    {
                        sum = sum + mR_tempInnerFR[i]; //average
                        min = Math.Min(min, mR_tempInnerFR[i]);
                        if (mR_tempInnerFR[i] < optTyreTempAreaMin)
                            countChanged = countChanged + 1;
                    }


                    if (mR_tempInnerRL[i] > optTyreTempAreaMax) count = count + 1;
                    if (mR_tempInnerRR[i] > optTyreTempAreaMax) count = count + 1;
                    if (mR_tempInnerFL[i] > optTyreTempAreaMax) count = count + 1;
                    if (mR_tempInnerFR[i] > optTyreTempAreaMax) count = count + 1;
                }

                avg = sum / (end - begin) / 4;
                count = count / (end - begin) / 4 * 100;
                countChanged = countChanged / (end - begin) / 4 * 100;
                lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                // This is the one scenario that shades a band on the Y axis, from
                // optTyreTempAreaMin up to optTyreTempAreaMax. Example: with 90 and 110 the band
                // starts at 90 with a width of 20.
                myTelemetry1.AxisY[0].Sections[0].Value = optTyreTempAreaMin;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = optTyreTempAreaMax - optTyreTempAreaMin;


                // The padding is 15 °C here, so the shaded band is more likely to stay visible
                // next to the data.
                myTelemetry1.AxisY[0].MinValue = min - 15;
                myTelemetry1.AxisY[0].MaxValue = max + 15;
            }
            else if (telemetryScenariosSelection1 == 3)
            {
                // brake temp
                avg = 0;
                sum = 0;
                max = 0;
                // Brake temperatures can exceed 200, so the starting minimum is 2000. It still
                // only falls for positive readings below that value.
                min = 2000;
                count = 0; //%
                countChanged = 0; //%

                myTelemetry1.AxisY[0].Title = "Brake Temp in °C";



                for (int i = begin; i < end; i++)
                {

                    SeriesCollectionTelemetry1[0].Values.Add(mR_brakeRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_brakeRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_brakeFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_brakeFR[i]);

                    // As with suspension, all four readings go into the sum, zeros included.
                    sum = sum + mR_brakeRL[i] + mR_brakeRR[i] + mR_brakeFL[i] + mR_brakeFR[i]; //average
                    max = Math.Max(max, mR_brakeRL[i]);
                    max = Math.Max(max, mR_brakeRR[i]);
                    max = Math.Max(max, mR_brakeFL[i]);
                    max = Math.Max(max, mR_brakeFR[i]);
                    if (mR_brakeRL[i] > 0)
                        min = Math.Min(min, mR_brakeRL[i]);
                    if (mR_brakeRR[i] > 0)
                        min = Math.Min(min, mR_brakeRR[i]);
                    if (mR_brakeFL[i] > 0)
                        min = Math.Min(min, mR_brakeFL[i]);
                    if (mR_brakeFR[i] > 0)
                        min = Math.Min(min, mR_brakeFR[i]);
                }

                avg = sum / (end - begin) / 4;
                lbDiagr1_Avg.Content = "Temp Avg: " + avg.ToString("0.0") + " °C";
                lbDiagr1_Min.Content = "Temp Min: " + min.ToString("0.0") + " °C";
                lbDiagr1_Max.Content = "Temp Max: " + max.ToString("0.0") + " °C";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;



                // The axis is padded by 10 °C on each side.
                myTelemetry1.AxisY[0].MinValue = min - 10;
                myTelemetry1.AxisY[0].MaxValue = max + 10;
            }
            else if (telemetryScenariosSelection1 == 4)
            {
                // wheelslip
                double avgBackBrake = 0;
                double avgFrontBrake = 0;
                int countBack = 0;
                int countFront = 0;

                avg = 0;
                sum = 0;
                max = 0;
                min = 2000;
                count = 0; //%
                countChanged = 0; //%

                myTelemetry1.AxisY[0].Title = "Wheel Slip";



                // Besides filling the series, this loop counts braking samples with slip on the
                // rear axle and on the front axle.
                for (int i = begin; i < end; i++)
                {
                    // A sample counts only when mR_brk is above 90. One index adds at most 1 to
                    // countBack, even if both rear wheels are below -0.1.
                    if (mR_brk[i] > 90)
                    {
                        if (mR_wheelSlipRL[i] < -0.1 || mR_wheelSlipRR[i] < -0.1)
                            countBack++;
                    }
                    // The same braking condition is applied to the front axle, so one index can
                    // add to both counters.
                    if (mR_brk[i] > 90)
                    {
                        if (mR_wheelSlipFL[i] < -0.1 || mR_wheelSlipFR[i] < -0.1)
                            countFront++;
                    }

                    SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSlipRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSlipRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSlipFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSlipFR[i]);


                    // Negative and positive slip values are summed as they are, so they can cancel
                    // each other in the average.
                    sum = sum + mR_wheelSlipRL[i] + mR_wheelSlipRR[i] + mR_wheelSlipFL[i] + mR_wheelSlipFR[i]; //average

                    // The maximum starts at 0, so it is 0 or higher even when every slip value is
                    // negative.
                    max = Math.Max(max, mR_wheelSlipRL[i]);
                    max = Math.Max(max, mR_wheelSlipRR[i]);
                    max = Math.Max(max, mR_wheelSlipFL[i]);
                    max = Math.Max(max, mR_wheelSlipFR[i]);

                    // Unlike the other four-wheel branches, the minimum takes every reading, zeros
                    // and negatives included.
                    min = Math.Min(min, mR_wheelSlipRL[i]);
                    min = Math.Min(min, mR_wheelSlipRR[i]);
                    min = Math.Min(min, mR_wheelSlipFL[i]);
                    min = Math.Min(min, mR_wheelSlipFR[i]);


                }
                avg = sum / (end - begin) / 4;

                // Each axle's share of the combined count, so the two percentages add up to 100.
                // Example: countFront 30 and countBack 10 give 75 and 25. If both are 0, the
                // double division 0 / 0 yields NaN for both.
                avgFrontBrake = ((double)countFront / ((double)(countFront + countBack))) * 100;
                avgBackBrake = ((double)countBack / ((double)(countFront + countBack))) * 100;

                
                // These are the only wheel-slip results shown in the two extra labels cleared at
                // the top.
                lb_Telemetry1_label1.Content = "Wheel Slip Brake Front: " + avgFrontBrake.ToString("0.0") + " %";
                lb_Telemetry1_label2.Content = "Wheel Slip Brake Rear: " + avgBackBrake.ToString("0.0") + " %";

                lbDiagr1_Avg.Content = "Wheel Slip Avg: " + avg.ToString("0.0");
                lbDiagr1_Min.Content = "Wheel Slip Min: " + min.ToString("0.0");
                lbDiagr1_Max.Content = "Wheel Slip Max: " + max.ToString("0.0");
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;



                // Pads each end by half its own magnitude, using Abs so that negative limits move
                // outward. Example: min -0.4 becomes -0.6 and max 0.2 becomes 0.3. A limit of
                // exactly 0 gets no padding.
                myTelemetry1.AxisY[0].MinValue = min - (Math.Abs(min) * 0.5);
                myTelemetry1.AxisY[0].MaxValue = max + (Math.Abs(max) * 0.5);

            }
            else if (telemetryScenariosSelection1 == 5)
            {
                // wheelspeed 
                avg = 0;
                sum = 0;
                max = 0;
                min = 200;
                count = 0; //%
                countChanged = 0; //%

                myTelemetry1.AxisY[0].Title = "Wheel Speed";



                for (int i = begin; i < end; i++)
                {

                    SeriesCollectionTelemetry1[0].Values.Add(mR_wheelSpeedRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_wheelSpeedRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_wheelSpeedFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_wheelSpeedFR[i]);


                    // All four speeds are summed. Zeros are excluded from the minimum only.
                    sum = sum + mR_wheelSpeedRL[i] + mR_wheelSpeedRR[i] + mR_wheelSpeedFL[i] + mR_wheelSpeedFR[i]; //average
                    max = Math.Max(max, mR_wheelSpeedRL[i]);
                    max = Math.Max(max, mR_wheelSpeedRR[i]);
                    max = Math.Max(max, mR_wheelSpeedFL[i]);
                    max = Math.Max(max, mR_wheelSpeedFR[i]);
                    // A wheel speed of 200 or more never lowers the minimum, so with all positive
                    // readings at or above 200 the label and axis use 200.
                    if (mR_wheelSpeedRL[i] > 0)
                        min = Math.Min(min, mR_wheelSpeedRL[i]);
                    if (mR_wheelSpeedRR[i] > 0)
                        min = Math.Min(min, mR_wheelSpeedRR[i]);
                    if (mR_wheelSpeedFL[i] > 0)
                        min = Math.Min(min, mR_wheelSpeedFL[i]);
                    if (mR_wheelSpeedFR[i] > 0)
                        min = Math.Min(min, mR_wheelSpeedFR[i]);
                }

                avg = sum / (end - begin) / 4;
                lbDiagr1_Avg.Content = "Wheel Speed Avg: " + avg.ToString("0.0");
                lbDiagr1_Min.Content = "Wheel Speed Min: " + min.ToString("0.0");
                lbDiagr1_Max.Content = "Wheel Speed Max: " + max.ToString("0.0");
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;



                // Pads by 10 % of each limit. Example: min 50 and max 300 give an axis from 45 to
                // 330.
                myTelemetry1.AxisY[0].MinValue = min - (min * 0.1);
                myTelemetry1.AxisY[0].MaxValue = max + (max * 0.1);
            }
            else if (telemetryScenariosSelection1 == 6)
            {
                // laptime 
                avg = 0;
                sum = 0;
                max = 0;
                min = 200;

                // Only series 0 gets data here. The other three were emptied at the top and stay
                // empty.
                myTelemetry1.AxisY[0].Title = "Lap Time";



                for (int i = begin; i < end; i++)
                {

                    // Every lap time reading goes into the series and into the min and max, zeros
                    // included. The minimum starts at 200.
                    SeriesCollectionTelemetry1[0].Values.Add(mR_Lap_t[i]);


                    max = Math.Max(max, mR_Lap_t[i]);

                    min = Math.Min(min, mR_Lap_t[i]);
                }

                // The label shows the width of the index range. The int ToString with "0.0" prints
                // it with one decimal, for example 1500 as 1500.0.
                lb_Telemetry1_label1.Content = "Distance: " + (end - begin).ToString("0.0") + " m";

                // No average is computed for lap time, so the statistics labels are blanked rather
                // than left showing another scenario's figures.
                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;



                // Pads by 10 % of each limit without Abs, so a negative limit would be pulled
                // inward instead of moved outward.
                myTelemetry1.AxisY[0].MinValue = min - (min * 0.1);
                myTelemetry1.AxisY[0].MaxValue = max + (max * 0.1);
            }
            else if (telemetryScenariosSelection1 == 7)
            {
                // tyre pressures
                avg = 0;
                sum = 0;
                max = 0;
                min = 200;
                count = 0; //%
                countChanged = 0; //%
                myTelemetry1.AxisY[0].Title = "Tyre pressures in PSI";


                for (int i = begin; i < end; i++)
                {

                    SeriesCollectionTelemetry1[0].Values.Add(mR_tyrePressureRL[i]);
                    SeriesCollectionTelemetry1[1].Values.Add(mR_tyrePressureRR[i]);
                    SeriesCollectionTelemetry1[2].Values.Add(mR_tyrePressureFL[i]);
                    SeriesCollectionTelemetry1[3].Values.Add(mR_tyrePressureFR[i]);


                    max = Math.Max(max, mR_tyrePressureRL[i]);
                    max = Math.Max(max, mR_tyrePressureRR[i]);
                    max = Math.Max(max, mR_tyrePressureFL[i]);
                    max = Math.Max(max, mR_tyrePressureFR[i]);
                    // Pressure uses the same zero-skipping rules as the tyre temperature branches,
                    // but with fixed limits of 80 and 100 instead of the opt fields.
                    if (mR_tyrePressureRL[i] > 0)
                    {
                        sum = sum + mR_tyrePressureRL[i]; //average
                        min = Math.Min(min, mR_tyrePressureRL[i]);
                        // Positive pressures below 80 are counted in countChanged. Pressures above
                        // 100 are counted in count further down.
                        if (mR_tyrePressureRL[i] < 80)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tyrePressureRR[i] > 0)
                    {
                        sum = sum + mR_tyrePressureRR[i]; //average
                        min = Math.Min(min, mR_tyrePressureRR[i]);
                        if (mR_tyrePressureRR[i] < 80)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tyrePressureFL[i] > 0)
                    {
                        sum = sum + mR_tyrePressureFL[i]; //average
                        min = Math.Min(min, mR_tyrePressureFL[i]);
                        if (mR_tyrePressureFL[i] < 80)
                            countChanged = countChanged + 1;
                    }
                    if (mR_tyrePressureFR[i] > 0)
                    {
                        sum = sum + mR_tyrePressureFR[i]; //average
                        min = Math.Min(min, mR_tyrePressureFR[i]);
                        if (mR_tyrePressureFR[i] < 80)
                            countChanged = countChanged + 1;
                    }

                    if (mR_tyrePressureRL[i] > 100) count = count + 1;
                    if (mR_tyrePressureRR[i] > 100) count = count + 1;
                    if (mR_tyrePressureFL[i] > 100) count = count + 1;
                    if (mR_tyrePressureFR[i] > 100) count = count + 1;
                }

                // As in the temperature branches, zero readings are left out of the sum but still
                // counted in the divisor of four per index.
                avg = sum / (end - begin) / 4;
                count = count / (end - begin) / 4 * 100;
                countChanged = countChanged / (end - begin) / 4 * 100;
                lbDiagr1_Avg.Content = "Pressure Avg: " + avg.ToString("0.0") + " PSI";
                lbDiagr1_Min.Content = "Pressure Min: " + min.ToString("0.0") + " PSI";
                lbDiagr1_Max.Content = "Pressure Max: " + max.ToString("0.0") + " PSI";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;


                // Pads by a fixed 0.3 PSI on each side.
                myTelemetry1.AxisY[0].MinValue = min - 0.3;
                myTelemetry1.AxisY[0].MaxValue = max + 0.3;
            }
            else if (telemetryScenariosSelection1 == 8)
            {
                // pitch angle
                myTelemetry1.AxisY[0].Title = "Pitch Angle in °";
                avg = 0;
                sum = 0;
                max = 0;
                min = 200;
                for (int i = begin; i < end; i++)
                {
                    SeriesCollectionTelemetry1[0].Values.Add(mR_rakeAngle[i]);

                    max = Math.Max(max, mR_rakeAngle[i]);

                    // Every value is taken, including negatives, and the minimum starts at 200.
                    min = Math.Min(min, mR_rakeAngle[i]);
                }

                lbDiagr1_Avg.Content = "";
                lbDiagr1_Min.Content = "";
                lbDiagr1_Max.Content = "";
                lbDiagr1_100.Content = "";
                lbDiagr1_80.Content = "";

                myTelemetry1.AxisY[0].Sections[0].Value = 0;
                myTelemetry1.AxisY[0].Sections[0].SectionWidth = 0;

                // Uses Abs so that negative angles are padded outward. Example: min -2 and max 1
                // give an axis from -2.2 to 1.1.
                myTelemetry1.AxisY[0].MinValue = min - (Math.Abs(min) * 0.1);
                myTelemetry1.AxisY[0].MaxValue = max + (Math.Abs(max) * 0.1);
            }


            // Runs once after whichever branch ran, so the chart is updated only after its series
            // and axis settings are complete.
            myTelemetry1.Update(false, false);


        }
    }
}
