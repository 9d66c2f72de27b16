/*
 * Mutable driver record holding identity, league, country, team and status fields, with no
 * behavior.
 */
using System.Data.SQLite;

namespace TeamTelemetry_F1_2023
{
    public class Driver
    {
        public int Idx { get; set; }

        public int ID { get; set; }

        public string Name { get; set; }

        public int LeagueID { get; set; }

        public string Country { get; set; }

        public int TeamID { get; set; }

        /// <summary>
        /// DriverTeam is set independently of TeamID, and nothing in this class keeps the two in
        /// agreement.
        /// </summary>
        public Team DriverTeam { get; set; }

        public bool Active { get; set; }

        public int PenaltyPoints { get; set; }

        public bool Reserve { get; set; }

        public int UserID { get; set; }

        public string InputMethod { get; set; }
    }
}
