/*
 * Holds one row of career history as a mutable property bag with no logic of its own: season,
 * weekend and session identifiers, plus track, car, result and per-driver statistics. Strings
 * start as null and numeric fields as zero until set.
 */
using System.Data.SQLite;

namespace TeamTelemetry_F1_2023
{
    public class CareerHistory
    {
        public long Id { get; set; }

        public string Date { get; set; }

        public long SeasonId { get; set; }

        public long WeekEndId { get; set; }

        public long SessionId { get; set; }

        public string SessionType { get; set; }

        public string SessionEra { get; set; }

        public string Track { get; set; }

        public int Pos { get; set; }

        public string Car { get; set; }

        /// <summary>
        /// The lap time is kept as text, so this class does not compare or sum it numerically.
        /// </summary>
        public string DriverBestLapTime { get; set; }

        public int DriverNumPitStops { get; set; }

        public int DriverNumPenalty { get; set; }

        public int DriverPenaltyTime { get; set; }

        public int DriverPoints { get; set; }

        public string DriverGridPos { get; set; }

        public string DriverStatus { get; set; }

        public double TyreWearSoft { get; set; }
        public double TyreWearMedium { get; set; }
        public double TyreWearHard { get; set; }

        public string NetworkGame { get; set; }

        public int DriverOvertakes { get; set; }

        public int DriverLaps { get; set; }

        public double DriverFuel { get; set; }
    }
}
