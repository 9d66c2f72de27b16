/*
 * Draws the chart cursor overlay: a red vertical marker plus two translucent black boxes that show
 * channel values at the sample under the cursor. DrawCursor rebuilds the whole overlay on each
 * call. It clears myTDA, picks the upper box channel from telemetryScenariosSelection1 and the
 * lower box channel from telemetryScenariosSelection3, and reads the mR_ arrays, plus the matching
 * mC_ arrays when lapCompChecked is set. The sample index comes from the shared cursor1X point,
 * while the horizontal placement comes from the CursorPosX argument. After drawing, it calls
 * DrawRaceTrackWindowPositionSetup with setupTrackId.
 */
using MahApps.Metro.IconPacks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using static TeamTelemetry_F1_2023.MainWindow;
using System.Security.Cryptography;
using System.Data.SQLite;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {

        /// <summary>
        /// Rebuilds the overlay in myTDA for screen position CursorPosX. The text and boxes are
        /// placed from CursorPosX directly, but the red line also subtracts the chart's extra width
        /// and cursorX_offset. Every value is read at index (int)cursor1X.X, not from either
        /// argument. Calling it repeatedly is fine because each call starts by clearing the panel.
        /// </summary>
        private void DrawCursor(double CursorPosX, double XPointer)
        {
            // Drawing happens only when laengeMessung1 is positive and myTDAActive is set.
            // Otherwise the else branch empties the panel, so no cursor from an earlier call stays
            // on screen.
            if (laengeMessung1 > 0 && myTDAActive)
            {
                // Clearing first keeps exactly one overlay per call. Without it, each call would
                // stack another marker and another set of boxes on top of the old ones.
                myTDA.Children.Clear();
                // With hit testing off, the overlay and its children never become mouse targets,
                // so pointer input reaches the elements underneath even though the boxes sit right
                // at the pointer.
                myTDA.IsHitTestVisible = false;

                Line myMarker = new Line();
                myMarker.Stroke = System.Windows.Media.Brushes.Red;
                myMarker.StrokeThickness = 4;
                // The marker x is CursorPosX minus 30, minus the chart width beyond 964, minus
                // cursorX_offset. Example: CursorPosX 500, width 964 and offset 0 give 470; the
                // same cursor on a 1164-wide chart gives 270. X2 repeats the value so the line
                // stays vertical.
                myMarker.X1 = CursorPosX - 30 - (myTelemetry1.Width - 964 + cursorX_offset);
                myMarker.X2 = CursorPosX - 30 - (myTelemetry1.Width - 964 + cursorX_offset);
                // The line runs at a fixed height from y 15 to y 325, whatever size the selections
                // below give the boxes.
                myMarker.Y1 = 15;
                myMarker.Y2 = 325;

                // All lines start empty, and a TextBlock is still created for each one. An empty
                // string renders nothing, so a selection that fills fewer lines, or none, just
                // leaves those rows blank.
                string upperLine1 = "";
                string upperLine2 = "";
                string upperLine3 = "";
                string upperLine4 = "";
                string lowerLine3 = "";
                string lowerLine4 = "";
                string lowerLine1 = "";
                string lowerLine2 = "";
                string upperCompareLine = "";

                // Box sizes. Each selection below overrides them to fit its number of lines.
                double lowerBoxWidth = 60;
                // These defaults stay in effect when a selection value matches no branch. The
                // upper 70x65 size fits the four wheel rows, spaced 15 apart from y 30. The lower
                // default box is drawn even with no text in it.
                double lowerBoxHeight = 25;
                double upperBoxWidth = 70;
                double upperBoxHeight = 65;

                // Each branch is its own if rather than else-if, but they test distinct values, so
                // at most one runs. (int)cursor1X.X truncates toward zero, so 12.7 reads sample
                // 12. That index must be valid for every array read below, since nothing here
                // clamps it. Values 0 to 5 and 7 fill four rows in FL, FR, RL, RR order and keep
                // the 70x65 box.
                if (telemetryScenariosSelection1 == 0)   //suspension
                {
                    // Format "0.0" rounds to one decimal, so 12.345 shows as 12.3. Branches using
                    // "0" round to a whole number, so 87.6 shows as 88. Both use the current
                    // culture's decimal separator.
                    upperLine1 = "FL: " + mR_susFL[(int)cursor1X.X].ToString("0.0");
                    upperLine2 = "FR: " + mR_susFR[(int)cursor1X.X].ToString("0.0");
                    upperLine3 = "RL: " + mR_susRL[(int)cursor1X.X].ToString("0.0");
                    upperLine4 = "RR: " + mR_susRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection1 == 1)   //tempsurface
                {
                    upperLine1 = "FL: " + mR_tempSurfaceFL[(int)cursor1X.X].ToString("0.0");
                    upperLine2 = "FR: " + mR_tempSurfaceFR[(int)cursor1X.X].ToString("0.0");
                    upperLine3 = "RL: " + mR_tempSurfaceRL[(int)cursor1X.X].ToString("0.0");
                    upperLine4 = "RR: " + mR_tempSurfaceRR[(int)cursor1X.X].ToString("0.0");
                }
                // Inner temperature uses whole numbers, while surface temperature above uses one
                // decimal.
                if (telemetryScenariosSelection1 == 2)   //tempInner
                {
                    upperLine1 = "FL: " + mR_tempInnerFL[(int)cursor1X.X].ToString("0");
                    upperLine2 = "FR: " + mR_tempInnerFR[(int)cursor1X.X].ToString("0");
                    upperLine3 = "RL: " + mR_tempInnerRL[(int)cursor1X.X].ToString("0");
                    upperLine4 = "RR: " + mR_tempInnerRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 3)   //brake
                {
                    upperLine1 = "FL: " + mR_brakeFL[(int)cursor1X.X].ToString("0");
                    upperLine2 = "FR: " + mR_brakeFR[(int)cursor1X.X].ToString("0");
                    upperLine3 = "RL: " + mR_brakeRL[(int)cursor1X.X].ToString("0");
                    upperLine4 = "RR: " + mR_brakeRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 4)   //slip
                {
                    upperLine1 = "FL: " + mR_wheelSlipFL[(int)cursor1X.X].ToString("0");
                    upperLine2 = "FR: " + mR_wheelSlipFR[(int)cursor1X.X].ToString("0");
                    upperLine3 = "RL: " + mR_wheelSlipRL[(int)cursor1X.X].ToString("0");
                    upperLine4 = "RR: " + mR_wheelSlipRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 5)   //Wheelspeed
                {
                    upperLine1 = "FL: " + mR_wheelSpeedFL[(int)cursor1X.X].ToString("0");
                    upperLine2 = "FR: " + mR_wheelSpeedFR[(int)cursor1X.X].ToString("0");
                    upperLine3 = "RL: " + mR_wheelSpeedRL[(int)cursor1X.X].ToString("0");
                    upperLine4 = "RR: " + mR_wheelSpeedRR[(int)cursor1X.X].ToString("0");
                }
                // Value 7 is tested before 6. Because every branch tests a different value, the
                // order of these ifs has no effect.
                if (telemetryScenariosSelection1 == 7)   //tyre pressure
                {
                    upperLine1 = "FL: " + mR_tyrePressureFL[(int)cursor1X.X].ToString("0.0");
                    upperLine2 = "FR: " + mR_tyrePressureFR[(int)cursor1X.X].ToString("0.0");
                    upperLine3 = "RL: " + mR_tyrePressureRL[(int)cursor1X.X].ToString("0.0");
                    upperLine4 = "RR: " + mR_tyrePressureRR[(int)cursor1X.X].ToString("0.0");
                }
                // Overview shows one 105x20 line. With comparison on, it shows only the time
                // difference, not the two separate times.
                if (telemetryScenariosSelection1 == 6)   //Overview
                {
                    upperBoxWidth = 105;
                    upperBoxHeight = 20;
                    if (lapCompChecked)
                    {
                        // The difference is the mR_ time minus the mC_ time at the same sample. A
                        // positive result means the mR_ time is larger there.
                        // timeFormatDeltaComplex turns it into text.
                        upperLine1 = "Diff: " + timeFormatDeltaComplex(mR_Lap_t[(int)cursor1X.X] - mC_Lap_t[(int)cursor1X.X]);

                    }
                    else
                    {
                        // Without comparison, the line shows the mR_ lap time at this sample,
                        // formatted by timeFormat.
                        upperLine1 = "T: " + timeFormat(mR_Lap_t[(int)cursor1X.X]);
                    }

                }
                // Single-value channels put the current lap value in upperLine1 at y 30. The
                // comparison value goes in upperCompareLine, drawn dark gray at y 45, and the box
                // grows from 20 to 35 high to hold both lines. This does not clash with t2, also at
                // y 45, because only the four-wheel selections fill upperLine2 and they never fill
                // upperCompareLine.
                if (telemetryScenariosSelection1 == 8)   //rake  - AERO
                {
                    // A 105-wide box fits the label and value on one row. The 20 height is the
                    // one-row size.
                    upperBoxWidth = 105;
                    upperBoxHeight = 20;
                    if (lapCompChecked)
                    {
                        upperBoxHeight = 35;
                        upperLine1 = "rake: " + mR_rakeAngle[(int)cursor1X.X].ToString("0.0");
                        upperCompareLine = "rake: " + mC_rakeAngle[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        upperLine1 = "rake: " + mR_rakeAngle[(int)cursor1X.X].ToString("0.0");
                    }

                }
                // Same layout as rake, for the gLon arrays.
                if (telemetryScenariosSelection1 == 9)   //Long. Accel.
                {
                    upperBoxWidth = 105;
                    upperBoxHeight = 20;
                    if (lapCompChecked)
                    {
                        upperBoxHeight = 35;
                        upperLine1 = "gLon: " + mR_gLon[(int)cursor1X.X].ToString("0.0");
                        upperCompareLine = "gLon: " + mC_gLon[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        upperLine1 = "gLon: " + mR_gLon[(int)cursor1X.X].ToString("0.0");
                    }

                }
                // Same layout again, for the gLat arrays.
                if (telemetryScenariosSelection1 == 10)   //Lat. Accel.
                {
                    upperBoxWidth = 105;
                    upperBoxHeight = 20;
                    if (lapCompChecked)
                    {
                        upperBoxHeight = 35;
                        upperLine1 = "gLat: " + mR_gLat[(int)cursor1X.X].ToString("0.0");
                        upperCompareLine = "gLat: " + mC_gLat[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        upperLine1 = "gLat: " + mR_gLat[(int)cursor1X.X].ToString("0.0");
                    }

                }

                // Yaw, pitch and roll below follow the same pattern. Each sets 105x20, then raises
                // the height to 35 and fills upperCompareLine only when lapCompChecked is set.
                if (telemetryScenariosSelection1 == 11)   //yaw
                {
                    upperBoxWidth = 105;
                    upperBoxHeight = 20;
                    if (lapCompChecked)
                    {
                        upperBoxHeight = 35;
                        upperLine1 = "yaw: " + mR_yaw[(int)cursor1X.X].ToString("0.0");
                        upperCompareLine = "yaw: " + mC_yaw[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        upperLine1 = "yaw: " + mR_yaw[(int)cursor1X.X].ToString("0.0");
                    }

                }
                if (telemetryScenariosSelection1 == 12)   //pitch
                {
                    upperBoxWidth = 105;
                    upperBoxHeight = 20;
                    if (lapCompChecked)
                    {
                        upperBoxHeight = 35;
                        upperLine1 = "pitch: " + mR_pitch[(int)cursor1X.X].ToString("0.0");
                        upperCompareLine = "pitch: " + mC_pitch[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        upperLine1 = "pitch: " + mR_pitch[(int)cursor1X.X].ToString("0.0");
                    }
                }
                if (telemetryScenariosSelection1 == 13)   //roll
                {
                    upperBoxWidth = 105;
                    upperBoxHeight = 20;
                    if (lapCompChecked)
                    {
                        upperBoxHeight = 35;
                        upperLine1 = "roll: " + mR_roll[(int)cursor1X.X].ToString("0.0");
                        upperCompareLine = "roll: " + mC_roll[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        upperLine1 = "roll: " + mR_roll[(int)cursor1X.X].ToString("0.0");
                    }
                }


                // Recs------------
                if (telemetryScenariosSelection3 == 0)    //app - brk
                {
                    // Lower box channels come from telemetryScenariosSelection3, again as
                    // independent ifs on distinct values. For 0 to 4 the current value goes in
                    // lowerLine1 (and lowerLine2 for App/Brk). The comparison value goes in
                    // lowerLine3 (and lowerLine4), which are drawn at y 250 and 265.
                    lowerBoxWidth = 80;
                    // 35 high covers the two rows at y 220 and 235. With comparison on, 70 reaches
                    // past the fourth row at y 265.
                    lowerBoxHeight = 35;
                    lowerLine1 = "App: " + mR_app[(int)cursor1X.X].ToString("0.0");
                    lowerLine2 = "Brk: " + mR_brk[(int)cursor1X.X].ToString("0.0");
                    if (lapCompChecked)
                    {
                        lowerBoxHeight = 70;
                        lowerLine3 = "App: " + mC_app[(int)cursor1X.X].ToString("0.0");
                        lowerLine4 = "Brk: " + mC_brk[(int)cursor1X.X].ToString("0.0");
                    }
                }
                if (telemetryScenariosSelection3 == 1)    //Engine
                {
                    lowerBoxWidth = 85;
                    lowerBoxHeight = 20;
                    lowerLine1 = "Spd: " + mR_engine[(int)cursor1X.X].ToString("0");
                    if (lapCompChecked)
                    {
                        // Single-value channels leave lowerLine2 empty. The comparison value in
                        // lowerLine3 therefore sits at y 250 with a blank row at 235, and the 60
                        // height reaches down to it.
                        lowerBoxHeight = 60;
                        lowerLine3 = "Spd: " + mC_engine[(int)cursor1X.X].ToString("0");
                    }
                }
                if (telemetryScenariosSelection3 == 2)    //Gear
                {
                    lowerBoxWidth = 60;
                    lowerBoxHeight = 20;
                    lowerLine1 = "Gear: " + mR_gear[(int)cursor1X.X].ToString("0");
                    if (lapCompChecked)
                    {
                        lowerBoxHeight = 60;
                        // Gear, vehicle and ERS below use the same one-row-plus-comparison layout
                        // with widths 60 and 80.
                        lowerLine3 = "Gear: " + mC_gear[(int)cursor1X.X].ToString("0");
                    }
                }
                if (telemetryScenariosSelection3 == 3)    //Vehicle
                {
                    lowerBoxWidth = 80;
                    lowerBoxHeight = 20;
                    lowerLine1 = "Spd: " + mR_veh[(int)cursor1X.X].ToString("0");
                    if (lapCompChecked)
                    {
                        lowerBoxHeight = 60;
                        lowerLine3 = "Spd: " + mC_veh[(int)cursor1X.X].ToString("0");
                    }
                }
                if (telemetryScenariosSelection3 == 4)    //ERS
                {
                    lowerBoxWidth = 80;
                    lowerBoxHeight = 20;
                    lowerLine1 = "ERS: " + mR_ersDeployed[(int)cursor1X.X].ToString("0");
                    if (lapCompChecked)
                    {
                        lowerBoxHeight = 60;
                        lowerLine3 = "ERS: " + mC_ersDeployed[(int)cursor1X.X].ToString("0");
                    }
                }



                if (telemetryScenariosSelection3 == 5)    //Suspension
                {
                    // Values 5 to 10 fill all four lower rows with FL, FR, RL, RR wheel values in
                    // a 70x65 box. They add no comparison values, even when lapCompChecked is set.
                    lowerBoxWidth = 70;
                    lowerBoxHeight = 65;
                    lowerLine1 = "FL: " + mR_susFL[(int)cursor1X.X].ToString("0.0");
                    lowerLine2 = "FR: " + mR_susFR[(int)cursor1X.X].ToString("0.0");
                    lowerLine3 = "RL: " + mR_susRL[(int)cursor1X.X].ToString("0.0");
                    lowerLine4 = "RR: " + mR_susRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection3 == 6)    //tempsurface
                {
                    lowerBoxWidth = 70;
                    lowerBoxHeight = 65;
                    lowerLine1 = "FL: " + mR_tempSurfaceFL[(int)cursor1X.X].ToString("0.0");
                    lowerLine2 = "FR: " + mR_tempSurfaceFR[(int)cursor1X.X].ToString("0.0");
                    lowerLine3 = "RL: " + mR_tempSurfaceRL[(int)cursor1X.X].ToString("0.0");
                    lowerLine4 = "RR: " + mR_tempSurfaceRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection3 == 7)    //temInner
                {
                    lowerBoxWidth = 70;
                    lowerBoxHeight = 65;
                    lowerLine1 = "FL: " + mR_tempInnerFL[(int)cursor1X.X].ToString("0");
                    lowerLine2 = "FR: " + mR_tempInnerFR[(int)cursor1X.X].ToString("0");
                    lowerLine3 = "RL: " + mR_tempInnerRL[(int)cursor1X.X].ToString("0");
                    lowerLine4 = "RR: " + mR_tempInnerRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection3 == 8)    //brake
                {
                    lowerBoxWidth = 70;
                    lowerBoxHeight = 65;
                    lowerLine1 = "FL: " + mR_brakeFL[(int)cursor1X.X].ToString("0");
                    lowerLine2 = "FR: " + mR_brakeFR[(int)cursor1X.X].ToString("0");
                    lowerLine3 = "RL: " + mR_brakeRL[(int)cursor1X.X].ToString("0");
                    lowerLine4 = "RR: " + mR_brakeRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection3 == 9)    //ws
                {
                    lowerBoxWidth = 70;
                    lowerBoxHeight = 65;
                    lowerLine1 = "FL: " + mR_wheelSlipFL[(int)cursor1X.X].ToString("0");
                    lowerLine2 = "FR: " + mR_wheelSlipFR[(int)cursor1X.X].ToString("0");
                    lowerLine3 = "RL: " + mR_wheelSlipRL[(int)cursor1X.X].ToString("0");
                    lowerLine4 = "RR: " + mR_wheelSlipRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection3 == 10)    //wheelspeed
                {
                    lowerBoxWidth = 70;
                    lowerBoxHeight = 65;
                    lowerLine1 = "FL: " + mR_wheelSpeedFL[(int)cursor1X.X].ToString("0");
                    lowerLine2 = "FR: " + mR_wheelSpeedFR[(int)cursor1X.X].ToString("0");
                    lowerLine3 = "RL: " + mR_wheelSpeedRL[(int)cursor1X.X].ToString("0");
                    lowerLine4 = "RR: " + mR_wheelSpeedRR[(int)cursor1X.X].ToString("0");
                }


                //--------------------------------------
                double textOffsetX = -160;
                // The text starts 160 px left of the cursor. Below x 140 that start would fall
                // left of -20; for example, CursorPosX 100 would give -60. In that case the offset
                // becomes -60, which moves the text and both boxes 100 px right and pulls the
                // lower box 5 px less far left.
                double lowerBoxOffsetX = -10;
                // movingAdd is a copy of CursorPosX. Every text and box x below is built from it,
                // not from the marker-line formula.
                double movingAdd = CursorPosX;
                if (movingAdd < 140)
                {
                    textOffsetX = -60;
                    lowerBoxOffsetX = -5;
                }

                // top is reused as a scratch y for each element below and is set again before each
                // use.
                double top = 30;

                //--------------Text Windows-----------------

                SolidColorBrush textColor = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                SolidColorBrush textColor2 = new SolidColorBrush(Color.FromArgb(255, 200, 200, 200));

                //---------------------------------
                //---------------------------------

                Rectangle marker2 = new Rectangle();
                // The upper box takes its size from whichever branch ran above. Opacity 0.7 lets
                // the chart show through, and the black stroke on the black fill keeps the edge
                // the same colour as the box.
                marker2.Width = upperBoxWidth;
                marker2.Height = upperBoxHeight;
                marker2.Fill = System.Windows.Media.Brushes.Black;
                marker2.Stroke = System.Windows.Media.Brushes.Black;
                marker2.StrokeThickness = 2;
                marker2.Opacity = 0.7;
                // The text is 100 wide and right aligned from movingAdd + textOffsetX. The box
                // starts 40 px further right, so its right part sits under the text.
                marker2.Margin = new Thickness(movingAdd + textOffsetX + 40, top, 0, 0);

                Rectangle marker2b = new Rectangle();
                marker2b.Width = lowerBoxWidth;
                // Same translucent style as the upper box, sized by the
                // telemetryScenariosSelection3 branch.
                marker2b.Height = lowerBoxHeight;
                marker2b.Fill = System.Windows.Media.Brushes.Black;
                marker2b.Stroke = System.Windows.Media.Brushes.Black;
                marker2b.StrokeThickness = 2;
                marker2b.Opacity = 0.7;
                // Top 220 (30 + 190) lines the lower box up with t5, the first lower text line.
                // lowerBoxOffsetX moves it a little left of the upper box.
                marker2b.Margin = new Thickness(movingAdd + textOffsetX + lowerBoxOffsetX + 40, top + 190, 0, 0);


                // Rows t1 to t4 share the x movingAdd + textOffsetX and step down 15 px from y 30.
                // Width 100 with right alignment lines up the right edges of the values. Example:
                // CursorPosX 300 places the text from 140 to 240 and the 70-wide upper box from
                // 180 to 250.
                TextBlock t1 = new TextBlock()
                {
                    Text = upperLine1,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    TextAlignment = TextAlignment.Right,
                };
                // 30 matches marker2's top, so the first row starts at the top edge of the box.
                top = 30;
                t1.Margin = new Thickness((movingAdd + textOffsetX), top, 0, 0);

                TextBlock t2 = new TextBlock()
                {
                    Text = upperLine2,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 45;
                t2.Margin = new Thickness((movingAdd + textOffsetX), top, 0, 0);

                TextBlock t3 = new TextBlock()
                {
                    Text = upperLine3,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 60;
                t3.Margin = new Thickness((movingAdd + textOffsetX), top, 0, 0);

                TextBlock t4 = new TextBlock()
                {
                    Text = upperLine4,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 75;
                t4.Margin = new Thickness((movingAdd + textOffsetX), top, 0, 0);




                // Dark gray keeps the comparison value in upperCompareLine apart from the white
                // current value above it.
                TextBlock t2a = new TextBlock()
                {
                    Text = upperCompareLine,
                    Width = 100,
                    Foreground = System.Windows.Media.Brushes.DarkGray,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 45;
                t2a.Margin = new Thickness((movingAdd + textOffsetX), top, 0, 0);





                // Lower rows use top plus 220, which gives y 220, 235, 250 and 265.
                TextBlock t5 = new TextBlock()
                {
                    Text = lowerLine1,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 0;
                // The x matches the upper text, so upper and lower values share one right edge.
                t5.Margin = new Thickness((movingAdd + textOffsetX), top + 220, 0, 0);

                TextBlock t6 = new TextBlock()
                {
                    Text = lowerLine2,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 15;
                t6.Margin = new Thickness((movingAdd + textOffsetX), top + 220, 0, 0);

                // Rows three and four start gray, which marks them as comparison values for
                // selections 0 to 3.
                TextBlock t6a = new TextBlock()
                {
                    Text = lowerLine3,
                    Width = 100,
                    Foreground = System.Windows.Media.Brushes.Gray,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 30;
                t6a.Margin = new Thickness((movingAdd + textOffsetX), top + 220, 0, 0);

                TextBlock t7 = new TextBlock()
                {
                    Text = lowerLine4,
                    Width = 100,
                    Foreground = System.Windows.Media.Brushes.Gray,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                top = 45;
                t7.Margin = new Thickness((movingAdd + textOffsetX), top + 220, 0, 0);

                // From 4 upward both bottom rows switch to white. For 5 to 10 they hold RL and RR
                // values, so they match the white rows above.
                if (telemetryScenariosSelection3 >= 4)
                {
                    t6a.Foreground = System.Windows.Media.Brushes.White;
                    t7.Foreground = System.Windows.Media.Brushes.White;
                }


                // Boxes are added first and text after. In a WPF panel, later children draw over
                // earlier ones at the same ZIndex, so the text sits on the translucent boxes, and
                // the marker line, added last, draws over everything.
                myTDA.Children.Add(marker2);
                myTDA.Children.Add(marker2b);
                myTDA.Children.Add(t1);
                myTDA.Children.Add(t2a);
                myTDA.Children.Add(t2);
                myTDA.Children.Add(t3);
                myTDA.Children.Add(t4);
                myTDA.Children.Add(t5);
                myTDA.Children.Add(t6);
                myTDA.Children.Add(t6a);
                myTDA.Children.Add(t7);

                //---------------------------------
                //---------------------------------

                myTDA.Children.Add(myMarker);

                // Called only on the drawing path, after the overlay is complete, with
                // setupTrackId. The else branch skips it.
                DrawRaceTrackWindowPositionSetup(setupTrackId);
            }
            else
            {
                // With no measurement, or with the overlay inactive, the panel is emptied, which
                // removes the marker and boxes from an earlier call.
                myTDA.Children.Clear();
            }

        }     // Drawcursor TDA

    }
}
