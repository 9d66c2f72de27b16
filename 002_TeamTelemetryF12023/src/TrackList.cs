/*
 * Plain settable data for one track row, with no logic: names, location, two times and a delta
 * stored as text, each time paired with its own SolidColorBrush, plus a Uri for the nation.
 */
namespace TeamTelemetry_F1_2023
{
    using System;
    using System.Windows.Media;

    public class TrackList
    {
        public string TrackName { get; set; }
        public string TrackNameToolTip { get; set; }
        public Uri TrackNation { get; set; }

        public string TrackLocation { get; set; }
        public string TrackTime1 { get; set; }
        public SolidColorBrush TrackTime1Color { get; set; }

        public string TrackTime2 { get; set; }
        public SolidColorBrush TrackTime2Color { get; set; }

        public string TrackDelta { get; set; }
        /// <summary>
        /// The only numeric property here; its colour is kept separately in TrackRecDeltaColor.
        /// </summary>
        public double TrackRecDelta { get; set; }
        public SolidColorBrush TrackRecDeltaColor { get; set; }


    }
}
