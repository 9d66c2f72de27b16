using System;
using System.Collections.Generic;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Colour class of a time in the timing views; the windows give each its brush.
    /// </summary>
    public enum TimingColor { Normal, PersonalBest, SessionBest, Invalid, Faster, Slower }

    /// <summary>
    /// One tyre stint: visual and actual compound and its first and last lap (the running stint
    /// ends at the running lap).
    /// </summary>
    public struct TyreStint
    {
        public int Visual, Actual, FirstLap, LastLap;
    }

    /// <summary>
    /// The values of one car's row in the timing views, as texts, by its race position.
    /// </summary>
    public class TimingRow
    {
        public int Position, Car, Grid, Laps;
        public uint BestLapMs;
        public byte DriverStatus, ResultStatus;
        /// <summary>
        /// Latest time of each sector, and the car's best sector times.
        /// </summary>
        public string[] Sectors = { "", "", "" }, BestSectors = { "", "", "" };
        public TimingColor[] SectorColors = new TimingColor[3], BestSectorColors = new TimingColor[3];
        public string LastLap = "", LastLapDelta = "", BestLap = "", Diff = "", BestDiff = "", Warnings = "", Penalty = "", Pit = "";
        /// <summary>
        /// In a race, the places gained (+) or lost (-) since the start: grid less position.
        /// </summary>
        public string PositionChange = "";
        public TimingColor LastLapColor, LastLapDeltaColor, BestLapColor;
        public List<TyreStint> Stints = new List<TyreStint>();
    }

    /// <summary>
    /// Builds the rows of the race timing table, the analysis window's timing and best-lap lists
    /// and the best lap timings window from the game's last lap data and each car's session
    /// history (no window types here).
    /// </summary>
    public static class LiveTiming
    {
        /// <summary>
        /// By LapData.m_driverStatus.
        /// </summary>
        private static readonly string[] DriverStatusNames = { "In Garage", "Flying Lap", "In Lap", "Out Lap", "On Track" };

        /// <summary>
        /// The car's state on track while its result is active, else the result (resultNames =
        /// the game's result status names): the status the timing rows, the Rival tab and the
        /// Vehicle tab show.
        /// </summary>
        public static string DriverStatus(byte driverStatus, byte resultStatus, string[] resultNames)
        {
            if (resultStatus == 2 && driverStatus < DriverStatusNames.Length)
                return DriverStatusNames[driverStatus];
            return resultStatus < resultNames.Length ? resultNames[resultStatus] : "-";
        }

        /// <summary>
        /// One row per car holding a race position, in position order. In a race (session types
        /// 15..17) the difference is the game's gap to the leader, or to the car ahead when
        /// interval is set; in other sessions it is the best lap against the session's fastest,
        /// or against the best lap of the car one position ahead. Sectors show the latest time of
        /// each (the running lap's once passed, else the last lap's), coloured only when
        /// liveColors is set: magenta for the session's best, green for the car's own best, red
        /// on an invalid lap. The last lap delta is the car's last lap less the player's.
        /// </summary>
        public static List<TimingRow> Rows(PacketLapData lap, PacketSessionHistoryData[] history, int player, byte sessionType, bool interval, bool liveColors)
        {
            bool race = IsRace(sessionType);
            SessionRows.BestCar(history, 0, out uint sessionBest);
            uint[] sessionSector = new uint[3];
            for (int k = 0; k < 3; k++)
                SessionRows.BestCar(history, k + 1, out sessionSector[k]);
            uint playerLast = player < 22 ? lap.m_lapData[player].m_lastLapTimeInMS : 0;
            var rows = new List<TimingRow>();
            foreach (int car in Enumerable.Range(0, 22).Where(c => lap.m_lapData[c].m_carPosition > 0 && lap.m_lapData[c].m_carPosition <= 22).OrderBy(c => lap.m_lapData[c].m_carPosition))
            {
                LapData d = lap.m_lapData[car];
                PacketSessionHistoryData h = car < history.Length ? history[car] : null;
                var row = new TimingRow { Position = d.m_carPosition, Car = car, Grid = d.m_gridPosition, Laps = Math.Max(0, d.m_currentLapNum - 1), DriverStatus = d.m_driverStatus, ResultStatus = d.m_resultStatus };
                row.BestLapMs = h?.m_bestLapTimeInMS ?? 0;
                // The last completed lap in the history, when the history has it already.
                int last = h != null && row.Laps > 0 && row.Laps <= h.m_numLaps && h.m_lapTimesInMS[row.Laps - 1, 0] > 0 ? row.Laps - 1 : -1;
                for (int k = 0; k < 3; k++)
                {
                    uint ownBest = h?.m_bestSectorTimeInMS[k] ?? 0, time = 0;
                    bool valid = true;
                    if (k < 2 && d.m_sector > k)
                    {
                        time = k == 0 ? d.m_sector1TimeInMS : d.m_sector2TimeInMS;
                        valid = d.m_currentLapInvalid == 0;
                    }
                    else if (last >= 0)
                    {
                        time = h.m_lapTimesInMS[last, k + 1];
                        valid = (h.m_lapValidBitFlags[last] & (2 << k)) != 0;
                    }
                    row.Sectors[k] = time > 0 ? LapTimeFormat.Sector(time / 1000.0) : "";
                    row.SectorColors[k] = liveColors && time > 0 ? Colour(time, valid, ownBest, sessionSector[k]) : TimingColor.Normal;
                    row.BestSectors[k] = ownBest > 0 ? LapTimeFormat.Sector(ownBest / 1000.0) : "";
                    row.BestSectorColors[k] = ownBest > 0 && ownBest == sessionSector[k] ? TimingColor.SessionBest : TimingColor.Normal;
                }
                if (d.m_lastLapTimeInMS > 0)
                {
                    row.LastLap = LapTimeFormat.Lap(d.m_lastLapTimeInMS / 1000.0);
                    row.LastLapColor = Colour(d.m_lastLapTimeInMS, last < 0 || (h.m_lapValidBitFlags[last] & 1) != 0, row.BestLapMs, sessionBest);
                    if (car != player && playerLast > 0)
                    {
                        double delta = ((double)d.m_lastLapTimeInMS - playerLast) / 1000;
                        row.LastLapDelta = LapTimeFormat.Delta(delta);
                        row.LastLapDeltaColor = delta < 0 ? TimingColor.Faster : delta > 0 ? TimingColor.Slower : TimingColor.Normal;
                    }
                }
                if (row.BestLapMs > 0)
                {
                    row.BestLap = LapTimeFormat.Lap(row.BestLapMs / 1000.0);
                    row.BestLapColor = row.BestLapMs == sessionBest ? TimingColor.SessionBest : TimingColor.Normal;
                    row.BestDiff = row.BestLapMs > sessionBest ? LapTimeFormat.DeltaComplex((row.BestLapMs - sessionBest) / 1000.0) : "";
                }
                if (row.Position > 1 && race)
                    row.Diff = LapTimeFormat.DeltaComplex((interval ? d.m_deltaToCarInFrontInMS : d.m_deltaToRaceLeaderInMS) / 1000.0);
                else if (row.Position > 1 && rows.Count > 0)
                {
                    uint reference = interval ? rows[rows.Count - 1].BestLapMs : sessionBest;
                    if (row.BestLapMs > 0 && reference > 0)
                        row.Diff = LapTimeFormat.DeltaComplex(((double)row.BestLapMs - reference) / 1000);
                }
                if (race && d.m_gridPosition > 0)
                    row.PositionChange = (d.m_gridPosition - d.m_carPosition).ToString("+0;-0;0");
                row.Warnings = d.m_totalWarnings + (d.m_cornerCuttingWarnings > 0 ? " (" + d.m_cornerCuttingWarnings + ")" : "");
                var penalty = new List<string>();
                if (d.m_penalties > 0)
                    penalty.Add("+" + d.m_penalties + "s");
                if (d.m_numUnservedDriveThroughPens > 0)
                    penalty.Add(d.m_numUnservedDriveThroughPens + " DT");
                if (d.m_numUnservedStopGoPens > 0)
                    penalty.Add(d.m_numUnservedStopGoPens + " SG");
                row.Penalty = string.Join(" ", penalty);
                row.Pit = d.m_numPitStops + (d.m_pitStatus > 0 ? " PIT" : "");
                row.Stints = Stints(h, d.m_currentLapNum);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// The tyre stints of a car's history (none without one), the running stint ending at
        /// lastLap.
        /// </summary>
        public static List<TyreStint> Stints(PacketSessionHistoryData h, int lastLap)
        {
            var stints = new List<TyreStint>();
            // Each stint runs from the lap after the previous one's end; 255 marks the running one.
            int first = 1;
            for (int s = 0; h != null && s < Math.Min((int)h.m_numTyreStints, 8); s++)
            {
                TyreStintHistoryData t = h.m_tyreStintsHistoryData[s];
                int end = t.m_endLap == 255 ? Math.Max(first, lastLap) : t.m_endLap;
                stints.Add(new TyreStint { Visual = t.m_tyreVisualCompound, Actual = t.m_tyreActualCompound, FirstLap = first, LastLap = end });
                first = end + 1;
            }
            return stints;
        }

        /// <summary>
        /// The final classification by finishing position: the index of the car that finished at
        /// each position 1..22 (index 0, and a position no car holds, stay 0).
        /// </summary>
        public static int[] CarsByPosition(PacketFinalClassificationData fc)
        {
            var cars = new int[23];
            for (int car = 0; car < Math.Min((int)fc.m_numCars, 22); car++)
            {
                int pos = fc.m_classificationData[car].m_position;
                if (pos >= 1 && pos <= 22)
                    cars[pos] = car;
            }
            return cars;
        }

        /// <summary>
        /// Session types 15..17, the race and its second and third race.
        /// </summary>
        public static bool IsRace(int sessionType) => sessionType >= 15 && sessionType <= 17;

        /// <summary>
        /// A sprint weekend: its sessions hold a sprint shootout (session types 10..14) or a
        /// second race (16).
        /// </summary>
        public static bool IsSprintWeekend(PacketSessionData s) => s.m_weekendStructure.Take(s.m_numSessionsInWeekend).Any(t => t >= 10 && t <= 14 || t == 16);

        /// <summary>
        /// The rows by best lap, fastest first; cars without a lap follow in position order. Each
        /// keeps its race position.
        /// </summary>
        public static List<TimingRow> BestLaps(List<TimingRow> rows)
        {
            return rows.OrderBy(r => r.BestLapMs == 0).ThenBy(r => r.BestLapMs).ThenBy(r => r.Position).ToList();
        }

        /// <summary>
        /// Active cars out of the garage and still in the session (active or finished).
        /// </summary>
        public static int CarsOnTrack(PacketLapData lap, int numCars)
        {
            return lap.m_lapData.Take(Math.Min(numCars, 22)).Count(d => d.m_driverStatus > 0 && (d.m_resultStatus == 2 || d.m_resultStatus == 3));
        }

        private static TimingColor Colour(uint time, bool valid, uint ownBest, uint sessionBest)
        {
            if (!valid)
                return TimingColor.Invalid;
            if (sessionBest == 0 || time <= sessionBest)
                return TimingColor.SessionBest;
            return ownBest == 0 || time <= ownBest ? TimingColor.PersonalBest : TimingColor.Normal;
        }
    }
}
