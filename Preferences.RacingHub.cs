/*
 * Gathers diagnostics, manages multiplayer session ids, and exchanges race data with a remote race
 * server for the Preferences window. The refresh handler reads memory use and UDP and frame
 * counters from MainWindow's static fields, queries WMI and performance counters for hardware and
 * CPU figures, and resolves the host's IP addresses, writing lines to the local lb_debugLog list
 * and to MainWindow's logging methods. The session combo box lists MainWindow.dirSessionId values
 * and maps a choice back to its key, generating a fresh numeric id when the key is "0".
 * GetRacingHubUserData fills UserList and UserListOrig from a race looked up by tb_racingHubKey
 * and binds all 22 driver combo boxes to UserList; each combo's handler copies the chosen name
 * into that slot's two name boxes. SendRacingHubResults fetches the same race and posts one result
 * entry per server driver.
 */
using MySqlConnector;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RestSharp;
using RestSharp.Authenticators;
using System.IO.Compression;
using System.Windows.Threading;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    public partial class Preferences : Window
    {

        private void Button_Refresh_Click(object sender, RoutedEventArgs e)
        {
            // GetTotalMemory(true) forces a full garbage collection before measuring, so this
            // click can briefly pause the UI; two integer divisions by 1024 turn bytes into whole
            // megabytes, e.g. 52,428,800 bytes shows as 50 MB and anything under 1 MB shows as 0.
            long MemoryUsage = GC.GetTotalMemory(true) / 1024 / 1024;
            // The label is written through the MainWindow.windowPreferences instance, not through
            // this.
            MainWindow.windowPreferences.lb_MemUsage.Content = "Memory Usage: " + MemoryUsage + " MB";
            lb_sessionIdName.Content = "SessionId Name: " + MainWindow.m_sessionUID;
            lb_pDatabase.Content = "Status Online Database: " + MainWindow.pOnlineDatabase;

            // The same line goes to the on-screen debug text and to the log; the game version
            // prints as major.minor.
            MainWindow.SimpleDebugText(DateTime.Now + ": UDP package format: " + MainWindow.m_packetFormat + " / Version:" + MainWindow.m_gameMajorVersion + "." + MainWindow.m_gameMinorVersion + "");
            MainWindow.debugLog(DateTime.Now + ": UDP package format: " + MainWindow.m_packetFormat + " / Version:" + MainWindow.m_gameMajorVersion + "." + MainWindow.m_gameMinorVersion + "");

            // Both counters are only read from MainWindow here, never reset.
            MainWindow.SimpleDebugText(DateTime.Now + ": UDP counter: " + MainWindow.counterUDP + " / : UDP packages per second:" + MainWindow.counterUDP_StatPerSecond);
            MainWindow.debugLog(DateTime.Now + ": UDP counter: " + MainWindow.counterUDP + " / : UDP packages per second:" + MainWindow.counterUDP_StatPerSecond);

            // Unlike the lines above, the memory figure goes only to SimpleDebugText and not to
            // debugLog.
            MainWindow.SimpleDebugText("" + DateTime.Now + ": Memory used: " + MemoryUsage + " MB");

            // Hardware check
            ManagementClass mc = new ManagementClass("Win32_ComputerSystem");

            ManagementClass mosProcessor = new ManagementClass("Win32_Processor");
            ManagementClass mosVC = new ManagementClass("Win32_VideoController");
            ManagementClass mosmemUsage = new ManagementClass("Win32_PhysicalMemory");
            ManagementClass mosGraph = new ManagementClass("Win32_SoundDevice");
            ManagementClass mosmemInfo = new ManagementClass("Win32_VideoController");

            // Stays 0 if WMI returns no Win32_ComputerSystem instance; the value is in bytes.
            ulong totalRAM = 0;
            //  Win32_ComputerSystem
            foreach (ManagementObject moComputerSys in mc.GetInstances())
            {
                // If several instances were returned, each one overwrites the last, so only the
                // final instance counts.
                totalRAM = Convert.ToUInt64(moComputerSys["TotalPhysicalMemory"]);
            }

            ulong Speed = 0;
            // Both stay 0 when no processor instance is returned; a null WMI property also
            // converts to 0.
            uint LoadPercentage = 0;

            //Get the current CPU Speed
            ManagementObjectCollection moc = mosProcessor.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // On machines with more than one processor instance, each pass overwrites these
                // values, so only the last processor's clock and load are reported.
                Speed = Convert.ToUInt64(mo["CurrentClockSpeed"]);
                LoadPercentage = Convert.ToUInt16(mo["LoadPercentage"]);
            }

            ManagementObjectCollection gouc = mosVC.GetInstances();
            uint CurrentRefreshR = 0;
            string VideoProcessor = "";
            foreach (ManagementObject go in gouc)
            {
                // The same last-one-wins rule applies: with two video adapters, only the last
                // enumerated adapter's refresh rate and name are shown.
                CurrentRefreshR = Convert.ToUInt32(go["CurrentRefreshRate"]);
                // Convert.ToString turns a null property into empty text, so the log line then
                // ends after the label.
                VideoProcessor = Convert.ToString(go["VideoProcessor"]);
            }

            string CurrentProcessName = Process.GetCurrentProcess().ProcessName;
            // The counter tracks "% Processor Time" for this process only, found by its process
            // id.
            var cpuUsageCounter = GetPerfCounterForProcessId(Process.GetCurrentProcess().Id, "% Processor Time");
            // A rate counter's first NextValue call has no earlier sample to compare with and
            // returns 0, so this call only primes it for the next read.
            var _ = cpuUsageCounter.NextValue();
            // Process processor time is summed across all cores and can exceed 100, so it is
            // divided by the core count; e.g. 200 on an 8-core machine gives 25.
            float cpuUsage = cpuUsageCounter.NextValue() / Environment.ProcessorCount;

            foreach (ManagementObject moVideoController in mosmemUsage.GetInstances())
            {
                string Manufacturer = Convert.ToString(moVideoController["Manufacturer"]);
            }
            foreach (ManagementObject moVideoController in mosGraph.GetInstances())
            {
                string ProductName = Convert.ToString(moVideoController["ProductName"]);
            }
            foreach (ManagementObject moVideoController in mosmemInfo.GetInstances())
            {
                string Name = Convert.ToString(moVideoController["VideoProcessor"]);
            }

            // These five lines go to this window's list box, and the block below sends the same
            // text to MainWindow.DebugText.
            lb_debugLog.Items.Add("" + DateTime.Now + ": TotalPhysicalMemory: " + totalRAM + " Bytes");
            lb_debugLog.Items.Add("" + DateTime.Now + ": CurrentClockSpeed: " + Speed + " MHz");
            lb_debugLog.Items.Add("" + DateTime.Now + ": LoadPercentage: " + LoadPercentage + " % (Overall)");
            lb_debugLog.Items.Add("" + DateTime.Now + ": CurrentRefreshRate: " + CurrentRefreshR + " Hz");
            lb_debugLog.Items.Add("" + DateTime.Now + ": VideoProcessor: " + VideoProcessor);

            MainWindow.DebugText("" + DateTime.Now + ": TotalPhysicalMemory: " + totalRAM + " Bytes");
            MainWindow.DebugText("" + DateTime.Now + ": CurrentClockSpeed: " + Speed + " MHz");
            MainWindow.DebugText("" + DateTime.Now + ": LoadPercentage: " + LoadPercentage + " % (Overall)");
            MainWindow.DebugText("" + DateTime.Now + ": CurrentRefreshRate: " + CurrentRefreshR + " Hz");
            MainWindow.DebugText("" + DateTime.Now + ": VideoProcessor: " + VideoProcessor);

            // Network Card infomation
            string strHostName = string.Empty;  // Name of local host
            // The host name is needed first because the address list below is resolved from it.
            strHostName = System.Net.Dns.GetHostName();
            Console.WriteLine("Local Machine's Host Name: " + strHostName);
            MainWindow.debugLog("Local Machine's Host Name: " + strHostName);

            // Then using host name, get the IP address list..
            IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);
            IPAddress[] addr = ipEntry.AddressList;

            // Each address, IPv4 or IPv6, is logged with its index from 0 to Length - 1.
            for (int i = 0; i < addr.Length; i++)
            {
                MainWindow.debugLog("" + DateTime.Now + ": IP Address " + i + ": " + addr[i].ToString());
            }

            // Both values come from MainWindow's static state and are only logged, not changed.
            MainWindow.debugLog("" + DateTime.Now + ": FrameId Error Counter: " + MainWindow.counterFrameIdError);
            MainWindow.debugLog("" + DateTime.Now + ": Host: " + MainWindow.TThost);
        }
        /// <summary>
        /// Collects every counter of every instance in the "GPU Engine" category into one flat
        /// list. GetInstanceNames throws if that category is not registered on the machine. As with
        /// the CPU counter above, each counter's first NextValue returns 0, so a caller has to
        /// sample twice to get a real reading.
        /// </summary>
        public List<PerformanceCounter> Sample()
        {
            List<PerformanceCounter> gpuCntrs = new List<PerformanceCounter>();
            var category = new PerformanceCounterCategory("GPU Engine");
            foreach (var instance in category.GetInstanceNames())
            {
                gpuCntrs.AddRange(category.GetCounters(instance));
            }
            return gpuCntrs;
        }


        /// <summary>
        /// MainWindow.getDirectorySessionId refreshes dirSessionId before binding, so the list
        /// always shows the current set of values. Setting SelectedIndex to 0 raises
        /// SelectionChanged, so the first entry is applied as soon as the box loads.
        /// </summary>
        private void cmb_MultiPlayerSessionID_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow.getDirectorySessionId();
            (sender as ComboBox).ItemsSource = MainWindow.dirSessionId.Values.ToList();
            (sender as ComboBox).SelectedIndex = 0;
        }

        /// <summary>
        /// Opens the save window showing the current private session id; Activate brings it to the
        /// front if it is already open.
        /// </summary>
        private void bt_SaveSessionId_Click(object sender, RoutedEventArgs e)
        {
            windowMultiPlayerSessionIDSave.lb_SessionId.Content = MainWindow.m_sessionUID_private.ToString();
            windowMultiPlayerSessionIDSave.Show();
            windowMultiPlayerSessionIDSave.Activate();
        }

        private void cmb_MultiPlayerSessionID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            var selectedValue = (comboBox.SelectedItem as string);
            // Reverse lookup from the displayed value to its key: with duplicate values the first
            // match wins, and with no match the default pair's key is null, which clears
            // tb_sessionID.
            var fileName = MainWindow.dirSessionId.FirstOrDefault(x => x.Value == selectedValue).Key;
            // Only the text box is updated here; m_sessionUID_private changes only in the "0"
            // branch below.
            if (fileName != "0") tb_sessionID.Text = fileName;
            if (fileName == "0")
            {
                // random session Id number
                string dateValue = DateTime.Now.ToString("yyyyMMdd");
                // The id is the 8-digit date, then the 4-digit hour and minute (e.g. 09 and 05
                // give 0905), then 7 random digits.
                string timeValue = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
                // Next's upper bound is exclusive, so the value is always 1000000 to 9999998 and
                // always has 7 digits.
                string valueRandom = Convert.ToString(new Random().Next(1000000, 9999999));
                // The joined string always has 19 digits, which fits in a ulong because its
                // maximum has 20 digits and starts with 1.
                MainWindow.m_sessionUID_private = Convert.ToUInt64(dateValue + timeValue + valueRandom);
                tb_sessionID.Text = Convert.ToString(MainWindow.m_sessionUID_private);
            }
        }


        /// <summary>
        /// Being async void, callers cannot await this method or catch its exceptions. It first
        /// fetches the race by the key in tb_racingHubKey, then pairs server drivers with local
        /// slots by position and posts the result list. If the lookup fails, nothing is sent.
        /// </summary>
        public async void SendRacingHubResults()
        {
            List<RacingHubResults> resultsList = new List<RacingHubResults>();
            string racekey = "RACE_KEY_PLACEHOLDER";
            // The key always comes from the text box, replacing the initial value.
            racekey = tb_racingHubKey.Text;

            var viewModel = new TelemetryRaceDriversViewModel();

            using (HttpClient client = new HttpClient())
            {
                string urlRace = @"https://racinghub.io/Race/GetRaceByKey?key=" + racekey;

                try
                {
                    HttpResponseMessage response1 = await client.GetAsync(urlRace);
                    // A non-success status throws here, so the catch below logs the key and error
                    // and returns before anything is sent.
                    response1.EnsureSuccessStatusCode();
                    var responseBody1 = await response1.Content.ReadAsStringAsync();
                    viewModel = JsonConvert.DeserializeObject<TelemetryRaceDriversViewModel>(responseBody1);
                }
                catch (Exception ex)
                {
                    lb_debugLog.Items.Add("" + DateTime.Now + ": RacingHub race lookup failed (RaceKey: " + racekey + "): " + ex.Message);
                    return;
                }

            }
            // This point is reached only after a successful lookup and deserialization.
            lb_debugLog.Items.Add("" + DateTime.Now + ": Sending results to RacingHub-server (RaceKey: " + racekey + ")");
            var drivers = viewModel.Drivers;
            // The loop runs to the smaller of the local driver array length and the server's
            // driver count, so index i is valid in both; e.g. 22 local slots and 20 server drivers
            // give 20 results.
            for (int i = 0; i < Math.Min(MainWindow.m_DriverId.Length, drivers.Count()); i++)
            {
                // Only written to the console; the result entry below takes its ids from the
                // server's driver list, not from m_DriverId.
                Console.WriteLine("\t" + "  ID: " + MainWindow.m_DriverId[i] + "\t TeamId: " + MainWindow.m_teamID[MainWindow.m_DriverId[i]]);
                // RacePosition is i + 1, so positions follow the order of the server's driver
                // list.
                var result = new RacingHubResults
                {
                    DriverID = drivers[i].ID,
                    TeamID = drivers[i].TeamID,
                    RacePosition = i + 1,
                    Penalties = "4 secs",
                    Points = 12,
                    RaceStatus = "Active",
                    FastestLap = false,
                    RaceID = viewModel.Race.ID,
                    RaceStops = 3,
                    Gap = "+ 2.123"
                };
                // Keeps only the first entry per DriverID; e.g. if the drivers at i = 2 and i = 5
                // share an ID, the second is dropped and position 6 never appears in the list.
                var myList = resultsList
                    .Where(x => x.DriverID == result.DriverID)
                    .FirstOrDefault();
                if (myList == null)
                {
                    resultsList.Add(result);
                }
            }

            var client2 = new RestClient("https://racinghub.io/");
            var request = new RestRequest("Race/PushResults", Method.Get);
            // The whole list is serialized to one JSON string and sent as the "results" parameter,
            // together with the race key.
            request.AddParameter("results", JsonConvert.SerializeObject(resultsList));
            request.AddParameter("RaceKey", racekey);
            var response = client2.Post(request);
            var content = response.Content; // Raw content as string

            // The server's status description and raw body are logged both here and on the
            // console.
            lb_debugLog.Items.Add("" + DateTime.Now + ": Response from RacingHub-server: " + response.StatusDescription + Environment.NewLine + response.Content);
            Console.WriteLine("" + DateTime.Now + ": Response from RacingHub-server: " + response.StatusDescription + Environment.NewLine + response.Content);
        }

        /// <summary>
        /// Reloads the driver names for the race whose key is in tb_racingHubKey. Both name lists
        /// are cleared first, so if the request fails, the combo boxes end up with no names rather
        /// than stale ones. Like SendRacingHubResults, this is async void, and a failed lookup is
        /// only logged.
        /// </summary>
        public async void GetRacingHubUserData()
        {
            if (UserList.Count > 0) UserList.Clear();
            // UserListOrig is cleared without a count check, since Clear on an empty list does
            // nothing.
            UserListOrig.Clear();

            using (HttpClient client = new HttpClient())
            {
                string urlRace = @"https://racinghub.io/Race/GetRaceByKey?key=" + tb_racingHubKey.Text;

                TelemetryRaceDriversViewModel viewModel;
                try
                {
                    HttpResponseMessage response1 = await client.GetAsync(urlRace);
                    response1.EnsureSuccessStatusCode();
                    var responseBody1 = await response1.Content.ReadAsStringAsync();
                    viewModel = JsonConvert.DeserializeObject<TelemetryRaceDriversViewModel>(responseBody1);
                }
                catch (Exception ex)
                {
                    lb_debugLog.Items.Add("" + DateTime.Now + ": RacingHub user data could not be loaded: " + ex.Message);
                    return;
                }

                // Each name goes into both lists in the same order, so UserListOrig holds a copy
                // of the server's full list next to the bound UserList.
                foreach (var driver in viewModel.Drivers)
                {
                    Console.WriteLine(driver.Name);
                    UserList.Add(driver.Name);
                    UserListOrig.Add(driver.Name);
                }
                // The track id is only written to the console.
                Console.WriteLine("TrackId: {0}", viewModel.Race.TrackID);

                // All 22 driver combo boxes share the same UserList instance, so any change to
                // that list affects every one of them.
                cmb_Drv1.ItemsSource = UserList;
                cmb_Drv2.ItemsSource = UserList;
                cmb_Drv3.ItemsSource = UserList;
                cmb_Drv4.ItemsSource = UserList;
                cmb_Drv5.ItemsSource = UserList;
                cmb_Drv6.ItemsSource = UserList;
                cmb_Drv7.ItemsSource = UserList;
                cmb_Drv8.ItemsSource = UserList;
                cmb_Drv9.ItemsSource = UserList;
                cmb_Drv10.ItemsSource = UserList;
                cmb_Drv11.ItemsSource = UserList;
                cmb_Drv12.ItemsSource = UserList;
                cmb_Drv13.ItemsSource = UserList;
                cmb_Drv14.ItemsSource = UserList;
                cmb_Drv15.ItemsSource = UserList;
                cmb_Drv16.ItemsSource = UserList;
                cmb_Drv17.ItemsSource = UserList;
                cmb_Drv18.ItemsSource = UserList;
                cmb_Drv19.ItemsSource = UserList;
                cmb_Drv20.ItemsSource = UserList;
                cmb_Drv21.ItemsSource = UserList;
                cmb_Drv22.ItemsSource = UserList;
                // Runs after all combos are bound, so the refresh sees the newly loaded names.
                cmbUserListRefresh();
            }
        }

        /// <summary>
        /// Copies the chosen name into slot 1's short and long name boxes. SelectedItem is null
        /// when the selection is cleared, for example when the list is emptied, and then both boxes
        /// keep their text.
        /// </summary>
        private void cmb1_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam1.Text = userName;
                tb_DrvNamLong1.Text = userName;
            }
        }

        /// <summary>
        /// Same pattern for slot 2; the handlers through slot 22 differ only in which pair of text
        /// boxes they write.
        /// </summary>
        private void cmb2_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam2.Text = userName;
                tb_DrvNamLong2.Text = userName;
            }
        }
        private void cmb3_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam3.Text = userName;
                tb_DrvNamLong3.Text = userName;
            }
        }
        private void cmb4_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam4.Text = userName;
                tb_DrvNamLong4.Text = userName;
            }
        }
        private void cmb5_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam5.Text = userName;
                tb_DrvNamLong5.Text = userName;
            }
        }
        private void cmb6_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam6.Text = userName;
                tb_DrvNamLong6.Text = userName;
            }
        }
        private void cmb7_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam7.Text = userName;
                tb_DrvNamLong7.Text = userName;
            }
        }
        private void cmb8_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam8.Text = userName;
                tb_DrvNamLong8.Text = userName;
            }
        }
        private void cmb9_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam9.Text = userName;
                tb_DrvNamLong9.Text = userName;
            }
        }
        private void cmb10_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam10.Text = userName;
                tb_DrvNamLong10.Text = userName;
            }
        }
        private void cmb11_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam11.Text = userName;
                tb_DrvNamLong11.Text = userName;
            }
        }
        private void cmb12_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam12.Text = userName;
                tb_DrvNamLong12.Text = userName;
            }
        }
        private void cmb13_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam13.Text = userName;
                tb_DrvNamLong13.Text = userName;
            }
        }
        private void cmb14_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam14.Text = userName;
                tb_DrvNamLong14.Text = userName;
            }
        }
        private void cmb15_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam15.Text = userName;
                tb_DrvNamLong15.Text = userName;
            }
        }
        private void cmb16_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam16.Text = userName;
                tb_DrvNamLong16.Text = userName;
            }
        }
        private void cmb17_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam17.Text = userName;
                tb_DrvNamLong17.Text = userName;
            }
        }
        private void cmb18_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam18.Text = userName;
                tb_DrvNamLong18.Text = userName;
            }
        }
        private void cmb19_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam19.Text = userName;
                tb_DrvNamLong19.Text = userName;
            }
        }
        private void cmb20_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam20.Text = userName;
                tb_DrvNamLong20.Text = userName;
            }
        }
        private void cmb21_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam21.Text = userName;
                tb_DrvNamLong21.Text = userName;
            }
        }
        /// <summary>
        /// Same pattern for the last slot, 22, matching the 22 combo boxes bound in
        /// GetRacingHubUserData.
        /// </summary>
        private void cmb22_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var userName = (sender as ComboBox).SelectedItem as string;
            if (userName != null)
            {
                tb_DrvNam22.Text = userName;
                tb_DrvNamLong22.Text = userName;
            }
        }

        /// <summary>
        /// TextChanged also fires when code sets Text, as the selection handlers do, not only when
        /// the user types.
        /// </summary>
        private void tb_DrvNamLong_TextChanged(object sender, TextChangedEventArgs e)
        {
            cmbUserListRefresh();
        }

        /// <summary>
        /// Typed as object, and the setter is private, so only code in this class can assign it.
        /// </summary>
        public object ProcessCpuCounter
        {
            get;
            private set;
        }

        /// <summary>
        /// Because GetRacingHubUserData is async void, this handler returns before the names
        /// arrive, and any failure shows only in lb_debugLog.
        /// </summary>
        private void Button_RacingHubUpdate(object sender, RoutedEventArgs e)
        {
            GetRacingHubUserData();
        }
    }
}
