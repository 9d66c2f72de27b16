/*
 * Plain settable properties hold one stored session record and have no logic of their own. The
 * record has season, weekend and session identifiers, finishing position, car, pit stops,
 * penalties, points, tyre wear per compound, overtakes, laps and fuel.
 */
namespace TeamTelemetry_F1_2023
{
    public class CareerHistory
    {
        public long Id { get; set; } 
        /// <summary>
        /// Date, best lap time and grid position are kept as text, so any parsing or ordering by
        /// them happens outside this class.
        /// </summary>
        public string? Date { get; set; }
        public long SeasonId { get; set; }
        public long WeekEndId { get; set; }
        public long SessionId { get; set; }
        public string? SessionType { get; set; }
        public string? SessionEra { get; set; }
        public string? Track { get; set; }
        public int Pos { get; set; }
        public string? Car { get; set; }
        public string? DriverBestLapTime { get; set; }
        public int DriverNumPitStops { get; set; }
        public int DriverNumPenalty { get; set; }
        public int DriverPenaltyTime { get; set; }
        public int DriverPoints { get; set; }
        public string? DriverGridPos { get; set; }
        public string? DriverStatus { get; set; }
        public double TyreWearSoft { get; set; }
        public double TyreWearMedium { get; set; }
        public double TyreWearHard { get; set; }
        public string? NetworkGame { get; set; }
        public int DriverOvertakes { get; set; }
        public int DriverLaps { get; set; }
        public double DriverFuel { get; set; }
    }
}
