namespace TeamTelemetry_F1_2023
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Collections.Generic;
    using Color = System.Windows.Media.Color;
    using MySqlConnector;
    using LiveCharts;
    using LiveCharts.Wpf;
    using Newtonsoft.Json;
    using RestSharp;
    using System.Collections.Concurrent;
    using System.Data.SQLite;
    using System.Windows.Resources;
    using System.Windows.Media.Animation;
    using MaterialDesignThemes.Wpf;
    using System.IO;

    using System.Data.SqlClient;
    using System.Windows.Media.Effects;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Xaml;
    using MahApps.Metro.IconPacks;
    using System.Diagnostics.Metrics;
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : System.Windows.Window
    {

        private void UpdateMultiplayer() {
            tb_DrvNam1.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[1]];
            tb_DrvNam2.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[2]];
            tb_DrvNam3.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[3]];
            tb_DrvNam4.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[4]];
            tb_DrvNam5.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[5]];
            tb_DrvNam6.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[6]];
            tb_DrvNam7.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[7]];
            tb_DrvNam8.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[8]];
            tb_DrvNam9.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[9]];
            tb_DrvNam10.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[10]];
            tb_DrvNam11.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[11]];
            tb_DrvNam12.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[12]];
            tb_DrvNam13.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[13]];
            tb_DrvNam14.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[14]];
            tb_DrvNam15.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[15]];
            tb_DrvNam16.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[16]];
            tb_DrvNam17.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[17]];
            tb_DrvNam18.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[18]];
            tb_DrvNam19.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[19]];
            tb_DrvNam20.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[20]];
            tb_DrvNam21.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[21]];
            tb_DrvNam22.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[22]];

            tb_DrvNamLong1.Text = MainWindow.driverName[MainWindow.m_Platz_ID[1]];
            tb_DrvNamLong2.Text = MainWindow.driverName[MainWindow.m_Platz_ID[2]];
            tb_DrvNamLong3.Text = MainWindow.driverName[MainWindow.m_Platz_ID[3]];
            tb_DrvNamLong4.Text = MainWindow.driverName[MainWindow.m_Platz_ID[4]];
            tb_DrvNamLong5.Text = MainWindow.driverName[MainWindow.m_Platz_ID[5]];
            tb_DrvNamLong6.Text = MainWindow.driverName[MainWindow.m_Platz_ID[6]];
            tb_DrvNamLong7.Text = MainWindow.driverName[MainWindow.m_Platz_ID[7]];
            tb_DrvNamLong8.Text = MainWindow.driverName[MainWindow.m_Platz_ID[8]];
            tb_DrvNamLong9.Text = MainWindow.driverName[MainWindow.m_Platz_ID[9]];
            tb_DrvNamLong10.Text = MainWindow.driverName[MainWindow.m_Platz_ID[10]];
            tb_DrvNamLong11.Text = MainWindow.driverName[MainWindow.m_Platz_ID[11]];
            tb_DrvNamLong12.Text = MainWindow.driverName[MainWindow.m_Platz_ID[12]];
            tb_DrvNamLong13.Text = MainWindow.driverName[MainWindow.m_Platz_ID[13]];
            tb_DrvNamLong14.Text = MainWindow.driverName[MainWindow.m_Platz_ID[14]];
            tb_DrvNamLong15.Text = MainWindow.driverName[MainWindow.m_Platz_ID[15]];
            tb_DrvNamLong16.Text = MainWindow.driverName[MainWindow.m_Platz_ID[16]];
            tb_DrvNamLong17.Text = MainWindow.driverName[MainWindow.m_Platz_ID[17]];
            tb_DrvNamLong18.Text = MainWindow.driverName[MainWindow.m_Platz_ID[18]];
            tb_DrvNamLong19.Text = MainWindow.driverName[MainWindow.m_Platz_ID[19]];
            tb_DrvNamLong20.Text = MainWindow.driverName[MainWindow.m_Platz_ID[20]];
            tb_DrvNamLong21.Text = MainWindow.driverName[MainWindow.m_Platz_ID[21]];
            tb_DrvNamLong22.Text = MainWindow.driverName[MainWindow.m_Platz_ID[22]];


            lb_DrvNam1.Content = "1: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[1]];
            SwitchLbColor(lb_DrvNam1, MainWindow.m_Platz_ID[1]);
            lb_DrvNam2.Content = "2: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[2]];
            SwitchLbColor(lb_DrvNam2, MainWindow.m_Platz_ID[2]);
            lb_DrvNam3.Content = "3: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[3]];
            SwitchLbColor(lb_DrvNam3, MainWindow.m_Platz_ID[3]);
            lb_DrvNam4.Content = "4: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[4]];
            SwitchLbColor(lb_DrvNam4, MainWindow.m_Platz_ID[4]);
            lb_DrvNam5.Content = "5: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[5]];
            SwitchLbColor(lb_DrvNam5, MainWindow.m_Platz_ID[5]);
            lb_DrvNam6.Content = "6: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[6]];
            SwitchLbColor(lb_DrvNam6, MainWindow.m_Platz_ID[6]);
            lb_DrvNam7.Content = "7: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[7]];
            SwitchLbColor(lb_DrvNam7, MainWindow.m_Platz_ID[7]);
            lb_DrvNam8.Content = "8: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[8]];
            SwitchLbColor(lb_DrvNam8, MainWindow.m_Platz_ID[8]);
            lb_DrvNam9.Content = "9: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[9]];
            SwitchLbColor(lb_DrvNam9, MainWindow.m_Platz_ID[9]);
            lb_DrvNam10.Content = "10: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[10]];
            SwitchLbColor(lb_DrvNam10, MainWindow.m_Platz_ID[10]);
            lb_DrvNam11.Content = "11: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[11]];
            SwitchLbColor(lb_DrvNam11, MainWindow.m_Platz_ID[11]);
            lb_DrvNam12.Content = "12: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[12]];
            SwitchLbColor(lb_DrvNam12, MainWindow.m_Platz_ID[12]);
            lb_DrvNam13.Content = "13: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[13]];
            SwitchLbColor(lb_DrvNam13, MainWindow.m_Platz_ID[13]);
            lb_DrvNam14.Content = "14: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[14]];
            SwitchLbColor(lb_DrvNam14, MainWindow.m_Platz_ID[14]);
            lb_DrvNam15.Content = "15: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[15]];
            SwitchLbColor(lb_DrvNam15, MainWindow.m_Platz_ID[15]);
            lb_DrvNam16.Content = "16: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[16]];
            SwitchLbColor(lb_DrvNam16, MainWindow.m_Platz_ID[16]);
            lb_DrvNam17.Content = "17: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[17]];
            SwitchLbColor(lb_DrvNam17, MainWindow.m_Platz_ID[17]);
            lb_DrvNam18.Content = "18: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[18]];
            SwitchLbColor(lb_DrvNam18, MainWindow.m_Platz_ID[18]);
            lb_DrvNam19.Content = "19: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[19]];
            SwitchLbColor(lb_DrvNam19, MainWindow.m_Platz_ID[19]);
            lb_DrvNam20.Content = "20: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[20]];
            SwitchLbColor(lb_DrvNam20, MainWindow.m_Platz_ID[20]);
            lb_DrvNam21.Content = "21: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[21]];
            SwitchLbColor(lb_DrvNam21, MainWindow.m_Platz_ID[21]);
            lb_DrvNam22.Content = "22: " + MainWindow.driverAbr[MainWindow.m_Platz_ID[22]];
            SwitchLbColor(lb_DrvNam22, MainWindow.m_Platz_ID[22]);

            if (MainWindow.m_Platz_ID[1] != 299) {
                rec_Drv1.Fill = MainWindow.teamColorsArray[ MainWindow.m_teamID[MainWindow.m_Platz_ID[1]] ];
            }
            if (MainWindow.m_Platz_ID[2] != 299) {
                rec_Drv2.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[2]]];
            }
            if (MainWindow.m_Platz_ID[3] != 299)
            {
                rec_Drv3.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[3]]];
            }
            if (MainWindow.m_Platz_ID[4] != 299)
            {
                rec_Drv4.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[4]]];
            }
            if (MainWindow.m_Platz_ID[5] != 299)
            {
                rec_Drv5.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[5]]];
            }
            if (MainWindow.m_Platz_ID[6] != 299)
            {
                rec_Drv6.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[6]]];
            }
            if (MainWindow.m_Platz_ID[7] != 299)
            {
                rec_Drv7.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[7]]];
            }
            if (MainWindow.m_Platz_ID[8] != 299)
            {
                rec_Drv8.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[8]]];
            }
            if (MainWindow.m_Platz_ID[9] != 299)
            {
                rec_Drv9.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[9]]];
            }
            if (MainWindow.m_Platz_ID[10] != 299)
            {
                rec_Drv10.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[10]]];
            }
            if (MainWindow.m_Platz_ID[11] != 299)
            {
                rec_Drv11.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[11]]];
            }
            if (MainWindow.m_Platz_ID[12] != 299)
            {
                rec_Drv12.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[12]]];
            }
            if (MainWindow.m_Platz_ID[13] != 299)
            {
                rec_Drv13.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[13]]];
            }
            if (MainWindow.m_Platz_ID[14] != 299)
            {
                rec_Drv14.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[14]]];
            }
            if (MainWindow.m_Platz_ID[15] != 299)
            {
                rec_Drv15.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[15]]];
            }
            if (MainWindow.m_Platz_ID[16] != 299)
            {
                rec_Drv16.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[16]]];
            }
            if (MainWindow.m_Platz_ID[17] != 299)
            {
                rec_Drv17.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[17]]];
            }
            if (MainWindow.m_Platz_ID[18] != 299)
            {
                rec_Drv18.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[18]]];
            }
            if (MainWindow.m_Platz_ID[19] != 299)
            {
                rec_Drv19.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[19]]];
            }
            if (MainWindow.m_Platz_ID[20] != 299)
            {
                rec_Drv20.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[20]]];
            }
            if (MainWindow.m_Platz_ID[21] != 299)
            {
                rec_Drv21.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[21]]];
            }
            if (MainWindow.m_Platz_ID[22] != 299)
            {
                rec_Drv22.Fill = MainWindow.teamColorsArray[MainWindow.m_teamID[MainWindow.m_Platz_ID[22]]];
            }

            for (int sidx = 1; sidx < 23; sidx++)
            {
                m_Platz_ID_Rename[sidx] = MainWindow.m_Platz_ID[sidx];
            }

            lb_duplicateDrivers.Content = MainWindow.langOptionsMultiplayer[8, MainWindow.pLanguage] + "  " + MainWindow.counterDouplicates.ToString();
            lb_duplicateDrivers.ToolTip = MainWindow.douplicatesString;
            if (MainWindow.counterDouplicates == 0)
            {
                lb_duplicateDrivers.Foreground = System.Windows.Media.Brushes.DarkGreen;
            }
            else
            {
                lb_duplicateDrivers.Foreground = System.Windows.Media.Brushes.Red;
            }
        }

        private void SwitchLbColor(System.Windows.Controls.Label tmp, int val) {
            if (MainWindow.m_driverRen[val] == 1) {
                tmp.Foreground = (System.Windows.Media.SolidColorBrush)new BrushConverter().ConvertFrom("#DD57B941");
            } else if (MainWindow.m_driverRen[val] == 2) {
                tmp.Foreground = System.Windows.Media.Brushes.DarkOrange;
            } else {
                tmp.Foreground = System.Windows.Media.Brushes.Black;
            }
        }
        private void Button_ResetMulti(object sender, RoutedEventArgs e) {

            MainWindow.getNamesReady = false;
            MainWindow.getNamesReadyRead = false;
            MainWindow.getBestTimesReady = false;
            MainWindow.getNamesReset = true;


            foreach (KeyValuePair<int, string> nn in MainWindow.driverAbrModern) {
                int key = nn.Key;
                MainWindow.driverAbr[key] = nn.Value;
            }
            foreach (KeyValuePair<int, string> nn in MainWindow.mDriversNameModern)
            {
                int key = nn.Key;
                MainWindow.driverName[key] = nn.Value;
            }
            for (int sidx = 0; sidx < 300; sidx++) {
                MainWindow.m_driverRen[sidx] = 0;
            }
            MainWindow.triggerRaceTable = true;
            for (int sidx = 1; sidx < 23; sidx++) {
                MainWindow.m_driverRen[MainWindow.m_Platz_ID[sidx]] = 0;
            }
            UpdateMultiplayer();
        }
        private void Button_LoadMulti(object sender, RoutedEventArgs e)
        {
            var openFileDialogSesFil = new Microsoft.Win32.OpenFileDialog();
            openFileDialogSesFil.Filter = "*.csv|*.csv";
            bool? result = openFileDialogSesFil.ShowDialog();
            if (result == true)
            {

                var fullName = openFileDialogSesFil.FileName;
                var ifile = System.IO.Path.Combine(MainWindow.pathMeasString, fullName);
                System.Console.WriteLine("Read rename-file: " + ifile);
                try
                {
                    using (StreamReader sr = new StreamReader(new FileStream(ifile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default))
                    {
                        sr.ReadLine();
                        sr.ReadLine();

                        string? line;
                        while ((line = sr.ReadLine()) != null) {
                            var words2 = line.Split(';');

                            for (int lidx = 1; lidx <= 23; lidx++)
                            {
                                int jx = (int)MainWindow.m_Platz_ID[lidx];

                                Console.WriteLine("Checking: x={0}: RaceNumber: {1} / Nationality: {2}", jx, MainWindow.m_racenumber[jx], MainWindow.m_driverNation[jx]);

                                if (Convert.ToString(MainWindow.m_racenumber[jx]) == words2[0]) {
                                    Console.WriteLine("Found match");
                                    if (MainWindow.m_driverRen[jx] == 2) {

                                        MessageBoxResult result2 = MessageBox.Show("Drivers name (e.g. " + MainWindow.driverName[jx] + ") found in Tt database. Do you want to change it?", "Decision", MessageBoxButton.YesNo);
                                        if (result2 == MessageBoxResult.Yes) {
                                            if (MainWindow.m_racenumber[MainWindow.m_Platz_ID[lidx]] == Convert.ToInt16(words2[0]) && MainWindow.m_driverNation[MainWindow.m_Platz_ID[lidx]] == Convert.ToInt16(words2[1]) && (MainWindow.driverAbr[MainWindow.m_Platz_ID[lidx]] != words2[2] || MainWindow.driverName[MainWindow.m_Platz_ID[lidx]] != words2[3]) && (MainWindow.global_driverID != (int)MainWindow.m_Platz_ID[lidx])) {
                                                MainWindow.driverAbr[jx] = words2[2];
                                                MainWindow.driverName[jx] = words2[3];
                                                MainWindow.m_driverRen[jx] = 1;
                                            }
                                        }
                                    } else if (MainWindow.m_racenumber[jx] == Convert.ToInt16(words2[0]) && MainWindow.m_driverNation[MainWindow.m_Platz_ID[lidx]] == Convert.ToInt16(words2[1]))
                                    {
                                                    if (MainWindow.driverAbr[jx] != words2[2]) {
                                                        System.Console.WriteLine("=================");
                                                        System.Console.WriteLine("Racenumber: {0}   {1}", MainWindow.m_racenumber[jx], Convert.ToInt16(words2[0]));
                                                        System.Console.WriteLine("Nationality: {0}   {1}", MainWindow.m_driverNation[jx], Convert.ToInt16(words2[1]));
                                                        System.Console.WriteLine("Driver Abr: {0}   {1}", MainWindow.driverAbr[jx], words2[2]);
                                                        System.Console.WriteLine("Driver Name: {0}   {1}", MainWindow.driverName[jx], words2[3]);
                                                        System.Console.WriteLine("GlobalDriverID / Idx: {0}   {1}", MainWindow.global_driverID, jx);
                                                        MainWindow.driverAbr[jx] = words2[2];
                                                        MainWindow.driverName[jx] = words2[3];
                                                        MainWindow.m_driverRen[jx] = 1;
                                                    }
                                                }

                                            }
                            }
                        }
                        sr.Close();
                        UpdateMultiplayer();
                    }
                }
                catch (Exception)
                {
                    System.Windows.MessageBox.Show("Can't read file\n" + ifile);
                }

            }
        }
        private void UpdateMultiplayerLoad()
        {

            tb_DrvNam1.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[1]];
            tb_DrvNam2.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[2]];
            tb_DrvNam3.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[3]];
            tb_DrvNam4.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[4]];
            tb_DrvNam5.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[5]];
            tb_DrvNam6.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[6]];
            tb_DrvNam7.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[7]];
            tb_DrvNam8.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[8]];
            tb_DrvNam9.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[9]];
            tb_DrvNam10.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[10]];
            tb_DrvNam11.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[11]];
            tb_DrvNam12.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[12]];
            tb_DrvNam13.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[13]];
            tb_DrvNam14.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[14]];
            tb_DrvNam15.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[15]];
            tb_DrvNam16.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[16]];
            tb_DrvNam17.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[17]];
            tb_DrvNam18.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[18]];
            tb_DrvNam19.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[19]];
            tb_DrvNam20.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[20]];
            tb_DrvNam21.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[21]];
            tb_DrvNam22.Text = MainWindow.driverAbr[MainWindow.m_Platz_ID[22]];

            tb_DrvNamLong1.Text = MainWindow.driverName[MainWindow.m_Platz_ID[1]];
            tb_DrvNamLong2.Text = MainWindow.driverName[MainWindow.m_Platz_ID[2]];
            tb_DrvNamLong3.Text = MainWindow.driverName[MainWindow.m_Platz_ID[3]];
            tb_DrvNamLong4.Text = MainWindow.driverName[MainWindow.m_Platz_ID[4]];
            tb_DrvNamLong5.Text = MainWindow.driverName[MainWindow.m_Platz_ID[5]];
            tb_DrvNamLong6.Text = MainWindow.driverName[MainWindow.m_Platz_ID[6]];
            tb_DrvNamLong7.Text = MainWindow.driverName[MainWindow.m_Platz_ID[7]];
            tb_DrvNamLong8.Text = MainWindow.driverName[MainWindow.m_Platz_ID[8]];
            tb_DrvNamLong9.Text = MainWindow.driverName[MainWindow.m_Platz_ID[9]];
            tb_DrvNamLong10.Text = MainWindow.driverName[MainWindow.m_Platz_ID[10]];
            tb_DrvNamLong11.Text = MainWindow.driverName[MainWindow.m_Platz_ID[11]];
            tb_DrvNamLong12.Text = MainWindow.driverName[MainWindow.m_Platz_ID[12]];
            tb_DrvNamLong13.Text = MainWindow.driverName[MainWindow.m_Platz_ID[13]];
            tb_DrvNamLong14.Text = MainWindow.driverName[MainWindow.m_Platz_ID[14]];
            tb_DrvNamLong15.Text = MainWindow.driverName[MainWindow.m_Platz_ID[15]];
            tb_DrvNamLong16.Text = MainWindow.driverName[MainWindow.m_Platz_ID[16]];
            tb_DrvNamLong17.Text = MainWindow.driverName[MainWindow.m_Platz_ID[17]];
            tb_DrvNamLong18.Text = MainWindow.driverName[MainWindow.m_Platz_ID[18]];
            tb_DrvNamLong19.Text = MainWindow.driverName[MainWindow.m_Platz_ID[19]];
            tb_DrvNamLong20.Text = MainWindow.driverName[MainWindow.m_Platz_ID[20]];
            tb_DrvNamLong21.Text = MainWindow.driverName[MainWindow.m_Platz_ID[21]];
            tb_DrvNamLong22.Text = MainWindow.driverName[MainWindow.m_Platz_ID[22]];
        }

        private void Button_SaveMulti(object sender, RoutedEventArgs e)
        {
            var openFileDialogSesFil = new Microsoft.Win32.SaveFileDialog();
            openFileDialogSesFil.Filter = "*.csv|*.csv";
            bool? result = openFileDialogSesFil.ShowDialog();
            if (result == true)
            {

                var fullName = openFileDialogSesFil.FileName;

                var ifile = System.IO.Path.Combine(MainWindow.pathMeasString, fullName);
                System.Console.WriteLine("Path to my rename-file: " + ifile);
                try {
                    StreamWriter writer = new StreamWriter(ifile, false, Encoding.Default);

                    string tmpline = "Race number;Nationality;New Abr;New Name";
                    writer.WriteLine(tmpline);
                    tmpline = "Do not edit this column!";
                    writer.WriteLine(tmpline);

                    for (int sidx = 1; sidx < 23; sidx++) {
                        if (MainWindow.m_racenumber[MainWindow.m_Platz_ID[sidx]] > 0) {
                            tmpline = MainWindow.m_racenumber[MainWindow.m_Platz_ID[sidx]].ToString() + ";" + MainWindow.m_driverNation[MainWindow.m_Platz_ID[sidx]].ToString() + ";" + MainWindow.driverAbr[MainWindow.m_Platz_ID[sidx]] + ";" + MainWindow.driverName[MainWindow.m_Platz_ID[sidx]];
                            writer.WriteLine(tmpline);
                        }

                    }
                    writer.Close();

                } catch {
                    System.Windows.MessageBox.Show("Can't write save-file. Is it open somewhere?");
                }
            }
        }

        private void PChk_Rename_Unchecked(object sender, RoutedEventArgs e) {
            MainWindow.pMultiSQL = false;
        }

        private void PChk_Rename_Checked(object sender, RoutedEventArgs e) {

            if (MainWindow.pMultiSQL == false) {
                MessageBoxResult result2 = MessageBox.Show("Your driver name defined in TeamTelemetry (Options/Details) is send to TeamTelemetry-Server (SessionId, TimeStamp, Racenumber, Nationality, Drivername) Do you agree?", "Decision", MessageBoxButton.YesNo);
                if (result2 == MessageBoxResult.Yes)
                {
                    MainWindow.pMultiSQL = true;
                }
                else {
                    MainWindow.pMultiSQL = false;
                    pChk_Rename.IsChecked = false;
                }
            }
        }
    }
}
