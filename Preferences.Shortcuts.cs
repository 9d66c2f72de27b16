/*
 * Handles the Preferences window's settings for two cycle-info button codes, the side-table font
 * reset, the layout and opacity of widget 4, and the multiplayer driver names. Each button code is
 * kept in sync both ways: typing a number stores it and selects the matching label in a combo box,
 * and picking a label writes its key back into the text box, which fires the text handler again.
 * Widget 4 choices go into static MainWindow fields and are applied by UpdateWidget4. Driver names
 * come either from a MySQL table for the current session or from 22 pairs of text boxes. Both
 * sources write into MainWindow's driverAbr and driverName arrays, indexed by driver ID, and mark
 * entries in m_driverRen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MySqlConnector;
using static TeamTelemetry_F1_2023.MainWindow;
namespace TeamTelemetry_F1_2023
{
    public partial class Preferences : Window
    {
        /// <summary>
        /// Mirrors the text box into MainWindow.pButton1 and into cmb_CycleInfoButton by looking up
        /// the code's label in cycleInfoButtonDic and then finding that label's position in
        /// cycleInfoButtonList.
        /// </summary>
        void tb_pButton1_TextChanged(object sender, TextChangedEventArgs e)
        {
            string buttonLabel;
            int buttonKey = 0;
            // If parsing fails, buttonKey is 0 and the stored button stays unchanged. The lookup
            // below still runs with key 0.
            if (int.TryParse(tb_pButton1.Text, out buttonKey))
            {
                MainWindow.pButton1 = buttonKey;
            }
            // The combo box field can still be null when this handler runs, so the lookup is
            // skipped in that case.
            if (cmb_CycleInfoButton != null)
            {
                try
                {
                    if (cycleInfoButtonDic.ContainsKey(buttonKey))
                    {
                        buttonLabel = cycleInfoButtonDic[buttonKey];
                        // Find item in list 'string with int' which is in dictionary value
                        int index = cycleInfoButtonList.FindIndex(x => x == buttonLabel);
                        // FindIndex returns -1 when the label is not in cycleInfoButtonList, and a
                        // SelectedIndex of -1 leaves the combo box with no selection.
                        cmb_CycleInfoButton.SelectedIndex = index;
                    }
                }
                catch
                {
                    buttonLabel = "";
                    // On any exception from the lookup, the first combo box entry is selected
                    // instead.
                    cmb_CycleInfoButton.SelectedIndex = 0;
                }
            }

        }

        /// <summary>
        /// Same round trip as the first button handler, but it stores pButton2 and selects the
        /// entry in cmb_TabCycleInfoButton.
        /// </summary>
        void tb_pTabButton2_TextChanged(object sender, TextChangedEventArgs e)
        {
            string buttonLabel;
            int buttonKey = 0;
            // If parsing fails, buttonKey is 0 and the stored button stays unchanged. The lookup
            // below still runs with key 0.
            if (int.TryParse(tb_pButton2.Text, out buttonKey))
            {
                MainWindow.pButton2 = buttonKey;
            }
            if (cmb_CycleInfoButton != null)
            {
                try
                {
                    if (cycleInfoButtonDic.ContainsKey(buttonKey))
                    {
                        buttonLabel = cycleInfoButtonDic[buttonKey];
                        // Find item in list 'string with int' which is in dictionary value
                        int index = cycleInfoButtonList.FindIndex(x => x == buttonLabel);
                        cmb_TabCycleInfoButton.SelectedIndex = index;
                    }
                }
                catch
                {
                    buttonLabel = "";
                    cmb_TabCycleInfoButton.SelectedIndex = 0;
                }
            }

        }

        /// <summary>
        /// Reverse lookup: scans cycleInfoButtonDic for the entry whose value equals the selected
        /// label. For example, a label stored under key 12 sets the text box to "12", whose
        /// TextChanged handler stores 12 in pButton1 and selects the same label again.
        /// </summary>
        private void Cmb_CycleInfoButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedItem = cmb_CycleInfoButton.SelectedItem as string;
            int key = 0;
            foreach (var item in cycleInfoButtonDic)
            {
                // If several keys share the same label, the first one the dictionary enumerates
                // wins.
                if (item.Value == selectedItem)
                {
                    key = item.Key;
                    break;
                }
            }
            // A key of 0 means no match, so the text box stays as it is. It also means a label
            // stored under key 0 can never be written back this way.
            if (key != 0)
            {
                tb_pButton1.Text = key.ToString();
            }
        }

        /// <summary>
        /// Reverse lookup for the second button; writing tb_pButton2 fires its TextChanged handler,
        /// which stores the key in pButton2.
        /// </summary>
        private void Cmb_TabCycleInfoButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedItem = cmb_TabCycleInfoButton.SelectedItem as string;
            int key = 0;
            foreach (var item in cycleInfoButtonDic)
            {
                if (item.Value == selectedItem)
                {
                    key = item.Key;
                    break;
                }
            }
            if (key != 0)
            {
                tb_pButton2.Text = key.ToString();
            }
        }
        private void Tb_pButton1_Loaded(object sender, RoutedEventArgs e)
        {
            // Eight characters keep any typed number within int range: the largest, 99999999, is
            // far below 2147483647, so TryParse never fails through overflow.
            tb_pButton1.MaxLength = 8;
        }
        void Tb_pTabButton2_Loaded(object sender, RoutedEventArgs e)
        {
            tb_pButton2.MaxLength = 8;
        }

        /// <summary>
        /// Restores the side-table font to size 20 and the family "Arial Rounded MT Bold", both in
        /// MainWindow's static fields and on the preview label, before passing the size to
        /// UpdateFonts.
        /// </summary>
        private void ResetFont_Button_Click(object sender, RoutedEventArgs e)
        {
            double fontSize = 20;
            MainWindow.pSideTableFontSize = 20;
            lb_FontDirectory.FontSize = MainWindow.pSideTableFontSize;
            int index = 0;
            lb_FontDirectory.Content = "Arial Rounded MT Bold";
            MainWindow.family = new FontFamily("Arial Rounded MT Bold");
            MainWindow.pSideTableFontPath = "Arial Rounded MT Bold";
            lb_FontDirectory.FontFamily = MainWindow.family;

            if (cmb_Font_size != null)
            {
                try
                {
                    // For the double 20, ToString gives "20", so the entry "20" is selected if
                    // fontSizeList contains it; otherwise FindIndex gives -1 and the selection is
                    // cleared.
                    index = fontSizeList.FindIndex(x => x == fontSize.ToString());
                    cmb_Font_size.SelectedIndex = index;
                }
                catch
                {
                    index = 0;
                    cmb_Font_size.SelectedIndex = index;
                }
            }
            MainWindow.UpdateFonts(fontSize);
        }

        /// <summary>
        /// Fills the layout combo box from W4_Layouts and selects the stored layout. When this
        /// changes the selection, SelectionChanged runs and applies the layout straight away.
        /// </summary>
        private void Cmd_W4_layout_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as ComboBox).ItemsSource = W4_Layouts;
            try
            {
                // If pW4Selection is null, ToString throws and the catch selects the first layout.
                int index = W4_Layouts.FindIndex(x => x == MainWindow.pW4Selection.ToString());
                cmd_W4_layout.SelectedIndex = index;
            }
            catch
            {
                cmd_W4_layout.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Hides both widget 4 windows before UpdateWidget4 shows the chosen one, so switching
        /// layouts leaves only the new window on screen. With no selection, SelectedItem is null
        /// and neither window is shown again.
        /// </summary>
        private void Cmd_W4_layout_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MainWindow.pW4Selection = cmd_W4_layout.SelectedItem as string;
            MainWindow.windowRace4.Hide(); MainWindow.windowRaceSpeedo_V1.Hide();
            UpdateWidget4();
        }

        /// <summary>
        /// Shows the widget 4 window for pW4Selection when pWidget4 is on and applies the opacity.
        /// Opacity is set even when pDisplayInGameWindow keeps the window hidden. Any other layout
        /// string, or pWidget4 off, leaves both windows untouched.
        /// </summary>
        public static void UpdateWidget4()
        {
            if (MainWindow.pW4Selection == "Legacy" && MainWindow.pWidget4)
            {
                if (MainWindow.pDisplayInGameWindow) { MainWindow.windowRace4.Show(); }
                // pW4Opacity is a percentage: 75 gives 0.75. Dividing by 100.0 keeps the result
                // fractional, whereas integer division would turn every value below 100 into 0.
                MainWindow.windowRace4.RecBackGround.Opacity = MainWindow.pW4Opacity / 100.0;
            }
            else if (MainWindow.pW4Selection == "Speedo_V1" && MainWindow.pWidget4)
            {
                if (MainWindow.pDisplayInGameWindow) { MainWindow.windowRaceSpeedo_V1.Show(); }
                // The cast to double gives the same fractional division as in the Legacy branch.
                double opacity = (double)MainWindow.pW4Opacity / 100;
                MainWindow.windowRaceSpeedo_V1.rec_back.Opacity = opacity;
            }
        }

        private void Slider_W4_Opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The cast truncates, so a slider value of 42.7 is stored as 42 and becomes an opacity
            // of 0.42.
            MainWindow.pW4Opacity = (int)sld_W4_Opacity.Value;
            UpdateWidget4();
        }

        void Sld_W4_Opacity_Loaded(object sender, RoutedEventArgs e)
        {
            // If the stored value differs from the slider's current value, this assignment raises
            // ValueChanged, which also runs UpdateWidget4.
            sld_W4_Opacity.Value = MainWindow.pW4Opacity;
        }

        // RENAME
        private void Button_UpdateMulti(object sender, RoutedEventArgs e)
        {
            // Manual lobby update: stops dispatcherTimer if it exists and is running, resets the
            // button colour, then reloads names from the database.
            if (dispatcherTimer != null)
            {
                if (dispatcherTimer.IsEnabled)
                {
                    dispatcherTimer.Stop();
                }
            }

            // Change Color of update button back to default
            btn_LobbyUpdate.Background = Brushes.LightGray;

            // Names are loaded first, so UpdateMultiplayer runs after driverAbr and driverName
            // already hold the database values.
            LoadMultiplayerNames();
            UpdateMultiplayer();
        }

        /// <summary>
        /// Loads the names of the multiplayer session m_sessionUID_private from the team database
        /// (Multiplayer_V2) into the drivers of the grid, while the rename option is on and the
        /// program is online; the Update button and the automatic update (pMultiSQLAuto) call it.
        /// </summary>
        public static void LoadMultiplayerNames()
        {
            // Does nothing unless the database option is on and the program is not offline.
            if (MainWindow.pMultiSQL && MainWindow.pOffline == false)
            {
                try
                {
                    // Load data 
                    string username = "SELECT * FROM Multiplayer_V2 where session = @session;";
                    using (MySqlConnection conn = new MySqlConnection(MainWindow.connString))
                    {
                        conn.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(username);
                        using (MySqlCommand command = new MySqlCommand(username, conn))
                        {
                            // The session ID is bound in its string form as a query parameter
                            // rather than written into the SQL text.
                            command.Parameters.AddWithValue("@session", MainWindow.m_sessionUID_private.ToString());
                            using (MySqlDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    Console.WriteLine("Driver ID: " + reader[5]?.ToString());

                                    // Slots 1 to 22 are scanned and slot 0 is skipped. Every slot
                                    // whose ID matches the row's driver ID (column 5) takes column
                                    // 6 as the abbreviation and column 7 as the full name.
                                    for (int i = 1; i < 23; i++)
                                    {
                                        // Convert.ToInt16 throws on a null or non-numeric driver
                                        // ID. That ends the read loop and jumps to the catch, and
                                        // drivers already updated from earlier rows keep their new
                                        // names.
                                        if (Convert.ToInt16(reader[5]) == MainWindow.m_Platz_ID[i])
                                        {
                                            // The arrays are indexed by driver ID, not by slot.
                                            // For example, if m_Platz_ID[3] is 7 and the row's
                                            // driver ID is 7, the row fills driverAbr[7] and
                                            // driverName[7].
                                            MainWindow.driverAbr[MainWindow.m_Platz_ID[i]] = reader[6].ToString();
                                            MainWindow.driverName[MainWindow.m_Platz_ID[i]] = reader[7].ToString();
                                            // The value 2 marks a name loaded from the database,
                                            // while CheckLbColor uses 1 for a name edited by hand.
                                            MainWindow.m_driverRen[MainWindow.m_Platz_ID[i]] = 2;
                                            Console.WriteLine(reader[6].ToString() + " | " + reader[7].ToString());
                                        }
                                    }
                                }
                                reader.Close();
                                conn.Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Can't establish mysql connection.");
                    // Any failure, from connecting to reading, is only logged with a timestamp and
                    // not rethrown, so callers carry on, and Button_UpdateMulti still runs
                    // UpdateMultiplayer.
                    MainWindow.BackgroundLog(DateTime.Now.ToString() + ": Can't load multiplayer names: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Copies the 22 pairs of abbreviation and name text boxes into driverAbr and driverName,
        /// using m_Platz_ID_Rename to map each row number to a driver ID, then raises the race
        /// table and rival selection flags.
        /// </summary>
        private void Button_RenameMulti(object sender, RoutedEventArgs e)
        {
            // CheckLbColor must run before the assignment: afterwards the array and the text box
            // would already match and the change would go unmarked.
            CheckLbColor(tb_DrvNam1, tb_DrvNamLong1, 1);
            MainWindow.driverAbr[m_Platz_ID_Rename[1]] = tb_DrvNam1.Text;

            CheckLbColor(tb_DrvNam2, tb_DrvNamLong2, 2);
            MainWindow.driverAbr[m_Platz_ID_Rename[2]] = tb_DrvNam2.Text;

            CheckLbColor(tb_DrvNam3, tb_DrvNamLong3, 3);
            MainWindow.driverAbr[m_Platz_ID_Rename[3]] = tb_DrvNam3.Text;

            CheckLbColor(tb_DrvNam4, tb_DrvNamLong4, 4);
            MainWindow.driverAbr[m_Platz_ID_Rename[4]] = tb_DrvNam4.Text;

            CheckLbColor(tb_DrvNam5, tb_DrvNamLong5, 5);
            MainWindow.driverAbr[m_Platz_ID_Rename[5]] = tb_DrvNam5.Text;

            CheckLbColor(tb_DrvNam6, tb_DrvNamLong6, 6);
            MainWindow.driverAbr[m_Platz_ID_Rename[6]] = tb_DrvNam6.Text;

            CheckLbColor(tb_DrvNam7, tb_DrvNamLong7, 7);
            MainWindow.driverAbr[m_Platz_ID_Rename[7]] = tb_DrvNam7.Text;

            CheckLbColor(tb_DrvNam8, tb_DrvNamLong8, 8);
            MainWindow.driverAbr[m_Platz_ID_Rename[8]] = tb_DrvNam8.Text;

            CheckLbColor(tb_DrvNam9, tb_DrvNamLong9, 9);
            MainWindow.driverAbr[m_Platz_ID_Rename[9]] = tb_DrvNam9.Text;

            CheckLbColor(tb_DrvNam10, tb_DrvNamLong10, 10);
            MainWindow.driverAbr[m_Platz_ID_Rename[10]] = tb_DrvNam10.Text;

            CheckLbColor(tb_DrvNam11, tb_DrvNamLong11, 11);
            MainWindow.driverAbr[m_Platz_ID_Rename[11]] = tb_DrvNam11.Text;

            CheckLbColor(tb_DrvNam12, tb_DrvNamLong12, 12);
            MainWindow.driverAbr[m_Platz_ID_Rename[12]] = tb_DrvNam12.Text;

            CheckLbColor(tb_DrvNam13, tb_DrvNamLong13, 13);
            MainWindow.driverAbr[m_Platz_ID_Rename[13]] = tb_DrvNam13.Text;

            CheckLbColor(tb_DrvNam14, tb_DrvNamLong14, 14);
            MainWindow.driverAbr[m_Platz_ID_Rename[14]] = tb_DrvNam14.Text;

            CheckLbColor(tb_DrvNam15, tb_DrvNamLong15, 15);
            MainWindow.driverAbr[m_Platz_ID_Rename[15]] = tb_DrvNam15.Text;

            CheckLbColor(tb_DrvNam16, tb_DrvNamLong16, 16);
            MainWindow.driverAbr[m_Platz_ID_Rename[16]] = tb_DrvNam16.Text;

            CheckLbColor(tb_DrvNam17, tb_DrvNamLong17, 17);
            MainWindow.driverAbr[m_Platz_ID_Rename[17]] = tb_DrvNam17.Text;

            CheckLbColor(tb_DrvNam18, tb_DrvNamLong18, 18);
            MainWindow.driverAbr[m_Platz_ID_Rename[18]] = tb_DrvNam18.Text;

            CheckLbColor(tb_DrvNam19, tb_DrvNamLong19, 19);
            MainWindow.driverAbr[m_Platz_ID_Rename[19]] = tb_DrvNam19.Text;

            CheckLbColor(tb_DrvNam20, tb_DrvNamLong20, 20);
            MainWindow.driverAbr[m_Platz_ID_Rename[20]] = tb_DrvNam20.Text;

            CheckLbColor(tb_DrvNam21, tb_DrvNamLong21, 21);
            MainWindow.driverAbr[m_Platz_ID_Rename[21]] = tb_DrvNam21.Text;

            CheckLbColor(tb_DrvNam22, tb_DrvNamLong22, 22);
            MainWindow.driverAbr[m_Platz_ID_Rename[22]] = tb_DrvNam22.Text;


            // Names are written only after all 22 checks, so each check compared the text box
            // against the old name. If two rows map to the same driver ID, the later row's text
            // wins.
            MainWindow.driverName[m_Platz_ID_Rename[1]] = tb_DrvNamLong1.Text;
            MainWindow.driverName[m_Platz_ID_Rename[2]] = tb_DrvNamLong2.Text;
            MainWindow.driverName[m_Platz_ID_Rename[3]] = tb_DrvNamLong3.Text;
            MainWindow.driverName[m_Platz_ID_Rename[4]] = tb_DrvNamLong4.Text;
            MainWindow.driverName[m_Platz_ID_Rename[5]] = tb_DrvNamLong5.Text;
            MainWindow.driverName[m_Platz_ID_Rename[6]] = tb_DrvNamLong6.Text;
            MainWindow.driverName[m_Platz_ID_Rename[7]] = tb_DrvNamLong7.Text;
            MainWindow.driverName[m_Platz_ID_Rename[8]] = tb_DrvNamLong8.Text;
            MainWindow.driverName[m_Platz_ID_Rename[9]] = tb_DrvNamLong9.Text;
            MainWindow.driverName[m_Platz_ID_Rename[10]] = tb_DrvNamLong10.Text;
            MainWindow.driverName[m_Platz_ID_Rename[11]] = tb_DrvNamLong11.Text;
            MainWindow.driverName[m_Platz_ID_Rename[12]] = tb_DrvNamLong12.Text;
            MainWindow.driverName[m_Platz_ID_Rename[13]] = tb_DrvNamLong13.Text;
            MainWindow.driverName[m_Platz_ID_Rename[14]] = tb_DrvNamLong14.Text;
            MainWindow.driverName[m_Platz_ID_Rename[15]] = tb_DrvNamLong15.Text;
            MainWindow.driverName[m_Platz_ID_Rename[16]] = tb_DrvNamLong16.Text;
            MainWindow.driverName[m_Platz_ID_Rename[17]] = tb_DrvNamLong17.Text;
            MainWindow.driverName[m_Platz_ID_Rename[18]] = tb_DrvNamLong18.Text;
            MainWindow.driverName[m_Platz_ID_Rename[19]] = tb_DrvNamLong19.Text;
            MainWindow.driverName[m_Platz_ID_Rename[20]] = tb_DrvNamLong20.Text;
            MainWindow.driverName[m_Platz_ID_Rename[21]] = tb_DrvNamLong21.Text;
            MainWindow.driverName[m_Platz_ID_Rename[22]] = tb_DrvNamLong22.Text;

            // The race table flag is set before UpdateMultiplayer runs, and the rival selection
            // flag after it.
            MainWindow.triggerRaceTable = true;

            UpdateMultiplayer();

            MainWindow.triggerRivalSelection = true;
        }

        /// <summary>
        /// Marks the driver mapped to row val as renamed when either its stored abbreviation or its
        /// stored name differs from the text box.
        /// </summary>
        void CheckLbColor(System.Windows.Controls.TextBox tmpAbr, System.Windows.Controls.TextBox tmpName, int val)
        {
            if (MainWindow.driverAbr[m_Platz_ID_Rename[val]] != tmpAbr.Text ||
            MainWindow.driverName[m_Platz_ID_Rename[val]] != tmpName.Text)
            {
                // Nothing is reset when both values match, so an existing mark such as 2 from the
                // database load stays in place.
                MainWindow.m_driverRen[m_Platz_ID_Rename[val]] = 1; // Rename if value is 1
            }
        }
    }
}
