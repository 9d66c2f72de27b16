/*
 * Holds tyre-wear and lap-time averages for a formula type and tyre compound, all as text, counts
 * included; properties stay null until assigned.
 */
namespace TeamTelemetry_F1_2023
{
    public class SessionHistortyData
    {
        public string FormulaType { get; set; }
        public string TyreType { get; set; }
        public string TyreWearRaceAvg { get; set; }
        public string TyreWearWeekendAvg { get; set; }
        public string LapTimeRaceAvg { get; set; }
        public string LapTimeWeekendAvg { get; set; }
        public string DataCount { get; set; }

    }
}
