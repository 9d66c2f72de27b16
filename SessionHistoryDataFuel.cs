/*
 * Holds fuel averages and a data count for a formula type, all as text that may be null.
 */
namespace TeamTelemetry_F1_2023
{
    public class SessionHistoryDataFuel
    {
        public string FormulaType { get; set; }
        public string? FuelRaceAvg { get; set; }
        public string? FuelWeekendAvg { get; set; }
        public string? DataCount { get; set; }
    }
}
