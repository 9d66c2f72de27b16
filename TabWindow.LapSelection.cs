/*
 * Drives the lap-selection and panel-switching part of the tab window. Button handlers swap pairs
 * of panes by animating their width or height over 100 ms, guarded by the flags showGrSetupSetup
 * and showPitStopStrategy so that a repeated click does nothing. prepareSetupData queries the
 * SQLite lap table for one session or weekend and builds one row per lap: labels, a tyre icon and
 * two checkboxes, one to choose the main lap and one to choose a comparison lap. The checkbox
 * handlers work out the row from the checkbox name, update the shared arrays infoLapTimeLapChecked
 * and infoLapTimeLapCompChecked, load the chosen measurement, redraw the diagrams and then call
 * prepareSetupData again, so the list is rebuilt from those arrays.
 */
using MathNet.Numerics.LinearAlgebra;
using MySqlConnector;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using static TeamTelemetry_F1_2023.MainWindow;
using Binding = System.Windows.Data.Binding;
using ComboBox = System.Windows.Controls.ComboBox;
using MessageBox = System.Windows.MessageBox;
using Label = System.Windows.Controls.Label;
using Button = System.Windows.Controls.Button;
using Point = System.Windows.Point;
using CheckBox = System.Windows.Controls.CheckBox;
using Rectangle = System.Windows.Shapes.Rectangle;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using System.Windows.Input;
using System.Data.SQLite;
using Microsoft.Win32;


namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        private void myTelemetry3_MouseLeave(object? sender, System.Windows.Input.MouseEventArgs e)
        {
            // Clearing myTDAActive and drawing the cursor at (0, 0) resets the cursor state once
            // the pointer leaves the third telemetry chart.
            myTDAActive = false;
            DrawCursor(0.0f, 0.0f);
        }
        private void btnSetUpSetup_Click(object sender, RoutedEventArgs e)
        {
            // When showGrSetupSetup is false, the data pane is the one showing. When it is true,
            // the info pane is already open and the click changes nothing.
            if (!showGrSetupSetup) // false
            {
                // The info pane grows to 420 while the data pane shrinks to 0. Both animations
                // last 100 ms and start together.
                grSetupInfo.BeginAnimation(WidthProperty, new DoubleAnimation(420.0, new Duration(TimeSpan.FromMilliseconds(100.0))));
                grSetupData.BeginAnimation(WidthProperty, new DoubleAnimation(0.0, new Duration(TimeSpan.FromMilliseconds(100.0))));
                FocusManager.SetFocusedElement(this, grSetupInfo);
                showGrSetupSetup = true;
            }
        }

        private void btnSetUpData_Click(object sender, RoutedEventArgs e)
        {
            // Runs only while the info pane is showing. It is the mirror image of
            // btnSetUpSetup_Click.
            if (showGrSetupSetup)
            {
                grSetupInfo.BeginAnimation(WidthProperty, new DoubleAnimation(0.0, new Duration(TimeSpan.FromMilliseconds(100.0))));
                grSetupData.BeginAnimation(WidthProperty, new DoubleAnimation(420.0, new Duration(TimeSpan.FromMilliseconds(100.0))));
                FocusManager.SetFocusedElement(this, grSetupData);
                showGrSetupSetup = false;
                // When the data pane opens, the lap list is rebuilt in single-session mode (type
                // 1).
                prepareSetupData(1);
            }
        }

        private void myTelemetry1_MouseRightButtonUp(object? sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A right-button release ends zooming. It resets the zoom start and redraws diagrams 1
            // and 3 over the span between the two cursor X positions.
            zoomWindowX_Start = 0.0f;
            updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
            updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
            zoom = false;
        }

        public void prepareSetupData(int typeSession)
        {
            // When pDatabase is false, nothing happens and the existing rows stay as they are.
            if (pDatabase)
            {
                // The grid is cleared first, so each rebuild replaces the rows instead of stacking
                // new ones on top of the old ones.
                gridDataLapChoice.Children.Clear();

                // Rows are indexed from 1 (cnt1), so these arrays hold at most MAX_LAP_MEAS - 1
                // rows. A further row throws, and the exception is caught below, which keeps the
                // rows already added.
                CheckBox[] checkBox1 = new CheckBox[MAX_LAP_MEAS];
                CheckBox[] cmdCompare = new CheckBox[MAX_LAP_MEAS];
                Label labelLapComment1 = new Label();
                Label labelLap1 = new Label();
                Label labelLapValid1 = new Label();
                Label labelSetup1 = new Label();
                Label labelTimestamp1 = new Label();

                // Records which query type was used last.
                datasession_old = typeSession;

                // When m_sessionTypeT is set, the session id comes from the absolute hash code of
                // m_sessionUID.
                if (m_sessionTypeT == true) { dataSessionId = Math.Abs(m_sessionUID.GetHashCode()); }

                // If no id was found, m_sessionLinkIdentifier is used instead.
                if (dataSessionId == 0)
                {
                    dataSessionId = m_sessionLinkIdentifier;
                }

                // If no track is known yet, it is taken from column 6 of trackInformation for the
                // current m_trackId.
                if (dataWeekendTrack == "")
                {
                    dataWeekendTrack = trackInformation[m_trackId, 6];
                }
                // A zero or negative session id skips the query, which leaves the grid empty.
                if (dataSessionId > 0)
                {
                    try
                    {
                        // Opens the database file at pathDatabaseFile through the shared
                        // sqlite_conn and sqlite_cmd fields.
                        sqlite_conn = new SQLiteConnection("Data Source =" + pathDatabaseFile + ";Version=3;New=True;Compress=True;");
                        sqlite_conn.Open();
                        sqlite_cmd = sqlite_conn.CreateCommand();
                        // Weekend-based queries (type 2 and above) need a weekend id. If none is
                        // known, it is read from column 32 of the rows for this session. The last
                        // row read wins, and the id stays 0 when there are no rows.
                        if (dataWeekendId == 0 && typeSession >= 2)
                        {
                            sqlite_cmd.CommandText = "SELECT * FROM database WHERE SessionId=@sessionId;";
                            sqlite_cmd.Parameters.AddWithValue("@sessionId", dataSessionId.ToString());
                            sqlite_cmd.ExecuteNonQuery();
                            using (SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader())
                            {
                                while (sqlite_datareader.Read())
                                {
                                    dataWeekendId = sqlite_datareader.GetInt32(32);
                                }
                            }
                        }
                        // Parameters are cleared before binding, so @sessionId is not added a
                        // second time. All three parameters are bound whichever query text is
                        // chosen next.
                        sqlite_cmd.Parameters.Clear();
                        sqlite_cmd.Parameters.AddWithValue("@sessionId", dataSessionId.ToString());
                        sqlite_cmd.Parameters.AddWithValue("@weekendId", dataWeekendId.ToString());
                        sqlite_cmd.Parameters.AddWithValue("@track", dataWeekendTrack);
                        // SQLite query
                        if (typeSession == 1)
                            sqlite_cmd.CommandText = "SELECT * FROM database WHERE SessionId=@sessionId AND Track = @track;";
                        // Type 1 selects one session, type 2 the whole weekend, type 3 session
                        // types 1 to 4, type 4 types 5 to 14, and type 5 types 15 to 17, always on
                        // the same track. Any other value sets no new query text.
                        if (typeSession == 2)
                            sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track;";
                        if (typeSession == 3)
                            sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track AND (SessionType='1' OR SessionType='2' OR SessionType='3' OR SessionType='4');";
                        if (typeSession == 4)
                            sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track AND (SessionType='5' OR SessionType='6' OR SessionType='7' OR SessionType='8' OR SessionType='9' OR SessionType='10' OR SessionType='11' OR SessionType='12' OR SessionType='13' OR SessionType='14');";
                        if (typeSession == 5)
                            sqlite_cmd.CommandText = "SELECT * FROM database WHERE WeekendId=@weekendId AND Track = @track AND (SessionType='15' OR SessionType='16' OR SessionType='17');";
                        sqlite_cmd.ExecuteNonQuery();
                        // The first pass only finds the fastest valid lap. Since 999.9 is the
                        // starting value, a lap of 999.9 s or more never becomes the minimum. If
                        // no lap is valid, minLap stays 999.9 and no row is highlighted.
                        double minLap = 999.9;
                        using (SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader())
                        {
                            while (sqlite_datareader.Read())
                            {
                                double lapTime = sqlite_datareader.GetDouble(6);
                                string validText = sqlite_datareader.GetString(11);
                                bool lapValid = true;
                                // A text of "0" in column 11 marks a valid lap. Any other text
                                // marks it invalid.
                                if (validText == "0")
                                {
                                    lapValid = true;
                                }
                                else
                                {
                                    lapValid = false;
                                }
                                if (lapTime < minLap && lapValid == true)
                                {
                                    minLap = lapTime;
                                }
                            }
                        }
                        // Row numbering starts at 1. Every element's top margin is 15 * cnt1 plus
                        // a small offset.
                        int cnt1 = 1;

                        // Applied as an implicit Border style inside each comparison checkbox,
                        // this gives it rounded corners of radius 12.
                        Style border_style1 = new Style(typeof(Border));
                        border_style1.Setters.Add(new Setter(Border.CornerRadiusProperty, new CornerRadius(12.0f)));


                        // This loop runs exactly once. It executes the same query a second time to
                        // build the rows now that minLap is known.
                        for (int i1 = 0; i1 < 1; ++i1)
                        {
                            using (SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader())
                            {
                                while (sqlite_datareader.Read())
                                {
                                    double lapTime = sqlite_datareader.GetDouble(6);
                                    string validText = sqlite_datareader.GetString(11);
                                    bool lapValid = true;
                                    if (validText == "0")
                                    {
                                        lapValid = true;
                                    }
                                    else
                                    {
                                        lapValid = false;
                                    }

                                    // Characters 0-3, 4-5 and 6-7 of the timestamp are read as
                                    // year, month and day. A timestamp shorter than eight
                                    // characters throws, and the catch below handles it.
                                    string timestampString = sqlite_datareader.GetString(1);
                                    string tsYear = timestampString.Substring(0, 4);
                                    string tsMonth = timestampString.Substring(4, 2);
                                    string tsDay = timestampString.Substring(6, 2);
                                    string setupName = sqlite_datareader.GetString(3);
                                    // The shared header label is overwritten on every row, so it
                                    // ends up showing the date and setup name of the last row.
                                    lb_SetupTrackName.Content = tsYear + "-" + tsMonth + "-" + tsDay + "  " + setupName;
                                    string mLength = sqlite_datareader.GetString(10);
                                    Int16 lapNr = sqlite_datareader.GetInt16(47);
                                    Int16 lapValidEntry = sqlite_datareader.GetInt16(5);
                                    Int16 tyreCompID = sqlite_datareader.GetInt16(13);
                                    string lapComment = sqlite_datareader.GetString(21);

                                    // Column 10 holds the measurement name stored for this row.
                                    // The checkbox handlers add ".gz" to it to form the file they
                                    // load.
                                    infoLapTimeMeasurement[cnt1] = mLength;

                                    string lapInfo = mLength;
                                    // The row whose measurement matches the currently selected lap
                                    // is checked, and its column 33 becomes
                                    // m_sessionLinkIdentifier.
                                    if (infoLapTimeLapString == lapInfo)
                                    {
                                        infoLapTimeLapChecked[cnt1] = true;
                                        m_sessionLinkIdentifier = sqlite_datareader.GetInt32(33);
                                    }
                                    else
                                    {
                                        infoLapTimeLapChecked[cnt1] = false;
                                    }

                                    // The comparison checkbox is checked the same way, by matching
                                    // the measurement against infoLapTimeLapCompString.
                                    if (infoLapTimeLapCompString == lapInfo)
                                    {
                                        infoLapTimeLapCompChecked[cnt1] = true;
                                    }
                                    else
                                    {
                                        infoLapTimeLapCompChecked[cnt1] = false;
                                    }

                                    labelSetup1 = new Label();
                                    labelSetup1.FontFamily = new FontFamily("Consolas"); //Mono
                                    labelSetup1.FontSize = 10.0;
                                    labelSetup1.Height = 25.0;
                                    labelSetup1.Width = 300.0;
                                    labelSetup1.HorizontalAlignment = HorizontalAlignment.Left;
                                    labelSetup1.VerticalAlignment = VerticalAlignment.Top;
                                    labelSetup1.VerticalContentAlignment = VerticalAlignment.Center;
                                    labelSetup1.HorizontalContentAlignment = HorizontalAlignment.Left;
                                    // The first column shows the entry of mSession4 indexed by the
                                    // value in column 5.
                                    labelSetup1.Content = mSession4[lapValidEntry];
                                    labelSetup1.Foreground = System.Windows.Media.Brushes.White;
                                    // Labels sit at top -1 + 15 * cnt1, while the icon and
                                    // checkboxes sit at 5 + 15 * cnt1. For row 3 that gives tops
                                    // of 44 and 50. The columns run left to right at x = 10, 50,
                                    // 160, 185, 200 and 215.
                                    labelSetup1.Margin = new Thickness(10, -1 + 15 * cnt1, 0, 0);
                                    gridDataLapChoice.Children.Add(labelSetup1);

                                    labelLapValid1 = new Label();
                                    labelLapValid1.FontFamily = new FontFamily("Consolas"); //Mono
                                    labelLapValid1.FontSize = 10.0;
                                    labelLapValid1.Height = 25.0;
                                    labelLapValid1.Width = 300.0;
                                    labelLapValid1.HorizontalAlignment = HorizontalAlignment.Left;
                                    labelLapValid1.VerticalAlignment = VerticalAlignment.Top;
                                    labelLapValid1.VerticalContentAlignment = VerticalAlignment.Center;
                                    labelLapValid1.HorizontalContentAlignment = HorizontalAlignment.Left;
                                    // The lap number is right-aligned in three characters. For
                                    // example, lap 7 appears as "Lap   7" followed by two spaces
                                    // and the formatted time.
                                    labelLapValid1.Content = "Lap " + lapNr.ToString("0").PadLeft(3, ' ') + "  " + timeFormat(lapTime);
                                    // Valid laps are white and invalid laps red. The fastest valid
                                    // lap is lime green. The equality test compares values from
                                    // the same column, so laps tied for fastest are all green.
                                    labelLapValid1.Foreground = lapValid ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Red;
                                    if ((minLap == lapTime) && lapValid)
                                    {
                                        labelLapValid1.Foreground = System.Windows.Media.Brushes.LimeGreen;
                                    }
                                    labelLapValid1.Margin = new Thickness(50, -1 + 15 * cnt1, 0, 0);
                                    gridDataLapChoice.Children.Add(labelLapValid1);

                                    
                                    Image compoundImage = new Image();
                                    BitmapImage tyres = new BitmapImage();
                                    tyres.BeginInit();
                                    // The tyre icon comes from mTyreImg, indexed by the compound
                                    // id in column 13.
                                    tyres.UriSource = mTyreImg[tyreCompID];
                                    tyres.EndInit();
                                    compoundImage.Source = tyres;
                                    compoundImage.Width = 14;
                                    compoundImage.Height = 14;
                                    compoundImage.HorizontalAlignment = HorizontalAlignment.Left;
                                    compoundImage.VerticalAlignment = VerticalAlignment.Top;
                                    compoundImage.Stretch = Stretch.Fill;
                                    compoundImage.Margin = new Thickness(160, 5 + 15 * cnt1, 0, 0);
                                    gridDataLapChoice.Children.Add(compoundImage);

                                    

                                    checkBox1[cnt1] = new CheckBox();
                                    // IsChecked is set before the Checked and Unchecked handlers
                                    // are attached, so setting the starting state does not fire
                                    // them.
                                    checkBox1[cnt1].IsChecked = infoLapTimeLapChecked[cnt1];
                                    // The name carries the row number ("CheckBox3" for row 3),
                                    // which is how the handlers find the row. The comparison
                                    // checkbox in the same row gets the same name.
                                    checkBox1[cnt1].Name = "CheckBox" + (cnt1).ToString();
                                    checkBox1[cnt1].Width = 30;
                                    checkBox1[cnt1].HorizontalAlignment = HorizontalAlignment.Left;
                                    checkBox1[cnt1].VerticalAlignment = VerticalAlignment.Top;
                                    checkBox1[cnt1].Margin = new Thickness(185, 5 + 15 * cnt1, 0, 0);
                                    // Both checking and unchecking go to the same handler. That
                                    // handler selects the row in either case.
                                    checkBox1[cnt1].Checked += ModuleCheckBoxLapClick;
                                    checkBox1[cnt1].Unchecked += ModuleCheckBoxLapClick;
                                    gridDataLapChoice.Children.Add(checkBox1[cnt1]);

                                    cmdCompare[cnt1] = new CheckBox();
                                    cmdCompare[cnt1].Resources.Add(typeof(Border), border_style1);
                                    cmdCompare[cnt1].IsChecked = infoLapTimeLapCompChecked[cnt1];
                                    cmdCompare[cnt1].Name = "CheckBox" + (cnt1).ToString();
                                    cmdCompare[cnt1].Width = 30;
                                    cmdCompare[cnt1].HorizontalAlignment = HorizontalAlignment.Left;
                                    cmdCompare[cnt1].VerticalAlignment = VerticalAlignment.Top;
                                    cmdCompare[cnt1].Margin = new Thickness(200, 5 + 15 * cnt1, 0, 0);
                                    cmdCompare[cnt1].Checked += ModuleCheckBoxLapCompClick;
                                    cmdCompare[cnt1].Unchecked += ModuleCheckBoxLapCompClick;
                                    gridDataLapChoice.Children.Add(cmdCompare[cnt1]);


                                    labelLapComment1 = new Label();
                                    labelLapComment1.FontFamily = new FontFamily("Consolas");
                                    labelLapComment1.FontSize = 10.0;
                                    labelLapComment1.Height = 25.0;
                                    labelLapComment1.Width = 300.0;
                                    labelLapComment1.HorizontalAlignment = HorizontalAlignment.Left;
                                    labelLapComment1.VerticalAlignment = VerticalAlignment.Top;
                                    labelLapComment1.VerticalContentAlignment = VerticalAlignment.Center;
                                    labelLapComment1.HorizontalContentAlignment = HorizontalAlignment.Left;
                                    labelLapComment1.Content = lapComment;
                                    labelLapComment1.Foreground = System.Windows.Media.Brushes.White;
                                    labelLapComment1.Margin = new Thickness(215, -1 + 15 * cnt1, 0, 0);
                                    gridDataLapChoice.Children.Add(labelLapComment1);

                                    cnt1++;
                                }
                                // setupDataCount ends up as the row count plus 2. For example, 3
                                // rows leave cnt1 at 4 and setupDataCount at 5, so the handlers
                                // scan indices 0 to 4.
                                setupDataCount = cnt1 + 1;
                            }
                        }       
                    }
                    
                    catch (Exception e1)
                    {
                        // Any failure is logged with a timestamp through SimpleDebugText. Rows
                        // added before the failure stay in the grid.
                        SimpleDebugText(DateTime.Now.ToString() + ": Cant display lap time overview in tabWindow/Setup: " + e1.Message);
                    }
                }
            }
        }
        private void btn_SetupDataSession_Click(object sender, RoutedEventArgs e)
        {
            // Switches to single-session mode. If a session link id exists it takes priority.
            typeOfSession = 1;
            if (m_sessionLinkIdentifier > 0)
            {
                dataSessionId = m_sessionLinkIdentifier;
            }
            // Falls back to id 1 so that the positive-id check in prepareSetupData lets the query
            // run.
            if (dataSessionId == 0)
            {
                dataSessionId = 1;
            }

            prepareSetupData(typeOfSession);
        }

        private void btn_SetupDataWeekend_Click(object sender, RoutedEventArgs e)
        {
            typeOfSession = 2;
            // When no weekend is known yet, the weekend id comes from m_weekendLinkIdentifier and
            // the session id from m_seasonLinkIdentifier.
            if (dataWeekendId == 0)
            {
                dataWeekendId = m_weekendLinkIdentifier;
                dataSessionId = m_seasonLinkIdentifier;
            }
            prepareSetupData(typeOfSession);
        }
        /// <summary>
        /// This handler is static and reaches the window through windowTab. It finds the row whose
        /// number matches the checkbox name, makes that the only checked row, loads its measurement
        /// file and redraws all four diagrams over the full range (1 to 99999).
        /// </summary>
        public static void ModuleCheckBoxLapClick(object? sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox? checkBox1 = sender as CheckBox;

            string meas = "";
            int index1 = 0;

            // If no name matches, meas stays empty and index 0 is the one marked as selected.
            if (checkBox1 != null)
            {
                string cname = checkBox1.Name;
                for (int i = 0; i < (setupDataCount); i++)
                {
                    if (cname == "CheckBox" + i.ToString())
                    {
                        meas = infoLapTimeMeasurement[i] + ".gz";
                        index1 = i;
                        infoLapTimeLapString = infoLapTimeMeasurement[i];
                        break;
                    }
                }

                for (int i = 0; i < (setupDataCount); i++)
                {
                    if (i == index1)
                    {
                        infoLapTimeLapChecked[i] = true;
                    }
                    else
                    {
                        infoLapTimeLapChecked[i] = false;
                    }
                }

                // These calls must stay in this order: the measurement is loaded first, the
                // diagrams drawn from it, and the window shown.
                windowTab.LoadMeasurement(meas);
                windowTab.updateDiagram();
                windowTab.updateDiagram1(1, 99999);
                windowTab.updateDiagram2();
                windowTab.updateDiagram3(1, 99999);
                windowTab.Show();
                // Rebuilding the list replaces every checkbox, including the sender, with fresh
                // ones whose states come from infoLapTimeLapChecked.
                windowTab.prepareSetupData(windowTab.typeOfSession);
            }
        }
        /// <summary>
        /// Toggles the comparison lap. Clicking the row that is already the comparison clears it.
        /// Clicking any other row loads that row's measurement as the comparison. Every other row
        /// is unmarked either way.
        /// </summary>
        public static void ModuleCheckBoxLapCompClick(object? sender, System.Windows.RoutedEventArgs e)
        {
            CheckBox? checkBox1 = sender as CheckBox;

            string meas = "";
            int index1 = 0;

            if (checkBox1 != null)
            {
                string cname = checkBox1.Name;
                for (int i = 0; i < (setupDataCount); i++)
                {
                    if (cname == "CheckBox" + i.ToString())
                    {
                        meas = infoLapTimeMeasurement[i] + ".gz";
                        // The comparison string is set here before the toggle and is emptied again
                        // below when the same row is clicked a second time.
                        infoLapTimeLapCompString = infoLapTimeMeasurement[i];
                        index1 = i;
                        break;
                    }
                }

                for (int i = 0; i < (setupDataCount); i++)
                {
                    if (i == index1)
                    {
                        // Unmarking clears the stored comparison, calls resetLapComp and redraws
                        // diagrams 1 and 3 without it.
                        if (infoLapTimeLapCompChecked[i] == true )
                        {
                            infoLapTimeLapCompChecked[i] = false;
                            infoLapTimeLapCompString = "";
                            resetLapComp();
                            lapCompChecked = false;
                            windowTab.updateDiagram1(0, 99999);
                            windowTab.updateDiagram3(1, 99999);
                        }
                        else
                        {
                            // Marking loads the comparison file, sets lapCompChecked, turns off
                            // zoom and redraws over the full range.
                            infoLapTimeLapCompChecked[i] = true;
                            windowTab.LoadCompMeasurement(meas);
                            lapCompChecked = true;
                            zoom = false;
                            windowTab.updateDiagram1(0, 99999);
                            windowTab.updateDiagram3(1, 99999);
                        }
                    }
                    else
                    {
                        infoLapTimeLapCompChecked[i] = false;
                    }
                }
                // The rebuild brings the comparison checkboxes back in line with
                // infoLapTimeLapCompChecked.
                windowTab.prepareSetupData(windowTab.typeOfSession);
            }
        }



        private void BtnRaceWeatherForecast_Click(object sender, RoutedEventArgs e)
        {
            // Runs only while the pitstop pane is showing. It brings back the weather and
            // race-preparation panes and collapses the pitstop pane together with its scenario,
            // save, export, import and reload controls.
            if (showPitStopStrategy)
            {
                double width1 = 710.0;
                double width99 = 705.0;
                double width2 = 300.0;

                double width1a = 0.0;

                DoubleAnimation doubleanimation1 = new DoubleAnimation(width1, new Duration(TimeSpan.FromMilliseconds(100.0)));
                DoubleAnimation doubleanimation1a = new DoubleAnimation(width1a, new Duration(TimeSpan.FromMilliseconds(100.0)));
                DoubleAnimation doubleanimation99 = new DoubleAnimation(width99, new Duration(TimeSpan.FromMilliseconds(100.0)));
                DoubleAnimation doubleanimation2 = new DoubleAnimation(width2, new Duration(TimeSpan.FromMilliseconds(100.0)));


                // Visibility is set before the animations start, so the panes that are growing are
                // already visible as they widen.
                gr_WeatherInfo.Visibility = Visibility.Visible;
                GbxRacePreparation.Visibility = Visibility.Visible;
                GbxPitstop.Visibility = Visibility.Collapsed;
                cmd_PitstopScenario.Visibility = Visibility.Collapsed;
                rc_saveSettings.Visibility = Visibility.Collapsed;
                ic_saveSettings.Visibility = Visibility.Collapsed;
                rc_export.Visibility = Visibility.Collapsed;
                ic_export.Visibility = Visibility.Collapsed;
                rc_import.Visibility = Visibility.Collapsed;
                ic_import.Visibility = Visibility.Collapsed;
                rc_reload.Visibility = Visibility.Collapsed;
                ic_reload.Visibility = Visibility.Collapsed;
                gb_Weather2Info.Visibility = Visibility.Visible;
                grRaceStartControl.Visibility = Visibility.Visible;

                // The weather and race-preparation panes grow to 710, the pitstop pane shrinks to
                // 0, the second weather box grows to 705 and the race-start control grows to a
                // height of 300.
                gr_WeatherInfo.BeginAnimation(WidthProperty, doubleanimation1);
                GbxRacePreparation.BeginAnimation(WidthProperty, doubleanimation1);
                GbxPitstop.BeginAnimation(WidthProperty, doubleanimation1a);
                gb_Weather2Info.BeginAnimation(WidthProperty, doubleanimation99);
                grRaceStartControl.BeginAnimation(HeightProperty, doubleanimation2);


                FocusManager.SetFocusedElement(this, gr_WeatherInfo);
                showPitStopStrategy = false;
            }
        }

        private void BtnPitstopStrategy_Click(object sender, RoutedEventArgs e)
        {
            // Runs only while the weather view is showing. The weather panes are shrunk to width
            // or height 0 without being collapsed, and the pitstop pane grows to 1420.
            if (!showPitStopStrategy)
            {
                double width2 = 0.0;
                double width1 = 1420.0;

                DoubleAnimation doubleanimation2 = new DoubleAnimation(width2, new Duration(TimeSpan.FromMilliseconds(100.0)));
                DoubleAnimation doubleanimation1 = new DoubleAnimation(width1, new Duration(TimeSpan.FromMilliseconds(100.0)));

                gr_WeatherInfo.BeginAnimation(WidthProperty, doubleanimation2);
                gb_Weather2Info.BeginAnimation(WidthProperty, doubleanimation2);
                grRaceStartControl.BeginAnimation(HeightProperty, doubleanimation2);
                GbxPitstop.BeginAnimation(WidthProperty, doubleanimation1);
                GbxRacePreparation.BeginAnimation(WidthProperty, doubleanimation2);
                // Only the pitstop pane and its action controls have their visibility changed
                // here. The mirror handler collapses them again.
                GbxPitstop.Visibility = Visibility.Visible;
                cmd_PitstopScenario.Visibility = Visibility.Visible;
                rc_saveSettings.Visibility = Visibility.Visible;
                ic_saveSettings.Visibility = Visibility.Visible;
                rc_export.Visibility = Visibility.Visible;
                ic_export.Visibility = Visibility.Visible;
                rc_import.Visibility = Visibility.Visible;
                ic_import.Visibility = Visibility.Visible;
                rc_reload.Visibility = Visibility.Visible;
                ic_reload.Visibility = Visibility.Visible;

                FocusManager.SetFocusedElement(this, GbxPitstop);
                showPitStopStrategy = true;
            }
        }

        private void UpdateTelemetryC_Cancel(object sender, RoutedEventArgs e)
        {
            // Cancels the comparison lap by clearing every comparison flag the last rebuild used.
            for (int i = 0; i < setupDataCount; i++)
            {
                infoLapTimeLapCompChecked[i] = false;
                infoLapTimeLapCompString = "";
            }
            lapCompChecked = false;
            // The list is rebuilt and diagrams 1 and 3 are redrawn with lapCompChecked already
            // false. resetLapComp runs after that.
            prepareSetupData(typeOfSession);
            windowTab.updateDiagram1(0, 99999);
            windowTab.updateDiagram3(1, 99999);
            resetLapComp();
        }
    }
}
