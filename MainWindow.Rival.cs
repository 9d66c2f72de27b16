namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Values the receiver keeps for the Rival tab, by car index.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Overtakes the car made in this session (OVTK events).
        /// </summary>
        public static int[] data_overtakes = new int[22];
        /// <summary>
        /// Mean inner tyre temperature (°C) of each wheel over the car's running lap.
        /// </summary>
        public static LapAverage tyreTempLapAverage = new LapAverage();
    }
}
