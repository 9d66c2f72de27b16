namespace TeamTelemetry_F1_2023
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Net.Http;
    using System.Reflection;
    using System.Security.Principal;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using MySqlConnector;

    /// <summary>
    /// Interaction logic for SplashScreen.xaml.
    /// </summary>
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Holds the raw changelog text; it stays empty until the download completes, so readers
        /// later in startup may still see it empty.
        /// </summary>
        public static string changeLogLinesString = "";
        public static string aboutLinesString = "";
        public static List<string> changeLogLines = new List<string>();
        /// <summary>
        /// Set only when the changelog download succeeds; stays false while the request is still in
        /// flight.
        /// </summary>
        public static bool homepageConnectSuccess = false;
        public static string homepageConnectErrorMsg = "";

        public SplashScreen()
        {
            InitializeComponent();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // The startup steps run on a background thread so the splash window keeps painting;
            // every UI or settings step is marshalled back through the Dispatcher.
            var worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += this.worker_DoWork;
            worker.ProgressChanged += this.worker_ProgressChanged;

            worker.RunWorkerAsync();
        }

        // new version non-blocking de Services Check
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Shared between the worker thread and the Dispatcher lambdas; each stage sets it
            // inside Invoke and reports it afterwards, so the value reported is the one set by the
            // preceding lambda.
            int progress = 0;
            Thread.Sleep(180);
            // All path setup and settings reading happens on the UI thread, so the message boxes
            // below are shown from the UI thread and block the worker until answered.
            this.Dispatcher.Invoke(() =>
            {
                tb_splashText.Content = "Loading TeamTelemetry.ini";
                progress = 10;
                MainWindow.telemetryDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2023";
                MainWindow.telemetryIni = MainWindow.telemetryDirectory + "\\TeamTelemetry.ini";
                MainWindow.pathMeasString = MainWindow.telemetryDirectory + "\\Measurements";
                MainWindow.pathResultString = MainWindow.telemetryDirectory + "\\Results";
                MainWindow.pathSetupString = MainWindow.telemetryDirectory + "\\Setups";
                MainWindow.pathTracks = MainWindow.telemetryDirectory + "\\Tracks";
                MainWindow.pathDatabase = MainWindow.telemetryDirectory + "\\Database";
                MainWindow.pathStreamLabs = MainWindow.telemetryDirectory + "\\StreamLabs";
                // Later lines only test existence and create empty files; these files must exist
                // before the main window opens.
                MainWindow.pathMeas2 = Path.Combine(MainWindow.telemetryDirectory , "MultiplayerSessionID.csv");
                MainWindow.telemetryCareerSeasonIDTable = MainWindow.telemetryDirectory + "\\CareerSeasonIDTable.csv";
                MainWindow.telemetryDirectory2022 = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2022";
                MainWindow.debugfile = System.IO.Path.Combine(MainWindow.telemetryDirectory, "debug.txt");

                // Get app version here
                MainWindow.teamtelemetry_version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                // The folder is created before anything writes the debug log, because the log file
                // lives inside it.
                if (!Directory.Exists(MainWindow.telemetryDirectory))
                {
                    string user = WindowsIdentity.GetCurrent().Name;
                    var systemDrive = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
                    var security = systemDrive.GetAccessControl();

                    Directory.CreateDirectory(MainWindow.telemetryDirectory);
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": The directory was created successfully at " + MainWindow.telemetryDirectory + "");
                }

                if (!File.Exists(MainWindow.debugfile))
                {
                    using StreamWriter sw = File.CreateText(MainWindow.debugfile);
                    string text = DateTime.Now.ToString() + ": TeamTelemetry started (1st Start) - Version " + MainWindow.teamtelemetry_version;
                    sw.WriteLine(text);
                }

                // Must be set before the first SimpleDebugText call after a fresh or deleted ini,
                // otherwise that start message would not be logged.
                MainWindow.pDebugInfo = true; // set true, because this ini value will not be written in deleted ini's for Measurement-Import
                MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry started - Version " + MainWindow.teamtelemetry_version + " ============");

                // Migration runs only when there is no 2023 ini yet, so an existing 2023 setup is
                // never overwritten by 2022 values.
                if (!File.Exists(MainWindow.telemetryIni))
                {
                    MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": TeamTelemetry.ini is not existing.");

                    // Migration tt2022 -> tt2023
                    if (Directory.Exists(MainWindow.telemetryDirectory2022))
                    {
                        try
                        {
                            // Reads the 2022 settings into the shared fields, then writes them out
                            // as the 2023 ini. If the copy throws, the ini is not written here and
                            // the ini check below writes one instead.
                            MainWindow.ReadIniFile(Path.Combine(MainWindow.telemetryDirectory2022, "TeamTelemetry.ini"));
                            // File.Copy throws an IOException if the target already exists or the
                            // source is missing; either case skips the rest of the migration.
                            File.Copy(Path.Combine(MainWindow.telemetryDirectory2022, "Default_TT2022.ttSettings"), Path.Combine(MainWindow.telemetryDirectory, "Default_TT2023.ttSettings"));
                            MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": Default_TT2022.ttSettings copied to Default_TT2023.ttSettings");

                            MainWindow.WriteIniFile();

                            MessageBox.Show("Old Tt2022 settings imported.");
                            MainWindow.TT_TrackDescriptionImport = 0;
                        }
                        catch (IOException iex)
                        {
                            Console.WriteLine(iex.Message);
                        }
                    }
                }

                if (!File.Exists(MainWindow.pathMeas2))
                {
                    using FileStream fs = File.Create(MainWindow.pathMeas2);
                }

                // After a migration this branch reads back the ini just written; without either
                // file it writes defaults from the current field values.
                if (!File.Exists(MainWindow.telemetryIni))
                {
                    MainWindow.WriteIniFile();
                    MainWindow.TT_TrackDescriptionImport = 0;
                }
                else
                {
                    try
                    {
                        MainWindow.ReadIniFile(MainWindow.telemetryIni);
                    }
                    catch
                    {
                        MessageBox.Show("Can't read TeamTelemetry-Ini.\nPlease contact TeamAdmin.");
                    }
                }

                if (!Directory.Exists(MainWindow.pathStreamLabs) && MainWindow.pStreamLabs == true)
                {
                    Directory.CreateDirectory(MainWindow.pathStreamLabs);
                }

                if (!File.Exists(MainWindow.telemetryCareerSeasonIDTable))
                {
                    File.Create(MainWindow.telemetryCareerSeasonIDTable).Dispose();
                }

                (sender as BackgroundWorker).ReportProgress(progress);
                Thread.Sleep(200);

                this.Dispatcher.Invoke(() =>
                    {
                        progress = 20;
                    // The offline flag comes from the ini read above, so this check must stay
                    // after ReadIniFile.
                    if (!MainWindow.pOffline)
                    {
                        tb_splashText.Content = "Reading Changelog / Checking Updates ...";
                    }
                } );
                if (!MainWindow.pOffline)
                {
                    // Starts the download without awaiting it; changeLogLinesString is filled in
                    // later, when the request finishes.
                    changeLogTextRead();
                }

                Thread.Sleep(200);

                if (!MainWindow.pOffline)
                {
                    MainWindow.windowPreferences.Tt_GetVersionNumber();
                }

                // Prepare connString for Database - after reading settings
                MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";

                if (MainWindow.pOffline)
                {
                    // Answering Yes only clears the flag for this session; the login check below
                    // then runs as if online.
                    if (MessageBox.Show("Your are in Offline-mode. Do you want to enable it again?", "TeamTelemetry Decision", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    MainWindow.pOffline = false;
                }

            });

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(180);

            this.Dispatcher.Invoke(() =>
                {
                    progress = 30;
                if (!MainWindow.pOffline)
                {
                    tb_splashText.Content = "Connection to Team Telemetry Services";
                }
            });

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(180);

            bool successTeamServices = false;
            this.Dispatcher.Invoke(() =>
            {
                progress = 30;

                // A ttId of 0 skips the login check, and the retry block below then also does
                // nothing.
                if (!MainWindow.pOffline && MainWindow.ttId != 0)
                {
                    int conSuccessTeamServices = MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey);

                    // checkUserPW results handled here: 1 success, 2 timeout, 3 bad credentials;
                    // any other value is treated as no connection. Results 2 and other values
                    // switch to the alternative host so the retry below tries a different server.
                    if (conSuccessTeamServices == 1)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";
                        successTeamServices = true;
                        MainWindow.userIds = MainWindow.GetUserList();
                        MainWindow.checkUserStatus();
                    }
                    else if (conSuccessTeamServices == 2)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout. Trying again...";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": No connection to " + MainWindow.TThost);
                        MainWindow.TThost = MainWindow.TThostAbout;
                        // The connection string is rebuilt because it embeds the host just
                        // replaced.
                        MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";
                    }
                    else if (conSuccessTeamServices == 3)
                    {
                        tb_splashText.Content = "User Id / password invalid.";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid. First Try.");
                    }
                    else
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  No connection. Trying again...";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": No connection to " + MainWindow.TThost);
                        MainWindow.TThost = MainWindow.TThostAbout;
                        MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";
                    }
                }

            });

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(500);

            // Second attempt, against the alternative host after a timeout or failure, or the same
            // host after bad credentials; a final failure here offers offline mode.
            if (!successTeamServices)
            {
                this.Dispatcher.Invoke(() =>

                {
                    progress = 30;

                if (!MainWindow.pOffline && MainWindow.ttId != 0)
                {
                    int conSuccessTeamServices = MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey);
                    if (conSuccessTeamServices == 1)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";

                        successTeamServices = true;

                        MainWindow.userIds = MainWindow.GetUserList();
                    }
                    else if (conSuccessTeamServices == 2 || conSuccessTeamServices == 0)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout.";
                        if (MessageBox.Show("=======\nAlert\n\nYour are not able to connect to TeamTelemetry Services. " + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                        {
                            MainWindow.pOffline = true;
                        }
                    }
                    else if (conSuccessTeamServices == 3)
                    {
                        tb_splashText.Content = "User Id / password invalid.";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid");
                        if (MessageBox.Show("=======\nAlert\n\nYour UserId / Password is incorrect.\nYou can contact TeamAdmin or create a new UserId in Options\n\n" + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                        {
                            MainWindow.pOffline = true;
                        }
                    }
                }

                } );
            }

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(400);

            this.Dispatcher.Invoke(() =>
            {
                tb_splashText.Content = "Loading settings";
                progress = 40;
                // Settings are loaded after the login step, so they reflect the final online or
                // offline state.
                MainWindow.pathSettings = System.IO.Path.Combine(MainWindow.telemetryDirectory, "Default_TT2023.ttSettings");
                MainWindow.LoadSettingsFromFile(MainWindow.pathSettings, true);
            });

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(200);

            progress = 99;

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(100);

            // The web version is cut from a fixed slot: characters 8 to 15 of the changelog. A
            // string shorter than 16 characters would make Substring throw. If the download has
            // not finished, the string is still empty and this step is skipped.
            if (changeLogLinesString.Length >= 16)
            {
                MainWindow.versionWeb = changeLogLinesString.Substring(8, 8);
                MainWindow.changeLogText = changeLogLinesString;
            }

            progress = 100;

            (sender as BackgroundWorker).ReportProgress(progress);

            if (!homepageConnectSuccess && homepageConnectErrorMsg != "")
            {
                // Toggles between homepage entries 0 and 1; the change only takes effect on the
                // next start, when the changelog URL is built again.
                if (MessageBox.Show("Error: " + homepageConnectErrorMsg + "\n\nYou have no access to information for Updates, ChangeLogs, etc.\n\nShall I switch to an alternative homepage for next start?\n\n(You have to restart TeamTelmetry by yourself)", "TeamTelemetry", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    if (MainWindow.TThomepage == 0)
                    { MainWindow.TThomepage = 1; }
                    else 
                    { MainWindow.TThomepage = 0; }
            }
        }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            spl_progressBar.Value = e.ProgressPercentage;
            // Reaching 100 is the signal to hand over to the main window; it is created before the
            // splash closes, so the application never has zero open windows.
            if (spl_progressBar.Value == 100)
            {
                MainWindow mainWindow = new MainWindow();
                Close();
                mainWindow.Show();
            }
        }

        /// <summary>
        /// async void: callers cannot await it or see its exceptions; the result is stored in the
        /// static field when it arrives.
        /// </summary>
        private static async void changeLogTextRead()
        {
            changeLogLinesString = await DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2023/changelog.txt");
        }

        private static async Task<string> DownloadPage(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (var r = await client.GetAsync(new Uri(url)))
                {
                    var result = await r.Content.ReadAsStringAsync();
                    homepageConnectSuccess = true;
                    return result;
                }
            }
            catch (Exception e)
            {
                // On failure the error text is also stored as the changelog, so a long enough
                // message passes the length check and feeds the version slice.
                return homepageConnectErrorMsg = "Can't read information from TeamTelemetry homepage!\nReason: " + e.Message;
            }
        }
    }
}
