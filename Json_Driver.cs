namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// One driver written into the export.
    /// </summary>
    class Json_Driver
    {

        public string Name { get; set; }

    }
}
