using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using TeamTelemetry_F1_2023;
using Xunit;

public class TelemetryPacketsTests
{
    /// <summary>
    /// A zeroed packet of the given kind in the 2023 format.
    /// </summary>
    private static byte[] Packet(int id)
    {
        var b = new byte[TelemetryPackets.PacketSize[id]];
        BitConverter.GetBytes((ushort)2023).CopyTo(b, 0);
        b[6] = (byte)id;
        return b;
    }

    [Fact]
    public void SessionPacket()
    {
        var b = Packet(1);
        b[30] = 33; b[35] = 15; b[36] = 26; b[37] = 2;
        BitConverter.GetBytes((ushort)1800).CopyTo(b, 38);
        new byte[] { 15, 10, 3, 30, 0, 20, 0, 40 }.CopyTo(b, 164);
        b[604] = 1; b[605] = 90;
        BitConverter.GetBytes(7u).CopyTo(b, 606);
        BitConverter.GetBytes(8u).CopyTo(b, 610);
        BitConverter.GetBytes(9u).CopyTo(b, 614);
        b[636] = 7;
        var s = Assert.IsType<PacketSessionData>(TelemetryPackets.Decode(b));
        Assert.Equal((33, 15, 26, 2, 1800), (s.m_trackTemperature, s.m_sessionType, s.m_trackId, s.m_formula, s.m_sessionTimeLeft));
        var w = s.m_weatherForecastSamples[1];
        Assert.Equal((15, 10, 3, 30, 20, 40), (w.m_sessionType, w.m_timeOffset, w.m_weather, w.m_trackTemperature, w.m_airTemperature, w.m_rainPercentage));
        Assert.Equal((1, 90, 7u, 8u, 9u, 7), (s.m_forecastAccuracy, s.m_aiDifficulty, s.m_seasonLinkIdentifier, s.m_weekendLinkIdentifier, s.m_sessionLinkIdentifier, s.m_sessionLength));
    }

    [Fact]
    public void LapDataPacketAndHeader()
    {
        var b = Packet(2);
        b[3] = 1; b[4] = 18; b[27] = 3;
        BitConverter.GetBytes(123456789UL).CopyTo(b, 7);
        BitConverter.GetBytes(77u).CopyTo(b, 19);
        BitConverter.GetBytes(90000u).CopyTo(b, 79);
        BitConverter.GetBytes(1500u).CopyTo(b, 83);
        BitConverter.GetBytes(123.5f).CopyTo(b, 97);
        BitConverter.GetBytes(4567.5f).CopyTo(b, 101);
        b[109] = 4; b[110] = 3;
        b[112] = 1;
        new byte[] { 5, 2, 3, 1, 1 }.CopyTo(b, 115);
        var l = Assert.IsType<PacketLapData>(TelemetryPackets.Decode(b));
        Assert.Equal((2023, 1, 18, 2, 123456789UL, 77u, 3), (l.m_packetFormat, l.m_gameMajorVersion, l.m_gameMinorVersion, l.m_packetId, l.m_sessionUID, l.m_frameIdentifier, l.m_playerCarIndex));
        var d = l.m_lapData[1];
        Assert.Equal((90000u, 1500u, 123.5f, 4567.5f, 4, 3, 1), (d.m_lastLapTimeInMS, d.m_currentLapTimeInMS, d.m_lapDistance, d.m_totalDistance, d.m_carPosition, d.m_currentLapNum, d.m_numPitStops));
        Assert.Equal((5, 2, 3, 1, 1), (d.m_penalties, d.m_totalWarnings, d.m_cornerCuttingWarnings, d.m_numUnservedDriveThroughPens, d.m_numUnservedStopGoPens));
    }

    [Fact]
    public void SpeedTrapEvent()
    {
        var b = Packet(3);
        Encoding.ASCII.GetBytes("SPTP").CopyTo(b, 29);
        b[33] = 5;
        BitConverter.GetBytes(321.5f).CopyTo(b, 34);
        var e = Assert.IsType<PacketSpeedTrap>(TelemetryPackets.Decode(b));
        Assert.Equal((5, 321.5f), (e.m_vehicleIdx, e.m_speed));
    }

    [Fact]
    public void ParticipantsPacket()
    {
        var b = Packet(4);
        b[29] = 2;
        new byte[] { 0, 255, 0, 3, 0, 44, 10 }.CopyTo(b, 88);
        Encoding.UTF8.GetBytes("Player").CopyTo(b, 95);
        var p = Assert.IsType<PacketParticipantsData>(TelemetryPackets.Decode(b));
        var d = p.m_participants[1];
        Assert.Equal((2, 255, 3, 44, 10, "Player"), (p.m_numActiveCars, d.m_driverId, d.m_teamId, d.m_raceNumber, d.m_nationality, d.m_name));
    }

    [Fact]
    public void CarSetupsPacket()
    {
        var b = Packet(5);
        new byte[] { 10, 9, 70, 55 }.CopyTo(b, 78);
        BitConverter.GetBytes(-3.5f).CopyTo(b, 82);
        BitConverter.GetBytes(0.2f).CopyTo(b, 94);
        new byte[] { 1, 2, 3, 4, 5, 6, 90, 56 }.CopyTo(b, 98);
        BitConverter.GetBytes(21.5f).CopyTo(b, 106);
        BitConverter.GetBytes(23.5f).CopyTo(b, 118);
        b[122] = 6;
        BitConverter.GetBytes(30.5f).CopyTo(b, 123);
        var d = Assert.IsType<PacketCarSetupData>(TelemetryPackets.Decode(b)).m_carSetups[1];
        Assert.Equal((10, 9, 70, 55, -3.5f, 0.2f), (d.m_frontWing, d.m_rearWing, d.m_onThrottle, d.m_offThrottle, d.m_frontCamber, d.m_rearToe));
        Assert.Equal((1, 2, 3, 4, 5, 6, 90, 56), (d.m_frontSuspension, d.m_rearSuspension, d.m_frontAntiRollBar, d.m_rearAntiRollBar, d.m_frontSuspensionHeight, d.m_rearSuspensionHeight, d.m_brakePressure, d.m_brakeBias));
        Assert.Equal((21.5f, 23.5f, 6, 30.5f), (d.m_rearLeftTyrePressure, d.m_frontRightTyrePressure, d.m_ballast, d.m_fuelLoad));
    }

    [Fact]
    public void CarTelemetryPacket()
    {
        var b = Packet(6);
        BitConverter.GetBytes((ushort)312).CopyTo(b, 149);
        Assert.Equal(312, Assert.IsType<PacketCarTelemetryData>(TelemetryPackets.Decode(b)).m_speed[2]);
    }

    [Fact]
    public void CarStatusPacket()
    {
        var b = Packet(7);
        BitConverter.GetBytes(12.5f).CopyTo(b, 89);
        b[110] = 16;
        BitConverter.GetBytes(2000000f).CopyTo(b, 121);
        BitConverter.GetBytes(500000f).CopyTo(b, 134);
        var c = Assert.IsType<PacketCarStatusData>(TelemetryPackets.Decode(b));
        Assert.Equal((12.5f, 16, 2000000f, 500000f), (c.m_fuelInTank[1], c.m_visualTyreCompound[1], c.m_ersStoreEnergy[1], c.m_ersDeployedThisLap[1]));
    }

    [Fact]
    public void CarDamagePacket()
    {
        var b = Packet(10);
        BitConverter.GetBytes(35.5f).CopyTo(b, 125);
        new byte[] { 20, 30, 40 }.CopyTo(b, 137);
        var d = Assert.IsType<PacketCarDamageData>(TelemetryPackets.Decode(b));
        Assert.Equal((35.5f, 20, 30, 40), (d.m_tyresWear[2, 3], d.m_frontLeftWingDamage[2], d.m_frontRightWingDamage[2], d.m_rearWingDamage[2]));
    }

    [Fact]
    public void LobbyInfoPacket()
    {
        var b = Packet(9);
        b[29] = 1;
        new byte[] { 1, 2, 5 }.CopyTo(b, 30);
        Encoding.UTF8.GetBytes("Max").CopyTo(b, 34);
        b[82] = 33; b[83] = 1;
        var d = Assert.IsType<PacketLobbyInfoData>(TelemetryPackets.Decode(b)).m_lobbyPlayers[0];
        Assert.Equal((1, 2, 5, "Max", 33, 1), (d.m_aiControlled, d.m_teamId, d.m_nationality, d.m_name, d.m_carNumber, d.m_readyStatus));
    }

    [Fact]
    public void SessionHistoryPacketGivesBestLapAndSectors()
    {
        var b = Packet(11);
        new byte[] { 4, 2, 0, 2, 1, 2, 2 }.CopyTo(b, 29);
        BitConverter.GetBytes((ushort)28000).CopyTo(b, 40);
        BitConverter.GetBytes(88000u).CopyTo(b, 50);
        BitConverter.GetBytes((ushort)5000).CopyTo(b, 57);
        b[59] = 1;
        BitConverter.GetBytes((ushort)25000).CopyTo(b, 60);
        b[63] = 1;
        var h = Assert.IsType<PacketSessionHistoryData>(TelemetryPackets.Decode(b));
        Assert.Equal((4, 2, 88000u, 65000u, 1), (h.m_carIdx, h.m_numLaps, h.m_bestLapTimeInMS, h.m_lapTimesInMS[1, 2], h.m_lapValidBitFlags[1]));
        Assert.Equal(new uint[] { 28000, 65000, 25000 }, h.m_bestSectorTimeInMS);
    }

    [Fact]
    public void TyreSetsPacket()
    {
        var b = Packet(12);
        new byte[] { 17, 16, 12, 1, 15, 20, 18 }.CopyTo(b, 40);
        BitConverter.GetBytes((short)-350).CopyTo(b, 47);
        b[49] = 1; b[230] = 1;
        var t = Assert.IsType<PacketTyreSetsData>(TelemetryPackets.Decode(b));
        var s = t.m_tyreSetData[1];
        Assert.Equal((17, 16, 12, 1, 15, 20, 18, -350, 1, 1), (s.m_actualTyreCompound, s.m_visualTyreCompound, s.m_wear, s.m_available, s.m_recommendedSession, s.m_lifeSpan, s.m_usableLife, s.m_lapDeltaTime, s.m_fitted, t.m_fittedIdx));
    }

    [Fact]
    public void MotionExPacket()
    {
        var b = Packet(13);
        BitConverter.GetBytes(-42.5f).CopyTo(b, 57);
        Assert.Equal(-42.5f, Assert.IsType<PacketMotionExData>(TelemetryPackets.Decode(b)).m_suspensionVelocity[3]);
    }

    [Fact]
    public void ShortUnknownAndUnreadPacketsAreIgnored()
    {
        Assert.Null(TelemetryPackets.Decode(Packet(2)[..1130]));
        Assert.Null(TelemetryPackets.Decode(Packet(2)[..28]));
        var unknown = Packet(13);
        unknown[6] = 14;
        Assert.Null(TelemetryPackets.Decode(unknown));
        Assert.Null(TelemetryPackets.Decode(Packet(0)));
        Assert.Null(TelemetryPackets.Decode(Packet(3)));
        var otherYear = Packet(2);
        otherYear[0] = 0xE6;
        Assert.Equal(typeof(PacketHeader), TelemetryPackets.Decode(otherYear).GetType());
    }

    [Fact]
    public void ForwardSendsToActiveTargetsOnlyPastAFailingOne()
    {
        using var target = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        using var sender = new UdpClient();
        int port = ((IPEndPoint)target.Client.LocalEndPoint).Port;
        target.Client.ReceiveTimeout = 2000;
        var data = Packet(12);
        Assert.Equal(1, TelemetryPackets.Forward(sender, data, (true, "::1", port), (true, "127.0.0.1", port), (false, "127.0.0.1", port), (true, "no address", port), (true, "127.0.0.1", 70000)));
        var from = new IPEndPoint(IPAddress.Any, 0);
        Assert.Equal(data, target.Receive(ref from));
    }
}
