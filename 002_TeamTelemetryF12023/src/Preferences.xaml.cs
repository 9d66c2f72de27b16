/*
 * Holds the preferences window's logic: it copies the values typed and ticked in its controls into
 * static fields of MainWindow, and it moves or shows the overlay widget windows while the user
 * edits them. Closing the window calls TakeOverSettings, cancels the close and hides the window,
 * so one instance is reused and every close acts as "apply". Coordinate boxes reposition their
 * widget window on each keystroke, and the game-window checkbox shows or hides all widgets at
 * once. Tt_GetVersionNumber starts the about-text download and blocks on the version list;
 * Window_Loaded later splits both the about text and the change log into list boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Drawing.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace TeamTelemetry_F1_2023
{
    public partial class Preferences : Window
    {
        /// <summary>
        /// Applies every control value to MainWindow's static settings. Flags and sizes are applied
        /// first and the widget and font refresh runs next; the UDP targets come last, after four
        /// checks that each show a message, put a default into the box and return. On such a return
        /// none of the UDP fields change, and only the first failing check is reported on each
        /// call.
        /// </summary>
        private void TakeOverSettings()
        {
            // The player's own driver slot in driverAbr and driverName is overwritten so that
            // tables indexed by global_driverID show the entered abbreviation and name.
            MainWindow.pDriversAbrName = tb_pDriversAbrName.Text;
            MainWindow.pDriversName = tb_pDriversName.Text;
            MainWindow.pDriversNameLong = tb_pDriversNameLong.Text;
            MainWindow.pMultiFilter = tb_pMultiPlayerNameFilter.Text;
            MainWindow.driverAbr[MainWindow.global_driverID] = MainWindow.pDriversAbrName;
            MainWindow.driverName[MainWindow.global_driverID] = MainWindow.pDriversName;

            // For widget 4, the boxes receive the current position of whichever variant is active,
            // so the reads of tb_pGameInX4/Y4 further down store where that window actually is.
            if (MainWindow.pW4Selection == "Legacy")
            {
                this.tb_pGameInX4.Text = MainWindow.windowRace4.Left.ToString();
                this.tb_pGameInY4.Text = MainWindow.windowRace4.Top.ToString();
            }
            else if (MainWindow.pW4Selection == "Speedo_V1")
            {
                this.tb_pGameInX4.Text = MainWindow.windowRaceSpeedo_V1.Left.ToString();
                this.tb_pGameInY4.Text = MainWindow.windowRaceSpeedo_V1.Top.ToString();
            }

            // The typed color is expected as hex RGB; "#FF" puts a fully opaque alpha in front, so
            // "1E41FF" becomes "#FF1E41FF", which BrushConverter reads as ARGB. If
            // teamColorCheckHex rejects it, the overwrite flag is still set but the previous brush
            // is kept.
            if (pChk_OverwriteTeamColor.IsChecked.Value)
            {
                MainWindow.pTeamColorOverwrite = true;
                if (teamColorCheckHex())
                {
                    string color = "#FF" + tb_teamColor.Text;
                    MainWindow.myTeamBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(color);
                }
            }
            else
            {
                MainWindow.pTeamColorOverwrite = false;
            }
            MainWindow.pMultiPlayerCreator = tb_pMultiPlayerCreator.Text;

            // Each checkbox is mirrored into its MainWindow flag, true when ticked and false
            // otherwise.
            if (this.pChk_GIW.IsChecked.Value) MainWindow.pDisplayInGameWindow = true;
            else MainWindow.pDisplayInGameWindow = false;

            if (this.pChk_Widget0.IsChecked.Value) MainWindow.pWidget0 = true;
            else MainWindow.pWidget0 = false;

            if (this.pChk_Widget1.IsChecked.Value) MainWindow.pWidget1 = true;
            else MainWindow.pWidget1 = false;

            if (this.pChk_Widget2.IsChecked.Value) MainWindow.pWidget2 = true;
            else MainWindow.pWidget2 = false;

            if (this.pChk_Widget3.IsChecked.Value) MainWindow.pWidget3 = true;
            else MainWindow.pWidget3 = false;

            if (this.pChk_Widget4.IsChecked.Value) MainWindow.pWidget4 = true;
            else MainWindow.pWidget4 = false;

            if (this.pChk_Widget5.IsChecked.Value) MainWindow.pWidget5 = true;
            else MainWindow.pWidget5 = false;

            if (this.ckb_copyUDP1.IsChecked.Value) MainWindow.udp_copy_active1 = true;
            else MainWindow.udp_copy_active1 = false;

            if (this.ckb_copyUDP2.IsChecked.Value) MainWindow.udp_copy_active2 = true;
            else MainWindow.udp_copy_active2 = false;

            if (this.ckb_copyUDP2Fanalab.IsChecked.Value) MainWindow.udp_copy_active2Fanalab = true;
            else MainWindow.udp_copy_active2Fanalab = false;

            if (this.pChk_DebugInfo.IsChecked.Value) MainWindow.pDebugInfo = true;
            else MainWindow.pDebugInfo = false;

            if (this.pChk_ClockOn.IsChecked.Value) MainWindow.pClockOn = true;
            else MainWindow.pClockOn = false;

            if (this.pChk_TimeRemain.IsChecked.Value) MainWindow.pTimeRemain = true;
            else MainWindow.pTimeRemain = false;

            if (this.pChk_W1Race.IsChecked.Value) MainWindow.pW1RaceDisabled = true;
            else MainWindow.pW1RaceDisabled = false;

            if (this.pChk_W2_Interval.IsChecked.Value) MainWindow.pW2Interval = true;
            else MainWindow.pW2Interval = false;

            if (this.pChk_W2_LastLapTimes.IsChecked.Value) MainWindow.pW2LastLapTimes = true;
            else MainWindow.pW2LastLapTimes = false;

            if (this.pChk_W2_Penalty.IsChecked.Value) MainWindow.pW2Penalty = true;
            else MainWindow.pW2Penalty = false;

            if (this.pChk_W2_TyreWear.IsChecked.Value) MainWindow.pW2TyreWear = true;
            else MainWindow.pW2TyreWear = false;

            if (this.pChk_W2_Stops.IsChecked.Value) MainWindow.pW2Stops = true;
            else MainWindow.pW2Stops = false;

            if (this.pChk_W2_PositionChange.IsChecked.Value) MainWindow.pW2PositionChange = true;
            else MainWindow.pW2PositionChange = false;

            if (this.pChk_W2_PositionOnly.IsChecked.Value) MainWindow.pW2PositionOnly = true;
            else MainWindow.pW2PositionOnly = false;

            // The factor is only parsed when the box holds text; an empty box is reset to "1"
            // further down.
            if (!string.IsNullOrEmpty(tb_DrFactor1.Text)) MainWindow.pDrFactor1 = Convert.ToDouble(tb_DrFactor1.Text);
            MainWindow.pWidget0X = Convert.ToDouble(tb_pGameInX0.Text);
            MainWindow.pWidget0Y = Convert.ToDouble(tb_pGameInY0.Text);
            MainWindow.pWidget1X = Convert.ToDouble(tb_pGameInX.Text);
            MainWindow.pWidget1Y = Convert.ToDouble(tb_pGameInY.Text);
            MainWindow.pWidget2X = Convert.ToDouble(tb_pGameInX2.Text);
            MainWindow.pWidget2Y = Convert.ToDouble(tb_pGameInY2.Text);
            MainWindow.pWidget3X = Convert.ToDouble(tb_pGameInX3.Text);
            MainWindow.pWidget3Y = Convert.ToDouble(tb_pGameInY3.Text);
            MainWindow.pWidget4X = Convert.ToDouble(tb_pGameInX4.Text);
            MainWindow.pWidget4Y = Convert.ToDouble(tb_pGameInY4.Text);
            MainWindow.pWidget5X = Convert.ToDouble(tb_pGameInX5.Text);
            MainWindow.pWidget5Y = Convert.ToDouble(tb_pGameInY5.Text);
            // Slider values are already doubles; the widget 2, 3 and 4 sizes are also stored in
            // the pref_cmb_ fields.
            MainWindow.pWidget0Size = Convert.ToDouble(Sld_SizeWidget0.Value);
            MainWindow.pWidget1Size = Convert.ToDouble(Sld_SizeWidget1.Value);
            MainWindow.pWidget2Size = Convert.ToDouble(Sld_SizeWidget2.Value);
            MainWindow.pWidget3Size = Convert.ToDouble(Sld_SizeWidget3.Value);
            MainWindow.pWidget4Size = Convert.ToDouble(Sld_SizeWidget4.Value);
            MainWindow.pWidget5Size = Convert.ToDouble(Sld_SizeWidget5.Value);
            MainWindow.pref_cmb_sideWindowSize = Sld_SizeWidget2.Value;
            MainWindow.pref_cmb_SideWidget3 = Sld_SizeWidget3.Value;
            MainWindow.pref_cmb_SideWidget4 = Sld_SizeWidget4.Value;
            // Button bindings are stored as plain integers parsed from their boxes.
            MainWindow.pButton1 = Convert.ToInt32(tb_pButton1.Text);
            MainWindow.pButton2 = Convert.ToInt32(tb_pButton2.Text);
            MainWindow.pButtonRivalNext = Convert.ToInt32(tb_pRivalNextButton.Text);
            MainWindow.pButtonRivalPrev = Convert.ToInt32(tb_pRivalPrevButton.Text);
            MainWindow.pButtonGIW = Convert.ToInt32(tb_pToggleGIW.Text);

            // Both widget-4 variants are hidden whichever one is selected, before UpdateWidget4
            // runs.
            MainWindow.windowRace4.Hide();  // Disable display to change display
            MainWindow.windowRaceSpeedo_V1.Hide();  // Disable display to change display

            UpdateWidget4();

            try
            {
                // FindIndex gives -1 when no layout name matches, which clears the selection
                // without reaching the catch; the catch only sets the first entry when the lookup
                // throws.
                int x = W4_Layouts.FindIndex(x => x == MainWindow.pW4Selection.ToString());
                cmd_W4_layout.SelectedIndex = x;
            } catch
            {
                cmd_W4_layout.SelectedIndex = 0;
            }

            string tempFile = MainWindow.pSideTableFontPath;
            double tempFontSize = MainWindow.pSideTableFontSize;

            // A value other than the built-in font name is treated as a font file path. The file
            // is read with System.Drawing to learn its family name, which then goes into a WPF
            // file URI.
            if (tempFile != "Arial Rounded MT Bold")
            {

                try
                {
                    lb_FontDirectory.Content = tempFile;
                    PrivateFontCollection customFonts = new();
                    customFonts.AddFontFile(tempFile);

                    // The family name is cut at its first hyphen, so "Roboto-Bold" becomes
                    // "Roboto"; a hyphen at position 0 is kept because index must be greater than
                    // 0.
                    string ffs = customFonts.Families[0].Name;
                    int index = ffs.IndexOf("-"); ;
                    if (index > 0)
                        ffs = ffs.Remove(index, ffs.Length - index);

                    MainWindow.family = new FontFamily(string.Format("file:///{0}#{1}", tempFile, ffs));
                    List<string> names = MainWindow.family.FamilyNames.Values.ToList();
                    lb_FontDirectory.FontFamily = MainWindow.family;
                    lb_FontDirectory.Content = MainWindow.pSideTableFontPath;
                    MainWindow.pSideTableFontPath = tempFile;
                    MainWindow.windowRace1.FontFamily = MainWindow.family;
                    MainWindow.windowRace2.FontFamily = MainWindow.family;
                }
                catch
                {
                    MessageBox.Show(string.Format("Can't open font: {0}!", tempFile));
                    MainWindow.pSideTableFontPath = "Default";
                }

            }
            else
            {
                // The built-in font keeps the current family, and the label also takes the stored
                // font size.
                lb_FontDirectory.FontFamily = MainWindow.family;
                lb_FontDirectory.Content = MainWindow.pSideTableFontPath;
                lb_FontDirectory.FontSize = MainWindow.pSideTableFontSize;
            }

            if (cmb_Font_size != null)
                try
                {
                    // The size is matched by its string form, so 14.0 is looked up as "14"; no
                    // match gives -1 and an empty selection.
                    int x = fontSizeList.FindIndex(x => x == tempFontSize.ToString());
                    cmb_Font_size.SelectedIndex = x;
                }
                catch
                {
                    cmb_Font_size.SelectedIndex = 0;
                }

            MainWindow.pTeamCarName = tb_pDriversCarName.Text;
            MainWindow.pTeamName = tb_pDriversTeamName.Text;

            // Slot 255 of mTeamLogo holds the chosen logo URI and is read again by Window_Loaded.
            // When the URI can't be loaded, the relative default logo is stored there instead.
            try
            {
                img_teamLogo.Source = new BitmapImage(MainWindow.pTeamLogoUri);
                MainWindow.mTeamLogo[255] = MainWindow.pTeamLogoUri;
            } catch
            {
                Console.WriteLine("Load Settings: Can't recognize uri path for team-logo.");
                MainWindow.pTeamLogoUri = new Uri("\\Images\\Logos\\Logo_Team33.png", UriKind.Relative);
                MainWindow.mTeamLogo[255] = MainWindow.pTeamLogoUri;
            }

            // These refresh calls run before the UDP checks, so fonts and widgets are applied even
            // when a check below returns early.
            MainWindow.UpdateFonts(tempFontSize);
            MainWindow.UpdateWidgets();
            MainWindow.ShowWidgets(0);

            // Take over UDP-List
            string ip1 = tb_copyUDPAdress1.Text;            
            string ip2 = tb_copyUDPAdress2.Text;
            string ip2f = tb_copyUDPAdress2Fanalab.Text;

            string[] validateIP =
            {
                @"^",
                @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.",
                @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.",
                @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.",
                @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])",
                @"$"
            };

            bool validIP1 = Regex.IsMatch(ip1, string.Join(string.Empty, validateIP));
            bool validIP2 = Regex.IsMatch(ip2, string.Join(string.Empty, validateIP));
            bool validIP2f = Regex.IsMatch(ip2f, string.Join(string.Empty, validateIP));

            // On a bad address the default is written into the box and the method returns; the
            // address is only applied on a later call, once the box holds valid text.
            if (validIP1 == false)
            {
                MessageBox.Show("Wrong IP adress 1");
                ip1 = "192.168.0.220";
                tb_copyUDPAdress1.Text = ip1;
                return;
            }

            if (validIP2 == false)
            {
                MessageBox.Show("Wrong IP adress 2");
                ip2 = "127.0.0.1";
                tb_copyUDPAdress2.Text = ip2;
                return;
            }

            // Sets the third box to the loopback default.
            if (validIP2f == false)
            {
                MessageBox.Show("Wrong IP adress 3 (Udp 2020)");
                ip2 = "127.0.0.1";
                tb_copyUDPAdress2Fanalab.Text = ip2;
                return;
            }

            // Setting the text to "1" raises tb_DrFactor1_TextChanged, which sets pDrFactor1 to 1
            // before the return.
            if (string.IsNullOrEmpty(tb_DrFactor1.Text))
            {
                MessageBox.Show("Factor set to 1");
                tb_DrFactor1.Text = "1";
                return;
            }

            // The addresses have passed the regex here, so IPAddress.Parse gets a dotted IPv4
            // string. Endpoints are built only for the first two targets; the third keeps just its
            // address and port.
            MainWindow.udp_copy_address1 = ip1;
            MainWindow.udp_copy_port1 = Convert.ToInt32(tb_copyUDPPort1.Text);
            MainWindow.udp_copy_active1 = ckb_copyUDP1.IsChecked.Value;
            MainWindow.SendIPAdress1 = IPAddress.Parse(MainWindow.udp_copy_address1);
            MainWindow.ip1 = new IPEndPoint(MainWindow.SendIPAdress1, MainWindow.udp_copy_port1);
            
            MainWindow.udp_copy_active2 = ckb_copyUDP2.IsChecked.Value;
            MainWindow.udp_copy_active2Fanalab = ckb_copyUDP2Fanalab.IsChecked.Value;
            MainWindow.udp_copy_address2 = ip2;
            MainWindow.udp_copy_address2Fanalab = ip2f;
            MainWindow.udp_copy_port2 = Convert.ToInt32(tb_copyUDPPort2.Text);
            MainWindow.udp_copy_port2Fanalab = Convert.ToInt32(tb_copyUDPPort2Fanalab.Text);
            MainWindow.SendIPAdress2 = IPAddress.Parse(MainWindow.udp_copy_address2);
            MainWindow.ip2 = new IPEndPoint(MainWindow.SendIPAdress2, MainWindow.udp_copy_port2);

            MainWindow.udp_copy_address1 = tb_copyUDPAdress1.Text;
            MainWindow.udp_copy_address2 = tb_copyUDPAdress2.Text;
            MainWindow.udp_copy_address2Fanalab = tb_copyUDPAdress2Fanalab.Text;
            MainWindow.udp_copy_port1 = Convert.ToInt32(tb_copyUDPPort1.Text);
            MainWindow.udp_copy_port2 = Convert.ToInt32(tb_copyUDPPort2.Text);
            MainWindow.udp_copy_port2Fanalab = Convert.ToInt32(tb_copyUDPPort2Fanalab.Text);
            MainWindow.udp_copy_port2Fanalab = Convert.ToInt32(tb_copyUDPPort2Fanalab.Text);
        }

        /// <summary>
        /// Fills the informational labels and lists each time the window loads. It uses the static
        /// about text, which Tt_GetVersionNumber starts downloading.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Update Settings
            UpdateSettings();

            // User Directory
            lb_UserDirectory.Content = "User-Directory: " + MainWindow.telemetryDirectory;
            // Both user-directory labels and the auto-save tooltip show the same telemetry
            // directory.
            lb_UserDirectory2.Content = "User-Directory: " + MainWindow.telemetryDirectory;
            ckb_autoSaveResult.ToolTip = "Results will be saved in " + MainWindow.telemetryDirectory + " (Click below to get into the user directory)";

            thisIP.Content = "This PC has the IP address: " + ipAddress + " listening on Port: " + MainWindow.udp_listening_port.ToString();
            thisIP.ToolTip = "This PC has the IP address: " + ipAddress + " listening on Port: " + MainWindow.udp_listening_port.ToString();
            // Reads the logo URI that TakeOverSettings stored in slot 255.
            img_teamLogo.Source = new BitmapImage(MainWindow.mTeamLogo[255]);
            MainWindow.windowPreferences.lb_versionWeb.Content = "Web Version: " + MainWindow.versionWeb;
            MainWindow.windowPreferences.lb_version.Content = "Deployed Version: " + MainWindow.teamtelemetry_version;

            //Change log
            if (lb_changelog.Items.Count > 0)
            {
                lb_changelog.Items.Clear();
            }

            // TrimEntries also strips a trailing "\r" from each line, so files with Windows line
            // endings show cleanly.
            foreach (string line in (new List<string>(MainWindow.changeLogText.Split(new[] { "\n" }, StringSplitOptions.TrimEntries))))
            {
                lb_changelog.Items.Add(line);
            }

            if (lb_about.Items.Count > 0)
            {
                lb_about.Items.Clear();
            }

            // About text
            aboutLines = new List<string>(aboutLinesString.Split(new[] { "\n" }, StringSplitOptions.TrimEntries));
            // The first line of the about text is kept as the host info and left out of the list.
            // If the download failed, this is the first line of the error message DownloadPage
            // returns.
            MainWindow.TThostAbout = aboutLines[0];
            if (aboutLines.Count > 0) aboutLines.RemoveAt(0);

            foreach (string line in aboutLines)
            {
                lb_about.Items.Add(line);
            }

            // Additional info
            string appPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Passing true forces a collection before measuring managed memory; integer division
            // truncates, so 157,286,400 bytes shows as 150 MB.
            long memused = GC.GetTotalMemory(true) / (1024 * 1024);
            Console.WriteLine("Application folder: {0} ", appPath);
            Console.WriteLine("Memory used: {0} MB", memused);

            lb_MemUsage.Content = "Memory Usage: " + memused.ToString() + " MB";

            // First note in debugging screen
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": TeamTelemetry started - Version " + MainWindow.teamtelemetry_version);

            // SessionUID Name
            lb_sessionIdName.Content = "SessionId Name: " + MainWindow.m_sessionUID.ToString();
            lb_pDatabase.Content = "Status Online Database: " + MainWindow.pOnlineDatabase.ToString();

            // Racing Hub
            ckb_racingHub.Visibility = Visibility.Hidden;
            tb_racingHubKey.Visibility = Visibility.Hidden;
            btn_racingHubKey.Visibility = Visibility.Hidden;
            btn_racingHubSendResults.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The method is async void, so callers continue at once and aboutLinesString is only
        /// filled when the download finishes.
        /// </summary>
        private static async void aboutTextRead()
        {
            aboutLinesString = await DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2023/about.txt");
        }

        /// <summary>
        /// Creates and disposes one HttpClient per call. GetAsync does not throw on an error
        /// status, so the body of an error page is returned as text too; exceptions become a
        /// readable message instead of propagating.
        /// </summary>
        static async Task<string> DownloadPage(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    using (var r = await client.GetAsync(new Uri(url)))
                    {
                        string result = await r.Content.ReadAsStringAsync();
                        return result;
                    }
                }
            }
            catch (Exception e)
            {
                return ("Can't read information from TeamTelemetry homepage! Reason: " + e.Message);
            }
        }

        /// <summary>
        /// Blocks the calling thread on .Result until the version list arrives. Each line must be
        /// an absolute URI; a line that isn't, such as an empty last line after a trailing newline,
        /// throws and ends the loop, keeping the entries added before it.
        /// </summary>
        public void Tt_GetVersionNumber()
        {
            aboutTextRead();
            #region version number download
            string multiDownloadAdress = MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2023/MultiDownload.txt";

            try
            {
                //Create a new Http client object
                using (HttpClient WC = new HttpClient())
                {
                    byte[] response1 = WC.GetByteArrayAsync(multiDownloadAdress).Result;

                    // Read MultiDownloadFile
                    string[] lines = System.Text.Encoding.UTF8.GetString(response1).Split('\n');

                    //Clear URI-List
                    if (listTtVersionsString.Count > 0)
                    {
                        listTtVersionsString.Clear();
                    }

                    for (int i = 0; i < lines.Length; i += 1)
                    {
                        //Extact Uri Names for download
                        Uri tempString = new Uri(lines[i]);
                        listTtVersions.Add(tempString);
                        string displayString = lines[i];
                        // The display text is the line without its first 39 characters; a shorter
                        // line throws and is handled by the same catch.
                        displayString = displayString.Remove(0, 39);
                        listTtVersionsString.Add(displayString);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
            #endregion
            // Runs after the try, so the ID label is set even when the download fails.
            lb_yourID.Content = "Your TeamTelemetry-ID: " + MainWindow.ttId.ToString();
        }

        private void windowPreferences_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancelling the close keeps this window object alive so it can be shown again; the
        /// settings are applied before the widgets and the window are hidden.
        /// </summary>
        private void windowPreferences_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            TakeOverSettings();
            e.Cancel = true;
            MainWindow.HideWidgets(1);
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows each widget whose checkbox is ticked and sets its flag, and hides the rest;
        /// unticked widgets keep their current flag. Widget 4 shows only the variant named by
        /// pW4Selection, and any other selection shows neither.
        /// </summary>
        private void pChk_GIW_Checked(object sender, RoutedEventArgs e)
        {
            if (this.pChk_Widget0.IsChecked.Value)
            {
                MainWindow.windowRace0.Show();
                MainWindow.pWidget0 = true;
            }
            else
            {
                MainWindow.windowRace0.Hide();
            }

            if (this.pChk_Widget1.IsChecked.Value)
            {
                MainWindow.windowRace1.Show();
                MainWindow.pWidget1 = true;
            }
            else
            {
                MainWindow.windowRace1.Hide();
            }

            if (this.pChk_Widget2.IsChecked.Value)
            {
                MainWindow.windowRace2.Show();
                MainWindow.pWidget2 = true;
            }
            else
            {
                MainWindow.windowRace2.Hide();
            }

            if (this.pChk_Widget3.IsChecked.Value)
            {
                MainWindow.windowRace3.Show();
                MainWindow.pWidget3 = true;
            }
            else
            {
                MainWindow.windowRace3.Hide();
            }

            if (this.pChk_Widget5.IsChecked.Value)
            {
                MainWindow.windowRace5.Show();
                MainWindow.pWidget5 = true;
            }
            else
            {
                MainWindow.windowRace5.Hide();
            }

            if (this.pChk_Widget4.IsChecked.Value)
            {
                if (MainWindow.pW4Selection == "Legacy")
                {
                    MainWindow.windowRace4.Show();
                    MainWindow.pWidget4 = true;
                }
                else if (MainWindow.pW4Selection == "Speedo_V1") {
                    MainWindow.windowRaceSpeedo_V1.Show();
                    MainWindow.pWidget4 = true;
                }
            }
            else
            {
                MainWindow.windowRace4.Hide();
                MainWindow.windowRaceSpeedo_V1.Hide();
            }
            MainWindow.ShowWidgets(1);
        }

        /// <summary>
        /// Unlike the checked handler, this hides every widget window, including both widget-4
        /// variants, and clears every flag.
        /// </summary>
        private void pChk_GIW_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowRace0.Hide();
            MainWindow.windowRace1.Hide();
            MainWindow.windowRace2.Hide();
            MainWindow.windowRace3.Hide();
            MainWindow.windowRace4.Hide();
            MainWindow.windowRaceSpeedo_V1.Hide();
            MainWindow.windowRace5.Hide();
            MainWindow.pWidget0 = false;
            MainWindow.pWidget1 = false;
            MainWindow.pWidget2 = false;
            MainWindow.pWidget3 = false;
            MainWindow.pWidget4 = false;
            MainWindow.pWidget5 = false;
        }

        /// <summary>
        /// Moves the widget window live while typing. Only whole integers apply: "120" sets Top to
        /// 120, while "", "12a" or "12.5" leave the window where it is.
        /// </summary>
        private void tb_pGameInY_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInY.Text, out val))
                MainWindow.windowRace1.Top = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 0's top edge.
        /// </summary>
        private void tb_pGameInY0_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInY0.Text, out val))
                MainWindow.windowRace0.Top = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 0's left edge.
        /// </summary>
        private void tb_pGameInX0_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInX0.Text, out val))
                MainWindow.windowRace0.Left = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 1's left edge.
        /// </summary>
        private void tb_pGameInX_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInX.Text, out val))
                MainWindow.windowRace1.Left = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 2's top edge.
        /// </summary>
        private void tb_pGameInY2_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInY2.Text, out val))
                MainWindow.windowRace2.Top = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 2's left edge.
        /// </summary>
        private void tb_pGameInX2_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInX2.Text, out val))
                MainWindow.windowRace2.Left = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 3's top edge.
        /// </summary>
        private void tb_pGameInY3_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInY3.Text, out val))
                MainWindow.windowRace3.Top = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 3's left edge.
        /// </summary>
        private void tb_pGameInX3_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInX3.Text, out val))
                MainWindow.windowRace3.Left = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 5's left edge.
        /// </summary>
        private void tb_pGameInX5_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInX5.Text, out val))
                MainWindow.windowRace5.Left = Convert.ToDouble(val);
        }

        /// <summary>
        /// Same live move for widget 5's top edge.
        /// </summary>
        private void tb_pGameInY5_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInY5.Text, out val))
                MainWindow.windowRace5.Top = Convert.ToDouble(val);
        }

        /// <summary>
        /// Moves whichever widget-4 variant pW4Selection names; other selections ignore the value.
        /// </summary>
        private void tb_pGameInY4_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInY4.Text, out val))
            {
                if (MainWindow.pW4Selection == "Legacy")
                {
                    MainWindow.windowRace4.Top = Convert.ToDouble(val);
                }
                else if (MainWindow.pW4Selection == "Speedo_V1")
                {
                    MainWindow.windowRaceSpeedo_V1.Top = Convert.ToDouble(val);
                }
            }
        }

        /// <summary>
        /// Same variant dispatch as the Y handler, for the left edge.
        /// </summary>
        private void tb_pGameInX4_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_pGameInX4.Text, out val))
            {
                if (MainWindow.pW4Selection == "Legacy")
                {
                    MainWindow.windowRace4.Left = Convert.ToDouble(val);
                }
                else if (MainWindow.pW4Selection == "Speedo_V1")
                {
                    MainWindow.windowRaceSpeedo_V1.Left = Convert.ToDouble(val);
                }
            }
        }

        /// <summary>
        /// Marking the input handled rejects it, so any typed text containing a non-digit,
        /// including "-" and ".", never reaches the box.
        /// </summary>
        private void NumberValidationTextBox(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            e.Handled = regex.IsMatch(e.Text);
        }

        private void tb_DrFactor1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val = 0;
            if (Int32.TryParse(tb_DrFactor1.Text, out val))
                MainWindow.pDrFactor1 = Convert.ToDouble(val);
        }

        /// <summary>
        /// Lets through only text that parses as hexadecimal, so "A" or "7" is accepted and "G" or
        /// "#" is rejected.
        /// </summary>
        private void OnPreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            int val;
            e.Handled = !Int32.TryParse(e.Text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out val);
        }

        /// <summary>
        /// Invoking an empty delegate synchronously at Background priority returns only after the
        /// dispatcher has handled its pending higher-priority work, such as input and rendering.
        /// </summary>
        public static void DoEvents()
        {
            Application.Current.Dispatcher.Invoke(delegate { }, System.Windows.Threading.DispatcherPriority.Background);
        }
    }
}
