/*
 * Collects a usage survey in a WPF window and stores it as one row in a MySQL table. The continue
 * button hides the cancel button, slides the continue button sideways and sets agreedOnSurvey to
 * 1. The send button joins the ticked roles and the profession text into one use-case string and
 * reads the comment and email boxes. Unless MainWindow's pOffline flag is set, it then creates the
 * Survey2021 table if absent and inserts that row with counters read from MainWindow. Cancelling
 * or a successful send sets MainWindow.TT_SurveyDone to 1 and persists it with WriteIniFile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using static TeamTelemetry_F1_2023.MainWindow;
using System.Windows.Threading;
using System.Media;
using MySqlConnector;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für Survey.xaml
    /// </summary>
    public partial class Survey : Window
    {
        /// <summary>
        /// Starts at 0 and becomes 1 on any continue click; it is sent unchanged, so feedback sent
        /// without clicking continue records 0.
        /// </summary>
        int agreedOnSurvey = 0;
        /// <summary>
        /// Never reset and only incremented on the first continue click, so every later click takes
        /// the shake branch.
        /// </summary>
        int buttonClicked = 0;
        
        public Survey()
        {
            InitializeComponent();
            // Routes the Closing event through MainWindow.HideOnClosing, the same handler the
            // other survey window uses.
            Closing += MainWindow.HideOnClosing;
        }

        private void btn_cancelSurvey_Click(object sender, RoutedEventArgs e)
        {
            // Declining is persisted with the same value a successful send writes, so both count
            // as this survey being done.
            MainWindow.TT_SurveyDone = 1;
            MainWindow.WriteIniFile();
            
            this.Visibility = Visibility.Hidden;
        }

        private void btn_continueSurvey_Click(object sender, RoutedEventArgs e)
        {
            if (buttonClicked == 0) {
                // Collapsed frees the cancel button's layout space.
                btn_cancelSurvey.Visibility = Visibility.Collapsed;

                Storyboard sb = new Storyboard();

                var changeDurationButton = new System.Windows.Media.Animation.ThicknessAnimation()
                {
                    BeginTime = TimeSpan.FromSeconds(0),
                };
                // The target is resolved by name in this window's namescope when sb.Begin(this)
                // runs, so renaming the button in XAML breaks the animation at run time.
                changeDurationButton.SetValue(Storyboard.TargetNameProperty, "btn_continueSurvey");
                Storyboard.SetTargetProperty(changeDurationButton, new PropertyPath(Control.MarginProperty));
                // Left plus right margin is 443 in both values (27+416 and 221+222), so the button
                // keeps its width and slides 194 units to the right.
                changeDurationButton.From = new Thickness(27, 65, 416, 723);
                changeDurationButton.To = new Thickness(221, 65, 222, 723);
                changeDurationButton.Duration = new Duration(TimeSpan.FromSeconds(0.1));
                sb.Children.Add(changeDurationButton);

                sb.Begin(this);

                // Moves later clicks into the else branch.
                buttonClicked = buttonClicked + 1;
            }
            else {
                Storyboard sb = new Storyboard();

                var changeDurationButton = new System.Windows.Media.Animation.ThicknessAnimation()
                {
                    BeginTime = TimeSpan.FromSeconds(0),
                };
                changeDurationButton.SetValue(Storyboard.TargetNameProperty, "btn_continueSurvey");
                Storyboard.SetTargetProperty(changeDurationButton, new PropertyPath(Control.MarginProperty));
                // From 210/233 to 221/222 keeps the 443 total and shifts 11 units; a 0.01 s run
                // repeated for 1 s plays about 100 times, giving a shake that ends at the position
                // set by the first click.
                changeDurationButton.From = new Thickness(210, 65, 233, 723);
                changeDurationButton.To = new Thickness(221, 65, 222, 723);
                changeDurationButton.Duration = new Duration(TimeSpan.FromSeconds(0.01));
                sb.RepeatBehavior = new RepeatBehavior(new TimeSpan(0, 0, 1));
                sb.Children.Add(changeDurationButton);

                sb.Begin(this);
            }
            
            // Set on every continue click, including the shake branch.
            agreedOnSurvey = 1;
        }

        private void btn_sendFeedback_Click(object sender, RoutedEventArgs e)
        {
            string chkSurvey = "";
            string contact = "";
            string ttLike = "", ttUnlike = "";
            double rating = 0;

            //Chk SUrvey
            if (chk_survey1.IsChecked == true) {
                chkSurvey = chkSurvey + "Driver;";
            }
            if (chk_survey2.IsChecked == true) {
                chkSurvey = chkSurvey + "Engineer;";
            }
            if (chk_survey3.IsChecked == true) {
                chkSurvey = chkSurvey + "Commentator;";
            }
            // Appended without a trailing semicolon; example: Driver and Engineer ticked with
            // profession "Tester" gives "Driver;Engineer;Tester". If chk_survey4 is ticked and the
            // box still holds "my profession", that text is appended as is.
            if (chk_survey4.IsChecked == true || tb_profession.Text != "my profession") {
                chkSurvey = chkSurvey + tb_profession.Text;
            }

            //split Content
            ttLike = tb_surveyComment1.Text;
            ttUnlike = tb_surveyComment2.Text;
            // The rating is fixed at 5 here, not read from the window, and is sent as "5" through
            // ToString("0").
            rating = 5;

            //split Contact
            contact = tb_email.Text;

            //Process EndProcessing
            Console.WriteLine("Connecting to Database.");

            // Returns before any database work, leaving TT_SurveyDone unchanged.
            if (pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            try
            {
                // connString and pOffline come from MainWindow through the using static import.
                string myConnectionString = connString;
                using (MySqlConnection connection = new MySqlConnection(myConnectionString))
                {
                    connection.Open();
                    Console.WriteLine("Connected.");

                    // Runs on every send, so the first submission against an empty database
                    // creates the table; the schema matches the one in Survey_2021_12.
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

                    // dateEntered comes from the server's now(); every other value is bound as a
                    // parameter.
                    string addUser = "INSERT INTO Survey2021 (dateEntered, ttId, appVersion, appStarted, appCrashed, distanceDriven, agreedOnSurvey, useCase, ttLike, ttUnlike, rating, email) VALUES (now(), @ttId, @appVersion, @appStarted, @appCrashed, @distanceDriven, @agreedOnSurvey, @useCase, @ttLike, @ttUnlike, @rating, @email);";
                    Console.WriteLine(addUser);

                    var command2 = new MySqlCommand(addUser, connection);
                    // Counters are bound as strings and left to MySQL to convert into the numeric
                    // columns.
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
                    // Reached only after the insert succeeded; any earlier exception skips hiding
                    // the window and marking the survey done.
                    this.Visibility = Visibility.Hidden;

                    MainWindow.TT_SurveyDone = 1;
                    MainWindow.WriteIniFile();
                }
            }
            catch
            {
                // Every exception from opening, table creation or the insert lands here, including
                // SQL errors, and the window stays open.
                MessageBox.Show("Can't give feedback. Tt-server not reachable.");
            }
        }

        /// <summary>
        /// Hides the window without setting TT_SurveyDone, unlike the cancel button.
        /// </summary>
        private void ico_close_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so the check guards right and middle
            // clicks.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
