/*
 * Holds a driver's name with a stop number and tyre value.
 */
namespace TeamTelemetry_F1_2023
{
    public class FinishStrategy
    {

        public string? DriverName { get; set; }
        public int DriverStop { get; set; }
        public int DriverTyre { get; set; }
    }
}
