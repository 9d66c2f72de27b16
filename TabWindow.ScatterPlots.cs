using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using LiveCharts;
using LiveCharts.Defaults;
using MathNet.Numerics;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : System.Windows.Window
    {
        /// <summary>
        ///  Draws the gear/power scatter chart.
        ///  Returns the average gear-up change gear position.
        /// </summary>
        /// <param name="xDataValues">Brake or throttle</param>
        /// <param name="yDataValues">Gears</param>
        /// <param name="tempStart">Where the range starts from </param>
        /// <param name="tempRange">Range</param>
        /// <param name="posGraph">0 --> gear 1; 1 -> gear 2, etc.</param>
        private int drawScatter(double[] xDataValues, double[] yDataValues, int tempStart, int tempRange, int posGraph)
        {
            //We return -1 if there are too few points to fit a trend.
            int bestX = 0, end = 0, start=0, posMaxY=0;
            bool startFound = false;

            //an array that keeps track of the highest values of Y (gears) at every X position (brake pressure or throttle input).
            double[] maxYValues = new double[tempStart + tempRange];

            //A list of all x positions where gear changing was observed and the highest associated y value.
            List<double> trendX = new List<double>();
            List<double> trendY = new List<double>();

            //We reset the y values from 0 to the end of the range
            for (int i = 0; i < tempRange; i++)
            {
                maxYValues[i] = 0;
            }

            {
                //For everywhere on the track that contains data, for the range we are looking to see brake or braking data....
                for (int i = 0; i < distance; i++)
                {
                    //we find the position in the xvalues that corresponds to our current busy position (brake or throttle) 
                    for (int j = tempStart; j < tempStart + tempRange; j++)
                    {

                        //if the series value at this point is that xData (position in our search for braking), we continue
                        if (xDataValues[i] == j)
                        {
                            //if the gear or shift at this point in data is bigger than what we already had....
                            if (yDataValues[i] > maxYValues[j])
                                maxYValues[j] = yDataValues[i];

                            //add the point to the graph
                            SeriesCollectionTelemetryEPMGear[posGraph].Values.Add(new ScatterPoint(xDataValues[i], yDataValues[i]));
                        }
                    }


                }

                //end and start are ends and starts of our trendlines.
                for (int i = 0; i < tempRange; i++)
                {
                    // A gear of 0 means no data was recorded at this position, because every slot
                    // starts at 0.
                    if (maxYValues[tempStart + i] > 00)
                    {
                        if (!startFound)
                        {
                            // start and end are offsets from tempStart, with start the first
                            // populated offset and end the last one.
                            start = i;
                            startFound = true;
                        }

                        end = i;
                        SeriesCollectionTelemetryEPMGear[5].Values.Add(new ScatterPoint(tempStart + i, maxYValues[tempStart + i]));

                        //add this to the collections that represent the x values (brake),y values (current gear) of graphed points, used to make our trend function.
                        trendX.Add(i);
                        // The x values are offsets from tempStart, not absolute positions, so the
                        // curve is fitted and evaluated relative to tempStart.
                        trendY.Add(maxYValues[tempStart+i]);

                    }

                }

                //we only draw the trend if there are enough points to fit it.
                    double[] tempArrayTrendX = trendX.ToArray();
                    double[] tempArrayTrendY = trendY.ToArray();
                    // A fifth-order fit has six coefficients, so it needs at least six points.
                    if (tempArrayTrendX.Length > 5)
                    {
                        
                        // Fit.Polynomial returns the coefficients lowest order first, so
                        // coefficients[0] is the constant term and coefficients[5] multiplies x^5.
                        double[] coefficients = Fit.Polynomial(tempArrayTrendX, tempArrayTrendY, 5);
                        double tempVal = 00;
                        double maxVal = 0;
                        // Sampling every 0.2 stops before end, so the last data offset is never
                        // sampled.
                        for (double x = start; x < end; x += .2)
                        {
                            tempVal = coefficients[5] * Math.Pow(x, 5) + coefficients[4] * Math.Pow(x, 4) + coefficients[3] * Math.Pow(x, 3) + coefficients[2] * Math.Pow(x, 2) + coefficients[1] * Math.Pow(x, 1) + coefficients[0];


                        // maxVal starts at 0, so if the curve never goes above zero, posMaxY stays
                        // 0 and the result is tempStart itself.
                        if (tempVal > maxVal)
                        {
                            // The cast truncates, so a peak found at offset 12.8 is reported as
                            // 12.
                            posMaxY = (int)x;
                            maxVal = tempVal;
                        }

                        // tempStart is added back here so the trend lines up with the absolute x
                        // positions of the scatter points.
                        SeriesCollectionTelemetryEPMGear[6].Values.Add(new ScatterPoint(tempStart + x, tempVal));
                        }
                        // This is an absolute x position, e.g. tempStart 40 and posMaxY 12 give
                        // 52.
                        bestX = tempStart + posMaxY;

                    }
                    else
                    {
                        bestX = -1;
                    }
                
            }

            // The axis is padded by 5 on each side. With no data, start and end stay 0, so the
            // axis spans tempStart - 5 to tempStart + 5.
            myTelemetryEPMGear.AxisX[0].MinValue = (tempStart + start - 5);
            myTelemetryEPMGear.AxisX[0].MaxValue = (tempStart + end + 5);

            return bestX;
        }

        private int drawScatterP(double[] xDataValues, double[] yDataValues, int tempStart, int tempRange, int posGraph)
        {
            double[] maxYValues = new double[tempStart + tempRange];
            int average = 0;
            // minR starts at 99, so only x values below 99 can lower it.
            double minR = 99;
            double maxR = 0;


            //We reset the y values from 0 to the end of the range
            for (int i = 0; i < tempRange; i++)
            {
                maxYValues[i] = 0;
            }

            //For everywhere on the track that contains data, for the range we are looking to see brake or braking data....
            for (int i = 0; i < distance; i++)
            {
                //we find the position in the xvalues that corresponds to our current busy position (brake or throttle) 
                for (double j = tempStart; j < tempStart + tempRange; j += 0.01)
                {

                    //if the series value at this point is that xData (position in our search for braking), we continue
                    if (Math.Round(xDataValues[i], 2) == Math.Round(j, 2))
                    {
                        
                        if (xDataValues[i] > maxR)
                            maxR = xDataValues[i];
                        
                        if (xDataValues[i] < minR)
                            minR = xDataValues[i];
                        
                        //add the point to the graph
                        SeriesCollectionTelemetryEPMGear[posGraph].Values.Add(new ScatterPoint(Convert.ToDouble(xDataValues[i]), Convert.ToDouble(yDataValues[i])));
                    }
                }
            }

            // The axis is padded by 0.2 on each side of the observed x range.
            myTelemetryEPMGear.AxisX[0].MinValue = (minR - 0.2);
            myTelemetryEPMGear.AxisX[0].MaxValue = (maxR + 0.2);

            // average is never changed, so this always returns tempStart.
            return tempStart + average;
        }

    }
}
