/*
 * Sends one feedback entry from this WPF survey window to a MySQL server. The send-button handler
 * stops early in offline mode; otherwise it opens a connection and creates the `Survey2021` table
 * if it is missing. It then inserts a parameterized row that combines the star rating with usage
 * counters read from `MainWindow` statics. On success it hides the window, sets
 * `MainWindow.TT_SurveyDone` to 2 and persists that through `MainWindow.WriteIniFile`. Any
 * exception inside the try block ends in a single server-unreachable message.
 */
using MySqlConnector;
using System;
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for Survey_2021_12.xaml
    /// </summary>
    public partial class Survey_2021_12 : Window
    {
        public Survey_2021_12()
        {
            InitializeComponent();
            
        }

        private void btn_sendFeedback_Click(object sender, RoutedEventArgs e)
        {
            // The text fields stay empty and `choice` stays 1, so these defaults are exactly what
            // gets stored; only the rating comes from the window.
            string email = "";
            string uc = "";
            string tl = "";
            string tul = "";
            int ttRating = 0;
            int choice = 1;

            ttRating = (int)rat_Tt.Value;

            // ***** DATABASE ***********************
            Console.WriteLine("Connecting to Database.");

            // This check runs before any connection attempt and returns without hiding the window
            // or changing the survey state, so the survey can still be sent later.
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            try
            {
                // The using block disposes the connection even when a statement throws, while the
                // explicit `Close` below runs only on the success path.
                using (var con = new MySqlConnection(MainWindow.connString))
                {
                    con.Open();
                    Console.WriteLine("Connected.");

                    // create Table if it doesn't exist yet
                    new MySqlCommand(@"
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
                                            PRIMARY KEY (id)) ENGINE=InnoDB;", con).ExecuteNonQuery();
                    Console.WriteLine("Table created.");

                    // `now()` takes the timestamp from the database server's clock, not the local
                    // machine.
                    string entry = "INSERT INTO Survey2021 (dateEntered, ttId, appVersion, appStarted, appCrashed, distanceDriven, agreedOnSurvey, useCase, ttLike, ttUnlike, rating, email) VALUES (now(), @ttId, @appVersion, @appStarted, @appCrashed, @distanceDriven, @agreedOnSurvey, @useCase, @ttLike, @ttUnlike, @rating, @email);";
                    Console.WriteLine(entry);
                    var cmd = new MySqlCommand(entry, con);
                    // Each value is bound as a string, and MySQL converts it to the column type on
                    // insert.
                    cmd.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                    cmd.Parameters.AddWithValue("@appVersion", MainWindow.teamtelemetry_version);
                    cmd.Parameters.AddWithValue("@appStarted", MainWindow.TT_AppStarted.ToString());
                    cmd.Parameters.AddWithValue("@appCrashed", MainWindow.TT_Crashes.ToString());
                    cmd.Parameters.AddWithValue("@distanceDriven", MainWindow.TT_DistanceDriven.ToString());
                    cmd.Parameters.AddWithValue("@agreedOnSurvey", choice.ToString());
                    cmd.Parameters.AddWithValue("@useCase", uc);
                    cmd.Parameters.AddWithValue("@ttLike", tl);
                    cmd.Parameters.AddWithValue("@ttUnlike", tul);
                    // The "0" format writes the integer without decimals, e.g. 4 becomes "4".
                    cmd.Parameters.AddWithValue("@rating", ttRating.ToString("0"));
                    cmd.Parameters.AddWithValue("@email", email);
                    cmd.ExecuteNonQuery();
                    con.Close();
                    MessageBox.Show("Thank you for your feedback!");
                    // The window is hidden rather than closed, so this instance still exists
                    // afterwards.
                    this.Visibility = Visibility.Hidden;

                    // Don't show this survey anymore
                    MainWindow.TT_SurveyDone = 2;
                    // `TT_SurveyDone` is set before writing the ini file, so the value 2 is saved
                    // to disk along with the rest.
                    MainWindow.WriteIniFile();
                }
            }
            catch
            {
                // No exception variable is captured, so the cause is not reported, and the window
                // stays visible so the user can try again.
                MessageBox.Show("Can't give feedback. Tt-server not reachable.");
            }
        }
    }
}
