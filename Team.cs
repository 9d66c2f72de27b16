namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// League team that a driver is attached to (Driver.DriverTeam).
    /// </summary>
    public class Team
    {
        public int ID { get; set; }
        public string? Name { get; set; }
    }
}
