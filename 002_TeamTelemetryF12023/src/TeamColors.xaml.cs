/*
 * Plain record pairing a team ID with optional color and name text.
 */
using System.Data.SQLite;

namespace TeamTelemetry_F1_2023
{
    public class TeamColorData
    {
        public int ID { get; set; }

        public string? TeamColor { get; set; }

        public string? Name { get; set; }

    }
}
