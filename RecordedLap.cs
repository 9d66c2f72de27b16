using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// One completed lap of the player as LapRecorder recorded it: its row of the local Database
    /// table, its measurement file (the format LoadMeasurement reads: Measurement Format V4.1) and
    /// its track file lines.
    /// </summary>
    public class RecordedLap
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Header row of the samples; each sample holds these 51 columns (wheels RL, RR, FL, FR).
        /// </summary>
        public static readonly string[] Columns =
        {
            "lapDistance", "currentTime", "engine", "gear", "vehicle", "accelerator", "brake", "x", "z", "sectorPosition",
            "susRL", "susRR", "susFL", "susFR", "susVelRL", "susVelRR", "susVelFL", "susVelFR", "gLat", "gLon", "gVer",
            "yaw", "pitch", "roll", "tempSurfaceRL", "tempSurfaceRR", "tempSurfaceFL", "tempSurfaceFR", "tempInnerRL",
            "tempInnerRR", "tempInnerFL", "tempInnerFR", "brakeRL", "brakeRR", "brakeFL", "brakeFR", "wheelSlipRL",
            "wheelSlipRR", "wheelSlipFL", "wheelSlipFR", "currentTimeRemainingMsec", "sessionTime", "wheelSpeedRL",
            "wheelSpeedRR", "wheelSpeedFL", "wheelSpeedFR", "tyrePressureRL", "tyrePressureRR", "tyrePressureFL",
            "tyrePressureFR", "ersDeployement"
        };

        public int Lap, TrackId, TrackLength, SessionType, Weather, AirTemp, TrackTemp, Formula, GameYear;
        public int VisualTyre, EngineDamage, TimeDeltaMs;
        public uint LapMs, S1Ms, S2Ms;
        public bool Invalid;
        public long WeekendId, SessionId;
        public ulong SessionUid;
        public DateTime Time;
        public string Track = "", Session = "", WeatherName = "", Car = "", FuelMix = "", TyreLong = "", Compound = "";
        /// <summary>
        /// Fuel (kg) and tyre wear (%) at the start of the lap, as far as known, and at its end.
        /// </summary>
        public float FuelStart = float.NaN, FuelEnd;
        public float[] WearStart, WearEnd = new float[4];
        /// <summary>
        /// Seconds with the DRS open in sectors 1 to 3.
        /// </summary>
        public double[] DrsSeconds = new double[3];
        public CarSetupData Setup;
        /// <summary>
        /// The receiver's driving figures of the lap (share at full throttle, coasting, steering).
        /// </summary>
        public double KpiFullLoad, KpiCoasting, KpiSteer;
        public List<double[]> Samples = new List<double[]>();

        public double FuelUsed => float.IsNaN(FuelStart) ? 0 : FuelStart - FuelEnd;

        /// <summary>
        /// Wear (%) that the lap took off the tyres, the average of the four (below 0 for a lap
        /// that ends on fresh tyres).
        /// </summary>
        public double TyreWearUsed => WearStart == null ? 0 : Enumerable.Range(0, 4).Average(k => WearEnd[k] - WearStart[k]);

        /// <summary>
        /// The samples run from the line to the line, so they draw the whole track.
        /// </summary>
        public bool Complete => TrackLength > 0 && Samples.Count > 0 && Samples[0][0] < 100 && Samples[^1][0] > TrackLength - 100;

        /// <summary>
        /// Name of the measurement file: LoadMeasurement takes the track from the name, as the
        /// text between a track name and the last dot.
        /// </summary>
        public string FileName => Time.ToString("yyyyMMdd_HHmmss", Inv) + "_" + Session + "_Lap" + Lap + "_" + Track + ".csv";

        /// <summary>
        /// The row of the local Database table (columns 0 to 47, by position as its readers take
        /// them; 0 is the id SQLite gives). file names the lap's measurement file without ".gz".
        /// </summary>
        public object[] DatabaseRow(string file, string setupName)
        {
            var row = new object[48];
            row[1] = Time.ToString("yyyyMMddHHmm", Inv);
            row[2] = Time.ToString("HHmmss", Inv);
            row[3] = Track;
            row[4] = Weather;
            row[5] = SessionType;
            row[6] = LapMs / 1000.0;
            row[7] = S1Ms / 1000.0;
            row[8] = S2Ms / 1000.0;
            row[9] = ((long)LapMs - S1Ms - S2Ms) / 1000.0;
            row[10] = file;
            row[11] = Invalid ? "1" : "0";
            row[12] = "False";
            row[13] = VisualTyre;
            row[14] = (double)FuelEnd;
            row[15] = Car;
            row[16] = DrsSeconds[0];
            row[17] = DrsSeconds[1];
            row[18] = DrsSeconds[2];
            row[19] = FuelMix;
            row[20] = EngineDamage.ToString(Inv);
            row[21] = setupName;
            row[22] = KpiFullLoad;
            row[23] = KpiCoasting;
            row[24] = KpiSteer;
            row[25] = (Samples.Count > 0 ? Samples.Max(s => s[4]) : 0).ToString("0", Inv);
            row[26] = FuelUsed;
            row[27] = TyreWearUsed;
            row[28] = "False";
            row[29] = GameYear;
            row[30] = Formula;
            row[32] = WeekendId;
            row[33] = SessionId;
            row[37] = SessionUid + "_" + Lap;
            row[38] = (double)WearEnd[2];
            row[39] = (double)WearEnd[3];
            row[40] = (double)WearEnd[0];
            row[41] = (double)WearEnd[1];
            row[43] = TimeDeltaMs;
            row[47] = Lap;
            return row;
        }

        /// <summary>
        /// The measurement file: "key;value" header lines in the order LoadMeasurement reads them
        /// by position (the setup block as the setup export names it), the comment, a spare line,
        /// the column header and one line of 51 values a sample, all with a dot as decimal mark.
        /// </summary>
        public List<string> MeasurementLines(string comment)
        {
            CarSetupData u = Setup;
            var lines = new List<string>
            {
                "Measurement Format;V4.1", "Track;" + Track, "Date;" + Time.ToString("dd.MM.yyyy HH:mm", Inv), "Weather;" + WeatherName,
                "Air Temperature;" + AirTemp, "Track Temperature;" + TrackTemp, "Car;" + Car, "Lap;" + Lap,
                "Lap Time;" + LapTimeFormat.Lap(LapMs / 1000.0), "Valid;" + (Invalid ? "invalid" : "valid"),
                "S1;" + LapTimeFormat.Sector(S1Ms / 1000.0), "S2;" + LapTimeFormat.Sector(S2Ms / 1000.0),
                "S3;" + LapTimeFormat.Sector(((long)LapMs - S1Ms - S2Ms) / 1000.0), "Tyre;" + TyreLong, "Compound;" + Compound, "Setup;",
                "Front Wing Aero;" + u.m_frontWing, "Rear Wing Aero;" + u.m_rearWing,
                "Differential Adjustment On Throttle;" + u.m_onThrottle, "Differential Adjustment Off Throttle;" + u.m_offThrottle,
                "Engine Braking;" + u.m_engineBraking, "Front Camber;" + u.m_frontCamber.ToString("0.00", Inv),
                "Rear Camber;" + u.m_rearCamber.ToString("0.00", Inv), "Front Toe;" + u.m_frontToe.ToString("0.00", Inv),
                "Rear Toe;" + u.m_rearToe.ToString("0.00", Inv), "Front Suspension;" + u.m_frontSuspension,
                "Rear Suspension;" + u.m_rearSuspension, "Front Anti-Roll Bar;" + u.m_frontAntiRollBar, "Rear Anti-Roll Bar;" + u.m_rearAntiRollBar,
                "Front Ride Height;" + u.m_frontSuspensionHeight, "Rear Ride Height;" + u.m_rearSuspensionHeight,
                "Brake Pressure;" + u.m_brakePressure, "Front Brake Bias;" + u.m_brakeBias,
                "Front Right Tyre Pressure;" + u.m_frontRightTyrePressure.ToString("0.0##", Inv), "Front Left Tyre Pressure;" + u.m_frontLeftTyrePressure.ToString("0.0##", Inv),
                "Rear Right Tyre Pressure;" + u.m_rearRightTyrePressure.ToString("0.0##", Inv), "Rear Left Tyre Pressure;" + u.m_rearLeftTyrePressure.ToString("0.0##", Inv),
                "Ballast;" + u.m_ballast, "Fuel Load;" + ((int)Math.Round(u.m_fuelLoad)).ToString(Inv),
                "Comment;" + comment.Replace("\r", " ").Replace("\n", " "), ";", string.Join(";", Columns)
            };
            lines.AddRange(Samples.Select(s => string.Join(";", s.Select(v => v.ToString("0.###", Inv)))));
            return lines;
        }

        /// <summary>
        /// Writes the measurement file, gzipped as file + ".gz" when zip is set.
        /// </summary>
        public void SaveMeasurement(string file, string comment, bool zip)
        {
            if (!zip)
            {
                File.WriteAllLines(file, MeasurementLines(comment));
                return;
            }
            using var writer = new StreamWriter(new GZipStream(File.Create(file + ".gz"), CompressionLevel.Optimal));
            foreach (string line in MeasurementLines(comment))
                writer.WriteLine(line);
        }

        /// <summary>
        /// The lap as track file lines (Tracks\Track_id.csv): lap distance, world X and Z, each
        /// times 100 as a whole number, and the sector (0 to 2).
        /// </summary>
        public List<string> TrackLines() => Samples.Select(s => TrackLine(s[0], s[7], s[8], (int)s[9])).ToList();

        public static string TrackLine(double distance, double x, double z, int sector)
        {
            return string.Join(";", new[] { distance, x, z }.Select(v => ((long)Math.Round(v * 100)).ToString(Inv))) + ";" + sector.ToString(Inv);
        }
    }

    /// <summary>
    /// A finished session as LapRecorder recorded it: the player's Career row, the results (as
    /// the results sent to RacingHub) and the JSON export.
    /// </summary>
    public class RecordedSession
    {
        public DateTime Time;
        public long SeasonId, WeekendId, SessionId;
        public int SessionType, Formula, NetworkGame, TrackTemp, Overtakes, LapsLed;
        public bool Sprint;
        public string Track = "", Session = "", Car = "", Status = "";
        public double LeadMetres, StartReaction;
        public uint BestLapMs, FastestLapMs;
        /// <summary>
        /// The player's result (from the final classification, else from the last lap data).
        /// </summary>
        public FinalClassificationData Result;
        public CarDamageData Damage;
        public List<RecordedLap> Laps = new List<RecordedLap>();
        /// <summary>
        /// By car index: name, driver id (as the receiver keys them), team id and the final
        /// classification (empty without one); Order holds the car indices by position.
        /// </summary>
        public string[] Names = new string[22];
        public int[] DriverIds = new int[22], Teams = new int[22];
        public FinalClassificationData[] Classification = new FinalClassificationData[0];
        public List<int> Order = new List<int>();
        public string[] StatusNames = new string[0];

        /// <summary>
        /// The row of the local Career table (columns 0 to 57 by position; 0 is the id SQLite
        /// gives). Power unit and gearbox wear are fractions of one, tyre wear is % a lap by
        /// compound, fuel kg a lap.
        /// </summary>
        public object[] CareerRow()
        {
            var row = new object[58];
            row[1] = Time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            row[2] = SeasonId;
            row[3] = WeekendId;
            row[4] = SessionId;
            row[5] = SessionType;
            row[6] = Track;
            row[10] = BestLapMs / 1000.0;
            row[15] = Damage.m_engineICEWear / 100.0;
            row[16] = Damage.m_engineMGUHWear / 100.0;
            row[17] = Damage.m_engineESWear / 100.0;
            row[18] = Damage.m_engineCEWear / 100.0;
            row[19] = Damage.m_engineMGUKWear / 100.0;
            row[20] = Damage.m_engineTCWear / 100.0;
            row[21] = WearPerLap(16, 20);
            row[22] = WearPerLap(17, 21);
            row[23] = WearPerLap(18, 22);
            row[24] = WearPerLap(19);
            row[25] = Laps.Any(l => l.FuelUsed > 0) ? Laps.Where(l => l.FuelUsed > 0).Average(l => l.FuelUsed) : 0.0;
            row[26] = Car;
            row[27] = (int)Result.m_position;
            row[28] = (int)Result.m_gridPosition;
            row[29] = FastestLapMs / 1000.0;
            row[31] = (int)Result.m_numLaps;
            row[32] = (int)Result.m_numPenalties;
            row[33] = (int)Result.m_penaltiesTime;
            row[34] = (int)Result.m_numPitStops;
            row[35] = (int)Result.m_points;
            row[36] = Status;
            row[38] = Formula;
            row[39] = Overtakes;
            row[40] = (int)Math.Round(LeadMetres / 1000);
            row[41] = LapsLed;
            row[47] = StartReaction;
            row[53] = NetworkGame;
            row[54] = WearPerLap(7);
            row[55] = WearPerLap(8, 15);
            row[56] = Sprint ? 1 : 0;
            row[57] = Damage.m_gearBoxDamage / 100.0;
            return row;
        }

        /// <summary>
        /// Average tyre wear a lap (%) of the laps driven on the given visual compounds (laps that
        /// end on fresh tyres left out), 0 when none.
        /// </summary>
        private double WearPerLap(params int[] compounds)
        {
            var laps = Laps.Where(l => compounds.Contains(l.VisualTyre) && l.TyreWearUsed > 0).ToList();
            return laps.Count > 0 ? laps.Average(l => l.TyreWearUsed) : 0.0;
        }

        /// <summary>
        /// The results as JSON, in the form SendRacingHubResults sends them (a list of
        /// RacingHubResults by position; no RacingHub race is known here, so RaceID is 0). The gap
        /// is to the winner: race time with penalties, laps when lapped, best lap outside a race.
        /// </summary>
        public string ResultsJson()
        {
            bool race = LiveTiming.IsRace(SessionType);
            var cars = Order.Where(i => i < Classification.Length).ToList();
            var results = cars.Select(i => Classification[i]).Select((c, k) => new RacingHubResults
            {
                DriverID = DriverIds[cars[k]],
                TeamID = Teams[cars[k]],
                RacePosition = c.m_position,
                Penalties = c.m_penaltiesTime + " secs",
                Points = c.m_points,
                RaceStatus = c.m_resultStatus < StatusNames.Length ? StatusNames[c.m_resultStatus] : "",
                FastestLap = c.m_bestLapTimeInMS > 0 && c.m_bestLapTimeInMS == FastestLapMs,
                RaceID = 0,
                RaceStops = c.m_numPitStops,
                Gap = Gap(c, Classification[cars[0]], race)
            });
            return JsonConvert.SerializeObject(results.ToList());
        }

        /// <summary>
        /// A classified car's gap to the winner: race time with penalties, laps when lapped, best
        /// lap outside a race.
        /// </summary>
        public static string Gap(FinalClassificationData c, FinalClassificationData winner, bool race)
        {
            double Span(FinalClassificationData f) => race ? f.m_totalRaceTime + f.m_penaltiesTime : f.m_bestLapTimeInMS / 1000.0;
            return race && c.m_numLaps < winner.m_numLaps
                ? "+ " + (winner.m_numLaps - c.m_numLaps) + (winner.m_numLaps - c.m_numLaps == 1 ? " Lap" : " Laps")
                : "+ " + (Span(c) - Span(winner)).ToString("0.000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The JSON export: track and track temperature, and the drivers by position.
        /// </summary>
        public string ExportJson()
        {
            return JsonConvert.SerializeObject(new JsonExport
            {
                SessionInfo = new JsonSessionInfo { Track = Track, TrackTemperature = TrackTemp },
                Driver = Order.Select(i => new Json_Driver { Name = Names[i] }).ToList()
            });
        }

        /// <summary>
        /// File name (without extension) of the results and the export.
        /// </summary>
        public string FileName(string kind) => Time.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + "_" + Session + "_" + Track + "_" + kind;
    }
}
