/*
 * One row of best values for a results view. For sectors 1 to 3, the lap, the theoretical lap and
 * the speed trap, it holds the driver's name, the value, a background brush and a text brush. All
 * values are numbers except the theoretical lap.
 */
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public class FinishValues
    {

        public string? DriverNameS1 { get; set; }

        public double DriverS1 { get; set; }

        public SolidColorBrush? DriverS1Color { get; set; }

        public SolidColorBrush? DriverS1TextColor { get; set; }

        public string? DriverNameS2 { get; set; }

        public double DriverS2 { get; set; }

        public SolidColorBrush? DriverS2Color { get; set; }

        public SolidColorBrush? DriverS2TextColor { get; set; }

        public string? DriverNameS3 { get; set; }

        public double DriverS3 { get; set; }

        public SolidColorBrush? DriverS3Color { get; set; }

        public SolidColorBrush? DriverS3TextColor { get; set; }

        public string? DriverNameLap { get; set; }

        public double DriverLap { get; set; }

        public SolidColorBrush? DriverLapColor { get; set; }

        public SolidColorBrush? DriverLapTextColor { get; set; }

        public string? DriverNameTheoryLap { get; set; }

        /// <summary>
        /// Unlike the other values in this class, the theoretical lap is held as text.
        /// </summary>
        public string? DriverTheoryLap { get; set; }

        public SolidColorBrush? DriverTheoryLapColor { get; set; }

        public SolidColorBrush? DriverTheoryLapTextColor { get; set; }

        public string? DriverNameSpeedTrap { get; set; }

        public double DriverSpeedTrap { get; set; }

        public SolidColorBrush? DriverSpeedTrapColor { get; set; }

        public SolidColorBrush? DriverSpeedTrapTextColor { get; set; }



    }
}
