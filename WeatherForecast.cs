/*
 * Row holding one weather forecast entry, with session, time offset, weather and temperatures
 * stored as display strings.
 */
namespace TeamTelemetry_F1_2023
{
    public class WeatherForecast
    {
        public string SessionType { get; set; }
        public string TimeOffset { get; set; }
        public string Weather { get; set; }
        public string TrackTemperature { get; set; }
        public string AirTemperature { get; set; }
    }
}
