/*
 * One driver's result in a race, linked by driver, team and race ids. It holds position, points,
 * stops and a fastest-lap flag, with penalties, status and gap as text.
 */
namespace TeamTelemetry_F1_2023
{

    class RacingHubResults
    {
        public int DriverID { get; set; }

        public int TeamID { get; set; }

        public int RacePosition { get; set; }

        public string Penalties { get; set; }

        public int Points { get; set; }

        public string RaceStatus { get; set; }

        public bool FastestLap { get; set; }

        public int RaceID { get; set; }

        public int RaceStops { get; set; }

        public string Gap { get; set; }


    }

}
