/*
 * Handles the TabWindow's controls. These handlers clear and refill the LiveCharts line series,
 * choose the rival car, and plot its best lap against the player's. They load measurement files,
 * export track coordinates to a CSV file, and reset the player's tyre wear statistics. They also
 * feed the race start limit text boxes into MainWindow settings and refresh content when the tab
 * changes. Most state lives in static MainWindow fields (car indexes, best lap arrays, limits,
 * displayTabCycle). The measurement handlers call LoadMeasurement first and then read
 * laengeMessung1, mR_Lap_t and the world coordinate arrays it leaves in this window's fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO;
using Microsoft.Win32;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Helpers;
using LiveCharts.Wpf;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Empties both series of the usage, power and FPS charts and all four temp/fan series,
        /// then asks the five charts to redraw so the empty series show. Each collection must hold
        /// LineSeries at these indexes, or the cast yields null.
        /// </summary>
        private void Click_Clear(object sender, RoutedEventArgs e)
        {
            if ((SeriesCollectionGPUUsage[0] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionGPUUsage[0] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionGPUPower[0] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionGPUPower[0] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionCPUUsage[0] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionCPUUsage[0] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionFPS[0] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionFPS[0] as LineSeries).Values.Clear();
            }

            if ((SeriesCollectionGPUUsage[1] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionGPUUsage[1] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionGPUPower[1] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionGPUPower[1] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionCPUUsage[1] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionCPUUsage[1] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionFPS[1] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionFPS[1] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionTempFan[0] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionTempFan[0] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionTempFan[1] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionTempFan[1] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionTempFan[2] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionTempFan[2] as LineSeries).Values.Clear();
            }
            if ((SeriesCollectionTempFan[3] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionTempFan[3] as LineSeries).Values.Clear();
            }
            chart_CPUUsage.Update(false, false);
            chart_GPUUsage.Update(false, false);
            chart_GPUPower.Update(false, false);
            chart_FPS.Update(false, false);
            chart_TempFan.Update(false, false);
        }

        /// <summary>
        /// Opens the save window for the selected career season.
        /// </summary>
        private void MenuItem_SaveSeason(object sender, RoutedEventArgs e)
        {
            foreach (var selectedItem in selectedCareerItems)
            {
                // Hier hast du Zugriff auf die ausgewählten Elemente und kannst deren Eigenschaften 
                // Beispiel: Zugriff auf die SeasonId-Eigenschaft
                Console.WriteLine(selectedItem.SeasonId);
                // Each pass overwrites the field, so after the loop it holds the SeasonId of the
                // last selected item. With nothing selected it keeps its previous value.
                sessionIdSelected = selectedItem.SeasonId.ToString();
            }


            // Activate brings the save window to the front even if it was already open behind this
            // one.
            windowSaveSeasonId.Show();
            windowSaveSeasonId.Activate();
        }

        private void TabRacePrep_RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // The four race prep views are rebuilt in this order on each click.
            UpdateRacePrep();
            UpdatePitstopStrategyPreparation();
            UpdatePitstopStrategyNumStints();
            UpdatePitStopScenario();
        }

        private void WarningsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // The warnings checkbox maps directly onto the static MainWindow.pWarningsFilter flag,
            // cleared here and set in the Checked handler.
            MainWindow.pWarningsFilter = false;
        }

        private void WarningsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pWarningsFilter = true;
        }

        private void Cmd_RivalSelection_Loaded(object sender, RoutedEventArgs e)
        {
            cmd_RivalSelection.SelectedItem = 0;

        }


        private void Cmd_Rival_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index -1 means no rival is selected, for example while the item list is replaced.
            // The rival then falls back to car index 1, and neither the new-lap flag nor the best
            // times are touched.
            if (cmd_RivalSelection.SelectedIndex == -1)
            {
                MainWindow.rivalPlayerIndex = 1;
                return;
            }
            
            // The list position is used as the car index, so RivalNameItems must be ordered by car
            // index for the right rival to be read.
            MainWindow.rivalPlayerIndex = cmd_RivalSelection.SelectedIndex;
            MainWindow.triggerNewLapTimeRival = true;


            // Runs after the new-lap flag is raised, so the refreshed best times belong to the
            // newly chosen rival.
            UpdateRivalBestTimes();

        }

        private void Cmd_RivalLapSelection_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = rivalLapSelection;
            // Fills the lap choice from rivalLapSelection when the combo box is first loaded.
            cmd_RivalLapSelection.SelectedItem = 0;
        }

        private void cmd_RivalSelection_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Rival names are shown through Name, with Idx as the selected value, but the handlers
            // above read SelectedIndex rather than SelectedValue.
            cmd_RivalSelection.ItemsSource = MainWindow.RivalNameItems;
            cmd_RivalSelection.DisplayMemberPath = "Name";
            cmd_RivalSelection.SelectedValuePath = "Idx";
            
        }

        /// <summary>
        /// Reads the rival combo box, not the lap one, and stores its index without raising the
        /// new-lap flag or refreshing the best times.
        /// </summary>
        private void cmd_RivalLapSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmd_RivalSelection.SelectedIndex == -1)
            {
                MainWindow.rivalPlayerIndex = 1;
                return;
            }

            MainWindow.rivalPlayerIndex = cmd_RivalSelection.SelectedIndex;
        }

        private void btn_RivalLapCompRefresh_Click(object sender, RoutedEventArgs e)
        {

            // Rebuilds the rival comparison chart from both cars' stored best laps. Series 0 is
            // the rival and series 1 the player.
            if ((SeriesCollectionRivalComparison[0] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionRivalComparison[0] as LineSeries).Values.Clear();
            }

            if ((SeriesCollectionRivalComparison[1] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionRivalComparison[1] as LineSeries).Values.Clear();
            }

            // Sample counts of each car's best lap. They are clamped to at least 1 below so the
            // arrays are never empty and index count - 1 stays valid.
            distanceRival = MainWindow.m_s_zaehlerBestLapTime[MainWindow.rivalPlayerIndex];
            distancePersonal = MainWindow.m_s_zaehlerBestLapTime[MainWindow.m_playerCarIndex];

            if (distanceRival <= 0 ) {
                distanceRival = 1;
            }
            if (distancePersonal <= 0)
            {
                distancePersonal = 1;
            }

            double[] tProgressRiv = new double[distanceRival];
            double[] tProgressPlayer = new double[distancePersonal];
            double[] rProgressRiv = new double[distanceRival];
            double[] rProgressPlayer = new double[distancePersonal];

            int tempMaxLength;

            // Copies each car's time and lap distance rows out of the shared two-dimensional
            // arrays into one-dimensional arrays for PrepareOptimizer.
            for (int i = 0; i < distanceRival; i++)
            {
                tProgressRiv[i] = MainWindow.m_s_lapBestTime[MainWindow.rivalPlayerIndex, i];
                rProgressRiv[i] = MainWindow.m_s_BestLapDistance[MainWindow.rivalPlayerIndex, i];
            }
            for (int i = 0; i < distancePersonal; i++)
            {
                tProgressPlayer[i] = MainWindow.m_s_lapBestTime[MainWindow.m_playerCarIndex, i];
                rProgressPlayer[i] = MainWindow.m_s_BestLapDistance[MainWindow.m_playerCarIndex, i];
            }

            // The last lap distance sample is truncated to int and passed as the lap length.
            RLapTime = PrepareOptimizer(tProgressRiv, rProgressRiv, (int)MainWindow.m_s_BestLapDistance[MainWindow.rivalPlayerIndex, distanceRival - 1]);

            Console.WriteLine("Rival Distance: " + distance);

            PLapTime = PrepareOptimizer(tProgressPlayer, rProgressPlayer, (int)MainWindow.m_s_BestLapDistance[MainWindow.m_playerCarIndex, distancePersonal - 1]);

            Console.WriteLine("Personal Distance: " + distance);

            // The shorter lap sets the plotted range. Lengths above 32767 make Convert.ToInt16
            // throw OverflowException.
            tempMaxLength = Convert.ToInt16(Math.Min(tProgressRiv.Length, tProgressPlayer.Length));

            Console.WriteLine("tempMaxLength: " + tempMaxLength);

            // Plots every tenth value. For example, 4523 rival and 4480 player samples give
            // tempMaxLength 4480, so i runs 0, 10, …, 4470 and adds 448 points to each series.
            for (int i = 0; i < tempMaxLength; i += 10)
            {
                
                (SeriesCollectionRivalComparison[0] as LineSeries).Values.Add(RLapTime[i]);
            }
            for (int i = 0; i < tempMaxLength; i += 10)
            {
                (SeriesCollectionRivalComparison[1] as LineSeries).Values.Add(PLapTime[i]);
            }

            // Redraws once after both series are filled, instead of once per point.
            chart_RivalComparison.Update(false, false);


        }

        private void btn_PersonalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {
            new OpenFileDialog().Filter = "*.*|*.*";
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // The dialog opens in the measurement folder. FileName is already a full path, so
            // Path.Combine returns it unchanged.
            openFileDialog1.InitialDirectory = MainWindow.pathMeasString;
            openFileDialog1.Filter = "*.*|*.*";

            if (openFileDialog1.ShowDialog() == true)
            {
                string filename = openFileDialog1.FileName;
                string filePath = System.IO.Path.Combine(MainWindow.pathMeasString, filename);
                // LoadMeasurement fills laengeMessung1 and mR_Lap_t. If the dialog is cancelled,
                // the loop below plots whatever measurement those fields still hold.
                this.LoadMeasurement(filePath);
            }

            List<string> XR = new List<string>();

            if ((SeriesCollectionRivalComparison[0] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionRivalComparison[0] as LineSeries).Values.Clear();
            }
            // Plots every tenth sample into series 0 and builds matching x labels. With 25
            // samples, i is 0, 10 and 20, giving labels A0, A10 and A20.
            for (int i = 0; i < laengeMessung1; i += 10)
            {
                (SeriesCollectionRivalComparison[0] as LineSeries).Values.Add(mR_Lap_t[i]);
                XR.Add("A" + i);
            }
            
            // Only this handler sets the comparison chart's x labels, so the rival load reuses the
            // labels from the last personal load.
            this.xLabelRival = XR.ToArray();

            chart_RivalComparison.Update(false, false);

        }

        private void btn_RivalLoadMeasurement_Click(object sender, RoutedEventArgs e)
        {
            new OpenFileDialog().Filter = "*.*|*.*";
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = MainWindow.pathMeasString;
            openFileDialog1.Filter = "*.*|*.*";


            if (openFileDialog1.ShowDialog() == true)
            {
                string filename = openFileDialog1.FileName;
                string filePath = System.IO.Path.Combine(MainWindow.pathMeasString, filename);
                this.LoadMeasurement(filePath);
            }

            // Same steps as the personal load, but the rival measurement goes into series 1 and no
            // labels are built.
            if ((SeriesCollectionRivalComparison[1] as LineSeries).Values.Count > 0)
            {
                (SeriesCollectionRivalComparison[1] as LineSeries).Values.Clear();
            }
            for (int i = 0; i < laengeMessung1; i += 10)
            {
                (SeriesCollectionRivalComparison[1] as LineSeries).Values.Add(mR_Lap_t[i]);
            }

            chart_RivalComparison.Update(false, false);

        }

        /// <summary>
        /// Loads a measurement and writes its lap distance, world X, world Z and sector as a
        /// semicolon-separated CSV file into the measurement folder.
        /// </summary>
        private void ConvertTrackData(object sender, RoutedEventArgs e)
        {
            new OpenFileDialog().Filter = "*.*|*.*";
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = MainWindow.pathMeasString;
            openFileDialog1.Filter = "*.*|*.*";

            if (openFileDialog1.ShowDialog() == true)
            {
                string filename = openFileDialog1.FileName;
                string filePath = System.IO.Path.Combine(MainWindow.pathMeasString, filename);
                this.LoadMeasurement(filePath);
            }

            string datum = DateTime.Now.ToString("yyyyMMdd");
            // The hour and minute get two digits each, so five past nine gives 0905 and the file
            // is named by date and then time.
            String time = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");

            string saveData = datum + "_" + time + "_newTrackData.csv";

            // The assignment inside the argument replaces saveData with the full path before the
            // writer opens it.
            StreamWriter textWriteMeasurement = new StreamWriter(saveData = Path.Combine(MainWindow.pathMeasString, saveData));

            string textLine = "";
            for (int i = 0; i < laengeMessung1; i++)
            {
                // Distance and coordinates are scaled by 100 and written with the format #####,
                // which rounds to a whole number and keeps the sign. For example, -4.567 becomes
                // -457, and an exact zero becomes an empty field.
                textLine = ((mR_lapDistance[i]*100).ToString("#####")) + ";" + ((100 * m_world_x[i]).ToString("#####")) + ";" + ((100 * m_world_z[i]).ToString("#####")) + ";" + ((int)mR_sector[i]).ToString();
                // Samples whose world X is exactly 0 are left out of the file.
                if (m_world_x[i] != 0)
                {
                    textWriteMeasurement.WriteLine(textLine);
                }
            }
            // Close flushes the buffered lines and releases the file.
            textWriteMeasurement.Close();
        }

        private void btn_TyreTempReset_Click(object sender, RoutedEventArgs e)
        {
            // Zeroes laps, wear, sum, average, minimum and maximum for each of the six compounds,
            // for the player's car index only. Other cars keep their statistics.
            MainWindow.data_tyreWearHardLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearHardMax[MainWindow.m_playerCarIndex] = 0;

            MainWindow.data_tyreWearMediumLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearMediumMax[MainWindow.m_playerCarIndex] = 0;

            MainWindow.data_tyreWearSoftLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSoftMax[MainWindow.m_playerCarIndex] = 0;

            MainWindow.data_tyreWearInterLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearInterMax[MainWindow.m_playerCarIndex] = 0;

            MainWindow.data_tyreWearWetLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearWetMax[MainWindow.m_playerCarIndex] = 0;

            MainWindow.data_tyreWearSuperSoftLaps[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftWear[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftSum[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftAvrg[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftMin[MainWindow.m_playerCarIndex] = 0;
            MainWindow.data_tyreWearSuperSoftMax[MainWindow.m_playerCarIndex] = 0;
        }

        private void tbRaceControlEpmMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            int tempInt = 0;
            // Only whole numbers are accepted. Text such as "12.5" or an empty box leaves the
            // previous limit in place, and a parsed value is stored as a double.
            if (Int32.TryParse(this.tbRaceControlEpmMin.Text, out tempInt)) { MainWindow.pRaceControlEpmMin = Convert.ToDouble(tempInt); }
        }

        private void tbRaceControlEpmMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            int tempInt = 0;
            if (Int32.TryParse(this.tbRaceControlEpmMax.Text, out tempInt)) { MainWindow.pRaceControlEpmMax = Convert.ToDouble(tempInt); }
        }

        private void tbRaceControlAppMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            int tempInt = 0;
            if (Int32.TryParse(this.tbRaceControlAppMin.Text, out tempInt)) { MainWindow.pRaceControlAppMin = Convert.ToDouble(tempInt); }
        }

        /// <summary>
        /// Places the start's engine speed and throttle on the same scales as their limit marks
        /// (UpdateRacePrep), green inside the limits, red outside.
        /// </summary>
        private void UpdateRaceControlMargins()
        {
            double rpm = MainWindow.raceStart.Rpm, throttle = MainWindow.raceStart.Throttle;
            // Both values map onto 150 pixels above a 20-pixel base. For example, 10400 rpm gives
            // 20 + 10400 × 150 / 13000 = 140, and 60 % throttle gives 20 + 90 = 110.
            recRaceControlEpm.Margin = new Thickness(12.0, 0.0, 0.0, 20.0 + (rpm * 150.0 / 13000.0));
            recRaceControlApp.Margin = new Thickness(252.0, 0.0, 0.0, 20.0 + (throttle * 150.0 / 100.0));
            // Both limits are inclusive, so a value equal to either bound is still shown green.
            recRaceControlEpm.Fill = rpm >= MainWindow.pRaceControlEpmMin && rpm <= MainWindow.pRaceControlEpmMax ? Brushes.LightGreen : Brushes.Red;
            recRaceControlApp.Fill = throttle >= MainWindow.pRaceControlAppMin && throttle <= MainWindow.pRaceControlAppMax ? Brushes.LightGreen : Brushes.Red;
        }

        private void tbRaceControlAppMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            int tempInt = 0;
            // Same whole-number parsing as the other three limit boxes, here for the maximum
            // throttle.
            if (Int32.TryParse(this.tbRaceControlAppMax.Text, out tempInt)) { MainWindow.pRaceControlAppMax = Convert.ToDouble(tempInt); }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Writing the stored limits into the text boxes also fires their TextChanged handlers,
            // which parse the text back into the same settings.
            tbRaceControlEpmMin.Text = MainWindow.pRaceControlEpmMin.ToString();
            tbRaceControlEpmMax.Text = MainWindow.pRaceControlEpmMax.ToString();
            tbRaceControlAppMin.Text = MainWindow.pRaceControlAppMin.ToString();
            tbRaceControlAppMax.Text = MainWindow.pRaceControlAppMax.ToString();
            resetLapComp();

            // Without the pit stop strategy, its save, export, import and reload controls and the
            // scenario combo box are hidden. Hidden still reserves their layout space, unlike
            // Collapsed.
            if (showPitStopStrategy == false)
            {
                rc_saveSettings.Visibility = Visibility.Hidden;
                ic_saveSettings.Visibility = Visibility.Hidden;
                rc_export.Visibility = Visibility.Hidden;
                ic_export.Visibility = Visibility.Hidden;
                rc_import.Visibility = Visibility.Hidden;
                ic_import.Visibility = Visibility.Hidden;
                rc_reload.Visibility = Visibility.Hidden;
                ic_reload.Visibility = Visibility.Hidden;
                cmd_PitstopScenario.Visibility = Visibility.Hidden;
            }
        }

        private void tab_info_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            // SelectionChanged also bubbles up from combo boxes inside the tabs. Only events
            // raised by a TabControl update displayTabCycle.
            if (e.Source is TabControl)
            {
                // The tabs stand in the order of their screen update numbers, so a tab chosen by
                // the hot key, or moved to when its tab is hidden, is refreshed as a clicked one.
                MainWindow.displayTabCycle = tab_info.SelectedIndex;
                TabItem tab = tab_info.SelectedItem as TabItem;
                if (tab is not null)
                {
                    if (tab.Header.ToString() == "RacePrep")
                    {   
                        // RacePrep always maps to screen update number 9, whatever its tab
                        // position.
                        MainWindow.displayTabCycle = 9;
                        int i = -1;
                        int n = 0;
                        // Finds the position of the current track among the trackDict keys. This
                        // matches the combo entry only if the combo lists tracks in the same key
                        // order. An unknown track leaves i at -1, which clears the selection.
                        foreach (int q in MainWindow.trackDict.Keys)
                        {
                            if (q == MainWindow.m_trackId)
                            {
                                i = n;
                                break;
                            }
                            n++;
                        }
                        // racePrepTrackId is set before the combo index changes.
                        racePrepTrackId = MainWindow.m_trackId;
                        this.cmb_trackRacePrep.SelectedIndex = i;

                    }
                }
            }
            // This check sits outside the TabControl test, so a bubbled child selection also
            // refreshes the tyre charts while displayTabCycle is 4. Unlike the other redraws here,
            // these pass true as the second Update argument.
            if (MainWindow.displayTabCycle == 4)
            {
                myChartTyreWear.Update(false, true);
                myChartTyreTemp.Update(false, true);
            }
            if (MainWindow.displayTabCycle == 9)
            {
                // Because the RacePrep branch sets 9, choosing that tab always rebuilds the race
                // preparation view.
                UpdateRacePrep();
            }
        }
    }
}
