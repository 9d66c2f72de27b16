using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The recording, fed with every decoded packet of the game: each completed lap of the player
    /// (LapCompleted), each drive of a car through the pit lane as box file lines (PitLaneDriven)
    /// and each finished session (SessionFinished: at the game's SEND event, or at a new session
    /// UID after a final classification). Only the player's laps are kept: the local database
    /// holds the user's own laps (no driver column; the hall of fame uploads its best as the
    /// user's). Names come from the program's tables, set by its owner.
    /// </summary>
    public class LapRecorder
    {
        public Dictionary<int, string> Tracks = new Dictionary<int, string>();
        public string[] Cars = new string[256], Teams = new string[256], TyreLong = new string[23], TyreCompound = new string[23];
        public string[] FuelMix = new string[0], Sessions = new string[0], Weather = new string[0], ResultStatus = new string[0];

        public Action<RecordedLap> LapCompleted;
        public Action<int, List<string>> PitLaneDriven;
        public Action<RecordedSession> SessionFinished;

        private ulong sessionUid;
        private int car;
        private bool finished;
        private PacketSessionData session;
        private PacketMotionData motion;
        private PacketLapData lapData;
        private PacketCarStatusData status;
        private PacketCarDamageData damage;
        private PacketCarSetupData setups;
        private PacketMotionExData motionEx;
        private PacketParticipantsData participants;
        private PacketFinalClassificationData classification;
        private RecordedLap lap;
        private List<RecordedLap> laps = new List<RecordedLap>();
        private List<string>[] pitLane = new List<string>[22];
        private float lastSampleTime = -1, lastTotal;
        private double leadMetres;
        private RaceStart start = new RaceStart();
        private int overtakes, lapsLed;
        private long bestWeekendId = -1;
        private uint weekendBestMs;

        public void Add(PacketHeader p)
        {
            if (p.m_sessionUID != sessionUid)
            {
                if (classification != null)
                    Finish();
                Reset(p.m_sessionUID);
            }
            if (p.m_playerCarIndex < 22)
                car = p.m_playerCarIndex;

            switch (p)
            {
                case PacketSessionData s:
                    session = s;
                    break;
                case PacketMotionData m:
                    motion = m;
                    break;
                case PacketLapData l:
                    lapData = l;
                    AddLapData(l);
                    break;
                case PacketCarTelemetryData t:
                    start.Telemetry(t);
                    AddSample(t);
                    break;
                case PacketCarStatusData c:
                    status = c;
                    if (lap != null && float.IsNaN(lap.FuelStart))
                        lap.FuelStart = c.m_carStatusData[car].m_fuelInTank;
                    break;
                case PacketCarDamageData d:
                    damage = d;
                    if (lap != null && lap.WearStart == null)
                        lap.WearStart = (float[])d.m_carDamageData[car].m_tyresWear.Clone();
                    break;
                case PacketCarSetupData su:
                    setups = su;
                    break;
                case PacketMotionExData ex:
                    motionEx = ex;
                    break;
                case PacketParticipantsData pa:
                    participants = pa;
                    break;
                case PacketFinalClassificationData fc:
                    classification = fc;
                    break;
                case PacketEventData e when e.m_eventStringCode is "SSTA" or "STLG" or "LGOT":
                    start.Event(e);
                    break;
                case PacketEventData e when e.m_eventStringCode == "OVTK" && e.m_overtakingVehicleIdx == car:
                    overtakes++;
                    break;
                case PacketEventData e when e.m_eventStringCode == "SEND":
                    Finish();
                    break;
            }
        }

        /// <summary>
        /// Writes a row into a table of the local database file, by column position (the readers
        /// take them so); null values stay empty.
        /// </summary>
        public static void Insert(string databaseFile, string table, object[] row)
        {
            using var conn = new SQLiteConnection("Data Source =" + databaseFile + ";Version=3;New=True;Compress=True;");
            conn.Open();
            using SQLiteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "INSERT INTO " + table + " VALUES (" + string.Join(", ", row.Select((v, i) => "@p" + i)) + ");";
            for (int i = 0; i < row.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, row[i] ?? DBNull.Value);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The tables of the local database: Database (one row per lap, columns 0 to 47) and Career
        /// (one row per session, columns 0 to 57), and the patch level 701. The readers take the
        /// columns by position, so the order is fixed; ColumnN columns hold nothing that the
        /// program reads.
        /// </summary>
        public const string CreateTables = @"CREATE TABLE IF NOT EXISTS Database (
                Id INTEGER PRIMARY KEY, Date TEXT, Time TEXT, Track TEXT, Weather INTEGER, SessionType INTEGER,
                LapTime REAL, S1 REAL, S2 REAL, S3 REAL, File TEXT, Valid TEXT, Favorite TEXT, TyreType INTEGER,
                Fuel REAL, Car TEXT, DRS1 REAL, DRS2 REAL, DRS3 REAL, FuelMix TEXT, Engine TEXT, SetupName TEXT,
                KPI_FL REAL, KPI_C REAL, KPI_S REAL, TopSpeed TEXT, FuelCons REAL, TyreCons REAL, BestQR TEXT,
                GameYear INTEGER, FormulaType INTEGER, Column31, WeekendId INTEGER, SessionId INTEGER,
                Column34, Column35, Column36, MotionArrayUID TEXT, TyreWearFL REAL, TyreWearFR REAL, TyreWearRL REAL,
                TyreWearRR REAL, Column42, TimeDelta INTEGER, Column44, Column45, Column46, Lap INTEGER);
                CREATE TABLE IF NOT EXISTS Career (
                Id INTEGER PRIMARY KEY, Date TEXT, SeasonId INTEGER, WeekendId INTEGER, SessionId INTEGER,
                SessionType INTEGER, Track TEXT, Column7, Column8, Column9, BestLapTime REAL,
                Column11, Column12, Column13, Column14, ICEWear REAL, MGUHWear REAL,
                ESWear REAL, CEWear REAL, MGUKWear REAL, TCWear REAL,
                TyreWearSoft REAL, TyreWearMedium REAL, TyreWearHard REAL, TyreWearSuperSoft REAL, FuelCons REAL,
                Car TEXT, Pos INTEGER, GridPos INTEGER, FastestLapTime REAL, Column30, NumLaps INTEGER,
                NumPenalties INTEGER, PenaltyTime INTEGER, NumPitStops INTEGER, Points INTEGER, DriverStatus TEXT,
                Column37, FormulaType INTEGER, DriverOvertakes INTEGER, LeadDistance INTEGER,
                LeadLaps INTEGER, Column42, Column43, Column44, Column45, Column46, StartReaction REAL,
                Column48, Column49, Column50, Column51, Column52, NetworkGame INTEGER, TyreWearInter REAL,
                TyreWearWet REAL, SprintKnown INTEGER, GearboxWear REAL);
                PRAGMA user_version = 701;";

        private void Reset(ulong uid)
        {
            sessionUid = uid;
            finished = false;
            session = null;
            motion = null;
            lapData = null;
            status = null;
            damage = null;
            setups = null;
            motionEx = null;
            participants = null;
            classification = null;
            lap = null;
            laps = new List<RecordedLap>();
            pitLane = new List<string>[22];
            lastSampleTime = -1;
            lastTotal = 0;
            start = new RaceStart();
            leadMetres = 0;
            overtakes = lapsLed = 0;
        }

        /// <summary>
        /// The player's lap: a new lap number completes the running lap (the game gives its time
        /// with the new one) and opens the next, as does the finish (result status 3) on the same
        /// number; no lap opens once the result is in. Start fuel and tyre wear are the first known
        /// in the lap; sector times and an invalid mark are taken while it runs. The lead is
        /// counted while the player runs first. Every car's pit lane drive is kept at the
        /// positions of the last motion packet.
        /// </summary>
        private void AddLapData(PacketLapData l)
        {
            LapData d = l.m_lapData[car];
            bool over = d.m_resultStatus > 2;
            if (lap != null && (d.m_currentLapNum != lap.Lap || over))
            {
                if ((d.m_currentLapNum == lap.Lap + 1 || d.m_currentLapNum == lap.Lap && d.m_resultStatus == 3) && d.m_lastLapTimeInMS > 0)
                {
                    lapsLed += d.m_carPosition == 1 ? 1 : 0;
                    Complete(lap, d.m_lastLapTimeInMS, l.m_gameYear);
                }
                lap = null;
            }
            if (lap == null && d.m_currentLapNum > 0 && !over)
            {
                lap = new RecordedLap { Lap = d.m_currentLapNum, FuelStart = status?.m_carStatusData[car].m_fuelInTank ?? float.NaN };
                lap.WearStart = (float[])damage?.m_carDamageData[car].m_tyresWear.Clone();
            }
            if (lap != null)
            {
                lap.Invalid |= d.m_currentLapInvalid == 1;
                lap.S1Ms = d.m_sector1TimeInMS > 0 ? d.m_sector1TimeInMS : lap.S1Ms;
                lap.S2Ms = d.m_sector2TimeInMS > 0 ? d.m_sector2TimeInMS : lap.S2Ms;
            }
            if (d.m_carPosition == 1 && d.m_totalDistance > lastTotal && d.m_totalDistance - lastTotal < 100)
                leadMetres += d.m_totalDistance - lastTotal;
            lastTotal = d.m_totalDistance;

            for (int i = 0; i < 22 && motion != null && session != null && session.m_trackId >= 0; i++)
            {
                LapData c = l.m_lapData[i];
                CarMotionData m = motion.m_carMotionData[i];
                if (c.m_pitStatus != 0)
                    (pitLane[i] ??= new List<string>()).Add(RecordedLap.TrackLine(c.m_lapDistance, m.m_worldPositionX, m.m_worldPositionZ, c.m_sector));
                else if (pitLane[i] != null)
                {
                    PitLaneDriven?.Invoke(session.m_trackId, pitLane[i]);
                    pitLane[i] = null;
                }
            }
        }

        /// <summary>
        /// One measurement sample a car telemetry packet, with the motion and lap data of the
        /// frame and the last status and motion ex (wheels RL, RR, FL, FR). Samples start at the
        /// line (no negative lap distance); after a flashback the samples past the car are dropped.
        /// </summary>
        private void AddSample(PacketCarTelemetryData t)
        {
            if (lap == null || lapData == null)
                return;
            LapData l = lapData.m_lapData[car];
            CarTelemetryData d = t.m_carTelemetryData[car];
            if (l.m_lapDistance < 0)
                return;
            if (d.m_drs == 1 && lastSampleTime >= 0 && l.m_sector < 3)
                lap.DrsSeconds[l.m_sector] += t.m_sessionTime - lastSampleTime;
            lastSampleTime = t.m_sessionTime;

            CarMotionData m = motion?.m_carMotionData[car] ?? default;
            PacketMotionExData ex = motionEx;
            var s = new double[51];
            s[0] = l.m_lapDistance;
            s[1] = l.m_currentLapTimeInMS / 1000.0;
            s[2] = d.m_engineRPM;
            s[3] = d.m_gear;
            s[4] = d.m_speed;
            s[5] = d.m_throttle * 100;
            s[6] = d.m_brake * 100;
            s[7] = m.m_worldPositionX;
            s[8] = m.m_worldPositionZ;
            s[9] = SectorPosition(l);
            s[18] = m.m_gForceLateral * 9.81;
            s[19] = m.m_gForceLongitudinal * 9.81;
            s[20] = m.m_gForceVertical * 9.81;
            s[21] = m.m_yaw;
            s[22] = m.m_pitch;
            s[23] = m.m_roll;
            s[41] = t.m_sessionTime * 1000.0;
            s[50] = (status?.m_carStatusData[car].m_ersDeployedThisLap ?? 0) / 1000.0;
            for (int k = 0; k < 4; k++)
            {
                s[10 + k] = ex?.m_suspensionPosition[k] ?? 0;
                s[14 + k] = ex?.m_suspensionVelocity[k] ?? 0;
                s[24 + k] = d.m_tyresSurfaceTemperature[k];
                s[28 + k] = d.m_tyresInnerTemperature[k];
                s[32 + k] = d.m_brakesTemperature[k];
                s[36 + k] = ex?.m_wheelSlipRatio[k] ?? 0;
                s[42 + k] = (ex?.m_wheelSpeed[k] ?? 0) * 3.6;
                s[46 + k] = d.m_tyresPressure[k];
            }
            while (lap.Samples.Count > 0 && lap.Samples[^1][0] > s[0])
                lap.Samples.RemoveAt(lap.Samples.Count - 1);
            lap.Samples.Add(s);
        }

        /// <summary>
        /// Sector number plus the share of the sector driven, e.g. 1.5 halfway through sector 2
        /// (below the next whole number, so the whole part stays the sector).
        /// </summary>
        private double SectorPosition(LapData d)
        {
            float[] starts = { 0, session?.m_sector2LapDistanceStart ?? 0, session?.m_sector3LapDistanceStart ?? 0, session?.m_trackLength ?? 0 };
            int sector = Math.Min((int)d.m_sector, 2);
            float from = starts[sector], to = starts[sector + 1];
            return sector + (to > from ? Math.Clamp((d.m_lapDistance - from) / (to - from), 0, 0.999) : 0);
        }

        /// <summary>
        /// Completes the lap with the session, car and setup values as they stand and hands it on.
        /// The time delta is to the best valid lap of the weekend so far (ms).
        /// </summary>
        private void Complete(RecordedLap done, uint lapMs, byte gameYear)
        {
            done.LapMs = lapMs;
            done.GameYear = gameYear;
            done.Time = DateTime.Now;
            done.SessionUid = sessionUid;
            if (session != null)
            {
                done.TrackId = session.m_trackId;
                done.Track = Tracks.TryGetValue(session.m_trackId, out string track) ? track : "";
                done.TrackLength = session.m_trackLength;
                done.SessionType = session.m_sessionType;
                done.Session = Name(Sessions, session.m_sessionType);
                done.Weather = session.m_weather;
                done.WeatherName = Name(Weather, session.m_weather);
                done.AirTemp = session.m_airTemperature;
                done.TrackTemp = session.m_trackTemperature;
                done.Formula = session.m_formula;
                done.WeekendId = session.m_weekendLinkIdentifier;
                done.SessionId = session.m_sessionLinkIdentifier;
            }
            done.Car = CarName();
            if (status != null)
            {
                CarStatusData c = status.m_carStatusData[car];
                done.VisualTyre = c.m_visualTyreCompound;
                done.TyreLong = Name(TyreLong, c.m_visualTyreCompound);
                done.Compound = Name(TyreCompound, c.m_actualTyreCompound);
                done.FuelMix = Name(FuelMix, c.m_fuelMix);
                done.FuelEnd = c.m_fuelInTank;
            }
            if (damage != null)
            {
                damage.m_carDamageData[car].m_tyresWear.CopyTo(done.WearEnd, 0);
                done.EngineDamage = damage.m_carDamageData[car].m_engineDamage;
            }
            if (setups != null)
                done.Setup = setups.m_carSetups[car];
            if (done.WeekendId != bestWeekendId)
            {
                bestWeekendId = done.WeekendId;
                weekendBestMs = 0;
            }
            if (!done.Invalid && (weekendBestMs == 0 || lapMs < weekendBestMs))
                weekendBestMs = lapMs;
            done.TimeDeltaMs = weekendBestMs > 0 ? (int)((long)weekendBestMs - lapMs) : 0;
            laps.Add(done);
            LapCompleted?.Invoke(done);
        }

        /// <summary>
        /// Ends the session once: the player's result from the final classification (else from
        /// the last lap data), the recorded laps and the last damage, the cars by position.
        /// </summary>
        private void Finish()
        {
            if (finished || session == null || lapData == null)
                return;
            finished = true;
            LapData d = lapData.m_lapData[car];
            int cars = participants?.m_numActiveCars ?? 22;
            uint ownBest = laps.Where(l => !l.Invalid).Select(l => l.LapMs).DefaultIfEmpty(0u).Min();
            var s = new RecordedSession
            {
                Time = DateTime.Now,
                SeasonId = session.m_seasonLinkIdentifier,
                WeekendId = session.m_weekendLinkIdentifier,
                SessionId = session.m_sessionLinkIdentifier,
                SessionType = session.m_sessionType,
                Session = Name(Sessions, session.m_sessionType),
                Track = Tracks.TryGetValue(session.m_trackId, out string track) ? track : "",
                TrackTemp = session.m_trackTemperature,
                Formula = session.m_formula,
                NetworkGame = session.m_networkGame,
                Sprint = LiveTiming.IsSprintWeekend(session),
                Car = CarName(),
                Overtakes = overtakes,
                LapsLed = lapsLed,
                LeadMetres = leadMetres,
                StartReaction = Math.Max(start.ReactionTime, 0),
                Laps = laps,
                Damage = damage?.m_carDamageData[car] ?? default,
                StatusNames = ResultStatus,
                Result = classification?.m_classificationData[car] ?? new FinalClassificationData
                {
                    m_position = d.m_carPosition, m_numLaps = (byte)Math.Max(0, d.m_currentLapNum - 1), m_gridPosition = d.m_gridPosition,
                    m_numPitStops = d.m_numPitStops, m_resultStatus = d.m_resultStatus, m_penaltiesTime = d.m_penalties, m_bestLapTimeInMS = ownBest
                }
            };
            if (classification != null)
            {
                cars = classification.m_numCars;
                s.Classification = classification.m_classificationData;
                s.FastestLapMs = s.Classification.Take(cars).Select(c => c.m_bestLapTimeInMS).Where(ms => ms > 0).DefaultIfEmpty(0u).Min();
                s.Order = Enumerable.Range(0, cars).Where(i => s.Classification[i].m_position > 0).OrderBy(i => s.Classification[i].m_position).ToList();
            }
            else
            {
                s.FastestLapMs = s.Result.m_bestLapTimeInMS;
                s.Order = Enumerable.Range(0, Math.Min(cars, 22)).Where(i => lapData.m_lapData[i].m_carPosition > 0).OrderBy(i => lapData.m_lapData[i].m_carPosition).ToList();
            }
            s.BestLapMs = s.Result.m_bestLapTimeInMS;
            s.Status = Name(ResultStatus, s.Result.m_resultStatus);
            for (int i = 0; i < 22 && participants != null; i++)
            {
                ParticipantData pa = participants.m_participants[i];
                s.Names[i] = pa.m_name;
                s.DriverIds[i] = pa.m_driverId < 255 ? pa.m_driverId : 256 + i;
                s.Teams[i] = pa.m_teamId;
            }
            SessionFinished?.Invoke(s);
        }

        /// <summary>
        /// The player's car: the F1 car of the team, else the team's name.
        /// </summary>
        private string CarName()
        {
            int team = participants?.m_participants[car].m_teamId ?? 255;
            string name = Name(Cars, team);
            return name != "" ? name : Name(Teams, team);
        }

        private static string Name(string[] names, int index) => index >= 0 && index < names.Length ? names[index] ?? "" : "";
    }
}
