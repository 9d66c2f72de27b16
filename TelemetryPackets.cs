using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Header of every packet of the game's 2024 UDP format (29 bytes, little endian). Each packet
    /// class reads its fields in the game's order; wheel arrays are ordered RL, RR, FL, FR.
    /// </summary>
    public class PacketHeader
    {
        public ushort m_packetFormat;
        public byte m_gameYear;
        public byte m_gameMajorVersion;
        public byte m_gameMinorVersion;
        public byte m_packetVersion;
        public byte m_packetId;
        public ulong m_sessionUID;
        public float m_sessionTime;
        public uint m_frameIdentifier;
        public uint m_overallFrameIdentifier;
        public byte m_playerCarIndex;
        public byte m_secondaryPlayerCarIndex;

        internal virtual void Read(BinaryReader r)
        {
            m_packetFormat = r.ReadUInt16();
            m_gameYear = r.ReadByte();
            m_gameMajorVersion = r.ReadByte();
            m_gameMinorVersion = r.ReadByte();
            m_packetVersion = r.ReadByte();
            m_packetId = r.ReadByte();
            m_sessionUID = r.ReadUInt64();
            m_sessionTime = r.ReadSingle();
            m_frameIdentifier = r.ReadUInt32();
            m_overallFrameIdentifier = r.ReadUInt32();
            m_playerCarIndex = r.ReadByte();
            m_secondaryPlayerCarIndex = r.ReadByte();
        }
    }

    public struct CarMotionData
    {
        public float m_worldPositionX, m_worldPositionY, m_worldPositionZ;
        public float m_worldVelocityX, m_worldVelocityY, m_worldVelocityZ;
        /// <summary>
        /// Normalised direction vectors, scaled by 32767.
        /// </summary>
        public short m_worldForwardDirX, m_worldForwardDirY, m_worldForwardDirZ;
        public short m_worldRightDirX, m_worldRightDirY, m_worldRightDirZ;
        public float m_gForceLateral, m_gForceLongitudinal, m_gForceVertical;
        /// <summary>
        /// Radians.
        /// </summary>
        public float m_yaw, m_pitch, m_roll;
    }

    /// <summary>
    /// Packet 0: position and movement of each car.
    /// </summary>
    public class PacketMotionData : PacketHeader
    {
        public CarMotionData[] m_carMotionData = new CarMotionData[22];

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            for (int i = 0; i < 22; i++)
                m_carMotionData[i] = new CarMotionData
                {
                    m_worldPositionX = r.ReadSingle(), m_worldPositionY = r.ReadSingle(), m_worldPositionZ = r.ReadSingle(),
                    m_worldVelocityX = r.ReadSingle(), m_worldVelocityY = r.ReadSingle(), m_worldVelocityZ = r.ReadSingle(),
                    m_worldForwardDirX = r.ReadInt16(), m_worldForwardDirY = r.ReadInt16(), m_worldForwardDirZ = r.ReadInt16(),
                    m_worldRightDirX = r.ReadInt16(), m_worldRightDirY = r.ReadInt16(), m_worldRightDirZ = r.ReadInt16(),
                    m_gForceLateral = r.ReadSingle(), m_gForceLongitudinal = r.ReadSingle(), m_gForceVertical = r.ReadSingle(),
                    m_yaw = r.ReadSingle(), m_pitch = r.ReadSingle(), m_roll = r.ReadSingle()
                };
        }
    }

    public struct MarshalZone
    {
        /// <summary>
        /// Start of the zone as a fraction (0..1) of the lap.
        /// </summary>
        public float m_zoneStart;
        /// <summary>
        /// -1 invalid, 0 none, 1 green, 2 blue, 3 yellow.
        /// </summary>
        public sbyte m_zoneFlag;
    }

    public struct WeatherForecastSample
    {
        public byte m_sessionType;
        /// <summary>
        /// Minutes from now.
        /// </summary>
        public byte m_timeOffset;
        public byte m_weather;
        public sbyte m_trackTemperature;
        public sbyte m_trackTemperatureChange;
        public sbyte m_airTemperature;
        public sbyte m_airTemperatureChange;
        public byte m_rainPercentage;
    }

    /// <summary>
    /// Packet 1: the session, its forecast, rules and assists, and the sessions of the weekend.
    /// </summary>
    public class PacketSessionData : PacketHeader
    {
        public byte m_weather;
        public sbyte m_trackTemperature;
        public sbyte m_airTemperature;
        public byte m_totalLaps;
        public ushort m_trackLength;
        public byte m_sessionType;
        public sbyte m_trackId;
        public byte m_formula;
        public ushort m_sessionTimeLeft;
        public ushort m_sessionDuration;
        public byte m_pitSpeedLimit;
        public byte m_gamePaused;
        public byte m_isSpectating;
        public byte m_spectatorCarIndex;
        public byte m_numMarshalZones;
        public MarshalZone[] m_marshalZones = new MarshalZone[21];
        public byte m_safetyCarStatus;
        public byte m_networkGame;
        public byte m_numWeatherForecastSamples;
        public WeatherForecastSample[] m_weatherForecastSamples = new WeatherForecastSample[64];
        public byte m_forecastAccuracy;
        public byte m_aiDifficulty;
        public uint m_seasonLinkIdentifier;
        public uint m_weekendLinkIdentifier;
        public uint m_sessionLinkIdentifier;
        public byte m_pitStopWindowIdealLap;
        public byte m_pitStopWindowLatestLap;
        public byte m_pitStopRejoinPosition;
        public byte m_steeringAssist;
        public byte m_brakingAssist;
        public byte m_gearboxAssist;
        public byte m_pitAssist;
        public byte m_pitReleaseAssist;
        public byte m_ERSAssist;
        public byte m_DRSAssist;
        public byte m_dynamicRacingLine;
        public byte m_dynamicRacingLineType;
        public byte m_gameMode;
        public byte m_ruleSet;
        /// <summary>
        /// Minutes since midnight.
        /// </summary>
        public uint m_timeOfDay;
        public byte m_sessionLength;
        public byte m_speedUnitsLeadPlayer;
        public byte m_temperatureUnitsLeadPlayer;
        public byte m_speedUnitsSecondaryPlayer;
        public byte m_temperatureUnitsSecondaryPlayer;
        public byte m_numSafetyCarPeriods;
        public byte m_numVirtualSafetyCarPeriods;
        public byte m_numRedFlagPeriods;
        public byte m_equalCarPerformance;
        public byte m_recoveryMode;
        public byte m_flashbackLimit;
        public byte m_surfaceType;
        public byte m_lowFuelMode;
        public byte m_raceStarts;
        public byte m_tyreTemperature;
        public byte m_pitLaneTyreSim;
        public byte m_carDamage;
        public byte m_carDamageRate;
        public byte m_collisions;
        public byte m_collisionsOffForFirstLapOnly;
        public byte m_mpUnsafePitRelease;
        public byte m_mpOffForGriefing;
        public byte m_cornerCuttingStringency;
        public byte m_parcFermeRules;
        public byte m_pitStopExperience;
        public byte m_safetyCar;
        public byte m_safetyCarExperience;
        public byte m_formationLap;
        public byte m_formationLapExperience;
        public byte m_redFlags;
        public byte m_affectsLicenceLevelSolo;
        public byte m_affectsLicenceLevelMP;
        public byte m_numSessionsInWeekend;
        /// <summary>
        /// Session types of the weekend, in order (the first m_numSessionsInWeekend count).
        /// </summary>
        public byte[] m_weekendStructure = new byte[12];
        /// <summary>
        /// Lap distance (m) where sectors 2 and 3 start.
        /// </summary>
        public float m_sector2LapDistanceStart;
        public float m_sector3LapDistanceStart;

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_weather = r.ReadByte();
            m_trackTemperature = r.ReadSByte();
            m_airTemperature = r.ReadSByte();
            m_totalLaps = r.ReadByte();
            m_trackLength = r.ReadUInt16();
            m_sessionType = r.ReadByte();
            m_trackId = r.ReadSByte();
            m_formula = r.ReadByte();
            m_sessionTimeLeft = r.ReadUInt16();
            m_sessionDuration = r.ReadUInt16();
            m_pitSpeedLimit = r.ReadByte();
            m_gamePaused = r.ReadByte();
            m_isSpectating = r.ReadByte();
            m_spectatorCarIndex = r.ReadByte();
            r.ReadByte(); // 46: a byte the program does not read
            m_numMarshalZones = r.ReadByte();
            for (int i = 0; i < 21; i++)
                m_marshalZones[i] = new MarshalZone { m_zoneStart = r.ReadSingle(), m_zoneFlag = r.ReadSByte() };
            m_safetyCarStatus = r.ReadByte();
            m_networkGame = r.ReadByte();
            m_numWeatherForecastSamples = r.ReadByte();
            for (int i = 0; i < 64; i++)
                m_weatherForecastSamples[i] = new WeatherForecastSample
                {
                    m_sessionType = r.ReadByte(), m_timeOffset = r.ReadByte(), m_weather = r.ReadByte(),
                    m_trackTemperature = r.ReadSByte(), m_trackTemperatureChange = r.ReadSByte(),
                    m_airTemperature = r.ReadSByte(), m_airTemperatureChange = r.ReadSByte(), m_rainPercentage = r.ReadByte()
                };
            m_forecastAccuracy = r.ReadByte();
            m_aiDifficulty = r.ReadByte();
            m_seasonLinkIdentifier = r.ReadUInt32();
            m_weekendLinkIdentifier = r.ReadUInt32();
            m_sessionLinkIdentifier = r.ReadUInt32();
            m_pitStopWindowIdealLap = r.ReadByte();
            m_pitStopWindowLatestLap = r.ReadByte();
            m_pitStopRejoinPosition = r.ReadByte();
            m_steeringAssist = r.ReadByte();
            m_brakingAssist = r.ReadByte();
            m_gearboxAssist = r.ReadByte();
            m_pitAssist = r.ReadByte();
            m_pitReleaseAssist = r.ReadByte();
            m_ERSAssist = r.ReadByte();
            m_DRSAssist = r.ReadByte();
            m_dynamicRacingLine = r.ReadByte();
            m_dynamicRacingLineType = r.ReadByte();
            m_gameMode = r.ReadByte();
            m_ruleSet = r.ReadByte();
            m_timeOfDay = r.ReadUInt32();
            m_sessionLength = r.ReadByte();
            m_speedUnitsLeadPlayer = r.ReadByte();
            m_temperatureUnitsLeadPlayer = r.ReadByte();
            m_speedUnitsSecondaryPlayer = r.ReadByte();
            m_temperatureUnitsSecondaryPlayer = r.ReadByte();
            m_numSafetyCarPeriods = r.ReadByte();
            m_numVirtualSafetyCarPeriods = r.ReadByte();
            m_numRedFlagPeriods = r.ReadByte();
            m_equalCarPerformance = r.ReadByte();
            m_recoveryMode = r.ReadByte();
            m_flashbackLimit = r.ReadByte();
            m_surfaceType = r.ReadByte();
            m_lowFuelMode = r.ReadByte();
            m_raceStarts = r.ReadByte();
            m_tyreTemperature = r.ReadByte();
            m_pitLaneTyreSim = r.ReadByte();
            m_carDamage = r.ReadByte();
            m_carDamageRate = r.ReadByte();
            m_collisions = r.ReadByte();
            m_collisionsOffForFirstLapOnly = r.ReadByte();
            m_mpUnsafePitRelease = r.ReadByte();
            m_mpOffForGriefing = r.ReadByte();
            m_cornerCuttingStringency = r.ReadByte();
            m_parcFermeRules = r.ReadByte();
            m_pitStopExperience = r.ReadByte();
            m_safetyCar = r.ReadByte();
            m_safetyCarExperience = r.ReadByte();
            m_formationLap = r.ReadByte();
            m_formationLapExperience = r.ReadByte();
            m_redFlags = r.ReadByte();
            m_affectsLicenceLevelSolo = r.ReadByte();
            m_affectsLicenceLevelMP = r.ReadByte();
            m_numSessionsInWeekend = r.ReadByte();
            m_weekendStructure = r.ReadBytes(12);
            m_sector2LapDistanceStart = r.ReadSingle();
            m_sector3LapDistanceStart = r.ReadSingle();
        }
    }

    public struct LapData
    {
        public uint m_lastLapTimeInMS;
        public uint m_currentLapTimeInMS;
        public ushort m_sector1TimeMSPart;
        public byte m_sector1TimeMinutesPart;
        public ushort m_sector2TimeMSPart;
        public byte m_sector2TimeMinutesPart;
        public ushort m_deltaToCarInFrontMSPart;
        public byte m_deltaToCarInFrontMinutesPart;
        public ushort m_deltaToRaceLeaderMSPart;
        public byte m_deltaToRaceLeaderMinutesPart;
        /// <summary>
        /// The sector times and deltas above in full milliseconds (minutes * 60000 + ms part).
        /// </summary>
        public uint m_sector1TimeInMS;
        public uint m_sector2TimeInMS;
        public uint m_deltaToCarInFrontInMS;
        public uint m_deltaToRaceLeaderInMS;
        /// <summary>
        /// Metres; negative before the car first crosses the line.
        /// </summary>
        public float m_lapDistance;
        public float m_totalDistance;
        public float m_safetyCarDelta;
        public byte m_carPosition;
        public byte m_currentLapNum;
        /// <summary>
        /// 0 none, 1 pitting, 2 in pit area.
        /// </summary>
        public byte m_pitStatus;
        public byte m_numPitStops;
        /// <summary>
        /// 0, 1, 2 = sector 1, 2, 3.
        /// </summary>
        public byte m_sector;
        public byte m_currentLapInvalid;
        public byte m_penalties;
        public byte m_totalWarnings;
        public byte m_cornerCuttingWarnings;
        public byte m_numUnservedDriveThroughPens;
        public byte m_numUnservedStopGoPens;
        public byte m_gridPosition;
        /// <summary>
        /// 0 garage, 1 flying lap, 2 in lap, 3 out lap, 4 on track.
        /// </summary>
        public byte m_driverStatus;
        /// <summary>
        /// Index into mResultStatus.
        /// </summary>
        public byte m_resultStatus;
        public byte m_pitLaneTimerActive;
        public ushort m_pitLaneTimeInLaneInMS;
        public ushort m_pitStopTimerInMS;
        public byte m_pitStopShouldServePen;
        public float m_speedTrapFastestSpeed;
        /// <summary>
        /// 255 = none.
        /// </summary>
        public byte m_speedTrapFastestLap;
    }

    /// <summary>
    /// Packet 2: timing of each car.
    /// </summary>
    public class PacketLapData : PacketHeader
    {
        public LapData[] m_lapData = new LapData[22];
        public byte m_timeTrialPBCarIdx;
        public byte m_timeTrialRivalCarIdx;

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            for (int i = 0; i < 22; i++)
            {
                var d = new LapData
                {
                    m_lastLapTimeInMS = r.ReadUInt32(), m_currentLapTimeInMS = r.ReadUInt32(),
                    m_sector1TimeMSPart = r.ReadUInt16(), m_sector1TimeMinutesPart = r.ReadByte(),
                    m_sector2TimeMSPart = r.ReadUInt16(), m_sector2TimeMinutesPart = r.ReadByte(),
                    m_deltaToCarInFrontMSPart = r.ReadUInt16(), m_deltaToCarInFrontMinutesPart = r.ReadByte(),
                    m_deltaToRaceLeaderMSPart = r.ReadUInt16(), m_deltaToRaceLeaderMinutesPart = r.ReadByte(),
                    m_lapDistance = r.ReadSingle(), m_totalDistance = r.ReadSingle(), m_safetyCarDelta = r.ReadSingle(),
                    m_carPosition = r.ReadByte(), m_currentLapNum = r.ReadByte(), m_pitStatus = r.ReadByte(), m_numPitStops = r.ReadByte(),
                    m_sector = r.ReadByte(), m_currentLapInvalid = r.ReadByte(), m_penalties = r.ReadByte(), m_totalWarnings = r.ReadByte(),
                    m_cornerCuttingWarnings = r.ReadByte(), m_numUnservedDriveThroughPens = r.ReadByte(), m_numUnservedStopGoPens = r.ReadByte(),
                    m_gridPosition = r.ReadByte(), m_driverStatus = r.ReadByte(), m_resultStatus = r.ReadByte(), m_pitLaneTimerActive = r.ReadByte(),
                    m_pitLaneTimeInLaneInMS = r.ReadUInt16(), m_pitStopTimerInMS = r.ReadUInt16(), m_pitStopShouldServePen = r.ReadByte(),
                    m_speedTrapFastestSpeed = r.ReadSingle(), m_speedTrapFastestLap = r.ReadByte()
                };
                d.m_sector1TimeInMS = d.m_sector1TimeMinutesPart * 60000u + d.m_sector1TimeMSPart;
                d.m_sector2TimeInMS = d.m_sector2TimeMinutesPart * 60000u + d.m_sector2TimeMSPart;
                d.m_deltaToCarInFrontInMS = d.m_deltaToCarInFrontMinutesPart * 60000u + d.m_deltaToCarInFrontMSPart;
                d.m_deltaToRaceLeaderInMS = d.m_deltaToRaceLeaderMinutesPart * 60000u + d.m_deltaToRaceLeaderMSPart;
                m_lapData[i] = d;
            }
            m_timeTrialPBCarIdx = r.ReadByte();
            m_timeTrialRivalCarIdx = r.ReadByte();
        }
    }

    /// <summary>
    /// Packet 3: one event, named by its four-letter code; only the detail fields of that code
    /// are set. m_vehicleIdx is the car of FTLP, RTMT, TMPT, RCWN, PENA, SPTP, DTSV and SGSV.
    /// </summary>
    public class PacketEventData : PacketHeader
    {
        public string m_eventStringCode;
        public byte m_vehicleIdx;
        /// <summary>
        /// FTLP: seconds.
        /// </summary>
        public float m_lapTime;
        public byte m_penaltyType, m_infringementType, m_otherVehicleIdx, m_time, m_lapNum, m_placesGained;
        /// <summary>
        /// SPTP: km/h.
        /// </summary>
        public float m_speed;
        public byte m_isOverallFastestInSession, m_isDriverFastestInSession, m_fastestVehicleIdxInSession;
        public float m_fastestSpeedInSession;
        public byte m_numLights;
        public uint m_flashbackFrameIdentifier;
        public float m_flashbackSessionTime;
        public uint m_buttonStatus;
        public byte m_overtakingVehicleIdx, m_beingOvertakenVehicleIdx;
        /// <summary>
        /// SCAR: 0 none, 1 full, 2 virtual, 3 formation lap safety car; 0 deployed, 1 returning,
        /// 2 returned, 3 resume race.
        /// </summary>
        public byte m_safetyCarType, m_eventType;
        public byte m_vehicle1Idx, m_vehicle2Idx;

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_eventStringCode = Encoding.ASCII.GetString(r.ReadBytes(4));
            switch (m_eventStringCode)
            {
                case "FTLP":
                    m_vehicleIdx = r.ReadByte();
                    m_lapTime = r.ReadSingle();
                    break;
                case "RTMT": case "TMPT": case "RCWN": case "DTSV": case "SGSV":
                    m_vehicleIdx = r.ReadByte();
                    break;
                case "PENA":
                    m_penaltyType = r.ReadByte();
                    m_infringementType = r.ReadByte();
                    m_vehicleIdx = r.ReadByte();
                    m_otherVehicleIdx = r.ReadByte();
                    m_time = r.ReadByte();
                    m_lapNum = r.ReadByte();
                    m_placesGained = r.ReadByte();
                    break;
                case "SPTP":
                    m_vehicleIdx = r.ReadByte();
                    m_speed = r.ReadSingle();
                    m_isOverallFastestInSession = r.ReadByte();
                    m_isDriverFastestInSession = r.ReadByte();
                    m_fastestVehicleIdxInSession = r.ReadByte();
                    m_fastestSpeedInSession = r.ReadSingle();
                    break;
                case "STLG":
                    m_numLights = r.ReadByte();
                    break;
                case "FLBK":
                    m_flashbackFrameIdentifier = r.ReadUInt32();
                    m_flashbackSessionTime = r.ReadSingle();
                    break;
                case "BUTN":
                    m_buttonStatus = r.ReadUInt32();
                    break;
                case "OVTK":
                    m_overtakingVehicleIdx = r.ReadByte();
                    m_beingOvertakenVehicleIdx = r.ReadByte();
                    break;
                case "SCAR":
                    m_safetyCarType = r.ReadByte();
                    m_eventType = r.ReadByte();
                    break;
                case "COLL":
                    m_vehicle1Idx = r.ReadByte();
                    m_vehicle2Idx = r.ReadByte();
                    break;
            }
        }
    }

    public struct ParticipantData
    {
        public byte m_aiControlled;
        /// <summary>
        /// 255 = network human.
        /// </summary>
        public byte m_driverId;
        public byte m_networkId;
        public byte m_teamId;
        public byte m_myTeam;
        public byte m_raceNumber;
        public byte m_nationality;
        public string m_name;
        /// <summary>
        /// 0 restricted, 1 public (index into mYourTelemetry).
        /// </summary>
        public byte m_yourTelemetry;
        /// <summary>
        /// 0 off, 1 on (index into mOnlineNames).
        /// </summary>
        public byte m_showOnlineNames;
        public ushort m_techLevel;
        /// <summary>
        /// 1 Steam, 3 PlayStation, 4 Xbox, 6 Origin, 255 unknown.
        /// </summary>
        public byte m_platform;
    }

    /// <summary>
    /// Packet 4.
    /// </summary>
    public class PacketParticipantsData : PacketHeader
    {
        public byte m_numActiveCars;
        public ParticipantData[] m_participants = new ParticipantData[22];

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_numActiveCars = r.ReadByte();
            for (int i = 0; i < 22; i++)
                m_participants[i] = new ParticipantData
                {
                    m_aiControlled = r.ReadByte(), m_driverId = r.ReadByte(), m_networkId = r.ReadByte(), m_teamId = r.ReadByte(),
                    m_myTeam = r.ReadByte(), m_raceNumber = r.ReadByte(), m_nationality = r.ReadByte(), m_name = TelemetryPackets.Name(r),
                    m_yourTelemetry = r.ReadByte(), m_showOnlineNames = r.ReadByte(), m_techLevel = r.ReadUInt16(), m_platform = r.ReadByte()
                };
        }
    }

    public struct CarSetupData
    {
        public byte m_frontWing, m_rearWing, m_onThrottle, m_offThrottle;
        public float m_frontCamber, m_rearCamber, m_frontToe, m_rearToe;
        public byte m_frontSuspension, m_rearSuspension, m_frontAntiRollBar, m_rearAntiRollBar, m_frontSuspensionHeight, m_rearSuspensionHeight, m_brakePressure, m_brakeBias;
        public byte m_engineBraking;
        public float m_rearLeftTyrePressure, m_rearRightTyrePressure, m_frontLeftTyrePressure, m_frontRightTyrePressure;
        public byte m_ballast;
        public float m_fuelLoad;
    }

    /// <summary>
    /// Packet 5.
    /// </summary>
    public class PacketCarSetupData : PacketHeader
    {
        public CarSetupData[] m_carSetups = new CarSetupData[22];
        /// <summary>
        /// The player's front wing after the next pit stop.
        /// </summary>
        public float m_nextFrontWingValue;

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            for (int i = 0; i < 22; i++)
                m_carSetups[i] = new CarSetupData
                {
                    m_frontWing = r.ReadByte(), m_rearWing = r.ReadByte(), m_onThrottle = r.ReadByte(), m_offThrottle = r.ReadByte(),
                    m_frontCamber = r.ReadSingle(), m_rearCamber = r.ReadSingle(), m_frontToe = r.ReadSingle(), m_rearToe = r.ReadSingle(),
                    m_frontSuspension = r.ReadByte(), m_rearSuspension = r.ReadByte(), m_frontAntiRollBar = r.ReadByte(), m_rearAntiRollBar = r.ReadByte(),
                    m_frontSuspensionHeight = r.ReadByte(), m_rearSuspensionHeight = r.ReadByte(), m_brakePressure = r.ReadByte(), m_brakeBias = r.ReadByte(),
                    m_engineBraking = r.ReadByte(),
                    m_rearLeftTyrePressure = r.ReadSingle(), m_rearRightTyrePressure = r.ReadSingle(), m_frontLeftTyrePressure = r.ReadSingle(), m_frontRightTyrePressure = r.ReadSingle(),
                    m_ballast = r.ReadByte(), m_fuelLoad = r.ReadSingle()
                };
            m_nextFrontWingValue = r.ReadSingle();
        }
    }

    public struct CarTelemetryData
    {
        /// <summary>
        /// km/h.
        /// </summary>
        public ushort m_speed;
        /// <summary>
        /// Throttle and brake 0..1, steer -1 (full left) .. 1 (full right).
        /// </summary>
        public float m_throttle, m_steer, m_brake;
        public byte m_clutch;
        /// <summary>
        /// -1 reverse, 0 neutral, 1..8.
        /// </summary>
        public sbyte m_gear;
        public ushort m_engineRPM;
        public byte m_drs;
        public byte m_revLightsPercent;
        public ushort m_revLightsBitValue;
        /// <summary>
        /// °C and PSI per wheel (RL, RR, FL, FR).
        /// </summary>
        public ushort[] m_brakesTemperature;
        public byte[] m_tyresSurfaceTemperature;
        public byte[] m_tyresInnerTemperature;
        public ushort m_engineTemperature;
        public float[] m_tyresPressure;
        public byte[] m_surfaceType;
    }

    /// <summary>
    /// Packet 6.
    /// </summary>
    public class PacketCarTelemetryData : PacketHeader
    {
        public CarTelemetryData[] m_carTelemetryData = new CarTelemetryData[22];
        /// <summary>
        /// 255 = closed.
        /// </summary>
        public byte m_mfdPanelIndex;
        public byte m_mfdPanelIndexSecondaryPlayer;
        /// <summary>
        /// 0 = none.
        /// </summary>
        public sbyte m_suggestedGear;

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            for (int i = 0; i < 22; i++)
                m_carTelemetryData[i] = new CarTelemetryData
                {
                    m_speed = r.ReadUInt16(), m_throttle = r.ReadSingle(), m_steer = r.ReadSingle(), m_brake = r.ReadSingle(),
                    m_clutch = r.ReadByte(), m_gear = r.ReadSByte(), m_engineRPM = r.ReadUInt16(), m_drs = r.ReadByte(),
                    m_revLightsPercent = r.ReadByte(), m_revLightsBitValue = r.ReadUInt16(),
                    m_brakesTemperature = Enumerable.Range(0, 4).Select(k => r.ReadUInt16()).ToArray(),
                    m_tyresSurfaceTemperature = r.ReadBytes(4), m_tyresInnerTemperature = r.ReadBytes(4), m_engineTemperature = r.ReadUInt16(),
                    m_tyresPressure = TelemetryPackets.Floats(r, 4), m_surfaceType = r.ReadBytes(4)
                };
            m_mfdPanelIndex = r.ReadByte();
            m_mfdPanelIndexSecondaryPlayer = r.ReadByte();
            m_suggestedGear = r.ReadSByte();
        }
    }

    public struct CarStatusData
    {
        public byte m_tractionControl;
        public byte m_antiLockBrakes;
        /// <summary>
        /// Index into mFuelMix.
        /// </summary>
        public byte m_fuelMix;
        public byte m_frontBrakeBias;
        public byte m_pitLimiterStatus;
        /// <summary>
        /// kg.
        /// </summary>
        public float m_fuelInTank;
        public float m_fuelCapacity;
        public float m_fuelRemainingLaps;
        public ushort m_maxRPM;
        public ushort m_idleRPM;
        public byte m_maxGears;
        public byte m_drsAllowed;
        /// <summary>
        /// Metres; 0 = not available.
        /// </summary>
        public ushort m_drsActivationDistance;
        public byte m_actualTyreCompound;
        public byte m_visualTyreCompound;
        public byte m_tyresAgeLaps;
        /// <summary>
        /// -1 unknown, 0 none, 1 green, 2 blue, 3 yellow.
        /// </summary>
        public sbyte m_vehicleFiaFlags;
        /// <summary>
        /// W.
        /// </summary>
        public float m_enginePowerICE;
        public float m_enginePowerMGUK;
        /// <summary>
        /// J.
        /// </summary>
        public float m_ersStoreEnergy;
        /// <summary>
        /// 0 none, 1 medium, 2 hotlap, 3 overtake.
        /// </summary>
        public byte m_ersDeployMode;
        public float m_ersHarvestedThisLapMGUK;
        public float m_ersHarvestedThisLapMGUH;
        public float m_ersDeployedThisLap;
        public byte m_networkPaused;
    }

    /// <summary>
    /// Packet 7.
    /// </summary>
    public class PacketCarStatusData : PacketHeader
    {
        public CarStatusData[] m_carStatusData = new CarStatusData[22];

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            for (int i = 0; i < 22; i++)
                m_carStatusData[i] = new CarStatusData
                {
                    m_tractionControl = r.ReadByte(), m_antiLockBrakes = r.ReadByte(), m_fuelMix = r.ReadByte(), m_frontBrakeBias = r.ReadByte(),
                    m_pitLimiterStatus = r.ReadByte(), m_fuelInTank = r.ReadSingle(), m_fuelCapacity = r.ReadSingle(), m_fuelRemainingLaps = r.ReadSingle(),
                    m_maxRPM = r.ReadUInt16(), m_idleRPM = r.ReadUInt16(), m_maxGears = r.ReadByte(), m_drsAllowed = r.ReadByte(),
                    m_drsActivationDistance = r.ReadUInt16(), m_actualTyreCompound = r.ReadByte(), m_visualTyreCompound = r.ReadByte(),
                    m_tyresAgeLaps = r.ReadByte(), m_vehicleFiaFlags = r.ReadSByte(), m_enginePowerICE = r.ReadSingle(), m_enginePowerMGUK = r.ReadSingle(),
                    m_ersStoreEnergy = r.ReadSingle(), m_ersDeployMode = r.ReadByte(), m_ersHarvestedThisLapMGUK = r.ReadSingle(),
                    m_ersHarvestedThisLapMGUH = r.ReadSingle(), m_ersDeployedThisLap = r.ReadSingle(), m_networkPaused = r.ReadByte()
                };
        }
    }

    public struct FinalClassificationData
    {
        public byte m_position;
        public byte m_numLaps;
        public byte m_gridPosition;
        public byte m_points;
        public byte m_numPitStops;
        public byte m_resultStatus;
        public uint m_bestLapTimeInMS;
        /// <summary>
        /// Seconds, without penalties.
        /// </summary>
        public double m_totalRaceTime;
        /// <summary>
        /// Seconds.
        /// </summary>
        public byte m_penaltiesTime;
        public byte m_numPenalties;
        public byte m_numTyreStints;
        public byte[] m_tyreStintsActual;
        public byte[] m_tyreStintsVisual;
        public byte[] m_tyreStintsEndLaps;
    }

    /// <summary>
    /// Packet 8: the result, by car index.
    /// </summary>
    public class PacketFinalClassificationData : PacketHeader
    {
        public byte m_numCars;
        public FinalClassificationData[] m_classificationData = new FinalClassificationData[22];

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_numCars = r.ReadByte();
            for (int i = 0; i < 22; i++)
                m_classificationData[i] = new FinalClassificationData
                {
                    m_position = r.ReadByte(), m_numLaps = r.ReadByte(), m_gridPosition = r.ReadByte(), m_points = r.ReadByte(),
                    m_numPitStops = r.ReadByte(), m_resultStatus = r.ReadByte(), m_bestLapTimeInMS = r.ReadUInt32(), m_totalRaceTime = r.ReadDouble(),
                    m_penaltiesTime = r.ReadByte(), m_numPenalties = r.ReadByte(), m_numTyreStints = r.ReadByte(),
                    m_tyreStintsActual = r.ReadBytes(8), m_tyreStintsVisual = r.ReadBytes(8), m_tyreStintsEndLaps = r.ReadBytes(8)
                };
        }
    }

    public struct LobbyInfoData
    {
        public byte m_aiControlled;
        /// <summary>
        /// 255 = none chosen yet.
        /// </summary>
        public byte m_teamId;
        public byte m_nationality;
        public byte m_platform;
        public string m_name;
        public byte m_carNumber;
        public byte m_yourTelemetry;
        public byte m_showOnlineNames;
        public ushort m_techLevel;
        /// <summary>
        /// 0 not ready, 1 ready, 2 spectating.
        /// </summary>
        public byte m_readyStatus;
    }

    /// <summary>
    /// Packet 9.
    /// </summary>
    public class PacketLobbyInfoData : PacketHeader
    {
        public byte m_numPlayers;
        public LobbyInfoData[] m_lobbyPlayers = new LobbyInfoData[22];

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_numPlayers = r.ReadByte();
            for (int i = 0; i < 22; i++)
                m_lobbyPlayers[i] = new LobbyInfoData
                {
                    m_aiControlled = r.ReadByte(), m_teamId = r.ReadByte(), m_nationality = r.ReadByte(), m_platform = r.ReadByte(),
                    m_name = TelemetryPackets.Name(r), m_carNumber = r.ReadByte(), m_yourTelemetry = r.ReadByte(), m_showOnlineNames = r.ReadByte(),
                    m_techLevel = r.ReadUInt16(), m_readyStatus = r.ReadByte()
                };
        }
    }

    public struct CarDamageData
    {
        /// <summary>
        /// Percent per wheel (RL, RR, FL, FR).
        /// </summary>
        public float[] m_tyresWear;
        public byte[] m_tyresDamage;
        public byte[] m_brakesDamage;
        /// <summary>
        /// Percent.
        /// </summary>
        public byte m_frontLeftWingDamage, m_frontRightWingDamage, m_rearWingDamage, m_floorDamage, m_diffuserDamage, m_sidepodDamage;
        /// <summary>
        /// 0 OK, 1 fault.
        /// </summary>
        public byte m_drsFault, m_ersFault;
        /// <summary>
        /// Percent.
        /// </summary>
        public byte m_gearBoxDamage, m_engineDamage, m_engineMGUHWear, m_engineESWear, m_engineCEWear, m_engineICEWear, m_engineMGUKWear, m_engineTCWear;
        public byte m_engineBlown, m_engineSeized;
    }

    /// <summary>
    /// Packet 10.
    /// </summary>
    public class PacketCarDamageData : PacketHeader
    {
        public CarDamageData[] m_carDamageData = new CarDamageData[22];

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            for (int i = 0; i < 22; i++)
                m_carDamageData[i] = new CarDamageData
                {
                    m_tyresWear = TelemetryPackets.Floats(r, 4), m_tyresDamage = r.ReadBytes(4), m_brakesDamage = r.ReadBytes(4),
                    m_frontLeftWingDamage = r.ReadByte(), m_frontRightWingDamage = r.ReadByte(), m_rearWingDamage = r.ReadByte(),
                    m_floorDamage = r.ReadByte(), m_diffuserDamage = r.ReadByte(), m_sidepodDamage = r.ReadByte(),
                    m_drsFault = r.ReadByte(), m_ersFault = r.ReadByte(), m_gearBoxDamage = r.ReadByte(), m_engineDamage = r.ReadByte(),
                    m_engineMGUHWear = r.ReadByte(), m_engineESWear = r.ReadByte(), m_engineCEWear = r.ReadByte(), m_engineICEWear = r.ReadByte(),
                    m_engineMGUKWear = r.ReadByte(), m_engineTCWear = r.ReadByte(), m_engineBlown = r.ReadByte(), m_engineSeized = r.ReadByte()
                };
        }
    }

    public struct TyreStintHistoryData
    {
        /// <summary>
        /// Last lap of the stint; 255 = the running stint.
        /// </summary>
        public byte m_endLap;
        public byte m_tyreActualCompound;
        public byte m_tyreVisualCompound;
    }

    /// <summary>
    /// Packet 11: the laps of one car so far (the last may be running, time 0) as lap, sector 1,
    /// 2 and 3 times and valid flags, its best lap and sector times in milliseconds (0 = none
    /// yet) with the numbers of the laps that hold them (1-based, 0 = none), and its tyre stints.
    /// </summary>
    public class PacketSessionHistoryData : PacketHeader
    {
        public byte m_carIdx;
        public byte m_numLaps;
        public byte m_numTyreStints;
        public byte m_bestLapTimeLapNum;
        public byte m_bestSector1LapNum;
        public byte m_bestSector2LapNum;
        public byte m_bestSector3LapNum;
        public uint[,] m_lapTimesInMS = new uint[100, 4];
        public byte[] m_lapValidBitFlags = new byte[100];
        public uint m_bestLapTimeInMS;
        public uint[] m_bestSectorTimeInMS = new uint[3];
        public TyreStintHistoryData[] m_tyreStintsHistoryData = new TyreStintHistoryData[8];

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_carIdx = r.ReadByte();
            m_numLaps = Math.Min(r.ReadByte(), (byte)100);
            m_numTyreStints = r.ReadByte();
            m_bestLapTimeLapNum = r.ReadByte();
            m_bestSector1LapNum = r.ReadByte();
            m_bestSector2LapNum = r.ReadByte();
            m_bestSector3LapNum = r.ReadByte();
            // Each lap: lap time, then each sector as ms part and minutes part, then valid flags.
            for (int lap = 0; lap < 100; lap++)
            {
                m_lapTimesInMS[lap, 0] = r.ReadUInt32();
                for (int k = 1; k < 4; k++)
                    m_lapTimesInMS[lap, k] = r.ReadUInt16() + r.ReadByte() * 60000u;
                m_lapValidBitFlags[lap] = r.ReadByte();
            }
            for (int i = 0; i < 8; i++)
                m_tyreStintsHistoryData[i] = new TyreStintHistoryData { m_endLap = r.ReadByte(), m_tyreActualCompound = r.ReadByte(), m_tyreVisualCompound = r.ReadByte() };
            if (m_bestLapTimeLapNum > 0 && m_bestLapTimeLapNum <= 100)
                m_bestLapTimeInMS = m_lapTimesInMS[m_bestLapTimeLapNum - 1, 0];
            byte[] bestSectorLap = { m_bestSector1LapNum, m_bestSector2LapNum, m_bestSector3LapNum };
            for (int k = 0; k < 3; k++)
                if (bestSectorLap[k] > 0 && bestSectorLap[k] <= 100)
                    m_bestSectorTimeInMS[k] = m_lapTimesInMS[bestSectorLap[k] - 1, k + 1];
        }
    }

    public struct TyreSetData
    {
        public byte m_actualTyreCompound;
        public byte m_visualTyreCompound;
        public byte m_wear;
        public byte m_available;
        public byte m_recommendedSession;
        public byte m_lifeSpan;
        public byte m_usableLife;
        public short m_lapDeltaTime;
        public byte m_fitted;
    }

    /// <summary>
    /// Packet 12.
    /// </summary>
    public class PacketTyreSetsData : PacketHeader
    {
        public byte m_carIdx;
        public TyreSetData[] m_tyreSetData = new TyreSetData[20];
        public byte m_fittedIdx;

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_carIdx = r.ReadByte();
            for (int i = 0; i < 20; i++)
                m_tyreSetData[i] = new TyreSetData { m_actualTyreCompound = r.ReadByte(), m_visualTyreCompound = r.ReadByte(), m_wear = r.ReadByte(), m_available = r.ReadByte(), m_recommendedSession = r.ReadByte(), m_lifeSpan = r.ReadByte(), m_usableLife = r.ReadByte(), m_lapDeltaTime = r.ReadInt16(), m_fitted = r.ReadByte() };
            m_fittedIdx = r.ReadByte();
        }
    }

    /// <summary>
    /// Packet 13: the player car only; arrays per wheel (RL, RR, FL, FR).
    /// </summary>
    public class PacketMotionExData : PacketHeader
    {
        public float[] m_suspensionPosition, m_suspensionVelocity, m_suspensionAcceleration;
        public float[] m_wheelSpeed, m_wheelSlipRatio, m_wheelSlipAngle, m_wheelLatForce, m_wheelLongForce;
        public float m_heightOfCOGAboveGround;
        public float m_localVelocityX, m_localVelocityY, m_localVelocityZ;
        public float m_angularVelocityX, m_angularVelocityY, m_angularVelocityZ;
        public float m_angularAccelerationX, m_angularAccelerationY, m_angularAccelerationZ;
        /// <summary>
        /// Radians.
        /// </summary>
        public float m_frontWheelsAngle;
        public float[] m_wheelVertForce;
        public float m_frontAeroHeight, m_rearAeroHeight, m_frontRollAngle, m_rearRollAngle;
        /// <summary>
        /// Radians: the angle of the slide.
        /// </summary>
        public float m_chassisYaw;

        internal override void Read(BinaryReader r)
        {
            base.Read(r);
            m_suspensionPosition = TelemetryPackets.Floats(r, 4);
            m_suspensionVelocity = TelemetryPackets.Floats(r, 4);
            m_suspensionAcceleration = TelemetryPackets.Floats(r, 4);
            m_wheelSpeed = TelemetryPackets.Floats(r, 4);
            m_wheelSlipRatio = TelemetryPackets.Floats(r, 4);
            m_wheelSlipAngle = TelemetryPackets.Floats(r, 4);
            m_wheelLatForce = TelemetryPackets.Floats(r, 4);
            m_wheelLongForce = TelemetryPackets.Floats(r, 4);
            m_heightOfCOGAboveGround = r.ReadSingle();
            m_localVelocityX = r.ReadSingle();
            m_localVelocityY = r.ReadSingle();
            m_localVelocityZ = r.ReadSingle();
            m_angularVelocityX = r.ReadSingle();
            m_angularVelocityY = r.ReadSingle();
            m_angularVelocityZ = r.ReadSingle();
            m_angularAccelerationX = r.ReadSingle();
            m_angularAccelerationY = r.ReadSingle();
            m_angularAccelerationZ = r.ReadSingle();
            m_frontWheelsAngle = r.ReadSingle();
            m_wheelVertForce = TelemetryPackets.Floats(r, 4);
            m_frontAeroHeight = r.ReadSingle();
            m_rearAeroHeight = r.ReadSingle();
            m_frontRollAngle = r.ReadSingle();
            m_rearRollAngle = r.ReadSingle();
            m_chassisYaw = r.ReadSingle();
        }
    }

    public static class TelemetryPackets
    {
        /// <summary>
        /// Length of each packet kind of the 2024 format, by packet id.
        /// </summary>
        public static readonly int[] PacketSize = { 1349, 753, 1285, 45, 1350, 1133, 1352, 1239, 1020, 1306, 953, 1460, 231, 237, 101 };

        /// <summary>
        /// Decodes one datagram. Returns null when it is shorter than its kind or of a kind the
        /// program does not read (14, time trial, included); a packet of another year's format
        /// returns only its header.
        /// </summary>
        public static PacketHeader Decode(byte[] data)
        {
            if (data.Length < 29 || data[6] >= PacketSize.Length)
                return null;
            PacketHeader p = BitConverter.ToUInt16(data, 0) != 2024 ? new PacketHeader() : data[6] switch
            {
                0 => new PacketMotionData(),
                1 => new PacketSessionData(),
                2 => new PacketLapData(),
                3 => new PacketEventData(),
                4 => new PacketParticipantsData(),
                5 => new PacketCarSetupData(),
                6 => new PacketCarTelemetryData(),
                7 => new PacketCarStatusData(),
                8 => new PacketFinalClassificationData(),
                9 => new PacketLobbyInfoData(),
                10 => new PacketCarDamageData(),
                11 => new PacketSessionHistoryData(),
                12 => new PacketTyreSetsData(),
                13 => new PacketMotionExData(),
                _ => null
            };
            if (p == null || (p.GetType() != typeof(PacketHeader) && data.Length < PacketSize[data[6]]))
                return null;
            p.Read(new BinaryReader(new MemoryStream(data)));
            return p;
        }

        /// <summary>
        /// A name of 48 bytes, UTF-8, ended by its first zero byte.
        /// </summary>
        internal static string Name(BinaryReader r)
        {
            byte[] bytes = r.ReadBytes(48);
            int n = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, n < 0 ? 48 : n);
        }

        internal static float[] Floats(BinaryReader r, int count)
        {
            return Enumerable.Range(0, count).Select(k => r.ReadSingle()).ToArray();
        }

        /// <summary>
        /// Sends a copy of the datagram to every active target whose address parses and whose
        /// port is valid; returns how many copies were sent.
        /// </summary>
        public static int Forward(UdpClient client, byte[] data, params (bool active, string address, int port)[] targets)
        {
            int sent = 0;
            foreach (var target in targets)
            {
                if (target.active && IPAddress.TryParse(target.address, out IPAddress address) && target.port >= IPEndPoint.MinPort && target.port <= IPEndPoint.MaxPort)
                {
                    try
                    {
                        client.Send(data, data.Length, new IPEndPoint(address, target.port));
                        sent++;
                    }
                    catch (SocketException)
                    {
                        // A target that cannot be reached gets no copy; the others still do.
                    }
                }
            }
            return sent;
        }
    }
}
