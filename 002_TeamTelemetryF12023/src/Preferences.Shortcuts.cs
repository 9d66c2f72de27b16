/*
 * Handles events on the preferences window and writes every choice into static fields on
 * MainWindow, which the rest of the program reads. Button codes typed as numbers are kept in step
 * with their names in combo boxes through the cycleInfoButtonDic map, in both directions. Other
 * handlers reset the side-table font, pick the layout and opacity of the fourth race widget, and
 * fill driver names. Driver names come either from a MySQL table for the current session or from
 * the rename text boxes, and each path ends in UpdateMultiplayer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MySqlConnector;


namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        /// <summary>
        /// Parses the typed code and stores it in MainWindow.pButton2 only when it parses. The
        /// combo box is then moved to the matching name. Text that does not parse leaves tmpVal at
        /// 0.
        /// </summary>
        private void tb_pTabButton2_TextChanged(object sender, TextChangedEventArgs e)
        {
            string tmpButton;
            int tmpVal = 0;
            if (int.TryParse(tb_pButton2.Text, out tmpVal)){ MainWindow.pButton2 = Convert.ToInt32(tmpVal); }
            if (cmb_CycleInfoButton != null)
            {
                try
                {                                        
                    // A code with no entry in the dictionary throws KeyNotFoundException, and the
                    // catch then selects the first entry. A name that is not in
                    // cycleInfoButtonList makes FindIndex return -1, which clears the selection
                    // without throwing.
                    tmpButton = cycleInfoButtonDic[tmpVal];
                    int tmpIndex = cycleInfoButtonList.FindIndex(x => x == tmpButton);                    
                    cmb_TabCycleInfoButton.SelectedIndex = tmpIndex;

                }
                catch
                {
                    tmpButton = "";
                    cmb_TabCycleInfoButton.SelectedIndex = 0;
                }
                
            }
        }

        /// <summary>
        /// Reverse lookup from the selected name to its numeric code, done by a linear scan of the
        /// dictionary. The first key whose value matches wins.
        /// </summary>
        private void Cmb_CycleInfoButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectValue = cmb_CycleInfoButton.SelectedItem as string;
            int tmpKey = 0;
            foreach (var kvp in cycleInfoButtonDic)
            {
                if (kvp.Value == selectValue)
                {
                    tmpKey = kvp.Key;
                    break;
                }
            }
            // 0 serves as "no match", so a selection that maps to key 0, or a null item, leaves
            // the text box unchanged.
            if(tmpKey != 0)
            {
                tb_pButton1.Text = tmpKey.ToString();
            }
        }
        /// <summary>
        /// Same reverse lookup as the handler above, but it writes tb_pButton2 instead of
        /// tb_pButton1. Setting the Text raises that box's TextChanged event.
        /// </summary>
        private void Cmb_TabCycleInfoButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectValue = cmb_TabCycleInfoButton.SelectedItem as string;
            int tmpKey = 0;
            foreach (var kvp in cycleInfoButtonDic)
            {
                if (kvp.Value == selectValue)
                {
                    tmpKey = kvp.Key;
                    break;
                }
            }
            if (tmpKey != 0)
            {
                tb_pButton2.Text = tmpKey.ToString();
            }
        }
        private void Tb_pButton1_Loaded(object sender, RoutedEventArgs e)
        {
            // Eight characters keep any all-digit entry within int range (99,999,999 is below
            // int.MaxValue), so TryParse fails only on non-digits, a sign or an empty box.
            tb_pButton1.MaxLength = 8;                        
        }

        private void Tb_pTabButton2_Loaded(object sender, RoutedEventArgs e)
        {
            // Same eight-character limit as the first button box.
            tb_pButton2.MaxLength = 8;            
        }

        /// <summary>
        /// Restores the default side-table font: size 20 and the named family. The change goes to
        /// MainWindow's fields, the preview label and, through UpdateFonts, the rest of the
        /// display.
        /// </summary>
        private void ResetFont_Button_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.pSideTableFontSize = 20;
            double FontValue = 20;           
            lb_FontDirectory.FontSize = MainWindow.pSideTableFontSize;            
            lb_FontDirectory.Content = "Arial Rounded MT Bold";
            MainWindow.family = new FontFamily("Arial Rounded MT Bold");
            MainWindow.pSideTableFontPath = "Arial Rounded MT Bold";
            lb_FontDirectory.FontFamily = MainWindow.family;


            if (cmb_Font_size != null)
            {
                try
                {
                    // Looks for the string "20" in fontSizeList. If it is absent, FindIndex gives
                    // -1 and the size combo box ends up with no selection.
                    int tmpIndex = fontSizeList.FindIndex(x => x == FontValue.ToString());
                    cmb_Font_size.SelectedIndex = tmpIndex;
                }
                catch
                {

                    cmb_Font_size.SelectedIndex = 0;
                }
            }
            MainWindow.UpdateFonts(FontValue);
        }

        /// <summary>
        /// Fills the layout combo box and selects the stored layout. Setting SelectedIndex can
        /// raise SelectionChanged, which writes the value back and shows or hides the widget
        /// windows.
        /// </summary>
        private void Cmd_W4_layout_Loaded(object sender, RoutedEventArgs e)
        {            
            ComboBox tmpcombobox = sender as ComboBox;                        
            tmpcombobox.ItemsSource = W4_Layouts;
            try
            {
                int tmpIndex = W4_Layouts.FindIndex(x => x == MainWindow.pW4Selection.ToString());
                cmd_W4_layout.SelectedIndex = tmpIndex;
            }
            catch
            {

                cmd_W4_layout.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Hides both widget windows first, so that UpdateWidget4 leaves at most the newly chosen
        /// one visible. A layout name other than "Legacy" or "Speedo_V1" leaves both hidden.
        /// </summary>
        private void Cmd_W4_layout_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MainWindow.pW4Selection = cmd_W4_layout.SelectedItem as string;
            MainWindow.windowRace4.Hide();            
            MainWindow.windowRaceSpeedo_V1.Hide();           
            UpdateWidget4();
        }

        /// <summary>
        /// Shows the window for the stored layout only when widget 4 is enabled and in-game display
        /// is on. The background opacity is applied whenever widget 4 is enabled. Opacity is kept
        /// as a percentage, so 75 becomes 0.75.
        /// </summary>
        public static void UpdateWidget4()
        {
            if (MainWindow.pW4Selection == "Legacy" && MainWindow.pWidget4)
            {
                if (MainWindow.pDisplayInGameWindow){MainWindow.windowRace4.Show(); }
                double tmpOpacity = (double)MainWindow.pW4Opacity / 100;
                MainWindow.windowRace4.RecBackGround.Opacity = tmpOpacity;


            }
            else
            if (MainWindow.pW4Selection == "Speedo_V1" && MainWindow.pWidget4)
            {
                if (MainWindow.pDisplayInGameWindow){ MainWindow.windowRaceSpeedo_V1.Show(); }
                double tmpOpacity = (double)MainWindow.pW4Opacity / 100;
                MainWindow.windowRaceSpeedo_V1.rec_back.Opacity = tmpOpacity;
            }


        }

       


        /// <summary>
        /// The cast truncates the slider value. For example, 62.7 is stored as 62 and applied as
        /// 0.62. Windows are not hidden here, so the current visibility stays as it is.
        /// </summary>
        private void Slider_W4_Opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MainWindow.pW4Opacity = (int)sld_W4_Opacity.Value;
            UpdateWidget4();
        }

        private void Sld_W4_Opacity_Loaded(object sender, RoutedEventArgs e)
        {
            sld_W4_Opacity.Value = MainWindow.pW4Opacity;
        }

        /// <summary>
        /// When multiplayer SQL is enabled, reads all rows for the current session UID and copies
        /// names into MainWindow's arrays. UpdateMultiplayer runs in every case, including when SQL
        /// is off or the query fails.
        /// </summary>
        private void Button_UpdateMulti(object sender, RoutedEventArgs e)
        {            
            if (MainWindow.pMultiSQL)
            {
                try
                {
                    string strInsert = "SELECT * FROM Multiplayer_V2 where session = @session;";

                    using (var conn = new MySqlConnection(MainWindow.connString))
                    {
                        conn.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(strInsert);
                        using (var cmd = new MySqlCommand(strInsert, conn))
                        {
                            // The session UID is passed as a string parameter rather than joined
                            // into the SQL text.
                            cmd.Parameters.AddWithValue("@session", MainWindow.m_sessionUID_private.ToString());
                            using (var reader = cmd.ExecuteReader())
                            {

                                // Columns are read by position: index 4 is the driver ID, 5 is the
                                // abbreviation and 6 is the long name. Changing the table's column
                                // order would shift these fields.
                                while (reader.Read())
                                {
                                    Console.WriteLine("Driver ID: " + reader[4]);

                                    // Checks positions 1 to 22 of m_Platz_ID. Every position whose
                                    // ID equals the row's driver ID receives the name, stored at
                                    // the ID's index. A value in column 4 that cannot convert to
                                    // Int16 throws, and the catch below then skips the remaining
                                    // rows.
                                    for (int i = 1; i < 23; i++)
                                    {

                                        if (Convert.ToInt16(reader[4]) == MainWindow.m_Platz_ID[i])
                                        {
                                            MainWindow.driverAbr[MainWindow.m_Platz_ID[i]] = reader[5].ToString();
                                            MainWindow.driverName[MainWindow.m_Platz_ID[i]] = reader[6].ToString();
                                            // Marks the driver's names as set from the database
                                            // with the value 2. CheckLbColor uses 1 for a manual
                                            // rename.
                                            MainWindow.m_driverRen[MainWindow.m_Platz_ID[i]] = 2;
                                            Console.WriteLine(reader[5].ToString() + " | " + reader[6].ToString());
                                        }
                                    }

                                }
                                reader.Close();
                            }
                        }
                        conn.Close();
                    }
                }
                catch
                {

                    // Any exception, whether from connecting, the query or the conversion, is
                    // reported only on the console. Names copied before the failure stay in place.
                    Console.WriteLine("Can't establish mysql connection.");

                }

            }

            UpdateMultiplayer();
        }

        /// <summary>
        /// Applies the 22 pairs of rename boxes to the driver arrays, indexed through
        /// m_Platz_ID_Rename. Each CheckLbColor call must come before its pair is written, because
        /// it compares the boxes against the values still stored.
        /// </summary>
        private void Button_RenameMulti(object sender, RoutedEventArgs e)
        {
            CheckLbColor(tb_DrvNam1, tb_DrvNamLong1, 1);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[1]] = tb_DrvNam1.Text;

            CheckLbColor(tb_DrvNam2, tb_DrvNamLong2, 2);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[2]] = tb_DrvNam2.Text;
            
            CheckLbColor(tb_DrvNam3, tb_DrvNamLong3, 3);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[3]] = tb_DrvNam3.Text;
            
            CheckLbColor(tb_DrvNam4, tb_DrvNamLong4, 4);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[4]] = tb_DrvNam4.Text;
            
            CheckLbColor(tb_DrvNam5, tb_DrvNamLong5, 5);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[5]] = tb_DrvNam5.Text;
            
            CheckLbColor(tb_DrvNam6, tb_DrvNamLong6, 6);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[6]] = tb_DrvNam6.Text;
            
            CheckLbColor(tb_DrvNam7, tb_DrvNamLong7, 7);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[7]] = tb_DrvNam7.Text;
            
            CheckLbColor(tb_DrvNam8, tb_DrvNamLong8, 8);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[8]] = tb_DrvNam8.Text;
            
            CheckLbColor(tb_DrvNam9, tb_DrvNamLong9, 9);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[9]] = tb_DrvNam9.Text;
            
            CheckLbColor(tb_DrvNam10, tb_DrvNamLong10, 10);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[10]] = tb_DrvNam10.Text;
            
            CheckLbColor(tb_DrvNam11, tb_DrvNamLong11, 11);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[11]] = tb_DrvNam11.Text;
            
            CheckLbColor(tb_DrvNam12, tb_DrvNamLong12, 12);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[12]] = tb_DrvNam12.Text;
            
            CheckLbColor(tb_DrvNam13, tb_DrvNamLong13, 13);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[13]] = tb_DrvNam13.Text;
            
            CheckLbColor(tb_DrvNam14, tb_DrvNamLong14, 14);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[14]] = tb_DrvNam14.Text;
            
            CheckLbColor(tb_DrvNam15, tb_DrvNamLong15, 15);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[15]] = tb_DrvNam15.Text;
            
            CheckLbColor(tb_DrvNam16, tb_DrvNamLong16, 16);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[16]] = tb_DrvNam16.Text;
            
            CheckLbColor(tb_DrvNam17, tb_DrvNamLong17, 17);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[17]] = tb_DrvNam17.Text;
            
            CheckLbColor(tb_DrvNam18, tb_DrvNamLong18, 18);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[18]] = tb_DrvNam18.Text;
            
            CheckLbColor(tb_DrvNam19, tb_DrvNamLong19, 19);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[19]] = tb_DrvNam19.Text;
            
            CheckLbColor(tb_DrvNam20, tb_DrvNamLong20, 20);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[20]] = tb_DrvNam20.Text;
            
            CheckLbColor(tb_DrvNam21, tb_DrvNamLong21, 21);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[21]] = tb_DrvNam21.Text;
            
            CheckLbColor(tb_DrvNam22, tb_DrvNamLong22, 22);
            MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[22]] = tb_DrvNam22.Text;

            //change long driver names
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[1]] = tb_DrvNamLong1.Text;
            // Long names are written only after all 22 checks have run, so each check compares
            // against the old long name.
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[2]] = tb_DrvNamLong2.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[3]] = tb_DrvNamLong3.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[4]] = tb_DrvNamLong4.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[5]] = tb_DrvNamLong5.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[6]] = tb_DrvNamLong6.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[7]] = tb_DrvNamLong7.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[8]] = tb_DrvNamLong8.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[9]] = tb_DrvNamLong9.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[10]] = tb_DrvNamLong10.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[11]] = tb_DrvNamLong11.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[12]] = tb_DrvNamLong12.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[13]] = tb_DrvNamLong13.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[14]] = tb_DrvNamLong14.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[15]] = tb_DrvNamLong15.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[16]] = tb_DrvNamLong16.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[17]] = tb_DrvNamLong17.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[18]] = tb_DrvNamLong18.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[19]] = tb_DrvNamLong19.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[20]] = tb_DrvNamLong20.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[21]] = tb_DrvNamLong21.Text;
            MainWindow.driverName[Preferences.m_Platz_ID_Rename[22]] = tb_DrvNamLong22.Text;

            // Sets flags that ask other parts of the program to rebuild the race table and the
            // rival selection.
            MainWindow.triggerRaceTable = true;

            UpdateMultiplayer();
            MainWindow.triggerRivalSelection = true;
        }

        /// <summary>
        /// Sets the rename flag to 1 when either the abbreviation or the long name differs from the
        /// stored value. When nothing differs, the flag keeps its earlier value, such as 2 from a
        /// database load.
        /// </summary>
        private void CheckLbColor(TextBox tmpAbr, TextBox tmpName, int val)
        {
            if (MainWindow.driverAbr[Preferences.m_Platz_ID_Rename[val]] != tmpAbr.Text || MainWindow.driverName[Preferences.m_Platz_ID_Rename[val]] != tmpName.Text)
            {
                {
                    MainWindow.m_driverRen[Preferences.m_Platz_ID_Rename[val]] = 1;
                }
            }
        }
    }
}
