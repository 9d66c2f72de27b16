/*
 * Describes one league race: ids for the league, the race and the track, plus the Track object and
 * the driver list. It also holds comments, league name, time zone, date, video link, screenshots,
 * a race key and a flag for editing points.
 */
using System;
using System.Collections.Generic;

namespace TeamTelemetry_F1_2023
{

    class Race
    {
        public int LeagueID { get; set; }

        public int ID { get; set; }

        public int TrackID { get; set; }

        public Track RaceTrack { get; set; }

        public string Comments { get; set; }

        public List<Driver> Drivers { get; set; }

        public string LeagueName { get; set; }

        public string TimeZone { get; set; }

        public bool EditPoints { get; set; }

        public string RaceKey { get; set; }

        public DateTime Date { get; set; }

        public string VideoLink { get; set; }

        public List<string> Screenshots { get; set; }

    }
}
