using System;
using System.Collections.Generic;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Texts and groupings the analysis window's Strategy and Statistic tabs show from the decoded
    /// packets: the messages of the game's events, the weather forecast by session and the
    /// session's rule options (names as the game's 2024 format lists them).
    /// </summary>
    public static class StrategyTexts
    {
        public static readonly string[] PenaltyTypes =
        {
            "Drive through", "Stop go", "Grid penalty", "Penalty reminder", "Time penalty", "Warning", "Disqualified",
            "Removed from formation lap", "Parked too long timer", "Tyre regulations", "This lap invalidated",
            "This and next lap invalidated", "This lap invalidated without reason", "This and next lap invalidated without reason",
            "This and previous lap invalidated", "This and previous lap invalidated without reason", "Retired", "Black flag timer"
        };

        public static readonly string[] InfringementTypes =
        {
            "Blocking by slow driving", "Blocking by wrong way driving", "Reversing off the start line", "Big collision",
            "Small collision", "Collision failed to hand back position", "Collision failed to hand back positions",
            "Corner cutting gained time", "Corner cutting overtake", "Corner cutting overtakes", "Crossed pit exit lane",
            "Ignoring blue flags", "Ignoring yellow flags", "Ignoring drive through", "Too many drive throughs",
            "Drive through reminder: serve within laps", "Drive through reminder: serve this lap", "Pit lane speeding",
            "Parked for too long", "Ignoring tyre regulations", "Too many penalties", "Multiple warnings",
            "Approaching disqualification", "Tyre regulations: select single", "Tyre regulations: select multiple",
            "Lap invalidated: corner cutting", "Lap invalidated: running wide", "Corner cutting: ran wide, gained time (minor)",
            "Corner cutting: ran wide, gained time (significant)", "Corner cutting: ran wide, gained time (extreme)",
            "Lap invalidated: wall riding", "Lap invalidated: flashback used", "Lap invalidated: reset to track",
            "Blocking the pit lane", "Jump start", "Safety car to car collision", "Safety car illegal overtake",
            "Safety car exceeding allowed pace", "Virtual safety car exceeding allowed pace", "Formation lap below allowed speed",
            "Formation lap parking", "Retired: mechanical failure", "Retired: terminally damaged", "Safety car falling too far back",
            "Black flag timer", "Unserved stop go penalty", "Unserved drive through penalty", "Engine component change",
            "Gearbox change", "Parc fermé change", "League grid penalty", "Retry penalty", "Illegal time gain",
            "Mandatory pit stop", "Attribute assigned"
        };

        public static readonly Dictionary<int, string> GameModes = new Dictionary<int, string>
        {
            [0] = "Event Mode", [3] = "Grand Prix", [4] = "Grand Prix '23", [5] = "Time Trial", [6] = "Splitscreen",
            [7] = "Online Custom", [8] = "Online League", [11] = "Career Invitational", [12] = "Championship Invitational",
            [13] = "Championship", [14] = "Online Championship", [15] = "Online Weekly Event", [17] = "Story Mode",
            [19] = "Career '22", [20] = "Career '22 Online", [21] = "Career '23", [22] = "Career '23 Online",
            [23] = "Driver Career '24", [24] = "Career '24 Online", [25] = "My Team Career '24", [26] = "Curated Career '24",
            [127] = "Benchmark"
        };

        public static readonly Dictionary<int, string> RuleSets = new Dictionary<int, string>
        {
            [0] = "Practice & Qualifying", [1] = "Race", [2] = "Time Trial", [4] = "Time Attack", [6] = "Checkpoint Challenge",
            [8] = "Autocross", [9] = "Drift", [10] = "Average Speed Zone", [11] = "Rival Duel", [12] = "Elimination"
        };

        private static readonly string[] SafetyCarTypes = { "Safety car", "Safety car", "Virtual safety car", "Formation lap safety car" };
        private static readonly string[] SafetyCarEvents = { "deployed", "returning", "returned", "resume race" };
        private static readonly string[] OnOff = { "Off", "On" }, OffOn = { "On", "Off" };

        /// <summary>
        /// The entry of the table at index, or the number itself where the table has none.
        /// </summary>
        public static string Pick(IReadOnlyList<string> table, int index)
        {
            return index >= 0 && index < table.Count ? table[index] : index.ToString();
        }

        public static string Pick(Dictionary<int, string> table, int index)
        {
            return table.TryGetValue(index, out string text) ? text : index.ToString();
        }

        /// <summary>
        /// The message of one game event, naming cars through name (car index to driver name);
        /// null for the events that carry no message (button presses, start lights, speed traps
        /// that are not the session's fastest).
        /// </summary>
        public static string Message(PacketEventData e, Func<int, string> name)
        {
            switch (e.m_eventStringCode)
            {
                case "SSTA": return "Session started";
                case "SEND": return "Session ended";
                case "FTLP": return "Fastest lap: " + name(e.m_vehicleIdx) + " " + LapTimeFormat.Lap(e.m_lapTime);
                case "RTMT": return name(e.m_vehicleIdx) + " retired";
                case "DRSE": return "DRS enabled";
                case "DRSD": return "DRS disabled";
                case "TMPT": return "Team mate in the pits: " + name(e.m_vehicleIdx);
                case "CHQF": return "Chequered flag";
                case "RCWN": return "Race winner: " + name(e.m_vehicleIdx);
                case "PENA":
                    return name(e.m_vehicleIdx) + ": " + Pick(PenaltyTypes, e.m_penaltyType) + (e.m_penaltyType == 4 ? " " + e.m_time + " s" : "")
                        + " - " + Pick(InfringementTypes, e.m_infringementType);
                case "SPTP" when e.m_isOverallFastestInSession == 1:
                    return "Speed trap: " + name(e.m_vehicleIdx) + " " + e.m_speed.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " km/h, fastest of the session";
                case "LGOT": return "Lights out";
                case "DTSV": return name(e.m_vehicleIdx) + " served a drive through";
                case "SGSV": return name(e.m_vehicleIdx) + " served a stop go";
                case "FLBK": return "Flashback";
                case "RDFL": return "Red flag";
                case "OVTK": return name(e.m_overtakingVehicleIdx) + " overtakes " + name(e.m_beingOvertakenVehicleIdx);
                case "SCAR": return Pick(SafetyCarTypes, e.m_safetyCarType) + ": " + Pick(SafetyCarEvents, e.m_eventType);
                case "COLL": return "Collision: " + name(e.m_vehicle1Idx) + " and " + name(e.m_vehicle2Idx);
                default: return null;
            }
        }

        /// <summary>
        /// True when the event is of the whole session (no car named) or names the car; a team
        /// mate in the pits always concerns the player.
        /// </summary>
        public static bool ConcernsCar(PacketEventData e, int car)
        {
            switch (e.m_eventStringCode)
            {
                case "FTLP": case "RTMT": case "RCWN": case "PENA": case "SPTP": case "DTSV": case "SGSV":
                    return e.m_vehicleIdx == car;
                case "OVTK":
                    return e.m_overtakingVehicleIdx == car || e.m_beingOvertakenVehicleIdx == car;
                case "COLL":
                    return e.m_vehicle1Idx == car || e.m_vehicle2Idx == car;
                default:
                    return true;
            }
        }

        /// <summary>
        /// A penalty event of the type Warning.
        /// </summary>
        public static bool IsWarning(PacketEventData e) => e.m_eventStringCode == "PENA" && e.m_penaltyType == 5;

        /// <summary>
        /// The forecast samples of the session in progress that lie ahead (time offset above 0), in
        /// the game's order.
        /// </summary>
        public static WeatherForecastSample[] Ahead(PacketSessionData s)
        {
            return Samples(s).Where(w => w.m_sessionType == s.m_sessionType && w.m_timeOffset > 0).ToArray();
        }

        /// <summary>
        /// The rain chance (%) of the session in progress now (its sample at offset 0), or -1.
        /// </summary>
        public static int RainNow(PacketSessionData s)
        {
            return Samples(s).Where(w => w.m_sessionType == s.m_sessionType && w.m_timeOffset == 0).Select(w => (int)w.m_rainPercentage).DefaultIfEmpty(-1).First();
        }

        /// <summary>
        /// The forecast by session for the weekend view: the sessions other than the race (type
        /// 15) in the order the forecast lists them, at most four with their first three samples,
        /// and the race with its first nine samples (empty when the forecast has none).
        /// </summary>
        public static (List<(byte session, WeatherForecastSample[] samples)> sessions, WeatherForecastSample[] race) WeekendForecast(PacketSessionData s)
        {
            var samples = Samples(s);
            var sessions = samples.Where(w => w.m_sessionType != 15).Select(w => w.m_sessionType).Distinct().Take(4)
                .Select(t => (t, samples.Where(w => w.m_sessionType == t).Take(3).ToArray())).ToList();
            return (sessions, samples.Where(w => w.m_sessionType == 15).Take(9).ToArray());
        }

        private static WeatherForecastSample[] Samples(PacketSessionData s)
        {
            return s.m_weatherForecastSamples.Take(Math.Min((int)s.m_numWeatherForecastSamples, 64)).ToArray();
        }

        /// <summary>
        /// The session's rule options as "name: value", in the order of the Statistic tab's
        /// settings labels (tyre temperature, recovery mode, surface type, low fuel mode, unsafe
        /// pit release, pit lane tyre simulation, car damage, damage rate, collisions, collisions
        /// off for the first lap only, unsafe pit release, parc fermé, pit lane tyre simulation,
        /// corner cutting, formation lap, licence level solo and multiplayer, race starts).
        /// </summary>
        public static string[] SessionSettings(PacketSessionData s)
        {
            string unsafeRelease = "Unsafe Pit Release: " + Pick(OffOn, s.m_mpUnsafePitRelease);
            string tyreSim = "Pit Lane Tyre Simulation: " + Pick(OffOn, s.m_pitLaneTyreSim);
            return new[]
            {
                "Tyre Temperature: " + Pick(new[] { "Surface Only", "Surface & Carcass" }, s.m_tyreTemperature),
                "Recovery Mode: " + Pick(new[] { "None", "Flashbacks", "Auto-Recovery" }, s.m_recoveryMode),
                "Surface Type: " + Pick(new[] { "Simplified", "Realistic" }, s.m_surfaceType),
                "Low Fuel Mode: " + Pick(new[] { "Easy", "Hard" }, s.m_lowFuelMode),
                unsafeRelease,
                tyreSim,
                "Car Damage: " + Pick(new[] { "Off", "Reduced", "Standard", "Simulation" }, s.m_carDamage),
                "Car Damage Rate: " + Pick(new[] { "Reduced", "Standard", "Simulation" }, s.m_carDamageRate),
                "Collisions: " + Pick(new[] { "Off", "Player-to-Player Off", "On" }, s.m_collisions),
                "Collisions Off for First Lap Only: " + Pick(new[] { "Disabled", "Enabled" }, s.m_collisionsOffForFirstLapOnly),
                unsafeRelease,
                "Parc Fermé Rules: " + Pick(OnOff, s.m_parcFermeRules),
                tyreSim,
                "Corner Cutting Stringency: " + Pick(new[] { "Regular", "Strict" }, s.m_cornerCuttingStringency),
                "Formation Lap: " + Pick(OnOff, s.m_formationLap),
                "Affects Licence Level Solo: " + Pick(OnOff, s.m_affectsLicenceLevelSolo),
                "Affects Licence Level Multiplayer: " + Pick(OnOff, s.m_affectsLicenceLevelMP),
                "Race Starts: " + Pick(new[] { "Manual", "Assisted" }, s.m_raceStarts)
            };
        }
    }
}
