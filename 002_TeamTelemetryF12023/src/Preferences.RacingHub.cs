/*
 * Connects the preferences window to the RacingHub web service. It loads a race's drivers by race
 * key to fill 22 driver-name drop-downs, and it posts a result list for that race back to the
 * server. GetRacingHubUserData puts every driver name in UserListOrig, and all 22 combo boxes
 * share one UserList. Picking a name copies it into that slot's short and long name boxes.
 * cmbUserListRefresh then rebuilds UserList from UserListOrig minus every name typed in a short
 * box, so a driver chosen in one slot drops out of every drop-down. A check box sets
 * MainWindow.pRacingHub and shows or hides the drop-downs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using MySqlConnector;
using Newtonsoft.Json;
using static TeamTelemetry_F1_2023.MainWindow;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using System.Net.Sockets;


using System.Management;

using RestSharp;

using Path = System.IO.Path;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        /// <summary>
        /// Builds and posts results for the race whose key is in tb_racingHubKey, in two steps. It
        /// first GETs the race to learn its ID and driver list, then POSTs one RacingHubResults per
        /// driver. Being async void, callers cannot await it or catch its exceptions.
        /// </summary>
        public async void SendRacingHubResults()
        {
            List<object> resultList = new List<object>();
            List<RacingHubResults> resultsList = new List<RacingHubResults>();

            var racekey = "YOUR_RACE_KEY";

            // The text box value replaces the initial literal before any use, so the same key is
            // used for both the lookup request and the push.
            racekey = tb_racingHubKey.Text;

            // This instance is overwritten by the deserialized response below. Only the response's
            // Race and Drivers are read afterwards.
            TelemetryRaceDriversViewModel telemetryRaceViewModel = new TelemetryRaceDriversViewModel();
            using (var client = new HttpClient())
            {
                string requestUrl = "https://racinghub.io/Race/GetRaceByKey?key=" + racekey;
                HttpResponseMessage responseMessage = await client.GetAsync(requestUrl);
                // EnsureSuccessStatusCode throws on any non-2xx answer. Nothing here catches it,
                // so the method stops before logging or sending anything.
                responseMessage.EnsureSuccessStatusCode();
                telemetryRaceViewModel = JsonConvert.DeserializeObject<TelemetryRaceDriversViewModel>(await responseMessage.Content.ReadAsStringAsync());
            }

            // lb_debugLog is the visible log in the window. Here it records the key the results
            // are being sent for.
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": Sending results to RacingHub-server (RaceKey: " + racekey + ")");

            List<Driver> drivers = new List<Driver>();
            // The server's driver order decides the positions below, so reordering this list
            // changes every RacePosition.
            drivers = telemetryRaceViewModel.Drivers;

            // Every driver of the race is sent, up to the game's grid of m_DriverId.Length cars.
            // Position is the list order: index 0 becomes RacePosition 1.
            for (int iCount = 0; iCount < Math.Min(MainWindow.m_DriverId.Length, drivers.Count); iCount++)
            {
                // Console output only. It reads MainWindow.m_teamID at the game driver id held in
                // m_DriverId for this slot.
                Console.WriteLine("\t  ID: " + MainWindow.m_DriverId.ToString() + "\t TeamId: " + MainWindow.m_teamID[MainWindow.m_DriverId[iCount]].ToString());
                // DriverID and TeamID come from the server's driver entry. Every other field
                // except RacePosition and RaceID is the same literal for every driver. Example:
                // with m_DriverId.Length 22 and 18 drivers, 18 results are built with positions 1
                // to 18.
                RacingHubResults result = new RacingHubResults
                {
                    DriverID = drivers[iCount].ID,
                    TeamID = drivers[iCount].TeamID,
                    RacePosition = iCount + 1,

                    Penalties = "4 secs",
                    Points = 12,
                    RaceStatus = "Active",
                    FastestLap = false,
                    RaceID = telemetryRaceViewModel.Race.ID,
                    RaceStops = 3,
                    Gap = "+ 2.123",
                };
                // The first entry for a DriverID wins. A later duplicate is dropped, so its
                // position number is skipped and fewer results than drivers can be sent.
                if (resultsList.Where(x => x.DriverID == result.DriverID).FirstOrDefault() == null)
                {
                    // Example: drivers with IDs 7, 9, 7 give results for 7 at position 1 and 9 at
                    // position 2. The list ends up with two entries and no position 3.
                    resultsList.Add(result);
                }
            }
            // The push goes through RestSharp instead of HttpClient, against the same host as the
            // GET above.
            var client1 = new RestClient("https://racinghub.io/");
            var request = new RestRequest("Race/PushResults");
            // The whole list travels as one JSON string in the "results" parameter, next to the
            // race key. For a POST, RestSharp sends such parameters form-encoded in the body.
            request.AddParameter("results", JsonConvert.SerializeObject(resultsList));
            request.AddParameter("RaceKey", racekey);
            // Post runs synchronously, so the calling thread waits here for the server's answer.
            var response = client1.Post(request);
            var content = response.Content;

            // Status and body are written both to the window's log and to the console. No success
            // check follows, so a rejected push is only visible in these lines.
            lb_debugLog.Items.Add(DateTime.Now.ToString() + ": Response from RacingHub-server: " + response.StatusDescription + Environment.NewLine + response.Content);
            Console.WriteLine(DateTime.Now.ToString() + ": Response from RacingHub-server: " + response.StatusDescription + Environment.NewLine + response.Content);
        }

        /// <summary>
        /// Reloads the driver names for the current race key. Both lists are emptied first, so a
        /// failed request leaves no names behind. The Refresh button is the caller shown here.
        /// </summary>
        public async void GetRacingHubUserData()
        {
            if (UserList.Count > 0)
            {
                UserList.Clear();
            }
            // UserListOrig is the full name list that every later cmbUserListRefresh rebuilds
            // UserList from, so it must be complete before that call.
            UserListOrig.Clear();
            using (var client = new HttpClient())
            {
                string requestUrl = "https://racinghub.io/Race/GetRaceByKey?key=" + tb_racingHubKey.Text;

                HttpResponseMessage responseMessage;
                // Only the request and the status check are guarded. On either failure the error
                // is logged and the method returns before any combo box is touched.
                try
                {
                    responseMessage = await client.GetAsync(requestUrl);
                    responseMessage.EnsureSuccessStatusCode();
                }
                catch (Exception ex)
                {
                    lb_debugLog.Items.Add(DateTime.Now.ToString() + ": Loading drivers from RacingHub-server failed: " + ex.Message);
                    return;
                }
                // The body is parsed outside the try, so a malformed answer throws from here
                // rather than being logged.
                TelemetryRaceDriversViewModel telemetryRaceViewModel = JsonConvert.DeserializeObject<TelemetryRaceDriversViewModel>(await responseMessage.Content.ReadAsStringAsync());

                foreach (Driver driver in telemetryRaceViewModel.Drivers)
                {
                    Console.WriteLine(driver.Name);
                    // Each name goes into both lists. UserList is filtered next, while
                    // UserListOrig keeps every name.
                    UserList.Add(driver.Name);
                    UserListOrig.Add(driver.Name);
                }
                Console.WriteLine("TrackId: {0}", telemetryRaceViewModel.Race.TrackID);

                // All 22 boxes get the same List instance. Removing a name from it removes it from
                // every drop-down at once.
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
                // Must run after the lists are filled. It drops names already typed into the short
                // name boxes and refreshes the boxes. Without it, freshly loaded names would be
                // offered even when already assigned.
                cmbUserListRefresh();
            }
        }

        /// <summary>
        /// The 22 handlers below are identical except for the slot number. Each copies the picked
        /// name into that slot's short and long name boxes.
        /// </summary>
        private void cmb1_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                // The is-string test also rejects null, so a selection cleared when UserList is
                // rebuilt leaves the name boxes as they are.
                if (comboBox.SelectedItem is string selectedItem)
                {
                    // The short box is set first. cmbUserListRefresh filters on the short boxes,
                    // so a refresh started by the long box's change already sees the new name.
                    tb_DrvNam1.Text = selectedItem;
                    tb_DrvNamLong1.Text = selectedItem;
                }
            }
        }

        private void cmb2_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam2.Text = selectedItem;
                    tb_DrvNamLong2.Text = selectedItem;
                }
            }
        }

        private void cmb3_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam3.Text = selectedItem;
                    tb_DrvNamLong3.Text = selectedItem;
                }
            }
        }

        private void cmb4_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam4.Text = selectedItem;
                    tb_DrvNamLong4.Text = selectedItem;
                }
            }
        }

        private void cmb5_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam5.Text = selectedItem;
                    tb_DrvNamLong5.Text = selectedItem;
                }
            }
        }

        private void cmb6_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam6.Text = selectedItem;
                    tb_DrvNamLong6.Text = selectedItem;
                }
            }
        }

        private void cmb7_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam7.Text = selectedItem;
                    tb_DrvNamLong7.Text = selectedItem;
                }
            }
        }

        private void cmb8_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam8.Text = selectedItem;
                    tb_DrvNamLong8.Text = selectedItem;
                }
            }
        }

        private void cmb9_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam9.Text = selectedItem;
                    tb_DrvNamLong9.Text = selectedItem;
                }
            }
        }

        private void cmb10_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam10.Text = selectedItem;
                    tb_DrvNamLong10.Text = selectedItem;
                }
            }
        }

        private void cmb11_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam11.Text = selectedItem;
                    tb_DrvNamLong11.Text = selectedItem;
                }
            }
        }

        private void cmb12_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam12.Text = selectedItem;
                    tb_DrvNamLong12.Text = selectedItem;
                }
            }
        }

        private void cmb13_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam13.Text = selectedItem;
                    tb_DrvNamLong13.Text = selectedItem;
                }
            }
        }

        private void cmb14_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam14.Text = selectedItem;
                    tb_DrvNamLong14.Text = selectedItem;
                }
            }
        }

        private void cmb15_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam15.Text = selectedItem;
                    tb_DrvNamLong15.Text = selectedItem;
                }
            }
        }

        private void cmb16_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam16.Text = selectedItem;
                    tb_DrvNamLong16.Text = selectedItem;
                }
            }
        }

        private void cmb17_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam17.Text = selectedItem;
                    tb_DrvNamLong17.Text = selectedItem;
                }
            }
        }

        private void cmb18_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam18.Text = selectedItem;
                    tb_DrvNamLong18.Text = selectedItem;
                }
            }
        }

        private void cmb19_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam19.Text = selectedItem;
                    tb_DrvNamLong19.Text = selectedItem;
                }
            }
        }

        private void cmb20_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam20.Text = selectedItem;
                    tb_DrvNamLong20.Text = selectedItem;
                }
            }
        }

        private void cmb21_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam21.Text = selectedItem;
                    tb_DrvNamLong21.Text = selectedItem;
                }
            }
        }

        private void cmb22_racingHubUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox comboBox)
            {
                if (comboBox.SelectedItem is string selectedItem)
                {
                    tb_DrvNam22.Text = selectedItem;
                    tb_DrvNamLong22.Text = selectedItem;
                }
            }
        }




        /// <summary>
        /// Rebuilds the filtered list whenever a long name box this handler is attached to changes,
        /// including changes made by the selection handlers above.
        /// </summary>
        private void tb_DrvNamLong_TextChanged(object sender, TextChangedEventArgs e)
        {
            cmbUserListRefresh();
        }


        public object ProcessCpuCounter { get; private set; }


        /// <summary>
        /// Starts the async load and returns at once. The drop-downs fill only after the server
        /// answers.
        /// </summary>
        private void Button_RacingHubUpdate(object sender, RoutedEventArgs e)
        {
            GetRacingHubUserData();
        }


        /// <summary>
        /// cmbUserListRefresh
        /// Erfrischen der Comboboxen bei anderen Fahrer-Auswahl-Aktualisierung
        /// </summary>
        /// 
        void cmbUserListRefresh()
        {
            if (UserList.Count > 0)
            {
                UserList.Clear();
            }
            // Copying from UserListOrig first restores names whose slots were cleared or changed
            // since the last refresh.
            foreach (string item in UserListOrig)
            {
                UserList.Add(item);
            }

            // The outer loop runs over UserListOrig, not UserList, so UserList can be changed
            // inside it. Remove takes the first match, so a name listed twice is removed once per
            // listing.
            foreach (string item in UserListOrig)
            {
                // The comparison is exact and case-sensitive. A short box whose text differs by
                // case or spacing does not hide the name.
                if (item == tb_DrvNam1.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam2.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam3.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam4.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam5.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam6.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam7.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam8.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam9.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam10.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam11.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam12.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam13.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam14.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam15.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam16.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam17.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam18.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam19.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam20.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam21.Text)
                    UserList.Remove(item);

                if (item == tb_DrvNam22.Text)
                    UserList.Remove(item);
            }

            // UserList does not report its changes, so each box must be told to reread it. The
            // null checks let this run before all combo fields are assigned.
            if (cmb_Drv1 != null) cmb_Drv1.Items.Refresh();
            if (cmb_Drv2 != null) cmb_Drv2.Items.Refresh();
            if (cmb_Drv3 != null) cmb_Drv3.Items.Refresh();
            if (cmb_Drv4 != null) cmb_Drv4.Items.Refresh();
            if (cmb_Drv5 != null) cmb_Drv5.Items.Refresh();
            if (cmb_Drv6 != null) cmb_Drv6.Items.Refresh();
            if (cmb_Drv7 != null) cmb_Drv7.Items.Refresh();
            if (cmb_Drv8 != null) cmb_Drv8.Items.Refresh();
            if (cmb_Drv9 != null) cmb_Drv9.Items.Refresh();
            if (cmb_Drv10 != null) cmb_Drv10.Items.Refresh();
            if (cmb_Drv11 != null) cmb_Drv11.Items.Refresh();
            if (cmb_Drv12 != null) cmb_Drv12.Items.Refresh();
            if (cmb_Drv13 != null) cmb_Drv13.Items.Refresh();
            if (cmb_Drv14 != null) cmb_Drv14.Items.Refresh();
            if (cmb_Drv15 != null) cmb_Drv15.Items.Refresh();
            if (cmb_Drv16 != null) cmb_Drv16.Items.Refresh();
            if (cmb_Drv17 != null) cmb_Drv17.Items.Refresh();
            if (cmb_Drv18 != null) cmb_Drv18.Items.Refresh();
            if (cmb_Drv19 != null) cmb_Drv19.Items.Refresh();
            if (cmb_Drv20 != null) cmb_Drv20.Items.Refresh();
            if (cmb_Drv21 != null) cmb_Drv21.Items.Refresh();
            if (cmb_Drv22 != null) cmb_Drv22.Items.Refresh();
        }

        /// <summary>
        /// Removes only the first entry equal to value. A value not in UserList changes nothing and
        /// is not logged.
        /// </summary>
        void removeUserList(string value)
        {
            // Entfernen des Users falls er schon in einem Dropdown ausgewählt wurde
            int index = UserList.FindIndex(i => i == value);
            // FindIndex returns -1 when nothing matches, which skips the removal and the console
            // line.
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
        /// Sets the shared MainWindow.pRacingHub flag and makes all 22 driver drop-downs visible.
        /// The name text boxes are not changed.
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
        /// Clears MainWindow.pRacingHub and hides the drop-downs. Hidden keeps their layout space,
        /// and their lists and the typed names stay as they were.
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
    }
}
