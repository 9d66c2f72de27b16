/*
 * Sends a fixed survey answer to the same MySQL Survey2021 table the Survey window uses. Its send
 * button reads nothing from the window: the use case, comments and email are empty, the rating is
 * 0 and agreedOnSurvey is 1, stored alongside MainWindow's counters. It follows the same steps as
 * Survey: an offline check on pOffline, creating the table if absent, then a parameterised insert.
 * On success it sets MainWindow.TT_SurveyDone to 2 instead of 1 and persists it with WriteIniFile,
 * so the saved value tells which survey was completed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MySqlConnector;
using Newtonsoft.Json;
using System.Net.Http;
using Debug = System.Diagnostics.Debug;
using System.ComponentModel.Design.Serialization;
using MahApps.Metro.IconPacks;
using static TeamTelemetry_F1_2023.MainWindow;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Data.SqlClient;
using Application = System.Windows.Application;
using System.Windows.Input;
using Key = System.Windows.Input.Key;
using System.Windows.Interop;
using System.IO.Compression;
using System.Windows.Shell;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für Survey_2021_12.xaml
    /// </summary>
    public partial class Survey_2021_12 : Window
    {
        public Survey_2021_12()
        {
            InitializeComponent();
            // Routes the Closing event through MainWindow.HideOnClosing, as Survey does.
            Closing += MainWindow.HideOnClosing;
        }

        /// <summary>
        /// Unlike Survey, no input controls are read; every submitted row carries the same answer
        /// fields.
        /// </summary>
        private void btn_sendFeedback_Click(object sender, RoutedEventArgs e)
        {
            string chkSurvey = "";
            string contact = "";
            string ttLike = "", ttUnlike = "";
            double rating = 0;
            // Always 1 here, since this window has no separate consent step.
            int agreedOnSurvey = 1;

            // Sent as "0" through ToString("0").
            rating = 0;


            //Process EndProcessing
            Console.WriteLine("Connecting to Database.");

            // Returns before touching the database and leaves TT_SurveyDone unchanged.
            if (pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            try
            {
                string myConnectionString = connString;
                // The using block disposes the connection even when an exception jumps to the
                // catch below.
                using (MySqlConnection connection = new MySqlConnection(myConnectionString))
                {
                    connection.Open();
                    Console.WriteLine("Connected.");

                    // Same create-if-absent schema as in Survey, so rows from both windows share
                    // one table.
                    var command = new MySqlCommand(
                                            @"
                                            CREATE TABLE IF NOT EXISTS `Survey2021` 
                                            (id BIGINT NOT NULL AUTO_INCREMENT,
                                            dateEntered DATETIME NOT NULL,
                                            ttId BIGINT(20),
                                            appVersion varchar(20),
                                            appStarted int(11),
                                            appCrashed int(11),
                                            distanceDriven double(11,0),
                                            agreedOnSurvey INT,
                                            useCase varchar(300),
                                            ttLike varchar(5000),
                                            ttUnlike varchar(5000),
                                            rating INT,
                                            email varchar(256),
                                            PRIMARY KEY (id)) ENGINE=InnoDB;", connection);
                    command.ExecuteNonQuery();
                    Console.WriteLine("Table created.");

                    string addUser = "INSERT INTO Survey2021 (dateEntered, ttId, appVersion, appStarted, appCrashed, distanceDriven, agreedOnSurvey, useCase, ttLike, ttUnlike, rating, email) VALUES (now(), @ttId, @appVersion, @appStarted, @appCrashed, @distanceDriven, @agreedOnSurvey, @useCase, @ttLike, @ttUnlike, @rating, @email);";
                    Console.WriteLine(addUser);

                    var command2 = new MySqlCommand(addUser, connection);
                    // Counters are read from MainWindow at send time and bound as strings for
                    // MySQL to convert.
                    command2.Parameters.AddWithValue("@ttId", ttId.ToString());
                    command2.Parameters.AddWithValue("@appVersion", teamtelemetry_version);
                    command2.Parameters.AddWithValue("@appStarted", TT_AppStarted.ToString());
                    command2.Parameters.AddWithValue("@appCrashed", TT_Crashes.ToString());
                    command2.Parameters.AddWithValue("@distanceDriven", TT_DistanceDriven.ToString());
                    command2.Parameters.AddWithValue("@agreedOnSurvey", agreedOnSurvey.ToString());
                    command2.Parameters.AddWithValue("@useCase", chkSurvey);
                    command2.Parameters.AddWithValue("@ttLike", ttLike);
                    command2.Parameters.AddWithValue("@ttUnlike", ttUnlike);
                    command2.Parameters.AddWithValue("@rating", rating.ToString("0"));
                    command2.Parameters.AddWithValue("@email", contact);

                    command2.ExecuteNonQuery();
                    connection.Close();

                    MessageBox.Show("Thank you for your feedback!");
                    this.Visibility = Visibility.Hidden;

                    // Runs only after a successful insert; 2 distinguishes this survey from the
                    // value 1 written by Survey.
                    MainWindow.TT_SurveyDone = 2;
                    MainWindow.WriteIniFile();
                }
            }
            catch
            {
                // Any open, create or insert failure is reported as the server being unreachable,
                // and TT_SurveyDone keeps its earlier value.
                MessageBox.Show("Can't give feedback. Tt-server not reachable.");
            }
        }

    }
}
