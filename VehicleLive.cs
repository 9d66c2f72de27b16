using System;
using System.Collections.Generic;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The player car's values that the analysis window's Vehicle tab and the Vehicle Status window
    /// show and that no packet gives as it is: the record of each lap (inner tyre temperatures
    /// averaged over the lap, fuel and tyre wear at its start and end, the tyre compound), the
    /// player's best lap of each session of the weekend, and the rules behind the colours, the laps
    /// to go and the pit window. The receiver hands it every decoded packet (Apply); plain .NET,
    /// linked into the tests.
    /// </summary>
    public class VehicleLive
    {
        public const int MaxLaps = 256;

        /// <summary>
        /// Colour of a value: none known, under its window, in it, then three steps of wear or
        /// heat (the views paint them gray, blue, green, yellow, orange, red).
        /// </summary>
        public enum Level { None, Cold, Good, Caution, Warm, Hot }

        /// <summary>
        /// The wheels in the views' order FL, FR, RL, RR, as indices of the packets' RL, RR, FL, FR arrays.
        /// </summary>
        public static readonly int[] Wheels = { 2, 3, 0, 1 };

        /// <summary>
        /// Working window of the brakes (°C): the tyres have theirs by compound
        /// (mTyreCompoundThresMin/Max), the brakes have none in the program.
        /// </summary>
        public const int BrakeTempMin = 400, BrakeTempMax = 1000;

        public static readonly string[] ErsModes = { "None", "Medium", "Hotlap", "Overtake" };
        private static readonly Level[] ErsLevels = { Level.None, Level.Good, Level.Warm, Level.Hot };
        private static readonly Level[] FuelMixLevels = { Level.Cold, Level.Good, Level.Warm, Level.Hot };
        private static readonly string[] PitStatuses = { "On Track", "Pitting", "In Pit Area" };
        private static readonly Level[] PitLevels = { Level.None, Level.Caution, Level.Warm };
        private static readonly string[] SafetyCars = { "", "Safety Car", "Virtual Safety Car", "Formation Lap" };

        private ulong session;
        private ulong sessionOfType;
        private byte sessionType;
        private uint weekend;
        private int lap;

        /// <summary>
        /// The player's running lap (1, 2 ...); 0 before the session's first lap data.
        /// </summary>
        public int Lap => lap;

        /// <summary>
        /// By lap number: the sum of the inner tyre temperature samples per wheel (packet order)
        /// and their count; fuel in the tank (kg) at the lap's start and end; tyre wear (%) per
        /// wheel at its start and end (HasWear once one is known); the visual compound driven.
        /// A lap starts with the fuel and wear its previous lap ended with.
        /// </summary>
        public readonly double[,] TyreTempSum = new double[MaxLaps, 4];
        public readonly int[] TyreTempSamples = new int[MaxLaps];
        public readonly double[] FuelStart = new double[MaxLaps], FuelEnd = new double[MaxLaps];
        public readonly double[,] WearStart = new double[MaxLaps, 4], WearEnd = new double[MaxLaps, 4];
        public readonly bool[] HasWear = new bool[MaxLaps];
        public readonly byte[] Compound = new byte[MaxLaps];

        /// <summary>
        /// The player's best lap (ms, 0 = none) and the visual compound it was driven on, by
        /// session type, for the sessions of the running weekend.
        /// </summary>
        public readonly uint[] WeekendBestMs = new uint[19];
        public readonly byte[] WeekendBestTyre = new byte[19];

        /// <summary>
        /// Adds the packet's values of the player car; a new session clears the lap record, a new
        /// weekend the weekend bests. Returns the lap the player has just completed, else 0.
        /// </summary>
        public int Apply(PacketHeader p)
        {
            if (p.m_sessionUID != session)
            {
                session = p.m_sessionUID;
                lap = 0;
                Array.Clear(TyreTempSum);
                Array.Clear(TyreTempSamples);
                Array.Clear(FuelStart);
                Array.Clear(FuelEnd);
                Array.Clear(WearStart);
                Array.Clear(WearEnd);
                Array.Clear(HasWear);
                Array.Clear(Compound);
            }
            int car = p.m_playerCarIndex, done = 0;
            if (car >= 22)
                return 0;
            switch (p)
            {
                case PacketSessionData s:
                    sessionOfType = s.m_sessionUID;
                    sessionType = s.m_sessionType;
                    if (s.m_weekendLinkIdentifier != weekend)
                    {
                        weekend = s.m_weekendLinkIdentifier;
                        Array.Clear(WeekendBestMs);
                        Array.Clear(WeekendBestTyre);
                    }
                    break;
                case PacketLapData l:
                    int now = l.m_lapData[car].m_currentLapNum;
                    if (now == lap || now >= MaxLaps)
                        break;
                    if (lap > 0 && now == lap + 1)
                    {
                        done = lap;
                        FuelStart[now] = FuelEnd[now] = FuelEnd[lap];
                        HasWear[now] = HasWear[lap];
                        Compound[now] = Compound[lap];
                        for (int w = 0; w < 4; w++)
                            WearStart[now, w] = WearEnd[now, w] = WearEnd[lap, w];
                    }
                    lap = now;
                    break;
                case PacketCarTelemetryData t when lap > 0:
                    for (int w = 0; w < 4; w++)
                        TyreTempSum[lap, w] += t.m_carTelemetryData[car].m_tyresInnerTemperature[w];
                    TyreTempSamples[lap]++;
                    break;
                case PacketCarStatusData c when lap > 0:
                    if (FuelStart[lap] == 0)
                        FuelStart[lap] = c.m_carStatusData[car].m_fuelInTank;
                    FuelEnd[lap] = c.m_carStatusData[car].m_fuelInTank;
                    Compound[lap] = c.m_carStatusData[car].m_visualTyreCompound;
                    break;
                case PacketCarDamageData dm when lap > 0:
                    for (int w = 0; w < 4; w++)
                    {
                        if (!HasWear[lap])
                            WearStart[lap, w] = dm.m_carDamageData[car].m_tyresWear[w];
                        WearEnd[lap, w] = dm.m_carDamageData[car].m_tyresWear[w];
                    }
                    HasWear[lap] = true;
                    break;
                case PacketSessionHistoryData h when h.m_carIdx == car && h.m_sessionUID == sessionOfType && sessionType < 19 && h.m_bestLapTimeInMS > 0:
                    WeekendBestMs[sessionType] = h.m_bestLapTimeInMS;
                    WeekendBestTyre[sessionType] = 0;
                    // The stints are in order; the running one ends at 255.
                    for (int k = 0; k < h.m_numTyreStints && k < 8; k++)
                        if (h.m_tyreStintsHistoryData[k].m_endLap >= h.m_bestLapTimeLapNum)
                        {
                            WeekendBestTyre[sessionType] = h.m_tyreStintsHistoryData[k].m_tyreVisualCompound;
                            break;
                        }
                    break;
            }
            return done;
        }

        private static bool Known(int lapNo) => lapNo > 0 && lapNo < MaxLaps;

        /// <summary>
        /// Inner temperature of the wheel (packet index) averaged over the lap; 0 without samples.
        /// </summary>
        public double TyreTempAverage(int lapNo, int wheel)
        {
            return Known(lapNo) && TyreTempSamples[lapNo] > 0 ? TyreTempSum[lapNo, wheel] / TyreTempSamples[lapNo] : 0;
        }

        /// <summary>
        /// Fuel used over the lap (kg); NaN when the lap has no fuel reading or ends with more.
        /// </summary>
        public double FuelUsed(int lapNo)
        {
            return Known(lapNo) && FuelStart[lapNo] > 0 && FuelEnd[lapNo] <= FuelStart[lapNo] ? FuelStart[lapNo] - FuelEnd[lapNo] : double.NaN;
        }

        /// <summary>
        /// Fuel used per lap, averaged over the completed laps that have a reading; NaN when none has.
        /// </summary>
        public double FuelAverage()
        {
            var used = Enumerable.Range(1, Math.Max(0, lap - 1)).Select(FuelUsed).Where(f => !double.IsNaN(f)).ToList();
            return used.Count > 0 ? used.Average() : double.NaN;
        }

        /// <summary>
        /// Wear of the most worn wheel at the end of the lap (%); NaN when unknown.
        /// </summary>
        public double WearAt(int lapNo)
        {
            return Known(lapNo) && HasWear[lapNo] ? Enumerable.Range(0, 4).Max(w => WearEnd[lapNo, w]) : double.NaN;
        }

        /// <summary>
        /// The most any wheel wore during the lap (%); NaN when the lap has no wear reading or a
        /// wheel ends it less worn (new tyres were fitted).
        /// </summary>
        public double WearOfLap(int lapNo)
        {
            if (!Known(lapNo) || !HasWear[lapNo])
                return double.NaN;
            double most = 0;
            for (int w = 0; w < 4; w++)
            {
                if (WearEnd[lapNo, w] < WearStart[lapNo, w])
                    return double.NaN;
                most = Math.Max(most, WearEnd[lapNo, w] - WearStart[lapNo, w]);
            }
            return most;
        }

        /// <summary>
        /// Wear per lap of the running stint: WearOfLap averaged over the completed laps back to
        /// the last tyre change; NaN before one is complete.
        /// </summary>
        public double StintWearPerLap()
        {
            var laps = new List<double>();
            for (int n = lap - 1; n >= 1 && !double.IsNaN(WearOfLap(n)); n--)
                laps.Add(WearOfLap(n));
            return laps.Count > 0 ? laps.Average() : double.NaN;
        }

        /// <summary>
        /// Whole laps the tyres can still run before the most worn wheel reaches the wear
        /// threshold (%); -1 when no threshold is set or the wear per lap is not known.
        /// </summary>
        public static int LapsToGo(double wear, double wearPerLap, int threshold)
        {
            if (threshold <= 0 || !(wearPerLap > 0))
                return -1;
            return Math.Max(0, (int)Math.Floor((threshold - wear) / wearPerLap));
        }

        /// <summary>
        /// The pit window the tyres give: it closes with the last lap they can run (running lap +
        /// laps to go) and opens lapThreshold laps before, not before the running lap; null when
        /// the laps to go are not known.
        /// </summary>
        public static (int open, int close)? TyrePitWindow(int runningLap, int lapsToGo, int lapThreshold)
        {
            if (lapsToGo < 0)
                return null;
            int close = runningLap + lapsToGo;
            return (Math.Max(runningLap, close - Math.Max(0, lapThreshold)), close);
        }

        /// <summary>
        /// A temperature against its working window: Cold under it, Hot over it, Good inside;
        /// None without a reading or a window (min 0).
        /// </summary>
        public static Level TempLevel(double t, int min, int max)
        {
            if (t <= 0 || min <= 0)
                return Level.None;
            return t < min ? Level.Cold : t > max ? Level.Hot : Level.Good;
        }

        /// <summary>
        /// A wear or damage (%): Good under 25, Caution under 50, Warm under 75, else Hot; Hot
        /// also from the user's wear threshold on, when one is set (above 0).
        /// </summary>
        public static Level WearLevel(double percent, int threshold = 0)
        {
            if (double.IsNaN(percent))
                return Level.None;
            if (threshold > 0 && percent >= threshold)
                return Level.Hot;
            return percent < 25 ? Level.Good : percent < 50 ? Level.Caution : percent < 75 ? Level.Warm : Level.Hot;
        }

        public static (string text, Level level) ErsTile(byte mode)
        {
            return mode < 4 ? (ErsModes[mode], ErsLevels[mode]) : ("-", Level.None);
        }

        /// <summary>
        /// A gear as the speed widget shows it: R, N or its number.
        /// </summary>
        public static string Gear(sbyte gear) => gear < 0 ? "R" : gear == 0 ? "N" : gear.ToString();

        public static Level FuelMixLevel(byte mix) => mix < 4 ? FuelMixLevels[mix] : Level.None;

        public static (string text, Level level) PitTile(byte pitStatus)
        {
            return pitStatus < 3 ? (PitStatuses[pitStatus], PitLevels[pitStatus]) : ("-", Level.None);
        }

        public static (string text, Level level) DrsTile(byte open, byte allowed)
        {
            return open == 1 ? ("DRS Open", Level.Good) : allowed == 1 ? ("DRS Allowed", Level.Caution) : ("DRS", Level.None);
        }

        /// <summary>
        /// The track's state: a safety car period or formation lap of the session first, else the
        /// flag the car is shown (-1 unknown, 0 none, 1 green, 2 blue, 3 yellow).
        /// </summary>
        public static (string text, Level level) TrackTile(byte safetyCarStatus, sbyte fiaFlag)
        {
            if (safetyCarStatus is > 0 and < 4)
                return (SafetyCars[safetyCarStatus], Level.Caution);
            return fiaFlag switch
            {
                0 => ("No Flag", Level.None),
                1 => ("Green Flag", Level.Good),
                2 => ("Blue Flag", Level.Cold),
                3 => ("Yellow Flag", Level.Caution),
                _ => ("-", Level.None),
            };
        }

        /// <summary>
        /// Trend of the air or track temperature: the sign of the next forecast sample of the
        /// running session (the first with a time offset) less the temperature now; 0 when no
        /// sample follows.
        /// </summary>
        public static int Trend(PacketSessionData s, bool air)
        {
            WeatherForecastSample[] ahead = StrategyTexts.Ahead(s);
            if (ahead.Length == 0)
                return 0;
            WeatherForecastSample f = ahead[0];
            return air ? Math.Sign(f.m_airTemperature - s.m_airTemperature) : Math.Sign(f.m_trackTemperature - s.m_trackTemperature);
        }

        /// <summary>
        /// A driving figure kept per car and lap, averaged over each car's completed laps
        /// (lapsDone by car index): the best car's average (the highest, or the lowest where less
        /// is better), the average over the cars with laps, the player's (NaN without laps) and
        /// the laps counted in all.
        /// </summary>
        public static (double best, double average, double personal, int laps) Kpi(double[,] perLap, int[] lapsDone, int player, bool higherIsBetter)
        {
            double best = double.NaN, sum = 0, personal = double.NaN;
            int cars = 0, laps = 0;
            for (int c = 0; c < lapsDone.Length && c < perLap.GetLength(0); c++)
            {
                int n = Math.Min(lapsDone[c], perLap.GetLength(1) - 1);
                if (n < 1)
                    continue;
                double average = Enumerable.Range(1, n).Average(k => perLap[c, k]);
                sum += average;
                cars++;
                laps += n;
                if (c == player)
                    personal = average;
                if (double.IsNaN(best) || (higherIsBetter ? average > best : average < best))
                    best = average;
            }
            return (best, cars > 0 ? sum / cars : double.NaN, personal, laps);
        }
    }
}
