namespace TeamTelemetry_F1_2023
{
    using MaterialDesignThemes.Wpf;
    using MySqlConnector;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for Survey.xaml.
    /// </summary>
    public partial class Survey : Window
    {
        /// <summary>
        /// Written to the database as 0 or 1; it is set to 1 only after Continue has been clicked.
        /// </summary>
        private int agreedOnSurvey = 0;
        private int buttonClicked = 0;

        public Survey()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Cancel the survey.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancelSurvey_Click(object sender, RoutedEventArgs e)
        {
            // Marks the survey done and saves that to the ini, the same as after a successful
            // send.
            MainWindow.TT_SurveyDone = 1;
            MainWindow.WriteIniFile();

            Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Display the questions if agreed to give feedback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_continueSurvey_Click(object sender, RoutedEventArgs e)

        {

            // The first click slides the Continue button into place and reveals Cancel; later
            // clicks only play a short one-second jitter from a nearby margin.
            if (buttonClicked == 0)
            {
                btn_cancelSurvey.Visibility = Visibility.Visible;
                // Storyboard
                Storyboard storyboard = new Storyboard();

                ThicknessAnimation animation = new ThicknessAnimation()
                {
                    BeginTime = TimeSpan.FromSeconds(0)
                }; // With BeginTime specified.
                Storyboard.SetTargetName(animation, nameof(btn_continueSurvey));
                Storyboard.SetTargetProperty(animation, new PropertyPath(MarginProperty));
                // Margins are left, top, right, bottom; left plus right stays 443 in both, so the
                // button keeps its width while it moves.
                animation.From = new Thickness(27, 65, 416, 723);
                animation.To = new Thickness(221, 65, 222, 723);
                animation.Duration = new Duration(TimeSpan.FromSeconds(0.10));
                storyboard.Children.Add(animation);
                storyboard.Begin(this);
                // Ende Storyboard
                // ende der initial if-clause.
                buttonClicked++;
            }
            else
            {
                Storyboard storyboard = new Storyboard();

                ThicknessAnimation animation = new ThicknessAnimation()
                {
                    BeginTime = TimeSpan.FromSeconds(0)
                }; // With BeginTime specified.
                Storyboard.SetTargetName(animation, nameof(btn_continueSurvey));
                Storyboard.SetTargetProperty(animation, new PropertyPath(MarginProperty));
                animation.From = new Thickness(210, 65, 233, 723);
                animation.To = new Thickness(221, 65, 222, 723);
                animation.Duration = new Duration(TimeSpan.FromSeconds(0.01));
                storyboard.RepeatBehavior = new RepeatBehavior(TimeSpan.FromSeconds(1));
                storyboard.Children.Add(animation);
                storyboard.Begin(this);

                // End else-clause.
            }

            agreedOnSurvey = 1;
        }

        /// <summary>
        /// Send feedback.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_sendFeedback_Click(object sender, RoutedEventArgs e)
        {
            string useCase = "";
            string email = "";

            string ttLike = "",
           ttUnlike = "";

            int rating = 0;

            if (chk_survey1.IsChecked == true)
            {
                useCase += "Driver;";
            }

            if (chk_survey2.IsChecked == true)
            {
                useCase += "Engineer;";
            }

            if (chk_survey3.IsChecked == true)
            {
                useCase += "Commentator;";
            }

            // The free-text profession is also added when its box is unchecked, as long as the
            // user changed the placeholder text.
            if (chk_survey4.IsChecked == true || tb_profession.Text != "my profession")
            {
                useCase += tb_profession.Text;
            }

            ttLike = tb_surveyComment1.Text;
            ttUnlike = tb_surveyComment2.Text;
            // The rating is fixed at 5 because the form has no rating input.
            rating = 5;
            email = tb_email.Text;

            Console.WriteLine("Connecting to Database.");
            // The answers are gathered before this check, but nothing is sent or marked done when
            // offline.
            if (MainWindow.pOffline == true)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            try
            {
                using (MySqlConnection conn = new MySqlConnection(MainWindow.connString))
                {
                    conn.Open();
                    Console.WriteLine("Connected.");


                    // CREATE TABLE 
                    var createTable = new MySqlCommand(@"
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
                                            PRIMARY KEY (id)) ENGINE=InnoDB;", conn);
                    createTable.ExecuteNonQuery();
                    Console.WriteLine("Table created.");
                    // User text goes in as parameters, never joined into the SQL string. The date
                    // comes from the server clock.
                    string surveySQL = "INSERT INTO Survey2021 (dateEntered, ttId, appVersion, appStarted, appCrashed, distanceDriven, agreedOnSurvey, useCase, ttLike, ttUnlike, rating, email) VALUES (now(), @ttId, @appVersion, @appStarted, @appCrashed, @distanceDriven, @agreedOnSurvey, @useCase, @ttLike, @ttUnlike, @rating, @email);";
                    Console.WriteLine(surveySQL);
                    var createSurveyRows = new MySqlCommand(surveySQL, conn);
                    createSurveyRows.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                    createSurveyRows.Parameters.AddWithValue("@appVersion", MainWindow.teamtelemetry_version);
                    createSurveyRows.Parameters.AddWithValue("@appStarted", MainWindow.TT_AppStarted.ToString());
                    createSurveyRows.Parameters.AddWithValue("@appCrashed", MainWindow.TT_Crashes.ToString());
                    createSurveyRows.Parameters.AddWithValue("@distanceDriven", MainWindow.TT_DistanceDriven.ToString());
                    createSurveyRows.Parameters.AddWithValue("@agreedOnSurvey", agreedOnSurvey.ToString());
                    createSurveyRows.Parameters.AddWithValue("@useCase", useCase);
                    createSurveyRows.Parameters.AddWithValue("@ttLike", ttLike);
                    createSurveyRows.Parameters.AddWithValue("@ttUnlike", ttUnlike);
                    createSurveyRows.Parameters.AddWithValue("@rating", rating.ToString("0"));
                    createSurveyRows.Parameters.AddWithValue("@email", email);
                    createSurveyRows.ExecuteNonQuery();

                    conn.Close();
                    MessageBox.Show("Thank you for your feedback!");
                    Visibility = Visibility.Hidden;
                    // TT_SurveyDone is set only after a successful insert, so a failed send leaves
                    // the survey pending.
                    MainWindow.TT_SurveyDone = 1;
                    MainWindow.WriteIniFile();
                }
            }

            catch
            {
                MessageBox.Show("Can't give feedback. Tt-server not reachable.");
            }
        }

        /// <summary>
        /// Mouse down action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ico_close_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Closing by the icon only hides the window and does not mark the survey done.
            Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Grid mouse down event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
