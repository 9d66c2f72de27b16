/*
 * Describes one driver with league, team, user and status fields. TeamID and DriverTeam are set
 * separately, and nothing here keeps the number and the referenced Team object in agreement.
 */
namespace TeamTelemetry_F1_2023
{
    public class Driver
    {
        public int Idx { get; set; }
        public int ID { get; set; }
        public string? Name { get; set; }
        public int LeagueID { get; set; }
        public string? Country { get; set; }
        public int TeamID { get; set; }
        public Team? DriverTeam { get; set; }
        public bool Active { get; set; }
        public int PenaltyPoints { get; set; }
        public bool Reserve { get; set; }
        public int UserID { get; set; }
        public string? InputMethod { get; set; }

    }
}
