/*
 * Same shape as FinishValues, one row of best sector, lap, theoretical lap and speed trap values,
 * each with a driver name, background brush and text brush. Here every value is a string, so any
 * number formatting has to happen before it is assigned.
 */
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public class FinishValues2
    {

        public string? DriverNameS1 { get; set; }

        /// <summary>
        /// Text rather than the double used in FinishValues.DriverS1.
        /// </summary>
        public string? DriverS1 { get; set; }

        public SolidColorBrush? DriverS1Color { get; set; }

        public SolidColorBrush? DriverS1TextColor { get; set; }

        public string? DriverNameS2 { get; set; }

        public string? DriverS2 { get; set; }

        public SolidColorBrush? DriverS2Color { get; set; }

        public SolidColorBrush? DriverS2TextColor { get; set; }

        public string? DriverNameS3 { get; set; }

        public string? DriverS3 { get; set; }

        public SolidColorBrush? DriverS3Color { get; set; }

        public SolidColorBrush? DriverS3TextColor { get; set; }

        public string? DriverNameLap { get; set; }

        public string? DriverLap { get; set; }

        public SolidColorBrush? DriverLapColor { get; set; }

        public SolidColorBrush? DriverLapTextColor { get; set; }

        public string? DriverNameTheoryLap { get; set; }

        public string? DriverTheoryLap { get; set; }

        public SolidColorBrush? DriverTheoryLapColor { get; set; }

        public SolidColorBrush? DriverTheoryLapTextColor { get; set; }

        public string? DriverNameSpeedTrap { get; set; }

        public string? DriverSpeedTrap { get; set; }

        public SolidColorBrush? DriverSpeedTrapColor { get; set; }

        public SolidColorBrush? DriverSpeedTrapTextColor { get; set; }



    }
}
