/*
 * Holds one driver's race position, name, top speed as display text and a numeric sort key.
 */
namespace TeamTelemetry_F1_2023
{
    public class TopSpeed
    {
        public int DriverPos { get; set; }
        public string DriverName { get; set; }
        public string topSpeed { get; set; }
        public float topSpeedSort { get; set; }
    }
}
