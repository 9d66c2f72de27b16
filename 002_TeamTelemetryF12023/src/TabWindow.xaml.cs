/*
 * Holds the chart data and axis settings that the window's charts read, with no logic of its own.
 * It stores LiveCharts SeriesCollection properties for telemetry, tyre, engine, weather, career
 * and hardware charts, plus axis label arrays, value formatters and a track list. Some members are
 * instance properties, set per window; others are static and so shared.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using LiveCharts;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// These are plain auto properties whose setters raise no change notification, so swapping
        /// in a new collection is not announced to a binding by these setters.
        /// </summary>
        public SeriesCollection SeriesCollectionFuel { get; set; }      // Fuel graph in Telemetry tab
        public SeriesCollection SeriesCollectionTyreWear { get; set; }  // Tyre wear graph in Telemetry tab
        public SeriesCollection SeriesCollectionRivalLapTimes { get; set; }  // Compare laptimes in Telemetry tab
        public SeriesCollection SeriesCollectionTyreTemp { get; set; }      // Carcass temperature
        public SeriesCollection SeriesCollectionEngineTemp { get; set; }      // Engine temperature
        public SeriesCollection SeriesCollectionEnginePower { get; set; }      // Engine power
        public SeriesCollection SeriesCollectionTelemetry1 { get; set; }    // Telemetry data

        /// <summary>
        /// Static, so one collection is shared by every TabWindow instance and can be reached
        /// without one.
        /// </summary>
        public static SeriesCollection SeriesCollectionTelemetry3 { get; set; }    // Telemetry data Panel 2
        public SeriesCollection SeriesCollectionTelemetryEPMGear { get; set; }
        public SeriesCollection SeriesCollectionHistogramFL { get; set; }
        public SeriesCollection SeriesCollectionHistogramFR { get; set; }
        public SeriesCollection SeriesCollectionHistogramRL { get; set; }
        public SeriesCollection SeriesCollectionHistogramRR { get; set; }
        /// <summary>
        /// Label arrays are matched to chart points by position, so index i labels the point at
        /// position i.
        /// </summary>
        public string[] Labels { get; set; }            // Graph labels
        public string[] LabelsX { get; set; }            // Graph labels
        public string[] LabelsT { get; set; }            // Graph labels
        /// <summary>
        /// Each formatter turns a numeric axis value into the text shown for it.
        /// </summary>
        public Func<double, string> YFormatter { get; set; }

        public Func<double, string> YFormatterLapTimes { get; set; }
        public Func<double, string> XFormatterLap { get; set; }
        public Func<double, string> XFormatterLapTimes { get; set; }
        public Func<double, string> XFormatterLapSetup { get; set; }

        public string[] xLabelRival { get; set; }
        public Func<double, string> Formatter { get; set; }

        public SeriesCollection SeriesCollectionRivalComparison { get; set; }
        public SeriesCollection SeriesCollectionRacePrepWeatherInfo1 { get; set; }
        public SeriesCollection SeriesCollectionRacePrepWeatherInfo2 { get; set; }

        /// <summary>
        /// These three are static, like SeriesCollectionTelemetry3, so all windows share one value
        /// for each.
        /// </summary>
        public static SeriesCollection SeriesCollectionRace2PrepWeatherInfo1 { get; set; }
        public static SeriesCollection SeriesCollectionRace2PrepWeatherInfo2 { get; set; }
        public static SeriesCollection SeriesCollectionRainPredictionInfo { get; set; }

        public SeriesCollection SeriesCollectionCareerHistory { get; set; }
        public SeriesCollection SeriesCollectionGPUUsage { get; set; }
        public SeriesCollection SeriesCollectionGPUPower { get; set; }
        public SeriesCollection SeriesCollectionCPUUsage { get; set; }
        public SeriesCollection SeriesCollectionFPS { get; set; }
        public SeriesCollection SeriesCollectionTempFan { get; set; }


        /// <summary>
        /// Static and shared across windows; as an ObservableCollection it reports added and
        /// removed items to bound lists, which the string arrays above do not.
        /// </summary>
        public static ObservableCollection<RaceTrackDescription> myTrackDescSetup { get; set; } // Used in TeamSetup page

    }
}
