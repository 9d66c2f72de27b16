/*
 * Session details for export: track name and track temperature.
 */
namespace TeamTelemetry_F1_2023
{
    class JsonSessionInfo
    {

        public string Track { get; set; }

        public int TrackTemperature { get; set; }

    }
}
