using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// One row of the Database window's list: a stored lap, its values already formatted for display.
    /// </summary>
    public class DataBaseCollection
    {
        public string Date { get; set; }
        public string Time { get; set; }
        public string Track { get; set; }
        public string Weather { get; set; }
        public string Session { get; set; }
        public string Formula { get; set; }
        public string LapTime { get; set; }
        public string S1 { get; set; }
        public string S2 { get; set; }
        public string S3 { get; set; }
        public string File { get; set; }
        public string LongFile { get; set; }
        public string Valid { get; set; }
        public string Favorite { get; set; }
        public SolidColorBrush FavColor { get; set; }
        public string Tyre { get; set; }
        public string Fuel { get; set; }
        public string Car { get; set; }
        public string DRS1 { get; set; }
        public string DRS2 { get; set; }
        public string DRS3 { get; set; }
        public string FuelMix { get; set; }
        public string Engine { get; set; }
        public string SetupName { get; set; }
        public string KPI_FL { get; set; }
        public string KPI_C { get; set; }
        public string KPI_S { get; set; }
        public string TopSpeed { get; set; }
        public string FuelCons { get; set; }
        public string TyreCons { get; set; }
        public string BestQR { get; set; }
        public string Lap { get; set; }
        public long SeasonId { get; set; }
        public long WeekendId { get; set; }
    }
}
