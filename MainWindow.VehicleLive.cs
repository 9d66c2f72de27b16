using System;
using System.Data.SQLite;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The player car's lap record behind the Vehicle tab and the Vehicle Status window, and the
    /// per-compound tyre wear statistics it completes lap by lap.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The player car's record of the running session (fed by the receiver thread).
        /// </summary>
        public static readonly VehicleLive vehicleLive = new VehicleLive();

        /// <summary>
        /// Hands the packet to vehicleLive; a lap the player completes on tyres that were not
        /// changed during it counts its wear (%) in the statistics of its compound.
        /// </summary>
        private static void ApplyVehicleLive(PacketHeader p)
        {
            int lap = vehicleLive.Apply(p), car = m_playerCarIndex;
            double wear = vehicleLive.WearOfLap(lap);
            if (lap == 0 || double.IsNaN(wear) || vehicleLive.Compound[lap] >= mTyreLong.Length)
                return;
            switch (mTyreLong[vehicleLive.Compound[lap]])
            {
                case "Soft":
                    AddTyreWear(data_tyreWearSoftLaps, data_tyreWearSoftWear, data_tyreWearSoftSum, data_tyreWearSoftAvrg, data_tyreWearSoftMin, data_tyreWearSoftMax, car, wear);
                    break;
                case "Medium":
                    AddTyreWear(data_tyreWearMediumLaps, data_tyreWearMediumWear, data_tyreWearMediumSum, data_tyreWearMediumAvrg, data_tyreWearMediumMin, data_tyreWearMediumMax, car, wear);
                    break;
                case "Hard":
                    AddTyreWear(data_tyreWearHardLaps, data_tyreWearHardWear, data_tyreWearHardSum, data_tyreWearHardAvrg, data_tyreWearHardMin, data_tyreWearHardMax, car, wear);
                    break;
                case "Super Soft":
                    AddTyreWear(data_tyreWearSuperSoftLaps, data_tyreWearSuperSoftWear, data_tyreWearSuperSoftSum, data_tyreWearSuperSoftAvrg, data_tyreWearSuperSoftMin, data_tyreWearSuperSoftMax, car, wear);
                    break;
                case "Inter":
                    AddTyreWear(data_tyreWearInterLaps, data_tyreWearInterWear, data_tyreWearInterSum, data_tyreWearInterAvrg, data_tyreWearInterMin, data_tyreWearInterMax, car, wear);
                    break;
                case "Wet":
                    AddTyreWear(data_tyreWearWetLaps, data_tyreWearWetWear, data_tyreWearWetSum, data_tyreWearWetAvrg, data_tyreWearWetMin, data_tyreWearWetMax, car, wear);
                    break;
            }
        }

        /// <summary>
        /// One lap's wear on a compound: laps counted, the last lap's wear, their sum, average,
        /// least and most.
        /// </summary>
        private static void AddTyreWear(int[] laps, double[] last, double[] sum, double[] average, double[] least, double[] most, int car, double wear)
        {
            laps[car]++;
            last[car] = wear;
            sum[car] += wear;
            average[car] = sum[car] / laps[car];
            least[car] = laps[car] == 1 ? wear : Math.Min(least[car], wear);
            most[car] = Math.Max(most[car], wear);
        }

        /// <summary>
        /// The fuel used per lap (kg) averaged over the laps of the track in the local database;
        /// NaN while the database is off, has no such lap or cannot be read.
        /// </summary>
        public static double TrackFuelConsumption(string track)
        {
            if (!pDatabase)
                return double.NaN;
            try
            {
                using var connection = new SQLiteConnection("Data Source=" + pathDatabaseFile + ";Version=3;");
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = "SELECT AVG(FuelCons) FROM Database WHERE Track = @track AND FuelCons > 0 AND FuelCons < 10";
                command.Parameters.AddWithValue("@track", track);
                object average = command.ExecuteScalar();
                return average is double value ? value : double.NaN;
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now + ": Track fuel consumption not read: " + ex.Message);
                return double.NaN;
            }
        }
    }
}
