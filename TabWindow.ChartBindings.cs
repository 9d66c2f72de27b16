/*
 * Declares the data that the window's charts and lists use: LiveCharts series collections, string
 * arrays for axis labels, and Func<double, string> delegates that turn an axis value into label
 * text. None of these auto-properties has an initializer, so each is null until it is assigned.
 * Setting a property raises no change notification.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using LiveCharts;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        public SeriesCollection SeriesCollectionFuel { get; set; }
        public SeriesCollection SeriesCollectionTyreWear { get; set; }
        public SeriesCollection SeriesCollectionRivalLapTimes { get; set; }
        public SeriesCollection SeriesCollectionTyreTemp { get; set; }
        public SeriesCollection SeriesCollectionEngineTemp { get; set; }
        public SeriesCollection SeriesCollectionEnginePower { get; set; }
        public SeriesCollection SeriesCollectionTelemetry1 { get; set; }
        /// <summary>
        /// Static, so one collection is shared by every TabWindow instance and can be reached
        /// without an instance. The same holds for the other static members below.
        /// </summary>
        public static SeriesCollection SeriesCollectionTelemetry3 { get; set; }
        public SeriesCollection SeriesCollectionTelemetryEPMGear { get; set; }
        public SeriesCollection SeriesCollectionPitStopScenario { get; set; }
        public SeriesCollection SeriesCollectionHistogramFL { get; set; }
        public SeriesCollection SeriesCollectionHistogramFR { get; set; }
        public SeriesCollection SeriesCollectionHistogramRL { get; set; }
        public SeriesCollection SeriesCollectionHistogramRR { get; set; }
        /// <summary>
        /// Each label array maps an axis position to the text shown there, so it needs as many
        /// entries as the matching series has points.
        /// </summary>
        public string[] Labels { get; set; }
        public string[] LabelsX { get; set; }
        public string[] LabelsT { get; set; }
        /// <summary>
        /// A chart calls a formatter with a raw axis value and shows the string it returns. For
        /// example, x =&gt; x.ToString("0.0") would show 1.25 as "1.3".
        /// </summary>
        public Func<double, string> YFormatter { get; set; }
        public Func<double, string> YFormatterN { get; set; }
        public Func<double, string> YFormatterF1 { get; set; }
        public Func<double, string> YFormatterF2 { get; set; }
        public Func<double, string> YFormatterLapTimes { get; set; }

        public Func<double, string> XFormatterLap { get; set; }
        public Func<double, string> XFormatterF1 { get; set; }
        public Func<double, string> XFormatterLapTimes { get; set; }
        public Func<double, string> XFormatterLapSetup { get; set; }

        public string[] xLabelRival { get; set; }
        public Func<double, string> Formatter { get; set; }
        public SeriesCollection SeriesCollectionRivalComparison { get; set; }
        public SeriesCollection SeriesCollectionRacePrepWeatherInfo1 { get; set; }
        public SeriesCollection SeriesCollectionRacePrepWeatherInfo2 { get; set; }
        public static SeriesCollection SeriesCollectionRace2PrepWeatherInfo1 { get; set; }
        public static SeriesCollection SeriesCollectionRace2PrepWeatherInfo2 { get; set; }
        public SeriesCollection SeriesCollectionPitstopStrategyInfo { get; set; }
        public SeriesCollection SeriesCollectionPitstopStrategyTyreWearInfo { get; set; }
        public static SeriesCollection SeriesCollectionRainPredictionInfo { get; set; }
        public SeriesCollection SeriesCollectionCareerHistory { get; set; }

        public SeriesCollection SeriesCollectionGPUUsage { get; set; }
        public SeriesCollection SeriesCollectionGPUPower { get; set; }
        public SeriesCollection SeriesCollectionCPUUsage { get; set; }
        public SeriesCollection SeriesCollectionFPS { get; set; }
        public SeriesCollection SeriesCollectionTempFan { get; set; }
        /// <summary>
        /// Static and shared across windows. Because this is an ObservableCollection, adding or
        /// removing a track description raises CollectionChanged, but assigning a new collection to
        /// the property does not raise any notification.
        /// </summary>
        public static ObservableCollection<RaceTrackDescription> myTrackDescSetup { get; set; }
    }
}
