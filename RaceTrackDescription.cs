/*
 * Holds one track label: a position index, its text, an alignment string and X and Y offsets as
 * doubles.
 */
using System.Security.AccessControl;
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    public class RaceTrackDescription
    {
        public int descPos { get; set; }
        public string? descText { get; set; }        
        public string? descAllignment { get; set; }
        public double descOffsetX { get; set; }
        public double descOffsetY { get; set; }        
    }
}
