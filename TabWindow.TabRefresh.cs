/*
 * Refreshes a secondary telemetry window from static state held on MainWindow: career identifiers,
 * a top-speed ranking, a rival comparison table with a lap-time chart, and a tyre-set grid with a
 * weather forecast chart. Each Update method rebuilds its controls from scratch by clearing
 * children, lists or chart series first. It then increments a counter on MainWindow and hands off
 * to a matching live-update method. Closing the window is cancelled and turned into hiding.
 * Clicking a list column header toggles the top-speed source, and clicking a row maps that row's
 * position to a car index for MainWindow.UpdateStats.
 */
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Runs only when a close is not cancelled; it collapses the window and clears
        /// MainWindow.pTab, the same flag the Closing handler clears.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            MainWindow.pTab = false;
        }

        /// <summary>
        /// Cancelling the close keeps this window instance alive, so its controls and chart series
        /// still exist when it is shown again and the Update methods can keep writing to them.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Hide instead of closing
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
            MainWindow.pTab = false; ;
        }

        /// <summary>
        /// Each of the five labels gets a localized caption from rows 4 to 8 of
        /// langOptionsTabWindowCareer, in the column picked by MainWindow.pLanguage, followed by a
        /// space and a value. It writes through MainWindow.windowTab rather than through this
        /// instance.
        /// </summary>
        public void UpdateTabCareer()
        {
            MainWindow.windowTab.lb_seasonId.Content = MainWindow.langOptionsTabWindowCareer[4, MainWindow.pLanguage] + " " + MainWindow.m_seasonLinkIdentifier.ToString();
            MainWindow.windowTab.lb_weekendId.Content = MainWindow.langOptionsTabWindowCareer[5, MainWindow.pLanguage] + " " + MainWindow.m_weekendLinkIdentifier.ToString();
            MainWindow.windowTab.lb_sessionId.Content = MainWindow.langOptionsTabWindowCareer[6, MainWindow.pLanguage] + " " + MainWindow.m_sessionLinkIdentifier.ToString();
            // The AI difficulty value is printed as is with " %" appended, e.g. 85 becomes "85 %".
            MainWindow.windowTab.lb_aiDiff.Content = MainWindow.langOptionsTabWindowCareer[7, MainWindow.pLanguage] + " " + MainWindow.m_aiDifficulty.ToString() + " %";
            // TT_DistanceDriven is divided by 1000 and shown with one decimal, e.g. 12340 becomes
            // "12.3 km".
            MainWindow.windowTab.lb_kmDriven.Content = MainWindow.langOptionsTabWindowCareer[8, MainWindow.pLanguage] + " " + (MainWindow.TT_DistanceDriven / 1000.0).ToString("0.0") + " km";
        }

        /// <summary>
        /// Builds one entry per car for the first m_num_cars_calc slots, sorts by top speed,
        /// renumbers, and binds the result to lst_raceStatsTab; then increments tab8WindowCounter
        /// and calls UpdateStatisticLive.
        /// </summary>
        public void UpdateTab()
        {
            float pDuration = (999.9f);

            // pTopSpeedSource picks the array: true reads m_car_topSpeedF1, false reads
            // m_car_topSpeed. The header click handler reports true as the "Codemasters" source.
            if (pTopSpeedSource)
            {
                for (int i = 0; i < MainWindow.m_num_cars_calc; i++)
                {

                    if (MainWindow.m_car_topSpeedF1[i] < pDuration)
                    {
                        pDuration = MainWindow.m_car_topSpeedF1[i];
                    }
                }
                // Clearing before the refill keeps the list at exactly one entry per car on every
                // refresh; the Count test only skips clearing an empty list.
                if (topSpeedInfoTable.Count > 0)
                {
                    topSpeedInfoTable.Clear();
                }
                for (int pos = 0; pos < MainWindow.m_num_cars_calc; pos++)
                {
                    string topSpeedPassend = "";
                    // The "##0" format rounds to a whole number with no decimals, e.g. 312.6
                    // becomes "313". topSpeedSort keeps the raw float, so ordering is numeric and
                    // not by string.
                    topSpeedPassend = MainWindow.m_car_topSpeedF1[pos].ToString("##0");
                    // DriverPos holds the car slot here only until the renumbering after the sort.
                    // The name is found through m_driverIdAbr[pos] as an index into driverName.
                    topSpeedInfoTable.Add(new TopSpeed { DriverPos = pos, DriverName = MainWindow.driverName[MainWindow.m_driverIdAbr[pos]], topSpeed = topSpeedPassend, topSpeedSort = MainWindow.m_car_topSpeedF1[pos] });
                }
            }
            else
            {
                for (int i = 0; i < MainWindow.m_num_cars_calc; i++)
                {

                    if (MainWindow.m_car_topSpeed[i] < pDuration)
                    {
                        pDuration = MainWindow.m_car_topSpeed[i];
                    }
                }
                if (topSpeedInfoTable.Count > 0)
                {
                    topSpeedInfoTable.Clear();
                }
                for (int pos = 0; pos < MainWindow.m_num_cars_calc; pos++)
                {
                    string topSpeedPassend = "";
                    topSpeedPassend = MainWindow.m_car_topSpeed[pos].ToString("##0");
                    topSpeedInfoTable.Add(new TopSpeed { DriverPos = pos, DriverName = MainWindow.driverName[MainWindow.m_driverIdAbr[pos]], topSpeed = topSpeedPassend, topSpeedSort = MainWindow.m_car_topSpeed[pos] });
                }
            }
            // OrderByDescending is a stable sort, so cars with equal top speed keep their slot
            // order. A new ObservableCollection is created on every call, so ItemsSource is
            // reassigned instead of the old collection being changed.
            topSpeedInfoTableSorted = new System.Collections.ObjectModel.ObservableCollection<TopSpeed>(topSpeedInfoTable.OrderByDescending(x => x.topSpeedSort));
            for (int pos = 0; pos < topSpeedInfoTableSorted.Count; pos++)
            {
                // Replaces the slot index with a 1-based rank. For example, speeds 320, 315 and
                // 318 in slots 0, 1 and 2 become ranks 1, 3 and 2.
                topSpeedInfoTableSorted.ElementAt(pos).DriverPos = pos + 1;
            }
            lst_raceStatsTab.ItemsSource = topSpeedInfoTableSorted;

            // Counts how many times this tab has been refreshed.
            MainWindow.tab8WindowCounter = MainWindow.tab8WindowCounter + 1;
            UpdateStatisticLive();
        }

        /// <summary>
        /// Rebuilds the rival table as monospaced text rows in myRivalComp. It redraws the lap-time
        /// chart only when a new-lap trigger is set, syncs the rival combo box, and then calls
        /// UpdateRivalLive with the same player index.
        /// </summary>
        public void UpdateTabRival(int tempPlayerIndex)
        {
            //rival info - start

            //draw the table
            float x1 = 0.0f;
            // The header sits at top margin 10, and data row i sits at 27 + 20·i. For example, the
            // fourth row (i = 3) is at 87.
            float y = 27f;
            float offsetY = 20f;
            // Removing every child first stops repeated refreshes from stacking new labels over
            // the old ones.
            myRivalComp.Children.Clear();

            Label Label10001 = new Label();
            // Consolas is monospaced, so the PadRight widths below line up into columns, and the
            // spacing in the header text matches those widths.
            Label10001.FontFamily = new FontFamily("Consolas");
            Label10001.FontSize = 14;
            Label10001.Height = 30;
            Label10001.Width = 1000;
            Label10001.HorizontalAlignment = HorizontalAlignment.Left;
            Label10001.VerticalAlignment = VerticalAlignment.Top;
            Label10001.VerticalContentAlignment = VerticalAlignment.Center;
            Label10001.HorizontalContentAlignment = HorizontalAlignment.Left;
            Label10001.Content = "Pos Name                    Best Lap   Last Lap  Stops Tyre TyreWear  ERS     Fuel   FWDL   FWDR   RWD   P   #W  #CW #UDT #USG";
            Label10001.Foreground = System.Windows.Media.Brushes.Yellow;
            Label10001.Margin = new Thickness(x1, 10, 0, 0);
            myRivalComp.Children.Add(Label10001);

            //records
            for (int i = 0; i < MainWindow.m_numCars; i++)
            {

                Label Label10002 = new Label();
                Label10002.FontFamily = new FontFamily("Consolas");
                Label10002.FontSize = 14;
                Label10002.Height = 30;
                Label10002.Width = 1000;
                Label10002.HorizontalAlignment = HorizontalAlignment.Left;
                Label10002.VerticalAlignment = VerticalAlignment.Top;
                Label10002.VerticalContentAlignment = VerticalAlignment.Center;
                Label10002.HorizontalContentAlignment = HorizontalAlignment.Left;

                int racenumber = MainWindow.m_racenumber[MainWindow.m_Platz_ID[i + 1]];
                // Names are cut to at most 20 characters and then padded to exactly 20, so a
                // 25-character name loses its last 5. Rows are read by 1-based position (i + 1),
                // with some columns indexed through m_Platz_ID and others through m_Platz.
                string driverAbr = MainWindow.driverName[MainWindow.m_Platz_ID[i + 1]].Substring(0, Math.Min(MainWindow.driverName[MainWindow.m_Platz_ID[i + 1]].Length, 20)).PadRight(20, ' ');
                // timeFormat output is padded to at least 8 characters. A longer string is not
                // cut, so it shifts every later column in that row to the right.
                string recorded = MainWindow.timeFormat(MainWindow.temp_bestLap[(MainWindow.m_Platz[i + 1])]).PadRight(8, ' ');
                string recorded2 = MainWindow.timeFormat(MainWindow.temp_lastLap[(MainWindow.m_Platz[i + 1])]).PadRight(8, ' ');
                string stopsValue = MainWindow.data_stops[MainWindow.m_Platz[i + 1]].ToString("0").PadRight(4, ' ');
                string recorded5 = (MainWindow.mTyre[MainWindow.m_tyreVisualCompound[(MainWindow.m_Platz[i + 1])]]).PadRight(4, ' ');

                string recorded3 = (MainWindow.data_tyreWearWorstLife[MainWindow.m_Platz_ID[i + 1]].ToString("0.0") + " %").PadRight(8, ' ');
                // data_energy is divided by 40000 and shown without decimals, e.g. 2000000 becomes
                // "50 %". The padding on the next line keeps the column 5 wide.
                string recorded4 = (MainWindow.data_energy[MainWindow.m_Platz_ID[i + 1]]/ 40000.0f).ToString("0") + " %";
                recorded4 = recorded4.PadRight(5, ' ');
                // Fuel is shown with one decimal and padded to 5, e.g. 3.27 becomes "3.3  ".
                string recorded5b = MainWindow.data_fuelAct[MainWindow.m_Platz[i + 1]].ToString("0.0").PadRight(5, ' ');
                string frontWingDamageL = (MainWindow.data_frontWingDamageL[MainWindow.m_Platz_ID[i + 1]].ToString("0") + " %").PadRight(5, ' ');
                string frontWingDamageR = (MainWindow.data_frontWingDamageR[MainWindow.m_Platz_ID[i + 1]].ToString("0") + " %").PadRight(5, ' ');
                string RWD = (MainWindow.data_rearWingDamage[MainWindow.m_Platz_ID[i + 1]].ToString("0") + " %").PadRight(5, ' ');

                // The penalty and warning counts are printed as whole numbers and padded to 3
                // characters, so values of up to three digits stay within their column.
                string pen_time_this = MainWindow.data_timePena[MainWindow.m_Platz_ID[i + 1]].ToString("0").PadRight(3, ' ');
                string warnings = MainWindow.data_numWarnings[MainWindow.m_Platz_ID[i + 1]].ToString("0").PadRight(3, ' ');
                string CornerWarnings = MainWindow.data_numCornerWarnings[MainWindow.m_Platz_ID[i + 1]].ToString("0").PadRight(3, ' ');
                string UnscerverdDTPenalties = MainWindow.data_numUnserverdDTPens[MainWindow.m_Platz_ID[i + 1]].ToString("0").PadRight(3, ' ');
                string UnscerverdSGPenalties = MainWindow.data_numUnserverdSGPens[MainWindow.m_Platz_ID[i + 1]].ToString("0").PadRight(3, ' ');

                // The order of this concatenation must match the header columns. Changing a pad
                // width or a separator here means the header spacing has to change with it.
                Label10002.Content = (i + 1).ToString().PadRight(2, ' ') + "  " + driverAbr + "    " + recorded + "   " + recorded2 + "  " + stopsValue + "  " + recorded5 + " " + recorded3 + "  " + recorded4 + "   " + recorded5b + "  " + frontWingDamageL + "  " + frontWingDamageR + "  " + RWD + " " + pen_time_this + " " + warnings + " " + CornerWarnings + " " + UnscerverdDTPenalties + "  " + UnscerverdSGPenalties;

                // A driverTelemetry value of exactly 1 colours the row light green; any other
                // value leaves it yellow, like the header.
                if (MainWindow.driverTelemetry[MainWindow.m_Platz_ID[i + 1]] == 1)
                {
                    Label10002.Foreground = System.Windows.Media.Brushes.LightGreen;
                }
                else
                {
                    Label10002.Foreground = System.Windows.Media.Brushes.Yellow;
                }

                // Uses the row layout computed above, with every row starting at the left margin
                // x1.
                Label10002.Margin = new Thickness(x1, y + (i * offsetY), 0, 0);
                myRivalComp.Children.Add(Label10002);
            }
            // Counts refreshes of the rival tab and snapshots the current counterUDP value into
            // counterUDPTabRival.
            MainWindow.tabRivalWindowCounter = MainWindow.tabRivalWindowCounter + 1;
            MainWindow.counterUDPTabRival = MainWindow.counterUDP;


            //plot the graph - Start
            double maxY = 30.0;
            double minY = 300.0;
            // The chart is rebuilt only when a personal or rival new-lap trigger is set. Otherwise
            // the series and axes keep their earlier values.
            if (MainWindow.triggerNewLapTimePersonal || MainWindow.triggerNewLapTimeRival)
            {
                // Series 0 holds the rival's lap times and series 1 holds the player's. Both are
                // emptied before they are refilled.
                if (SeriesCollectionRivalLapTimes[0].Values.Count > 0)
                    SeriesCollectionRivalLapTimes[0].Values.Clear();

                if (SeriesCollectionRivalLapTimes[1].Values.Count > 0)
                    SeriesCollectionRivalLapTimes[1].Values.Clear();

              
                //plot the player
                for (int i = 1; i <= MainWindow.data_lap[tempPlayerIndex]; i++)
                {

                    // maxY collects the largest lap time, starting from 30, and minY collects
                    // the smallest, starting from 300. A lap outside 30–300 only widens the range.
                    if (MainWindow.data_lapTime[MainWindow.m_playerCarIndex, i] > maxY)
                        maxY = MainWindow.data_lapTime[MainWindow.m_playerCarIndex, i];

                    if (MainWindow.data_lapTime[MainWindow.m_playerCarIndex, i] < minY)
                        minY = MainWindow.data_lapTime[MainWindow.m_playerCarIndex, i];
                    

                    // Lap times are stored per car row with 1-based lap numbers, so laps 1 through
                    // data_lap are read inclusive. The loop count comes from tempPlayerIndex,
                    // while the times come from the m_playerCarIndex row.
                    SeriesCollectionRivalLapTimes[1].Values.Add(MainWindow.data_lapTime[MainWindow.m_playerCarIndex, i]);
                }
              
                //plot the rival
                for (int i = 1; i <= MainWindow.data_lap[MainWindow.rivalPlayerIndex]; i++)
                {

                    // The rival's laps widen the same minY and maxY that the player's laps set.
                    if (MainWindow.data_lapTime[MainWindow.rivalPlayerIndex, i] > maxY)
                        maxY = MainWindow.data_lapTime[MainWindow.rivalPlayerIndex, i];

                    if (MainWindow.data_lapTime[MainWindow.rivalPlayerIndex, i] < minY)
                        minY = MainWindow.data_lapTime[MainWindow.rivalPlayerIndex, i];
                    

                    // The rival points are added in lap order, so point n on the chart is lap n +
                    // 1.
                    SeriesCollectionRivalLapTimes[0].Values.Add(MainWindow.data_lapTime[MainWindow.rivalPlayerIndex, i]);
                }

                // Adds 2 of padding on each side of the range. For example, laps from 88.4 to 95.1
                // give an axis from 86.4 to 97.1.
                myChartRivalLapTime.AxisY[0].MinValue = minY - 2;
                myChartRivalLapTime.AxisY[0].MaxValue = maxY + 2;

                // The x-axis step depends only on the rival's lap count: under 25 laps labels
                // every lap, and 25 or more labels every fifth lap.
                if (MainWindow.data_lap[MainWindow.rivalPlayerIndex] < 25)
                {
                    myChartRivalLapTime.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                    {
                        Step = 1
                    };
                }
                else
                {
                    myChartRivalLapTime.AxisX[0].Separator = new LiveCharts.Wpf.Separator
                    {
                        Step = 5
                    };
                }


                // Both triggers are reset after the redraw, so the chart is not rebuilt again
                // until a new lap sets one of them.
                MainWindow.triggerNewLapTimePersonal = false;
                MainWindow.triggerNewLapTimeRival = false;
            }

            // The rival's car index is used directly as the combo box item index, and
            // SelectedIndex is set only when that index has changed since the last call, not on
            // every refresh.
            if (MainWindow.rivalPlayerIndex != MainWindow.rivalPlayerIndex_old)
            {
                cmd_RivalSelection.SelectedIndex = (MainWindow.rivalPlayerIndex);
            }

            // Storing the current index makes the comparison above a change check on the next
            // call.
            MainWindow.rivalPlayerIndex_old = MainWindow.rivalPlayerIndex;

            // Hands off to UpdateRivalLive after the table and chart are done.
            UpdateRivalLive(tempPlayerIndex);
        }
        /// <summary>
        /// Draws 20 tyre-set columns for the player car's m_car_data12 entry, then refills the
        /// three forecast series from samples that match the current session. It then updates the
        /// strategy counters and calls UpdateStrategyLive.
        /// </summary>
        public void UpdateTabTyre()
        {
            //draw tyre grid - start
            float x1 = 0;
            // Column i starts at x = 70·i. For example, tyre set 5 (i = 4) is at 280. Elements are
            // 55 or 60 wide, which leaves a gap between columns.
            float offsetX = 70f;
            // Clearing first stops each refresh from piling new controls onto the previous grid.
            myTyreGrid.Children.Clear();
            // The grid always shows exactly 20 tyre sets, indexed 0 to 19 in m_tyreSetData.
            for (int i = 0; i < 20; i++)
            {
                //highlight current tyre
                if (i == MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_fittedIdx)
                {
                    // The fitted set gets a faint dark-gray 55×170 rectangle behind its whole
                    // column. It is added before that column's other elements, so they draw over
                    // it.
                    System.Windows.Shapes.Rectangle Rect3 = new System.Windows.Shapes.Rectangle();
                    Rect3.Width = 55;
                    Rect3.Height = 170;
                    Rect3.VerticalAlignment = VerticalAlignment.Top;
                    Rect3.HorizontalAlignment = HorizontalAlignment.Left;
                    Rect3.Fill = System.Windows.Media.Brushes.DarkGray;
                    Rect3.Opacity = 0.2;
                    Rect3.Margin = new Thickness(x1 + (i * offsetX), 0, 0, 0);
                    myTyreGrid.Children.Add(Rect3);
                }
                //visual tyre nr
                Label Label1000loop = new Label();
                Label1000loop.FontFamily = MainWindow.TeamTelemetryFont;
                Label1000loop.FontSize = 12;
                Label1000loop.Height = 30;
                Label1000loop.Width = 55;
                Label1000loop.HorizontalAlignment = HorizontalAlignment.Left;
                Label1000loop.VerticalAlignment = VerticalAlignment.Top;
                Label1000loop.VerticalContentAlignment = VerticalAlignment.Center;
                Label1000loop.HorizontalContentAlignment = HorizontalAlignment.Center;
                // Sets are shown 1-based, so index 0 is labelled "Tyre 1".
                Label1000loop.Content = "Tyre " + (i + 1);
                Label1000loop.Foreground = System.Windows.Media.Brushes.Yellow;
                Label1000loop.Margin = new Thickness(x1 + (i * offsetX), 0, 0, 0);
                myTyreGrid.Children.Add(Label1000loop);

                //visual tyre recommend session
                Label Label1001loop = new Label();
                Label1001loop.FontFamily = MainWindow.TeamTelemetryFont;
                Label1001loop.FontSize = 18;
                Label1001loop.Height = 30;
                Label1001loop.Width = 55;
                Label1001loop.HorizontalAlignment = HorizontalAlignment.Left;
                Label1001loop.VerticalAlignment = VerticalAlignment.Top;
                Label1001loop.VerticalContentAlignment = VerticalAlignment.Center;
                Label1001loop.HorizontalContentAlignment = HorizontalAlignment.Center;
                // The set's m_recommendedSession value is used as an index into mSession4 to get
                // the text shown.
                Label1001loop.Content = MainWindow.mSession4[MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_recommendedSession];
                Label1001loop.Foreground = System.Windows.Media.Brushes.CornflowerBlue;
                // Vertical offsets inside a column are 0 for the number, 17 for the session, 40
                // for the image, 84 for the compound, 100 for wear, 120 for life and 142 for the
                // delta.
                Label1001loop.Margin = new Thickness(x1 + (i * offsetX), 17, 0, 0);
                Label1001loop.ToolTip = "Recommended Session";
                myTyreGrid.Children.Add(Label1001loop);

                // The visual compound value picks the image URI from mTyreImg.
                int tyreIdInsert = MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_visualTyreCompound;

                System.Windows.Controls.Image TireImage1loop = new System.Windows.Controls.Image();
                BitmapImage bitMapimage01A;
                bitMapimage01A = new BitmapImage();
                // UriSource has to be set between BeginInit and EndInit for the BitmapImage to
                // load it. A new image object is built for every set on every refresh.
                bitMapimage01A.BeginInit();
                bitMapimage01A.UriSource = MainWindow.mTyreImg[tyreIdInsert];
                bitMapimage01A.EndInit();

                TireImage1loop.Source = bitMapimage01A;
                TireImage1loop.Width = 55;
                TireImage1loop.Height = 55;
                TireImage1loop.HorizontalAlignment = HorizontalAlignment.Left;
                TireImage1loop.VerticalAlignment = VerticalAlignment.Top;
                TireImage1loop.Stretch = System.Windows.Media.Stretch.Uniform;
                // A set with m_available equal to 0 is faded to 0.2 opacity, and any other value
                // shows it fully opaque.
                if (MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_available == 0)
                {
                    TireImage1loop.Opacity = 0.2;
                }
                else
                {
                    TireImage1loop.Opacity = 1.0f;
                }
                TireImage1loop.Margin = new Thickness(x1 + (i * offsetX), 40, 0, 0);
                myTyreGrid.Children.Add(TireImage1loop);

                //visual tyre  wear
                Label Label1011loop = new Label();
                Label1011loop.FontFamily = MainWindow.TeamTelemetryFont;
                Label1011loop.FontSize = 16;
                Label1011loop.Height = 30;
                Label1011loop.Width = 55;
                Label1011loop.HorizontalAlignment = HorizontalAlignment.Left;
                Label1011loop.VerticalAlignment = VerticalAlignment.Top;
                Label1011loop.VerticalContentAlignment = VerticalAlignment.Center;
                Label1011loop.HorizontalContentAlignment = HorizontalAlignment.Center;
                // Wear is shown as the raw value followed by " %".
                Label1011loop.Content = MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_wear + " %";
                Label1011loop.Foreground = System.Windows.Media.Brushes.LightGray;
                Label1011loop.Margin = new Thickness(x1 + (i * offsetX), 100, 0, 0);
                myTyreGrid.Children.Add(Label1011loop);

                //visual tyre  wearable life
                Label Label1012loop = new Label();
                Label1012loop.FontFamily = MainWindow.TeamTelemetryFont;
                Label1012loop.FontSize = 14;
                Label1012loop.Height = 30;
                Label1012loop.Width = 55;
                Label1012loop.HorizontalAlignment = HorizontalAlignment.Left;
                Label1012loop.VerticalAlignment = VerticalAlignment.Top;
                Label1012loop.VerticalContentAlignment = VerticalAlignment.Center;
                Label1012loop.HorizontalContentAlignment = HorizontalAlignment.Center;
                // Shows m_lifeSpan and m_usableLife separated by " / ", e.g. "3 / 5".
                Label1012loop.Content = MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_lifeSpan + " / " + MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_usableLife;
                Label1012loop.Foreground = System.Windows.Media.Brushes.LightGray;
                Label1012loop.Margin = new Thickness(x1 + (i * offsetX), 120, 0, 0);
                Label1012loop.ToolTip = "Lifespan / usable Life";
                myTyreGrid.Children.Add(Label1012loop);

                //visual tyre type
                Label Label1010loop = new Label();
                Label1010loop.FontFamily = MainWindow.TeamTelemetryFont;
                Label1010loop.FontSize = 12;
                Label1010loop.Height = 30;
                Label1010loop.Width = 55;
                Label1010loop.HorizontalAlignment = HorizontalAlignment.Left;
                Label1010loop.VerticalAlignment = VerticalAlignment.Top;
                Label1010loop.VerticalContentAlignment = VerticalAlignment.Center;
                Label1010loop.HorizontalContentAlignment = HorizontalAlignment.Center;

                string actualTyre = MainWindow.mTyreCompound[MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_actualTyreCompound];
                string actualTyreTooltip = "";

                // A temperature tooltip is built only when the compound's minimum threshold is
                // above 0. Otherwise the tooltip stays an empty string.
                if ((MainWindow.mTyreCompoundThresMin[MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_actualTyreCompound]) > 0)
                {
                    // The tooltip joins the minimum and maximum thresholds for the actual
                    // compound, e.g. 90 and 110 give "90-110 °C".
                    actualTyreTooltip = MainWindow.mTyreCompoundThresMin[MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_actualTyreCompound] + "-" + MainWindow.mTyreCompoundThresMax[MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_actualTyreCompound] + " °C";
                }

                Label1010loop.Content = actualTyre;
                Label1010loop.ToolTip = actualTyreTooltip;
                Label1010loop.Foreground = System.Windows.Media.Brushes.Yellow;
                Label1010loop.Margin = new Thickness(x1 + (i * offsetX), 84, 0, 0);
                myTyreGrid.Children.Add(Label1010loop);


                //visual tyre laptime delta to fitted
                Label Label1013loop = new Label();
                Label1013loop.FontFamily = MainWindow.TeamTelemetryFont;
                Label1013loop.FontSize = 12;
                Label1013loop.Height = 30;
                Label1013loop.Width = 60;
                Label1013loop.HorizontalAlignment = HorizontalAlignment.Left;
                Label1013loop.VerticalAlignment = VerticalAlignment.Top;
                Label1013loop.VerticalContentAlignment = VerticalAlignment.Center;
                Label1013loop.HorizontalContentAlignment = HorizontalAlignment.Center;
                // The delta is cast to double and divided by 1000, so the fraction is kept: 1250
                // is passed as 1.25, not 1.
                string laptimeDeltaFormat = MainWindow.timeFormatDeltaW1(((double)MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_lapDeltaTime / 1000));
                Label1013loop.Content = laptimeDeltaFormat;

                // A negative delta (this set is faster) shows light green, and zero or positive
                // shows red.
                if (MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_tyreSetData[i].m_lapDeltaTime < 0)
                {
                    Label1013loop.Foreground = System.Windows.Media.Brushes.LightGreen;
                }
                else
                {
                    Label1013loop.Foreground = System.Windows.Media.Brushes.Red;
                }
                Label1013loop.Margin = new Thickness(x1 + (i * offsetX), 142, 0, 0);

                //hide laptimedelta value of current fitted tyre
                if (i == MainWindow.m_car_data12[MainWindow.m_playerCarIndex].m_fittedIdx)
                {
                    // The fitted set's own delta is blanked after its colour is chosen. The label
                    // is still added, so the column layout stays the same.
                    Label1013loop.Content = "";
                }
                myTyreGrid.Children.Add(Label1013loop);
            }

            //weather - start

            //plot the graph
            if (SeriesCollectionRainPredictionInfo[0].Values.Count > 0)
                SeriesCollectionRainPredictionInfo[0].Values.Clear();

            // The three forecast series hold track temperature, air temperature and rain
            // percentage, in that order.
            if (SeriesCollectionRainPredictionInfo[1].Values.Count > 0)
                SeriesCollectionRainPredictionInfo[1].Values.Clear();

            if (SeriesCollectionRainPredictionInfo[2].Values.Count > 0)
                SeriesCollectionRainPredictionInfo[2].Values.Clear();

            // j counts accepted samples. Only the first 9 of the 57 slots whose session type
            // equals the current m_sessionType are plotted, and later matches are skipped.
            int j = 0;
            for (int i = 0; i < 57; i++)
            {
                if ((MainWindow.m_weatherForecastSample[i].m_sessionType == MainWindow.m_sessionType) && (j< 9))
                {
                    SeriesCollectionRainPredictionInfo[0].Values.Add((double)MainWindow.m_weatherForecastSample[i].m_trackTemperature);
                    SeriesCollectionRainPredictionInfo[1].Values.Add((double)MainWindow.m_weatherForecastSample[i].m_airTemperature);
                    SeriesCollectionRainPredictionInfo[2].Values.Add((double)MainWindow.m_weatherForecastSample[i].m_rainPercentage);
                    // LabelsX is written at indexes 0 to 8, so it needs at least 9 entries. Each
                    // label is the sample's time offset as text.
                    LabelsX[j] = MainWindow.m_weatherForecastSample[i].m_timeOffset.ToString();
                    j++;
                    // Once j reaches 9 it stays there, and the j < 9 test above then rejects every
                    // further sample.
                    if (j >= 9) j = 9;
                }
            }
            //weather - end
            MainWindow.tabStrategyWindowCounter = MainWindow.tabStrategyWindowCounter + 1;
            // Snapshots the current counterUDP value for the strategy tab, the same way the rival
            // tab does.
            MainWindow.counterUDPTabStrategy = MainWindow.counterUDP;
            UpdateStrategyLive();

        }
        /// <summary>
        /// Each header click toggles pTopSpeedSource, logs the new source in lb_radioMsg, and
        /// redraws the top-speed list at once.
        /// </summary>
        private void lvUsersColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            pTopSpeedSource = !pTopSpeedSource;

            if (pTopSpeedSource)
            {
                // Each log line is prefixed with the local time in long time format.
                lb_radioMsg.Items.Add(DateTime.Now.ToLongTimeString() + ": Top Speed source changed to Codemasters");
                if (tab_info.SelectedIndex == 0)
                {
                    // The newest line is selected and scrolled into view only when tab_info is on
                    // its first tab.
                    lb_radioMsg.SelectedIndex = lb_radioMsg.Items.Count - 1;
                    lb_radioMsg.ScrollIntoView(lb_radioMsg.SelectedItem);
                }
            }
                
                else
            {
                lb_radioMsg.Items.Add(DateTime.Now.ToLongTimeString() + ": Top Speed source changed to TeamTelemetry");
                if (tab_info.SelectedIndex == 0)
                {
                    lb_radioMsg.SelectedIndex = lb_radioMsg.Items.Count - 1;
                    lb_radioMsg.ScrollIntoView(lb_radioMsg.SelectedItem);
                }
            }


            // UpdateTab reads pTopSpeedSource, so the list switches to the other speed array
            // straight away.
            UpdateTab();

        }

        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {


            // The row under the click, not SelectedItem: the selection changes only after this
            // preview. A click beside the rows does nothing.
            var row = (e.OriginalSource as FrameworkElement)?.DataContext as BestLapTimingsClass;
            if (row == null)
                return;

            // The row's DriverPos is used as a position index into m_Platz to get the car index.
            // UpdateStats is then called with that index and the value 1.
            MainWindow.drvIndex = MainWindow.m_Platz[row.DriverPos];

            MainWindow.UpdateStats(MainWindow.drvIndex, 1);
        }

        private void ListViewItemTiming_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {


            // Same handling as the best-lap list, but for timing rows bound as RaceData. A click
            // that does not land on a row returns without changing drvIndex.
            var row = (e.OriginalSource as FrameworkElement)?.DataContext as RaceData;
            if (row == null)
                return;

            MainWindow.drvIndex = MainWindow.m_Platz[row.DriverPos];

            MainWindow.UpdateStats(MainWindow.drvIndex, 1);
        }



    }
}
