/*
 * Holds display-ready values for one driver's standings row and for that driver's per-lap records,
 * pairing text with WPF brushes, font sizes, heights and image URIs so each entry carries its own
 * formatting.
 */
using System;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public class RaceInfo
    {
        public string DriverPos { get; set; }
        public SolidColorBrush DriverPosColorForeground { get; set; }
        public SolidColorBrush DriverPosColor { get; set; }
        /// <summary>
        /// Typed as the base Brush, unlike the other colours, so any brush kind can be assigned
        /// here.
        /// </summary>
        public Brush DriverTeamColor { get; set; }
        public double DriverTeamHeight { get; set; }
        public string DriverName { get; set; }
        public SolidColorBrush DriverNameColor { get; set; }
        public double DriverNameFontSize { get; set; }
        public string DriverInfo { get; set; }
        public double DriverInfoFontSize { get; set; }
        /// <summary>
        /// A numeric key kept apart from the text DriverPos, so ordering needs no string parsing.
        /// </summary>
        public double DriverSort { get; set; }
        public Uri DriverPosSymbol { get; set; }
        public double DriverPosSymbolHeight { get; set; }
        public string DriverPosChange { get; set; }
        public string DriverStops { get; set; }
    }

    public class RaceInfoLapTimes
    {
        public int DriverLap { get; set; }
        public string DriverTopSpeed { get; set; }
        public string DriverLapTime { get; set; }
        public Uri DriverTyre { get; set; }
        public string DriverTyreWear { get; set; }
        public double DriverInfoFontSize { get; set; }
    }
}
