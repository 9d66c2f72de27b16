using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Header of every packet of the game's 2023 UDP format (29 bytes, little endian).
    /// </summary>
    public class PacketHeader
    {
        public ushort m_packetFormat;
        public byte m_gameMajorVersion;
        public byte m_gameMinorVersion;
        public byte m_packetId;
        public ulong m_sessionUID;
        public uint m_frameIdentifier;
        public byte m_playerCarIndex;
    }

    public struct WeatherForecastSample
    {
        public byte m_sessionType;
        public byte m_timeOffset;
        public byte m_weather;
        public sbyte m_trackTemperature;
        public sbyte m_airTemperature;
        public byte m_rainPercentage;
    }

    /// <summary>
    /// Packet 1.
    /// </summary>
    public class PacketSessionData : PacketHeader
    {
        public sbyte m_trackTemperature;
        public byte m_sessionType;
        public sbyte m_trackId;
        public byte m_formula;
        public ushort m_sessionTimeLeft;
        public WeatherForecastSample[] m_weatherForecastSamples = new WeatherForecastSample[56];
        public byte m_forecastAccuracy;
        public byte m_aiDifficulty;
        public uint m_seasonLinkIdentifier;
        public uint m_weekendLinkIdentifier;
        public uint m_sessionLinkIdentifier;
        public byte m_sessionLength;
    }

    public struct LapData
    {
        public uint m_lastLapTimeInMS;
        public uint m_currentLapTimeInMS;
        public float m_lapDistance;
        public float m_totalDistance;
        public byte m_carPosition;
        public byte m_currentLapNum;
        public byte m_numPitStops;
        public byte m_penalties;
        public byte m_totalWarnings;
        public byte m_cornerCuttingWarnings;
        public byte m_numUnservedDriveThroughPens;
        public byte m_numUnservedStopGoPens;
    }

    /// <summary>
    /// Packet 2.
    /// </summary>
    public class PacketLapData : PacketHeader
    {
        public LapData[] m_lapData = new LapData[22];
    }

    /// <summary>
    /// Packet 3, speed trap event ("SPTP") only.
    /// </summary>
    public class PacketSpeedTrap : PacketHeader
    {
        public byte m_vehicleIdx;
        public float m_speed;
    }

    public struct ParticipantData
    {
        public byte m_aiControlled;
        public byte m_driverId;
        public byte m_teamId;
        public byte m_raceNumber;
        public byte m_nationality;
        public string m_name;
    }

    /// <summary>
    /// Packet 4.
    /// </summary>
    public class PacketParticipantsData : PacketHeader
    {
        public byte m_numActiveCars;
        public ParticipantData[] m_participants = new ParticipantData[22];
    }

    public struct CarSetupData
    {
        public byte m_frontWing, m_rearWing, m_onThrottle, m_offThrottle;
        public float m_frontCamber, m_rearCamber, m_frontToe, m_rearToe;
        public byte m_frontSuspension, m_rearSuspension, m_frontAntiRollBar, m_rearAntiRollBar, m_frontSuspensionHeight, m_rearSuspensionHeight, m_brakePressure, m_brakeBias;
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
    }

    /// <summary>
    /// Packet 6, the speed of each car.
    /// </summary>
    public class PacketCarTelemetryData : PacketHeader
    {
        public ushort[] m_speed = new ushort[22];
    }

    /// <summary>
    /// Packet 7, the fuel in tank (kg), visual tyre compound, ERS store energy and ERS deployed
    /// this lap (J) of each car.
    /// </summary>
    public class PacketCarStatusData : PacketHeader
    {
        public float[] m_fuelInTank = new float[22];
        public byte[] m_visualTyreCompound = new byte[22];
        public float[] m_ersStoreEnergy = new float[22];
        public float[] m_ersDeployedThisLap = new float[22];
    }

    public struct LobbyInfoData
    {
        public byte m_aiControlled;
        public byte m_teamId;
        public byte m_nationality;
        public string m_name;
        public byte m_carNumber;
        public byte m_readyStatus;
    }

    /// <summary>
    /// Packet 9.
    /// </summary>
    public class PacketLobbyInfoData : PacketHeader
    {
        public LobbyInfoData[] m_lobbyPlayers = new LobbyInfoData[22];
    }

    /// <summary>
    /// Packet 10, the tyre wear (%, RL, RR, FL, FR) and wing damage (%) of each car.
    /// </summary>
    public class PacketCarDamageData : PacketHeader
    {
        public float[,] m_tyresWear = new float[22, 4];
        public byte[] m_frontLeftWingDamage = new byte[22];
        public byte[] m_frontRightWingDamage = new byte[22];
        public byte[] m_rearWingDamage = new byte[22];
    }

    /// <summary>
    /// Packet 11: the laps of one car so far (the last may be running, time 0) as lap, sector 1,
    /// 2 and 3 times and valid flags, and its best lap and sector times, in milliseconds (0 = none yet).
    /// </summary>
    public class PacketSessionHistoryData : PacketHeader
    {
        public byte m_carIdx;
        public byte m_numLaps;
        public uint[,] m_lapTimesInMS = new uint[100, 4];
        public byte[] m_lapValidBitFlags = new byte[100];
        public uint m_bestLapTimeInMS;
        public uint[] m_bestSectorTimeInMS = new uint[3];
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
    }

    /// <summary>
    /// Packet 13, the player car's suspension velocities (RL, RR, FL, FR).
    /// </summary>
    public class PacketMotionExData : PacketHeader
    {
        public float[] m_suspensionVelocity = new float[4];
    }

    public static class TelemetryPackets
    {
        /// <summary>
        /// Length of each packet kind of the 2023 format, by packet id.
        /// </summary>
        public static readonly int[] PacketSize = { 1349, 644, 1131, 45, 1306, 1107, 1352, 1239, 1020, 1218, 953, 1460, 231, 217 };

        /// <summary>
        /// Decodes one datagram. Returns null when it is shorter than its kind or of a kind the
        /// program does not read; a packet of another year's format returns only its header.
        /// </summary>
        public static PacketHeader Decode(byte[] data)
        {
            if (data.Length < 29 || data[6] >= PacketSize.Length || data.Length < PacketSize[data[6]])
                return null;
            var r = new BinaryReader(new MemoryStream(data));
            PacketHeader p;
            if (BitConverter.ToUInt16(data, 0) != 2023)
                p = new PacketHeader();
            else
                switch (data[6])
                {
                    case 1:
                        var s = new PacketSessionData();
                        r.BaseStream.Position = 30;
                        s.m_trackTemperature = r.ReadSByte();
                        r.BaseStream.Position = 35;
                        s.m_sessionType = r.ReadByte();
                        s.m_trackId = r.ReadSByte();
                        s.m_formula = r.ReadByte();
                        s.m_sessionTimeLeft = r.ReadUInt16();
                        r.BaseStream.Position = 156;
                        for (int i = 0; i < 56; i++)
                        {
                            var w = new WeatherForecastSample { m_sessionType = r.ReadByte(), m_timeOffset = r.ReadByte(), m_weather = r.ReadByte(), m_trackTemperature = r.ReadSByte() };
                            r.ReadSByte();
                            w.m_airTemperature = r.ReadSByte();
                            r.ReadSByte();
                            w.m_rainPercentage = r.ReadByte();
                            s.m_weatherForecastSamples[i] = w;
                        }
                        s.m_forecastAccuracy = r.ReadByte();
                        s.m_aiDifficulty = r.ReadByte();
                        s.m_seasonLinkIdentifier = r.ReadUInt32();
                        s.m_weekendLinkIdentifier = r.ReadUInt32();
                        s.m_sessionLinkIdentifier = r.ReadUInt32();
                        s.m_sessionLength = data[636];
                        p = s;
                        break;
                    case 2:
                        var l = new PacketLapData();
                        for (int i = 0; i < 22; i++)
                        {
                            r.BaseStream.Position = 29 + i * 50;
                            l.m_lapData[i].m_lastLapTimeInMS = r.ReadUInt32();
                            l.m_lapData[i].m_currentLapTimeInMS = r.ReadUInt32();
                            r.BaseStream.Position += 10;
                            l.m_lapData[i].m_lapDistance = r.ReadSingle();
                            l.m_lapData[i].m_totalDistance = r.ReadSingle();
                            r.BaseStream.Position += 4;
                            l.m_lapData[i].m_carPosition = r.ReadByte();
                            l.m_lapData[i].m_currentLapNum = r.ReadByte();
                            r.ReadByte();
                            l.m_lapData[i].m_numPitStops = r.ReadByte();
                            r.BaseStream.Position += 2;
                            l.m_lapData[i].m_penalties = r.ReadByte();
                            l.m_lapData[i].m_totalWarnings = r.ReadByte();
                            l.m_lapData[i].m_cornerCuttingWarnings = r.ReadByte();
                            l.m_lapData[i].m_numUnservedDriveThroughPens = r.ReadByte();
                            l.m_lapData[i].m_numUnservedStopGoPens = r.ReadByte();
                        }
                        p = l;
                        break;
                    case 3:
                        if (Encoding.ASCII.GetString(data, 29, 4) != "SPTP")
                            return null;
                        p = new PacketSpeedTrap { m_vehicleIdx = data[33], m_speed = BitConverter.ToSingle(data, 34) };
                        break;
                    case 4:
                        var pa = new PacketParticipantsData { m_numActiveCars = data[29] };
                        for (int i = 0; i < 22; i++)
                        {
                            int o = 30 + i * 58;
                            pa.m_participants[i] = new ParticipantData { m_aiControlled = data[o], m_driverId = data[o + 1], m_teamId = data[o + 3], m_raceNumber = data[o + 5], m_nationality = data[o + 6], m_name = Name(data, o + 7) };
                        }
                        p = pa;
                        break;
                    case 5:
                        var cs = new PacketCarSetupData();
                        for (int i = 0; i < 22; i++)
                        {
                            r.BaseStream.Position = 29 + i * 49;
                            cs.m_carSetups[i] = new CarSetupData
                            {
                                m_frontWing = r.ReadByte(), m_rearWing = r.ReadByte(), m_onThrottle = r.ReadByte(), m_offThrottle = r.ReadByte(),
                                m_frontCamber = r.ReadSingle(), m_rearCamber = r.ReadSingle(), m_frontToe = r.ReadSingle(), m_rearToe = r.ReadSingle(),
                                m_frontSuspension = r.ReadByte(), m_rearSuspension = r.ReadByte(), m_frontAntiRollBar = r.ReadByte(), m_rearAntiRollBar = r.ReadByte(),
                                m_frontSuspensionHeight = r.ReadByte(), m_rearSuspensionHeight = r.ReadByte(), m_brakePressure = r.ReadByte(), m_brakeBias = r.ReadByte(),
                                m_rearLeftTyrePressure = r.ReadSingle(), m_rearRightTyrePressure = r.ReadSingle(), m_frontLeftTyrePressure = r.ReadSingle(), m_frontRightTyrePressure = r.ReadSingle(),
                                m_ballast = r.ReadByte(), m_fuelLoad = r.ReadSingle()
                            };
                        }
                        p = cs;
                        break;
                    case 6:
                        var t = new PacketCarTelemetryData();
                        for (int i = 0; i < 22; i++)
                            t.m_speed[i] = BitConverter.ToUInt16(data, 29 + i * 60);
                        p = t;
                        break;
                    case 7:
                        var c = new PacketCarStatusData();
                        for (int i = 0; i < 22; i++)
                        {
                            c.m_fuelInTank[i] = BitConverter.ToSingle(data, 29 + i * 55 + 5);
                            c.m_visualTyreCompound[i] = data[29 + i * 55 + 26];
                            c.m_ersStoreEnergy[i] = BitConverter.ToSingle(data, 29 + i * 55 + 37);
                            c.m_ersDeployedThisLap[i] = BitConverter.ToSingle(data, 29 + i * 55 + 50);
                        }
                        p = c;
                        break;
                    case 9:
                        var lo = new PacketLobbyInfoData();
                        for (int i = 0; i < 22; i++)
                        {
                            int o = 30 + i * 54;
                            lo.m_lobbyPlayers[i] = new LobbyInfoData { m_aiControlled = data[o], m_teamId = data[o + 1], m_nationality = data[o + 2], m_name = Name(data, o + 4), m_carNumber = data[o + 52], m_readyStatus = data[o + 53] };
                        }
                        p = lo;
                        break;
                    case 10:
                        var dm = new PacketCarDamageData();
                        for (int i = 0; i < 22; i++)
                        {
                            int o = 29 + i * 42;
                            for (int k = 0; k < 4; k++)
                                dm.m_tyresWear[i, k] = BitConverter.ToSingle(data, o + 4 * k);
                            dm.m_frontLeftWingDamage[i] = data[o + 24];
                            dm.m_frontRightWingDamage[i] = data[o + 25];
                            dm.m_rearWingDamage[i] = data[o + 26];
                        }
                        p = dm;
                        break;
                    case 11:
                        var h = new PacketSessionHistoryData { m_carIdx = data[29], m_numLaps = Math.Min(data[30], (byte)100) };
                        // Each lap record at 36 + 14 * (lap - 1): lap time, each sector as ms and
                        // minutes, valid flags.
                        for (int lap = 0; lap < 100; lap++)
                        {
                            int o = 36 + 14 * lap;
                            h.m_lapTimesInMS[lap, 0] = BitConverter.ToUInt32(data, o);
                            for (int k = 0; k < 3; k++)
                                h.m_lapTimesInMS[lap, k + 1] = BitConverter.ToUInt16(data, o + 4 + 3 * k) + data[o + 6 + 3 * k] * 60000u;
                            h.m_lapValidBitFlags[lap] = data[o + 13];
                        }
                        // Best lap number at 32, best sector 1..3 lap numbers at 33..35 (1-based, 0 = none).
                        if (data[32] > 0 && data[32] <= 100)
                            h.m_bestLapTimeInMS = h.m_lapTimesInMS[data[32] - 1, 0];
                        for (int k = 0; k < 3; k++)
                            if (data[33 + k] > 0 && data[33 + k] <= 100)
                                h.m_bestSectorTimeInMS[k] = h.m_lapTimesInMS[data[33 + k] - 1, k + 1];
                        p = h;
                        break;
                    case 12:
                        var ts = new PacketTyreSetsData { m_carIdx = data[29], m_fittedIdx = data[230] };
                        r.BaseStream.Position = 30;
                        for (int i = 0; i < 20; i++)
                            ts.m_tyreSetData[i] = new TyreSetData { m_actualTyreCompound = r.ReadByte(), m_visualTyreCompound = r.ReadByte(), m_wear = r.ReadByte(), m_available = r.ReadByte(), m_recommendedSession = r.ReadByte(), m_lifeSpan = r.ReadByte(), m_usableLife = r.ReadByte(), m_lapDeltaTime = r.ReadInt16(), m_fitted = r.ReadByte() };
                        p = ts;
                        break;
                    case 13:
                        var m = new PacketMotionExData();
                        for (int i = 0; i < 4; i++)
                            m.m_suspensionVelocity[i] = BitConverter.ToSingle(data, 45 + 4 * i);
                        p = m;
                        break;
                    default:
                        return null;
                }
            r.BaseStream.Position = 0;
            p.m_packetFormat = r.ReadUInt16();
            r.ReadByte();
            p.m_gameMajorVersion = r.ReadByte();
            p.m_gameMinorVersion = r.ReadByte();
            r.ReadByte();
            p.m_packetId = r.ReadByte();
            p.m_sessionUID = r.ReadUInt64();
            r.ReadSingle();
            p.m_frameIdentifier = r.ReadUInt32();
            r.ReadUInt32();
            p.m_playerCarIndex = r.ReadByte();
            return p;
        }

        private static string Name(byte[] data, int offset)
        {
            int n = Array.IndexOf(data, (byte)0, offset, 48);
            return Encoding.UTF8.GetString(data, offset, (n < 0 ? offset + 48 : n) - offset);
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
