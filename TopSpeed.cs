/*
 * Row for the top speed table: position, name, display text, and a float for sorting.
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
