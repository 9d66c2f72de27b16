/*
 * Pairs a team ID and name with a color value kept as text.
 */
namespace TeamTelemetry_F1_2023
{
    public class TeamColorData
    {
        public int ID { get; set; }
        public string TeamColor { get; set; }

        public string Name { get; set; }
    }
}
