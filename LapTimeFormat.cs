using System;
using System.Globalization;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Text forms of lap, sector and session times (all in seconds) behind MainWindow's timeFormat
    /// members. Times are rounded to whole milliseconds and written with a dot.
    /// </summary>
    public static class LapTimeFormat
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Lap time as m:ss.fff, e.g. 83.456 gives "1:23.456".
        /// </summary>
        public static string Lap(double seconds)
        {
            long ms = (long)Math.Round(Math.Abs(seconds) * 1000);
            return (seconds < 0 ? "-" : "") + (ms / 60000) + ":" + (ms / 1000 % 60).ToString("00") + "." + (ms % 1000).ToString("000");
        }

        /// <summary>
        /// Sector time as s.fff, or as a lap time from one minute on.
        /// </summary>
        public static string Sector(double seconds)
        {
            return Math.Abs(seconds) < 60 ? seconds.ToString("0.000", Inv) : Lap(seconds);
        }

        /// <summary>
        /// Sector time as plain seconds, also past one minute: 63.5 gives "63.500".
        /// </summary>
        public static string Seconds(double seconds)
        {
            return seconds.ToString("0.000", Inv);
        }

        /// <summary>
        /// Signed difference in seconds, e.g. -0.35 gives "-0.350".
        /// </summary>
        public static string Delta(double seconds)
        {
            return seconds.ToString("+0.000;-0.000;0.000", Inv);
        }

        /// <summary>
        /// Signed difference that switches to minutes from one minute on: 75.5 gives "+1:15.500".
        /// </summary>
        public static string DeltaComplex(double seconds)
        {
            return Math.Abs(seconds) < 60 ? Delta(seconds) : (seconds < 0 ? "-" : "+") + Lap(Math.Abs(seconds));
        }

        /// <summary>
        /// Whole race time as h:mm:ss.fff, e.g. 5025.5 gives "1:23:45.500".
        /// </summary>
        public static string Finish(double seconds)
        {
            long ms = (long)Math.Round(seconds * 1000);
            return (ms / 3600000) + ":" + (ms / 60000 % 60).ToString("00") + ":" + (ms / 1000 % 60).ToString("00") + "." + (ms % 1000).ToString("000");
        }

        /// <summary>
        /// Session time left as mm:ss, or h:mm:ss from one hour on.
        /// </summary>
        public static string Remaining(int seconds)
        {
            string minSec = (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
            return seconds >= 3600 ? (seconds / 3600) + ":" + minSec : minSec;
        }

        /// <summary>
        /// The widgets' clock: type 1 the computer's time (HH:mm:ss), otherwise the game's time of
        /// day (minutes since midnight) as HH:mm, "" while it is not known.
        /// </summary>
        public static string Clock(int type, uint? timeOfDay, DateTime now)
        {
            if (type == 1)
                return now.ToString("HH:mm:ss", Inv);
            return timeOfDay.HasValue ? TimeOfDay(timeOfDay.Value) : "";
        }

        /// <summary>
        /// The game's time of day (minutes since midnight) as HH:mm, e.g. 845 gives "14:05".
        /// </summary>
        public static string TimeOfDay(uint minutes)
        {
            return (minutes / 60 % 24).ToString("00") + ":" + (minutes % 60).ToString("00");
        }

        /// <summary>
        /// Reads a time written by Lap or Sector back into seconds. An empty or unreadable text
        /// gives 0, which callers treat as "no lap".
        /// </summary>
        public static double Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            string[] parts = text.Split(':');
            double.TryParse(parts[parts.Length - 1], NumberStyles.Float, Inv, out double seconds);
            if (parts.Length == 2 && int.TryParse(parts[0], out int minutes))
                seconds += Math.Abs(minutes) * 60;
            return text.StartsWith("-") ? -Math.Abs(seconds) : seconds;
        }

        /// <summary>
        /// A stored timestamp starting with yyyyMMdd as dd.MM.yyyy; shorter text is returned as it
        /// is.
        /// </summary>
        public static string Date(string timestamp)
        {
            if (timestamp == null || timestamp.Length < 8)
                return timestamp;
            return timestamp.Substring(6, 2) + "." + timestamp.Substring(4, 2) + "." + timestamp.Substring(0, 4);
        }
    }
}
