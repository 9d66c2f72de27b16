/*
 * Holds one lap time entry as plain strings, including the name, date, sectors, session, car and
 * delta, with no logic.
 */
namespace TeamTelemetry_F1_2023
{
    public class RaceLapTimeFriends
    {
        public string friendName { get; set; }
        public string friendDate { get; set; }
        public string friendLapTime { get; set; }
        public string friendS1 { get; set; }
        public string friendS2 { get; set; }
        public string friendS3 { get; set; }
        public string friendSession { get; set; }
        public string friendCar { get; set; }
        public string friendDelta { get; set; }
    }
}
