using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The name tables the rows show values by (MainWindow's m* tables and weather texts).
    /// </summary>
    public class SessionNames
    {
        public string[] Team = { }, Car = { }, Tyre = { }, Era = { }, ResultStatus = { };
        /// <summary>
        /// Session types as the online tables and stream files show them (short enough for the
        /// tables' columns), and as the hall of fame stores them with a lap.
        /// </summary>
        public string[] Session = { }, LapSession = { };
        /// <summary>
        /// Weather by the game's code (0..5), forecast accuracy in rows 7 (perfect) and 8.
        /// </summary>
        public string[] Weather = { };
        public IReadOnlyDictionary<int, string> Track = new Dictionary<int, string>();
        /// <summary>
        /// Name shown for a car index.
        /// </summary>
        public Func<int, string> Driver = car => "";

        public static string At(string[] table, int index) => index >= 0 && index < table.Length ? table[index] : "";
    }

    /// <summary>
    /// One lap of the hall of fame (Laptimes), its values as the Database window sends them.
    /// </summary>
    public class LaptimeRow
    {
        public string Date, Track, Session, Car, LapTime, S1, S2, S3, Formula, GameYear;
    }

    /// <summary>
    /// The rows the program sends from the decoded packets of the running session: the online
    /// database's Leaderboard, FinalClassification, SessionInfo and SessionId rows (column name to
    /// value, as the Options connection test writes them), the hall-of-fame lap and the texts of
    /// the stream files.
    /// </summary>
    public static class SessionRows
    {
        private static readonly CultureInfo UploadCulture = CultureInfo.CreateSpecificCulture("en-US");
        /// <summary>
        /// LapData.m_driverStatus 0..4.
        /// </summary>
        private static readonly string[] DriverStatus = { "InGarage", "FlyingLap", "InLap", "OutLap", "OnTrack" };
        /// <summary>
        /// Marshal zone flags 0..3.
        /// </summary>
        private static readonly string[] Flags = { "None", "Green", "Blue", "Yellow" };

        private static string Time(uint ms) => ms > 0 ? LapTimeFormat.Lap(ms / 1000.0) : "";
        private static string Sector(uint ms) => ms > 0 ? LapTimeFormat.Sector(ms / 1000.0) : "";

        /// <summary>
        /// The last completed lap of a car's history as lap, sector 1, 2 and 3 times (ms), or zeros.
        /// </summary>
        private static uint[] LastLap(PacketSessionHistoryData h)
        {
            int lap = -1;
            for (int k = 0; h != null && k < h.m_numLaps && h.m_lapTimesInMS[k, 0] > 0; k++)
                lap = k;
            return Enumerable.Range(0, 4).Select(k => lap < 0 ? 0u : h.m_lapTimesInMS[lap, k]).ToArray();
        }

        /// <summary>
        /// Car index with the lowest time in slot k of the history (0 lap, 1..3 sectors), -1 none.
        /// </summary>
        public static int BestCar(PacketSessionHistoryData[] history, int k, out uint ms)
        {
            int best = -1;
            ms = 0;
            for (int car = 0; car < history.Length; car++)
            {
                uint t = history[car] == null ? 0 : k == 0 ? history[car].m_bestLapTimeInMS : history[car].m_bestSectorTimeInMS[k - 1];
                if (t > 0 && (best < 0 || t < ms))
                {
                    best = car;
                    ms = t;
                }
            }
            return best;
        }

        /// <summary>
        /// One Leaderboard row per car on the timing (position 1 first). The gap is the delta to
        /// the race leader in a race, else the best lap's gap to the session's best lap. Status,
        /// damage and history may be missing (their columns stay empty or 0).
        /// </summary>
        public static List<Dictionary<string, object>> Leaderboard(PacketLapData lap, PacketParticipantsData pa, PacketCarStatusData status, PacketCarDamageData damage,
                                                                   PacketSessionHistoryData[] history, byte sessionType, string sessionName, SessionNames n)
        {
            BestCar(history, 0, out uint sessionBest);
            var rows = new List<Dictionary<string, object>>();
            foreach (int car in Enumerable.Range(0, Math.Min((int)pa.m_numActiveCars, 22)).Where(c => lap.m_lapData[c].m_carPosition > 0).OrderBy(c => lap.m_lapData[c].m_carPosition))
            {
                LapData d = lap.m_lapData[car];
                ParticipantData p = pa.m_participants[car];
                uint[] last = LastLap(history[car]);
                uint best = history[car]?.m_bestLapTimeInMS ?? 0;
                string gap = d.m_carPosition == 1 ? "" : LiveTiming.IsRace(sessionType) ? LapTimeFormat.Sector(d.m_deltaToRaceLeaderInMS / 1000.0)
                           : best > 0 && sessionBest > 0 ? LapTimeFormat.Sector((best - sessionBest) / 1000.0) : "";
                rows.Add(new Dictionary<string, object>
                {
                    ["sessionId"] = lap.m_sessionUID,
                    ["sessionName"] = sessionName,
                    ["driverPos"] = (int)d.m_carPosition,
                    ["driverName"] = n.Driver(car),
                    ["driverRaceNumber"] = (int)p.m_raceNumber,
                    ["timeGap"] = gap,
                    ["lastLapTime"] = Time(d.m_lastLapTimeInMS),
                    ["penaltyTime"] = (int)d.m_penalties,
                    ["tyre"] = status == null ? "" : SessionNames.At(n.Tyre, status.m_carStatusData[car].m_visualTyreCompound),
                    ["stops"] = (int)d.m_numPitStops,
                    ["wingDamageLeft"] = damage == null ? 0 : (int)damage.m_carDamageData[car].m_frontLeftWingDamage,
                    ["wingDamageRight"] = damage == null ? 0 : (int)damage.m_carDamageData[car].m_frontRightWingDamage,
                    ["tyreWear"] = damage == null ? 0 : (int)damage.m_carDamageData[car].m_tyresWear.Max(),
                    ["S1"] = Sector(last[1]),
                    ["S2"] = Sector(last[2]),
                    ["S3"] = Sector(last[3]),
                    ["sessionType"] = SessionNames.At(n.Session, sessionType),
                    ["driverTeam"] = SessionNames.At(n.Team, p.m_teamId),
                    ["driverNationalty"] = p.m_nationality.ToString(),
                    ["driverStatus"] = SessionNames.At(DriverStatus, d.m_driverStatus),
                    ["lastLapTimeT"] = d.m_lastLapTimeInMS > 0 ? LapTimeFormat.Seconds(d.m_lastLapTimeInMS / 1000.0) : "",
                    ["resultStatus"] = SessionNames.At(n.ResultStatus, d.m_resultStatus),
                });
            }
            return rows;
        }

        /// <summary>
        /// One FinalClassification row per classified car, in finishing order.
        /// </summary>
        public static List<Dictionary<string, object>> FinalClassification(PacketFinalClassificationData fc, PacketParticipantsData pa, byte sessionType, string sessionName, SessionNames n)
        {
            return Enumerable.Range(0, Math.Min((int)fc.m_numCars, 22)).OrderBy(c => fc.m_classificationData[c].m_position).Select(car =>
            {
                FinalClassificationData d = fc.m_classificationData[car];
                ParticipantData p = pa.m_participants[car];
                return new Dictionary<string, object>
                {
                    ["sessionId"] = fc.m_sessionUID,
                    ["sessionName"] = sessionName,
                    ["driverPos"] = (int)d.m_position,
                    ["driverGridPos"] = (int)d.m_gridPosition,
                    ["driverName"] = n.Driver(car),
                    ["driverRaceNumber"] = (int)p.m_raceNumber,
                    ["driverResult"] = d.m_resultStatus.ToString(),
                    ["driverLaps"] = (int)d.m_numLaps,
                    ["bestLapTime"] = Time(d.m_bestLapTimeInMS),
                    ["totalRaceTime"] = LapTimeFormat.Lap(d.m_totalRaceTime),
                    ["penaltyTime"] = (int)d.m_penaltiesTime,
                    ["numPenalty"] = (int)d.m_numPenalties,
                    ["numPitstops"] = (int)d.m_numPitStops,
                    ["numPoints"] = (int)d.m_points,
                    ["sessionType"] = SessionNames.At(n.Session, sessionType),
                    ["driverTeam"] = SessionNames.At(n.Team, p.m_teamId),
                    ["driverNationalty"] = p.m_nationality.ToString(),
                    ["driverStatus"] = SessionNames.At(n.ResultStatus, d.m_resultStatus),
                };
            }).ToList();
        }

        /// <summary>
        /// The forecast weather of the running session in minutes from now, "" when the forecast
        /// has no such sample.
        /// </summary>
        private static string Forecast(PacketSessionData s, int minutes, SessionNames n)
        {
            var sample = s.m_weatherForecastSamples.Take(s.m_numWeatherForecastSamples).Where(w => w.m_sessionType == s.m_sessionType && w.m_timeOffset == minutes);
            return sample.Any() ? SessionNames.At(n.Weather, sample.First().m_weather) : "";
        }

        /// <summary>
        /// The SessionInfo row: weather, temperatures, laps (the leader's lap), time left, the
        /// session's best sectors and lap with their drivers, the worst flag out on the marshal
        /// zones, the player's penalties and warnings, and the forecast for 0, 5, 10 and 15 minutes.
        /// </summary>
        public static Dictionary<string, object> SessionInfo(PacketSessionData s, PacketLapData lap, PacketSessionHistoryData[] history, int playerCar, string sessionName, SessionNames n)
        {
            var row = new Dictionary<string, object>
            {
                ["sessionId"] = s.m_sessionUID,
                ["sessionName"] = sessionName,
                ["weather"] = SessionNames.At(n.Weather, s.m_weather),
                ["trackTemp"] = s.m_trackTemperature + "°C",
                ["airTemp"] = s.m_airTemperature + "°C",
                ["sessionType"] = SessionNames.At(n.Session, s.m_sessionType),
                ["currentLap"] = lap == null ? 0 : (int)lap.m_lapData.Where(d => d.m_carPosition == 1).Select(d => d.m_currentLapNum).FirstOrDefault(),
                ["totalLaps"] = (int)s.m_totalLaps,
                ["trackId"] = n.Track.TryGetValue(s.m_trackId, out string track) ? track : "",
                ["sessionTimeLeft"] = LapTimeFormat.Remaining(s.m_sessionTimeLeft),
                ["weatherForeCast"] = SessionNames.At(n.Weather, 7 + s.m_forecastAccuracy),
                ["trackLength"] = s.m_trackLength + " m",
            };
            string[] best = { "bestLap", "bestS1", "bestS2", "bestS3" };
            for (int k = 0; k < 4; k++)
            {
                int car = BestCar(history, k, out uint ms);
                row[best[k]] = k == 0 ? Time(ms) : Sector(ms);
                row[best[k] + "Driver"] = car < 0 ? "" : n.Driver(car);
            }
            int flag = s.m_marshalZones.Take(s.m_numMarshalZones).Select(z => (int)z.m_zoneFlag).DefaultIfEmpty(-1).Max();
            row["flag"] = SessionNames.At(Flags, flag);
            LapData player = lap?.m_lapData[playerCar] ?? default;
            row["warnings"] = player.m_penalties + " s penalty, " + player.m_totalWarnings + " warnings, " + player.m_cornerCuttingWarnings + " corner cutting";
            foreach (int minutes in new[] { 0, 5, 10, 15 })
                row["weather" + minutes] = Forecast(s, minutes, n);
            row["safetyCarStatus"] = (int)s.m_safetyCarStatus;
            return row;
        }

        /// <summary>
        /// The SessionId row: date as yyyyMMddHHmm, session id and name.
        /// </summary>
        public static Dictionary<string, object> SessionId(ulong sessionUid, string sessionName, DateTime now)
        {
            return new Dictionary<string, object>
            {
                ["date"] = ulong.Parse(now.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture)),
                ["sessionId"] = sessionUid,
                ["sessionName"] = sessionName,
            };
        }

        /// <summary>
        /// The player's best lap of the session for the hall of fame, or null while the player has
        /// no valid best lap: lap and sector times in seconds with up to three decimals (en-US),
        /// the date as yyyyMMdd, track and session by name, the car, formula and game year.
        /// </summary>
        public static LaptimeRow HallOfFameLap(PacketSessionHistoryData h, PacketSessionData s, PacketParticipantsData pa, int playerCar, SessionNames n, DateTime now)
        {
            int lap = h.m_bestLapTimeLapNum - 1;
            if (lap < 0 || lap >= h.m_numLaps || h.m_lapTimesInMS[lap, 0] == 0 || (h.m_lapValidBitFlags[lap] & 1) == 0)
                return null;
            string Seconds(uint ms) => (ms / 1000.0).ToString("#0.###", UploadCulture);
            return new LaptimeRow
            {
                Date = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                Track = n.Track.TryGetValue(s.m_trackId, out string track) ? track : "",
                Session = SessionNames.At(n.LapSession, s.m_sessionType),
                Car = SessionNames.At(n.Car, pa.m_participants[playerCar].m_teamId),
                LapTime = Seconds(h.m_lapTimesInMS[lap, 0]),
                S1 = Seconds(h.m_lapTimesInMS[lap, 1]),
                S2 = Seconds(h.m_lapTimesInMS[lap, 2]),
                S3 = Seconds(h.m_lapTimesInMS[lap, 3]),
                Formula = SessionNames.At(n.Era, s.m_formula),
                GameYear = h.m_gameYear.ToString(),
            };
        }

        /// <summary>
        /// The stream files by file name, each one line (Standings one line a car): track,
        /// session, time left, weather, the player's position, lap, last and best lap, the
        /// session's fastest lap with its driver, and the standings with their gaps.
        /// </summary>
        public static Dictionary<string, string> StreamFiles(PacketSessionData s, PacketLapData lap, PacketParticipantsData pa, PacketSessionHistoryData[] history, int playerCar, SessionNames n)
        {
            LapData player = lap.m_lapData[playerCar];
            int fastest = BestCar(history, 0, out uint fastestMs);
            var standings = Leaderboard(lap, pa, null, null, history, s?.m_sessionType ?? 0, "", n);
            return new Dictionary<string, string>
            {
                ["Track.txt"] = s != null && n.Track.TryGetValue(s.m_trackId, out string track) ? track : "",
                ["Session.txt"] = s == null ? "" : SessionNames.At(n.Session, s.m_sessionType),
                ["TimeLeft.txt"] = s == null ? "" : LapTimeFormat.Remaining(s.m_sessionTimeLeft),
                ["Weather.txt"] = s == null ? "" : SessionNames.At(n.Weather, s.m_weather) + " " + s.m_airTemperature + "°C / " + s.m_trackTemperature + "°C",
                ["Position.txt"] = player.m_carPosition + "/" + standings.Count,
                ["Lap.txt"] = player.m_currentLapNum + (s != null && s.m_totalLaps > 0 ? "/" + s.m_totalLaps : ""),
                ["LastLap.txt"] = Time(player.m_lastLapTimeInMS),
                ["BestLap.txt"] = Time(history[playerCar]?.m_bestLapTimeInMS ?? 0),
                ["FastestLap.txt"] = fastest < 0 ? "" : Time(fastestMs) + " " + n.Driver(fastest),
                ["Standings.txt"] = string.Join(Environment.NewLine, standings.Select(r => r["driverPos"] + ". " + r["driverName"] + " " + r["timeGap"]).Select(t => t.TrimEnd())),
            };
        }
    }

    /// <summary>
    /// The names the automatic multiplayer-name update gives: a game name that holds one of the
    /// name filter's entries (comma separated, case ignored) is replaced by the creator's
    /// template, whose placeholders %car%, %driverid%, %team% and %racenumber% take the car's
    /// values (as Options' example shows them); any other name stays as the game sends it.
    /// </summary>
    public static class MultiplayerNames
    {
        public static string Name(string gameName, string filter, string creator, string car, int driverId, string team, int raceNumber)
        {
            bool filtered = creator != "" && filter.Split(',').Any(f => f.Trim() != "" && gameName.Contains(f.Trim(), StringComparison.OrdinalIgnoreCase));
            if (!filtered)
                return gameName;
            return creator.Replace("%car%", car).Replace("%driverid%", driverId.ToString()).Replace("%team%", team).Replace("%racenumber%", raceNumber.ToString());
        }

        /// <summary>
        /// Abbreviation as the game's drivers have it: the first three letters of the last word,
        /// upper case.
        /// </summary>
        public static string Abbreviation(string name)
        {
            string last = name.Trim().Split(' ').Last();
            return last.Substring(0, Math.Min(3, last.Length)).ToUpperInvariant();
        }
    }
}
