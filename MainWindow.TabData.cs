using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The analysis window's shared state: lap statistics per car, the car setups, the track
    /// tables and maps, the selections of the tabs and the time formatting.
    /// </summary>
    public partial class MainWindow : Window
    {
        // ---- track tables ----
        /// <summary>
        /// One row per game track id: 0 race laps (0 = no race distance), 1 full name, 2 location,
        /// 3 not read, 4 nationality id of the flag (index into mFlag), 5 "1" when the game has the
        /// track, 6 short name (the name stored with laps in the databases, as mTrack).
        /// </summary>
        public static string[,] trackInformation =
        {
            { "58", "Albert Park Circuit", "Australia", "", "3", "1", "Melbourne" },
            { "53", "Circuit Paul Ricard", "France", "", "28", "1", "Paul Ricard" },
            { "56", "Shanghai International Circuit", "China", "", "15", "1", "Shanghai" },
            { "57", "Bahrain International Circuit", "Bahrain", "", "6", "1", "Sakhir (Bahrain)" },
            { "66", "Circuit de Barcelona-Catalunya", "Spain", "", "77", "1", "Catalunya" },
            { "78", "Circuit de Monaco", "Monaco", "", "53", "1", "Monaco" },
            { "70", "Circuit Gilles Villeneuve", "Canada", "", "13", "1", "Montreal" },
            { "52", "Silverstone Circuit", "Great Britain", "", "10", "1", "Silverstone" },
            { "67", "Hockenheimring", "Germany", "", "29", "0", "Hockenheim" },
            { "70", "Hungaroring", "Hungary", "", "35", "1", "Hungaroring" },
            { "44", "Circuit de Spa-Francorchamps", "Belgium", "", "7", "1", "Spa" },
            { "53", "Autodromo Nazionale Monza", "Italy", "", "41", "1", "Monza" },
            { "62", "Marina Bay Street Circuit", "Singapore", "", "72", "1", "Singapore" },
            { "53", "Suzuka International Racing Course", "Japan", "", "43", "1", "Suzuka" },
            { "58", "Yas Marina Circuit", "Abu Dhabi", "", "25", "1", "Abu Dhabi" },
            { "56", "Circuit of the Americas", "USA", "", "1", "1", "Texas" },
            { "71", "Autodromo Jose Carlos Pace", "Brazil", "", "9", "1", "Brazil" },
            { "71", "Red Bull Ring", "Austria", "", "4", "1", "Austria" },
            { "53", "Sochi Autodrom", "Russia", "", "67", "0", "Sochi" },
            { "71", "Autodromo Hermanos Rodriguez", "Mexico", "", "52", "1", "Mexico" },
            { "51", "Baku City Circuit", "Azerbaijan", "", "5", "1", "Baku (Azerbaijan)" },
            { "87", "Bahrain Outer Circuit", "Bahrain", "", "6", "1", "Sakhir Short" },
            { "0", "Silverstone Short Circuit", "Great Britain", "", "10", "1", "Silverstone Short" },
            { "0", "Circuit of the Americas Short", "USA", "", "1", "1", "Texas Short" },
            { "0", "Suzuka East Course", "Japan", "", "43", "1", "Suzuka Short" },
            { "55", "Hanoi Circuit", "Vietnam", "", "87", "0", "Hanoi" },
            { "72", "Circuit Zandvoort", "Netherlands", "", "22", "1", "Zandvoort" },
            { "63", "Autodromo Enzo e Dino Ferrari", "Italy", "", "41", "1", "Imola" },
            { "66", "Autodromo Internacional do Algarve", "Portugal", "", "64", "1", "Portimao" },
            { "50", "Jeddah Corniche Circuit", "Saudi Arabia", "", "69", "1", "Jeddah" },
            { "57", "Miami International Autodrome", "USA", "", "1", "1", "Miami" },
            { "50", "Las Vegas Strip Circuit", "USA", "", "1", "1", "Las Vegas" },
            { "57", "Lusail International Circuit", "Qatar", "", "65", "1", "Losail" }
        };

        /// <summary>
        /// Row index of trackInformation to its short name, for the tracks the game has.
        /// </summary>
        public static Dictionary<int, string> trackDict = Enumerable.Range(0, trackInformation.GetLength(0))
            .Where(i => trackInformation[i, 5] == "1").ToDictionary(i => i, i => trackInformation[i, 6]);

        /// <summary>
        /// The same rows as trackDict with their mTrack name.
        /// </summary>
        public static Dictionary<int, string> trackDictOld => trackDict.Keys.ToDictionary(i => i, i => mTrack[i]);

        /// <summary>
        /// Drawing settings per track id. A track's settings file sets scale (times ten) and
        /// offsets; raster is the step between drawn map points and must stay at least 1.
        /// </summary>
        public static short[] track_scale = Enumerable.Repeat((short)100, 33).ToArray();
        public static short[] track_x = new short[33];
        public static short[] track_y = new short[33];
        public static int[] track_raster = Enumerable.Repeat(1, 33).ToArray();
        public static double[] track_rotate = new double[33];
        public static bool[] track_flip = new bool[33];
        public static bool showTrackDesc;
        public static int zx_start, zy_start;
        public static double f_scale = 1.0;
        public static int f_raster = 1;

        /// <summary>
        /// The loaded track map (LoadTrack): lap distance, world X/Z and sector per point, the
        /// points turned by the track's rotation (…d), and the pit lane likewise.
        /// </summary>
        public static double[] dist1 = new double[100000];
        public static double[] trackX1 = new double[100000];
        public static double[] trackZ1 = new double[100000];
        public static double[] sector1 = new double[100000];
        public static double[] trackX1d = new double[100000];
        public static double[] trackZ1d = new double[100000];
        public static double[] distBox = new double[100000];
        public static double[] trackBoxX = new double[100000];
        public static double[] trackBoxY = new double[100000];
        public static double[] trackBoxXd = new double[100000];
        public static double[] trackBoxYd = new double[100000];

        // ---- drivers ----
        /// <summary>
        /// By driver id (0..299, see m_driverIdAbr): abbreviation, full name, telemetry setting and
        /// online name setting (indices into mYourTelemetry and mOnlineNames).
        /// </summary>
        public static string[] driverAbr = Enumerable.Repeat("", 300).ToArray();
        public static string[] driverName = Enumerable.Repeat("", 300).ToArray();
        public static int[] driverTelemetry = new int[300];
        public static int[] driverOnlineNames = new int[300];

        /// <summary>
        /// Default abbreviations of the game's drivers: the first three letters of the surname in
        /// mDriversNameModern.
        /// </summary>
        public static Dictionary<int, string> driverAbrModern => mDriversNameModern.ToDictionary(d => d.Key, d => d.Value.Split(' ').Last().Substring(0, 3).ToUpper());
        /// <summary>
        /// The player's driver id, set from the participants packet; until then 255, which no car
        /// gets (see m_driverIdAbr).
        /// </summary>
        public static int global_driverID = 255;

        /// <summary>
        /// The name kept for the car's driver, else the game's; "" for no car.
        /// </summary>
        public static string CarName(int car)
        {
            if (car >= 22)
                return "";
            string name = driverName[m_driverIdAbr[car]];
            return name != "" ? name : m_lastParticipants?.m_participants[car].m_name ?? "";
        }
        public static int counterDouplicates;
        public static string douplicatesString = "";

        /// <summary>
        /// The rival choice: car index and the previous one, and the cars offered (Idx = car index,
        /// in car order).
        /// </summary>
        public static int rivalPlayerIndex = 1;
        public static int rivalPlayerIndex_old;
        public static ObservableCollection<Driver> RivalNameItems = new ObservableCollection<Driver>();

        /// <summary>
        /// Final classification, by finishing position 1..22: name, abbreviation, position, the
        /// car index that finished there and the colours of the driver's line; finishSelectDriver
        /// is the position being edited.
        /// </summary>
        public static string[] finalDriverName = Enumerable.Repeat("", 23).ToArray();
        public static string[] finalDriverNameAbrv = Enumerable.Repeat("", 23).ToArray();
        public static int[] finalDriverPos = new int[23];
        public static int[] finalDriverCar = new int[23];
        public static SolidColorBrush[] driverColor = new SolidColorBrush[23];
        public static SolidColorBrush[] driverColorText = new SolidColorBrush[23];
        public static int finishNumDrivers;
        public static int finishSelectDriver;

        // ---- lap statistics ----
        /// <summary>
        /// Per lap (1..data_lap) of each car, by car index; laps are a byte in the game.
        /// </summary>
        public static int[] data_lap = new int[23];
        public static double[,] data_lapTime = new double[23, 256];
        public static double[,] data_s1 = new double[23, 256];
        public static double[,] data_s2 = new double[23, 256];
        public static double[,] data_s3 = new double[23, 256];
        public static int[,] data_invalid = new int[23, 256];
        public static double[,] data_topSpeed = new double[23, 256];
        public static int[,] data_tyres = new int[23, 256];
        public static double[,] data_tyresWear = new double[23, 256];
        public static double[,] data_fuel = new double[23, 256];
        public static double[,] data_ersDeployed = new double[23, 256];
        public static double[,] data_fullLoad = new double[23, 256];
        public static double[,] data_coasting = new double[23, 256];
        public static double[,] data_KPIsteer = new double[23, 256];

        /// <summary>
        /// Best and last lap and best sectors of each car, and the session's best lap and sectors
        /// (seconds).
        /// </summary>
        public static double[] temp_bestLap = new double[23];
        public static double[] temp_lastLap = new double[23];
        public static double[] temp_bestS1R = new double[23];
        public static double[] temp_bestS2R = new double[23];
        public static double[] temp_bestS3R = new double[23];
        public static double temp_FastestLapTime, temp_verybestS1R, temp_verybestS2R, temp_verybestS3R;

        /// <summary>
        /// Race table values. Stops and fuel are read by car index, the others by driver id.
        /// </summary>
        public static int[] data_stops = new int[22];
        public static double[] data_fuelAct = new double[22];
        public static float[] data_energy = new float[300];
        public static double[] data_tyreWearWorstLife = new double[300];
        public static int[] data_frontWingDamageL = new int[300];
        public static int[] data_frontWingDamageR = new int[300];
        public static int[] data_rearWingDamage = new int[300];
        public static int[] data_timePena = new int[300];
        public static int[] data_numWarnings = new int[300];
        public static int[] data_numCornerWarnings = new int[300];
        public static int[] data_numUnserverdDTPens = new int[300];
        public static int[] data_numUnserverdSGPens = new int[300];

        /// <summary>
        /// Tyre wear per compound of each car: laps, wear, sum, average, min and max.
        /// </summary>
        public static int[] data_tyreWearSoftLaps = new int[22], data_tyreWearMediumLaps = new int[22], data_tyreWearHardLaps = new int[22];
        public static int[] data_tyreWearInterLaps = new int[22], data_tyreWearWetLaps = new int[22], data_tyreWearSuperSoftLaps = new int[22];
        public static double[] data_tyreWearSoftWear = new double[22], data_tyreWearSoftSum = new double[22], data_tyreWearSoftAvrg = new double[22], data_tyreWearSoftMin = new double[22], data_tyreWearSoftMax = new double[22];
        public static double[] data_tyreWearMediumWear = new double[22], data_tyreWearMediumSum = new double[22], data_tyreWearMediumAvrg = new double[22], data_tyreWearMediumMin = new double[22], data_tyreWearMediumMax = new double[22];
        public static double[] data_tyreWearHardWear = new double[22], data_tyreWearHardSum = new double[22], data_tyreWearHardAvrg = new double[22], data_tyreWearHardMin = new double[22], data_tyreWearHardMax = new double[22];
        public static double[] data_tyreWearInterWear = new double[22], data_tyreWearInterSum = new double[22], data_tyreWearInterAvrg = new double[22], data_tyreWearInterMin = new double[22], data_tyreWearInterMax = new double[22];
        public static double[] data_tyreWearWetWear = new double[22], data_tyreWearWetSum = new double[22], data_tyreWearWetAvrg = new double[22], data_tyreWearWetMin = new double[22], data_tyreWearWetMax = new double[22];
        public static double[] data_tyreWearSuperSoftWear = new double[22], data_tyreWearSuperSoftSum = new double[22], data_tyreWearSuperSoftAvrg = new double[22], data_tyreWearSuperSoftMin = new double[22], data_tyreWearSuperSoftMax = new double[22];

        /// <summary>
        /// The laps of the driver shown in the statistics window, and that driver.
        /// </summary>
        public static ObservableCollection<RaceStats> raceStats = new ObservableCollection<RaceStats>();
        public static int drvIndex;
        public static int statsDriverIdx;

        // ---- car setups, by car index ----
        public static int[] frontWing = new int[22], rearWing = new int[22], onThrottle = new int[22], offThrottle = new int[22];
        public static float[] frontCamber = new float[22], rearCamber = new float[22], frontToe = new float[22], rearToe = new float[22];
        public static int[] frontSuspension = new int[22], rearSuspension = new int[22], frontAntiRollBar = new int[22], rearAntiRollBar = new int[22];
        public static int[] frontSuspensionHeight = new int[22], rearSuspensionHeight = new int[22], brakePressure = new int[22], brakeBias = new int[22], engineBraking = new int[22];
        public static float[] frontRightTyrePressure = new float[22], frontLeftTyrePressure = new float[22], rearRightTyrePressure = new float[22], rearLeftTyrePressure = new float[22];
        public static int[] ballast = new int[22];
        public static float[] fuelLoad = new float[22];
        public static string setupName = "";
        public static string setupComment = "";
        /// <summary>
        /// Track id of the loaded measurement.
        /// </summary>
        public static int setupTrackId;

        // ---- analysis window state ----
        /// <summary>
        /// Filter of the lap list: session, weekend and track (short name); 0 and "" mean "the
        /// current one".
        /// </summary>
        public static long dataSessionId;
        public static long dataWeekendId;
        public static string dataWeekendTrack = "";

        /// <summary>
        /// Redraw requests to the update loop. The timing tables start requested, so their first
        /// rows come with the saved columns (pLastLapDelta, pLiveTimingDelta).
        /// </summary>
        public static bool triggerNewLapTimePersonal, triggerNewLapTimeRival, triggerQLapTime, triggerRaceTable = true, triggerRivalSelection, triggerTabTable = true, triggerFinalClass;

        /// <summary>
        /// Tyre wear (%) and tyre lap thresholds of the pit window, for the widgets and the tab.
        /// </summary>
        public static int tyreThres1, tyreThresLap1, tyreThresTabWindow, tyreThresLapTabWindow;

        /// <summary>
        /// Pit stop time loss (s) the strategy starts with.
        /// </summary>
        public static double pitStopDur = 20;
        public static bool sprintRace;
        public static bool weatherAvailable;

        /// <summary>
        /// True while the analysis window is shown.
        /// </summary>
        public static bool pTab;

        /// <summary>
        /// The session's AI difficulty (0..110) from the game's session data.
        /// </summary>
        public static byte m_aiDifficulty;

        /// <summary>
        /// Career season ids (key) and names, with "*" = all, read from telemetryCareerSeasonIDTable;
        /// multiplayer session ids and names, with "0" = a new id.
        /// </summary>
        public static Dictionary<string, string> CareerSessionIdTable = new Dictionary<string, string>();
        public static string telemetryCareerSeasonIDTable = "";
        public static Dictionary<string, string> dirSessionId = new Dictionary<string, string>();

        // ---- time formatting (seconds) ----
        public static string timeFormat(double seconds) => LapTimeFormat.Lap(seconds);
        public static string timeFormatS(double seconds) => LapTimeFormat.Sector(seconds);
        public static string timeFormatS2(double seconds) => LapTimeFormat.Seconds(seconds);
        public static string timeFormatDeltaW1(double seconds) => LapTimeFormat.Delta(seconds);
        public static string timeFormatDeltaComplex(double seconds) => LapTimeFormat.DeltaComplex(seconds);
        public static string timeFormatFinish(double seconds) => LapTimeFormat.Finish(seconds);
        public static string timeRemaining(int seconds) => LapTimeFormat.Remaining(seconds);
        public static double ConvertTime(string time) => LapTimeFormat.Parse(time);
        public static string convertDatum(string timestamp) => LapTimeFormat.Date(timestamp);

        /// <summary>
        /// Writes personal minus rival into the label: green when the personal time is the faster
        /// or equal one, red when slower.
        /// </summary>
        public static void timeFormatDeltaComplex2(Label label, double personal, double rival)
        {
            label.Content = timeFormatDeltaComplex(personal - rival);
            label.Foreground = personal <= rival ? Brushes.LightGreen : Brushes.Red;
        }

        /// <summary>
        /// Icon for the game's weather code: 0 clear, 1 light cloud, 2 overcast, 3 light rain, 4
        /// heavy rain, 5 storm.
        /// </summary>
        public static PackIconKind weatherSelect(byte weather)
        {
            switch (weather)
            {
                case 0: return PackIconKind.WeatherSunny;
                case 1: return PackIconKind.WeatherPartlyCloudy;
                case 2: return PackIconKind.WeatherCloudy;
                case 3: return PackIconKind.WeatherRainy;
                case 4: return PackIconKind.WeatherPouring;
                case 5: return PackIconKind.WeatherLightningRainy;
                default: return PackIconKind.HelpCircleOutline;
            }
        }

        /// <summary>
        /// Shows the laps of the car (in mode 3 the finishing position, shown as the car that
        /// finished there under its classification name, in the colours DriverEdit gave it) in
        /// the statistics window; mode is the list its arrows step through: 1 race or qualifying,
        /// 2 grid, 3 final classification.
        /// </summary>
        public static void UpdateStats(int drvIndex, int mode)
        {
            windowStats.modeCall = mode;
            windowTab.UpdateStats(mode == 3 ? finalDriverCar[drvIndex] : drvIndex);
            windowStats.lb1.ClearValue(Control.BackgroundProperty);
            windowStats.lb1.ClearValue(Control.ForegroundProperty);
            if (mode == 3)
            {
                windowStats.lb1.Content = finalDriverName[drvIndex];
                if (driverColor[drvIndex] != null)
                    windowStats.lb1.Background = driverColor[drvIndex];
                if (driverColorText[drvIndex] != null)
                    windowStats.lb1.Foreground = driverColorText[drvIndex];
            }
            windowStats.Show();
            windowStats.Activate();
        }

        /// <summary>
        /// Redraws the final classification list and the edited driver's lap history after the
        /// driver's name or colours changed.
        /// </summary>
        public static void prepareFinishLapHistory()
        {
            triggerFinalClass = true;
            UpdateFinalClassification();
            if (pStats)
                UpdateStats(finishSelectDriver, 3);
        }

        /// <summary>
        /// The last lap delta column was switched on or off: both timing tables are redrawn.
        /// </summary>
        public static void UpdataLastLapDelta()
        {
            triggerRaceTable = true;
            triggerTabTable = true;
        }

        /// <summary>
        /// Shows the car's current setup on the setup tab and marks the loaded measurement's values
        /// that differ from it.
        /// </summary>
        public static void UpdateWindowTabSetup(int car)
        {
            windowTab.lb_setup_FrontWingAero.Content = frontWing[car].ToString();
            windowTab.lb_setup_RearWingAero.Content = rearWing[car].ToString();
            windowTab.lb_setup_DiffOnThrottle.Content = onThrottle[car].ToString();
            windowTab.lb_setup_DiffOffThrottle.Content = offThrottle[car].ToString();
            windowTab.lb_setup_EngineBraking.Content = engineBraking[car].ToString();
            windowTab.lb_setup_FrontCamber.Content = frontCamber[car].ToString("0.00");
            windowTab.lb_setup_RearCamber.Content = rearCamber[car].ToString("0.00");
            windowTab.lb_setup_FrontToe.Content = frontToe[car].ToString("0.00");
            windowTab.lb_setup_RearToe.Content = rearToe[car].ToString("0.00");
            windowTab.lb_setup_FrontSusp.Content = frontSuspension[car].ToString();
            windowTab.lb_setup_RearSusp.Content = rearSuspension[car].ToString();
            windowTab.lb_setup_FrontRollBar.Content = frontAntiRollBar[car].ToString();
            windowTab.lb_setup_RearRollBar.Content = rearAntiRollBar[car].ToString();
            windowTab.lb_setup_FrontRideHeight.Content = frontSuspensionHeight[car].ToString();
            windowTab.lb_setup_RearRideHeight.Content = rearSuspensionHeight[car].ToString();
            windowTab.lb_setup_BrakePressure.Content = brakePressure[car].ToString();
            windowTab.lb_setup_FrontBrakeBias.Content = brakeBias[car].ToString();
            windowTab.lb_setup_FrontRightTyrePressure.Content = frontRightTyrePressure[car].ToString("0.0");
            windowTab.lb_setup_FrontLeftTyrePressure.Content = frontLeftTyrePressure[car].ToString("0.0");
            windowTab.lb_setup_RearRightTyrePressure.Content = rearRightTyrePressure[car].ToString("0.0");
            windowTab.lb_setup_RearLeftTyrePressure.Content = rearLeftTyrePressure[car].ToString("0.0");
            windowTab.lb_setup_FuelLoad.Content = fuelLoad[car].ToString("0.0");
            windowTab.UpdateSetupLive(CheckSetupVSMeas());
        }

        /// <summary>
        /// Colours each setup value of the loaded measurement red where it differs from the
        /// player's current setup, white where it matches; true when all match.
        /// </summary>
        public static bool CheckSetupVSMeas()
        {
            int c = m_playerCarIndex;
            TabWindow w = windowTab;
            bool[] same =
            {
                frontWing[c] == measfrontWing, rearWing[c] == measrearWing, onThrottle[c] == measonThrottle, offThrottle[c] == measoffThrottle,
                engineBraking[c] == measEngineBraking, frontCamber[c] == measfrontCamber, rearCamber[c] == measrearCamber, frontToe[c] == measfrontToe,
                rearToe[c] == measrearToe, frontSuspension[c] == measfrontSuspension, rearSuspension[c] == measrearSuspension, frontAntiRollBar[c] == measfrontAntiRollBar,
                rearAntiRollBar[c] == measrearAntiRollBar, frontSuspensionHeight[c] == measfrontSuspensionHeight, rearSuspensionHeight[c] == measrearSuspensionHeight,
                brakePressure[c] == measbrakePressure, brakeBias[c] == measbrakeBias, frontRightTyrePressure[c] == measfrontRightTyrePressure,
                frontLeftTyrePressure[c] == measfrontLeftTyrePressure, rearRightTyrePressure[c] == measrearRightTyrePressure, rearLeftTyrePressure[c] == measrearLeftTyrePressure,
                fuelLoad[c] == measfuelLoad
            };
            Label[] labels =
            {
                w.lb_setupMeas_FrontWingAero, w.lb_setupMeas_RearWingAero, w.lb_setupMeas_DiffOnThrottle, w.lb_setupMeas_DiffOffThrottle,
                w.lb_setupMeas_EngineBraking, w.lb_setupMeas_FrontCamber, w.lb_setupMeas_RearCamber, w.lb_setupMeas_FrontToe,
                w.lb_setupMeas_RearToe, w.lb_setupMeas_FrontSusp, w.lb_setupMeas_RearSusp, w.lb_setupMeas_FrontRollBar,
                w.lb_setupMeas_RearRollBar, w.lb_setupMeas_FrontRideHeight, w.lb_setupMeas_RearRideHeight,
                w.lb_setupMeas_BrakePressure, w.lb_setupMeas_FrontBrakeBias, w.lb_setupMeas_FrontRightTyrePressure,
                w.lb_setupMeas_FrontLeftTyrePressure, w.lb_setupMeas_RearRightTyrePressure, w.lb_setupMeas_RearLeftTyrePressure,
                w.lb_setupMeas_FuelLoad
            };
            for (int i = 0; i < labels.Length; i++)
                labels[i].Foreground = same[i] ? Brushes.White : Brushes.Red;
            return same.All(x => x);
        }

        /// <summary>
        /// Loads the map of the track (Tracks\Track_id.csv, Tracks\Box_id.csv beside the program:
        /// distance;X;Z;sector per line, all but the sector times 100) and turns it by the track's
        /// rotation in degrees. A missing or short file leaves the points read so far.
        /// </summary>
        public static void LoadTrack(int trackId)
        {
            loadedTrackId = trackId;
            m1_gesamt1 = 0;
            m1_gesamtBox = 0;
            try
            {
                foreach (string line in File.ReadLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\Track_" + trackId + ".csv")))
                {
                    string[] temp = line.Replace(',', '.').Split(';');
                    int n = m1_gesamt1;
                    dist1[n] = Convert.ToDouble(temp[0], System.Globalization.CultureInfo.InvariantCulture) / 100;
                    trackX1[n] = Convert.ToDouble(temp[1], System.Globalization.CultureInfo.InvariantCulture) / 100;
                    trackZ1[n] = Convert.ToDouble(temp[2], System.Globalization.CultureInfo.InvariantCulture) / 100;
                    sector1[n] = Convert.ToDouble(temp[3], System.Globalization.CultureInfo.InvariantCulture);
                    (trackX1d[n], trackZ1d[n]) = TurnByTrack(trackId, trackX1[n], trackZ1[n]);
                    m1_gesamt1 = n + 1;
                }
                foreach (string line in File.ReadLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\Box_" + trackId + ".csv")))
                {
                    string[] temp = line.Replace(',', '.').Split(';');
                    int n = m1_gesamtBox;
                    distBox[n] = Convert.ToDouble(temp[0], System.Globalization.CultureInfo.InvariantCulture) / 100;
                    trackBoxX[n] = Convert.ToDouble(temp[1], System.Globalization.CultureInfo.InvariantCulture) / 100;
                    trackBoxY[n] = Convert.ToDouble(temp[2], System.Globalization.CultureInfo.InvariantCulture) / 100;
                    (trackBoxXd[n], trackBoxYd[n]) = TurnByTrack(trackId, trackBoxX[n], trackBoxY[n]);
                    m1_gesamtBox = n + 1;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error reading track " + trackId + ": " + e.Message);
            }
        }

        /// <summary>
        /// A world position (x, z) turned by the track's rotation in degrees, as the map is turned
        /// and the cars on it.
        /// </summary>
        public static (double x, double z) TurnByTrack(int trackId, double x, double z)
        {
            double angle = track_rotate[trackId] / 360.0 * 2.0 * Math.PI;
            return (Math.Cos(angle) * x - Math.Sin(angle) * z, Math.Sin(angle) * x + Math.Cos(angle) * z);
        }

        /// <summary>
        /// The user's fastest valid lap on the track (trackInformation row) from the local database.
        /// mode: 1 qualifying, 2 race, 3 time trial. Gives lap time, date (dd.MM.yyyy), car, the
        /// three sectors and the session type; all texts empty when there is no lap.
        /// </summary>
        public static (string, string, string, string, string, string, int) LookupFastLap(int track, int mode)
        {
            var best = ("", "", "", "", "", "", 0);
            if (!pDatabase)
                return best;
            // Session types: 5..14 qualifying and sprint shootout, 15..17 race, 18 time trial.
            int first = mode == 1 ? 5 : mode == 2 ? 15 : 18;
            int last = mode == 1 ? 14 : mode == 2 ? 17 : 18;
            double lapTime = double.MaxValue;
            if (sqlite_conn.State != System.Data.ConnectionState.Open)
                Datenbank_Laden();
            using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM Database WHERE Track = @track;";
                cmd.Parameters.AddWithValue("@track", trackInformation[track, 6]);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // As for the uploaded best laps, only rows with 0 in column 11 count.
                        double lap = reader.GetDouble(6);
                        int session = reader.GetInt16(5);
                        if (session >= first && session <= last && lap < lapTime && int.Parse(reader.GetString(11)) == 0)
                        {
                            lapTime = lap;
                            best = (timeFormat(lap), convertDatum(reader.GetString(1)), reader.GetString(15), timeFormatS2(reader.GetDouble(7)),
                                    timeFormatS2(reader.GetDouble(8)), timeFormatS2(reader.GetDouble(9)), session);
                        }
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// Reloads dirSessionId from MultiplayerSessionID.csv in the telemetry folder (id;name per
        /// line, the first of equal ids wins), after the "0" entry that stands for a new id.
        /// </summary>
        public static void getDirectorySessionId()
        {
            dirSessionId.Clear();
            dirSessionId.Add("0", "New Session ID");
            string path = Path.Combine(telemetryDirectory, "MultiplayerSessionID.csv");
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] texts = line.Split(';');
                if (texts.Length > 1 && !dirSessionId.ContainsKey(texts[0]))
                    dirSessionId.Add(texts[0], texts[1]);
            }
        }
    }
}
