/*
 * Code-behind for a preferences window that copies its checkboxes, text boxes and sliders into
 * shared static settings and drives the in-game widget windows from them. Closing does not destroy
 * the window: the Closing handler runs TakeOverSettings, cancels the close and hides the window,
 * so the same instance is shown again later. TakeOverSettings stores names, flags, positions,
 * sizes and button codes, then reapplies font, logo and widget layouts. It then checks the three
 * UDP copy addresses and builds send endpoints, returning early after a message when an address or
 * the factor is invalid. Per-widget TextChanged handlers move widget windows while coordinates are
 * typed, and Window_Loaded fills labels and lists from runtime state and downloaded text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Windows.Media;
using System.Windows.Interop;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Windows.Threading;
using static TeamTelemetry_F1_2023.MainWindow;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>

    public partial class Preferences : Window
    {
        /// <summary>
        /// Returns the fallback when the text does not parse as a double under the current culture.
        /// Callers pass the field's current value, so a bad entry leaves the setting unchanged; for
        /// example "abc" with fallback 1.5 gives 1.5.
        /// </summary>
        private static double ParseDoubleOr(string text, double fallback)
        {
            return double.TryParse(text, out double value) ? value : fallback;
        }

        /// <summary>
        /// Same fallback rule for whole numbers. A decimal such as "12.5" fails int parsing, so the
        /// fallback is returned.
        /// </summary>
        private static int ParseIntOr(string text, int fallback)
        {
            return int.TryParse(text, out int value) ? value : fallback;
        }

        /// <summary>
        /// Accepts only ports from IPEndPoint.MinPort to MaxPort (0 to 65535). "70000" parses but
        /// is out of range and yields the fallback, so the IPEndPoint constructors below always
        /// receive a valid port.
        /// </summary>
        private static int ParsePortOr(string text, int fallback)
        {
            return int.TryParse(text, out int value) && value >= IPEndPoint.MinPort && value <= IPEndPoint.MaxPort ? value : fallback;
        }

        public Preferences()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes every control on the form back into the shared settings. It then re-lays out the
        /// widgets and validates the UDP copy targets. The early returns in the address and factor
        /// checks skip only the UDP endpoint assignments at the end; every setting stored before
        /// them is already in effect.
        /// </summary>
        private void TakeOverSettings()
        {
            pDriversAbrName = tb_pDriversAbrName.Text;
            pDriversName = tb_pDriversName.Text;
            pDriversNameLong = tb_pDriversNameLong.Text;
            pMultiFilter = tb_pMultiPlayerNameFilter.Text;

            // The typed abbreviation and name replace the entries for global_driverID in the
            // shared driver tables, so the player's own row uses them.
            driverAbr[global_driverID] = pDriversAbrName;
            driverName[global_driverID] = pDriversName;

            // Reads widget 4's live position back into its boxes from whichever variant matches
            // pW4Selection, so the parse further down stores where that window actually sits. For
            // any other selection the boxes keep their text.
            if (pW4Selection == "Legacy")
            {
                tb_pGameInX4.Text = windowRace4.Left.ToString();
                tb_pGameInY4.Text = windowRace4.Top.ToString();
            }
            else if (pW4Selection == "Speedo_V1")
            {
                tb_pGameInX4.Text = windowRaceSpeedo_V1.Left.ToString();
                tb_pGameInY4.Text = windowRaceSpeedo_V1.Top.ToString();
            }

            // The overwrite flag follows the checkbox. The brush changes only when
            // teamColorCheckHex accepts the text. "#FF" adds a fully opaque alpha channel to six
            // hex digits, e.g. "1E90FF" becomes "#FF1E90FF".
            if (pChk_OverwriteTeamColor.IsChecked.Value) { pTeamColorOverwrite = true; if (teamColorCheckHex()) { var bc = new BrushConverter(); myTeamBrush = (SolidColorBrush)bc.ConvertFrom("#FF" + tb_teamColor.Text); } }
            else { pTeamColorOverwrite = false; }

            pMultiPlayerCreator = tb_pMultiPlayerCreator.Text;

            if (pChk_GIW.IsChecked.Value)
            {
                pDisplayInGameWindow = true;
            }
            else
            {
                pDisplayInGameWindow = false;
            }

            // IsChecked.Value needs each box to be in a checked or unchecked state; a null
            // (indeterminate) state throws InvalidOperationException.
            if (pChk_Widget0.IsChecked.Value) { pWidget0 = true; } else { pWidget0 = false; }
            if (pChk_Widget1.IsChecked.Value) { pWidget1 = true; } else { pWidget1 = false; }
            if (pChk_Widget2.IsChecked.Value) { pWidget2 = true; } else { pWidget2 = false; }
            if (pChk_Widget3.IsChecked.Value) { pWidget3 = true; } else { pWidget3 = false; }
            if (pChk_Widget4.IsChecked.Value) { pWidget4 = true; } else { pWidget4 = false; }
            if (pChk_Widget5.IsChecked.Value) { pWidget5 = true; } else { pWidget5 = false; }




            // These copy flags are set again from the same boxes further down, but only once all
            // three addresses pass validation.
            if (ckb_copyUDP1.IsChecked.Value) { udp_copy_active1 = true; } else { udp_copy_active1 = false; }
            if (ckb_copyUDP2.IsChecked.Value) { udp_copy_active2 = true; } else { udp_copy_active2 = false; }
            if (ckb_copyUDP2Fanalab.IsChecked.Value) { udp_copy_active2Fanalab = true; } else { udp_copy_active2Fanalab = false; }

            if (pChk_DebugInfo.IsChecked.Value) { pDebugInfo = true; } else { pDebugInfo = false; }

            if (pChk_ClockOn.IsChecked.Value) { pClockOn = true; } else { pClockOn = false; }
            if (pChk_TimeRemain.IsChecked.Value) { pTimeRemain = true; } else { pTimeRemain = false; }
            if (pChk_W1Race.IsChecked.Value) { pW1RaceDisabled = true; } else { pW1RaceDisabled = false; }
            if (pChk_W2_Interval.IsChecked.Value) { pW2Interval = true; } else { pW2Interval = false; }

            if (pChk_W2_LastLapTimes.IsChecked.Value) { pW2LastLapTimes = true; } else { pW2LastLapTimes = false; }
            if (pChk_W2_Penalty.IsChecked.Value) { pW2Penalty = true; } else { pW2Penalty = false; }
            if (pChk_W2_TyreWear.IsChecked.Value) { pW2TyreWear = true; } else { pW2TyreWear = false; }
            if (pChk_W2_Stops.IsChecked.Value) { pW2Stops = true; } else { pW2Stops = false; }
            if (pChk_W2_PositionChange.IsChecked.Value) { pW2PositionChange = true; } else { pW2PositionChange = false; }
            if (pChk_W2_PositionOnly.IsChecked.Value) { pW2PositionOnly = true; } else { pW2PositionOnly = false; }

            // Each coordinate keeps its previous value when the box holds text that does not parse
            // as a number.
            pDrFactor1 = ParseDoubleOr(tb_DrFactor1.Text, pDrFactor1);
            pWidget0X = ParseDoubleOr(tb_pGameInX0.Text, pWidget0X);
            pWidget0Y = ParseDoubleOr(tb_pGameInY0.Text, pWidget0Y);
            pWidget1X = ParseDoubleOr(tb_pGameInX.Text, pWidget1X);
            pWidget1Y = ParseDoubleOr(tb_pGameInY.Text, pWidget1Y);
            pWidget2X = ParseDoubleOr(tb_pGameInX2.Text, pWidget2X);
            pWidget2Y = ParseDoubleOr(tb_pGameInY2.Text, pWidget2Y);
            pWidget3X = ParseDoubleOr(tb_pGameInX3.Text, pWidget3X);
            pWidget3Y = ParseDoubleOr(tb_pGameInY3.Text, pWidget3Y);
            // These boxes were just refreshed from the live widget-4 window, so for the Legacy and
            // Speedo_V1 layouts this stores its current position.
            pWidget4X = ParseDoubleOr(tb_pGameInX4.Text, pWidget4X);
            pWidget4Y = ParseDoubleOr(tb_pGameInY4.Text, pWidget4Y);
            pWidget5X = ParseDoubleOr(tb_pGameInX5.Text, pWidget5X);
            pWidget5Y = ParseDoubleOr(tb_pGameInY5.Text, pWidget5Y);
            pWidget0Size = Convert.ToDouble(Sld_SizeWidget0.Value);
            pWidget1Size = Convert.ToDouble(Sld_SizeWidget1.Value);
            pWidget2Size = Convert.ToDouble(Sld_SizeWidget2.Value);
            pWidget3Size = Convert.ToDouble(Sld_SizeWidget3.Value);
            pWidget4Size = Convert.ToDouble(Sld_SizeWidget4.Value);
            pWidget5Size = Convert.ToDouble(Sld_SizeWidget5.Value);

            // Sizes for widgets 2 to 4 are also copied into a second set of fields, taken from the
            // same sliders as the size fields above.
            pref_cmb_sideWindowSize = Sld_SizeWidget2.Value;
            pref_cmb_SideWidget3 = Sld_SizeWidget3.Value;
            pref_cmb_SideWidget4 = Sld_SizeWidget4.Value;

            // Button codes are whole numbers; text that does not parse keeps the previous code.
            pButton1 = ParseIntOr(tb_pButton1.Text, pButton1);
            pButton2 = ParseIntOr(tb_pButton2.Text, pButton2);
            pButtonRivalNext = ParseIntOr(tb_pRivalNextButton.Text, pButtonRivalNext);
            pButtonRivalPrev = ParseIntOr(tb_pRivalPrevButton.Text, pButtonRivalPrev);
            pButtonGIW = ParseIntOr(tb_pToggleGIW.Text, pButtonGIW);

            // Both widget-4 variants are hidden before UpdateWidget4 runs, so the one shown before
            // this call does not stay on screen by default.
            windowRace4.Hide();
            windowRaceSpeedo_V1.Hide();
            UpdateWidget4();
            try
            {
                // FindIndex gives -1 when the layout name is missing from W4_Layouts, and -1
                // clears the selection. A null pW4Selection throws inside the lambda, and the
                // catch then selects the first entry.
                int W4_index = W4_Layouts.FindIndex(x => x == pW4Selection.ToString());
                cmd_W4_layout.SelectedIndex = W4_index;
            }
            catch { cmd_W4_layout.SelectedIndex = 0; }


            // The size is read before ApplyFontAndLogo and the combo-box change below, then passed
            // to UpdateFonts, so the size in effect on entry is the one applied.
            double tempFontSize = pSideTableFontSize;

            ApplyFontAndLogo();


            // Font
            if (cmb_Font_size != null)
            {
                try
                {
                    // The match is on the string form, so the list entry must equal
                    // tempFontSize.ToString() exactly: 12 matches "12", and 12.5 matches "12.5"
                    // only under a culture that uses a dot. No match gives -1.
                    int F_index = fontSizeList.FindIndex(x => x == tempFontSize.ToString());

                    cmb_Font_size.SelectedIndex = F_index;
                }
                catch { cmb_Font_size.SelectedIndex = 0; }
            }

            pTeamCarName = tb_pDriversCarName.Text;
            pTeamName = tb_pDriversTeamName.Text;



            UpdateFonts(tempFontSize);
            UpdateWidgets();
            ShowWidgets(0);

            //#### copyUDP

            //TeamTelemetry APP udp copy 1
            var teamtelemetry1 = tb_copyUDPAdress1.Text;
            //TeamTelemetry APP udp copy 2
            var teamtelemetry2 = tb_copyUDPAdress2.Text;
            //Fanalab UDP 2020
            var fanalabTelemetry = tb_copyUDPAdress2Fanalab.Text;

            string[] pattern = { "^", @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.", @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.", @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])\.", @"([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])", "$" };
            bool AddrStatus1 = Regex.IsMatch(teamtelemetry1, String.Join(string.Empty, pattern));
            bool AddrStatus2 = Regex.IsMatch(teamtelemetry2, String.Join(string.Empty, pattern));
            bool AddrStatusUdp2020 = Regex.IsMatch(fanalabTelemetry, String.Join(string.Empty, pattern));

            // Each failed check shows a message, resets only that box to a default, and returns.
            // The UDP fields and endpoints therefore keep their previous values, and only the
            // first bad address is reported each time the window closes.
            if (!AddrStatus1)
            {
                // show message
                MessageBox.Show("Wrong IP adress 1");
                teamtelemetry1 = "192.168.0.220";
                this.Dispatcher.Invoke(() => tb_copyUDPAdress1.Text = teamtelemetry1);
                return;
            }

            if (!AddrStatus2)
            {
                // show message
                MessageBox.Show("Wrong IP adress 2");
                teamtelemetry2 = "127.0.0.1";
                this.Dispatcher.Invoke(() => tb_copyUDPAdress2.Text = teamtelemetry2);
                return;
            }

            if (!AddrStatusUdp2020)
            {
                // show message
                MessageBox.Show("Wrong IP adress 3 (Udp 2020)");
                teamtelemetry2 = "127.0.0.1";
                this.Dispatcher.Invoke(() => tb_copyUDPAdress2Fanalab.Text = teamtelemetry2);
                return;
            }

            // An empty factor box is reset to "1" before returning. That assignment raises
            // tb_DrFactor1_TextChanged, which sets pDrFactor1 to 1.
            if (string.IsNullOrEmpty(tb_DrFactor1.Text))
            {
                // show message
                MessageBox.Show("Factor set to 1");
                tb_DrFactor1.Text = "1";
                return;
            }

            udp_copy_address1 = teamtelemetry1;
            // Port text must be an integer from 0 to 65535. Otherwise the previous port is kept.
            udp_copy_port1 = ParsePortOr(tb_copyUDPPort1.Text, udp_copy_port1);
            udp_copy_active1 = (bool)ckb_copyUDP1.IsChecked;
            // The regex check above guarantees a dotted-quad string, so Parse receives well-formed
            // input here.
            SendIPAdress1 = IPAddress.Parse(udp_copy_address1);
            ip1 = new IPEndPoint(SendIPAdress1, udp_copy_port1);

            // The second and third targets get their flags, addresses and ports, but only the
            // second gets an endpoint built here.
            udp_copy_active2 = (bool)ckb_copyUDP2.IsChecked;
            udp_copy_active2Fanalab = (bool)ckb_copyUDP2Fanalab.IsChecked;
            udp_copy_address2 = teamtelemetry2;
            udp_copy_address2Fanalab = fanalabTelemetry;
            udp_copy_port2 = ParsePortOr(tb_copyUDPPort2.Text, udp_copy_port2);
            udp_copy_port2Fanalab = ParsePortOr(tb_copyUDPPort2Fanalab.Text, udp_copy_port2Fanalab);
            SendIPAdress2 = IPAddress.Parse(udp_copy_address2);
            ip2 = new IPEndPoint(SendIPAdress2, udp_copy_port2);

            udp_copy_address1 = tb_copyUDPAdress1.Text;
            udp_copy_address2 = tb_copyUDPAdress2.Text;
            udp_copy_address2Fanalab = tb_copyUDPAdress2Fanalab.Text;
            udp_copy_port1 = ParsePortOr(tb_copyUDPPort1.Text, udp_copy_port1);
            udp_copy_port2 = ParsePortOr(tb_copyUDPPort2.Text, udp_copy_port2);
            udp_copy_port2Fanalab = ParsePortOr(tb_copyUDPPort2Fanalab.Text, udp_copy_port2Fanalab);
            udp_copy_port2Fanalab = ParsePortOr(tb_copyUDPPort2Fanalab.Text, udp_copy_port2Fanalab);

        }

        /// <summary>
        /// Applies the stored side-table font (MainWindow.family, widgets 1 and 2) and team logo
        /// (mTeamLogo[255]) and shows them in the form. TakeOverSettings runs it, and the start
        /// once the settings file is read.
        /// </summary>
        public void ApplyFontAndLogo()
        {
            // Any value other than "Arial Rounded MT Bold" is treated as a font file path.
            string value;
            value = pSideTableFontPath;

            // Font
            if (value != "Arial Rounded MT Bold")
            {
                // PrivateFontCollection is used only to read the family name from the file. A
                // missing or unreadable file lands in the catch, which shows a message and sets
                // the stored path to "Default".
                try
                {
                    lb_FontDirectory.Content = value;

                    PrivateFontCollection pfc = new PrivateFontCollection();
                    pfc.AddFontFile(value);

                    string openFontName = pfc.Families[0].Name;

                    // Remove custom font suffixes.
                    int pos = openFontName.IndexOf("-");
                    // Cuts the name at the first hyphen, e.g. "MyFont-Bold" becomes "MyFont". pos
                    // > 0 leaves a name that starts with a hyphen as it is.
                    if (pos > 0)
                        openFontName = openFontName.Remove(pos, openFontName.Length - pos);

                    family = new FontFamily(String.Format("file:///{0}#{1}", value, openFontName));

                    family.FamilyNames.Values.ToList();

                    lb_FontDirectory.FontFamily = family;
                    lb_FontDirectory.Content = pSideTableFontPath;
                    pSideTableFontPath = value;

                    // Only widgets 1 and 2 receive the loaded family.
                    windowRace1.FontFamily = family;
                    windowRace2.FontFamily = family;
                }
                catch
                {
                    MessageBox.Show(String.Format("Can't open font: {0}!", value));
                    pSideTableFontPath = "Default";
                }


            }
            else
            {
                // This branch keeps the current family and also applies pSideTableFontSize to the
                // label; the file branch leaves the label size unchanged.
                lb_FontDirectory.FontFamily = family;
                lb_FontDirectory.Content = pSideTableFontPath;
                lb_FontDirectory.FontSize = pSideTableFontSize;

            }

            //#desc -> settings path & extract teamlogo
            try
            {
                // Slot 255 of mTeamLogo always ends up holding the logo URI in use: the stored one
                // when it loads, otherwise the relative fallback. On fallback the image control is
                // not updated here; Window_Loaded later loads it from mTeamLogo[255].
                img_teamLogo.Source = new BitmapImage(pTeamLogoUri);
                mTeamLogo[255] = pTeamLogoUri;
            }
            catch
            {
                Console.WriteLine("Load Settings: Can't recognize uri path for team-logo.");
                pTeamLogoUri = new System.Uri("\\Images\\Logos\\Logo_Team33.png", System.UriKind.Relative);
                mTeamLogo[255] = pTeamLogoUri;

            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // UpdateSettings runs first so the controls show the stored settings before the labels
            // and lists below are filled.
            UpdateSettings();

            lb_UserDirectory.Content = "User-Directory: " + telemetryDirectory;
            lb_UserDirectory2.Content = "User-Directory: " + telemetryDirectory;


            ckb_autoSaveResult.ToolTip = "Results will be saved in " + telemetryDirectory + " (Click below to get into the user directory)";

            thisIP.Content = "This PC has the IP address: " + ipAddress + " listening on Port: " + udp_listening_port_final;
            thisIP.ToolTip = "This PC has the IP address: " + ipAddress + " listening on Port: " + udp_listening_port_final;


            img_teamLogo.Source = new BitmapImage(mTeamLogo[255]);


            windowPreferences.lb_versionWeb.Content = "Web Version: " + versionWeb;
            windowPreferences.lb_version.Content = "Deployed Version: " + teamtelemetry_version;

            //ChangeLog
            if (lb_changelog.Items.Count > 0) lb_changelog.Items.Clear();

            // TrimEntries also strips a trailing "\r" when the text uses CRLF line ends, e.g.
            // "a\r\nb" gives "a" and "b". Empty lines are kept as empty items.
            List<string> lb_Text = new List<string>(changeLogText.Split(new string[] { "\n" }, StringSplitOptions.TrimEntries));

            foreach (string item in lb_Text)
            {
                lb_changelog.Items.Add(item);
            }

            //About Textbox
            if (lb_about.Items.Count > 0) lb_about.Items.Clear();

            // aboutLinesString is filled in the background by aboutTextRead, so this shows
            // whatever it holds at load time. Split always returns at least one element, so
            // aboutLines[0] exists. If the download failed, that first line is DownloadPage's
            // error message and is what lands in TThostAbout.
            aboutLines = new List<string>(aboutLinesString.Split(new string[] { "\n" }, StringSplitOptions.TrimEntries));

            TThostAbout = aboutLines[0];
            if (aboutLines.Count > 0) aboutLines.RemoveAt(0);

            foreach (string item in aboutLines)
            {
                lb_about.Items.Add(item);
            }

            var folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            Console.WriteLine("Application folder: {0} ", folder);

            // Forces a full collection first and counts only the managed heap. The two integer
            // divisions give whole megabytes, e.g. 5,767,168 bytes becomes 5.
            var memUsage = GC.GetTotalMemory(forceFullCollection: true) / 1024 / 1024;
            Console.WriteLine("Memory used: {0} MB", memUsage);

            lb_MemUsage.Content = "Memory Usage: " + memUsage.ToString() + " MB";


            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": TeamTelemetry started - Version " + teamtelemetry_version);

            lb_sessionIdName.Content = "SessionId Name: " + m_sessionUID.ToString();

            lb_pDatabase.Content = "Status Online Database: " + pOnlineDatabase.ToString();

            // The racing-hub controls are hidden on every load, whatever the XAML sets.
            ckb_racingHub.Visibility = Visibility.Hidden;
            tb_racingHubKey.Visibility = Visibility.Hidden;
            btn_racingHubKey.Visibility = Visibility.Hidden;
            btn_racingHubSendResults.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// async void returns to the caller at the first await. The static string is assigned
        /// whenever the download finishes; DownloadPage catches its own failures, so it always
        /// receives text.
        /// </summary>
        private static async void aboutTextRead()
        {
            aboutLinesString = await DownloadPage(homepageSelection[TThomepage] + "/Team_2024/about.txt");
        }

        /// <summary>
        /// Any exception becomes a returned message instead of being thrown. GetAsync does not
        /// throw on HTTP error statuses, so the body of an error response is returned like normal
        /// content.
        /// </summary>
        private static async Task<string> DownloadPage(string url)
        {
            try
            {
                using var client = new HttpClient();
                using var result = await client.GetAsync(new Uri(url));
                return await result.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                return "Can't read information from TeamTelemetry homepage! Reason: " + ex.Message;
            }
        }

        /// <summary>
        /// Starts the about-text download without waiting, then blocks on .Result for the version
        /// list. The calling thread waits until that request completes or fails.
        /// </summary>
        public void Tt_GetVersionNumber()
        {
            aboutTextRead();

            string url2 = homepageSelection[TThomepage] + "/Team_2024/MultiDownload.txt";

            try
            {
                using var httpClient = new HttpClient();
                var contents = httpClient.GetByteArrayAsync(url2);
                var bytes = contents.Result;
                // Split('\n') keeps any '\r' on each line. A line that is not a valid absolute
                // URI, such as a trailing empty one, throws in new Uri and ends the loop in the
                // catch; entries added before it remain.
                string[] readText = Encoding.UTF8.GetString(bytes).Split('\n');

                if (listTtVersionsString.Count > 0) listTtVersionsString.Clear();
                Uri startvalue = new Uri("http://www.downloads.example/wp-content/uploads/2021/05/Tt2020_0_3_2_54_Setup.exe");

                foreach (string s in readText)
                {
                    startvalue = new Uri(s.ToString());
                    listTtVersions.Add(startvalue);
                    // Drops the first 39 characters of each line to form the entry name. A shorter
                    // line throws ArgumentOutOfRangeException, which the catch handles.
                    string filenames = s.Remove(0, 39);
                    listTtVersionsString.Add(filenames);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }

            // Set outside the try, so the ID label updates even when the download fails.
            lb_yourID.Content = "Your TeamTelemetry-ID: " + ttId.ToString();
        }

        private void windowPreferences_Closed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancelling keeps this instance alive so it can be shown again. Settings are taken over
        /// before hiding, and the window hides even when TakeOverSettings returned early after an
        /// address message.
        /// </summary>
        private void windowPreferences_Closing(object sender, CancelEventArgs e)
        {
            TakeOverSettings();

            e.Cancel = true;

            HideWidgets(1); //Preferences Task

            Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Each widget whose box is checked is shown and its flag set. An unchecked box hides its
        /// window but does not clear its flag here.
        /// </summary>
        private void pChk_GIW_Checked(object sender, RoutedEventArgs e)
        {
            if (pChk_Widget0.IsChecked.Value) { windowRace0.Show(); pWidget0 = true; } else { windowRace0.Hide(); }
            if (pChk_Widget1.IsChecked.Value) { windowRace1.Show(); pWidget1 = true; } else { windowRace1.Hide(); }
            if (pChk_Widget2.IsChecked.Value) { windowRace2.Show(); pWidget2 = true; } else { windowRace2.Hide(); }
            if (pChk_Widget3.IsChecked.Value) { windowRace3.Show(); pWidget3 = true; } else { windowRace3.Hide(); }
            if (pChk_Widget5.IsChecked.Value) { windowRace5.Show(); pWidget5 = true; } else { windowRace5.Hide(); }

            // For widget 4 only the variant matching pW4Selection is shown; any other selection
            // shows neither variant.
            if (pChk_Widget4.IsChecked.Value)
            {
                if (pW4Selection == "Legacy") { windowRace4.Show(); pWidget4 = true; }
                else if (pW4Selection == "Speedo_V1") { windowRaceSpeedo_V1.Show(); pWidget4 = true; }
            }
            else
            {
                windowRace4.Hide();
                windowRaceSpeedo_V1.Hide();
            }
            ShowWidgets(1);

        }

        /// <summary>
        /// Hides every widget window, including both widget-4 variants, and clears all six flags
        /// whatever their boxes say.
        /// </summary>
        private void pChk_GIW_Unchecked(object sender, RoutedEventArgs e)
        {
            windowRace0.Hide();
            windowRace1.Hide();
            windowRace2.Hide();
            windowRace3.Hide();
            windowRace4.Hide();
            windowRaceSpeedo_V1.Hide();
            windowRace5.Hide();
            pWidget0 = false;
            pWidget1 = false;
            pWidget2 = false;
            pWidget3 = false;
            pWidget4 = false;
            pWidget5 = false;
        }

        /// <summary>
        /// Moves the widget while the user types, but only for whole numbers. "100.5" or a lone "-"
        /// leaves the window in place, while "-20" moves it off the left or top edge. On close
        /// TakeOverSettings parses the same box as a double, so "100.5" is still stored as 100.5.
        /// </summary>
        private void tb_pGameInY_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;
            if (int.TryParse(tb_pGameInY.Text, out valid_value))
            {
                windowRace1.Top = Convert.ToDouble(valid_value);
            }
        }

        private void tb_pGameInY0_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;
            if (int.TryParse(tb_pGameInY0.Text, out valid_value))
            {
                windowRace0.Top = Convert.ToDouble(valid_value);
            }
        }

        private void tb_pGameInX0_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;

            if (int.TryParse(tb_pGameInX0.Text, out valid_value))
            {
                windowRace0.Left = Convert.ToDouble(valid_value);
            }
        }
        private void tb_pGameInX_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;

            if (int.TryParse(tb_pGameInX.Text, out valid_value))
            {
                windowRace1.Left = Convert.ToDouble(valid_value);
            }
        }

        private void tb_pGameInY2_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;
            if (int.TryParse(tb_pGameInY2.Text, out valid_value))
            {
                windowRace2.Top = Convert.ToDouble(valid_value);
            }
        }

        private void tb_pGameInX2_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;

            if (int.TryParse(tb_pGameInX2.Text, out valid_value))
            {
                windowRace2.Left = Convert.ToDouble(valid_value);
            }
        }

        private void tb_pGameInY3_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;
            if (int.TryParse(tb_pGameInY3.Text, out valid_value))
            {
                windowRace3.Top = Convert.ToDouble(valid_value);
            }
        }

        private void tb_pGameInX3_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;

            if (int.TryParse(tb_pGameInX3.Text, out valid_value))
            {
                windowRace3.Left = Convert.ToDouble(valid_value);
            }
        }

        private void tb_pGameInX5_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;

            if (int.TryParse(tb_pGameInX5.Text, out valid_value))
            {
                windowRace5.Left = Convert.ToDouble(valid_value);
            }
        }
        private void tb_pGameInY5_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;

            if (int.TryParse(tb_pGameInY5.Text, out valid_value))
            {
                windowRace5.Top = Convert.ToDouble(valid_value);
            }
        }

        /// <summary>
        /// The target window depends on pW4Selection at the time of typing; with another layout
        /// selected, valid numbers move nothing.
        /// </summary>
        private void tb_pGameInY4_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;
            if (int.TryParse(tb_pGameInY4.Text, out valid_value))
            {
                if (pW4Selection == "Legacy") { windowRace4.Top = Convert.ToDouble(valid_value); }
                else if (pW4Selection == "Speedo_V1") { windowRaceSpeedo_V1.Top = Convert.ToDouble(valid_value); }
            }
        }

        private void tb_pGameInX4_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;

            if (int.TryParse(tb_pGameInX4.Text, out valid_value))
            {
                if (pW4Selection == "Legacy") { windowRace4.Left = Convert.ToDouble(valid_value); }
                else if (pW4Selection == "Speedo_V1") { windowRaceSpeedo_V1.Left = Convert.ToDouble(valid_value); }
            }
        }

        /// <summary>
        /// Blocks any input containing a non-digit, e.g. "-" or "." is rejected and "7" passes.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Only whole numbers update the factor live, so "1.5" changes nothing here;
        /// TakeOverSettings later parses the box as a double and stores 1.5.
        /// </summary>
        private void tb_DrFactor1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int valid_value = 0;
            if (int.TryParse(tb_DrFactor1.Text, out valid_value))
            {
                pDrFactor1 = Convert.ToDouble(valid_value);
            }
        }

        /// <summary>
        /// Lets through only text that parses as hexadecimal under HexNumber, so "A" or "f" passes
        /// and "G" is blocked.
        /// </summary>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            int valid_value;
            bool successfull_parse = int.TryParse(e.Text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out valid_value);
            e.Handled = !successfull_parse;
        }

        /// <summary>
        /// Invoking an empty delegate at Background priority makes the dispatcher first process
        /// queued work of higher priority, such as layout and rendering, before returning.
        /// </summary>
        public static void DoEvents()
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }
    }
}
