/*
 * Fills the shared setup-analysis scatter chart from per-sample telemetry arrays, choosing the
 * data by telemetryScenariosSelection2. updateDiagram2 empties all eight series and sets the axis
 * ranges and titles. It then either plots speed against RPM per gear itself, or passes a
 * temperature or pressure array together with mR_gGes to drawScatter or drawScatterP. drawScatter
 * also builds a per-degree maximum envelope, fits a fifth-degree polynomial to it and returns the
 * temperature at the fitted peak, which is written into lb_tyreTempBest. Every loop runs over the
 * first distance samples, so each array must hold at least that many entries.
 */
using System.Windows;
using System;
using System.Collections.Generic;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : System.Windows.Window
    {
        //start functions for Setup Analysis
        private int drawScatter(double[] xDataValues, double[] yDataValues, int tempStart, int tempRange, int posGraph)

        {
            // Buckets samples by whole degree from tempStart to tempStart+tempRange-1 and returns
            // the degree where a fifth-degree polynomial through the per-bucket maxima of
            // yDataValues peaks, or -1 when too few buckets have a positive maximum. Raw samples
            // go to series posGraph, the envelope to series 5 and the fitted curve to series 6, so
            // those series must be cleared beforehand, as updateDiagram2 does. yData is indexed by
            // absolute degree, which is why it is sized tempStart+tempRange.
            int x;
            double[] yData = new double[tempStart + tempRange];
            for (x = 0; x < tempRange; x++)
            { yData[x] = 0; }


            // Only samples whose x value equals a whole number in range match: with tempStart 70
            // and tempRange 60, a reading of 85.0 lands in bucket 85, while 85.4 or 130.0 is
            // neither bucketed nor plotted.
            for (x = 0; x < distance; x++)

            {
                for (int y = tempStart; y < tempStart + tempRange; y++)
                {
                    if (xDataValues[x] == y)
                    {
                        // Keeps the largest y per degree; since buckets start at zero, a degree
                        // whose samples are all zero or negative stays at zero and is left out of
                        // the fit below.
                        if (yDataValues[x] > yData[y])
                        {
                            yData[y] = yDataValues[x];
                        }

                        SeriesCollectionTelemetryEPMGear[posGraph].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(xDataValues[x]), Convert.ToDouble(yDataValues[x])));
                    }
                }

            }

            List<double> xDataValuesCure = new();
            List<double> yDataValuesCure = new();
            int maxX = 0;
            int minX = 0;
            int posTemp = 0;
            int TempSW = 0;
            bool startCureFitting = false;

            // Here x is the offset from tempStart, not the absolute degree; minX and maxX become
            // the first and last offsets with a positive maximum, and the fit runs on these
            // offsets rather than on absolute temperatures.
            for (x = 0; x < tempRange; x++)
            {
                if (yData[tempStart + x] > 0)
                {
                    if (startCureFitting == false)
                    {
                        minX = x;
                        startCureFitting = true;
                    }

                    maxX = x;
                    SeriesCollectionTelemetryEPMGear[5].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(tempStart + x), Convert.ToDouble(yData[tempStart + x])));

                    xDataValuesCure.Add(Convert.ToDouble(x));
                    yDataValuesCure.Add(yData[tempStart + x]);
                }

            }

            double[] xArray = xDataValuesCure.ToArray();
            double[] yArray = yDataValuesCure.ToArray();

            // A fifth-order fit yields six coefficients, and the code requires more than five
            // envelope points before fitting; with fewer the method returns -1, which the caller
            // prints into the label unchanged.
            if (xArray.Length > 5)
            {
                double[] p = MathNet.Numerics.Fit.Polynomial(xArray, yArray, 5, method: MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);
                double temp = 0;
                double tempMax = 0;

                // Samples the polynomial every 0.2 degrees from the first used offset up to just
                // below the last; with minX 10 and maxX 40 the curve runs from 10.0 towards 40,
                // each point drawn at tempStart+i.
                for (double i = minX; i < maxX; i += 0.2)
                {
                    // Evaluates p[0] + p[1]·i + … + p[5]·i^5, with the coefficients in ascending
                    // order of power as returned by the fit.
                    temp = p[0] + p[1] * i + p[2] * i * i + p[3] * i * i * i + p[4] * i * i * i * i + p[5] * i * i * i * i * i;
                    // tempMax starts at zero, so only positive fitted values can become the peak;
                    // if the curve never rises above zero, TempSW stays 0 and the result is
                    // tempStart.
                    if (temp > tempMax)
                    {
                        // Convert.ToInt32 rounds to the nearest integer (ties to even), so a peak
                        // at offset 14.6 becomes 15, and with tempStart 70 the method returns 85.
                        TempSW = Convert.ToInt32(i);
                        tempMax = temp;
                    }

                    SeriesCollectionTelemetryEPMGear[6].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(tempStart + i), Convert.ToDouble(temp)));
                }

                posTemp = tempStart + TempSW;

            }
            else posTemp = -1;


            // Pads the x axis by five degrees beyond the used buckets; with no positive bucket,
            // minX and maxX both stay 0, giving an axis from tempStart-5 to tempStart+5.
            myTelemetryEPMGear.AxisX[0].MinValue = tempStart + minX - 5;
            myTelemetryEPMGear.AxisX[0].MaxValue = tempStart + maxX + 5;

            return posTemp;
        }


        /// <summary>
        /// Plots into series posGraph the samples whose x value, rounded to two decimals, matches a
        /// 0.01 step from tempStart up to below tempStart+tempRange, and fits the x axis to them.
        /// It does no curve fitting: posTemp is never changed, so the method always returns
        /// tempStart.
        /// </summary>
        private int drawScatterP(double[] xDataValues, double[] yDataValues, int tempStart, int tempRange, int posGraph)

        {
            //define variables
            double[] yData = new double[tempStart + tempRange];
            int posTemp = 0;
            double xMin;
            double xMax;


            //value of Y-Data 0
            for (int x = 0; x < tempRange; x++)
            { yData[x] = 0; }

            //load datapoint into diagramm
            xMin = 99;
            // xMin starts at 99 and xMax at 0 so the first match sets both; if no sample matches,
            // the axis below runs from 98.8 to 0.2.
            xMax = 0;
            for (int x = 0; x < distance; x++)

            {
                // Rounding both sides to two decimals absorbs the drift from adding 0.01
                // repeatedly; with tempStart 19 and tempRange 10, a pressure of 23.456 matches the
                // step 23.46, while 29.3 matches none and is skipped. This inner loop runs about a
                // thousand times per sample.
                for (double y = tempStart; y < tempStart + tempRange; y += 0.01)
                {
                    if (Math.Round(xDataValues[x], 2) == Math.Round(y, 2))
                    {
                        if (xDataValues[x] > xMax) { xMax = xDataValues[x]; }
                        if (xDataValues[x] < xMin) { xMin = xDataValues[x]; }

                        SeriesCollectionTelemetryEPMGear[posGraph].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(xDataValues[x]), Convert.ToDouble(yDataValues[x])));
                    }
                }

            }


            // Leaves 0.2 of margin on each side of the plotted values, so pressures from 21.34 to
            // 24.10 give an axis from 21.14 to 24.30.
            myTelemetryEPMGear.AxisX[0].MinValue = xMin - 0.2;
            myTelemetryEPMGear.AxisX[0].MaxValue = xMax + 0.2;

            return tempStart + posTemp;
        }

        /// <summary>
        /// Redraws the setup chart for the current telemetryScenariosSelection2: 13 plots speed
        /// against RPM by gear, 1 to 4 surface and 5 to 8 inner tyre temperatures (FL, FR, RL, RR)
        /// against mR_gGes, 9 to 12 tyre pressures, and 0 shows the race track instead. Any other
        /// value only clears the series and shows the empty chart.
        /// </summary>
        public void updateDiagram2()

        {


            // definition of range of Graph Temperature (default car tyres)
            int tempStart = 70;
            // With these values, temperatures from 70 up to 129 degrees are bucketed.
            int tempRange = 60;

            //start of diagram points cleaning
            if (SeriesCollectionTelemetryEPMGear[0].Values.Count > 0)
            {
                // All eight series are emptied before every redraw because the drawing methods
                // only append. Scenario 13 uses series 5 and 6 for gears 6 and 7, while the
                // temperature scenarios use them for the envelope and the fitted curve.
                SeriesCollectionTelemetryEPMGear[0].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[1].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[1].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[2].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[2].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[3].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[3].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[4].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[4].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[5].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[5].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[6].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[6].Values.Clear();
            }
            if (SeriesCollectionTelemetryEPMGear[7].Values.Count > 0)
            {
                SeriesCollectionTelemetryEPMGear[7].Values.Clear();
            }

            //end of diagram points cleaning

            //check scenario

            if (telemetryScenariosSelection2 == 13)
            {
                // The gear scenario shows no best temperature, so the label is cleared and fixed
                // axis ranges are used.
                lb_tyreTempBest.Content = "";
                myTelemetryEPMGear.AxisY[0].MinValue = 450;
                myTelemetryEPMGear.AxisY[0].MaxValue = 13500;
                myTelemetryEPMGear.AxisX[0].MinValue = 0;
                myTelemetryEPMGear.AxisX[0].MaxValue = 350;

                myTelemetryEPMGear.AxisY[0].Title = "RPM";
                myTelemetryEPMGear.AxisX[0].Title = "Vehicle Speed";

                for (int x = 0; x < distance; x++)
                {
                    // Gears 1 to 8 map to series 0 to 7; samples with any other gear value, such
                    // as 0 or -1, are not plotted.
                    if (mR_gear[x] == 1)
                    {
                        SeriesCollectionTelemetryEPMGear[0].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }
                    if (mR_gear[x] == 2)
                    {
                        SeriesCollectionTelemetryEPMGear[1].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }
                    if (mR_gear[x] == 3)
                    {
                        SeriesCollectionTelemetryEPMGear[2].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }
                    if (mR_gear[x] == 4)
                    {
                        SeriesCollectionTelemetryEPMGear[3].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }
                    if (mR_gear[x] == 5)
                    {
                        SeriesCollectionTelemetryEPMGear[4].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }
                    if (mR_gear[x] == 6)
                    {
                        SeriesCollectionTelemetryEPMGear[5].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }
                    if (mR_gear[x] == 7)
                    {
                        SeriesCollectionTelemetryEPMGear[6].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }
                    if (mR_gear[x] == 8)
                    {
                        SeriesCollectionTelemetryEPMGear[7].Values.Add(new LiveCharts.Defaults.ScatterPoint(Convert.ToDouble(mR_veh[x]), Convert.ToDouble(mR_engine[x])));
                    }


                }


            }

            //start if condition tyre temperature front left
            else if (telemetryScenariosSelection2 == 1)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FL";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempSurfaceFL, mR_gGes, tempStart, tempRange, 0)).ToString() + " °C";

            }
            //end if condition tyre temperature front left

            //start if condition tyre temperature front right
            else if (telemetryScenariosSelection2 == 2)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature FR";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempSurfaceFR, mR_gGes, tempStart, tempRange, 1)).ToString() + " °C";



            }
            //end if condition tyre temperature front right

            //start if condition tyre temperature rear left
            else if (telemetryScenariosSelection2 == 3)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RL";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempSurfaceRL, mR_gGes, tempStart, tempRange, 2)).ToString() + " °C";

            }
            //end if condition tyre temperature rear left

            //start if condition tyre temperature rear right
            else if (telemetryScenariosSelection2 == 4)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Surface Temperature RR";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempSurfaceRR, mR_gGes, tempStart, tempRange, 3)).ToString() + " °C";
            }

            else if (telemetryScenariosSelection2 == 5)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FL";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempInnerFL, mR_gGes, tempStart, tempRange, 0)).ToString() + " °C";

            }

            else if (telemetryScenariosSelection2 == 6)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature FR";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempInnerFR, mR_gGes, tempStart, tempRange, 1)).ToString() + " °C";


            }

            else if (telemetryScenariosSelection2 == 7)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RL";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempInnerRL, mR_gGes, tempStart, tempRange, 2)).ToString() + " °C";

            }

            else if (telemetryScenariosSelection2 == 8)
            {
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Inner Temperature RR";

                //drawScatter and calculation of best temp
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatter(mR_tempInnerRR, mR_gGes, tempStart, tempRange, 3)).ToString() + " °C";
            }
            else if (telemetryScenariosSelection2 == 9)
            {
                //define range
                tempStart = 19;
                // Pressure scenarios match values from 19 up to below 29 in 0.01 steps, and all
                // four wheels are drawn into series 3.
                tempRange = 10;
                //drawScatterP
                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure FL";

                // The call is made for its plotting; the label text built from its result is
                // replaced by an empty string on the next line, since drawScatterP only returns
                // tempStart.
                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatterP(mR_tyrePressureFL, mR_gGes, tempStart, tempRange, 3)).ToString() + " °C";
                lb_tyreTempBest.Content = "";
            }
            else if (telemetryScenariosSelection2 == 10)
            {
                //define range
                tempStart = 19;
                tempRange = 10;
                //drawScatterP

                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure FR";

                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatterP(mR_tyrePressureFR, mR_gGes, tempStart, tempRange, 3)).ToString() + " °C";

                lb_tyreTempBest.Content = "";
            }
            else if (telemetryScenariosSelection2 == 11)
            {
                //define range
                tempStart = 19;
                tempRange = 10;
                //drawScatterP

                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure RL";

                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatterP(mR_tyrePressureRL, mR_gGes, tempStart, tempRange, 3)).ToString() + " °C";

                lb_tyreTempBest.Content = "";
            }
            else if (telemetryScenariosSelection2 == 12)
            {
                //define range
                tempStart = 19;
                tempRange = 10;
                //drawScatterP

                myTelemetryEPMGear.AxisY[0].MinValue = -3;
                myTelemetryEPMGear.AxisY[0].MaxValue = 8;
                myTelemetryEPMGear.AxisY[0].Title = "g";
                myTelemetryEPMGear.AxisX[0].Title = "Tyre Pressure RR";

                lb_tyreTempBest.Content = "Best Tyre Temperature at: " + (drawScatterP(mR_tyrePressureRR, mR_gGes, tempStart, tempRange, 3)).ToString() + " °C";

                lb_tyreTempBest.Content = "";
            }
            else if (telemetryScenariosSelection2 == 0)
            {
                // Scenario 0 hides the chart and draws the track for MainWindow.setupTrackId on
                // the setup canvases.
                myTelemetryEPMGear.Visibility = Visibility.Hidden;
                my2CanvasRaceTrackSetup.Visibility = Visibility.Visible;
                my2CanvasRaceTrackPosition.Visibility = Visibility.Visible;
                lb_tyreTempBest.Content = "";

                DrawRaceTrackWindowSetup(MainWindow.setupTrackId);

            }

            // Every nonzero selection, including values without a branch, hides the track canvases
            // and shows the chart again, undoing what scenario 0 set.
            if (telemetryScenariosSelection2 != 0)
            {
                my2CanvasRaceTrackSetup.Visibility = Visibility.Hidden;
                my2CanvasRaceTrackPosition.Visibility = Visibility.Hidden;
                myTelemetryEPMGear.Visibility = Visibility.Visible;
            }


        }
        //end functions Setu analysis
    }
}
