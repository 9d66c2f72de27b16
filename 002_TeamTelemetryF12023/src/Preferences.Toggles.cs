/*
 * Event handlers for the Preferences window. Most of them copy the state of a checkbox, radio
 * button, text box or combo box into static fields on MainWindow, so a change takes effect the
 * moment the control changes. The rival next/previous and GIW button settings keep a combo box and
 * a numeric text box in step through cycleInfoButtonDic and cycleInfoButtonList, with each side's
 * change handler updating the other. Option pages refill their labels from MainWindow's language
 * tables when their button is pressed. Double-clicking the user ID runs a logged account and
 * license check against the MySQL database. Two static helpers turn a process ID into a Windows
 * performance counter.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MySqlConnector;
using RestSharp;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Diagnostics;
using System.Net.Sockets;



namespace TeamTelemetry_F1_2023
{
   /// <summary>
   /// Interaction logic for Prerefences.xaml
   /// </summary>
   public partial class Preferences : Window
   {

      /// <summary>
      /// Shows or collapses all 22 driver combo boxes together, based on MainWindow.pRacingHub as
      /// it stands when this checkbox loads. Collapsed, unlike Hidden, also removes the boxes from
      /// layout. Because this runs only on Loaded, a later change to pRacingHub does not update the
      /// boxes until the control is loaded again.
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
            cmb_Drv1.Visibility = Visibility.Collapsed;
            cmb_Drv2.Visibility = Visibility.Collapsed;
            cmb_Drv3.Visibility = Visibility.Collapsed;
            cmb_Drv4.Visibility = Visibility.Collapsed;
            cmb_Drv5.Visibility = Visibility.Collapsed;
            cmb_Drv6.Visibility = Visibility.Collapsed;
            cmb_Drv7.Visibility = Visibility.Collapsed;
            cmb_Drv8.Visibility = Visibility.Collapsed;
            cmb_Drv9.Visibility = Visibility.Collapsed;
            cmb_Drv10.Visibility = Visibility.Collapsed;
            cmb_Drv11.Visibility = Visibility.Collapsed;
            cmb_Drv12.Visibility = Visibility.Collapsed;
            cmb_Drv13.Visibility = Visibility.Collapsed;
            cmb_Drv14.Visibility = Visibility.Collapsed;
            cmb_Drv15.Visibility = Visibility.Collapsed;
            cmb_Drv16.Visibility = Visibility.Collapsed;
            cmb_Drv17.Visibility = Visibility.Collapsed;
            cmb_Drv18.Visibility = Visibility.Collapsed;
            cmb_Drv19.Visibility = Visibility.Collapsed;
            cmb_Drv20.Visibility = Visibility.Collapsed;
            cmb_Drv21.Visibility = Visibility.Collapsed;
            cmb_Drv22.Visibility = Visibility.Collapsed;
         }


      }

      /// <summary>
      /// Only hands the click on to SendRacingHubResults; this handler adds no checks of its own.
      /// </summary>
      private void btn_racingHubSendResults_Click(object sender, RoutedEventArgs e)
      {
         SendRacingHubResults();
      }




      /// <summary>
      /// Selects the whole text when a driver-name box gets focus, so typing replaces the old name.
      /// The pattern match skips any sender that is not a TextBox and leaves read-only boxes
      /// untouched.
      /// </summary>
      private void tb_DrvNam_GotFocus(object sender, RoutedEventArgs e)
      {

         if (sender is TextBox input && !input.IsReadOnly)
         {
            input.SelectAll();
         }
      }

      /// <summary>
      /// Plain flag handlers: the checked state of the control is copied into the matching
      /// MainWindow field.
      /// </summary>
      private void ckb_autoSave_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pAutoSaveResult = true;
      }
      private void ckb_autoSave_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pAutoSaveResult = false;
      }
      /// <summary>
      /// Both take-over handlers clear getNamesReady and getNamesReadyRead and raise reset_btn;
      /// they differ only in the value written to pTakeOver. Any change to this setting therefore
      /// goes through the same reset path in both directions.
      /// </summary>
      private void pChk_TakeOver_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.getNamesReady = false;
         MainWindow.getNamesReadyRead = false;
         MainWindow.pTakeOver = true;
         MainWindow.reset_btn = true;
      }
      private void pChk_TakeOver_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.getNamesReady = false;
         MainWindow.getNamesReadyRead = false;
         MainWindow.pTakeOver = false;
         MainWindow.reset_btn = true;
      }
      /// <summary>
      /// No file filter is set, so any file can be chosen. ShowDialog returns a nullable bool,
      /// which is why the result is compared with true: a cancelled or closed dialog skips the
      /// whole block.
      /// </summary>
      private void ButtonTeamLogo_Click(object sender, RoutedEventArgs e)
      {
         OpenFileDialog op = new OpenFileDialog();

         if (op.ShowDialog() == true)
         {

            // The full path from the dialog becomes a file URI. The same Uri object is shown in
            // the preview image, put into slot 255 of MainWindow.mTeamLogo and stored as
            // pTeamLogoUri.
            Uri TeamLogoUri = new Uri(op.FileName);

            img_teamLogo.Source = new BitmapImage(TeamLogoUri);


            MainWindow.mTeamLogo[255] = TeamLogoUri;

            MainWindow.pTeamLogoUri = TeamLogoUri;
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
      /// Fills the version combo box from a copy of listTtVersionsString and selects the last
      /// entry. With an empty list, Count - 1 is -1, which leaves the box with no selection instead
      /// of failing.
      /// </summary>
      private void cmb_teamTelemetryVersion_Loaded(object sender, RoutedEventArgs e)
      {
         var versions = listTtVersionsString.ToList();

         (sender as ComboBox).ItemsSource = versions;


         (sender as ComboBox).SelectedIndex = versions.Count - 1;
      }

      /// <summary>
      /// Stores 3 in pW2TyreWearSelect; the other values of this field are set elsewhere.
      /// </summary>
      private void RadioButton_TyreWearSelPercEst_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pW2TyreWearSelect = 3;
      }

      /// <summary>
      /// Returns a counter for the given process, "% Processor Time" by default, or null when no
      /// matching counter instance is found. The lookup goes through GetInstanceNameForProcessId
      /// because counter instances are named by process, not by ID.
      /// </summary>
      public static PerformanceCounter GetPerfCounterForProcessId(int processId, string processCounterName = "% Processor Time")
      {
         string instance = GetInstanceNameForProcessId(processId);

         if (string.IsNullOrEmpty(instance))
            return null;

         return new PerformanceCounter("Process", processCounterName, instance);
      }
      /// <summary>
      /// Windows names Process counter instances after the executable, adding "#1", "#2" and so on
      /// when several processes share a name. The name alone is therefore not enough: each instance
      /// starting with the process name is opened read-only and its "ID Process" raw value is
      /// compared with the wanted ID. For example, with two processes named app, instances "app"
      /// and "app#1" are checked in turn until one reports the ID. Returns null if none matches.
      /// Process.GetProcessById throws if the ID does not belong to a running process.
      /// </summary>
      public static string GetInstanceNameForProcessId(int processId)
      {
         var process = Process.GetProcessById(processId);
         string processName = Path.GetFileNameWithoutExtension(process.ProcessName);

         PerformanceCounterCategory cat = new PerformanceCounterCategory("Process");

         // StartsWith also matches unrelated processes whose names begin with the same text; the
         // ID comparison below removes them.
         string[] instances = cat.GetInstanceNames()
             .Where(inst => inst.StartsWith(processName))
             .ToArray();

         foreach (string instance in instances)
         {
            using (PerformanceCounter cnt = new PerformanceCounter("Process",
                "ID Process", instance, true))
            {
               int val = (int)cnt.RawValue;
               if (val == processId)
               {
                  return instance;
               }
            }
         }
         return null;
      }

      /// <summary>
      /// Copies the team name into MainWindow.pTeamName on every keystroke, so the field always
      /// matches the box, including mid-edit.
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
      /// Unchecking only clears the disabled flag and then shows or hides windowRace1 according to
      /// pWidget1. Checking does not hide the window; it only sets the flag.
      /// </summary>
      private void pChk_W1Race_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pW1RaceDisabled = false;

         if (MainWindow.pWidget1)
         {
            MainWindow.windowRace1.Show();
            // Topmost is set after Show, so the race widget stays above other windows once it is
            // visible.
            MainWindow.windowRace1.Topmost = true;
         }
         else
         {
            MainWindow.windowRace1.Hide();
         }

      }

      /// <summary>
      /// Makes the benchmark tab visible, selects index 10 of tab_info, then shows windowTab and
      /// focuses it.
      /// </summary>
      private void Button_Benchmark(object sender, RoutedEventArgs e)
      {
         MainWindow.windowTab.tb_benchmark.Visibility = Visibility.Visible;
         MainWindow.windowTab.tab_info.SelectedIndex = 10;

         MainWindow.windowTab.Show();
         MainWindow.windowTab.Focus();
      }

      /// <summary>
      /// Copies the online session name from tb_sessionID into MainWindow.pOnlineSessionName on
      /// every change.
      /// </summary>
      private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
      {
         {
            MainWindow.pOnlineSessionName = tb_sessionID.Text;
         }
      }

      /// <summary>
      /// Finds the dictionary key for the chosen text by scanning cycleInfoButtonDic for the first
      /// entry with that value. A result of 0 counts as not found, so the text box is left alone; a
      /// key that really is 0 can therefore never be chosen here. Writing the key into the text box
      /// raises its TextChanged handler, which updates MainWindow.pButtonRivalNext.
      /// </summary>
      private void Cmb_TabRivalNextButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {

         string selectedItem = cmb_TabRivalNextButton.SelectedItem as string;

         int keyToFind = 0;
         foreach (var pair in cycleInfoButtonDic)
         {
            if (pair.Value == selectedItem)
            {
               keyToFind = pair.Key;
               break;
            }
         }

         if (keyToFind != 0)
         {
            tb_pRivalNextButton.Text = keyToFind.ToString();
         }

      }

      /// <summary>
      /// Same reverse lookup as the next-button combo, feeding tb_pRivalPrevButton and through its
      /// TextChanged handler MainWindow.pButtonRivalPrev.
      /// </summary>
      private void Cmb_TabRivalPrevButton_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {

         string selectedItem = cmb_TabRivalPrevButton.SelectedItem as string;

         int keyToFind = 0;
         foreach (var pair in cycleInfoButtonDic)
         {
            if (pair.Value == selectedItem)
            {
               keyToFind = pair.Key;
               break;
            }
         }

         if (keyToFind != 0)
         {
            tb_pRivalPrevButton.Text = keyToFind.ToString();
         }
      }

      /// <summary>
      /// Keeps the static setting and the combo box in step with the typed number. If the text does
      /// not parse, TryParse leaves data at 0 and the static value is kept. The lookup then still
      /// runs with key 0.
      /// </summary>
      private void tb_pRivalNextButton_TextChanged(object sender, TextChangedEventArgs e)
      {

         string temp;

         int data = 0;

         if (int.TryParse(tb_pRivalNextButton.Text, out data))
         {
            MainWindow.pButtonRivalNext = Convert.ToInt32(data);
         }

         // This guard checks cmb_CycleInfoButton, so the combo box is only synced once that
         // control has been assigned. This matters because TextChanged can run while the window is
         // still being built.
         if (cmb_CycleInfoButton != null)
         {

            try
            {
               // A missing key makes the dictionary indexer throw, and the catch resets the combo
               // to index 0. For example, text "abc" gives data 0; if 0 is not a key, the combo
               // falls back to index 0. A value found in the dictionary but absent from
               // cycleInfoButtonList gives FindIndex -1, which clears the selection.
               temp = cycleInfoButtonDic[data];

               int index = cycleInfoButtonList.FindIndex(x => x == temp);

               cmb_TabRivalNextButton.SelectedIndex = index;

            }
            catch
            {

               temp = "";

               cmb_TabRivalNextButton.SelectedIndex = 0;
            }


         }


      }

      /// <summary>
      /// Mirror of the next-button handler for the previous-rival setting: it parses into
      /// pButtonRivalPrev and then syncs cmb_TabRivalPrevButton, falling back to index 0 when the
      /// key is unknown.
      /// </summary>
      private void tb_pRivalPrevButton_TextChanged(object sender, TextChangedEventArgs e)
      {

         string temp;

         int data = 0;
         if (int.TryParse(tb_pRivalPrevButton.Text, out data))
         {
            MainWindow.pButtonRivalPrev = Convert.ToInt32(data);
         }

         if (cmb_CycleInfoButton != null)
         {
            try
            {
               temp = cycleInfoButtonDic[data];

               int index = cycleInfoButtonList.FindIndex(x => x == temp);

               cmb_TabRivalPrevButton.SelectedIndex = index;

            }
            catch
            {

               temp = "";

               cmb_TabRivalPrevButton.SelectedIndex = 0;
            }
         }
      }

      /// <summary>
      /// Same reverse lookup for the GIW toggle. A match writes the key into tb_pToggleGIW, whose
      /// TextChanged handler then sets MainWindow.pButtonGIW.
      /// </summary>
      private void Cmb_ToggleGIW_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {

         string selectedItem = cmb_ToggleGIW.SelectedItem as string;

         int keyToFind = 0;
         foreach (var pair in cycleInfoButtonDic)
         {
            if (pair.Value == selectedItem)
            {
               keyToFind = pair.Key;
               break;
            }
         }
         if (keyToFind != 0)
         {
            tb_pToggleGIW.Text = keyToFind.ToString();
         }

      }

      /// <summary>
      /// Reads tb_pToggleGIW despite the handler's name, and follows the same parse, lookup and
      /// index-0 fallback as the rival button handlers.
      /// </summary>
      private void tb_pButtonGIW_TextChanged(object sender, TextChangedEventArgs e)
      {

         string temp;

         int data = 0;
         if (int.TryParse(tb_pToggleGIW.Text, out data))
         {
            MainWindow.pButtonGIW = Convert.ToInt32(data);
         }

         if (cmb_CycleInfoButton != null)
         {

            try
            {
               temp = cycleInfoButtonDic[data];

               int index = cycleInfoButtonList.FindIndex(x => x == temp);

               cmb_ToggleGIW.SelectedIndex = index;

            }
            catch
            {

               temp = "";

               cmb_ToggleGIW.SelectedIndex = 0;
            }

         }


      }

      /// <summary>
      /// Limiting the box to 8 characters keeps any digit string at or below 99,999,999, well
      /// inside int range, so TryParse in the GIW handler cannot fail on overflow.
      /// </summary>
      private void Tb_pButtonGIW_Loaded(object sender, RoutedEventArgs e)
      {

         tb_pToggleGIW.MaxLength = 8;

      }

      private void PChk_HallUpload_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pHallUpload = true;
      }

      private void PChk_HallUpload_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pHallUpload = false;
      }
      /// <summary>
      /// Each step logs a timestamped line to lb_database and stops at the first failure. First
      /// there must be a user ID above 0, then checkUserPW on MainWindow.windowPreferences must
      /// return exactly 1. After that, in online mode only, the user row is read from the database.
      /// In offline mode nothing more is logged after the password step.
      /// </summary>
      private void lb_yourID_MouseDoubleClick(object sender, MouseButtonEventArgs e)
      {

         if (MainWindow.ttId > 0)
         {
            lb_database.Items.Add(DateTime.Now.ToString() + " Check User status: " + MainWindow.ttId.ToString());
         }
         else
         {
            lb_database.Items.Add(DateTime.Now.ToString() + " Check User status: No unique TeamTelemetry UserId created");
            return;
         }

         if (MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey) == 1)
         {
            lb_database.Items.Add(DateTime.Now.ToString() + " Access / Valid PW: success.");
         }
         else
         {
            lb_database.Items.Add(DateTime.Now.ToString() + " Access / Valid PW: no success. Please check pw / user with Admin");
            return;
         }



         String ttUserName = "";
         String ttHWFP = "";
         long ttLicense = 0;

         string validTillString = "";
         if (!MainWindow.pOffline)
         {

            try
            {

               // The query is parameterized with the user ID. Columns are read by position (4, 8,
               // 9 and 10), so a change in the User table's column order changes what is read
               // here.
               using (MySqlConnection conn = new MySqlConnection(MainWindow.connString))
               {
                  conn.Open();
                  Console.WriteLine("Connected.");

                  string sqlQuery;

                  sqlQuery = "SELECT * FROM User WHERE userId=@userId;";

                  using (MySqlCommand cmd = new MySqlCommand(sqlQuery, conn))
                  {
                     cmd.Parameters.AddWithValue("@userId", MainWindow.ttId.ToString());
                     using (MySqlDataReader rdr = cmd.ExecuteReader())
                     {
                        // If several rows come back, the last one wins. If none come back, the
                        // name and fingerprint stay empty and the license stays 0, so the log then
                        // reports a fingerprint mismatch unless hwFingerprintValue() also returns
                        // an empty string.
                        while (rdr.Read())
                        {
                           ttUserName = Convert.ToString(rdr[4]);
                           ttHWFP = Convert.ToString(rdr[8]);
                           ttLicense = Convert.ToInt32(rdr[9]);
                           validTillString = Convert.ToString(rdr[10]);
                        }
                        rdr.Close();
                     }
                  }
               }


               lb_database.Items.Add(DateTime.Now.ToString() + " UserName: " + ttUserName);
               lb_database.Items.Add(DateTime.Now.ToString() + " HW fingerprint: " + ttHWFP);


               // License details are reported only when the stored hardware fingerprint equals the
               // value for the current machine. A license value of 0 or less is logged as no
               // license.
               if (ttHWFP == MainWindow.hwFingerprintValue())
               {
                  if (ttLicense > 0)
                  {
                     lb_database.Items.Add(DateTime.Now.ToString() + " License: " + ttLicense.ToString());
                     lb_database.Items.Add(DateTime.Now.ToString() + " License valid till: " + validTillString.ToString());
                  }
                  else
                  {
                     lb_database.Items.Add(DateTime.Now.ToString() + " License:  no license found.");
                  }
               }
               else
               {
                  lb_database.Items.Add(DateTime.Now.ToString() + " HW fingerprint does not fit to current computer.");
               }
            }

            catch
            {

               Console.WriteLine("Cant connect to database. (User license stuff.)");
               lb_database.Items.Add(DateTime.Now.ToString() + "Can't get user information.");

            }
         }
      }

      /// <summary>
      /// The pTab* handlers from here on each copy one checkbox state into the matching MainWindow
      /// field.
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

      private void pChk_tabW_Vehicle_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabVehicleStatus = false;
      }

      private void pChk_tabW_Setup_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabSetup = true;
      }

      private void pChk_tabW_Setup_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabSetup = false;
      }

      private void pChk_tabW_Strategy_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabStrategy = true;
      }

      private void pChk_tabW_Strategy_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabStrategy = false;
      }

      private void pChk_tabW_Career_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabCareer = true;
      }

      private void pChk_tabW_Career_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabCareer = false;
      }

      private void pChk_tabW_RacePrep_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRacePrep = false;

      }

      private void pChk_tabW_RacePrep_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRacePrep = true;
      }
      private void pChk_tabW_Rival_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRival = true;
      }

      private void pChk_tabW_Rival_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRival = false;
      }



      /// <summary>
      /// Same pattern as the group above, but for the separate pTabR* set of fields, which is
      /// independent of the pTab* set.
      /// </summary>
      private void pChk_tabR_statistics_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRStatistics = true;
      }

      private void pChk_tabR_statistics_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRStatistics = false;
      }

      private void pChk_tabR_track_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRaceTrack = false;
      }

      private void pChk_tabR_track_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRaceTrack = true;

      }

      private void pChk_tabR_Q_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRQBest = true;

      }

      private void pChk_tabR_Q_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRQBest = false;
      }

      private void pChk_tabR_Race_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRaceLive = false;
      }

      private void pChk_tabR_Race_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRaceLive = true;
      }

      private void pChk_tabR_Vehicle_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRVehicleStatus = true;

      }

      private void pChk_tabR_Vehicle_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRVehicleStatus = false;
      }

      private void pChk_tabR_Setup_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRSetup = true;
      }

      private void pChk_tabR_Setup_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRSetup = false;
      }

      private void pChk_tabR_Strategy_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRStrategy = true;
      }

      private void pChk_tabR_Strategy_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRStrategy = false;
      }

      private void pChk_tabR_Career_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRCareer = true;
      }

      private void pChk_tabR_Career_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRCareer = false;
      }

      private void pChk_tabR_RacePrep_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRacePrep = false;
      }

      private void pChk_tabR_RacePrep_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRacePrep = true;
      }
      private void pChk_tabR_Rival_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRival = true;
      }

      private void pChk_tabR_Rival_Unchecked(object sender, RoutedEventArgs e)
      {
         MainWindow.pTabRRival = false;
      }

      /// <summary>
      /// Runs on PreviewMouseDown, so the database page labels are refilled each time its button is
      /// pressed. The text comes from langOptionsDatabase rows indexed by pLanguage.
      /// </summary>
      private void BtnOptionsDatabase_PreviewMouseDown(object sender, MouseButtonEventArgs e)
      {

         tb_databaseLocation.Content = MainWindow.langOptionsDatabase[3, MainWindow.pLanguage] + " "
            + MainWindow.pathDatabaseFile;

         tb_measurementLocation.Content = MainWindow.langOptionsDatabase[6, MainWindow.pLanguage] + " "
            + MainWindow.pathMeasString;

         // The label shows whatever DirSize returns for the measurement folder, followed by " MB".
         long dirSize = DirSize(new DirectoryInfo(MainWindow.pathMeasString));

         tb_measurementDiskUsage.Content = MainWindow.langOptionsDatabase[5, MainWindow.pLanguage] + " "
             + dirSize.ToString() + " MB";

         lb_yourID.Content = MainWindow.langOptionsDatabase[10, MainWindow.pLanguage] + ": " + MainWindow.ttId.ToString();
      }

      /// <summary>
      /// Refreshes the font directory label from pSideTableFontPath when the details page button is
      /// pressed.
      /// </summary>
      private void BtnOptionsDetails_PreviewMouseDown(object sender, MouseButtonEventArgs e)
      {
         lb_FontDirectory.Content = MainWindow.pSideTableFontPath;
      }

      /// <summary>
      /// Builds the UDP page labels from langOptionsUDP, the telemetry directory, ipAddress and the
      /// UDP listening port each time the page button is pressed.
      /// </summary>
      private void BtnOptionsUDP_PreviewMouseDown(object sender, MouseButtonEventArgs e)
      {
         lb_UserDirectory2.Content = MainWindow.langOptionsUDP[8, MainWindow.pLanguage] + " "
             + MainWindow.telemetryDirectory;

         thisIP.Content = MainWindow.langOptionsUDP[0, MainWindow.pLanguage] + "  "
             + ipAddress + "  " + MainWindow.langOptionsUDP[2, MainWindow.pLanguage]
             + "  " + MainWindow.udp_listening_port.ToString();
      }

      /// <summary>
      /// Refreshes both version labels, the web version and the local version, when the update page
      /// button is pressed.
      /// </summary>
      private void BtnOptionsUpdate_PreviewMouseDown(object sender, MouseButtonEventArgs e)
      {
         lb_versionWeb.Content = MainWindow.langOptionsUpdate[1, MainWindow.pLanguage] + "  " + MainWindow.versionWeb;
         lb_version.Content = MainWindow.langOptionsUpdate[0, MainWindow.pLanguage] + "  " + MainWindow.teamtelemetry_version;

      }

      /// <summary>
      /// Passes every key press in this window to MainWindow.keyEngineer, so those keys keep
      /// working while Preferences has focus. PreviewKeyDown reaches the window before the focused
      /// control handles the key.
      /// </summary>
      private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
      {

         MainWindow.keyEngineer(e);

      }

      /// <summary>
      /// The clock radio buttons write 0 or 1 into pClockOnType.
      /// </summary>
      private void RadioButton_ClockOnTimeDay_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pClockOnType = 0;
      }

      private void RadioButton_ClockOnTimeReal_Checked(object sender, RoutedEventArgs e)
      {
         MainWindow.pClockOnType = 1;
      }
   }
}
