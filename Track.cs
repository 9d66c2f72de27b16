/*
 * Property-only record for one track: integer ID, float length, and text fields for name, image,
 * game and country.
 */
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    class Track
    {
        public int TrackID { get; set; }
        public string Name { get; set; }
        public float TrackLength { get; set; }
        public string Image { get; set; }
        public string Game { get; set; }
        public string Country { get; set; }
    }
}
