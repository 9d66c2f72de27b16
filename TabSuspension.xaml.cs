/*
 * Builds suspension-velocity histograms for the four wheels from recorded suspension positions.
 * For each wheel in turn, updateDiagram turns consecutive position samples into velocities and
 * writes them into the matching mR_susVel array. It then counts them into ten bins of width 25 and
 * publishes one column series plus two percentage labels. The four passes share one set of local
 * counters, which are reset between passes, and all of them read the same sample count
 * laengeMessung1.
 */
using MathNet.Numerics.Statistics;
using LiveCharts;
using LiveCharts.Wpf;
using LiveCharts.Helpers;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow
    {
        /// <summary>
        /// Recomputes all four histograms from scratch. Each mR_sus position array must hold at
        /// least laengeMessung1 + 1 samples, because every step reads index + 1. Each mR_susVel
        /// array must hold at least laengeMessung1 entries. Otherwise an IndexOutOfRangeException
        /// is thrown partway through, after earlier wheels may already have been updated.
        /// </summary>
        public void updateDiagram()
        {
            // Each chart control's existing series are emptied before anything is computed; the
            // Count checks only skip the Clear call when a chart already has none.
            if (myHistogrammFL.Series.Count > 0)
            {
                myHistogrammFL.Series.Clear();
            }
            if (myHistogrammFR.Series.Count > 0)
            {
                myHistogrammFR.Series.Clear();
            }
            if (myHistogrammRL.Series.Count > 0)
            {
                myHistogrammRL.Series.Clear();
            }
            if (myHistogrammRR.Series.Count > 0)
            {
                myHistogrammRR.Series.Clear();
            }

            // Ten bin counters shared by all four wheel passes. The names ending in 1 count
            // negative velocities, from bw1 (below -100) inward to bs1 (-25 up to 0). The names
            // ending in 2 count non-negative ones, from bs2 (0 up to 25) outward to bw2 (100 and
            // above).
            int bw1 = 0;
            int bw2 = 0;
            int bv1 = 0;
            int bv2 = 0;
            int bu1 = 0;
            int bu2 = 0;
            int bt1 = 0;
            int bt2 = 0;
            int bs1 = 0;
            int bs2 = 0;
            // Share of samples in the two innermost bins, as a percentage of laengeMessung1.
            double prozentRebound = 0;
            double prozentBump = 0;

            // This loop is bounded by laengeMessung1, like the other three wheels.
            for (int indexFL = 0; indexFL < laengeMessung1; indexFL++)
            {
                // Reading indexFL + 1 is why the position array needs one sample more than the
                // loop count.
                var nextPositionFL = mR_susFL[indexFL + 1];
                var positionFL = mR_susFL[indexFL];
                var nextStepFL = indexFL + 1;
                var stepFL = indexFL + 0;
                var velocityFL = 0.0;

                // nextStepFL - stepFL is always 1 here, so the velocity is the change between
                // neighbouring samples multiplied by 100. Example: positions 0.50 then 0.75 give
                // 0.25 * 100 = 25.
                if (nextStepFL > stepFL)
                {
                    velocityFL = (nextPositionFL - positionFL) / (nextStepFL - stepFL) * 100;
                }
                else
                {
                    velocityFL = 0.0;
                }

                // The velocity is stored in the shared mR_susVelFL array, not just counted, so it
                // outlives this call.
                mR_susVelFL[indexFL] = velocityFL;

                // The ladder checks upper bounds in rising order and continue skips the rest, so
                // each velocity lands in exactly one bin with an inclusive lower bound. Continuing
                // the example, 25 is not below 25, so it counts in bt2 (25 up to 50). A velocity
                // of -30 fails the -50 test but passes -25, landing in bt1.
                if (mR_susVelFL[indexFL] < -100)
                {
                    bw1 = bw1 + 1;
                    continue;
                }

                if (mR_susVelFL[indexFL] < -75)
                {
                    bv1 = bv1 + 1;
                    continue;
                }

                if (mR_susVelFL[indexFL] < -50)
                {
                    bu1 = bu1 + 1;
                    continue;
                }

                if (mR_susVelFL[indexFL] < -25)
                {
                    bt1 = bt1 + 1;
                    continue;
                }

                // Zero is not below 0, so a sample with no movement counts in bs2, the bump side,
                // not in bs1.
                if (mR_susVelFL[indexFL] < 0)
                {
                    bs1 = bs1 + 1;
                    continue;
                }

                if (mR_susVelFL[indexFL] < 25)
                {
                    bs2 = bs2 + 1;
                    continue;
                }

                if (mR_susVelFL[indexFL] < 50)
                {
                    bt2 = bt2 + 1;
                    continue;
                }

                if (mR_susVelFL[indexFL] < 75)
                {
                    bu2 = bu2 + 1;
                    continue;
                }

                if (mR_susVelFL[indexFL] < 100)
                {
                    bv2 = bv2 + 1;
                    continue;
                }
                // Anything that passes every test, 100 or more, lands in the top bin; a NaN
                // velocity would also end up here, since every comparison with NaN is false.
                bw2 = bw2 + 1;
            }

            // Percentages divide by the loop count, not by the total of all bins, and only the two
            // innermost bins are used. Example: 50 of 300 samples in bs1 gives 16.67, shown as
            // 17%. If laengeMessung1 is 0 the loop never runs and 0 / 0 yields NaN, shown as NaN%.
            prozentRebound = ((double)bs1 / laengeMessung1) * 100;
            prozentBump = ((double)bs2 / laengeMessung1) * 100;

            // The "0" format rounds to a whole number with no decimals before the percent sign is
            // appended.
            lb_hist_lo_Rebound_FL.Content = prozentRebound.ToString("0") + "%";
            lb_hist_lo_Bump_FL.Content = prozentBump.ToString("0") + "%";

            var seriesFL = SeriesCollectionHistogramFL;
            // The leading 0 adds an extra first column, so the chart shows 11 columns, with the
            // ten bins following it from most negative to most positive velocity.
            var columnFL = new ColumnSeries
            {
                Title = "Suspension Velocity FL",
                Fill = Brushes.CornflowerBlue,
                Values = new ChartValues<double> { 0, bw1, bv1, bu1, bt1, bs1, bs2, bt2, bu2, bv2, bw2 }
            };
            seriesFL.Add(columnFL);

            // Counters must be reset before the next wheel; without this, the FR histogram would
            // include the FL counts.
            bw1 = 0;
            bw2 = 0;
            bv1 = 0;
            bv2 = 0;
            bu1 = 0;
            bu2 = 0;
            bt1 = 0;
            bt2 = 0;
            bs1 = 0;
            bs2 = 0;
            prozentRebound = 0;
            prozentBump = 0;

            // Front-right pass, identical to the front-left pass apart from its arrays, labels,
            // series collection and colour.
            for (int indexFR = 0; indexFR < laengeMessung1; indexFR++)
            {
                var nextPositionFR = mR_susFR[indexFR + 1];
                var positionFR = mR_susFR[indexFR];
                var nextStepFR = indexFR + 1;
                var stepFR = indexFR + 0;
                var velocityFR = 0.0;

                if (nextStepFR > stepFR)
                {
                    velocityFR = (nextPositionFR - positionFR) / (nextStepFR - stepFR) * 100;
                }
                else
                {
                    velocityFR = 0.0;
                }

                mR_susVelFR[indexFR] = velocityFR;

                if (mR_susVelFR[indexFR] < -100)
                {
                    bw1 = bw1 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < -75)
                {
                    bv1 = bv1 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < -50)
                {
                    bu1 = bu1 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < -25)
                {
                    bt1 = bt1 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < 0)
                {
                    bs1 = bs1 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < 25)
                {
                    bs2 = bs2 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < 50)
                {
                    bt2 = bt2 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < 75)
                {
                    bu2 = bu2 + 1;
                    continue;
                }

                if (mR_susVelFR[indexFR] < 100)
                {
                    bv2 = bv2 + 1;
                    continue;
                }
                bw2 = bw2 + 1;
            }

            // As for FL, both percentages are relative to laengeMessung1, so they are comparable
            // across wheels only because all four loops use the same count.
            prozentRebound = ((double)bs1 / laengeMessung1) * 100;
            prozentBump = ((double)bs2 / laengeMessung1) * 100;

            lb_hist_lo_Rebound_FR.Content = prozentRebound.ToString("0") + "%";
            lb_hist_lo_Bump_FR.Content = prozentBump.ToString("0") + "%";

            var seriesFR = SeriesCollectionHistogramFR;
            var columnFR = new ColumnSeries
            {
                Title = "Suspension Velocity FR",
                Fill = Brushes.LightBlue,
                Values = new ChartValues<double> { 0, bw1, bv1, bu1, bt1, bs1, bs2, bt2, bu2, bv2, bw2 }
            };
            seriesFR.Add(columnFR);

            // Reset again so the rear-left pass starts from zero.
            bw1 = 0;
            bw2 = 0;
            bv1 = 0;
            bv2 = 0;
            bu1 = 0;
            bu2 = 0;
            bt1 = 0;
            bt2 = 0;
            bs1 = 0;
            bs2 = 0;
            prozentRebound = 0;
            prozentBump = 0;

            // Rear-left pass, the same steps once more, reading mR_susRL and writing mR_susVelRL.
            for (int indexRL = 0; indexRL < laengeMessung1; indexRL++)
            {
                var nextPositionRL = mR_susRL[indexRL + 1];
                var positionRL = mR_susRL[indexRL];
                var nextStepRL = indexRL + 1;
                var stepRL = indexRL + 0;
                var velocityRL = 0.0;

                if (nextStepRL > stepRL)
                {
                    velocityRL = (nextPositionRL - positionRL) / (nextStepRL - stepRL) * 100;
                }
                else
                {
                    velocityRL = 0.0;
                }

                mR_susVelRL[indexRL] = velocityRL;

                if (mR_susVelRL[indexRL] < -100)
                {
                    bw1 = bw1 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < -75)
                {
                    bv1 = bv1 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < -50)
                {
                    bu1 = bu1 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < -25)
                {
                    bt1 = bt1 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < 0)
                {
                    bs1 = bs1 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < 25)
                {
                    bs2 = bs2 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < 50)
                {
                    bt2 = bt2 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < 75)
                {
                    bu2 = bu2 + 1;
                    continue;
                }

                if (mR_susVelRL[indexRL] < 100)
                {
                    bv2 = bv2 + 1;
                    continue;
                }
                bw2 = bw2 + 1;
            }

            prozentRebound = ((double)bs1 / laengeMessung1) * 100;
            prozentBump = ((double)bs2 / laengeMessung1) * 100;

            lb_hist_lo_Rebound_RL.Content = prozentRebound.ToString("0") + "%";
            lb_hist_lo_Bump_RL.Content = prozentBump.ToString("0") + "%";

            var seriesRL = SeriesCollectionHistogramRL;
            var columnRL = new ColumnSeries
            {
                Title = "Suspension Velocity RL",
                Fill = Brushes.Green,
                Values = new ChartValues<double> { 0, bw1, bv1, bu1, bt1, bs1, bs2, bt2, bu2, bv2, bw2 }
            };
            seriesRL.Add(columnRL);

            // Reset before the last pass.
            bw1 = 0;
            bw2 = 0;
            bv1 = 0;
            bv2 = 0;
            bu1 = 0;
            bu2 = 0;
            bt1 = 0;
            bt2 = 0;
            bs1 = 0;
            bs2 = 0;
            prozentRebound = 0;
            prozentBump = 0;

            // Last pass, for the rear right; no reset follows, since the counters go out of scope
            // when the method returns.
            for (int indexRR = 0; indexRR < laengeMessung1; indexRR++)
            {
                var nextPositionRR = mR_susRR[indexRR + 1];
                var positionRR = mR_susRR[indexRR];
                var nextStepRR = indexRR + 1;
                var stepRR = indexRR + 0;
                var velocityRR = 0.0;

                if (nextStepRR > stepRR)
                {
                    velocityRR = (nextPositionRR - positionRR) / (nextStepRR - stepRR) * 100;
                }
                else
                {
                    velocityRR = 0.0;
                }

                mR_susVelRR[indexRR] = velocityRR;

                if (mR_susVelRR[indexRR] < -100)
                {
                    bw1 = bw1 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < -75)
                {
                    bv1 = bv1 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < -50)
                {
                    bu1 = bu1 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < -25)
                {
                    bt1 = bt1 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < 0)
                {
                    bs1 = bs1 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < 25)
                {
                    bs2 = bs2 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < 50)
                {
                    bt2 = bt2 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < 75)
                {
                    bu2 = bu2 + 1;
                    continue;
                }

                if (mR_susVelRR[indexRR] < 100)
                {
                    bv2 = bv2 + 1;
                    continue;
                }
                bw2 = bw2 + 1;
            }

            prozentRebound = ((double)bs1 / laengeMessung1) * 100;
            prozentBump = ((double)bs2 / laengeMessung1) * 100;

            lb_hist_lo_Rebound_RR.Content = prozentRebound.ToString("0") + "%";
            lb_hist_lo_Bump_RR.Content = prozentBump.ToString("0") + "%";

            var seriesRR = SeriesCollectionHistogramRR;
            var columnRR = new ColumnSeries
            {
                Title = "Suspension Velocity RR",
                Fill = Brushes.LightGreen,
                Values = new ChartValues<double> { 0, bw1, bv1, bu1, bt1, bs1, bs2, bt2, bu2, bv2, bw2 }
            };
            // After this Add, each of the four series collections has received exactly one new
            // column series from this call.
            seriesRR.Add(columnRR);
        }
    }
}
