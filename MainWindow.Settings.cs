using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Paths, settings (p*), counters, the ini file, the .ttSettings files and the debug output.
    /// </summary>
    public partial class MainWindow
    {
        // Paths: SplashScreen sets them from telemetryDirectory before anything reads them.
        public static string telemetryDirectory = "";
        public static string telemetryDirectory2023 = "";
        public static string telemetryIni = "";
        public static string pathMeasString = "";
        public static string pathMeas2 = "";
        public static string pathResultString = "";
        public static string pathSetupString = "";
        public static string pathStrategyString = "";
        public static string pathStreamLabs = "";
        public static string pathTracks = "";
        public static string pathSettings = "";
        public static string debugfile = "";
        /// <summary>
        /// Target of the update download; set in BtnUpdateClick and read again when it completes.
        /// </summary>
        public static string filename = "";

        public static string teamtelemetry_version = "";
        public static string versionWeb = "";
        public static string changeLogText = "";

        // Counters kept in the ini file.
        public static int TT_AppStarted = 0;
        public static int TT_Crashes = 0;
        /// <summary>
        /// Whole metres driven by the player (the receiver adds them).
        /// </summary>
        public static long TT_DistanceDriven = 0;
        public static int TT_SurveyDone = 0;
        public static int TT_TrackDescriptionImport = 0;
        /// <summary>
        /// Index into homepageSelection; SplashScreen toggles it between 0 and 1.
        /// </summary>
        public static int TThomepage = 0;

        // Run-time states, not saved.
        public static bool patched = false;
        public static bool reset_btn = false;
        public static bool pImportPrevVersion = false;
        public static bool pStats = false;
        public static bool pVehicleStatus = false;
        public static bool pBestLapTimings = false;
        public static bool pStreamWindow = false;
        public static bool pDebugWindow = false;
        public static bool pRaceTableTiming = false;
        public static int displayTabCycle = 0;
        public static int tab8WindowCounter = 0;
        public static int tabRivalWindowCounter = 0;
        public static int tabStrategyWindowCounter = 0;
        public static int posx_old = 0;
        public static int posy_old = 0;
        public static DispatcherTimer dispatcherTimer;
        public static double pref_cmb_sideWindowSize = 0;
        public static double pref_cmb_SideWidget3 = 0;
        public static double pref_cmb_SideWidget4 = 0;

        // Settings kept in the ini file (read before the settings file).
        public static bool pOffline = false;
        public static bool pDebugInfo = false;
        public static bool pStreamLabs = false;

        // Settings kept in the .ttSettings file.
        public static int pLanguage = 0;
        public static bool pDatabase = false;
        public static bool pMeasurement = false;
        public static bool pZipMeasurement = true;
        public static bool pMultiSQL = false;
        public static bool pMultiSQLAuto = false;
        public static bool pAutoSaveResult = false;
        public static bool pJsonExport = false;
        public static bool pHallUpload = false;
        public static bool pRacingHub = false;
        public static bool pPitStopSim = false;
        public static bool pOnlineDatabase = false;
        public static string pOnlineDatabaseHost = "localhost";
        public static string pOnlinePort = "3306";
        public static string pOnlineUsername = "";
        public static string pOnlinePassword = "";
        public static string pOnlineDatabaseDatabase = "";
        public static int pOnlineFreq = 0;
        public static string pOnlineSessionName = "";
        public static string pDriversName = "";
        public static string pDriversAbrName = "";
        public static string pDriversNameLong = "";
        public static string pTeamName = "";
        public static string pTeamCarName = "";
        public static string pMultiFilter = "";
        public static string pMultiPlayerCreator = "";
        public static bool pTakeOver = false;
        public static bool pTakeColor = false;
        public static bool pTakeColorTeammate = false;
        public static bool pTeamColorOverwrite = false;
        /// <summary>
        /// RGB only (24 bits); the alpha is added as FF where it is used.
        /// </summary>
        public static int pTeamColorHEX = 0;
        public static bool pTeamLogo = false;
        public static Uri pTeamLogoUri = new Uri("\\Images\\Logos\\Logo_Team33.png", UriKind.Relative);
        public static bool pDisplayInGameWindow = false;
        public static bool pWidget0 = false;
        public static bool pWidget1 = false;
        public static bool pWidget2 = false;
        public static bool pWidget3 = false;
        public static bool pWidget4 = false;
        public static bool pWidget5 = false;
        public static double pWidget0X = 0, pWidget0Y = 0, pWidget0Size = 300;
        public static double pWidget1X = 0, pWidget1Y = 0, pWidget1Size = 300;
        public static double pWidget2X = 0, pWidget2Y = 0, pWidget2Size = 300;
        public static double pWidget3X = 0, pWidget3Y = 0, pWidget3Size = 300;
        public static double pWidget4X = 0, pWidget4Y = 0, pWidget4Size = 300;
        public static double pWidget5X = 0, pWidget5Y = 0, pWidget5Size = 300;
        /// <summary>
        /// One of W4_Layouts.
        /// </summary>
        public static string pW4Selection = "Legacy";
        /// <summary>
        /// Whole percent, 0 to 100.
        /// </summary>
        public static int pW4Opacity = 100;
        public static bool pW1RaceDisabled = false;
        public static bool pW2Interval = false;
        public static bool pW2LastLapTimes = false;
        public static bool pW2Penalty = false;
        public static bool pW2TyreWear = false;
        public static bool pW2Stops = false;
        public static bool pW2PositionChange = false;
        public static bool pW2PositionOnly = false;
        /// <summary>
        /// 1 wear, 2 laps, 3 the third radio button of the widget 2 tyre column.
        /// </summary>
        public static int pW2TyreWearSelect = 1;
        public static int pW2Update = 62;
        public static bool pClockOn = false;
        /// <summary>
        /// 0 day time, 1 real time.
        /// </summary>
        public static int pClockOnType = 0;
        public static bool pTimeRemain = false;
        public static double pDrFactor1 = 1;
        /// <summary>
        /// Hot keys (keys of cycleInfoButtonDic); 0 is none.
        /// </summary>
        public static int pButton1 = 0;
        public static int pButton2 = 0;
        public static int pButtonRivalNext = 0;
        public static int pButtonRivalPrev = 0;
        public static int pButtonGIW = 0;
        public static string pSideTableFontPath = "Arial Rounded MT Bold";
        public static double pSideTableFontSize = 20;
        public static int pStatFontSize = 12;
        public static int pStreamLabsCycle = 900;
        public static int pVehicleStatusTask = 11;
        public static bool pLastLapDelta = false;
        public static bool pLiveTimingDelta = false;
        public static bool pLiveTimeColors = false;
        public static bool pWarningsFilter = false;
        public static double pRaceControlEpmMin = 0;
        public static double pRaceControlEpmMax = 13000;
        public static double pRaceControlAppMin = 0;
        public static double pRaceControlAppMax = 100;
        public static int pRainSectionBeginThd = 50;
        public static int pRainSectionEndThd = 50;
        public static int pTyreSectionBeginThd = 50;
        public static int pTyreSectionEndThd = 70;
        // Tabs of the analysis window (pTab*) and of its race view (pTabR*).
        public static bool pTabRaceTrack = true, pTabStrategy = true, pTabSetup = true, pTabQBest = true, pTabRaceLive = true, pTabVehicleStatus = true, pTabRival = true, pTabCareer = true, pTabRacePrep = true, pTabStatistics = true;
        public static bool pTabRRaceTrack = true, pTabRStrategy = true, pTabRSetup = true, pTabRQBest = true, pTabRRaceLive = true, pTabRVehicleStatus = true, pTabRRival = true, pTabRCareer = true, pTabRRacePrep = true, pTabRStatistics = true;

        /// <summary>
        /// Members kept in the ini file, by name: counters, the switches read before the settings
        /// file, the team services account and host and the best friend chosen in Options (D) and
        /// the UDP port and copy targets (T).
        /// </summary>
        static readonly string[] iniNames =
        {
            "TT_AppStarted", "TT_Crashes", "TT_DistanceDriven", "TT_SurveyDone", "TT_TrackDescriptionImport", "TThomepage",
            "pOffline", "pDebugInfo", "pStreamLabs", "pathMeasString", "pathDatabaseFile",
            "TThost", "port", "username", "mysql_password", "database", "ttId", "ttKey", "ttPW", "ttBestFriend",
            "udp_listening_port_final", "udp_copy_active1", "udp_copy_address1", "udp_copy_port1",
            "udp_copy_active2", "udp_copy_address2", "udp_copy_port2",
            "udp_copy_active2Fanalab", "udp_copy_address2Fanalab", "udp_copy_port2Fanalab"
        };

        /// <summary>
        /// p* members that are run-time states or live in the ini file, so not in .ttSettings.
        /// </summary>
        static readonly string[] notSettings = { "pStats", "pVehicleStatus", "pBestLapTimings", "pStreamWindow", "pDebugWindow", "pRaceTableTiming", "pImportPrevVersion", "pOffline", "pDebugInfo", "pStreamLabs", "pTab" };

        /// <summary>
        /// Every p* setting field (p followed by a capital) of a type that a line can hold.
        /// </summary>
        static IEnumerable<string> SettingNames() =>
            typeof(MainWindow).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.Name.Length > 1 && f.Name[0] == 'p' && char.IsUpper(f.Name[1]) && !f.IsLiteral && !f.IsInitOnly && !notSettings.Contains(f.Name)
                            && (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType == typeof(Uri)))
                .Select(f => f.Name);

        /// <summary>
        /// Writes one "name=value" line for each named static field that exists.
        /// </summary>
        static void WriteValues(string path, IEnumerable<string> names)
        {
            var lines = names.Select(n => typeof(MainWindow).GetField(n, BindingFlags.Public | BindingFlags.Static))
                .Where(f => f != null)
                .Select(f => f.Name + "=" + Convert.ToString(f.GetValue(null), CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// Sets each static field named by a "name=value" line, if the name is one of names. An
        /// unknown name is skipped; a value that does not fit the field's type throws.
        /// </summary>
        static void ReadValues(string path, IEnumerable<string> names)
        {
            var allowed = new HashSet<string>(names);
            foreach (string line in File.ReadAllLines(path))
            {
                int pos = line.IndexOf('=');
                if (pos < 1 || !allowed.Contains(line.Substring(0, pos)))
                    continue;
                FieldInfo f = typeof(MainWindow).GetField(line.Substring(0, pos), BindingFlags.Public | BindingFlags.Static);
                if (f == null)
                    continue;
                string value = line.Substring(pos + 1);
                f.SetValue(null, f.FieldType == typeof(Uri) ? new Uri(value, UriKind.RelativeOrAbsolute) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Reads the ini file at path into the members it names.
        /// </summary>
        public static void ReadIniFile(string path)
        {
            ReadValues(path, iniNames);
        }

        /// <summary>
        /// Writes the ini members to telemetryIni.
        /// </summary>
        public static void WriteIniFile()
        {
            WriteValues(telemetryIni, iniNames);
        }

        /// <summary>
        /// Loads the p* settings from a .ttSettings file. A missing file leaves the settings as
        /// they are. Unless silent, the user is told of a missing or unreadable file.
        /// </summary>
        public static void LoadSettingsFromFile(string path, bool silent)
        {
            if (!File.Exists(path))
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Settings file not found: " + path);
                if (!silent) MessageBox.Show("Can't find settings file " + path, "TeamTelemetry");
                return;
            }
            try
            {
                ReadValues(path, SettingNames());
                SimpleDebugText(DateTime.Now.ToString() + ": Settings loaded from " + path);
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't load settings from " + path + ": " + ex.Message);
                if (!silent) MessageBox.Show("Can't load settings from " + path + "\n" + ex.Message, "TeamTelemetry");
            }
        }

        /// <summary>
        /// Saves the p* settings to a .ttSettings file. Unless silent, the user is told the result.
        /// </summary>
        public static void SaveSettingsToFile(string path, bool silent)
        {
            try
            {
                WriteValues(path, SettingNames());
                SimpleDebugText(DateTime.Now.ToString() + ": Settings saved to " + path);
                if (!silent) MessageBox.Show("Settings saved to " + path, "TeamTelemetry");
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't save settings to " + path + ": " + ex.Message);
                if (!silent) MessageBox.Show("Can't save settings to " + path + "\n" + ex.Message, "TeamTelemetry");
            }
        }

        /// <summary>
        /// Appends a line to the debug file when pDebugInfo is on.
        /// </summary>
        public static void SimpleDebugText(string text)
        {
            if (pDebugInfo)
                SimpleDebugTextIgnore(text);
        }

        /// <summary>
        /// Appends a line to the debug file whatever pDebugInfo says.
        /// </summary>
        public static void SimpleDebugTextIgnore(string text)
        {
            File.AppendAllText(debugfile, text + Environment.NewLine);
        }

        /// <summary>
        /// Adds a line to the debug log list of the preferences window.
        /// </summary>
        public static void debugLog(string text)
        {
            windowPreferences.lb_debugLog.Items.Add(text);
        }

        /// <summary>
        /// Shows a line in the main window's debug list and writes it to the debug file.
        /// </summary>
        public static void DebugText(string text)
        {
            if (Application.Current.MainWindow is MainWindow main)
                main.lb_debugText.Items.Add(text);
            SimpleDebugText(text);
        }
    }
}
