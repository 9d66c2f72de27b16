using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The main window: holds the program's shared state in static members and opens the other windows.
    /// </summary>
    public partial class MainWindow : Window
    {
        // The windows that other code reaches through MainWindow. They are created once, in the
        // static constructor (after every static field of every part has its value), and only
        // hidden when closed, so the same instance is shown again.
        public static Race0 windowRace0;
        public static Race1 windowRace1;
        public static Race2 windowRace2;
        public static Race3 windowRace3;
        public static Race4 windowRace4;
        public static Race5 windowRace5;
        public static RaceSpeedo_V1 windowRaceSpeedo_V1;
        public static RaceTrack windowRaceTrack;
        public static TabWindow windowTab;
        public static Database windowDatabase;
        public static HallOfFame windowHallOfFame;
        public static RaceTimeTable windowRaceTimingTable;
        public static Stats windowStats;
        public static VehicleStatus windowVehicleStatus;
        public static Preferences windowPreferences;

        // Windows that only the main window opens; they hide themselves when closed.
        static BestLapTimings windowBestLapTimings;
        static StreamWindow windowStream;
        static DebugWindow windowDebug;
        static Survey windowSurvey;
        static Survey_2021_12 windowSurvey2021;

        public static List<string> homepageSelection = new List<string> { "http://localhost", "http://127.0.0.1" };
        public static List<string> W4_Layouts = new List<string> { "Legacy", "Speedo_V1" };
        public static List<string> fontSizeList = Enumerable.Range(8, 23).Select(i => i.ToString()).ToList();
        public static FontFamily family = new FontFamily("Arial Rounded MT Bold");
        public static FontFamily TeamTelemetryFont = new FontFamily("Arial Rounded MT Bold");

        /// <summary>
        /// Hot keys the settings can choose: the WPF key number and its name. 0 is "None".
        /// </summary>
        public static Dictionary<int, string> cycleInfoButtonDic = Enumerable.Range((int)Key.NumPad0, 10)
            .Concat(Enumerable.Range((int)Key.F1, 12)).Prepend((int)Key.None)
            .ToDictionary(k => k, k => ((Key)k).ToString());
        public static List<string> cycleInfoButtonList = cycleInfoButtonDic.Values.ToList();

        /// <summary>
        /// Brush per m_teamID; the ten F1 teams have their colour, every other id grey.
        /// </summary>
        public static Brush[] teamColorsArray = TeamBrushes();

        /// <summary>
        /// Brush per visual tyre compound: 7 inter, 8 wet, 16 soft, 17 medium, 18/19 hard.
        /// </summary>
        public static Brush[] colorTyreBrushes = Enumerable.Range(0, 20).Select(i => (Brush)(i == 7 ? Brushes.Green : i == 8 ? Brushes.Blue : i == 16 ? Brushes.Red : i == 17 ? Brushes.Yellow : i >= 18 ? Brushes.White : Brushes.Gray)).ToArray();

        static Brush[] TeamBrushes()
        {
            string[] f1Teams = { "#00D2BE", "#DC0000", "#0600EF", "#005AFF", "#006F62", "#0090FF", "#2B4562", "#B6BABD", "#FF8700", "#900000" };
            var brushes = Enumerable.Repeat((Brush)Brushes.Gray, 256).ToArray();
            for (int i = 0; i < f1Teams.Length; i++)
                brushes[i] = (Brush)new BrushConverter().ConvertFrom(f1Teams[i]);
            return brushes;
        }

        static MainWindow()
        {
            // Names start as the game's own drivers, the state Options' multiplayer reset returns to.
            foreach (KeyValuePair<int, string> itemKvp in driverAbrModern)
            {
                driverAbr[itemKvp.Key] = itemKvp.Value;
            }

            foreach (KeyValuePair<int, string> itemKvp in mDriversNameModern)
            {
                driverName[itemKvp.Key] = itemKvp.Value;
            }

            // Widgets first: the other windows move and restyle them while they load.
            windowRace0 = new Race0();
            windowRace1 = new Race1();
            windowRace2 = new Race2();
            windowRace3 = new Race3();
            windowRace4 = new Race4();
            windowRace5 = new Race5();
            windowRaceSpeedo_V1 = new RaceSpeedo_V1();
            windowRaceTrack = new RaceTrack();
            foreach (Window widget in new Window[] { windowRace0, windowRace1, windowRace2, windowRace3, windowRace4, windowRace5, windowRaceSpeedo_V1, windowRaceTrack })
                widget.Closing += HideOnClosing;
            windowTab = new TabWindow();
            windowDatabase = new Database();
            windowHallOfFame = new HallOfFame();
            windowRaceTimingTable = new RaceTimeTable();
            windowStats = new Stats();
            windowVehicleStatus = new VehicleStatus();
            windowPreferences = new Preferences();
        }

        public MainWindow()
        {
            InitializeComponent();

            // The splash screen was the application's main window; this one takes its place.
            Application.Current.MainWindow = this;

            TT_AppStarted++;
            WriteIniFile();

            UpdateFonts(pSideTableFontSize);
            UpdateWidgets();
            ShowWidgets(0);
            Preferences.UpdateWidget4();

            StartTelemetry();
            StartOnline();
            StartStreamFiles();
        }

        /// <summary>
        /// Closing the main window ends the program. The other windows are only ever hidden and
        /// their Closing handlers take over a shown form, so the process ends here instead of
        /// closing them one by one.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            WriteIniFile();
            Environment.Exit(0);
        }

        /// <summary>
        /// Closing handler of the windows that are shown again (widgets, dialogs): X or Alt+F4
        /// only hides them, as the side windows' own Closing handlers do.
        /// </summary>
        public static void HideOnClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            ((Window)sender).Visibility = Visibility.Hidden;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            keyEngineer(e);
        }

        private void Button_TabWindow(object sender, RoutedEventArgs e)
        {
            windowTab.Show();
            windowTab.Focus();
        }

        private void Button_Preferences(object sender, RoutedEventArgs e)
        {
            windowPreferences.Show();
            windowPreferences.Focus();
        }

        private void Button_Database(object sender, RoutedEventArgs e)
        {
            windowDatabase.Show();
        }

        private void Button_HallOfFame(object sender, RoutedEventArgs e)
        {
            windowHallOfFame.Show();
        }

        private void Button_RaceTimingTable(object sender, RoutedEventArgs e)
        {
            pRaceTableTiming = true;
            windowRaceTimingTable.Show();
        }

        private void Button_RaceTrack(object sender, RoutedEventArgs e)
        {
            windowRaceTrack.Show();
        }

        /// <summary>
        /// Opens the statistics for the player's car, as a click on its timing table row does.
        /// </summary>
        private void Button_Stats(object sender, RoutedEventArgs e)
        {
            drvIndex = m_playerCarIndex;
            UpdateStats(drvIndex, 1);
        }

        private void Button_VehicleStatus(object sender, RoutedEventArgs e)
        {
            pVehicleStatus = true;
            windowVehicleStatus.Show();
        }

        private void Button_BestLapTimings(object sender, RoutedEventArgs e)
        {
            windowBestLapTimings ??= new BestLapTimings();
            pBestLapTimings = true;
            windowBestLapTimings.Show();
        }

        private void Button_StreamWindow(object sender, RoutedEventArgs e)
        {
            windowStream ??= new StreamWindow();
            pStreamWindow = true;
            windowStream.Show();
        }

        private void Button_DebugWindow(object sender, RoutedEventArgs e)
        {
            windowDebug ??= new DebugWindow();
            pDebugWindow = true;
            windowDebug.Show();
        }

        private void Button_Survey(object sender, RoutedEventArgs e)
        {
            windowSurvey ??= new Survey();
            windowSurvey.Show();
        }

        private void Button_Survey2021(object sender, RoutedEventArgs e)
        {
            windowSurvey2021 ??= new Survey_2021_12();
            windowSurvey2021.Show();
        }

        /// <summary>
        /// A driver picked in the final classification list: the one "Edit driver" edits, and
        /// their laps in Stats, whose arrows then step through the classification. The same
        /// driver selected again when the list is redrawn changes nothing.
        /// </summary>
        private void FinalClassification_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!(lst_finalClassification.SelectedItem is FinalClass row) || row.DriverPos == finishSelectDriver && windowStats.modeCall == 3)
                return;
            finishSelectDriver = row.DriverPos;
            drvIndex = row.DriverPos;
            UpdateStats(drvIndex, 3);
        }

        /// <summary>
        /// DriverEdit really closes, so each click opens a new one for the driver in finishSelectDriver.
        /// </summary>
        private void Button_DriverEdit(object sender, RoutedEventArgs e)
        {
            new DriverEdit().Show();
        }

        /// <summary>
        /// Hot keys, handed on by every window that has the focus: the widgets on/off (pButtonGIW),
        /// widget 2's next value (pButton1, the cycle key), the next tab of the analysis window
        /// (pButton2) and the next or previous rival (pButtonRivalNext/Prev, through the rival
        /// selection of the analysis window).
        /// </summary>
        public static void keyEngineer(KeyEventArgs e)
        {
            int key = (int)e.Key;
            if (key == (int)Key.None)
                return;

            if (key == pButtonGIW)
            {
                pDisplayInGameWindow = !pDisplayInGameWindow;
                if (pDisplayInGameWindow) ShowWidgets(0); else HideWidgets(0);
            }
            if (key == pButton1)
                windowRace2.NextInfo();
            if (key == pButton2 && windowTab.tab_info.Items.Count > 0)
            {
                windowTab.tab_info.SelectedIndex = (windowTab.tab_info.SelectedIndex + 1) % windowTab.tab_info.Items.Count;
            }
            int rivals = windowTab.cmd_RivalSelection.Items.Count;
            if (rivals > 0 && (key == pButtonRivalNext || key == pButtonRivalPrev))
            {
                int step = key == pButtonRivalNext ? 1 : rivals - 1;
                windowTab.cmd_RivalSelection.SelectedIndex = (windowTab.cmd_RivalSelection.SelectedIndex + step) % rivals;
            }
        }

        /// <summary>
        /// Stores the side table font size and applies the font family and size to the two side
        /// table widgets.
        /// </summary>
        public static void UpdateFonts(double fontSize)
        {
            pSideTableFontSize = fontSize;
            foreach (Window w in new Window[] { windowRace1, windowRace2 })
            {
                w.FontFamily = family;
                w.FontSize = fontSize;
            }
        }

        /// <summary>
        /// Moves and sizes every widget to its stored position and width; widget 4 in both layouts.
        /// </summary>
        public static void UpdateWidgets()
        {
            Place(windowRace0, pWidget0X, pWidget0Y, pWidget0Size);
            Place(windowRace1, pWidget1X, pWidget1Y, pWidget1Size);
            Place(windowRace2, pWidget2X, pWidget2Y, pWidget2Size);
            Place(windowRace3, pWidget3X, pWidget3Y, pWidget3Size);
            Place(windowRace4, pWidget4X, pWidget4Y, pWidget4Size);
            Place(windowRaceSpeedo_V1, pWidget4X, pWidget4Y, pWidget4Size);
            Place(windowRace5, pWidget5X, pWidget5Y, pWidget5Size);
        }

        static void Place(Window w, double x, double y, double width)
        {
            w.Left = x;
            w.Top = y;
            w.Width = width;
        }

        /// <summary>
        /// The widgets with their flag set, widget 4 in the selected layout, as (window, shown) pairs.
        /// </summary>
        static IEnumerable<(Window, bool)> WidgetStates() => new (Window, bool)[]
        {
            (windowRace0, pWidget0), (windowRace1, pWidget1), (windowRace2, pWidget2), (windowRace3, pWidget3), (windowRace5, pWidget5),
            (windowRace4, pWidget4 && pW4Selection == "Legacy"), (windowRaceSpeedo_V1, pWidget4 && pW4Selection == "Speedo_V1")
        };

        /// <summary>
        /// Shows, on top, every widget whose flag is set, when the in-game widgets are on. task names
        /// the caller: 0 settings applied, 1 the preferences window.
        /// </summary>
        public static void ShowWidgets(int task)
        {
            if (!pDisplayInGameWindow)
                return;
            foreach (var (w, shown) in WidgetStates())
            {
                if (shown)
                {
                    w.Show();
                    w.Topmost = true;
                }
            }
        }

        /// <summary>
        /// Hides the widgets. When the preferences window closes (task 1) only the widgets that the
        /// settings do not show are hidden; otherwise all of them.
        /// </summary>
        public static void HideWidgets(int task)
        {
            foreach (var (w, shown) in WidgetStates())
            {
                if (task != 1 || !pDisplayInGameWindow || !shown)
                    w.Hide();
            }
        }
    }
}
