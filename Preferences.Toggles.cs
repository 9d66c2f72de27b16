/*
 * Handles the Preferences window's controls by copying check box, radio button and text box states
 * into static fields on MainWindow, and by showing or hiding the 22 driver combo boxes used for
 * racing hub mode. UserList is rebuilt from UserListOrig without any name already typed into one
 * of the 22 driver name boxes. Three button-mapping combo boxes and their text boxes update each
 * other through cycleInfoButtonDic and cycleInfoButtonList, so a choice in either control updates
 * the other. ShowUserInfo checks the stored user id and password, then reads that user's row from
 * the MySQL User table and writes timestamped lines into lb_database. Two static helpers find the
 * Windows performance counter instance for a process id.
 */
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MySqlConnector;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    public partial class Preferences : Window
    {
        /// <summary>
        /// Rebuilds UserList in two passes: it copies every entry of UserListOrig, then removes any
        /// name equal to the text of any of the 22 driver name boxes. Example: UserListOrig {A, B,
        /// C} with tb_DrvNam2 holding "B" leaves UserList as {A, C}. If "B" appears twice in
        /// UserListOrig, the loop reaches it twice and calls Remove twice, so both copies go. If
        /// two boxes both hold "B", the second Remove finds nothing and does nothing.
        /// </summary>
        private void cmbUserListRefresh()
        {
            // Clearing first means repeated calls start from the full list and do not pile up
            // duplicates.
            if (UserList.Count > 0)
            {
                UserList.Clear();
            }

            foreach (var item in UserListOrig) { UserList.Add(item); }
            // The loop enumerates UserListOrig and removes from UserList. As long as these are
            // separate lists, entries can be removed inside the loop, which enumerating UserList
            // itself would not allow.
            foreach (var item in UserListOrig)
            {
                if (item == tb_DrvNam1.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam2.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam3.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam4.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam5.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam6.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam7.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam8.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam9.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam10.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam11.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam12.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam13.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam14.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam15.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam16.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam17.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam18.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam19.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam20.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam21.Text) { UserList.Remove(item); }

                if (item == tb_DrvNam22.Text) { UserList.Remove(item); }
            }
            // Items.Refresh makes each combo box regenerate its view from its source, so the
            // removed names disappear from the drop-downs. Each combo box is null-checked so the
            // call does nothing for a control that does not exist yet.
            if (cmb_Drv1 is not null) { cmb_Drv1.Items.Refresh(); }

            if (cmb_Drv2 is not null) { cmb_Drv2.Items.Refresh(); }

            if (cmb_Drv3 is not null) { cmb_Drv3.Items.Refresh(); }

            if (cmb_Drv4 is not null) { cmb_Drv4.Items.Refresh(); }

            if (cmb_Drv5 is not null) { cmb_Drv5.Items.Refresh(); }

            if (cmb_Drv6 is not null) { cmb_Drv6.Items.Refresh(); }

            if (cmb_Drv7 is not null) { cmb_Drv7.Items.Refresh(); }

            if (cmb_Drv8 is not null) { cmb_Drv8.Items.Refresh(); }

            if (cmb_Drv9 is not null) { cmb_Drv9.Items.Refresh(); }

            if (cmb_Drv10 is not null) { cmb_Drv10.Items.Refresh(); }

            if (cmb_Drv11 is not null) { cmb_Drv11.Items.Refresh(); }

            if (cmb_Drv12 is not null) { cmb_Drv12.Items.Refresh(); }

            if (cmb_Drv13 is not null) { cmb_Drv13.Items.Refresh(); }

            if (cmb_Drv14 is not null) { cmb_Drv14.Items.Refresh(); }

            if (cmb_Drv15 is not null) { cmb_Drv15.Items.Refresh(); }

            if (cmb_Drv16 is not null) { cmb_Drv16.Items.Refresh(); }

            if (cmb_Drv17 is not null) { cmb_Drv17.Items.Refresh(); }

            if (cmb_Drv18 is not null) { cmb_Drv18.Items.Refresh(); }

            if (cmb_Drv19 is not null) { cmb_Drv19.Items.Refresh(); }

            if (cmb_Drv20 is not null) { cmb_Drv20.Items.Refresh(); }

            if (cmb_Drv21 is not null) { cmb_Drv21.Items.Refresh(); }

            if (cmb_Drv22 is not null) { cmb_Drv22.Items.Refresh(); }
        }

        /// <summary>
        /// Removes only the first entry equal to value. If the value is not in UserList, nothing is
        /// removed and nothing is logged. The Count check always passes whenever index is 0 or
        /// more.
        /// </summary>
        private void removeUserList(string value)
        {
            int index = UserList.FindIndex(i => i == value);
            if (index >= 0)
            {
                if (UserList.Count > 0)
                {
                    UserList.RemoveAt(index);
                }
                Console.WriteLine("Item removed ({0}) items left: {1}", value, UserList.Count());
            }
        }

        /// <summary>
        /// Sets the racing hub flag and makes all 22 driver combo boxes visible.
        /// </summary>
        void ckb_racingHub_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pRacingHub = true;
            cmb_Drv1.Visibility = Visibility.Visible;
            cmb_Drv2.Visibility = Visibility.Visible;
            cmb_Drv3.Visibility = Visibility.Visible;
            cmb_Drv4.Visibility = Visibility.Visible;
            cmb_Drv5.Visibility = Visibility.Visible;
            cmb_Drv6.Visibility = Visibility.Visible;
            cmb_Drv7.Visibility = Visibility.Visible;
            cmb_Drv8.Visibility = Visibility.Visible;
            cmb_Drv9.Visibility = Visibility.Visible;
            cmb_Drv10.Visibility = Visibility.Visible;
            cmb_Drv11.Visibility = Visibility.Visible;
            cmb_Drv12.Visibility = Visibility.Visible;
            cmb_Drv13.Visibility = Visibility.Visible;
            cmb_Drv14.Visibility = Visibility.Visible;
            cmb_Drv15.Visibility = Visibility.Visible;
            cmb_Drv16.Visibility = Visibility.Visible;
            cmb_Drv17.Visibility = Visibility.Visible;
            cmb_Drv18.Visibility = Visibility.Visible;
            cmb_Drv19.Visibility = Visibility.Visible;
            cmb_Drv20.Visibility = Visibility.Visible;
            cmb_Drv21.Visibility = Visibility.Visible;
            cmb_Drv22.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Uses Hidden rather than Collapsed, so the hidden combo boxes keep their layout space and
        /// the rows do not shift.
        /// </summary>
        void ckb_racingHub_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pRacingHub = false;
            cmb_Drv1.Visibility = Visibility.Hidden;
            cmb_Drv2.Visibility = Visibility.Hidden;
            cmb_Drv3.Visibility = Visibility.Hidden;
            cmb_Drv4.Visibility = Visibility.Hidden;
            cmb_Drv5.Visibility = Visibility.Hidden;
            cmb_Drv6.Visibility = Visibility.Hidden;
            cmb_Drv7.Visibility = Visibility.Hidden;
            cmb_Drv8.Visibility = Visibility.Hidden;
            cmb_Drv9.Visibility = Visibility.Hidden;
            cmb_Drv10.Visibility = Visibility.Hidden;
            cmb_Drv11.Visibility = Visibility.Hidden;
            cmb_Drv12.Visibility = Visibility.Hidden;
            cmb_Drv13.Visibility = Visibility.Hidden;
            cmb_Drv14.Visibility = Visibility.Hidden;
            cmb_Drv15.Visibility = Visibility.Hidden;
            cmb_Drv16.Visibility = Visibility.Hidden;
            cmb_Drv17.Visibility = Visibility.Hidden;
            cmb_Drv18.Visibility = Visibility.Hidden;
            cmb_Drv19.Visibility = Visibility.Hidden;
            cmb_Drv20.Visibility = Visibility.Hidden;
            cmb_Drv21.Visibility = Visibility.Hidden;
            cmb_Drv22.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Applies the stored pRacingHub flag when the check box loads, so the combo boxes match
        /// the saved setting even when no Checked or Unchecked event has fired.
        /// </summary>
        private void ckb_racingHub_Loaded(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pRacingHub)
            {
                cmb_Drv1.Visibility = Visibility.Visible;
                cmb_Drv2.Visibility = Visibility.Visible;
                cmb_Drv3.Visibility = Visibility.Visible;
                cmb_Drv4.Visibility = Visibility.Visible;
                cmb_Drv5.Visibility = Visibility.Visible;
                cmb_Drv6.Visibility = Visibility.Visible;
                cmb_Drv7.Visibility = Visibility.Visible;
                cmb_Drv8.Visibility = Visibility.Visible;
                cmb_Drv9.Visibility = Visibility.Visible;
                cmb_Drv10.Visibility = Visibility.Visible;
                cmb_Drv11.Visibility = Visibility.Visible;
                cmb_Drv12.Visibility = Visibility.Visible;
                cmb_Drv13.Visibility = Visibility.Visible;
                cmb_Drv14.Visibility = Visibility.Visible;
                cmb_Drv15.Visibility = Visibility.Visible;
                cmb_Drv16.Visibility = Visibility.Visible;
                cmb_Drv17.Visibility = Visibility.Visible;
                cmb_Drv18.Visibility = Visibility.Visible;
                cmb_Drv19.Visibility = Visibility.Visible;
                cmb_Drv20.Visibility = Visibility.Visible;
                cmb_Drv21.Visibility = Visibility.Visible;
                cmb_Drv22.Visibility = Visibility.Visible;
            }
            else
            {
                cmb_Drv1.Visibility = Visibility.Hidden;
                cmb_Drv2.Visibility = Visibility.Hidden;
                cmb_Drv3.Visibility = Visibility.Hidden;
                cmb_Drv4.Visibility = Visibility.Hidden;
                cmb_Drv5.Visibility = Visibility.Hidden;
                cmb_Drv6.Visibility = Visibility.Hidden;
                cmb_Drv7.Visibility = Visibility.Hidden;
                cmb_Drv8.Visibility = Visibility.Hidden;
                cmb_Drv9.Visibility = Visibility.Hidden;
                cmb_Drv10.Visibility = Visibility.Hidden;
                cmb_Drv11.Visibility = Visibility.Hidden;
                cmb_Drv12.Visibility = Visibility.Hidden;
                cmb_Drv13.Visibility = Visibility.Hidden;
                cmb_Drv14.Visibility = Visibility.Hidden;
                cmb_Drv15.Visibility = Visibility.Hidden;
                cmb_Drv16.Visibility = Visibility.Hidden;
                cmb_Drv17.Visibility = Visibility.Hidden;
                cmb_Drv18.Visibility = Visibility.Hidden;
                cmb_Drv19.Visibility = Visibility.Hidden;
                cmb_Drv20.Visibility = Visibility.Hidden;
                cmb_Drv21.Visibility = Visibility.Hidden;
                cmb_Drv22.Visibility = Visibility.Hidden;
            }
        }

        void btn_racingHubSendResults_Click(object sender, RoutedEventArgs e)
        {
            SendRacingHubResults();
        }

        /// <summary>
        /// Selects all text on focus, but only in editable boxes, so a new driver name replaces the
        /// old one in one go. Read-only boxes keep the normal caret behaviour.
        /// </summary>
        private void tb_DrvNam_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox txt_sender && txt_sender.IsReadOnly == false) { txt_sender.SelectAll(); }
        }

        private void ckb_autoSave_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pAutoSaveResult = true;
        }

        private void ckb_autoSave_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pAutoSaveResult = false;
        }

        /// <summary>
        /// Checking and unchecking differ only in pTakeOver. Either change also clears
        /// getNamesReady and getNamesReadyRead and raises reset_btn.
        /// </summary>
        private void pChk_TakeOver_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.getNamesReady = false; MainWindow.getNamesReadyRead = false; MainWindow.pTakeOver = true ; MainWindow.reset_btn = true;
        }

        private void pChk_TakeOver_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.getNamesReady = false; MainWindow.getNamesReadyRead = false; MainWindow.pTakeOver = false; MainWindow.reset_btn = true;
        }

        /// <summary>
        /// If the dialog is cancelled, nothing changes. If a file is chosen, the image is shown in
        /// img_teamLogo and its Uri is stored both at index 255 of mTeamLogo and in pTeamLogoUri.
        /// </summary>
        private void ButtonTeamLogo_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            if (dialog.ShowDialog() == true)
            {
                var openFileUri = new Uri(dialog.FileName);
                img_teamLogo.Source = new BitmapImage(openFileUri);
                MainWindow.mTeamLogo[255] = openFileUri;
                MainWindow.pTeamLogoUri = openFileUri;
            }
        }

        private void ckb_jsonExport_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pJsonExport = true;
        }

        private void ckb_jsonExport_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pJsonExport = false;
        }

        /// <summary>
        /// Binds a copy of listTtVersionsString to the combo box and selects its last entry. With
        /// an empty list, Count() - 1 gives -1, which WPF treats as no selection.
        /// </summary>
        private void cmb_teamTelemetryVersion_Loaded(object sender, RoutedEventArgs e)
        {
            var temp = listTtVersionsString.Select(x => x).ToList();
            (sender as ComboBox).ItemsSource = (IEnumerable)temp;
            (sender as ComboBox).SelectedIndex = temp.Count() - 1;
        }

        private void RadioButton_TyreWearSelPercEst_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2TyreWearSelect = 3;
        }

        /// <summary>
        /// Defaults to the "% Processor Time" counter of the Process category. Returns null when no
        /// counter instance matches the process id.
        /// </summary>
        public static PerformanceCounter GetPerfCounterForProcessId(int processId, string processCounterName = "% Processor Time")
        {
            string instance = GetInstanceNameForProcessId(processId);

            if (string.IsNullOrEmpty(instance))
                return null;

            return new PerformanceCounter("Process", processCounterName, instance);
        }



        /// <summary>
        /// Process counter instances are named after the executable, with #1, #2 and so on added
        /// when several processes share a name. So the method first keeps instances whose name
        /// starts with the process name, then reads each one's "ID Process" counter and returns the
        /// instance whose raw value equals processId. Process.GetProcessById throws
        /// ArgumentException when no process has that id.
        /// </summary>
        public static string GetInstanceNameForProcessId(int processId)
        {
            var process = Process.GetProcessById(processId);
            string processName = Path.GetFileNameWithoutExtension(process.ProcessName);

            var processCategory = new PerformanceCounterCategory("Process");

            // The prefix match can also keep instances of other executables whose names begin with
            // the same text. The id comparison below rejects them.
            var instances = processCategory.GetInstanceNames().Where(instanceName => instanceName.StartsWith(processName)).ToArray();

            foreach (var instance in instances)
            {
                // Each candidate counter is opened read-only (the true argument) and disposed
                // straight after its value is checked.
                using (var counter = new PerformanceCounter("Process", "ID Process", instance, true))
                {
                    int val = (int)counter.RawValue;
                    if (val == processId)
                    {
                        return instance;
                    }
                }
            }
            // Reached when no candidate reports the id, for example if the process exits between
            // the two lookups.
            return null;
        }

        /// <summary>
        /// Copies the team name to MainWindow on every keystroke, not only when the box loses
        /// focus.
        /// </summary>
        private void tb_pDriversTeamName_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.pTeamName = tb_pDriversTeamName.Text; 
        }

        private void pChk_W1Race_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW1RaceDisabled = true;
        }

        /// <summary>
        /// Unchecking also acts on the window at once: it shows windowRace1 on top when pWidget1 is
        /// set and hides it otherwise. Checking only sets the flag.
        /// </summary>
        private void pChk_W1Race_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW1RaceDisabled = false;
            if(MainWindow.pWidget1 == true) { MainWindow.windowRace1.Show(); MainWindow.windowRace1.Topmost = true;  }
            else { MainWindow.windowRace1.Hide(); }
        }

        /// <summary>
        /// Makes the benchmark text visible in windowTab, selects tab index 10 of tab_info, then
        /// shows and focuses that window.
        /// </summary>
        private void Button_Benchmark(object sender, RoutedEventArgs e)
        {
            MainWindow.windowTab.tb_benchmark.Visibility = Visibility.Visible;
            MainWindow.windowTab.tab_info.SelectedIndex = 10;
            MainWindow.windowTab.Show();
            MainWindow.windowTab.Focus();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.pOnlineSessionName = txtSessionIdName.Text;
        }

        /// <summary>
        /// Looks up the key whose label equals the selected item, stopping at the first match.
        /// Example: with {5: "X"} in cycleInfoButtonDic, picking "X" writes "5" into
        /// tb_pRivalNextButton. That change then stores 5 in pButtonRivalNext. A key of 0 is
        /// treated as not found, so it is never written to the text box.
        /// </summary>
        private void Cmb_TabRivalNextButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedItem = cmb_TabRivalNextButton.SelectedItem as string;
            int selectedKey = 0;
            foreach (var pair in cycleInfoButtonDic)
            {
                if (pair.Value == selectedItem)
                {
                    selectedKey = pair.Key;
                    break;
                }
            }
            // Writing the text fires tb_pRivalNextButton_TextChanged, which selects the matching
            // label again. That index is already selected, so no further selection event follows.
            if (selectedKey != 0)
            {
                tb_pRivalNextButton.Text = selectedKey.ToString();
            }
        }

        private void Cmb_TabRivalPrevButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedItem = cmb_TabRivalPrevButton.SelectedItem as string;
            int selectedKey = 0;
            foreach (var pair in cycleInfoButtonDic)
            {
                if (pair.Value == selectedItem)
                {
                    selectedKey = pair.Key;
                    break;
                }
            }
            if (selectedKey != 0)
            {
                tb_pRivalPrevButton.Text = selectedKey.ToString();
            }
        }

        /// <summary>
        /// Only text that parses as an integer updates pButtonRivalNext. When parsing fails,
        /// TryParse leaves value at 0, and the lookup below uses key 0. The combo box is synced
        /// only once cmb_CycleInfoButton exists.
        /// </summary>
        private void tb_pRivalNextButton_TextChanged(object sender, TextChangedEventArgs e)
        {
            string buttonLabel;
            int value = 0;
            if (int.TryParse(tb_pRivalNextButton.Text, out value)) { MainWindow.pButtonRivalNext = value; }
            if (cmb_CycleInfoButton is not null) {
                try
                {
                    if (cycleInfoButtonDic.ContainsKey(value))
                    {
                        buttonLabel = cycleInfoButtonDic[value];
                        // FindIndex returns -1 when the label is not in cycleInfoButtonList, and
                        // setting SelectedIndex to -1 clears the combo box selection.
                        int index = cycleInfoButtonList.FindIndex(x => x == buttonLabel);
                        cmb_TabRivalNextButton.SelectedIndex = index;
                    }
                } catch { buttonLabel = ""; cmb_TabRivalNextButton.SelectedIndex = 0; }
            }
        }

        /// <summary>
        /// Mirror of the next-button handler, writing to pButtonRivalPrev and
        /// cmb_TabRivalPrevButton.
        /// </summary>
        private void tb_pRivalPrevButton_TextChanged(object sender, TextChangedEventArgs e)
        {
            string buttonLabel;
            int value = 0;
            if (int.TryParse(tb_pRivalPrevButton.Text, out value)) { MainWindow.pButtonRivalPrev = value; }
            if (cmb_CycleInfoButton is not null) {
                try
                {
                    if (cycleInfoButtonDic.ContainsKey(value))
                    {
                        buttonLabel = cycleInfoButtonDic[value];
                        int index = cycleInfoButtonList.FindIndex(x => x == buttonLabel);
                        cmb_TabRivalPrevButton.SelectedIndex = index;
                    }
                } catch { buttonLabel = ""; cmb_TabRivalPrevButton.SelectedIndex = 0; }
            }
        }

        /// <summary>
        /// Same reverse lookup as the rival combo boxes. A found key other than 0 is written into
        /// tb_pToggleGIW, which in turn updates pButtonGIW.
        /// </summary>
        private void Cmb_ToggleGIW_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedItem = cmb_ToggleGIW.SelectedItem as string;
            int selectedKey = 0;
            foreach (var pair in cycleInfoButtonDic)
            {
                if (pair.Value == selectedItem)
                {
                    selectedKey = pair.Key;
                    break;
                }
            }
            if (selectedKey != 0)
            {
                tb_pToggleGIW.Text = selectedKey.ToString();
            }
        }

        /// <summary>
        /// Unlike the rival handlers, this one indexes cycleInfoButtonDic without ContainsKey
        /// first. An unknown key therefore throws KeyNotFoundException, and the catch selects the
        /// first entry. Example: typing "abc" gives value 0, and if 0 is not a key, cmb_ToggleGIW
        /// jumps to index 0.
        /// </summary>
        private void tb_pButtonGIW_TextChanged(object sender, TextChangedEventArgs e)
        {
            string buttonLabel;
            int value = 0;
            if (int.TryParse(tb_pToggleGIW.Text, out value)) { MainWindow.pButtonGIW = value; }
            if (cmb_CycleInfoButton is not null)
            {
                try { buttonLabel = cycleInfoButtonDic[value]; int index = cycleInfoButtonList.FindIndex(x => x == buttonLabel);  cmb_ToggleGIW.SelectedIndex = index; } catch {  buttonLabel = ""; cmb_ToggleGIW.SelectedIndex = 0; }
            }
        }

        /// <summary>
        /// Caps the text box at 8 characters. Even 99999999 stays within int range, so the TryParse
        /// above cannot fail because of too many digits.
        /// </summary>
        private void Tb_pButtonGIW_Loaded(object sender, RoutedEventArgs e)
        {
            this.tb_pToggleGIW.MaxLength = 8;
        }

        private void PChk_HallUpload_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pHallUpload = true;
        }

        private void PChk_HallUpload_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pHallUpload = false;
        }

        private void lb_yourID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShowUserInfo();
        }

        /// <summary>
        /// Adds timestamped status lines to lb_database. It stops after the first line when ttId is
        /// 0 or less, and after the second when checkUserPW does not return 1. When not offline, it
        /// then reads the user's row and reports the name, hardware fingerprint and license.
        /// </summary>
        private void ShowUserInfo()
        {
            if (MainWindow.ttId > 0) { lb_database.Items.Add(DateTime.Now.ToString() + " Check User status: " + MainWindow.ttId.ToString()); } else { lb_database.Items.Add(DateTime.Now.ToString() + " Check User status: No unique TeamTelemetry UserId created"); return; }
            if (MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey) == 1) { lb_database.Items.Add(DateTime.Now.ToString() + " Access / Valid PW: success."); } else { lb_database.Items.Add(DateTime.Now.ToString() + " Access / Valid PW: no success. Please check pw / user with Admin"); return; }

            // These defaults stay in place when the query returns no row.
            string? tempUserName = "";
            string? tempHwFingerprint = "";
            Int64 tempLicenseId = 0;
            string? tempLicenseValidUntil = "";
            if (MainWindow.pOffline == false)
            {
                try
                {
                    using (MySqlConnection connection = new MySqlConnection(MainWindow.connString))
                    {
                        connection.Open();
                        Console.WriteLine("Connected.");
                        // The id goes in as a parameter, not joined into the SQL text. Because of
                        // SELECT *, the positional reads below (4 name, 8 fingerprint, 9 license
                        // id, 10 valid-until) depend on the User table's column order. If several
                        // rows came back, the last one read wins.
                        using (var command = new MySqlCommand("SELECT * FROM User WHERE userId=@userId;", connection))
                        {
                            command.Parameters.AddWithValue("@userId", MainWindow.ttId.ToString());
                            using (MySqlDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    tempUserName = Convert.ToString(reader[4]);
                                    tempHwFingerprint = Convert.ToString(reader[8]);
                                    // Converted with ToInt32, so a stored license id must fit in
                                    // an int even though it is kept in an Int64.
                                    tempLicenseId = Convert.ToInt32(reader[9]);
                                    tempLicenseValidUntil = Convert.ToString(reader[10]);
                                }
                                reader.Close();
                            }
                        }
                    }
                    lb_database.Items.Add(DateTime.Now.ToString() + " UserName: " + tempUserName);
                    // A stored fingerprint of "0" skips both the fingerprint and license lines.
                    if (tempHwFingerprint != "0")
                    {
                        lb_database.Items.Add(DateTime.Now.ToString() + " HW fingerprint: " + tempHwFingerprint);
                        // License details are shown only when the stored fingerprint equals
                        // hwFingerprintValue() for this computer.
                        if (tempHwFingerprint == MainWindow.hwFingerprintValue())
                        {
                            if (tempLicenseId > 0)
                            {
                                lb_database.Items.Add(DateTime.Now.ToString() + " License: " + tempLicenseId.ToString());
                                lb_database.Items.Add(DateTime.Now.ToString() + " License valid till: " + tempLicenseValidUntil.ToString());
                            }
                            else { lb_database.Items.Add(DateTime.Now.ToString() + " License:  no license found."); }
                        }
                        else { lb_database.Items.Add(DateTime.Now.ToString() + " HW fingerprint does not fit to current computer."); }
                    }
                }
                catch { Console.WriteLine("Cant connect to database. (User license stuff.)"); lb_database.Items.Add(DateTime.Now.ToString() + " Can't get user information."); }
                // Scrolls to the newest line. The list always holds at least two entries by this
                // point, so Count - 1 is a valid index.
                lb_database.ScrollIntoView(lb_database.Items[lb_database.Items.Count - 1]);
            }
        }

        /// <summary>
        /// Each tab-window check box writes its state straight into one MainWindow flag and changes
        /// nothing else.
        /// </summary>
        private void pChk_tabW_statistics_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabStatistics = true;
        }

        private void pChk_tabW_statistics_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabStatistics = false;
        }

        private void pChk_tabW_track_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabRaceTrack = false;
        }

        private void pChk_tabW_track_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabRaceTrack = true;
        }

        private void pChk_tabW_Q_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabQBest = true;
        }

        private void pChk_tabW_Q_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabQBest = false;
        }

        private void pChk_tabW_Race_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabRaceLive = false;
        }

        private void pChk_tabW_Race_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabRaceLive = true;
        }

        private void pChk_tabW_Vehicle_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTabVehicleStatus = true;
        }
    }
}
