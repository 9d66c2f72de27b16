/*
 * Sets up the starting state of a WPF window full of LiveCharts charts, lists and labels. The
 * constructor loads the markup first, because every later step reads controls it creates. It then
 * empties the bound item collections and blanks the labels. Next it builds each chart's
 * SeriesCollection with titles, colours, axis assignments and label formatters, and many of these
 * are emptied straight away so their charts start styled but without points. Two scatter
 * collections go directly onto their charts' Series, and DataContext is set last, once every
 * collection member has been assigned.
 */
using MahApps.Metro.IconPacks;
using MySqlConnector;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window

    {
        /// <summary>
        /// Twelve buffers of 100000 doubles each. The runtime allocates and zero-fills them
        /// whenever a TabWindow is built, so together they take 12 × 100000 × 8 = 9,600,000 bytes
        /// per window instance. The names form mB1_/mB2_ pairs over the same six quantities, and
        /// all share one length, so a single index below 100000 is valid for every one of them. An
        /// index of 100000 or more throws IndexOutOfRangeException, so any writer has to keep its
        /// index below that bound.
        /// </summary>
        double[] mB1_GPU = new double[100000];
        double[] mB2_GPU = new double[100000];
        double[] mB1_GPUPower = new double[100000];
        double[] mB2_GPUPower = new double[100000];
        double[] mB1_CPUUsage = new double[100000];
        double[] mB2_CPUUsage = new double[100000];
        double[] mB1_FPS = new double[100000];
        double[] mB2_FPS = new double[100000];
        /// <summary>
        /// The GPUTemp pair and the GPUTempH pair below it have the same capacity as the other
        /// buffers, so one running index can address all four temperature buffers together.
        /// </summary>
        double[] mB1_GPUTemp = new double[100000];
        double[] mB2_GPUTemp = new double[100000];
        double[] mB1_GPUTempH = new double[100000];
        double[] mB2_GPUTempH = new double[100000];

        /// <summary>
        /// These three take their length from TABLE_DATA_SIZE rather than a literal like the
        /// buffers above. readonly only fixes which array each field refers to; the element values
        /// can still be written at any time after construction.
        /// </summary>
        readonly double[] mRd_susRR  = new double[TABLE_DATA_SIZE];
        readonly double[] mRd_susFL = new double[TABLE_DATA_SIZE];
        readonly double[] mRd_susFR = new double[TABLE_DATA_SIZE];

        /// <summary>
        /// Plain mutable fields starting at 80 and 100, so the band is 20 units wide until
        /// something assigns new bounds. Nothing in these initialisers ties the two together, so
        /// keeping the minimum below the maximum is up to whatever writes them.
        /// </summary>
        double optTyreTempAreaMin = 80;
        double optTyreTempAreaMax = 100;
        /// <summary>
        /// 300 integer slots, all zero at start; the valid indices run from 0 to 299.
        /// </summary>
        int[] m_PlatzTopSpeed = new int[300];
        /// <summary>
        /// Eight colours in a fixed order at indices 0 to 7, from LightBlue at 0 to Pink at 7. Any
        /// larger index throws. readonly stops the field from being pointed at another array, but
        /// it does not stop individual entries from being replaced.
        /// </summary>
        readonly System.Windows.Media.Color[] colorArray = { System.Windows.Media.Colors.LightBlue, System.Windows.Media.Colors.Red, System.Windows.Media.Colors.Yellow, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Violet, System.Windows.Media.Colors.Aqua , System.Windows.Media.Colors.DeepSkyBlue, System.Windows.Media.Colors.Pink};
        /// <summary>
        /// Fourteen display names held in order, with Suspension at position 0 and Roll at 13.
        /// Inserting, removing or reordering entries shifts the zero-based position of every entry
        /// after the change.
        /// </summary>
        List<string> telemetryScenarios1 = new List<string>
        {
            "Suspension",
            "Surface Tyre Temp",
            "Inner TyreTemp",
            "Brake Temperatures",
            "Wheel Slip",
            "Wheel Speed",
            "Lap Time",
            "Tyre Pressures",
            "Rake Angle",
            "Longitudinal G-Forces",
            "Lateral G-Forces",
            "Yaw",
            "Pitch",
            "Roll"
        };
        /// <summary>
        /// Fourteen names. Race Track is at 0. Positions 1 to 12 hold three groups of four corner
        /// entries in FL, FR, RL, RR order: surface temperature at 1 to 4, inner temperature at 5
        /// to 8 and pressure at 9 to 12. Engine Speed vs Gear is at 13.
        /// </summary>
        List<string> telemetryScenarios2 = new List<string>
        {
            "Race Track",
            "g vs SurfaceTyreTemp FL",
            "g vs SurfaceTyreTemp FR",
            "g vs SurfaceTyreTemp RL",
            "g vs SurfaceTyreTemp RR",
            "g vs InnerTyreTemp FL",
            "g vs InnerTyreTemp FR",
            "g vs InnerTyreTemp RL",
            "g vs InnerTyreTemp RR",
            "g vs TyrePressure FL",
            "g vs TyrePressure FR",
            "g vs TyrePressure RL",
            "g vs TyrePressure RR",
            "Engine Speed vs Gear"
        };
        /// <summary>
        /// Eleven names. The last six repeat entries from telemetryScenarios1 but sit at other
        /// positions here, so Suspension is at 5 in this list and at 0 in the first one, and Wheel
        /// Speed is at 10 here and at 5 there.
        /// </summary>
        List<string> telemetryScenarios3 = new List<string>
        {
            "App / Brake",
            "Engine Speed",
            "Gear",
            "Vehicle Speed",
            "ERS deployed",
            "Suspension",
            "Surface Tyre Temp",
            "Inner TyreTemp",
            "Brake Temperatures",
            "Wheel Slip",
            "Wheel Speed"
        };
        /// <summary>
        /// Starts as a query for every column of every Career row, newest Date first. The field is
        /// mutable, so it holds whatever text was last stored in it rather than always this
        /// default.
        /// </summary>
        string lastSQLCommand = "SELECT * FROM Career ORDER BY Date DESC;";
        /// <summary>
        /// Starts empty, and each window instance gets its own list.
        /// </summary>
        List<CareerHistory> selectedCareerItems = new List<CareerHistory>();
        /// <summary>
        /// Both start at 999 instead of 0, so the first comparison of the form value &lt; T2min
        /// holds for any value under 999.
        /// </summary>
        double T2min = 999;
        double T2minH = 999;
        /// <summary>
        /// Two 10000-slot buffers of zeros; valid indices run from 0 to 9999.
        /// </summary>
        double[] RLapTime = new double[10000];
        double[] PLapTime = new double[10000];
        bool showGrSetupSetup = true;
        /// <summary>
        /// datasession_old and typeOfSession both start at 1, so any comparison between them
        /// reports no change until one of them is reassigned.
        /// </summary>
        int datasession_old = 1;
        int typeOfSession = 1;
        /// <summary>
        /// Defaults to two stints, although the stint 3 begin, end and tyre fields below are also
        /// initialised.
        /// </summary>
        int numStints = 2;
        int raceLapLength = 5;
        double pitstopStrategyFuelFactor = 0.02;
        /// <summary>
        /// Default stint plan: stint 1 spans 1 to 14, while stint 2 and stint 3 both start with the
        /// same 24 to 32 range. Begin and end are independent ints, so these initialisers by
        /// themselves keep neither begin below end nor stints apart.
        /// </summary>
        int stint1begin = 1;
        /// <summary>
        /// The tyre fields default to 16, 17 and 18, and the tyre-type fields further down default
        /// to 1, 2 and 3, so each stint has its own pair of values.
        /// </summary>
        int stint1Tyre = 16;
        int stint2Tyre = 17;
        int stint3Tyre = 18;
        int stint1TyreType = 1;
        int stint2TyreType = 2;
        int stint3TyreType = 3;
        int stint1end = 14;
        int stint2begin = 24;
        int stint2end = 32;
        int stint3begin = 24;
        int stint3end = 32;
        double stintPitStopTime = 20;
        /// <summary>
        /// Three arrays of equal length 100, so one index from 0 to 99 is valid for all three. All
        /// entries start at zero.
        /// </summary>
        int[] weatherType = new int[100];
        int[] weatherTimeOffset = new int[100];
        int[] weatherRain = new int[100];
        /// <summary>
        /// Two choices at positions 0 and 1.
        /// </summary>
        List<string> pitstopScenario = new List<string>
        {
            "Tyre Wear (track selected)",
            "Tyre Wear vs time Delta (all races)"
        };
        int pitstopScenarioSelection = 1;
        int order = 4;
                
        /// <summary>
        /// Builds the window's whole initial display state in one pass: empty item sources, blank
        /// labels, styled chart series and axis label formatters. It starts no timers or data reads
        /// and assigns nothing beyond the members and control properties seen here.
        /// </summary>
        public TabWindow()
        {
            // Must come first. Every later line reads a named control, such as a label, a list or
            // a chart, and those fields are filled only once the markup is loaded. Moving any
            // control access above this call would dereference null.
            this.InitializeComponent();

            // The collection is created holding one sample TopSpeed and is then emptied, so the
            // race stats list starts with no rows. The Count check two lines down is always true
            // at that point because the initialiser has just added one item.
            ObservableCollection<TopSpeed> topSpeedInfoTableDataColl = new ObservableCollection<TopSpeed>() { new TopSpeed() { DriverPos = 1, DriverName = "NewTexyt", topSpeed = "242"} };
            topSpeedInfoTable = topSpeedInfoTableDataColl;
            // Clear raises a Reset notification on the ObservableCollection. Because the list is
            // bound only on the next step, no control ever sees that sample row or its removal.
            if (topSpeedInfoTable.Count > 0) topSpeedInfoTable.Clear();

            // Binding the ObservableCollection instance means later Add, Remove and Clear calls on
            // topSpeedInfoTable appear in the list without touching ItemsSource again. Assigning a
            // new collection to topSpeedInfoTable afterwards would not reach the list, since
            // ItemsSource still holds the old reference.
            this.lst_raceStatsTab.ItemsSource = topSpeedInfoTable;

            // Same pattern as the top speed table: one sample entry is added and then cleared, so
            // myTrackDescSetup starts empty.
            ObservableCollection<RaceTrackDescription> myTrackDescSetupDataColl = new ObservableCollection<RaceTrackDescription>() { new RaceTrackDescription() { descPos = 234, descText = "Kurve1", descAllignment="R", descOffsetX = 20, descOffsetY = 0 } };
            myTrackDescSetup = myTrackDescSetupDataColl;
            if (myTrackDescSetup.Count > 0) myTrackDescSetup.Clear();

            // Only this label keeps text, a fixed prefix. Every label assigned after it is
            // blanked, so each one shows nothing until a value is written, whatever content the
            // markup gave it.
            this.lb_m_sessionTimeLeftStatistics.Content = "Time remaining: ";
            // Blanks four groups of lap labels, each with a lap time label and S1 to S3 sector
            // labels: overall bests with driver names, personal gaps and bests, an H-prefixed set,
            // and a friend set.
            this.lb_bestLapTime.Content = "";
            this.lb_bestLapTimeDriver.Content = "";
            this.lb_S1_VeryBest.Content = "";
            this.lb_S1_VeryBestDriver.Content = "";
            this.lb_S2_VeryBest.Content = "";
            this.lb_S2_VeryBestDriver.Content = "";
            this.lb_S3_VeryBest.Content = "";
            this.lb_S3_VeryBestDriver.Content = "";
            this.lb_PersonalTimeDiff.Content = "";
            this.lb_S1_YourVeryBestDiff.Content = "";
            this.lb_S2_YourVeryBestDiff.Content = "";
            this.lb_S3_YourVeryBestDiff.Content = "";
            this.lb_YourBestLapTime.Content = "";
            this.lb_S1_YourVeryBest.Content = "";
            this.lb_S2_YourVeryBest.Content = "";
            this.lb_S3_YourVeryBest.Content = "";
            this.lb_PersonalBest.Content = "";
            this.lb_HYourBestLapTime.Content = "";
            this.lb_S1_HYourVeryBest.Content = "";
            this.lb_S2_HYourVeryBest.Content = "";
            this.lb_S3_HYourVeryBest.Content = "";
            this.lb_FriendBest.Content = "";
            this.lb_FriendBestLapTime.Content = "";
            this.lb_S1_FriendVeryBest.Content = "";
            this.lb_S2_FriendVeryBest.Content = "";
            this.lb_S3_FriendVeryBest.Content = "";
            // Eight temperature labels, lb_temp0 to lb_temp7, all start blank.
            this.lb_temp0.Content = "";
            this.lb_temp1.Content = "";
            this.lb_temp2.Content = "";
            this.lb_temp3.Content = "";
            this.lb_temp4.Content = "";
            this.lb_temp5.Content = "";
            this.lb_temp6.Content = "";
            this.lb_temp7.Content = "";
            // The two labels tied to the first telemetry chart also start blank.
            this.lb_Telemetry1_label1.Content = "";
            this.lb_Telemetry1_label2.Content = "";

            // Each SeriesCollection here is built with a handful of sample points and a complete
            // style. For this one, the five sample points are removed a few lines below, leaving a
            // yellow series with its style and no data. PointGeometry None with size 0 and
            // LineSmoothness 0 draws straight segments between values and no point markers.
            SeriesCollectionEnginePower = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    // Title is the text the legend and data tooltip show for this series.
                    Title = "Engine Power",
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 780, 790, 795, 889, 800}
                }
            };
            // With animations off, each update redraws straight at the new values instead of
            // moving from the old ones.
            myChartEnginePower.DisableAnimations = true;
            // Series 0 is the only series in this collection. The Count check skips Clear when the
            // series is already empty.
            if (SeriesCollectionEnginePower[0].Values.Count > 0) SeriesCollectionEnginePower[0].Values.Clear();

            // Styled like the engine power series: one yellow line, width 3, transparent fill, no
            // markers and straight segments.
            SeriesCollectionEngineTemp = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Engine Temp",
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 80, 90, 95, 89, 120}
                }
            };
            myChartEngineTemp.DisableAnimations = true;


            // Unlike the two engine charts, this series keeps point markers: grey, size 10, with
            // the default geometry since PointGeometry is not set. The area under the line is
            // filled with an RGB green at 40 percent opacity.
            SeriesCollectionFuel = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                    {
                        Title = "Fuel Consumption",
                        Stroke = System.Windows.Media.Brushes.LightGreen,
                        StrokeThickness = 3,
                        PointForeground = System.Windows.Media.Brushes.Gray,
                        PointGeometrySize = 10,
                        Fill = new System.Windows.Media.SolidColorBrush
                        {
                            Color = System.Windows.Media.Color.FromRgb(55, 189, 99),
                            Opacity = 0.4
                        },
                        Values = new LiveCharts.ChartValues<double> { 1.4, 1.6, 1.4, 1.5, 1.8}
                    }
            };
            // Shows one or two decimals: 1.456 becomes "1.46", 1.4 becomes "1.4" and 2 becomes
            // "2.0". All of these formatters format with the current culture, so the decimal
            // separator may be a comma.
            YFormatter = value => value.ToString("0.0#");
            // Rounds to a whole number, so 12.6 becomes "13" and 12.4 becomes "12".
            YFormatterN = value => value.ToString("0");
            // Always one decimal: 3.14 becomes "3.1" and 3 becomes "3.0".
            YFormatterF1 = value => value.ToString("0.0");
            // Always three decimals: 1.5 becomes "1.500".
            YFormatterF2 = value => value.ToString("0.000");
            // Adds one before printing, so the zero-based point index 0 is labelled "1" and index
            // 9 is labelled "10".
            XFormatterLap = value => (value+1).ToString("0");
            // The # placeholders drop insignificant zeros: 0 prints as no text, 0.5 as ".5", 2 as
            // "2" and 2.24 as "2.2".
            XFormatterF1 = value => value.ToString("#.#");
            myChartFuel.DisableAnimations = true;
            // Empties the fuel series after the formatters are in place, so the chart starts blank
            // but keeps its green fill and marker style.
            if (SeriesCollectionFuel[0].Values.Count > 0) SeriesCollectionFuel[0].Values.Clear();

            // Eight series in two groups of four. Indices 0 to 3 are coloured, width 2, in RL, RR,
            // FL, FR order. Indices 4 to 7 repeat the same titles and point colours in the same
            // order with a white stroke of width 1. Any code that picks a series by index depends
            // on this layout: series i and series i + 4 carry the same corner title.
            SeriesCollectionTelemetry1 = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rear Left",
                    Stroke = System.Windows.Media.Brushes.Green,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.Green,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 4, 48, 45, 22, 12}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rear Right",
                    Stroke = System.Windows.Media.Brushes.LightGreen,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.LightGreen,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 6, 57, 13, 24, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Front Left",
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.CornflowerBlue,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 6, 10, 43, 44, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Front Right",
                    Stroke = System.Windows.Media.Brushes.LightBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.LightBlue,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 6, 77, 33, 14, 6}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rear Left",
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.Green,
                    StrokeThickness = 1,
                    Values = new LiveCharts.ChartValues<double> { 4, 48, 45, 22, 12}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rear Right",
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.LightGreen,
                    StrokeThickness = 1,
                    Values = new LiveCharts.ChartValues<double> { 6, 57, 13, 24, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Front Left",
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.CornflowerBlue,
                    StrokeThickness = 1,
                    Values = new LiveCharts.ChartValues<double> { 6, 10, 43, 44, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Front Right",
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.LightBlue,
                    StrokeThickness = 1,
                    Values = new LiveCharts.ChartValues<double> { 6, 77, 33, 14, 6}
                }
            };
            // The lambda reads zoomWindowX_Start each time an axis label is drawn, not once here.
            // Labels therefore follow that member's current value: with zoomWindowX_Start at 500,
            // point 20 is labelled "520".
            XFormatterLapSetup = value => (value+zoomWindowX_Start).ToString("0");
            myTelemetry1.DisableAnimations = true;
            // Empties all eight series one by one, so both groups of four start without points.
            if (SeriesCollectionTelemetry1[0].Values.Count > 0) SeriesCollectionTelemetry1[0].Values.Clear();
            if (SeriesCollectionTelemetry1[1].Values.Count > 0) SeriesCollectionTelemetry1[1].Values.Clear();
            if (SeriesCollectionTelemetry1[2].Values.Count > 0) SeriesCollectionTelemetry1[2].Values.Clear();
            if (SeriesCollectionTelemetry1[3].Values.Count > 0) SeriesCollectionTelemetry1[3].Values.Clear();
            if (SeriesCollectionTelemetry1[4].Values.Count > 0) SeriesCollectionTelemetry1[4].Values.Clear();
            if (SeriesCollectionTelemetry1[5].Values.Count > 0) SeriesCollectionTelemetry1[5].Values.Clear();
            if (SeriesCollectionTelemetry1[6].Values.Count > 0) SeriesCollectionTelemetry1[6].Values.Clear();
            if (SeriesCollectionTelemetry1[7].Values.Count > 0) SeriesCollectionTelemetry1[7].Values.Clear();

            // Four series, all on the first Y axis (ScalesYAt 0), so App and Brake values are
            // drawn against one shared scale. App and Brake are yellow and red at width 2. AppC
            // and BrakeC follow in white at width 1 with the same sample data, so series i and
            // series i + 2 share a title stem.
            SeriesCollectionTelemetry3 = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "App",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 8000, 8400, 88, 120, 140, 160, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Brake",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 120, 60, 360, -0.04, 0.1, -0.1, 0.02}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "AppC",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 8000, 8400, 88, 120, 140, 160, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "BrakeC",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 120, 60, 360, -0.04, 0.1, -0.1, 0.02}
                }
            };
            // Animations are off for this chart as well, so each update redraws at once.
            myTelemetry3.DisableAnimations = true;

            // Eight scatter series titled "1" to "8", with fills running from CornflowerBlue
            // through the greens, Yellow and the oranges to Red. Setting the minimum and maximum
            // diameter both to 4 keeps every point the same size whatever weight it carries.
            // Values start empty, so this collection needs no clearing step.
            SeriesCollectionTelemetryEPMGear = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "1",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>() ,
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.CornflowerBlue
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "2",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.LightBlue
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "3",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Green
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "4",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.LightGreen
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "5",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Yellow
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "6",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Orange
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "7",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.OrangeRed
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "8",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Red
                }
            };
            myTelemetryEPMGear.DisableAnimations = true;
            // The collection goes straight onto the chart's Series, so this chart has its series
            // without depending on a binding through DataContext.
            myTelemetryEPMGear.Series = SeriesCollectionTelemetryEPMGear;

            // Corner order here is FL, FR, RL, RR, which differs from the RL, RR, FL, FR order at
            // indices 0 to 3 of SeriesCollectionTelemetry1. The same index therefore means a
            // different corner in each collection, even though the colours per corner match.
            SeriesCollectionTyreTemp = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Front Left",
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.CornflowerBlue,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 6, 10, 43, 44, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Front Right",
                    Stroke = System.Windows.Media.Brushes.LightBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.LightBlue,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 6, 77, 33, 14, 6}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rear Left",
                    Stroke = System.Windows.Media.Brushes.Green,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.Green,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 4, 48, 45, 22, 12}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rear Right",
                    Stroke = System.Windows.Media.Brushes.LightGreen,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.LightGreen,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 6, 57, 13, 24, 26}
                }
            };
            myChartTyreTemp.DisableAnimations = true;
            // Black tooltip at 90 percent opacity. The tyre wear, rival lap time and career
            // history charts use the same two settings.
            myChartTyreTemp.DataTooltip.Background = System.Windows.Media.Brushes.Black;
            myChartTyreTemp.DataTooltip.Opacity = 0.9;
            // Empties all four corner series so the tyre temperature chart starts blank.
            if (SeriesCollectionTyreTemp[0].Values.Count > 0) SeriesCollectionTyreTemp[0].Values.Clear();
            if (SeriesCollectionTyreTemp[1].Values.Count > 0) SeriesCollectionTyreTemp[1].Values.Clear();
            if (SeriesCollectionTyreTemp[2].Values.Count > 0) SeriesCollectionTyreTemp[2].Values.Clear();
            if (SeriesCollectionTyreTemp[3].Values.Count > 0) SeriesCollectionTyreTemp[3].Values.Clear();

            // Six compound series at indices 0 to 5: Hard, Medium, Soft, SuperSoft, Inter and Wet.
            // Only Hard and Medium set StrokeThickness (2 and 3), so the other four use the
            // library default width. Inter and Wet use opaque custom colours built from alpha 255
            // and RGB byte components, for both stroke and point markers.
            SeriesCollectionTyreWear = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Hard",
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.White,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 4, 48, 45, 22, 12}
                },
                 new LiveCharts.Wpf.LineSeries
                {
                    Title = "Medium",
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.Yellow,
                    StrokeThickness = 3,
                    Values = new LiveCharts.ChartValues<double> { 6, 57, 13, 24, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Soft",
                    Stroke = System.Windows.Media.Brushes.Red,
                    PointForeground = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    Values = new LiveCharts.ChartValues<double> { 6, 10, 43, 44, 26},
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "SuperSoft",
                    Stroke = System.Windows.Media.Brushes.Purple,
                    PointForeground = System.Windows.Media.Brushes.Purple,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    Values = new LiveCharts.ChartValues<double> { 6, 10, 43, 44, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Inter",
                    Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 130, 188, 93)),
                    PointForeground =  new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 130, 188, 93)),
                    Fill = System.Windows.Media.Brushes.Transparent,
                    Values = new LiveCharts.ChartValues<double> { 6, 10, 43, 44, 26}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Wet",
                    Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 17, 147, 255)),
                    PointForeground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 17, 147, 255)),
                    Fill = System.Windows.Media.Brushes.Transparent,
                    Values = new LiveCharts.ChartValues<double> { 6, 10, 43, 44, 26}
                }
            };
            myChartTyreWear.DisableAnimations = true;
            myChartTyreWear.DataTooltip.Background = System.Windows.Media.Brushes.Black;
            myChartTyreWear.DataTooltip.Opacity = 0.9;
            // Empties all six compound series.
            if (SeriesCollectionTyreWear[0].Values.Count > 0) SeriesCollectionTyreWear[0].Values.Clear();
            if (SeriesCollectionTyreWear[1].Values.Count > 0) SeriesCollectionTyreWear[1].Values.Clear();
            if (SeriesCollectionTyreWear[2].Values.Count > 0) SeriesCollectionTyreWear[2].Values.Clear();
            if (SeriesCollectionTyreWear[3].Values.Count > 0) SeriesCollectionTyreWear[3].Values.Clear();
            if (SeriesCollectionTyreWear[4].Values.Count > 0) SeriesCollectionTyreWear[4].Values.Clear();
            if (SeriesCollectionTyreWear[5].Values.Count > 0) SeriesCollectionTyreWear[5].Values.Clear();

            // Two series, Rival at index 0 in orange and Personal at index 1 in CornflowerBlue,
            // both width 2 with white point markers.
            SeriesCollectionRivalLapTimes = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rival",
                    Stroke = System.Windows.Media.Brushes.Orange,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.White,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 4, 48, 45, 22, 12}
                },
                 new LiveCharts.Wpf.LineSeries
                {
                    Title = "Personal",
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    PointForeground = System.Windows.Media.Brushes.White,
                    StrokeThickness = 2,
                    Values = new LiveCharts.ChartValues<double> { 6, 57, 13, 24, 26}
                }
            };
            // Y labels are produced by the static MainWindow.timeFormat. This chart prints each
            // axis value in whatever form that method returns.
            YFormatterLapTimes = value => MainWindow.timeFormat(value);
            // Same one-based shift as XFormatterLap: point 0 is labelled "1".
            XFormatterLapTimes = value => (value+1).ToString("0");
            // Animations off and the same black, 90 percent opacity tooltip as the other lap
            // charts.
            myChartRivalLapTime.DisableAnimations = true;
            myChartRivalLapTime.DataTooltip.Background = System.Windows.Media.Brushes.Black;
            myChartRivalLapTime.DataTooltip.Opacity = 0.9;

            // Four column charts, one per corner, each with a single series built from the same
            // nine sample bars. Colours follow the corner scheme of the line charts: FL
            // CornflowerBlue, FR LightBlue, RL Green, RR LightGreen.
            SeriesCollectionHistogramFL = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.ColumnSeries
                {
                    Title = "FL",
                    Fill = System.Windows.Media.Brushes.CornflowerBlue,
                    Values = new LiveCharts.ChartValues<double> { 10, 20, 50, 39, 150,70, 40, 8, 5}
                }
            };
            SeriesCollectionHistogramFR = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.ColumnSeries
                {
                    Title = "FR",
                    Fill = System.Windows.Media.Brushes.LightBlue,
                    Values = new LiveCharts.ChartValues<double> { 10, 20, 50, 39, 150,70, 40, 8, 5}
                }
            };

            SeriesCollectionHistogramRL = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.ColumnSeries
                {
                    Title = "RL",
                    Fill = System.Windows.Media.Brushes.Green,
                    Values = new LiveCharts.ChartValues<double> { 10, 20, 50, 39, 150,70, 40, 8, 5}
                }
            };

            SeriesCollectionHistogramRR = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.ColumnSeries
                {
                    Title = "RR",
                    Fill = System.Windows.Media.Brushes.LightGreen,
                    Values = new LiveCharts.ChartValues<double> { 10, 20, 50, 39, 150,70, 40, 8, 5}
                }
            };

            // Ten category labels with uneven steps: 15 apart up to 60, then 30 apart up to 180,
            // then a jump to 360. Labels are matched to columns by position, so the bar at index i
            // is drawn against LabelsX[i].
            LabelsX = new[] { "0", "15", "30", "45", "60", "90", "120", "150", "180", "360" };
            // Divides by 1000 and rounds to a whole number, so 12400 shows as "12" and 800 as "1".
            Formatter = value => (value/1000).ToString("0");

            // Two thin series at width 1, Rival at index 0 in yellow and Personal at index 1 in
            // light blue, with no markers and straight segments.
            SeriesCollectionRivalComparison = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rival",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 8000, 8400, 88, 120, 140, 160, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Personal",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.LightBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 700, 400, 188, 320, 40, 60, 25}
                }
            };
            // A single X label, "0", to start with.
            xLabelRival = new[] { "0"};
            // Empties both comparison series.
            if (SeriesCollectionRivalComparison[0].Values.Count > 0) SeriesCollectionRivalComparison[0].Values.Clear();
            if (SeriesCollectionRivalComparison[1].Values.Count > 0) SeriesCollectionRivalComparison[1].Values.Clear();

            // Seven wear series at indices 0 to 6: ICE, MGU-K, MGU-H, ES, TC, CE and GBX. All sit
            // on the first Y axis with width 3, no markers and straight segments. Only MGU-K sets
            // ToolTip, to a composite format string.
            SeriesCollectionCareerHistory = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "ICE Wear",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.DarkOrange,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 8000, 8400, 88, 120, 140, 160, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "MGU-K Wear",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    ToolTip = "{0} Value: {1:N2}",
                    Values = new LiveCharts.ChartValues<double> { 800, 840, 88, 120, 140, 1600, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "MGU-H Wear",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 8000, 8400, 88, 120, 140, 160, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "ES Wear",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 800, 840, 88, 120, 140, 1600, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "TC Wear",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.LightGreen,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 8000, 8400, 88, 120, 140, 160, 125}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "CE Wear",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Pink,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> {80, 84, 8, 12, 140, 160, 425}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GBX Wear",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Purple,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> {80, 84, 8, 12, 140, 160, 425}
                }
            };
            // The only chart in this constructor with animations switched on, so its points
            // animate into place on each update.
            chart_CareerHistory.DisableAnimations = false;
            // Black tooltip at 90 percent opacity, matching the tyre charts.
            chart_CareerHistory.DataTooltip.Background = System.Windows.Media.Brushes.Black;
            chart_CareerHistory.DataTooltip.Opacity = 0.9;

            // Two smoothed series on one axis: track temperature in orange and air temperature in
            // yellow, each with size 6 diamond markers. LineSmoothness 1 draws fully curved lines
            // between points, unlike the straight segments of the telemetry charts.
            SeriesCollectionRacePrepWeatherInfo1 = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Track Temperature",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Orange,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Diamond,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 33, 35, 36, 36, 35, 41, 39, 35,34}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Air Temperature",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Diamond,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 23, 25, 26, 26, 20, 31, 29, 28, 27}
                }
            };

            // One smoothed rain series in CornflowerBlue with size 6 circle markers.
            SeriesCollectionRacePrepWeatherInfo2 = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rain",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 40, 60, 55, 90, 20, 0, 15, 20, 15}
                }
            };

            // Same two-series layout as SeriesCollectionRacePrepWeatherInfo1 but made of separate
            // series objects, so clearing or filling one collection leaves the other untouched.
            SeriesCollectionRace2PrepWeatherInfo1 = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Track Temperature",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Orange,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Diamond,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 33, 35, 36, 36, 35, 41, 39, 35,34}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Air Temperature",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Diamond,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 23, 25, 26, 26, 20, 31, 29, 28, 27}
                }
            };

            // Seven series. Rain and the five compounds Soft, Medium, Hard, Inter and Wet plot on
            // Y axis 0, and Laptime plots on axis 1. Because Laptime uses ScalesYAt 1, the chart
            // needs a second Y axis at index 1. Rain is smoothed, while the tyre and lap time
            // lines use straight segments.
            SeriesCollectionPitstopStrategyInfo = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rain",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 4,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 8,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 40, 60, 55, 90, 20, 40, 40, 70, 80}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Soft",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.OrangeRed,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 4,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 8,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Medium",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 4,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 8,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Hard",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 4,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 8,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Inter",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Green,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 4,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 8,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Wet",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Blue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 4,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 8,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Laptime",
                    ScalesYAt = 1,
                    Stroke = System.Windows.Media.Brushes.Purple,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 4,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 8,
                    LineSmoothness = 0,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                }
            };
            // Animations off for the strategy chart.
            PitstopStrategyInfo.DisableAnimations = true;

            // Six tyre wear series with SuperSoft last, at index 5. This order (Soft, Medium,
            // Hard, Inter, Wet, SuperSoft) differs from SeriesCollectionTyreWear, where Hard is at
            // 0 and SuperSoft at 3. An index from one collection does not carry over to the other.
            SeriesCollectionPitstopStrategyTyreWearInfo = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Soft",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.OrangeRed,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness = 1,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Medium",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness = 1,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Hard",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.White,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness = 1,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Inter",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Green,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness = 1,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear Wet",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Blue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness = 1,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Tyre Wear SuperSoft",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Pink,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness = 1,
                    Values = new LiveCharts.ChartValues<double> { 100, 80, 65, 50, 40, 30, 25, 22,18}
                }
            };

            // Eleven scatter series. Series "1" to "6" have diameter 4, filled red, yellow, white,
            // light green, blue and pink. Series "7" to "11" have diameter 2 and reuse the first
            // five colours in the same order. For k from 1 to 5, series k and series k + 6
            // therefore share a colour and differ only in point size.
            SeriesCollectionPitStopScenario = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "1",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>() ,
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Red
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "2",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Yellow
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "3",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.White
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "4",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.LightGreen
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "5",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Blue
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "6",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 4,
                    MaxPointShapeDiameter = 4,
                    Fill = System.Windows.Media.Brushes.Pink
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "7",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 2,
                    MaxPointShapeDiameter = 2,
                    Fill = System.Windows.Media.Brushes.Red
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "8",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 2,
                    MaxPointShapeDiameter = 2,
                    Fill = System.Windows.Media.Brushes.Yellow
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "9",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 2,
                    MaxPointShapeDiameter = 2,
                    Fill = System.Windows.Media.Brushes.White
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "10",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 2,
                    MaxPointShapeDiameter = 2,
                    Fill = System.Windows.Media.Brushes.LightGreen
                },
                new LiveCharts.Wpf.ScatterSeries
                {
                    Title = "11",
                    Values = new LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint>(),
                    MinPointShapeDiameter = 2,
                    MaxPointShapeDiameter = 2,
                    Fill = System.Windows.Media.Brushes.Blue
                }
            };
            pitstopScenarioPlot.DisableAnimations = true;
            // Assigned directly, like the engine speed scatter chart, rather than through a
            // binding.
            pitstopScenarioPlot.Series = SeriesCollectionPitStopScenario;

            // Same sample-then-clear pattern as the tables above. Here Clear runs without a Count
            // check because the initialiser has just added an entry.
            ObservableCollection<SessionHistortyData> tyreWearCollectionDataColl = new()
            {
                new SessionHistortyData() { TyreType = "Melbourne"}
            };
            // tyreWearCollection now refers to the same instance as the local, so clearing through
            // either name empties both.
            tyreWearCollection = tyreWearCollectionDataColl;
            tyreWearCollection.Clear();
            
            // Same pattern for fuel entries, leaving fuelConsumptionCollection empty as well.
            ObservableCollection<SessionHistoryDataFuel> fuelConsumptionCollectionDataColl = new()
            {
                new SessionHistoryDataFuel() { FormulaType = "Melbourne"}
            };
            fuelConsumptionCollection = fuelConsumptionCollectionDataColl;
            fuelConsumptionCollection.Clear();

            // Built here, after the pit stop collections but before the clearing block below,
            // which reads all four weather collections. This one has to exist before that block
            // runs.
            SeriesCollectionRace2PrepWeatherInfo2 = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rain",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Circle,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 40, 60, 55, 90, 20, 0, 15, 20, 15}
                }
            };

            // Empties every weather series: two in each temperature collection and one in each
            // rain collection.
            if (SeriesCollectionRacePrepWeatherInfo1[0].Values.Count > 0) SeriesCollectionRacePrepWeatherInfo1[0].Values.Clear();
            if (SeriesCollectionRacePrepWeatherInfo1[1].Values.Count > 0) SeriesCollectionRacePrepWeatherInfo1[1].Values.Clear();
            if (SeriesCollectionRacePrepWeatherInfo2[0].Values.Count > 0) SeriesCollectionRacePrepWeatherInfo2[0].Values.Clear();
            if (SeriesCollectionRace2PrepWeatherInfo1[0].Values.Count > 0) SeriesCollectionRace2PrepWeatherInfo1[0].Values.Clear();
            if (SeriesCollectionRace2PrepWeatherInfo1[1].Values.Count > 0) SeriesCollectionRace2PrepWeatherInfo1[1].Values.Clear();
            if (SeriesCollectionRace2PrepWeatherInfo2[0].Values.Count > 0) SeriesCollectionRace2PrepWeatherInfo2[0].Values.Clear();
            
            
            myTelemetry3.DisableAnimations = true;

            // Track and air temperature plot on Y axis 1 and Rain % on axis 0. That is the reverse
            // of the other weather charts, where temperatures use axis 0.
            SeriesCollectionRainPredictionInfo = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Track Temperature",
                    ScalesYAt = 1,
                    Stroke = System.Windows.Media.Brushes.Orange,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Diamond,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 33, 35, 36, 36, 35, 41, 39, 35,34}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Air Temperature",
                    ScalesYAt = 1,
                    Stroke = System.Windows.Media.Brushes.Yellow,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Diamond,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 23, 25, 26, 26, 20, 31, 29, 28, 27}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "Rain %",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 3,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.Diamond,
                    PointGeometrySize = 6,
                    LineSmoothness =1,
                    Values = new LiveCharts.ChartValues<double> { 90, 80, 40, 70, 20, 31, 29, 28, 27}
                }
            };
            // Sets label formatting on the chart's own axes rather than through a bound formatter,
            // rounding both to whole numbers. Indexing AxisY[0] and AxisY[1] needs both axes to
            // exist once the markup is loaded; otherwise the indexer throws.
            this.myRainPreditionInfo1.AxisY[0].LabelFormatter = value => value.ToString("0");
            this.myRainPreditionInfo1.AxisY[1].LabelFormatter = value => value.ToString("0");
            // Empties all three prediction series.
            if (SeriesCollectionRainPredictionInfo[0].Values.Count > 0) SeriesCollectionRainPredictionInfo[0].Values.Clear();
            if (SeriesCollectionRainPredictionInfo[1].Values.Count > 0) SeriesCollectionRainPredictionInfo[1].Values.Clear();
            if (SeriesCollectionRainPredictionInfo[2].Values.Count > 0) SeriesCollectionRainPredictionInfo[2].Values.Clear();

            // The four two-series hardware charts share one layout: series 0 titled with 1 in
            // CornflowerBlue and series 1 titled with 2 in Red, width 2, no markers and straight
            // segments. Index 0 and index 1 mean the same slot in each of them.
            SeriesCollectionGPUUsage = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Usage 1",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 40, 34, 28, 72, 65, 65, 25}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Usage 2",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 80, 84, 88, 12, 14, 16, 15}
                }
            };

            SeriesCollectionGPUPower = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Power 1",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 40, 34, 28, 72, 65, 65, 25}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Power 2",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 80, 84, 88, 12, 14, 16, 15}
                }
            };

            SeriesCollectionCPUUsage = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "CPU Usage 1",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 40, 34, 28, 72, 65, 65, 25}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "CPU Usage 2",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 80, 84, 88, 12, 14, 16, 15}
                }
            };

            SeriesCollectionFPS = new LiveCharts.SeriesCollection
            {
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "FPS 1",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 40, 34, 28, 72, 65, 65, 25}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "FPS 2",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 80, 84, 88, 12, 14, 16, 15}
                }
            };

            // Four series: GPU Temp 1 and 2 at indices 0 and 1 keep the blue and red of the other
            // hardware charts, and the hotspot pair at indices 2 and 3 uses light blue and pink.
            SeriesCollectionTempFan = new LiveCharts.SeriesCollection
            {

                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Temp 1",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.CornflowerBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 40, 34, 28, 72, 65, 65, 25}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Temp 2",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Red,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 80, 84, 88, 12, 14, 16, 15}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Temp Hotspot 1",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.LightBlue,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 40, 34, 28, 72, 65, 65, 25}
                },
                new LiveCharts.Wpf.LineSeries
                {
                    Title = "GPU Temp Hotspot 2",
                    ScalesYAt = 0,
                    Stroke = System.Windows.Media.Brushes.Pink,
                    Fill = System.Windows.Media.Brushes.Transparent,
                    StrokeThickness = 2,
                    PointGeometry = LiveCharts.Wpf.DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness =0,
                    Values = new LiveCharts.ChartValues<double> { 80, 84, 88, 12, 14, 16, 15}
                }
            };
            // Animations off for all five hardware charts.
            chart_CPUUsage.DisableAnimations = true;
            chart_FPS.DisableAnimations = true;
            chart_GPUUsage.DisableAnimations = true;
            chart_GPUPower.DisableAnimations = true;
            chart_TempFan.DisableAnimations = true;
            // Empties both series of each two-series hardware collection, then all four
            // temperature series, so every hardware chart starts blank.
            if (SeriesCollectionGPUUsage[0].Values.Count > 0) SeriesCollectionGPUUsage[0].Values.Clear();
            if (SeriesCollectionGPUPower[0].Values.Count > 0) SeriesCollectionGPUPower[0].Values.Clear();
            if (SeriesCollectionCPUUsage[0].Values.Count > 0) SeriesCollectionCPUUsage[0].Values.Clear();
            if (SeriesCollectionFPS[0].Values.Count > 0) SeriesCollectionFPS[0].Values.Clear();
            if (SeriesCollectionGPUUsage[1].Values.Count > 0) SeriesCollectionGPUUsage[1].Values.Clear();
            if (SeriesCollectionGPUPower[1].Values.Count > 0) SeriesCollectionGPUPower[1].Values.Clear();
            if (SeriesCollectionCPUUsage[1].Values.Count > 0) SeriesCollectionCPUUsage[1].Values.Clear();
            if (SeriesCollectionFPS[1].Values.Count > 0) SeriesCollectionFPS[1].Values.Clear();
            if (SeriesCollectionTempFan[0].Values.Count > 0) SeriesCollectionTempFan[0].Values.Clear();
            if (SeriesCollectionTempFan[1].Values.Count > 0) SeriesCollectionTempFan[1].Values.Clear();
            if (SeriesCollectionTempFan[2].Values.Count > 0) SeriesCollectionTempFan[2].Values.Clear();
            if (SeriesCollectionTempFan[3].Values.Count > 0) SeriesCollectionTempFan[3].Values.Clear();

            // The charts' Series bindings resolve against this window's own properties, the
            // SeriesCollection members assigned above.
            this.DataContext = this;
        }
    }

}
