/*
 * Stores the user's choices from the preferences window in static fields of MainWindow, and
 * refreshes this window's labels from those fields. The window keeps no copies of its own, so
 * every handler either writes a MainWindow field or reads MainWindow state into a control. Pairs
 * of Checked and Unchecked handlers set tab-visibility flags for two parallel sets of tabs, W and
 * R. PreviewMouseDown handlers on the option buttons fill labels from language tables indexed as
 * [entry, MainWindow.pLanguage], joined with current paths, addresses and versions. Other handlers
 * set the clock type, the last-lap delta, zip and name options, forward key presses, and run a
 * one-second lobby refresh timer.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Security.Cryptography;
using System.Windows.Input;
using System.Windows.Controls;
using MySqlConnector;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    // ************************************************
    // PREFERENCES PAGE
    // ************************************************

    public partial class Preferences : Window
    {
        /// <summary>
        /// Each Checked or Unchecked handler only sets one MainWindow flag to true or false;
        /// nothing is redrawn here, so the change shows wherever MainWindow next reads that flag.
        /// </summary>
        private void pChk_tabW_Vehicle_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabVehicleStatus = false;
        private void pChk_tabW_Setup_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabSetup = true;
        private void pChk_tabW_Setup_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabSetup = false;
        private void pChk_tabW_Strategy_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabStrategy = true;
        private void pChk_tabW_Strategy_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabStrategy = false;
        private void pChk_tabW_Career_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabCareer = true;
        private void pChk_tabW_Career_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabCareer = false;
        private void pChk_tabW_RacePrep_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRacePrep = false;
        private void pChk_tabW_RacePrep_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRacePrep = true;
        private void pChk_tabW_Rival_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRival = true;
        private void pChk_tabW_Rival_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRival = false;
        /// <summary>
        /// This second group mirrors the tabW handlers but writes the separate pTabR flags, so the
        /// two sets of tabs are toggled independently.
        /// </summary>
        private void pChk_tabR_statistics_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRStatistics = true;
        private void pChk_tabR_statistics_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRStatistics = false;
        private void pChk_tabR_track_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRaceTrack = false;
        private void pChk_tabR_track_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRaceTrack = true;
        private void pChk_tabR_Q_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRQBest = true;
        private void pChk_tabR_Q_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRQBest = false;
        private void pChk_tabR_Race_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRaceLive = false;
        private void pChk_tabR_Race_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRaceLive = true;
        private void pChk_tabR_Vehicle_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRVehicleStatus = true;
        private void pChk_tabR_Vehicle_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRVehicleStatus = false;
        private void pChk_tabR_Setup_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRSetup = true;
        private void pChk_tabR_Setup_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRSetup = false;
        private void pChk_tabR_Strategy_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRStrategy = true;
        private void pChk_tabR_Strategy_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRStrategy = false;
        private void pChk_tabR_Career_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRCareer = true;
        private void pChk_tabR_Career_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRCareer = false;
        private void pChk_tabR_RacePrep_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRacePrep = false;
        private void pChk_tabR_RacePrep_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRacePrep = true;
        private void pChk_tabR_Rival_Checked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRival = true;
        private void pChk_tabR_Rival_Unchecked(object sender, RoutedEventArgs e)
            => MainWindow.pTabRRival = false;


        /// <summary>
        /// PreviewMouseDown is a tunneling event raised before the button's own mouse handling, so
        /// these labels are filled as the database page is opened. Each text is a localized row
        /// from langOptionsDatabase, chosen by the current language column, followed by a value.
        /// </summary>
        private void BtnOptionsDatabase_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            tb_databaseLocation.Content = MainWindow.langOptionsDatabase[3, MainWindow.pLanguage] + " " + MainWindow.pathDatabaseFile;
            tb_measurementLocation.Content = MainWindow.langOptionsDatabase[6, MainWindow.pLanguage] + " " + MainWindow.pathMeasString;
            // Disk usage is measured only when measurement is on; otherwise a fixed English note
            // follows the localized prefix instead of a size.
            if (MainWindow.pMeasurement)
            {
                DirectoryInfo diTop = new DirectoryInfo(MainWindow.pathMeasString);
                // DirSize walks the measurement directory, and its result is shown with an " MB"
                // suffix.
                long size = DirSize(diTop);
                tb_measurementDiskUsage.Content = MainWindow.langOptionsDatabase[5, MainWindow.pLanguage] + " " + size.ToString() + " MB";
            }
            else
            {
                tb_measurementDiskUsage.Content = MainWindow.langOptionsDatabase[5, MainWindow.pLanguage] + ": measurement functionality not activated.";
            }
            // Row 10 gets a colon after it, unlike the path rows above, which are joined by a
            // single space.
            lb_yourID.Content = MainWindow.langOptionsDatabase[10, MainWindow.pLanguage] + ": " + MainWindow.ttId.ToString();
        }

        /// <summary>
        /// The Details page shows the font path as it stands, with no localized prefix.
        /// </summary>
        private void BtnOptionsDetails_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            lb_FontDirectory.Content = MainWindow.pSideTableFontPath;
        }

        private void BtnOptionsUDP_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            lb_UserDirectory2.Content = MainWindow.langOptionsUDP[9, MainWindow.pLanguage] + " " + MainWindow.pathResultString;
            // ipAddress has no MainWindow prefix, so it resolves either to a member of Preferences
            // or, through the using static directive, to a static member of MainWindow.
            thisIP.Content = MainWindow.langOptionsUDP[0, MainWindow.pLanguage] + "  " + ipAddress + "  " + MainWindow.langOptionsUDP[2, MainWindow.pLanguage] + "  " + MainWindow.udp_listening_port_final;
        }

        private void BtnOptionsUpdate_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The web version and the running version sit side by side, so the user can compare
            // them.
            lb_versionWeb.Content = MainWindow.langOptionsUpdate[1, MainWindow.pLanguage] + "  " + MainWindow.versionWeb;
            lb_version.Content = MainWindow.langOptionsUpdate[0, MainWindow.pLanguage] + "  " + MainWindow.teamtelemetry_version;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The preview key event reaches this window before its child controls, and it is
            // passed on to MainWindow.keyEngineer, so the same key handling applies while this
            // window has focus.
            MainWindow.keyEngineer(e);
        }
        private void RadioButton_ClockOnTimeDay_Checked(object sender, RoutedEventArgs e)
        {
            // The ClockOnTimeDay button stores 0 and the ClockOnTimeReal button stores 1; as radio
            // buttons, only the newly selected one raises Checked.
            MainWindow.pClockOnType = 0;
        }
        private void RadioButton_ClockOnTimeReal_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pClockOnType = 1;

        }

        private void Button_Click_UpdateNameID(object sender, RoutedEventArgs e)
        {
            // The update runs first, so ShowUserInfo displays the new name and ID rather than the
            // old ones.
            MainWindow.updateNameUniqueID();
            ShowUserInfo();
        }

        private void pChk_LastLapDelta_Checked(object sender, RoutedEventArgs e)
        {
            // The flag is set before UpdataLastLapDelta is called, so that call sees the new
            // value; the Unchecked handler follows the same order.
            MainWindow.pLastLapDelta = true;
            MainWindow.UpdataLastLapDelta();
        }

        private void pChk_LastLapDelta_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pLastLapDelta = false;
            MainWindow.UpdataLastLapDelta();
        }
        private void PChk_ZipMeasurement_Checked(object sender, RoutedEventArgs e)
        {
            // Only the flag is stored; no measurement files are zipped here.
            MainWindow.pZipMeasurement = true;
        }
        private void PChk_ZipMeasurement_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pZipMeasurement = false;
        }

        private void Button_UpdateLobby(object sender, RoutedEventArgs e)
        {
            // The green background marks the lobby refresh as running; nothing in this handler
            // resets it.
            btn_LobbyUpdate.Background = Brushes.LightGreen;
            // Every click makes a new timer and starts it; the earlier one is stopped first, so
            // only one timer runs.
            dispatcherTimer?.Stop();
            dispatcherTimer = new DispatcherTimer();
            // A one-second interval means MyPeriodicFunction runs about once per second until the
            // timer is stopped.
            dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            dispatcherTimer.Tick += DispatcherTimer_Tick;
            dispatcherTimer.Start();
        }

        /// <summary>
        /// DispatcherTimer raises Tick on the window's dispatcher thread, so MyPeriodicFunction can
        /// update controls directly.
        /// </summary>
        private void DispatcherTimer_Tick(object? sender, EventArgs e)
        {
            MyPeriodicFunction();
        }
    }
}
