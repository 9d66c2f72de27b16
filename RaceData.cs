/*
 * Holds the values for one row of the race timing list (RaceData) and one row of the per-lap
 * statistics (RaceStats) as plain auto-properties with no logic. Most displayed figures are kept
 * as already formatted strings, and many of them have a matching SolidColorBrush property for
 * their colour. RaceTimeTable reads a RaceData back from a clicked row's DataContext and uses its
 * DriverPos to choose the driver to show.
 */
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public class RaceData
    {
        /// <summary>
        /// RaceTimeTable uses this as an index into MainWindow.m_Platz, so it must be a valid index
        /// in that array.
        /// </summary>
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public SolidColorBrush ColorDriverName { get; set; }
        public SolidColorBrush ColorTeam { get; set; }
        public string DriverS1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string DriverS2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string DriverS3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string DriverLastLap { get; set; }
        public SolidColorBrush ColorLastLap { get; set; }
        public string DriverLastLapDelta { get; set; }
        public SolidColorBrush ColorLastLapDelta { get; set; }
        public string DriverDiff { get; set; }
        public string DriverWarnings { get; set; }
        public string DriverPenalty { get; set; }
        public string DriverBestLap { get; set; }
        public SolidColorBrush ColorBestLap { get; set; }
        /// <summary>
        /// Tyre entries come in eight fixed numbered slots, each a Uri with a string beside it;
        /// there is no count property, so unused slots must be detected by their values.
        /// </summary>
        public System.Uri DriverTyres1 { get; set; }
        public string DriverTyresHist1 { get; set; }
        public System.Uri DriverTyres2 { get; set; }
        public string DriverTyresHist2 { get; set; }
        public System.Uri DriverTyres3 { get; set; }
        public string DriverTyresHist3 { get; set; }
        public System.Uri DriverTyres4 { get; set; }
        public string DriverTyresHist4 { get; set; }
        public System.Uri DriverTyres5 { get; set; }
        public string DriverTyresHist5 { get; set; }
        public System.Uri DriverTyres6 { get; set; }
        public string DriverTyresHist6 { get; set; }
        public System.Uri DriverTyres7 { get; set; }
        public string DriverTyresHist7 { get; set; }
        public System.Uri DriverTyres8 { get; set; }
        public string DriverTyresHist8 { get; set; }
        public string DriverPit { get; set; }
        public int DriverGridPos { get; set; }
    }

    /// <summary>
    /// One lap's row: sector and lap times as strings with their colour brushes, plus text values
    /// for wear, fuel, ERS and the driving figures.
    /// </summary>
    public class RaceStats
    {
        public int lap { get; set; }
        public string t_S1 { get; set; }
        public SolidColorBrush ColorS1 { get; set; }
        public string t_S2 { get; set; }
        public SolidColorBrush ColorS2 { get; set; }
        public string t_S3 { get; set; }
        public SolidColorBrush ColorS3 { get; set; }
        public string t_lapTime { get; set; }
        public SolidColorBrush ColorLapTime { get; set; }
        public System.Uri tyres { get; set; }
        /// <summary>
        /// A numeric width stored next to the tyres Uri.
        /// </summary>
        public double tyresWidth { get; set; }
        public string wear { get; set; }
        public string fuel { get; set; }
        public string ers { get; set; }
        public string fullLoad { get; set; }
        public string coasting { get; set; }
        public string KPIsteer { get; set; }
        public string topSpeed { get; set; }
    }
}
