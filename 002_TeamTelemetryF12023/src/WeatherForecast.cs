/*
 * Holds one forecast entry as optional text: session type, time offset, weather, track and air
 * temperatures.
 */
namespace TeamTelemetry_F1_2023
{
    public class WeatherForecast
    {
        public string? SessionType { get; set; }
        public string? TimeOffset { get; set; }
        public string? Weather { get; set; }
        public string? TrackTemperature { get; set; }
        public string? AirTemperature { get; set; }
    }
}
