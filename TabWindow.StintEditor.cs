/*
 * Lets the user edit a race strategy of up to three stints: mouse handlers step each stint's end
 * lap and tyre code, the add and delete handlers change the stint count, and combo boxes pick
 * track, era and pitstop scenario. Every handler edits fields shared across the window (stint
 * ends, tyre codes, numStints, raceLapLength) and then calls PitstopSimulation, so each click
 * recomputes the strategy from the current fields. The tyre steppers change only a code, and
 * PitStopValueTextUpdate turns that code into a compound type, copies the matching average lap
 * time and wear into the stint bases, and rewrites the text boxes. UpdatePitstopStrategyNumStints
 * makes control visibility follow numStints and pins the last active stint's end to the race
 * length.
 */
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// TabWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Steps the second stint's end lap up by one, then shows it and reruns the simulation.
        /// </summary>
        private void button_stint2plus(object sender, MouseButtonEventArgs e)
        {
            stint2end++;
            // With two stints the second stint is the last one, so its end is pinned to
            // raceLapLength whatever it was. With three stints it is only capped: for a 50-lap
            // race, 50 becomes 51 and is cut back to 50.
            if (stint2end > raceLapLength || numStints == 2)
            {
                stint2end = raceLapLength;
            }

            // Only this box is rewritten here; the other strategy boxes are refreshed by
            // PitStopValueTextUpdate.
            tb_PrepStint2End.Text = stint2end.ToString("0");
            PitstopSimulation();
        }

        /// <summary>
        /// Steps the first stint's end lap down, and stint 2 then begins where stint 1 now ends.
        /// </summary>
        private void button_stint1minus(object sender, MouseButtonEventArgs e)
        {
            stint1end--;
            // The begin is copied before the floor below, so it takes the decremented value even
            // when stint1end is then raised back to 1.
            stint2begin = stint1end;
            // The first stint ends on lap 1 at the earliest: from 1 the decrement gives 0, and
            // this resets it to 1.
            if (stint1end < 2)
            {
                stint1end = 1;
            }
            // With three stints the last stint's end is pinned to raceLapLength here as well, and
            // any stint3end past the race length is cut back to it.
            if (stint3end > raceLapLength || numStints == 3)
            {
                stint3end = raceLapLength;
            }
            // Only stint 1's box is refreshed; stint2begin has no text box written here.
            tb_PrepStint1End.Text = stint1end.ToString("0");
            PitstopSimulation();
        }

        /// <summary>
        /// Steps the second stint's end lap down, but never below the first stint's end.
        /// </summary>
        private void button_stint2minus(object sender, MouseButtonEventArgs e)
        {
            stint2end--;
            // For example, with stint1end 20 and stint2end 20 the decrement gives 19, and both
            // stint2begin and stint2end are set back to 20, giving a zero-length second stint.
            if (stint2end < stint1end)
            {
                stint2begin = stint1end;
                stint2end = stint1end;
            }
            tb_PrepStint2End.Text = stint2end.ToString("0");
            PitstopSimulation();
        }

        private void tb_PrepStint2TyreWear_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Steps the third stint's tyre code backward through a cycle. Codes 7 and 8 and the block
        /// from 16 upward are used, 9 to 15 are skipped, and the top of the cycle depends on the
        /// era.
        /// </summary>
        private void button_stint3TyreMinus(object sender, MouseButtonEventArgs e)
        {
            stint3Tyre--;
            // In era 2 the cycle is 7, 8, 16, 17, 18, 19. In any other era 19 is left out and the
            // cycle ends at 18.
            if (MainWindow.m_era == 2)
            {
                if (stint3Tyre < 7)
                {
                    // Wraps from below the bottom to the top of the cycle: 7 becomes 6, and 6
                    // becomes 19.
                    stint3Tyre = 19;
                }
                // Jumps the unused gap going down: 16 becomes 15, and 15 becomes 8.
                if (stint3Tyre < 16 && stint3Tyre == 15)
                {
                    stint3Tyre = 8;
                }
            }
            else
            {
                if (stint3Tyre < 7)
                {
                    // Outside era 2 the wrap lands on 18, so stepping down never reaches code 19.
                    stint3Tyre = 18;
                }
                if (stint3Tyre < 16 && stint3Tyre == 15)
                {
                    stint3Tyre = 8;
                }
            }
            // The refresh runs first, so the stint's base lap time and wear match the new code
            // before the simulation reads them.
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Steps the third stint's tyre code forward through the same cycle that the minus handler
        /// walks backward.
        /// </summary>
        private void button_stint3TyrePlus(object sender, MouseButtonEventArgs e)
        {
            stint3Tyre++;
            if (MainWindow.m_era == 2)
            {
                // Wraps past the top back to the bottom: 19 becomes 20, and 20 becomes 7.
                if (stint3Tyre > 19)
                {
                    stint3Tyre = 7;
                }
                // Jumps the unused gap going up: 8 becomes 9, and 9 becomes 16.
                if (stint3Tyre > 8 && stint3Tyre == 9)
                {
                    stint3Tyre = 16;
                }
            }
            else
            {
                // Outside era 2 the top is 18, so 18 becomes 19 and then 7. A 19 left over from
                // era 2 goes 20 and then 7.
                if (stint3Tyre > 18)
                {
                    stint3Tyre = 7;
                }
                if (stint3Tyre > 8 && stint3Tyre == 9)
                {
                    stint3Tyre = 16;
                }
            }
            // The base values are refreshed from the new code before the simulation uses them.
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Same backward tyre-code cycle as the stint 3 handler, applied to stint2Tyre.
        /// </summary>
        private void button_stint2TyreMinus(object sender, MouseButtonEventArgs e)
        {
            stint2Tyre--;
            if (MainWindow.m_era == 2)
            {
                if (stint2Tyre < 7)
                {
                    stint2Tyre = 19;
                }
                if (stint2Tyre < 16 && stint2Tyre == 15)
                {
                    stint2Tyre = 8;
                }
            }
            else
            {
                if (stint2Tyre < 7)
                {
                    stint2Tyre = 18;
                }
                if (stint2Tyre < 16 && stint2Tyre == 15)
                {
                    stint2Tyre = 8;
                }
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Same forward tyre-code cycle as the stint 3 handler, applied to stint2Tyre.
        /// </summary>
        private void button_stint2TyrePlus(object sender, MouseButtonEventArgs e)
        {
            stint2Tyre++;
            if (MainWindow.m_era == 2)
            {
                if (stint2Tyre > 19)
                {
                    stint2Tyre = 7;
                }
                if (stint2Tyre > 8 && stint2Tyre == 9)
                {
                    stint2Tyre = 16;
                }
            }
            else
            {
                if (stint2Tyre > 18)
                {
                    stint2Tyre = 7;
                }
                if (stint2Tyre > 8 && stint2Tyre == 9)
                {
                    stint2Tyre = 16;
                }
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Same backward tyre-code cycle as the stint 3 handler, applied to stint1Tyre.
        /// </summary>
        private void button_stint1TyreMinus(object sender, MouseButtonEventArgs e)
        {
            stint1Tyre--;
            if (MainWindow.m_era == 2)
            {
                if (stint1Tyre < 7)
                {
                    stint1Tyre = 19;
                }
                if (stint1Tyre < 16 && stint1Tyre == 15)
                {
                    stint1Tyre = 8;
                }
            }
            else
            {
                if (stint1Tyre < 7)
                {
                    stint1Tyre = 18;
                }
                if (stint1Tyre < 16 && stint1Tyre == 15)
                {
                    stint1Tyre = 8;
                }
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Same forward tyre-code cycle as the stint 3 handler, applied to stint1Tyre.
        /// </summary>
        private void button_stint1TyrePlus(object sender, MouseButtonEventArgs e)
        {
            stint1Tyre++;
            if (MainWindow.m_era == 2)
            {
                if (stint1Tyre > 19)
                {
                    stint1Tyre = 7;
                }
                if (stint1Tyre > 8 && stint1Tyre == 9)
                {
                    stint1Tyre = 16;
                }
            }
            else
            {
                if (stint1Tyre > 18)
                {
                    stint1Tyre = 7;
                }
                if (stint1Tyre > 8 && stint1Tyre == 9)
                {
                    stint1Tyre = 16;
                }
            }
            PitStopValueTextUpdate();
            PitstopSimulation();
        }
          
        /// <summary>
        /// Runs when a stint text box loses focus. PitstopValueUpdate goes first, so whatever it
        /// stores in the fields is what the text refresh writes back, and the simulation then reads
        /// those same fields.
        /// </summary>
        private void tb_PrepStint_LostFocus(object sender, RoutedEventArgs e)
        {
            PitstopValueUpdate();
            PitStopValueTextUpdate();
            PitstopSimulation();
        }

        /// <summary>
        /// Maps each stint's tyre code to a compound type, copies that type's average lap time and
        /// tyre wear into the stint base fields, and rewrites every strategy text box from the
        /// fields.
        /// </summary>
        private void PitStopValueTextUpdate()
        {
            // Code to type: 16 is 1, 17 is 2, 18 is 3, 19 is 6, 7 is 4 and 8 is 5. Any other code
            // leaves the stint's previous type unchanged.
            if (stint1Tyre == 16)
            {
                stint1TyreType = 1;
            }
            if (stint1Tyre == 17)
            {
                stint1TyreType = 2;
            }
            if (stint1Tyre == 18)
            {
                stint1TyreType = 3;
            }
            if (stint1Tyre == 19)
            {
                stint1TyreType = 6;
            }
            if (stint1Tyre == 7)
            {
                stint1TyreType = 4;
            }
            if (stint1Tyre == 8)
            {
                stint1TyreType = 5;
            }
            if (stint2Tyre == 16)
            {
                stint2TyreType = 1;
            }
            if (stint2Tyre == 17)
            {
                stint2TyreType = 2;
            }
            if (stint2Tyre == 18)
            {
                stint2TyreType = 3;
            }
            if (stint2Tyre == 19)
            {
                stint2TyreType = 6;
            }
            if (stint2Tyre == 7)
            {
                stint2TyreType = 4;
            }
            if (stint2Tyre == 8)
            {
                stint2TyreType = 5;
            }
            if (stint3Tyre == 16)
            {
                stint3TyreType = 1;
            }
            if (stint3Tyre == 17)
            {
                stint3TyreType = 2;
            }
            if (stint3Tyre == 18)
            {
                stint3TyreType = 3;
            }
            if (stint3Tyre == 19)
            {
                stint3TyreType = 6;
            }
            if (stint3Tyre == 7)
            {
                stint3TyreType = 4;
            }
            if (stint3Tyre == 8)
            {
                stint3TyreType = 5;
            }
            // Type to averages: 1 Soft, 2 Medium, 3 Hard, 4 Inter, 5 Wet, 6 SS. A type outside 1
            // to 6 keeps the previous base lap time and wear.
            if(stint1TyreType == 1)
            {
                lapTimeStint1Base = avgLapTimeSoft;
                tyreWearStint1Base = avgTyreWearSoft;
            }
            if (stint1TyreType == 2)
            {
                lapTimeStint1Base = avgLapTimeMedium;
                tyreWearStint1Base = avgTyreWearMedium;
            }
            if (stint1TyreType == 3)
            {
                lapTimeStint1Base = avgLapTimeHard;
                tyreWearStint1Base = avgTyreWearHard;
            }
            if (stint1TyreType == 4)
            {
                lapTimeStint1Base = avgLapTimeInter;
                tyreWearStint1Base = avgTyreWearInter;
            }
            if (stint1TyreType == 5)
            {
                lapTimeStint1Base = avgLapTimeWet;
                tyreWearStint1Base = avgTyreWearWet;
            }
            if (stint1TyreType == 6)
            {
                lapTimeStint1Base = avgLapTimeSS;
                tyreWearStint1Base = avgTyreWearSS;
            }
            if (stint2TyreType == 1)
            {
                lapTimeStint2Base = avgLapTimeSoft;
                tyreWearStint2Base = avgTyreWearSoft;
            }
            if (stint2TyreType == 2)
            {
                lapTimeStint2Base = avgLapTimeMedium;
                tyreWearStint2Base = avgTyreWearMedium;
            }
            if (stint2TyreType == 3)
            {
                lapTimeStint2Base = avgLapTimeHard;
                tyreWearStint2Base = avgTyreWearHard;
            }
            if (stint2TyreType == 4)
            {
                lapTimeStint2Base = avgLapTimeInter;
                tyreWearStint2Base = avgTyreWearInter;
            }
            if (stint2TyreType == 5)
            {
                lapTimeStint2Base = avgLapTimeWet;
                tyreWearStint2Base = avgTyreWearWet;
            }
            if (stint2TyreType == 6)
            {
                lapTimeStint2Base = avgLapTimeSS;
                tyreWearStint2Base = avgTyreWearSS;
            }
            if (stint3TyreType == 1)
            {
                lapTimeStint3Base = avgLapTimeSoft;
                tyreWearStint3Base = avgTyreWearSoft;
            }
            if (stint3TyreType == 2)
            {
                lapTimeStint3Base = avgLapTimeMedium;
                tyreWearStint3Base = avgTyreWearMedium;
            }
            if (stint3TyreType == 3)
            {
                lapTimeStint3Base = avgLapTimeHard;
                tyreWearStint3Base = avgTyreWearHard;
            }
            if (stint3TyreType == 4)
            {
                lapTimeStint3Base = avgLapTimeInter;
                tyreWearStint3Base = avgTyreWearInter;
            }
            if (stint3TyreType == 5)
            {
                lapTimeStint3Base = avgLapTimeWet;
                tyreWearStint3Base = avgTyreWearWet;
            }
            if (stint3TyreType == 6)
            {
                lapTimeStint3Base = avgLapTimeSS;
                tyreWearStint3Base = avgTyreWearSS;
            }

            // The boxes are written from the fields, so text typed into a box survives only if the
            // fields hold that value.
            tb_PrepStint1End.Text = stint1end.ToString("0");
            tb_PrepStint2End.Text = stint2end.ToString("0");
            tb_PrepStint3End.Text = stint3end.ToString("0");
            tb_RacePitStopTime.Text = stintPitStopTime.ToString("0");
            // Invariant culture keeps a dot as the decimal separator whatever the user's locale.
            // For example, a fuel load of 105.5 shows as "105.50" and 0.5 as "0.50".
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("#0.00", System.Globalization.CultureInfo.InvariantCulture);
            tb_RaceFuelLoadFactor.Text = pitstopStrategyFuelFactor.ToString("#0.00", System.Globalization.CultureInfo.InvariantCulture);
            tb_RaceFuelConsumption.Text = stintFuelCons.ToString("#0.00", System.Globalization.CultureInfo.InvariantCulture);

            // Wear is shown with two decimals, while the base lap times go through
            // MainWindow.timeFormat.
            tb_PrepStint1TyreWear.Text = tyreWearStint1Base.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            tb_PrepStint1LapTime.Text = MainWindow.timeFormat(lapTimeStint1Base);
            tb_PrepStint2TyreWear.Text = tyreWearStint2Base.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            tb_PrepStint2LapTime.Text = MainWindow.timeFormat(lapTimeStint2Base);
            tb_PrepStint3TyreWear.Text = tyreWearStint3Base.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            tb_PrepStint3LapTime.Text = MainWindow.timeFormat(lapTimeStint3Base);

            tb_PrepRaceLength.Text = raceLapLength.ToString("0");

            // The rain and tyre section thresholds come from statics on MainWindow and are only
            // displayed here.
            tb_RainSectionBegin.Text = MainWindow.pRainSectionBeginThd.ToString("0");
            tb_RainSectionEnd.Text = MainWindow.pRainSectionEndThd.ToString("0");
            tb_TyreSectionBegin.Text = MainWindow.pTyreSectionBeginThd.ToString("0");
            tb_TyreSectionEnd.Text = MainWindow.pTyreSectionEndThd.ToString("0");
        }

        /// <summary>
        /// Removes a stint, never going below one, then lets UpdatePitstopStrategyNumStints rebuild
        /// the layout and rerun the simulation.
        /// </summary>
        private void button_deleteStint(object sender, MouseButtonEventArgs e)
        {
            numStints--;
            if (numStints < 1)
            {
                numStints = 1;
            }
            UpdatePitstopStrategyNumStints();
        }

        /// <summary>
        /// Shows the controls of the active stints and hides the rest, then sets the end of the
        /// last active stint to raceLapLength. Counts other than 1, 2 or 3 change no visibility and
        /// no end lap, and only rerun the simulation.
        /// </summary>
        private void UpdatePitstopStrategyNumStints()
        {
            // One stint: the stint 2 steppers, images, wear and lap time boxes, and the stint 3
            // tyre steppers are hidden, and the add icon is shown.
            if (numStints == 1)
            {
                rc_StintClose.Visibility = Visibility.Hidden;
                ic_StintClose.Visibility = Visibility.Hidden;
                lb_PrepStint2.Visibility = Visibility.Hidden;
                lb_PrepStint2Range.Visibility = Visibility.Hidden;
                ic_Stint2Minus.Visibility = Visibility.Hidden;
                rc_Stint2Minus.Visibility = Visibility.Hidden;
                ic_Stint2Plus.Visibility = Visibility.Hidden;
                rc_Stint2Plus.Visibility = Visibility.Hidden;
                tb_PrepStint2End.Visibility = Visibility.Hidden;
                ic_stint2TyreMinus.Visibility= Visibility.Hidden;
                rc_stint2TyreMinus.Visibility= Visibility.Hidden;
                ic_stint2TyrePlus.Visibility= Visibility.Hidden;
                rc_stint2TyrePlus.Visibility= Visibility.Hidden;
                ic_stint3TyreMinus.Visibility= Visibility.Hidden;
                rc_stint3TyreMinus.Visibility= Visibility.Hidden;
                ic_stint3TyrePlus.Visibility= Visibility.Hidden;
                rc_stint3TyrePlus.Visibility= Visibility.Hidden;
                img_PrepStint2.Visibility = Visibility.Hidden;
                img_PrepStint3.Visibility = Visibility.Hidden;
                lb_PrepStint2TyreWear.Visibility = Visibility.Hidden;
                tb_PrepStint2TyreWear.Visibility = Visibility.Hidden;
                tb_PrepStint3TyreWear.Visibility = Visibility.Hidden;
                ic_StintAdd.Visibility = Visibility.Visible;
                ic_stint2TyreMinus.Visibility = Visibility.Hidden;
                rc_stint2TyreMinus.Visibility = Visibility.Hidden;
                ic_stint2TyrePlus.Visibility = Visibility.Hidden;
                rc_stint2TyrePlus.Visibility = Visibility.Hidden;
                ic_stint2LapTimeMinus.Visibility = Visibility.Hidden;
                rc_stint2LapTimeMinus.Visibility = Visibility.Hidden;
                ic_stint2LapTimePlus.Visibility = Visibility.Hidden;
                rc_stint2LapTimePlus.Visibility = Visibility.Hidden;
                lb_PrepStint2LapTime.Visibility = Visibility.Hidden;
                tb_PrepStint2LapTime.Visibility = Visibility.Hidden;
                // The single stint covers the whole race: in a 52-lap race stint1end becomes 52.
                stint1end = raceLapLength;
            }
            // Two stints: the stint 2 controls and the add and close icons are shown, while every
            // stint 3 control, including its add and close icons, is hidden.
            if (numStints == 2)
            {
                rc_StintAdd.Visibility = Visibility.Visible;
                ic_StintAdd.Visibility = Visibility.Visible;
                rc_StintClose.Visibility = Visibility.Visible;
                ic_StintClose.Visibility = Visibility.Visible;
                lb_PrepStint2.Visibility = Visibility.Visible;
                lb_PrepStint2Range.Visibility = Visibility.Visible;
                ic_Stint2Minus.Visibility = Visibility.Visible;
                rc_Stint2Minus.Visibility = Visibility.Visible;
                ic_Stint2Plus.Visibility = Visibility.Visible;
                rc_Stint2Plus.Visibility = Visibility.Visible;
                tb_PrepStint2End.Visibility = Visibility.Visible;
                lb_PrepStint3.Visibility = Visibility.Hidden;
                lb_PrepStint3Range.Visibility = Visibility.Hidden;
                ic_Stint3Minus.Visibility = Visibility.Hidden;
                rc_Stint3Minus.Visibility = Visibility.Hidden;
                ic_Stint3Plus.Visibility = Visibility.Hidden;
                rc_Stint3Plus.Visibility = Visibility.Hidden;
                tb_PrepStint3End.Visibility = Visibility.Hidden;
                ic_stint2TyreMinus.Visibility = Visibility.Visible;
                rc_stint2TyreMinus.Visibility = Visibility.Visible;
                ic_stint2TyrePlus.Visibility = Visibility.Visible;
                rc_stint2TyrePlus.Visibility = Visibility.Visible;
                img_PrepStint2.Visibility = Visibility.Visible;
                lb_PrepStint2TyreWear.Visibility = Visibility.Visible;
                tb_PrepStint2TyreWear.Visibility = Visibility.Visible;
                ic_stint2LapTimeMinus.Visibility = Visibility.Visible;
                rc_stint2LapTimeMinus.Visibility = Visibility.Visible;
                ic_stint2LapTimePlus.Visibility = Visibility.Visible;
                rc_stint2LapTimePlus.Visibility = Visibility.Visible;
                lb_PrepStint2LapTime.Visibility = Visibility.Visible;
                tb_PrepStint2LapTime.Visibility = Visibility.Visible;
                rc_Stint3Close.Visibility = Visibility.Hidden;
                ic_Stint3Close.Visibility = Visibility.Hidden;
                ic_Stint3Add.Visibility = Visibility.Hidden;
                rc_Stint3Add.Visibility = Visibility.Hidden;
                ic_stint3TyreMinus.Visibility = Visibility.Hidden;
                rc_stint3TyreMinus.Visibility = Visibility.Hidden;
                ic_stint3TyrePlus.Visibility = Visibility.Hidden;
                rc_stint3TyrePlus.Visibility = Visibility.Hidden;
                img_PrepStint3.Visibility = Visibility.Hidden;
                lb_PrepStint3TyreWear.Visibility = Visibility.Hidden;
                tb_PrepStint3TyreWear.Visibility = Visibility.Hidden;
                ic_stint3LapTimeMinus.Visibility = Visibility.Hidden;
                rc_stint3LapTimeMinus.Visibility = Visibility.Hidden;
                ic_stint3LapTimePlus.Visibility = Visibility.Hidden;
                rc_stint3LapTimePlus.Visibility = Visibility.Hidden;
                rc_stint3TyrePlus.Visibility = Visibility.Hidden;
                img_PrepStint3.Visibility = Visibility.Hidden;
                lb_PrepStint3TyreWear.Visibility = Visibility.Hidden;
                tb_PrepStint3TyreWear.Visibility = Visibility.Hidden;
                lb_PrepStint3LapTime.Visibility = Visibility.Hidden;
                tb_PrepStint3LapTime.Visibility = Visibility.Hidden;
                // Stint 2 now ends the race; stint1end keeps whatever value it had.
                stint2end = raceLapLength;
            }
            // Three stints: the stint 2 add and close icons and the stint 3 add icon are hidden,
            // leaving only stint 3's close icon, so another stint cannot be added past three.
            if (numStints == 3)
            {
                rc_StintAdd.Visibility = Visibility.Hidden;
                ic_StintAdd.Visibility = Visibility.Hidden;
                ic_StintClose.Visibility = Visibility.Hidden;
                rc_StintClose.Visibility = Visibility.Hidden;
                ic_Stint3Add.Visibility = Visibility.Hidden;
                rc_Stint3Add.Visibility = Visibility.Hidden;
                rc_Stint3Close.Visibility = Visibility.Visible;
                ic_Stint3Close.Visibility = Visibility.Visible;
                
                lb_PrepStint2.Visibility = Visibility.Visible;
                lb_PrepStint2Range.Visibility = Visibility.Visible;
                ic_Stint2Minus.Visibility = Visibility.Visible;
                rc_Stint2Minus.Visibility = Visibility.Visible;
                ic_Stint2Plus.Visibility = Visibility.Visible;
                rc_Stint2Plus.Visibility = Visibility.Visible;
                tb_PrepStint2End.Visibility = Visibility.Visible;
                ic_stint2TyreMinus.Visibility = Visibility.Visible;
                rc_stint2TyreMinus.Visibility = Visibility.Visible;
                ic_stint2TyrePlus.Visibility = Visibility.Visible;
                rc_stint2TyrePlus.Visibility = Visibility.Visible;
                img_PrepStint2.Visibility = Visibility.Visible;
                lb_PrepStint2TyreWear.Visibility = Visibility.Visible;
                tb_PrepStint2TyreWear.Visibility = Visibility.Visible;
                ic_stint2LapTimeMinus.Visibility = Visibility.Visible;
                rc_stint2LapTimeMinus.Visibility = Visibility.Visible;
                ic_stint2LapTimePlus.Visibility = Visibility.Visible;
                rc_stint2LapTimePlus.Visibility = Visibility.Visible;
                lb_PrepStint2LapTime.Visibility = Visibility.Visible;
                tb_PrepStint2LapTime.Visibility = Visibility.Visible;

                lb_PrepStint3.Visibility = Visibility.Visible;
                lb_PrepStint3Range.Visibility = Visibility.Visible;
                ic_Stint3Minus.Visibility = Visibility.Visible;
                rc_Stint3Minus.Visibility = Visibility.Visible;
                ic_Stint3Plus.Visibility = Visibility.Visible;
                rc_Stint3Plus.Visibility = Visibility.Visible;
                tb_PrepStint3End.Visibility = Visibility.Visible;
                ic_stint3TyreMinus.Visibility = Visibility.Visible;
                rc_stint3TyreMinus.Visibility = Visibility.Visible;
                ic_stint3TyrePlus.Visibility = Visibility.Visible;
                rc_stint3TyrePlus.Visibility = Visibility.Visible;
                img_PrepStint3.Visibility = Visibility.Visible;
                lb_PrepStint3TyreWear.Visibility = Visibility.Visible;
                tb_PrepStint3TyreWear.Visibility = Visibility.Visible;
                ic_stint3LapTimeMinus.Visibility = Visibility.Visible;
                rc_stint3LapTimeMinus.Visibility = Visibility.Visible;
                rc_stint3LapTimePlus.Visibility = Visibility.Visible;
                ic_stint3LapTimePlus.Visibility = Visibility.Visible;
                lb_PrepStint3TyreWear.Visibility = Visibility.Visible;
                tb_PrepStint3TyreWear.Visibility = Visibility.Visible;
                lb_PrepStint3LapTime.Visibility = Visibility.Visible;
                tb_PrepStint3LapTime.Visibility = Visibility.Visible;
                // Stint 3 now ends the race; the earlier stint ends keep their values.
                stint3end = raceLapLength;
            }
            // Reruns the simulation with the new stint count and end lap.
            PitstopSimulation();
        }

        /// <summary>
        /// Adds a stint, capped at three, then rebuilds the layout through the same update as
        /// deletion.
        /// </summary>
        private void button_addStint(object sender, MouseButtonEventArgs e)
        {
            numStints++;
            if (numStints > 3)
            {
                numStints = 3;
            }
            UpdatePitstopStrategyNumStints();
        }

        private void tb_racePrep_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Fills the track combo with the names in MainWindow.trackDict and selects the current
        /// track.
        /// </summary>
        private void cmb_track_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> trackSelection = [];

            trackSelection.AddRange(MainWindow.trackDict.Values);

            if (sender is ComboBox combo)
            {
                combo.ItemsSource = trackSelection;
                // The position of m_trackId among the keys is used as an index into the list of
                // values, which lines up only while Keys and Values enumerate in the same order.
                // If the id is not found, the loop runs to the end and index equals the number of
                // tracks.
                int index = 0;
                foreach (var item in MainWindow.trackDict.Keys)
                {
                    if (item == MainWindow.m_trackId)
                    {
                        break;
                    }
                    ++index;
                }
                combo.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Looks the chosen track name back up to its id, loads that track, and rebuilds the race
        /// preparation and strategy in order.
        /// </summary>
        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox combo)
            {
                string text = combo.SelectedItem as string;
                // Reverse lookup by value: with duplicate names the first match wins. With no
                // match, for example when nothing is selected, FirstOrDefault returns the default
                // pair, and that pair's key is what gets cast.
                var KeyPair = MainWindow.trackDict.FirstOrDefault(x => x.Value == text);
                racePrepTrackId = (byte)KeyPair.Key;
                // The track is loaded before the update calls, so they read the new track's data.
                MainWindow.LoadTrack(racePrepTrackId);
                UpdateRacePrep();
                // UpdatePitstopStrategyNumStints already ends with PitstopSimulation. The final
                // call reruns it after PitstopValueUpdate and UpdatePitStopScenario have changed
                // the fields.
                UpdatePitstopStrategyPreparation();
                UpdatePitstopStrategyNumStints();
                PitstopValueUpdate();
                UpdatePitStopScenario();
                PitstopSimulation();
            }
        }

        /// <summary>
        /// Stores the combo position directly as MainWindow.m_era, then rebuilds the race
        /// preparation and strategy layout.
        /// </summary>
        private void cmb_FormulaTypesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox combo)
            {
                // Era 2 is what adds tyre code 19 to the stepper cycles above; a tyre code already
                // set is not changed here.
                MainWindow.m_era = (byte)combo.SelectedIndex;
                
                UpdateRacePrep();
                
                UpdatePitstopStrategyPreparation();
                // No separate simulation call is needed, because UpdatePitstopStrategyNumStints
                // ends with one.
                UpdatePitstopStrategyNumStints();
            }
        }       

        /// <summary>
        /// Binds the scenario choices to the combo and sets its selection from
        /// pitstopScenarioSelection.
        /// </summary>
        private void cmd_PitstopScenario_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox combo)
            {
                combo.ItemsSource = pitstopScenario;
                cmd_PitstopScenario.SelectedItem = pitstopScenarioSelection;
            }
        }

        /// <summary>
        /// Stores the chosen index and recomputes the scenario; unlike the track handler, no
        /// PitstopSimulation call follows here.
        /// </summary>
        private void cmd_PitstopScenario_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            pitstopScenarioSelection = cmd_PitstopScenario.SelectedIndex;
            UpdatePitStopScenario();
        }
    }
}
