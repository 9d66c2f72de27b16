/*
 * Handles the tab window's user events and fills related views from static state on MainWindow,
 * which most handlers read or write. UpdateStats copies one car's best sector and lap times, the
 * session bests and a per-lap history into the stats window and its raceStats list. The tab-header
 * handlers set MainWindow.displayTabCycle, which the existing comments tie to screen update, and
 * some also refresh their tab at once. The column-header handler toggles columns in two timing
 * tables together. SetUpExportCSV adds the player's current car setup as a new column in a
 * per-track semicolon-separated file, and the two telemetry handlers load a measurement or
 * comparison file the user picks, then redraw the diagrams.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.Text;
using System.Text.RegularExpressions;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Fills the stats window for the car at drvIndex. It first sets the summary labels, then
        /// rebuilds raceStats with one row per lap from 1 to data_lap[drvIndex], colouring each
        /// sector and lap time. drvIndex indexes the per-car arrays directly, while name, race
        /// number and flag go through m_driverIdAbr[drvIndex] first.
        /// </summary>
        public void UpdateStats(int drvIndex)
        {
            MainWindow.statsDriverIdx = drvIndex;
            MainWindow.pStats = true;
            MainWindow.windowStats.lb_bestS1.Content = MainWindow.timeFormatS(MainWindow.temp_bestS1R[drvIndex]);
            MainWindow.windowStats.lb_bestS2.Content = MainWindow.timeFormatS(MainWindow.temp_bestS2R[drvIndex]);
            MainWindow.windowStats.lb_bestS3.Content = MainWindow.timeFormatS(MainWindow.temp_bestS3R[drvIndex]);
            MainWindow.windowStats.lb_bestLap.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[drvIndex]);
            MainWindow.windowStats.lb_veryBestS1.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS1R);
            MainWindow.windowStats.lb_veryBestS2.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS2R);
            MainWindow.windowStats.lb_veryBestS3.Content = MainWindow.timeFormatS(MainWindow.temp_verybestS3R);
            MainWindow.windowStats.lb_veryBestLap.Content = MainWindow.timeFormat(MainWindow.temp_FastestLapTime);
            // Each delta is the driver's best minus the session best. For example, 30.512 against
            // 30.100 passes 0.412 to timeFormatDeltaW1, and the difference is zero when this
            // driver holds the session best.
            MainWindow.windowStats.lb_diffS1.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS1R[drvIndex] - MainWindow.temp_verybestS1R);
            MainWindow.windowStats.lb_diffS2.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS2R[drvIndex] - MainWindow.temp_verybestS2R);
            MainWindow.windowStats.lb_diffS3.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestS3R[drvIndex] - MainWindow.temp_verybestS3R);
            MainWindow.windowStats.lb_diffBestLap.Content = MainWindow.timeFormatDeltaW1(MainWindow.temp_bestLap[drvIndex] - MainWindow.temp_FastestLapTime);
            // These abbreviations are indexed by the IDs of the best-time holders, not by
            // drvIndex, so they show the same text whichever car is selected.
            MainWindow.windowStats.lb_DriverBestLap.Content = MainWindow.driverAbr[MainWindow.m_bestLap_DriverID];
            MainWindow.windowStats.lb_DriverBestS1.Content = MainWindow.driverAbr[MainWindow.m_bestS1_DriverID];
            MainWindow.windowStats.lb_DriverBestS2.Content = MainWindow.driverAbr[MainWindow.m_bestS2_DriverID];
            MainWindow.windowStats.lb_DriverBestS3.Content = MainWindow.driverAbr[MainWindow.m_bestS3_DriverID];
            MainWindow.windowStats.lb1.Content = MainWindow.driverName[MainWindow.m_driverIdAbr[drvIndex]].ToString();
            MainWindow.windowStats.lb_racenumber.Content = MainWindow.m_racenumber[MainWindow.m_driverIdAbr[drvIndex]].ToString();
            // Bound rather than loaded here, so an image that can't be read leaves the flag empty.
            MainWindow.windowStats.Im_nation.SetBinding(Image.SourceProperty, new System.Windows.Data.Binding { Source = MainWindow.mFlag[MainWindow.m_driverNation[MainWindow.m_driverIdAbr[drvIndex]]] });
            // Shows both the car index and the ID it maps to, which makes a wrong mapping visible
            // in the window.
            MainWindow.windowStats.lb_debugInfoDriver.Content = "Car " + drvIndex + " / ID " + MainWindow.m_driverIdAbr[drvIndex];

            // The same collection object is cleared and refilled, then assigned again as
            // ItemsSource below, so earlier rows never carry over to a different driver.
            if (MainWindow.raceStats.Count > 0)
            {
                MainWindow.raceStats.Clear();
            }
            // Laps are read from index 1, and the bound is inclusive. When data_lap is 0 no rows
            // are added, and the scroll step at the end is skipped.
            for (int i = 1; i <= MainWindow.data_lap[drvIndex]; i++)
            {
                // The order of checks sets precedence: session best (magenta) wins over personal
                // best (green), which wins over white. Because the comparison is exact equality, a
                // sector that ties the session best is shown magenta even though it is also the
                // personal best.
                if (MainWindow.data_s1[drvIndex, i] == MainWindow.temp_verybestS1R)
                {
                    temp_bestS1Color = Brushes.Magenta;
                }
                else if (MainWindow.data_s1[drvIndex, i] == MainWindow.temp_bestS1R[drvIndex])
                {
                    temp_bestS1Color = Brushes.Green;
                }
                else
                {
                    temp_bestS1Color = Brushes.White;
                }

                if (MainWindow.data_s2[drvIndex, i] == MainWindow.temp_verybestS2R)
                {
                    temp_bestS2Color = Brushes.Magenta;
                }
                else if (MainWindow.data_s2[drvIndex, i] == MainWindow.temp_bestS2R[drvIndex])
                {
                    temp_bestS2Color = Brushes.Green;
                }
                else
                {
                    temp_bestS2Color = Brushes.White;
                }

                if (MainWindow.data_s3[drvIndex, i] == MainWindow.temp_verybestS3R)
                {
                    temp_bestS3Color = Brushes.Magenta;
                }
                else if (MainWindow.data_s3[drvIndex, i] == MainWindow.temp_bestS3R[drvIndex])
                {
                    temp_bestS3Color = Brushes.Green;
                }
                else
                {
                    temp_bestS3Color = Brushes.White;
                }

                // Lap time uses the same precedence as the sectors, checked against
                // temp_FastestLapTime and then against the driver's own best lap.
                if (MainWindow.data_lapTime[drvIndex, i] == MainWindow.temp_FastestLapTime)
                {
                    m_LapColor = Brushes.Magenta;
                }
                else if (MainWindow.data_lapTime[drvIndex, i] == MainWindow.temp_bestLap[drvIndex])
                {
                    m_LapColor = Brushes.Green;
                }
                else
                {
                    m_LapColor = Brushes.White;
                }

                // invalid lap should overwrite all other colors
                if (MainWindow.data_invalid[drvIndex, i] == 1)
                {
                    temp_bestS1Color = Brushes.Red;
                    temp_bestS2Color = Brushes.Red;
                    temp_bestS3Color = Brushes.Red;
                    m_LapColor = Brushes.Red;
                }
                string tempSpeed = "";
                // The "###" format has no zero placeholder, so a top speed of 0 gives an empty
                // cell. Other values are rounded to whole numbers, for example 312.6 becomes
                // "313".
                tempSpeed = MainWindow.data_topSpeed[drvIndex, i].ToString("###");

                // Each row's cells are preformatted strings. Wear "#0" always shows at least one
                // digit. Fuel "#.#" drops the leading zero, so 0.5 shows as ".5". ERS is divided
                // by 1000 before formatting, and the tyre image's width follows pStatFontSize so
                // it scales with the text.
                MainWindow.raceStats.Add(new RaceStats { lap = i, t_S1 = MainWindow.timeFormatS(MainWindow.data_s1[drvIndex, i]), ColorS1 = temp_bestS1Color, t_S2 = MainWindow.timeFormatS(MainWindow.data_s2[drvIndex, i]), ColorS2 = temp_bestS2Color, t_S3 = MainWindow.timeFormatS(MainWindow.data_s3[drvIndex, i]), ColorS3 = temp_bestS3Color, t_lapTime = MainWindow.timeFormat(MainWindow.data_lapTime[drvIndex, i]), ColorLapTime = m_LapColor, tyres = MainWindow.mTyreImg[MainWindow.data_tyres[drvIndex, i]], tyresWidth = MainWindow.pStatFontSize, wear = MainWindow.data_tyresWear[drvIndex, i].ToString("#0"), fuel = MainWindow.data_fuel[drvIndex, i].ToString("#.#"), ers = (MainWindow.data_ersDeployed[drvIndex, i] / 1000f).ToString("###0"), fullLoad = MainWindow.data_fullLoad[drvIndex, i].ToString("0.00"), coasting = MainWindow.data_coasting[drvIndex, i].ToString("0.00"), KPIsteer = MainWindow.data_KPIsteer[drvIndex, i].ToString("0"), topSpeed = tempSpeed });
            }
            // The font size is applied after ItemsSource, so the list redraws with the rows just
            // built at the configured size.
            MainWindow.windowStats.lst_raceStats.ItemsSource = MainWindow.raceStats;
            MainWindow.windowStats.lst_raceStats.FontSize = MainWindow.pStatFontSize;

            if (MainWindow.raceStats.Count > 0)
            {
                // Scrolls to the last row so the most recent lap is visible.
                MainWindow.windowStats.lst_raceStats.ScrollIntoView(MainWindow.raceStats[MainWindow.raceStats.Count - 1]);
            }
        }

        /// <summary>
        /// Marks the typed text as handled, which rejects it, whenever it contains any character
        /// other than 0 to 9. Only digit-only input reaches the box.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Copies the same parsed value into both thresholds. Text that fails int.TryParse, such as
        /// an emptied box or a number too large for int, leaves both values as they were.
        /// </summary>
        private void tb_TyreWearThresTabWindow_TextChanged(object sender, TextChangedEventArgs e)
        {
            int wear;
            if (int.TryParse(tb_TyreWearThresTabWindow.Text, out wear))
            {
                MainWindow.tyreThres1 = wear;
                MainWindow.tyreThresTabWindow = wear;
            }
        }

        /// <summary>
        /// Works like the wear threshold handler, but for the lap threshold pair. Unparseable text
        /// keeps the previous values.
        /// </summary>
        private void tb_TyreLapThresTabWindow_TextChanged(object sender, TextChangedEventArgs e)
        {
            int wear;
            if (int.TryParse(tb_TyreLapThresTabWindow.Text, out wear))
            {
                MainWindow.tyreThresLap1 = wear;
                MainWindow.tyreThresLapTabWindow = wear;
            }
        }

        private void tab_Strategy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 0; // screen update
        }

        private void tb_Track_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 1; // screen update
        }

        private void tb_Best_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Besides switching the display index, this tab raises triggerQLapTime.
            MainWindow.displayTabCycle = 2; // screen update
            MainWindow.triggerQLapTime = true;
        }

        private void tb_Timing_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 3; // screen update

        }

        private void tb_status_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 4; // screen update
        }

        private void tb_Rival_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 5; // screen update
            // The rival tab redraws at once for the player's car and the current track, instead of
            // waiting for the next cycle.
            UpdateTabRival(MainWindow.m_playerCarIndex);
            DrawRaceTrackWindowRival(MainWindow.m_trackId);

        }

        private void tb_tabSetup_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 6; // screen update
            // The setup tab is refreshed right away for the player's car.
            MainWindow.UpdateWindowTabSetup(MainWindow.m_playerCarIndex);

        }

        private void tb_career_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The check must run before displayTabCycle is set to 7 below. Otherwise every click
            // would reload the career database, not just the first click after leaving another
            // tab.
            if (MainWindow.displayTabCycle != 7) // only update when screen is switched
            {
                CareerDatabaseLoad(lastSQLCommand);//using last command if the user had applied a filter.
            }
            MainWindow.displayTabCycle = 7; // screen update
            // Unlike the reload above, this refresh runs on every click on the career tab.
            UpdateTabCareer();
        }

        private void tab_Statistic_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow.displayTabCycle = 8; // screen update
        }
        private void tb_racePrep_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Toggles one of two options depending on which column header was clicked, applying it to
        /// both the race timing table and this window's table. Afterwards it raises both redraw
        /// triggers.
        /// </summary>
        private void lvGapHeader_Click(object sender, RoutedEventArgs e)
        {
            string headerClicked = "";
            // A click can land on an element inside the header, so the loop walks up the visual
            // tree until it reaches a GridViewColumnHeader or runs out of parents.
            DependencyObject source = e.OriginalSource as DependencyObject;
            while (source != null && !(source is GridViewColumnHeader))
            {
                source = VisualTreeHelper.GetParent(source);
            }
            // If no header is found, headerClicked stays empty, and if the header has no content
            // it becomes null. In both cases neither branch below matches, but the redraw triggers
            // are still raised.
            if (source is GridViewColumnHeader header)
                headerClicked = header.Content?.ToString();
            if (headerClicked == "Last Lap")
            {
                // Column 7 is hidden by setting its width to 0 and shown again at width 100, with
                // the flag tracking which state is active.
                if (MainWindow.pLastLapDelta == true)
                {
                    MainWindow.pLastLapDelta = false;
                    ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Width = 0;
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Width = 0;
                }
                else
                {
                    MainWindow.pLastLapDelta = true;
                    ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[7].Width = 100;
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[7].Width = 100;
                }
            }
            if (headerClicked == "Gap" || headerClicked == "Interval")
            {
                // Only the header text of column 8 changes here. The next click is matched on that
                // text, which is why both "Gap" and "Interval" are accepted above.
                if (MainWindow.pLiveTimingDelta == true)
                {
                    MainWindow.pLiveTimingDelta = false;
                    ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[8].Header = "Gap";
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[8].Header = "Gap";
                }
                else
                {
                    MainWindow.pLiveTimingDelta = true;
                    ((GridView)MainWindow.windowRaceTimingTable.LstNamesTemp.View).Columns[8].Header = "Interval";
                    ((GridView)MainWindow.windowTab.lstNames_temp.View).Columns[8].Header = "Interval";
                }
            }

            // These are set after every header click, even one on a column that toggles nothing.
            MainWindow.triggerRaceTable = true;
            MainWindow.triggerTabTable = true;
        }

        private void tb_setupComment_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Rebuilds the name used by the CSV export from the name box and the setup number
            // label, joined by an underscore.
            MainWindow.setupName = tb_setupName.Text.ToString() + "_" + lb_SetupNumber.Content.ToString(); //setup number to the name but do not display it
            Console.WriteLine(MainWindow.setupName);
        }
        /// <summary>
        /// Writes the player's current setup to one CSV file per track. Row 0 holds the track name,
        /// the next rows hold setup number, name and date, then a ";" spacer, then one row per
        /// setup parameter, and last the comment row. Column 0 is the row label and each setup
        /// fills one further column. An existing file is read fully and rewritten with the new
        /// setup as the last column.
        /// </summary>
        private void SetUpExportCSV(object sender, RoutedEventArgs e)
        {
            // The file name comes from the track's entry in mTrack, so every setup for a track
            // collects in the same file.
            string filename = MainWindow.mTrack[(int)MainWindow.m_trackId] + ".csv";
            string semicolon = ";";

            string filepath = Path.Combine(MainWindow.pathSetupString, filename);

            // The setup folder is created if it is missing, so the writer below has somewhere to
            // put the file.
            if (Directory.Exists(MainWindow.pathSetupString))
            {
                Console.WriteLine("That path exists already.");
            }
            else
            {
                // Try to create the directory.
                Directory.CreateDirectory(MainWindow.pathSetupString);
            }
            try
            {
                int counter = 0;
                // These arrays only matter when no file exists. In that case counter stays 0 and
                // the copy loop never reads them. When a file exists, each array is replaced by
                // the cells of its row.
                string[] m_Setup = new string[MAX_LAP_MEAS];
                string[] m_Date = new string[MAX_LAP_MEAS];
                string[] m_SetupTxt = new string[MAX_LAP_MEAS];
                string[] m_FWA = new string[MAX_LAP_MEAS];
                string[] m_RWA = new string[MAX_LAP_MEAS];
                string[] m_ONTHR = new string[MAX_LAP_MEAS];
                string[] m_OFFTHR = new string[MAX_LAP_MEAS];
                string[] m_ENGBRK = new string[MAX_LAP_MEAS];
                string[] m_FCAMB = new string[MAX_LAP_MEAS];
                string[] m_RCAMB = new string[MAX_LAP_MEAS];
                string[] m_FTOE = new string[MAX_LAP_MEAS];
                string[] m_RTOE = new string[MAX_LAP_MEAS];
                string[] m_FSUSP = new string[MAX_LAP_MEAS];
                string[] m_RSUSP = new string[MAX_LAP_MEAS];
                string[] m_FARB = new string[MAX_LAP_MEAS];
                string[] m_RARB = new string[MAX_LAP_MEAS];
                string[] m_FRIDE = new string[MAX_LAP_MEAS];
                string[] m_RRIDE = new string[MAX_LAP_MEAS];
                string[] m_BRAKPRESS = new string[MAX_LAP_MEAS];
                string[] m_FBBIAS = new string[MAX_LAP_MEAS];
                string[] m_FRTPRESS = new string[MAX_LAP_MEAS];
                string[] m_FLTPRESS = new string[MAX_LAP_MEAS];
                string[] m_RRTPRESS = new string[MAX_LAP_MEAS];
                string[] m_RLTPRESS = new string[MAX_LAP_MEAS];
                string[] m_BALLAST = new string[MAX_LAP_MEAS];
                string[] m_FLOAD = new string[MAX_LAP_MEAS];

                Console.WriteLine("Everything is prepared to write file:");
                string date = "";
                if (File.Exists(filepath)) // if the file already exists
                {
                    System.Windows.MessageBox.Show("Setup already exists. Data will be added.");
                    try
                    {
                        string filename_temp = Path.Combine(MainWindow.pathSetupString, filename);
                        // FileShare.ReadWrite lets the file be read even while another program has
                        // it open for writing.
                        FileStream file = new FileStream(filename_temp, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        using (StreamReader sr = new StreamReader(file, Encoding.Default))
                        {
                            // The first line is the track name. It is printed and otherwise
                            // skipped.
                            Console.WriteLine(sr.ReadLine());
                            // The number of setups is the number of cells in the "Setup No" row
                            // minus its label. For example, "Setup No;1;2;3" splits into 4 parts,
                            // giving counter 3.
                            counter = sr.ReadLine().Split(';').Count() - 1; // first splitting is counter so do not count it
                            Console.WriteLine("Number of Setups: " + counter.ToString());
                            m_Setup = sr.ReadLine().Split(';');
                            m_Date = sr.ReadLine().Split(';');
                            // Skips the ";" spacer row.
                            sr.ReadLine();
                            m_FWA = sr.ReadLine().Split(';');
                            m_RWA = sr.ReadLine().Split(';');
                            m_ONTHR = sr.ReadLine().Split(';');
                            m_OFFTHR = sr.ReadLine().Split(';');
                            m_ENGBRK = sr.ReadLine().Split(';');
                            m_FCAMB = sr.ReadLine().Split(';');
                            m_RCAMB = sr.ReadLine().Split(';');
                            m_FTOE = sr.ReadLine().Split(';');
                            m_RTOE = sr.ReadLine().Split(';');
                            m_FSUSP = sr.ReadLine().Split(';');
                            m_RSUSP = sr.ReadLine().Split(';');
                            m_FARB = sr.ReadLine().Split(';');
                            m_RARB = sr.ReadLine().Split(';');
                            m_FRIDE = sr.ReadLine().Split(';');
                            m_RRIDE = sr.ReadLine().Split(';');
                            m_BRAKPRESS = sr.ReadLine().Split(';');
                            m_FBBIAS = sr.ReadLine().Split(';');
                            m_FRTPRESS = sr.ReadLine().Split(';');
                            m_FLTPRESS = sr.ReadLine().Split(';');
                            m_RRTPRESS = sr.ReadLine().Split(';');
                            m_RLTPRESS = sr.ReadLine().Split(';');
                            m_BALLAST = sr.ReadLine().Split(';');
                            m_FLOAD = sr.ReadLine().Split(';');
                            // Tells apart a file with a Fuel Load row from one without it. If cell
                            // 1 of the row just read parses as an int, that row is fuel load and
                            // the comment row follows. Otherwise the row just read is the comment
                            // row.
                            if (int.TryParse(m_FLOAD[1], out _))
                            {
                                m_SetupTxt = sr.ReadLine().Split(';');
                            }
                            else
                            {
                                // The loop bound comes from the Ballast row's cell count, not the
                                // Fuel Load row, so the two rows are expected to have the same
                                // number of cells.
                                // m_SetupTxt keeps the comment row and m_FLOAD gets its own
                                // array, so writing "0" into m_FLOAD leaves the comment cells
                                // intact.
                                m_SetupTxt = m_FLOAD;
                                m_FLOAD = new string[m_BALLAST.Count()];
                                for (int i = 0; i < m_BALLAST.Count(); i++)
                                {
                                    m_FLOAD[i] = "0";
                                }
                            }
                        }
                        file.Close();
                        Console.WriteLine("File closed");
                    }
                    catch
                    {
                        // A missing line makes ReadLine return null and a short row makes indexing
                        // fail, so any such file ends up here. The return happens before the
                        // writer is created, so the existing file stays untouched.
                        System.Windows.MessageBox.Show("Can't read file. " + filepath + " Is it corrupt? Please delete it and try again");
                        return;
                    }
                }

                // The writer opens with overwrite semantics, so the whole file is rebuilt from the
                // rows read above plus the new column.
                StreamWriter file2 = new System.IO.StreamWriter(filepath);
                // The hour is formatted with the custom format " 00:", which adds a leading space
                // and a trailing colon. Hour 9 and minute 5 therefore give " 09:" and "05",
                // appended after the day.month.year part.
                date = DateTime.Now.ToString("dd.MM.yyyy") + DateTime.Now.Hour.ToString(" 00:") + DateTime.Now.Minute.ToString("00");

                string line = MainWindow.mTrack[(int)MainWindow.m_trackId];
                file2.WriteLine(line);

                string m_SetupNo1 = "";
                string m_Setup1 = "";
                string m_Date1 = "";
                string m_FWA1 = "";
                string m_RWA1 = "";
                string m_ONTHR1 = "";
                string m_OFFTHR1 = "";
                string m_ENGBRK1 = "";
                string m_FCAMB1 = "";
                string m_RCAMB1 = "";
                string m_FTOE1 = "";
                string m_RTOE1 = "";
                string m_FSUSP1 = "";
                string m_RSUSP1 = "";
                string m_FARB1 = "";
                string m_RARB1 = "";
                string m_FRIDE1 = "";
                string m_RRIDE1 = "";
                string m_BRAKPRESS1 = "";
                string m_FBBIAS1 = "";
                string m_FRTPRESS1 = "";
                string m_FLTPRESS1 = "";
                string m_RRTPRESS1 = "";
                string m_RLTPRESS1 = "";
                string m_BALLAST1 = "";
                string m_FLOAD1 = "";
                string m_SetupTxt1 = "";

                // For every row, the old cells 1 to counter are copied back, each followed by a
                // semicolon. The new value is appended last without one, so the layout read back
                // next time keeps the same cell count per row.
                for (int i = 0; i < counter; i++)
                {

                    m_SetupNo1 += (i + 1).ToString() + semicolon;
                    m_Setup1 += m_Setup[i + 1] + semicolon;
                    m_Date1 += m_Date[i + 1] + semicolon;
                    m_FWA1 += m_FWA[i + 1] + semicolon;
                    m_RWA1 += m_RWA[i + 1] + semicolon;
                    m_ONTHR1 += m_ONTHR[i + 1] + semicolon;
                    m_OFFTHR1 += m_OFFTHR[i + 1] + semicolon;
                    m_ENGBRK1 += m_ENGBRK[i + 1] + semicolon;
                    m_FCAMB1 += m_FCAMB[i + 1] + semicolon;
                    m_RCAMB1 += m_RCAMB[i + 1] + semicolon;
                    m_FTOE1 += m_FTOE[i + 1] + semicolon;
                    m_RTOE1 += m_RTOE[i + 1] + semicolon;
                    m_FSUSP1 += m_FSUSP[i + 1] + semicolon;
                    m_RSUSP1 += m_RSUSP[i + 1] + semicolon;
                    m_FARB1 += m_FARB[i + 1] + semicolon;
                    m_RARB1 += m_RARB[i + 1] + semicolon;
                    m_FRIDE1 += m_FRIDE[i + 1] + semicolon;
                    m_RRIDE1 += m_RRIDE[i + 1] + semicolon;
                    m_BRAKPRESS1 += m_BRAKPRESS[i + 1] + semicolon;
                    m_FBBIAS1 += m_FBBIAS[i + 1] + semicolon;
                    m_FLTPRESS1 += m_FLTPRESS[i + 1] + semicolon;
                    m_FRTPRESS1 += m_FRTPRESS[i + 1] + semicolon;
                    m_RLTPRESS1 += m_RLTPRESS[i + 1] + semicolon;
                    m_RRTPRESS1 += m_RRTPRESS[i + 1] + semicolon;
                    m_BALLAST1 += m_BALLAST[i + 1] + semicolon;
                    m_FLOAD1 += m_FLOAD[i + 1] + semicolon;
                    m_SetupTxt1 += m_SetupTxt[i + 1] + semicolon;
                }

                // The new column gets number counter + 1. With counter 2 this writes "Setup
                // No;1;2;3".
                line = "Setup No;" + m_SetupNo1 + (counter + 1).ToString(); file2.WriteLine(line);

                line = "Setup Name;" + m_Setup1 + (MainWindow.setupName); file2.WriteLine(line);
                line = "Date; " + m_Date1 + date; file2.WriteLine(line);    //Datum
                line = ";"; file2.WriteLine(line);

                // Every parameter value is taken from the player's car, using m_playerCarIndex.
                line = "Front Wing Aero;" + m_FWA1 + (MainWindow.frontWing[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Rear Wing Aero;" + m_RWA1 + (MainWindow.rearWing[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Differential Adjustment On Throttle;" + m_ONTHR1 + (MainWindow.onThrottle[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Differential Adjustment Off Throttle;" + m_OFFTHR1 + (MainWindow.offThrottle[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Engine Braking;" + m_ENGBRK1 + (MainWindow.engineBraking[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                // The "##.00" format always keeps two decimals but drops a leading zero, so -3.5
                // becomes "-3.50" and 0.05 becomes ".05".
                line = "Front Camber;" + m_FCAMB1 + (MainWindow.frontCamber[(int)MainWindow.m_playerCarIndex]).ToString("##.00"); file2.WriteLine(line);
                line = "Rear Camber;" + m_RCAMB1 + (MainWindow.rearCamber[(int)MainWindow.m_playerCarIndex]).ToString("##.00"); file2.WriteLine(line);
                line = "Front Toe;" + m_FTOE1 + (MainWindow.frontToe[(int)MainWindow.m_playerCarIndex]).ToString("##.00"); file2.WriteLine(line);
                line = "Rear Toe;" + m_RTOE1 + (MainWindow.rearToe[(int)MainWindow.m_playerCarIndex]).ToString("##.00"); file2.WriteLine(line);
                line = "Front Suspension;" + m_FSUSP1 + (MainWindow.frontSuspension[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Rear Suspension;" + m_RSUSP1 + (MainWindow.rearSuspension[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Front Anti-Roll Bar;" + m_FARB1 + (MainWindow.frontAntiRollBar[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Rear Anti-Roll Bar;" + m_RARB1 + (MainWindow.rearAntiRollBar[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Front Ride Height;" + m_FRIDE1 + (MainWindow.frontSuspensionHeight[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Rear Ride Height;" + m_RRIDE1 + (MainWindow.rearSuspensionHeight[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Brake Pressure;" + m_BRAKPRESS1 + (MainWindow.brakePressure[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Front Brake Bias;" + m_FBBIAS1 + (MainWindow.brakeBias[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Front Right Tyre Pressure;" + m_FRTPRESS1 + (MainWindow.frontRightTyrePressure[(int)MainWindow.m_playerCarIndex]).ToString(OneDecimalFormat); file2.WriteLine(line);
                line = "Front Left Tyre Pressure;" + m_FLTPRESS1 + (MainWindow.frontLeftTyrePressure[(int)MainWindow.m_playerCarIndex]).ToString(OneDecimalFormat); file2.WriteLine(line);
                line = "Rear Right Tyre Pressure;" + m_RRTPRESS1 + (MainWindow.rearRightTyrePressure[(int)MainWindow.m_playerCarIndex]).ToString(OneDecimalFormat); file2.WriteLine(line);
                line = "Rear Left Tyre Pressure;" + m_RLTPRESS1 + (MainWindow.rearLeftTyrePressure[(int)MainWindow.m_playerCarIndex]).ToString(OneDecimalFormat); file2.WriteLine(line);
                line = "Ballast;" + m_BALLAST1 + (MainWindow.ballast[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                line = "Fuel Load;" + m_FLOAD1 + (MainWindow.fuelLoad[(int)MainWindow.m_playerCarIndex]).ToString(); file2.WriteLine(line);
                // Tabs and line breaks are removed from the comment so it stays on the single last
                // line that the reader expects.
                line = ";" + m_SetupTxt1 + Regex.Replace(tb_setupComment.Text, @"\t|\n|\r", "");

                file2.WriteLine(line);
                // Closing the writer flushes the rebuilt file to disk before the success message
                // appears.
                file2.Close();
                MessageBox.Show("Export to " + filepath + ".");
            }
            catch
            {


                // Any exception in the write block, including failing to open the file for
                // writing, ends up here.
                System.Windows.MessageBox.Show("Can't write file. " + filepath + " Is it open somewhere?");
            }
        }
        /// <summary>
        /// Opens the setup folder in Explorer when it exists. Otherwise it reports that the folder
        /// is missing.
        /// </summary>
        private void lb_SetupPath_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Directory.Exists(MainWindow.pathSetupString))
            {
                Process.Start(new ProcessStartInfo()
                {
                    Arguments = MainWindow.pathSetupString,
                    FileName = "explorer.exe"
                });
            }
            else
            {
                MessageBox.Show(MainWindow.pathSetupString + " Directory does not exist!");
            }
        }

        /// <summary>
        /// Loads the measurement file the user picks and redraws all four diagrams from it. If the
        /// dialog is cancelled, it returns before anything is loaded or redrawn.
        /// </summary>
        private void UpdateTelemetry(object sender, RoutedEventArgs e)
        {
            string location = "";
            string laptimefile = "";
            //Choose measurment
            OpenFileDialog openFileDialog1 = new OpenFileDialog
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"
            };
            if (openFileDialog1.ShowDialog() == true)
            {
                laptimefile = openFileDialog1.FileName;
                // FileName from the dialog is an absolute path, so Path.Combine returns it
                // unchanged, even when the file is outside pathMeasString.
                location = Path.Combine(MainWindow.pathMeasString, laptimefile);
                LoadMeasurement(location);
            }
            else
            {
                return;
            }
            // The diagrams are drawn only after LoadMeasurement has run, so they show the new
            // file. Diagrams 1 and 3 use the range from 1 to distance.
            updateDiagram();
            updateDiagram1(1, distance);
            updateDiagram2();
            updateDiagram3(1, distance);
            cmd_TelemetryScenario1.SelectedIndex = telemetryScenariosSelection1;
            zoom = false;

            // dataSessionId is set before the lap data file name is prepared and before the setup
            // is checked against the measurement.
            MainWindow.dataSessionId = 1;
            prepareLapDataFilename(laptimefile);
            MainWindow.CheckSetupVSMeas();
        }

        /// <summary>
        /// Loads a comparison measurement through MainWindow.windowTab and redraws only diagrams 1
        /// and 3 over a fixed wide range. lapCompChecked is set first, before the redraw.
        /// </summary>
        private void UpdateTelemetryC(object sender, RoutedEventArgs e)
        {
            string location = "";
            string laptimefile = "";
            //Choose comparison
            OpenFileDialog openFileDialog11 = new OpenFileDialog
            {
                InitialDirectory = MainWindow.pathMeasString,
                Filter = "*.*|*.*"
            };
            if (openFileDialog11.ShowDialog() == true)
            {
                laptimefile = openFileDialog11.FileName;

                location = Path.Combine(MainWindow.pathMeasString, laptimefile);

                MainWindow.windowTab.LoadCompMeasurement(location);
                lapCompChecked = true;
                zoom = false;
                // 99999 is passed as the upper bound of the drawn range, not a range computed from
                // the loaded file.
                MainWindow.windowTab.updateDiagram1(0, 99999);
                MainWindow.windowTab.updateDiagram3(1, 99999);
                MainWindow.CheckSetupVSMeas();
            }
            else
            {
                return;
            }
        }

    }
}
