/*
 * Row model for the best lap timings list, holding one driver's position, name, sector times, best
 * lap, gap, lap count, tyre image and status, mostly as display strings with a brush for each
 * coloured value.
 */
using System;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public class BestLapTimingsClass
    {

        /// <summary>
        /// Used as the index into MainWindow.m_Platz when a row is clicked, to find the driver's
        /// index.
        /// </summary>
        public int DriverPos { get; set; }

        public string? DriverName { get; set; }

        public SolidColorBrush? ColorDriverName { get; set; }

        public SolidColorBrush? ColorTeam { get; set; }

        public string? DriverS1 { get; set; }

        public SolidColorBrush? ColorS1 { get; set; }

        public string? DriverS2 { get; set; }

        public SolidColorBrush? ColorS2 { get; set; }

        public string? DriverS3 { get; set; }

        public SolidColorBrush? ColorS3 { get; set; }

        public string? DriverBestLap { get; set; }

        public string? DriverDiff { get; set; }

        public string? DriverLaps { get; set; }

        public SolidColorBrush? ColorBestLap { get; set; }

        public Uri? DriverTyres { get; set; }

        public string? DriverStatus { get; set; }



    }
}
