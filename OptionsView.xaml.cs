using LiveCharts;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        private void SwitchLbColor(Label tmp, int val)
        {
            if (MainWindow.m_driverRen[val] == 1)
            {
                tmp.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#DD57B941");
                return;
            }

            if (MainWindow.m_driverRen[val] == 2)
            {
                tmp.Foreground = Brushes.DarkOrange;
                return;
            }

            tmp.Foreground = Brushes.Black;
        }

        private void Button_ResetMulti(object sender, RoutedEventArgs e)
        {
            MainWindow.getNamesReady = false;
            MainWindow.getNamesReadyRead = false;
            MainWindow.getBestTimesReady = false;
            MainWindow.getNamesReset = true;

            // Reset abr and name
            foreach (KeyValuePair<int, string> itemKvp in MainWindow.driverAbrModern)
            {
                var key = itemKvp.Key;
                MainWindow.driverAbr[key] = itemKvp.Value;
            }

            foreach (KeyValuePair<int, string> itemKvp in MainWindow.mDriversNameModern)
            {
                var key = itemKvp.Key;
                MainWindow.driverName[key] = itemKvp.Value;
            }

            for (var i = 0; i < 300; i++)
            {
                MainWindow.m_driverRen[i] = 0;
            }

            MainWindow.triggerRaceTable = true;

            for (var position = 1; position < 23; position++)
            {
                MainWindow.m_driverRen[MainWindow.m_Platz_ID[position]] = 0;
            }

            UpdateMultiplayer();
        }

        private void Button_LoadMulti(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.Filter = "*.csv|*.csv";
            if (dlg.ShowDialog() == true)
            {
                var dateiname = dlg.FileName;
                var pfad = Path.Combine(MainWindow.pathMeasString, dateiname);
                Console.WriteLine("Read rename-file: " + pfad);
                var line = "";
                try
                {
                    using var rd = new StreamReader(
                        new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.ReadWrite),
                        Encoding.Default);
                    line = rd.ReadLine();
                    line = rd.ReadLine();
                    while ((line = rd.ReadLine()) != null)
                    {
                        var split_line = line.Split(';');
                        for (var position = 1; position <= 23; position++)
                        {
                            var idx = MainWindow.m_Platz_ID[position];
                            Console.WriteLine("Checking: x={0}: RaceNumber: {1} / Nationality: {2}", idx,
                                MainWindow.m_racenumber[idx], MainWindow.m_driverNation[idx]);
                            if (Convert.ToString(MainWindow.m_racenumber[idx]) == split_line[0])
                            {
                                Console.WriteLine("Found match");
                                if (MainWindow.m_driverRen[idx] == 2)
                                {
                                    if (MessageBox.Show("Drivers name (e.g. " + MainWindow.driverName[idx] +
                                                        ") found in Tt database. Do you want to change it?",
                                            "Decision",
                                            MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                                        if (MainWindow.m_racenumber[MainWindow.m_Platz_ID[position]] ==
                                            Convert.ToInt16(split_line[0]) &&
                                            MainWindow.m_driverNation[MainWindow.m_Platz_ID[position]] ==
                                            Convert.ToInt16(split_line[1]) &&
                                            (MainWindow.driverAbr[MainWindow.m_Platz_ID[position]] != split_line[2] ||
                                             MainWindow.driverName[MainWindow.m_Platz_ID[position]] !=
                                             split_line[3]) &&
                                            MainWindow.global_driverID != MainWindow.m_Platz_ID[position])
                                        {
                                            MainWindow.driverAbr[idx] = split_line[2];
                                            MainWindow.driverName[idx] = split_line[3];
                                            MainWindow.m_driverRen[idx] = 1;
                                        }
                                }
                                else if (MainWindow.m_racenumber[idx] == Convert.ToInt16(split_line[0]) &&
                                         MainWindow.m_driverNation[MainWindow.m_Platz_ID[position]] ==
                                         Convert.ToInt16(split_line[1]) && MainWindow.driverAbr[idx] != split_line[2])
                                {
                                    Console.WriteLine("=================");
                                    Console.WriteLine("Racenumber: {0}   {1}", MainWindow.m_racenumber[idx],
                                        Convert.ToInt16(split_line[0]));
                                    Console.WriteLine("Nationality: {0}   {1}", MainWindow.m_driverNation[idx],
                                        Convert.ToInt16(split_line[1]));
                                    Console.WriteLine("Driver Abr: {0}   {1}", MainWindow.driverAbr[idx],
                                        split_line[2]);
                                    Console.WriteLine("Driver Name: {0}   {1}", MainWindow.driverName[idx],
                                        split_line[3]);
                                    Console.WriteLine("GlobalDriverID / Idx: {0}   {1}", MainWindow.global_driverID,
                                        idx);
                                    MainWindow.driverAbr[idx] = split_line[2];
                                    MainWindow.driverName[idx] = split_line[3];
                                    MainWindow.m_driverRen[idx] = 1;
                                }
                            }
                        }
                    }

                    rd.Close();
                    UpdateMultiplayer();
                }
                catch
                {
                    MessageBox.Show("Can't read file\n" + pfad);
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
            var dlg = new SaveFileDialog();
            dlg.Filter = "*.csv|*.csv";
            if (dlg.ShowDialog() == true)
            {
                var dateiname = dlg.FileName;
                var pfad = Path.Combine(MainWindow.pathMeasString, dateiname);
                Console.WriteLine("Path to my rename-file: " + pfad);

                var trumpServer = "";
                try
                {
                    var writer = new StreamWriter(pfad, false, Encoding.Default);
                    trumpServer = "Race number;Nationality;New Abr;New Name";
                    writer.WriteLine(trumpServer);
                    trumpServer = "Do not edit this column!";
                    writer.WriteLine(trumpServer);
                    for (var position = 1; position < 23; position++)
                        if (MainWindow.m_racenumber[MainWindow.m_Platz_ID[position]] > 0)
                        {
                            trumpServer = MainWindow.m_racenumber[MainWindow.m_Platz_ID[position]] +
                                          ";" +
                                          MainWindow.m_driverNation[MainWindow.m_Platz_ID[position]] +
                                          ";" +
                                          MainWindow.driverAbr[MainWindow.m_Platz_ID[position]] +
                                          ";" +
                                          MainWindow.driverName[MainWindow.m_Platz_ID[position]];
                            writer.WriteLine(trumpServer);
                        }


                    writer.Close();
                }
                catch
                {
                    MessageBox.Show("Can't write save-file. Is it open somewhere?");
                }
            }
        }

        private void PChk_Rename_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pMultiSQL = false;
        }

        private void PChk_Rename_Checked(object sender, RoutedEventArgs e)
        {
            if (!MainWindow.pMultiSQL)
            {
                if (MessageBox.Show(
                        "Your driver name defined in TeamTelemetry (Options/Details) is send to TeamTelemetry-Server (SessionId, TimeStamp, Racenumber, Nationality, Drivername) Do you agree?",
                        "Decision",
                        MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    MainWindow.pMultiSQL = true;
                }
                else
                {
                    MainWindow.pMultiSQL = false;
                    pChk_Rename.IsChecked = false;
                }
            }
        }

        private void Tb_sessionID_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tb_sessionID.Text.Length == 0)
                tb_sessionID.Text = "0";

            long tempVal = 0;
            try
            {
                if (long.TryParse(tb_sessionID.Text, out tempVal))
                    MainWindow.m_sessionUID_private = Convert.ToUInt64(tb_sessionID.Text);
            }
            catch
            {
                MessageBox.Show("That doesn't work: " + tb_sessionID.Text + " \nOnly numbers please.");
            }
        }

        private void Button_UploadMultiCSV(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                MessageBox.Show("You are in offline mode. ", "TeamTelemetry");
                return;
            }

            var all_racenumber = new string[199];
            var all_driverNation = new string[199];
            var all_abr = new string[199];
            var all_name = new string[199];

            int idx = 0;

            var dlg = new OpenFileDialog();
            dlg.Filter = "*.csv|*.csv";
            if (dlg.ShowDialog() == true)
            {
                var dateiname = dlg.FileName;
                var pfad = Path.Combine(MainWindow.pathMeasString, dateiname);
                Console.WriteLine("Read rename-file: " + pfad);
                var line = "";
                try
                {
                    using var rd = new StreamReader(
                        new FileStream(pfad, FileMode.Open, FileAccess.Read, FileShare.ReadWrite),
                        Encoding.Default);
                    line = rd.ReadLine();
                    line = rd.ReadLine();
                    while ((line = rd.ReadLine()) != null)
                    {
                        var split_line = line.Split(';');
                        all_racenumber[idx] = split_line[0];
                        all_driverNation[idx] = split_line[1];
                        all_abr[idx] = split_line[2];
                        all_name[idx] = split_line[3];

                        idx++;
                    }

                    rd.Close();
                }
                catch
                {
                    MessageBox.Show("Can't read file\n" + pfad);
                    return;
                }
            }
            else
                return;

            MainWindow.pMultiSQLAuto = false;
            Console.WriteLine("Connecting to Database.");
            try
            {
                using (var conn_mysql = new MySqlConnection(MainWindow.connString))
                {
                    conn_mysql.Open();
                    Console.WriteLine("Connected.");

                    // SqlCommand to delete specific session
                    var sql_cmd = "DELETE FROM Multiplayer_V2 WHERE session = @session;";
                    Console.WriteLine(sql_cmd);
                    var deleteCmd = new MySqlCommand(sql_cmd, conn_mysql);
                    deleteCmd.Parameters.AddWithValue("@session", MainWindow.m_sessionUID_private);
                    deleteCmd.ExecuteNonQuery();

                    for (var position = 0; position < idx; position++)
                    {
                        var val = 0;
                        if (!int.TryParse(all_racenumber[position], out val)) continue;
                        if (val <= 0) continue;
                        var insertCmd = new MySqlCommand(
                            "INSERT INTO Multiplayer_V2 (session, dateEntered, racenumber, nation, driverID, driverAbrv, driverName) VALUES (@session, now(), @racenumber, @nation, @driverID, @driverAbrv, @driverName);",
                            conn_mysql);
                        insertCmd.Parameters.AddWithValue("@session", MainWindow.m_sessionUID_private);
                        insertCmd.Parameters.AddWithValue("@racenumber", all_racenumber[position]);
                        insertCmd.Parameters.AddWithValue("@nation", all_driverNation[position]);
                        insertCmd.Parameters.AddWithValue("@driverID", "100");
                        insertCmd.Parameters.AddWithValue("@driverAbrv", all_abr[position]);
                        insertCmd.Parameters.AddWithValue("@driverName", all_name[position]);
                        insertCmd.ExecuteNonQuery();
                    }

                    LED_SERVER.Fill = Brushes.Green;
                    conn_mysql.Close();
                    MessageBox.Show("Renaming player list was uploaded to server.");
                }
            }
            catch
            {
                MessageBox.Show(
                    "Can't connect to server. Please report TeamAdmin.\nOr is the csv-file open somewhere?\nThen close it and try again.");
                LED_SERVER.Fill = Brushes.Red;
                MainWindow.pMultiSQLAuto = false;
                pChk_FetchAutomatic.IsChecked = false;
            }

            Console.WriteLine("Button_UploadMultiCSV: Success. Data is written.");
            MainWindow.pMultiSQLAuto = true;
        }

        private void Button_UploadMulti(object sender, RoutedEventArgs e)
        {
            MainWindow.pMultiSQLAuto = false;
            Console.WriteLine("Connecting to Database.");
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            try
            {
                using (var conn_mysql = new MySqlConnection(MainWindow.connString))
                {
                    conn_mysql.Open();
                    Console.WriteLine("Connected.");

                    var sql_cmd = @"
                                            CREATE TABLE IF NOT EXISTS `" + "Multiplayer_V2" +
                                  @"` 
                                            (id BIGINT NOT NULL AUTO_INCREMENT,
                                            dateEntered DATETIME NOT NULL,
                                            session BIGINT UNSIGNED NOT NULL,
                                            racenumber INT,
                                            nation INT,
                                            driverID INT,
                                            driverAbrv VARCHAR(10),
                                            driverName VARCHAR(50),
                                            PRIMARY KEY (id)) ENGINE=InnoDB;";
                    new MySqlCommand(sql_cmd, conn_mysql).ExecuteNonQuery();

                    for (var position = 1; position < 23; position++)
                    {
                        sql_cmd =
                            "INSERT INTO Multiplayer_V2 (session, dateEntered, racenumber, nation, driverID, driverAbrv, driverName) VALUES (@session, now(), @racenumber, @nation, @driverID, @driverAbrv, @driverName);";
                        Console.WriteLine(sql_cmd);
                        if (MainWindow.driverAbr[MainWindow.m_Platz_ID[position]] != "")
                            if (MainWindow.m_driverRen[MainWindow.m_Platz_ID[position]] > 0)
                            {
                                var insertCmd = new MySqlCommand(sql_cmd, conn_mysql);
                                insertCmd.Parameters.AddWithValue("@session", MainWindow.m_sessionUID_private);
                                insertCmd.Parameters.AddWithValue("@racenumber",
                                    MainWindow.m_racenumber[MainWindow.m_Platz_ID[position]]);
                                insertCmd.Parameters.AddWithValue("@nation",
                                    MainWindow.m_driverNation[MainWindow.m_Platz_ID[position]]);
                                insertCmd.Parameters.AddWithValue("@driverID", MainWindow.m_Platz_ID[position]);
                                insertCmd.Parameters.AddWithValue("@driverAbrv",
                                    MainWindow.driverAbr[MainWindow.m_Platz_ID[position]]);
                                insertCmd.Parameters.AddWithValue("@driverName",
                                    MainWindow.driverName[MainWindow.m_Platz_ID[position]]);
                                insertCmd.ExecuteNonQuery();
                            }
                    }

                    Console.WriteLine("Button_UploadMulti: Success");
                    LED_SERVER.Fill = Brushes.Green;
                    conn_mysql.Close();
                    MessageBox.Show("Changed renaming player list was uploaded to server.");
                }
            }
            catch
            {
                Console.WriteLine("Can't connect to mysql database");
                LED_SERVER.Fill = Brushes.Red;
                MainWindow.pMultiSQLAuto = false;
                pChk_FetchAutomatic.IsChecked = false;
            }

            Console.WriteLine("Button_UploadMulti: Success. Data is written.");
            MainWindow.pMultiSQLAuto = true;
        }

        private void PChk_AutoRename_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pMultiSQLAuto = true;
        }

        private void PChk_AutoRename_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pMultiSQLAuto = false;
        }

        private void Button_Click_NewDatabase(object sender, RoutedEventArgs e)
        {
            var dateiname = "";
            Directory.SetCurrentDirectory(MainWindow.telemetryDirectory + @"\Database");

            var dlg = new SaveFileDialog();
            dlg.Filter = "*.db|*.db";
            dlg.InitialDirectory = MainWindow.pathDatabase;
            // A cancelled dialog changes nothing.
            if (dlg.ShowDialog() != true)
                return;
            try
            {
                MainWindow.sqlite_conn = new SQLiteConnection("Data Source ="
                                                              + dlg.FileName + ";Version=3;New=True;Compress=True;"); // Create the connection:

                MainWindow.sqlite_conn.Open(); // And open it
                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                MainWindow.Databank_CreateStructure();
                MainWindow.Datenbank_Test();
                MessageBox.Show("A new database is created", "Info");
                MainWindow.pathDatabase = dlg.FileName;
                dateiname = dlg.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Can't create Database. Error-Message: " + ex.Message);
            }

            tb_databaseLocation.Content = dlg.FileName;
            MainWindow.pathMeasString = dlg.FileName + "_Meas";
            tb_measurementLocation.Content = MainWindow.pathMeasString;

            Directory.CreateDirectory(MainWindow.pathMeasString);

            MainWindow.pathDatabaseFile = Path.Combine(MainWindow.pathDatabase, dateiname);
            tb_databaseLocation.Content = MainWindow.pathDatabaseFile;
            MainWindow.pathMeasString = MainWindow.pathDatabaseFile + "_Meas";
            tb_measurementLocation.Content = MainWindow.pathMeasString;
            var s1 = DirSize(new DirectoryInfo(MainWindow.pathMeasString));
            tb_measurementDiskUsage.Content = MainWindow.langOptionsDatabase[5, MainWindow.pLanguage] + " " + s1 + " MB";
            MainWindow.SimpleDebugText("Measurement disk space usage: " + s1 + " MB");
        }

        public static long DirSize(DirectoryInfo d)
        {
            long size = 0;
            // Überprüfe ob da Verzeichnis existiert. Wenn nciht, erstelle es (wenn gewünscht)
            try
            {
                // Add file sizes.
                var fis = d.GetFiles();
                foreach (var fi in fis) size += fi.Length;
                // Add subdirectory sizes.
                var dis = d.GetDirectories();
                foreach (var di in dis) size += DirSize(di);
            }
            catch (Exception ex)
            {
                if (MainWindow.pMeasurement)
                {
                    if (MessageBox.Show(ex.Message + "\nCan't find measurement directory. Shall I create it?\n\n Otherwise measurement will be deactivated.", "TeamTelemetry Warning", MessageBoxButton.YesNo,
                        MessageBoxImage.Information) ==
                        MessageBoxResult.Yes)
                    {
                        Directory.CreateDirectory(MainWindow.pathMeasString);
                    }
                    else
                    {
                        MainWindow.SimpleDebugText(
                            DateTime.Now.ToString() + ": Can't find measurement directory: " + d);
                        MainWindow.pMeasurement = false;
                        MainWindow.windowPreferences.pChk_Measurement.IsChecked = false;
                    }
                }

                size = 0;
            }

            return size / 1024 / 1024;
        }

        private void PChk_Database_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pDatabase = true;
            lb_database.Items.Add(DateTime.Now + " Try to open local database:\n" + MainWindow.pathDatabaseFile);
            MainWindow.Datenbank_Laden();
            MainWindow.Datenbank_Test();
            if (!MainWindow.pDatabase) pChk_Database.IsChecked = false;
        }


        private void PChk_Database_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pDatabase = false;
        }

        private void PChk_Measurement_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pMeasurement = true;
            var s1 = DirSize(new DirectoryInfo(MainWindow.pathMeasString));
            tb_measurementDiskUsage.Content = MainWindow.langOptionsDatabase[5, MainWindow.pLanguage] + " " + s1 + " MB";
        }


        private void PChk_Measurement_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pMeasurement = false;
        }

        private void Button_Click_LoadDatabase(object sender, RoutedEventArgs e)
        {
            string dateiname;
            var dlg2 = new OpenFileDialog();
            dlg2.InitialDirectory = MainWindow.pathDatabase;
            dlg2.Filter = "*.db|*.db";
            if (dlg2.ShowDialog() == true)
            {
                dateiname = dlg2.FileName;
                MainWindow.pathDatabaseFile = Path.Combine(MainWindow.pathDatabase, dateiname);
                tb_databaseLocation.Content = MainWindow.langOptionsDatabase[3, MainWindow.pLanguage] + " " +
                                              MainWindow.pathDatabaseFile;
                MainWindow.pathMeasString = MainWindow.pathDatabaseFile + "_Meas";
                tb_measurementLocation.Content = MainWindow.langOptionsDatabase[6, MainWindow.pLanguage] + " " +
                                                 MainWindow.pathMeasString;
            }

            MainWindow.windowPreferences.lb_database.Items.Add(DateTime.Now +
                                                               " Try to open local database:\n" + MainWindow.pathDatabaseFile);

            try
            {
                MainWindow.Datenbank_Laden();
                MainWindow.Datenbank_Test();
            }
            catch (Exception ex)
            {
                MainWindow.windowPreferences.lb_database.Items.Add(DateTime.Now + " Failed: " + ex.Message);
                MainWindow.pDatabase = false;
                pChk_Database.IsChecked = false;
            }
            // Both catch their own failure and switch the option off.
            pChk_Database.IsChecked = MainWindow.pDatabase;
        }

        private void Button_Click_CreateID(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            if (MainWindow.ttId != 0)
            {
                if (MessageBox.Show("There is already a TeamTelemetry ID " + MainWindow.ttId + " existing, are sure you want to create a new one?", "Team Telemetry",
                        MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                {
                    MainWindow.GenerateUniqueID();
                    MainWindow.uploadUniqueID();
                }
            }
            else
            {
                MainWindow.GenerateUniqueID();
                MainWindow.uploadUniqueID();
            }
        }

        private void MenuItem_UserId_Copy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(MainWindow.ttId.ToString());
        }

        private void MenuItem_SessionId_Copy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(MainWindow.m_sessionUID.ToString());
        }

        private void tb_pDriversName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (tb_pDriversName.IsInitialized)
            {
                lb_yourID.Content = "Your Id: " + MainWindow.ttId;
            }

            MainWindow.pDriversName = tb_pDriversName.Text;
        }

        private void Button_Click_Friends(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            if (MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey) == 1)
            {
                windowFriends.Show();
                windowFriends.Activate();
            }
        }

        private void lb_Measurement_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Directory.Exists(MainWindow.pathMeasString))
            {
                var startInfo = new ProcessStartInfo
                {
                    Arguments = MainWindow.pathMeasString,
                    FileName = "explorer.exe"
                };

                Process.Start(startInfo);
            }
            else
            {
                MessageBox.Show(string.Format(MainWindow.pathMeasString + @" Directory does not exist!"));
            }
        }
#pragma warning disable 67
    }
}
#pragma warning restore 67
