/*
 * Runs the startup sequence behind a splash window and then opens the main window. A background
 * worker walks through fixed stages: path setup, directory and file creation, ini import or load,
 * changelog download, two login attempts against the team service, settings and database load, and
 * a final homepage question. Most work is pushed onto the UI thread through Dispatcher.Invoke and
 * writes static fields on MainWindow that later code reads. The local progress value is set inside
 * those delegates and reported afterwards. The main window opens only when progress reaches 100.
 */
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Net.Http;
using System.Net.NetworkInformation;
using static System.Net.Mime.MediaTypeNames;

namespace TeamTelemetry_F1_2023
{
    public partial class SplashScreen : Window
    {
        /// <summary>
        /// Holds the downloaded changelog text, or the error message from DownloadPage when the
        /// download failed. worker_DoWork reads it near the end to derive versionWeb.
        /// </summary>
        public static string changeLogLinesString = "";
        public static string aboutLinesString = "";
        public static List<string> changeLogLines = new List<string>();
        /// <summary>
        /// Second download of changeLogTextRead. It gets the same error text as the changelog field
        /// when its request fails.
        /// </summary>
        public static string newsTxt = "";
        /// <summary>
        /// Set to true by any successful DownloadPage call and never reset here. One good download
        /// is enough to suppress the homepage question at the end of worker_DoWork.
        /// </summary>
        public static bool homepageConnectSuccess = false;
        /// <summary>
        /// Empty until a download fails. It then keeps the message of the most recent failure.
        /// </summary>
        public static string homepageConnectErrorMsg = "";

        public SplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the worker only after the window has rendered, so the splash is visible while
        /// startup runs. WorkerReportsProgress must be true, or every ReportProgress call in
        /// worker_DoWork throws InvalidOperationException.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            var worker = new BackgroundWorker();

            worker.WorkerReportsProgress = true;
            worker.DoWork += worker_DoWork;
            worker.ProgressChanged += worker_ProgressChanged;

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Copies only the top-level files of source, overwriting files of the same name in target.
        /// Subdirectories are not copied. A missing source directory makes GetFiles throw
        /// DirectoryNotFoundException, which the import block catches as an IOException.
        /// </summary>
        private void CopyFiles(DirectoryInfo source, DirectoryInfo target)
        {
            // Check if the target directory exists, if not, create it.
            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }
        }

        /// <summary>
        /// Runs on the worker thread. UI controls and MainWindow state are touched inside
        /// Dispatcher.Invoke, which blocks until the delegate has run on the UI thread. The local
        /// progress is captured by those delegates, so a value set inside one is what the following
        /// ReportProgress sends.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {

            int progress = 0;

            // The short sleeps pace the stages so each status text and progress step is visible
            // before the next one.
            Thread.Sleep(180);
            (sender as BackgroundWorker).ReportProgress(progress);

            Dispatcher.Invoke(() =>
            {
                progress = 5;
                tb_splashText.Content = "Starting TeamTelemetry";
            });

            Thread.Sleep(180);
            (sender as BackgroundWorker).ReportProgress(progress);

            // All file, ini and network work in this delegate runs on the UI thread. Progress
            // reported inside it is only handled after the delegate returns.
            Dispatcher.Invoke(() =>
            {
                tb_splashText.Content = "Loading TeamTelemetry.ini";

                progress = 10;


                // Every other path below is built from this per-user folder, so it must be set
                // first.
                MainWindow.telemetryDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2024";

                // Specify the target directory

                MainWindow.telemetryIni = MainWindow.telemetryDirectory + "\\TeamTelemetry.ini";
                MainWindow.pathMeasString = MainWindow.telemetryDirectory + "\\Measurements";
                MainWindow.pathResultString = MainWindow.telemetryDirectory + "\\Results";
                MainWindow.pathSetupString = MainWindow.telemetryDirectory + "\\Setups";
                MainWindow.pathStrategyString = MainWindow.telemetryDirectory + "\\Strategy";
                MainWindow.pathTracks = MainWindow.telemetryDirectory + "\\Tracks";
                MainWindow.pathDatabase = MainWindow.telemetryDirectory + "\\Database";
                MainWindow.pathStreamLabs = MainWindow.telemetryDirectory + "\\StreamLabs";

                MainWindow.pathMeas2 = Path.Combine(MainWindow.telemetryDirectory, "MultiplayerSessionID.csv");
                MainWindow.telemetryCareerSeasonIDTable = MainWindow.telemetryDirectory + "\\CareerSeasonIDTable.csv";
                // Previous year's folder, used only by the import below when no current ini exists
                // yet.
                MainWindow.telemetryDirectory2023 = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\TeamTelemetry_2023";


                MainWindow.debugfile = Path.Combine(MainWindow.telemetryDirectory, "debug.txt");

                MainWindow.teamtelemetry_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                // Creates the base folder when missing and logs it. The folder must exist before
                // the debug file below can be created in it.
                if (!Directory.Exists(MainWindow.telemetryDirectory))
                {
                    string userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                    var access = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).GetAccessControl();
                    Directory.CreateDirectory(MainWindow.telemetryDirectory);

                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": The directory was created successfully at " + MainWindow.telemetryDirectory);

                }
                // Options' "New Database" makes this folder the current directory.
                Directory.CreateDirectory(MainWindow.pathDatabase);
                // CreateDirectory does nothing when the folder already exists, so these calls run
                // on every start.
                Directory.CreateDirectory(MainWindow.pathResultString);

                if (!File.Exists(MainWindow.debugfile)) //Only start after start
                {
                    using (StreamWriter sw = File.CreateText(MainWindow.debugfile))
                    {
                        string s = DateTime.Now.ToString() + ": TeamTelemetry started (1st Start) - Version " + MainWindow.teamtelemetry_version;
                        sw.WriteLine(s);
                    }
                }

                MainWindow.pDebugInfo = true;
                // The debug flag is switched on before this line, so every start is logged with
                // the assembly version.
                MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry started - Version " + MainWindow.teamtelemetry_version + " ============");

                (sender as BackgroundWorker).ReportProgress(progress);
                Thread.Sleep(100);

                // Import happens only when no current ini exists and the previous folder is
                // present. File.Copy does not overwrite and throws IOException (including file or
                // directory not found) at the first missing source or existing target. The
                // remaining steps are then skipped and pImportPrevVersion stays false.
                if (!File.Exists(MainWindow.telemetryIni))
                {
                    MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": TeamTelemetry.ini is not existing.");

                    if (Directory.Exists(MainWindow.telemetryDirectory2023))
                    {
                        try
                        {
                            // Copy the file
                            File.Copy(Path.Combine(MainWindow.telemetryDirectory2023, "TeamTelemetry.ini"), Path.Combine(MainWindow.telemetryDirectory, "TeamTelemetry.ini"));
                            // Reads the copied ini immediately so the values written back by
                            // WriteIniFile below are the imported ones.
                            MainWindow.ReadIniFile(MainWindow.telemetryIni);
                            File.Copy(Path.Combine(MainWindow.telemetryDirectory2023, "Default_TT2023.ttSettings"), Path.Combine(MainWindow.telemetryDirectory, "Default_TT2024.ttSettings"));
                            MainWindow.SimpleDebugTextIgnore(DateTime.Now.ToString() + ": Default_TT2023.ttSettings copied to Default_TT2024.ttSettings");
                            File.Copy(Path.Combine(MainWindow.telemetryDirectory2023, "MultiplayerSessionID.csv"), Path.Combine(MainWindow.telemetryDirectory, "MultiplayerSessionID.csv"));


                            // Copy Tracks

                            DirectoryInfo diSource = new DirectoryInfo(Path.Combine(MainWindow.telemetryDirectory2023, "Tracks"));
                            DirectoryInfo diTarget = new DirectoryInfo(Path.Combine(MainWindow.telemetryDirectory, "Tracks"));

                            CopyFiles(diSource, diTarget);

                            // Counters are reset before WriteIniFile, so the imported ini starts
                            // with zero starts and crashes.
                            MainWindow.TT_AppStarted = 0;
                            MainWindow.TT_Crashes = 0;
                            MainWindow.WriteIniFile();

                            MainWindow.pImportPrevVersion = true;

                        }
                        catch (IOException iox)
                        {
                            Console.WriteLine(iox.Message);
                        }
                    }
                }

                (sender as BackgroundWorker).ReportProgress(progress);
                Thread.Sleep(100);

                // Creates an empty file; the using block releases the handle at once.
                if (!File.Exists(MainWindow.pathMeas2))
                {
                    using (File.Create(MainWindow.pathMeas2))
                    {
                    }
                }

                // Still no ini means a fresh install or an import that failed before its first
                // copy, so defaults are written. Otherwise the ini is read, a second time after a
                // successful import. A read failure only shows a message and startup continues.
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
                        System.Windows.MessageBox.Show("Can't read TeamTelemetry-Ini.\nPlease contact TeamAdmin.");
                    }
                }

                // Depends on pStreamLabs, which is only known after the ini has been read above.
                if (!Directory.Exists(MainWindow.pathStreamLabs) && MainWindow.pStreamLabs)
                {
                    Directory.CreateDirectory(MainWindow.pathStreamLabs);
                }

                // Empty file created and its stream disposed so the path is not left locked.
                if (!File.Exists(MainWindow.telemetryCareerSeasonIDTable))
                {
                    FileStream fs = File.Create(MainWindow.telemetryCareerSeasonIDTable);
                    fs.Dispose();
                }


                (sender as BackgroundWorker).ReportProgress(progress);
                Thread.Sleep(100);

                // This Invoke is called from the UI thread itself, so it runs synchronously in
                // place.
                Dispatcher.Invoke(() =>
                {
                    progress = 20;
                    if (!MainWindow.pOffline)
                        tb_splashText.Content = "Reading Changelog / Checking Updates ...";
                });

                // changeLogTextRead is async void. It returns at its first await, and the
                // downloads finish later into the static fields.
                if (!MainWindow.pOffline) changeLogTextRead();

                Thread.Sleep(100);
                (sender as BackgroundWorker).ReportProgress(progress);

                Thread.Sleep(100);

                if (!MainWindow.pOffline)
                    MainWindow.windowPreferences.Tt_GetVersionNumber();

                // Built from ini values. It is rebuilt below when the host falls back to
                // TThostAbout.
                MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";


                if (MainWindow.pOffline)
                {
                    // Only flips the stored flag. The message asks for a manual restart for the
                    // choice to take effect.
                    if (System.Windows.MessageBox.Show("Your are in Offline-mode. Do you want to enable it again?" + "\n\nPlease restart TeamTelemetry after your decision manually.", "TeamTelemetry Decision", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        MainWindow.pOffline = false;
                }

            });

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(100);


            Dispatcher.Invoke(() =>
            {
                progress = 30;
                if (!MainWindow.pOffline)
                    tb_splashText.Content = "Connection to Team Telemetry Services";
            });

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(100);

            // Set inside the UI delegates and read back on the worker thread after Invoke returns.
            bool successTeamServices = false;

            Dispatcher.Invoke(() =>
            {
                progress = 30;
                // First attempt, skipped when offline or without an id. Result codes as handled: 1
                // success, 2 timeout, 3 bad credentials, 4 upload of the unique id when id, key
                // and password are all positive. Any other value falls back to TThostAbout like a
                // timeout, with the connection string rebuilt for it.
                if (!MainWindow.pOffline && MainWindow.ttId > 0)
                {
                    int success = MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey);

                    if (success == 1)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";
                        successTeamServices = true;
                        MainWindow.userIds = MainWindow.GetUserList();
                        MainWindow.checkUserStatus();
                    }
                    else if (success == 2)
                    {
                        tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout. Trying again...";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": No connection to " + MainWindow.TThost);
                        MainWindow.TThost = MainWindow.TThostAbout;
                        MainWindow.connString = "Server=" + MainWindow.TThost + ";Database=" + MainWindow.database + ";port=" + MainWindow.port + ";User Id=" + MainWindow.username + ";password=" + MainWindow.mysql_password + ";SslMode=Preferred";
                    }
                    else if (success == 3)
                    {
                        tb_splashText.Content = "User Id / password invalid.";
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid. First Try.");
                    }
                    else if (success == 4)
                    {
                        if (MainWindow.ttId > 0 && MainWindow.ttKey > 0 && MainWindow.ttPW > 0)
                        {
                            MainWindow.uploadUniqueID();
                        }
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
            Thread.Sleep(100);

            // Second attempt runs after any first result except 1, including 3 and 4. After a
            // timeout it uses the fallback host set above.
            if (!successTeamServices && !MainWindow.pOffline)
            {
                Dispatcher.Invoke(() =>
                {
                    progress = 30;

                    if (!MainWindow.pOffline && MainWindow.ttId > 0)
                    {
                        
                        // Here 2 and 0 ask about offline mode. Any code other than 1, 2, 0 and 4
                        // is treated like invalid credentials. Unlike the first attempt, success
                        // here does not call checkUserStatus.
                        int success = MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey);

                        if (success == 1)
                        {
                            tb_splashText.Content = "Connection to TeamTelemetry Services.  Successful.";
                            successTeamServices = true;
                            MainWindow.userIds = MainWindow.GetUserList();
                        }
                        else if (success == 2 || success == 0)
                        {
                            tb_splashText.Content = "Connection to TeamTelemetry Services.  Timeout.";

                            if (System.Windows.MessageBox.Show("=======\nAlert\n\nYour are not able to connect to TeamTelemetry Services. " + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                                MainWindow.pOffline = true;
                        }
                        else if (success == 3)
                        {
                            tb_splashText.Content = "User Id / password invalid.";
                            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid");

                            if (System.Windows.MessageBox.Show("=======\nAlert\n\nYour UserId / Password is incorrect.\nYou can contact TeamAdmin or create a new UserId in Options\n\n" + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                                MainWindow.pOffline = true;
                        }
                        else if (success == 4)
                        {
                            if (MainWindow.ttId > 0 && MainWindow.ttKey > 0 && MainWindow.ttPW > 0)
                            {
                                MainWindow.uploadUniqueID();
                            }
                        }
                        else
                        {
                            tb_splashText.Content = "User Id / password invalid.";
                            MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": TeamTelemetry Services Host " + MainWindow.TThost + " UserId / Password invalid");

                            if (System.Windows.MessageBox.Show("=======\nAlert\n\nYour UserId / Password is incorrect.\nYou can contact TeamAdmin or create a new UserId in Options\n\n" + MainWindow.TThost + " Do you want to go to Offline-mode?\n\nAlert\n=======", "TeamTelemetry Decision", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                                MainWindow.pOffline = true;
                        }
                    }
                });
            }

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(100);

            Dispatcher.Invoke(() =>
            {
                tb_splashText.Content = "Loading settings";

                progress = 40;

                // Settings always come from the current-year file name, which the import above
                // created by copying under a new name.
                MainWindow.pathSettings = Path.Combine(MainWindow.telemetryDirectory, "Default_TT2024.ttSettings");
                MainWindow.LoadSettingsFromFile(MainWindow.pathSettings, true);
                MainWindow.windowPreferences.ApplyFontAndLogo();

                // On an exception the error goes to the preferences list box, and the database
                // option and its checkbox are switched off.
                if (MainWindow.pDatabase)
                {
                    try
                    {
                        MainWindow.Datenbank_Laden();
                        MainWindow.Datenbank_Test();
                        // The list box is cleared only when MainWindow.patched is false and the
                        // database option is still on.
                        if (!MainWindow.patched && MainWindow.pDatabase) MainWindow.windowPreferences.lb_database.Items.Clear();
                    }
                    catch (Exception ex)
                    {
                        MainWindow.windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
                        MainWindow.pDatabase = false;
                        MainWindow.windowPreferences.pChk_Database.IsChecked = false;
                    }
                    // Both catch their own failure and switch the option off.
                    MainWindow.windowPreferences.pChk_Database.IsChecked = MainWindow.pDatabase;
                }

                if (MainWindow.pImportPrevVersion)
                {
                    // For imports, databasePatchLevel below 701 adds the note that the previous
                    // database cannot be used. At 701 or above, only the import notice is shown.
                    if (MainWindow.databasePatchLevel < 701)
                    {
                        System.Windows.MessageBox.Show("Previous TeamTelemetry 2023 settings imported." + "\n\nCan't use previous database. You have to create a new in Options/Database.", "Team Telemetry");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Previous TeamTelemetry 2023 settings imported.", "Team Telemetry");
                    }
                }

                // If unique ID is missing, generate one and upload it to the service
                if (MainWindow.ttId == 0 && !MainWindow.pOffline)
                {
                    // The id is generated before the upload call, so the upload has a non-zero
                    // ttId to send.
                    MainWindow.GenerateUniqueID();
                    MainWindow.uploadUniqueID();
                }

                // Looks up the stored name for this id. When it equals either of the two fixed
                // names and the app is online, updateNameUniqueID is called.
                string nameUser = MainWindow.getUserName(MainWindow.ttId.ToString());

                if ((nameUser == "HUNTER" || nameUser == "SCHUMACHER") && !MainWindow.pOffline)
                {
                    MainWindow.updateNameUniqueID();
                }
            });

            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(200);

            // Stays at 99 here because ProgressChanged opens the main window as soon as 100
            // arrives.
            progress = 99;
            (sender as BackgroundWorker).ReportProgress(progress);
            Thread.Sleep(100);

            // versionWeb is the 8 characters starting at index 8 of the changelog text. The text
            // may still be empty here if the download has not finished; a text shorter than 16
            // characters gives none.
            if (changeLogLinesString.Length >= 16)
            {
                MainWindow.versionWeb = changeLogLinesString.Substring(8, 8);
                // changeLogText is only replaced under the same length check. On a failed download
                // the field holds the error message, which also passes the check.
                MainWindow.changeLogText = changeLogLinesString;
            }

            // Reporting 100 makes ProgressChanged close the splash and open the main window. The
            // question below is then asked from the worker thread.
            progress = 100;
            (sender as BackgroundWorker).ReportProgress(progress);

            // homepageConnectSuccess is set by any successful download. The question is asked only
            // when a download has failed, none has succeeded and the app is online.
            if (homepageConnectSuccess == false && homepageConnectErrorMsg != "" && MainWindow.pOffline == false)
            {
                if (System.Windows.MessageBox.Show("Error: " + homepageConnectErrorMsg + "\n\nYou have no access to information for Updates, ChangeLogs, etc." + "\n\nShall I switch to an alternative homepage for next start?" + "\n\n(You have to restart TeamTelmetry by yourself)", "TeamTelemetry", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Toggles between homepage index 0 and 1. This index selects the base URL from
                    // homepageSelection on the next start.
                    if (MainWindow.TThomepage == 0)
                        MainWindow.TThomepage = 1;
                    else
                        MainWindow.TThomepage = 0;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. The main window is created, the
        /// splash closed and the main window shown only when the bar value reaches exactly 100.
        /// </summary>
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            spl_progressBar.Value = e.ProgressPercentage;

            if (spl_progressBar.Value == 100)
            {
                MainWindow mainWindow = new MainWindow();
                Close();
                mainWindow.Show();
            }
        }


        /// <summary>
        /// Downloads run one after the other: the news request starts only after the changelog has
        /// arrived or failed. Both use the base URL chosen by TThomepage.
        /// </summary>
        private static async void changeLogTextRead()
        {
            changeLogLinesString = await DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2024/changelog.txt");
            newsTxt = await DownloadPage(MainWindow.homepageSelection[MainWindow.TThomepage] + "/Team_2024/news.txt");
        }

        /// <summary>
        /// Each call uses a new HttpClient disposed afterwards. GetAsync does not throw on HTTP
        /// error status codes, so such a response body still counts as success. On any exception
        /// the message is stored and also returned, so callers receive it as page text.
        /// </summary>
        static async Task<string> DownloadPage(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    using (var r = await client.GetAsync(new Uri(url)))
                    {
                        string result = await r.Content.ReadAsStringAsync();
                        homepageConnectSuccess = true;
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                homepageConnectErrorMsg = "Can't read information from TeamTelemetry homepage!" + "\nReason: " + ex.Message;
                return homepageConnectErrorMsg;
            }
        }
    }
}
