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

        private void DrawCursor(double CursorPosX, double XPointer)
        {
            // Only draws when the current lap holds samples and the overlay is switched on.
            // Otherwise the else branch wipes the overlay, so no cursor from an earlier lap stays
            // on screen.
            if (laengeMessung1 > 0 && myTDAActive)
            {
                // Everything is rebuilt on each call. Without this Clear, every mouse move would
                // stack another marker and set of boxes on top of the last ones.
                myTDA.Children.Clear();
                // The overlay covers the chart, so it ignores hit testing. That lets mouse input
                // keep reaching the chart underneath and driving this cursor.
                myTDA.IsHitTestVisible = false;

                Line myMarker = new Line();
                myMarker.Stroke = System.Windows.Media.Brushes.Red;
                myMarker.StrokeThickness = 4;
                // The marker X corrects CursorPosX for a 30 px margin and for chart width beyond
                // 964. For example, CursorPosX 500 with Width 964 and offset 0 gives 470. A Width
                // of 1064 moves it to 370.
                myMarker.X1 = CursorPosX - 30 - (myTelemetry1.Width - 964 + cursorX_offset);
                myMarker.X2 = CursorPosX - 30 - (myTelemetry1.Width - 964 + cursorX_offset);
                myMarker.Y1 = 15;
                myMarker.Y2 = 325;

                // Any label a selection does not fill stays empty, and its TextBlock is still
                // added but shows nothing. That is what lets several TextBlocks share the same
                // position.
                string CursorNeo1 = "";
                string CursorNeoR0 = "";
                string CursorNeoR1 = "";
                string CursorNeoR2 = "";
                string CursorNeoR3 = "";
                string CursorNeo3 = "";
                string CursorNeoK0 = "";
                string CursorNeóK1 = "";
                string CursorNeóK2 = "";

                // These are the lower box size (RecSpacing1 wide, RecSpacing2 high) and the upper
                // box size (RecSpacing3 wide, RecSpacing4 high). Each selection below overrides
                // them to fit its number of lines.
                double RecSpacing1 = 60;
                double RecSpacing2 = 25;
                double RecSpacing3 = 70;
                double RecSpacing4 = 65;

                // Every lookup uses cursor1X.X, not CursorPosX. The cast truncates toward zero, so
                // the index must lie inside each array of the current lap, and inside the
                // comparison lap's arrays when that lap is used.
                if (telemetryScenariosSelection1 == 0)   //suspension
                {
                    CursorNeo1 = "FL: " + mR_susFL[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR0 = "FR: " + mR_susFR[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR1 = "RL: " + mR_susRL[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR2 = "RR: " + mR_susRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection1 == 1)   //tempsurface
                {
                    CursorNeo1 = "FL: " + mR_tempSurfaceFL[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR0 = "FR: " + mR_tempSurfaceFR[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR1 = "RL: " + mR_tempSurfaceRL[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR2 = "RR: " + mR_tempSurfaceRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection1 == 2)   //tempInner
                {
                    CursorNeo1 = "FL: " + mR_tempInnerFL[(int)cursor1X.X].ToString("0");
                    CursorNeoR0 = "FR: " + mR_tempInnerFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR1 = "RL: " + mR_tempInnerRL[(int)cursor1X.X].ToString("0");
                    CursorNeoR2 = "RR: " + mR_tempInnerRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 3)   //brake
                {
                    CursorNeo1 = "FL: " + mR_brakeFL[(int)cursor1X.X].ToString("0");
                    CursorNeoR0 = "FR: " + mR_brakeFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR1 = "RL: " + mR_brakeRL[(int)cursor1X.X].ToString("0");
                    CursorNeoR2 = "RR: " + mR_brakeRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 4)   //slip
                {
                    CursorNeo1 = "FL: " + mR_wheelSlipFL[(int)cursor1X.X].ToString("0");
                    CursorNeoR0 = "FR: " + mR_wheelSlipFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR1 = "RL: " + mR_wheelSlipRL[(int)cursor1X.X].ToString("0");
                    CursorNeoR2 = "RR: " + mR_wheelSlipRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 5)   //Wheelspeed
                {
                    CursorNeo1 = "FL: " + mR_wheelSpeedFL[(int)cursor1X.X].ToString("0");
                    CursorNeoR0 = "FR: " + mR_wheelSpeedFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR1 = "RL: " + mR_wheelSpeedRL[(int)cursor1X.X].ToString("0");
                    CursorNeoR2 = "RR: " + mR_wheelSpeedRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection1 == 7)   //tyre pressure
                {
                    CursorNeo1 = "FL: " + mR_tyrePressureFL[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR0 = "FR: " + mR_tyrePressureFR[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR1 = "RL: " + mR_tyrePressureRL[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR2 = "RR: " + mR_tyrePressureRR[(int)cursor1X.X].ToString("0.0");
                }
                // Overview shows a single line in a 105 x 20 box. With a comparison lap it shows
                // the current lap time minus the comparison lap time at this sample, so a positive
                // value means the current lap is behind.
                if (telemetryScenariosSelection1 == 6)   //Overview
                {
                    RecSpacing3 = 105;
                    RecSpacing4 = 20;
                    if (lapCompChecked)
                    {
                        CursorNeo1 = "Diff: " + timeFormatDeltaComplex(mR_Lap_t[(int)cursor1X.X] - mC_Lap_t[(int)cursor1X.X]);

                    }
                    else
                    {
                        CursorNeo1 = "T: " + timeFormat(mR_Lap_t[(int)cursor1X.X]);
                    }

                }
                // Single-value channels put the current lap value in CursorNeo1 at y 30. The
                // comparison value goes in CursorNeóK2, drawn dark gray at y 45, and the box grows
                // from 20 to 35 high to hold both lines. This does not clash with t2, also at y
                // 45, because only the four-wheel selections fill CursorNeoR0 and they never fill
                // CursorNeóK2.
                if (telemetryScenariosSelection1 == 8)   //rake  - AERO
                {
                    RecSpacing3 = 105;
                    RecSpacing4 = 20;
                    if (lapCompChecked)
                    {
                        RecSpacing4 = 35;
                        CursorNeo1 = "rake: " + mR_rakeAngle[(int)cursor1X.X].ToString("0.0");
                        CursorNeóK2 = "rake: " + mC_rakeAngle[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        CursorNeo1 = "rake: " + mR_rakeAngle[(int)cursor1X.X].ToString("0.0");
                    }

                }
                if (telemetryScenariosSelection1 == 9)   //Long. Accel.
                {
                    RecSpacing3 = 105;
                    RecSpacing4 = 20;
                    if (lapCompChecked)
                    {
                        RecSpacing4 = 35;
                        CursorNeo1 = "gLon: " + mR_gLon[(int)cursor1X.X].ToString("0.0");
                        CursorNeóK2 = "gLon: " + mC_gLon[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        CursorNeo1 = "gLon: " + mR_gLon[(int)cursor1X.X].ToString("0.0");
                    }

                }
                if (telemetryScenariosSelection1 == 10)   //Lat. Accel.
                {
                    RecSpacing3 = 105;
                    RecSpacing4 = 20;
                    if (lapCompChecked)
                    {
                        RecSpacing4 = 35;
                        CursorNeo1 = "gLat: " + mR_gLat[(int)cursor1X.X].ToString("0.0");
                        CursorNeóK2 = "gLat: " + mC_gLat[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        CursorNeo1 = "gLat: " + mR_gLat[(int)cursor1X.X].ToString("0.0");
                    }

                }

                if (telemetryScenariosSelection1 == 11)   //yaw
                {
                    RecSpacing3 = 105;
                    RecSpacing4 = 20;
                    if (lapCompChecked)
                    {
                        RecSpacing4 = 35;
                        CursorNeo1 = "yaw: " + mR_yaw[(int)cursor1X.X].ToString("0.0");
                        CursorNeóK2 = "yaw: " + mC_yaw[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        CursorNeo1 = "yaw: " + mR_yaw[(int)cursor1X.X].ToString("0.0");
                    }

                }
                if (telemetryScenariosSelection1 == 12)   //pitch
                {
                    RecSpacing3 = 105;
                    RecSpacing4 = 20;
                    if (lapCompChecked)
                    {
                        RecSpacing4 = 35;
                        CursorNeo1 = "pitch: " + mR_pitch[(int)cursor1X.X].ToString("0.0");
                        CursorNeóK2 = "pitch: " + mC_pitch[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        CursorNeo1 = "pitch: " + mR_pitch[(int)cursor1X.X].ToString("0.0");
                    }
                }
                if (telemetryScenariosSelection1 == 13)   //roll
                {
                    RecSpacing3 = 105;
                    RecSpacing4 = 20;
                    if (lapCompChecked)
                    {
                        RecSpacing4 = 35;
                        CursorNeo1 = "roll: " + mR_roll[(int)cursor1X.X].ToString("0.0");
                        CursorNeóK2 = "roll: " + mC_roll[(int)cursor1X.X].ToString("0.0");

                    }
                    else
                    {
                        CursorNeo1 = "roll: " + mR_roll[(int)cursor1X.X].ToString("0.0");
                    }
                }


                // Recs------------
                if (telemetryScenariosSelection3 == 0)    //app - brk
                {
                    RecSpacing1 = 80;
                    RecSpacing2 = 35;
                    CursorNeoK0 = "App: " + mR_app[(int)cursor1X.X].ToString("0.0");
                    CursorNeóK1 = "Brk: " + mR_brk[(int)cursor1X.X].ToString("0.0");
                    // Comparison values fill the third and fourth lines, so the box grows from 35
                    // to 70 high.
                    if (lapCompChecked)
                    {
                        RecSpacing2 = 70;
                        CursorNeoR3 = "App: " + mC_app[(int)cursor1X.X].ToString("0.0");
                        CursorNeo3 = "Brk: " + mC_brk[(int)cursor1X.X].ToString("0.0");
                    }
                }
                if (telemetryScenariosSelection3 == 1)    //Engine
                {
                    RecSpacing1 = 85;
                    RecSpacing2 = 20;
                    CursorNeoK0 = "Spd: " + mR_engine[(int)cursor1X.X].ToString("0");
                    // Single-value channels use one line in a 20 high box. A comparison lap adds a
                    // second line, and the box grows to 60.
                    if (lapCompChecked)
                    {
                        RecSpacing2 = 60;
                        CursorNeoR3 = "Spd: " + mC_engine[(int)cursor1X.X].ToString("0");
                    }
                }
                if (telemetryScenariosSelection3 == 2)    //Gear
                {
                    RecSpacing1 = 60;
                    RecSpacing2 = 20;
                    CursorNeoK0 = "Gear: " + mR_gear[(int)cursor1X.X].ToString("0");
                    if (lapCompChecked)
                    {
                        RecSpacing2 = 60;
                        CursorNeoR3 = "Gear: " + mC_gear[(int)cursor1X.X].ToString("0");
                    }
                }
                if (telemetryScenariosSelection3 == 3)    //Vehicle
                {
                    RecSpacing1 = 80;
                    RecSpacing2 = 20;
                    CursorNeoK0 = "Spd: " + mR_veh[(int)cursor1X.X].ToString("0");
                    if (lapCompChecked)
                    {
                        RecSpacing2 = 60;
                        CursorNeoR3 = "Spd: " + mC_veh[(int)cursor1X.X].ToString("0");
                    }
                }
                if (telemetryScenariosSelection3 == 4)    //ERS
                {
                    RecSpacing1 = 80;
                    RecSpacing2 = 20;
                    CursorNeoK0 = "ERS: " + mR_ersDeployed[(int)cursor1X.X].ToString("0");
                    if (lapCompChecked)
                    {
                        RecSpacing2 = 60;
                        CursorNeoR3 = "ERS: " + mC_ersDeployed[(int)cursor1X.X].ToString("0");
                    }
                }



                // Four-wheel selections fill all four lower lines with the current lap only. That
                // is why the box is a fixed 65 high and has no comparison branch.
                if (telemetryScenariosSelection3 == 5)    //Suspension
                {
                    RecSpacing1 = 70;
                    RecSpacing2 = 65;
                    CursorNeoK0 = "FL: " + mR_susFL[(int)cursor1X.X].ToString("0.0");
                    CursorNeóK1 = "FR: " + mR_susFR[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR3 = "RL: " + mR_susRL[(int)cursor1X.X].ToString("0.0");
                    CursorNeo3 = "RR: " + mR_susRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection3 == 6)    //tempsurface
                {
                    RecSpacing1 = 70;
                    RecSpacing2 = 65;
                    CursorNeoK0 = "FL: " + mR_tempSurfaceFL[(int)cursor1X.X].ToString("0.0");
                    CursorNeóK1 = "FR: " + mR_tempSurfaceFR[(int)cursor1X.X].ToString("0.0");
                    CursorNeoR3 = "RL: " + mR_tempSurfaceRL[(int)cursor1X.X].ToString("0.0");
                    CursorNeo3 = "RR: " + mR_tempSurfaceRR[(int)cursor1X.X].ToString("0.0");
                }
                if (telemetryScenariosSelection3 == 7)    //temInner
                {
                    RecSpacing1 = 70;
                    RecSpacing2 = 65;
                    CursorNeoK0 = "FL: " + mR_tempInnerFL[(int)cursor1X.X].ToString("0");
                    CursorNeóK1 = "FR: " + mR_tempInnerFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR3 = "RL: " + mR_tempInnerRL[(int)cursor1X.X].ToString("0");
                    CursorNeo3 = "RR: " + mR_tempInnerRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection3 == 8)    //brake
                {
                    RecSpacing1 = 70;
                    RecSpacing2 = 65;
                    CursorNeoK0 = "FL: " + mR_brakeFL[(int)cursor1X.X].ToString("0");
                    CursorNeóK1 = "FR: " + mR_brakeFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR3 = "RL: " + mR_brakeRL[(int)cursor1X.X].ToString("0");
                    CursorNeo3 = "RR: " + mR_brakeRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection3 == 9)    //ws
                {
                    RecSpacing1 = 70;
                    RecSpacing2 = 65;
                    CursorNeoK0 = "FL: " + mR_wheelSlipFL[(int)cursor1X.X].ToString("0");
                    CursorNeóK1 = "FR: " + mR_wheelSlipFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR3 = "RL: " + mR_wheelSlipRL[(int)cursor1X.X].ToString("0");
                    CursorNeo3 = "RR: " + mR_wheelSlipRR[(int)cursor1X.X].ToString("0");
                }
                if (telemetryScenariosSelection3 == 10)    //wheelspeed
                {
                    RecSpacing1 = 70;
                    RecSpacing2 = 65;
                    CursorNeoK0 = "FL: " + mR_wheelSpeedFL[(int)cursor1X.X].ToString("0");
                    CursorNeóK1 = "FR: " + mR_wheelSpeedFR[(int)cursor1X.X].ToString("0");
                    CursorNeoR3 = "RL: " + mR_wheelSpeedRL[(int)cursor1X.X].ToString("0");
                    CursorNeo3 = "RR: " + mR_wheelSpeedRR[(int)cursor1X.X].ToString("0");
                }


                //--------------------------------------
                double varPlus = -160;
                double variablePlus = -10;
                double movingAdd = CursorPosX;
                // Near the left edge the boxes move right so they are not cut off. For example,
                // CursorPosX 100 puts the text at 40 instead of -60, and CursorPosX 300 puts it at
                // 140.
                if (movingAdd < 140)
                {
                    varPlus = -60;
                    variablePlus = -5;
                }

                // Shared top offset. Each TextBlock below resets it before use.
                double variable = 30;

                //--------------Text Windows-----------------

                SolidColorBrush textColor = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                SolidColorBrush textColor2 = new SolidColorBrush(Color.FromArgb(255, 200, 200, 200));

                //---------------------------------
                //---------------------------------

                Rectangle marker2 = new Rectangle();
                marker2.Width = RecSpacing3;
                marker2.Height = RecSpacing4;
                marker2.Fill = System.Windows.Media.Brushes.Black;
                marker2.Stroke = System.Windows.Media.Brushes.Black;
                marker2.StrokeThickness = 2;
                marker2.Opacity = 0.7;
                // The text is 100 wide and right aligned from movingAdd + varPlus. The box starts
                // 40 px further right, so its right part sits under the text.
                marker2.Margin = new Thickness(movingAdd + varPlus + 40, variable, 0, 0);

                Rectangle marker2b = new Rectangle();
                marker2b.Width = RecSpacing1;
                marker2b.Height = RecSpacing2;
                marker2b.Fill = System.Windows.Media.Brushes.Black;
                marker2b.Stroke = System.Windows.Media.Brushes.Black;
                marker2b.StrokeThickness = 2;
                marker2b.Opacity = 0.7;
                // Top 220 (30 + 190) lines the lower box up with t5, the first lower text line.
                // variablePlus moves it a little left of the upper box.
                marker2b.Margin = new Thickness(movingAdd + varPlus + variablePlus + 40, variable + 190, 0, 0);


                TextBlock t1 = new TextBlock()
                {
                    Text = CursorNeo1,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 30;
                // Upper lines are spaced 15 px apart, from 30 to 75.
                t1.Margin = new Thickness((movingAdd + varPlus), variable, 0, 0);

                TextBlock t2 = new TextBlock()
                {
                    Text = CursorNeoR0,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 45;
                t2.Margin = new Thickness((movingAdd + varPlus), variable, 0, 0);

                TextBlock t3 = new TextBlock()
                {
                    Text = CursorNeoR1,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 60;
                t3.Margin = new Thickness((movingAdd + varPlus), variable, 0, 0);

                TextBlock t4 = new TextBlock()
                {
                    Text = CursorNeoR2,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 75;
                t4.Margin = new Thickness((movingAdd + varPlus), variable, 0, 0);




                // Gray comparison value for the single-value upper channels. It shares y 45 with
                // t2, which is empty in those modes.
                TextBlock t2a = new TextBlock()
                {
                    Text = CursorNeóK2,
                    Width = 100,
                    Foreground = System.Windows.Media.Brushes.DarkGray,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 45;
                t2a.Margin = new Thickness((movingAdd + varPlus), variable, 0, 0);





                TextBlock t5 = new TextBlock()
                {
                    Text = CursorNeoK0,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 0;
                // Lower lines are offset by 220 and spaced 15 px apart, so they end at y 265.
                t5.Margin = new Thickness((movingAdd + varPlus), variable + 220, 0, 0);

                TextBlock t6 = new TextBlock()
                {
                    Text = CursorNeóK1,
                    Width = 100,
                    Foreground = textColor,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 15;
                t6.Margin = new Thickness((movingAdd + varPlus), variable + 220, 0, 0);

                // Third and fourth lower lines are gray when they hold comparison values
                // (App/Brk).
                TextBlock t6a = new TextBlock()
                {
                    Text = CursorNeoR3,
                    Width = 100,
                    Foreground = System.Windows.Media.Brushes.Gray,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 30;
                t6a.Margin = new Thickness((movingAdd + varPlus), variable + 220, 0, 0);

                TextBlock t7 = new TextBlock()
                {
                    Text = CursorNeo3,
                    Width = 100,
                    Foreground = System.Windows.Media.Brushes.Gray,
                    FontWeight = FontWeights.Bold,
                    TextAlignment = TextAlignment.Right,
                };
                variable = 45;
                t7.Margin = new Thickness((movingAdd + varPlus), variable + 220, 0, 0);

                // From selection 4 on, these two lines are set to white. From 5 on they hold the
                // current lap's rear wheels, not a comparison, so they must not look like
                // comparison text.
                if (telemetryScenariosSelection3 >= 4)
                {
                    t6a.Foreground = System.Windows.Media.Brushes.White;
                    t7.Foreground = System.Windows.Media.Brushes.White;
                }


                // Boxes are added first so the text draws on top of them. The red marker is added
                // last so it stays above everything.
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

                // The track position view follows the cursor, so it is redrawn after each cursor
                // update.
                DrawRaceTrackWindowPositionSetup(setupTrackId);
            }
            else
            {
                // When there is no lap data or the overlay is off, any earlier cursor is removed.
                myTDA.Children.Clear();
            }

        }     // Drawcursor TDA

    }
}
