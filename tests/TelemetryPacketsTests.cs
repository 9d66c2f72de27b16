using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;

public class TelemetryPacketsTests
{
    /// <summary>
    /// A zeroed packet of the given kind in the 2024 format.
    /// </summary>
    private static byte[] Packet(int id)
    {
        var b = new byte[TelemetryPackets.PacketSize[id]];
        BitConverter.GetBytes((ushort)2024).CopyTo(b, 0);
        b[6] = (byte)id;
        return b;
    }

    private static void Put(byte[] b, int offset, float value) => BitConverter.GetBytes(value).CopyTo(b, offset);

    [Fact]
    public void MotionPacket()
    {
        var b = Packet(0);
        Put(b, 149, -250.5f);
        Put(b, 157, 812.25f);
        BitConverter.GetBytes((short)-32767).CopyTo(b, 173);
        Put(b, 185, 3.5f);
        Put(b, 197, 1.25f);
        Put(b, 205, -0.5f);
        var d = Assert.IsType<PacketMotionData>(TelemetryPackets.Decode(b)).m_carMotionData[2];
        Assert.Equal((-250.5f, 812.25f, -32767, 3.5f, 1.25f, -0.5f), (d.m_worldPositionX, d.m_worldPositionZ, d.m_worldForwardDirX, d.m_gForceLateral, d.m_yaw, d.m_roll));
    }

    [Fact]
    public void SessionPacket()
    {
        var b = Packet(1);
        new byte[] { 2, 33, 21, 50 }.CopyTo(b, 29);
        BitConverter.GetBytes((ushort)5891).CopyTo(b, 33);
        b[35] = 15; b[36] = 26; b[37] = 8;
        BitConverter.GetBytes((ushort)1800).CopyTo(b, 38);
        BitConverter.GetBytes((ushort)3600).CopyTo(b, 40);
        new byte[] { 80, 1, 0, 4, 0, 3 }.CopyTo(b, 42);
        Put(b, 53, 0.5f);
        b[57] = 3;
        new byte[] { 1, 1, 9 }.CopyTo(b, 153);
        new byte[] { 15, 10, 3, 30, 2, 20, 1, 40 }.CopyTo(b, 164);
        new byte[] { 16, 60, 4, 25, 0, 18, 0, 90 }.CopyTo(b, 660);
        b[668] = 1; b[669] = 90;
        BitConverter.GetBytes(7u).CopyTo(b, 670);
        BitConverter.GetBytes(8u).CopyTo(b, 674);
        BitConverter.GetBytes(9u).CopyTo(b, 678);
        new byte[] { 12, 20, 5 }.CopyTo(b, 682);
        b[691] = 1; b[694] = 19; b[695] = 1;
        BitConverter.GetBytes(840u).CopyTo(b, 696);
        b[700] = 7; b[707] = 2; b[708] = 1; b[709] = 2; b[731] = 1; b[732] = 3;
        new byte[] { 10, 15, 16 }.CopyTo(b, 733);
        Put(b, 745, 1800.5f);
        Put(b, 749, 4000.5f);
        var s = Assert.IsType<PacketSessionData>(TelemetryPackets.Decode(b));
        Assert.Equal((2, 33, 21, 50, 5891, 15, 26, 8, 1800, 3600, 80), (s.m_weather, s.m_trackTemperature, s.m_airTemperature, s.m_totalLaps, s.m_trackLength, s.m_sessionType, s.m_trackId, s.m_formula, s.m_sessionTimeLeft, s.m_sessionDuration, s.m_pitSpeedLimit));
        Assert.Equal((1, 4, 3, 0.5f, 3, 1, 1, 9), (s.m_gamePaused, s.m_spectatorCarIndex, s.m_numMarshalZones, s.m_marshalZones[1].m_zoneStart, s.m_marshalZones[1].m_zoneFlag, s.m_safetyCarStatus, s.m_networkGame, s.m_numWeatherForecastSamples));
        var w = s.m_weatherForecastSamples[1];
        Assert.Equal((15, 10, 3, 30, 2, 20, 1, 40), (w.m_sessionType, w.m_timeOffset, w.m_weather, w.m_trackTemperature, w.m_trackTemperatureChange, w.m_airTemperature, w.m_airTemperatureChange, w.m_rainPercentage));
        Assert.Equal((16, 60, 90), (s.m_weatherForecastSamples[63].m_sessionType, s.m_weatherForecastSamples[63].m_timeOffset, s.m_weatherForecastSamples[63].m_rainPercentage));
        Assert.Equal((1, 90, 7u, 8u, 9u, 12, 20, 5), (s.m_forecastAccuracy, s.m_aiDifficulty, s.m_seasonLinkIdentifier, s.m_weekendLinkIdentifier, s.m_sessionLinkIdentifier, s.m_pitStopWindowIdealLap, s.m_pitStopWindowLatestLap, s.m_pitStopRejoinPosition));
        Assert.Equal((1, 19, 1, 840u, 7, 2), (s.m_DRSAssist, s.m_gameMode, s.m_ruleSet, s.m_timeOfDay, s.m_sessionLength, s.m_numRedFlagPeriods));
        Assert.Equal((1, 2, 1, 3, 1800.5f, 4000.5f), (s.m_equalCarPerformance, s.m_recoveryMode, s.m_affectsLicenceLevelMP, s.m_numSessionsInWeekend, s.m_sector2LapDistanceStart, s.m_sector3LapDistanceStart));
        Assert.Equal(new byte[] { 10, 15, 16 }, s.m_weekendStructure.Take(3));
    }

    [Fact]
    public void LapDataPacketAndHeader()
    {
        var b = Packet(2);
        b[2] = 24; b[3] = 1; b[4] = 18; b[5] = 1; b[27] = 3; b[28] = 255;
        BitConverter.GetBytes(123456789UL).CopyTo(b, 7);
        Put(b, 15, 61.5f);
        BitConverter.GetBytes(77u).CopyTo(b, 19);
        BitConverter.GetBytes(80u).CopyTo(b, 23);
        BitConverter.GetBytes(90000u).CopyTo(b, 86);
        BitConverter.GetBytes(1500u).CopyTo(b, 90);
        new byte[] { 0x10, 0x27, 1, 0x20, 0x4E, 0, 0xE8, 0x03, 1, 0xD0, 0x07, 2 }.CopyTo(b, 94);
        Put(b, 106, 123.5f);
        Put(b, 110, 4567.5f);
        Put(b, 114, -1.5f);
        new byte[] { 4, 3, 2, 1, 2, 1, 5, 2, 3, 1, 1, 6, 3, 2, 1 }.CopyTo(b, 118);
        BitConverter.GetBytes((ushort)21000).CopyTo(b, 133);
        BitConverter.GetBytes((ushort)2400).CopyTo(b, 135);
        b[137] = 1;
        Put(b, 138, 321.5f);
        b[142] = 2; b[1283] = 4; b[1284] = 5;
        var l = Assert.IsType<PacketLapData>(TelemetryPackets.Decode(b));
        Assert.Equal((2024, 24, 1, 18, 1, 2, 123456789UL, 61.5f, 77u, 80u, 3, 255), (l.m_packetFormat, l.m_gameYear, l.m_gameMajorVersion, l.m_gameMinorVersion, l.m_packetVersion, l.m_packetId, l.m_sessionUID, l.m_sessionTime, l.m_frameIdentifier, l.m_overallFrameIdentifier, l.m_playerCarIndex, l.m_secondaryPlayerCarIndex));
        var d = l.m_lapData[1];
        Assert.Equal((90000u, 1500u, 10000, 1, 70000u, 20000u), (d.m_lastLapTimeInMS, d.m_currentLapTimeInMS, d.m_sector1TimeMSPart, d.m_sector1TimeMinutesPart, d.m_sector1TimeInMS, d.m_sector2TimeInMS));
        Assert.Equal((61000u, 122000u, 123.5f, 4567.5f, -1.5f), (d.m_deltaToCarInFrontInMS, d.m_deltaToRaceLeaderInMS, d.m_lapDistance, d.m_totalDistance, d.m_safetyCarDelta));
        Assert.Equal((4, 3, 2, 1, 2, 1, 5, 2, 3, 1, 1), (d.m_carPosition, d.m_currentLapNum, d.m_pitStatus, d.m_numPitStops, d.m_sector, d.m_currentLapInvalid, d.m_penalties, d.m_totalWarnings, d.m_cornerCuttingWarnings, d.m_numUnservedDriveThroughPens, d.m_numUnservedStopGoPens));
        Assert.Equal((6, 3, 2, 1, 21000, 2400, 1, 321.5f, 2), (d.m_gridPosition, d.m_driverStatus, d.m_resultStatus, d.m_pitLaneTimerActive, d.m_pitLaneTimeInLaneInMS, d.m_pitStopTimerInMS, d.m_pitStopShouldServePen, d.m_speedTrapFastestSpeed, d.m_speedTrapFastestLap));
        Assert.Equal((4, 5), (l.m_timeTrialPBCarIdx, l.m_timeTrialRivalCarIdx));
    }

    [Fact]
    public void EventPacketsGiveTheDetailsOfTheirCode()
    {
        PacketEventData Event(string code, params byte[] details)
        {
            var b = Packet(3);
            Encoding.ASCII.GetBytes(code).CopyTo(b, 29);
            details.CopyTo(b, 33);
            return Assert.IsType<PacketEventData>(TelemetryPackets.Decode(b));
        }
        var trap = Event("SPTP", new byte[] { 5 }.Concat(BitConverter.GetBytes(321.5f)).Concat(new byte[] { 1, 0, 7 }).Concat(BitConverter.GetBytes(330.5f)).ToArray());
        Assert.Equal(("SPTP", 5, 321.5f, 1, 7, 330.5f), (trap.m_eventStringCode, trap.m_vehicleIdx, trap.m_speed, trap.m_isOverallFastestInSession, trap.m_fastestVehicleIdxInSession, trap.m_fastestSpeedInSession));
        var lap = Event("FTLP", new byte[] { 2 }.Concat(BitConverter.GetBytes(88.5f)).ToArray());
        Assert.Equal((2, 88.5f), (lap.m_vehicleIdx, lap.m_lapTime));
        var pena = Event("PENA", 4, 7, 3, 255, 5, 2, 1);
        Assert.Equal((4, 7, 3, 255, 5, 2, 1), (pena.m_penaltyType, pena.m_infringementType, pena.m_vehicleIdx, pena.m_otherVehicleIdx, pena.m_time, pena.m_lapNum, pena.m_placesGained));
        Assert.Equal(4, Event("STLG", 4).m_numLights);
        Assert.Equal(0x00010004u, Event("BUTN", 4, 0, 1, 0).m_buttonStatus);
        var ovtk = Event("OVTK", 1, 2);
        Assert.Equal((1, 2), (ovtk.m_overtakingVehicleIdx, ovtk.m_beingOvertakenVehicleIdx));
        var scar = Event("SCAR", 2, 1);
        Assert.Equal((2, 1), (scar.m_safetyCarType, scar.m_eventType));
        var coll = Event("COLL", 3, 4);
        Assert.Equal((3, 4), (coll.m_vehicle1Idx, coll.m_vehicle2Idx));
    }

    [Fact]
    public void ParticipantsPacket()
    {
        var b = Packet(4);
        b[29] = 2;
        new byte[] { 0, 255, 7, 3, 1, 44, 10 }.CopyTo(b, 90);
        Encoding.UTF8.GetBytes("Player").CopyTo(b, 97);
        new byte[] { 1, 1, 0x2C, 0x01, 3 }.CopyTo(b, 145);
        var p = Assert.IsType<PacketParticipantsData>(TelemetryPackets.Decode(b));
        var d = p.m_participants[1];
        Assert.Equal((2, 0, 255, 7, 3, 1, 44, 10, "Player"), (p.m_numActiveCars, d.m_aiControlled, d.m_driverId, d.m_networkId, d.m_teamId, d.m_myTeam, d.m_raceNumber, d.m_nationality, d.m_name));
        Assert.Equal((1, 1, 300, 3), (d.m_yourTelemetry, d.m_showOnlineNames, d.m_techLevel, d.m_platform));
    }

    [Fact]
    public void CarSetupsPacket()
    {
        var b = Packet(5);
        new byte[] { 10, 9, 70, 55 }.CopyTo(b, 79);
        Put(b, 83, -3.5f);
        Put(b, 95, 0.2f);
        new byte[] { 1, 2, 3, 4, 5, 6, 90, 56, 40 }.CopyTo(b, 99);
        Put(b, 108, 21.5f);
        Put(b, 120, 23.5f);
        b[124] = 6;
        Put(b, 125, 30.5f);
        Put(b, 1129, 12f);
        var s = Assert.IsType<PacketCarSetupData>(TelemetryPackets.Decode(b));
        var d = s.m_carSetups[1];
        Assert.Equal((10, 9, 70, 55, -3.5f, 0.2f), (d.m_frontWing, d.m_rearWing, d.m_onThrottle, d.m_offThrottle, d.m_frontCamber, d.m_rearToe));
        Assert.Equal((1, 2, 3, 4, 5, 6, 90, 56, 40), (d.m_frontSuspension, d.m_rearSuspension, d.m_frontAntiRollBar, d.m_rearAntiRollBar, d.m_frontSuspensionHeight, d.m_rearSuspensionHeight, d.m_brakePressure, d.m_brakeBias, d.m_engineBraking));
        Assert.Equal((21.5f, 23.5f, 6, 30.5f, 12f), (d.m_rearLeftTyrePressure, d.m_frontRightTyrePressure, d.m_ballast, d.m_fuelLoad, s.m_nextFrontWingValue));
    }

    [Fact]
    public void CarTelemetryPacket()
    {
        var b = Packet(6);
        BitConverter.GetBytes((ushort)312).CopyTo(b, 149);
        Put(b, 151, 0.75f);
        Put(b, 155, -0.25f);
        Put(b, 159, 0.5f);
        new byte[] { 20, 0xFF, 0x10, 0x27, 1, 80, 0xFF, 0x03 }.CopyTo(b, 163);
        BitConverter.GetBytes((ushort)650).CopyTo(b, 177);
        b[179] = 91; b[185] = 99;
        BitConverter.GetBytes((ushort)110).CopyTo(b, 187);
        Put(b, 193, 22.5f);
        b[208] = 4;
        new byte[] { 3, 255, 6 }.CopyTo(b, 1349);
        var t = Assert.IsType<PacketCarTelemetryData>(TelemetryPackets.Decode(b));
        var d = t.m_carTelemetryData[2];
        Assert.Equal((312, 0.75f, -0.25f, 0.5f, 20, -1, 10000, 1, 80, 1023), (d.m_speed, d.m_throttle, d.m_steer, d.m_brake, d.m_clutch, d.m_gear, d.m_engineRPM, d.m_drs, d.m_revLightsPercent, d.m_revLightsBitValue));
        Assert.Equal((650, 91, 99, 110, 22.5f, 4), (d.m_brakesTemperature[3], d.m_tyresSurfaceTemperature[0], d.m_tyresInnerTemperature[2], d.m_engineTemperature, d.m_tyresPressure[1], d.m_surfaceType[3]));
        Assert.Equal((3, 255, 6), (t.m_mfdPanelIndex, t.m_mfdPanelIndexSecondaryPlayer, t.m_suggestedGear));
    }

    [Fact]
    public void CarStatusPacket()
    {
        var b = Packet(7);
        new byte[] { 2, 1, 3, 56, 1 }.CopyTo(b, 84);
        Put(b, 89, 12.5f);
        Put(b, 97, 1.5f);
        BitConverter.GetBytes((ushort)13000).CopyTo(b, 101);
        new byte[] { 1, 0x2C, 0x01, 19, 16, 7, 0xFF }.CopyTo(b, 106);
        Put(b, 113, 560000f);
        Put(b, 121, 2000000f);
        b[125] = 3;
        Put(b, 126, 100000f);
        Put(b, 134, 500000f);
        b[138] = 1;
        var d = Assert.IsType<PacketCarStatusData>(TelemetryPackets.Decode(b)).m_carStatusData[1];
        Assert.Equal((2, 3, 56, 1, 12.5f, 1.5f, 13000, 1, 300), (d.m_tractionControl, d.m_fuelMix, d.m_frontBrakeBias, d.m_pitLimiterStatus, d.m_fuelInTank, d.m_fuelRemainingLaps, d.m_maxRPM, d.m_drsAllowed, d.m_drsActivationDistance));
        Assert.Equal((19, 16, 7, -1, 560000f, 2000000f, 3, 100000f, 500000f, 1), (d.m_actualTyreCompound, d.m_visualTyreCompound, d.m_tyresAgeLaps, d.m_vehicleFiaFlags, d.m_enginePowerICE, d.m_ersStoreEnergy, d.m_ersDeployMode, d.m_ersHarvestedThisLapMGUK, d.m_ersDeployedThisLap, d.m_networkPaused));
    }

    [Fact]
    public void FinalClassificationPacket()
    {
        var b = Packet(8);
        b[29] = 2;
        new byte[] { 3, 50, 5, 15, 2, 3 }.CopyTo(b, 75);
        BitConverter.GetBytes(88123u).CopyTo(b, 81);
        BitConverter.GetBytes(5400.25).CopyTo(b, 85);
        new byte[] { 5, 1, 2, 19, 20 }.CopyTo(b, 93);
        new byte[] { 17, 18 }.CopyTo(b, 104);
        new byte[] { 20, 50 }.CopyTo(b, 112);
        var f = Assert.IsType<PacketFinalClassificationData>(TelemetryPackets.Decode(b));
        var d = f.m_classificationData[1];
        Assert.Equal((2, 3, 50, 5, 15, 2, 3, 88123u, 5400.25), (f.m_numCars, d.m_position, d.m_numLaps, d.m_gridPosition, d.m_points, d.m_numPitStops, d.m_resultStatus, d.m_bestLapTimeInMS, d.m_totalRaceTime));
        Assert.Equal((5, 1, 2, 20, 18, 50), (d.m_penaltiesTime, d.m_numPenalties, d.m_numTyreStints, d.m_tyreStintsActual[1], d.m_tyreStintsVisual[1], d.m_tyreStintsEndLaps[1]));
    }

    [Fact]
    public void LobbyInfoPacket()
    {
        var b = Packet(9);
        b[29] = 2;
        new byte[] { 1, 2, 5, 3 }.CopyTo(b, 88);
        Encoding.UTF8.GetBytes("Max").CopyTo(b, 92);
        new byte[] { 33, 1, 1, 0x2C, 0x01, 2 }.CopyTo(b, 140);
        var l = Assert.IsType<PacketLobbyInfoData>(TelemetryPackets.Decode(b));
        var d = l.m_lobbyPlayers[1];
        Assert.Equal((2, 1, 2, 5, 3, "Max"), (l.m_numPlayers, d.m_aiControlled, d.m_teamId, d.m_nationality, d.m_platform, d.m_name));
        Assert.Equal((33, 1, 1, 300, 2), (d.m_carNumber, d.m_yourTelemetry, d.m_showOnlineNames, d.m_techLevel, d.m_readyStatus));
    }

    [Fact]
    public void CarDamagePacket()
    {
        var b = Packet(10);
        Put(b, 125, 35.5f);
        b[129] = 12; b[136] = 8;
        Enumerable.Range(20, 18).Select(v => (byte)v).ToArray().CopyTo(b, 137);
        var d = Assert.IsType<PacketCarDamageData>(TelemetryPackets.Decode(b)).m_carDamageData[2];
        Assert.Equal((35.5f, 12, 8), (d.m_tyresWear[3], d.m_tyresDamage[0], d.m_brakesDamage[3]));
        Assert.Equal((20, 21, 22, 23, 24, 25, 26, 27, 28), (d.m_frontLeftWingDamage, d.m_frontRightWingDamage, d.m_rearWingDamage, d.m_floorDamage, d.m_diffuserDamage, d.m_sidepodDamage, d.m_drsFault, d.m_ersFault, d.m_gearBoxDamage));
        Assert.Equal((29, 30, 31, 32, 33, 34, 35, 36, 37), (d.m_engineDamage, d.m_engineMGUHWear, d.m_engineESWear, d.m_engineCEWear, d.m_engineICEWear, d.m_engineMGUKWear, d.m_engineTCWear, d.m_engineBlown, d.m_engineSeized));
    }

    [Fact]
    public void SessionHistoryPacketGivesBestLapSectorsAndStints()
    {
        var b = Packet(11);
        new byte[] { 4, 2, 2, 2, 1, 2, 2 }.CopyTo(b, 29);
        BitConverter.GetBytes((ushort)28000).CopyTo(b, 40);
        BitConverter.GetBytes(88000u).CopyTo(b, 50);
        BitConverter.GetBytes((ushort)5000).CopyTo(b, 57);
        b[59] = 1;
        BitConverter.GetBytes((ushort)25000).CopyTo(b, 60);
        b[63] = 1;
        new byte[] { 1, 18, 16, 255, 20, 18 }.CopyTo(b, 1436);
        var h = Assert.IsType<PacketSessionHistoryData>(TelemetryPackets.Decode(b));
        Assert.Equal((4, 2, 88000u, 65000u, 1), (h.m_carIdx, h.m_numLaps, h.m_bestLapTimeInMS, h.m_lapTimesInMS[1, 2], h.m_lapValidBitFlags[1]));
        Assert.Equal(new uint[] { 28000, 65000, 25000 }, h.m_bestSectorTimeInMS);
        Assert.Equal((2, 2, 1, 2, 2), (h.m_numTyreStints, h.m_bestLapTimeLapNum, h.m_bestSector1LapNum, h.m_bestSector2LapNum, h.m_bestSector3LapNum));
        var s = h.m_tyreStintsHistoryData[1];
        Assert.Equal((1, 255, 20, 18), (h.m_tyreStintsHistoryData[0].m_endLap, s.m_endLap, s.m_tyreActualCompound, s.m_tyreVisualCompound));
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
        Put(b, 29, 12.5f);
        Put(b, 57, -42.5f);
        Put(b, 101, 0.125f);
        Put(b, 197, 0.25f);
        Put(b, 213, 4000f);
        Put(b, 217, 0.03f);
        Put(b, 233, -0.5f);
        var m = Assert.IsType<PacketMotionExData>(TelemetryPackets.Decode(b));
        Assert.Equal((12.5f, -42.5f, 0.125f, 0.25f, 4000f, 0.03f, -0.5f), (m.m_suspensionPosition[0], m.m_suspensionVelocity[3], m.m_wheelSlipRatio[2], m.m_frontWheelsAngle, m.m_wheelVertForce[3], m.m_frontAeroHeight, m.m_chassisYaw));
    }

    [Fact]
    public void ShortUnknownAndOtherFormatPacketsAreIgnored()
    {
        Assert.Null(TelemetryPackets.Decode(Packet(2)[..1284]));
        Assert.Null(TelemetryPackets.Decode(Packet(2)[..28]));
        Assert.Null(TelemetryPackets.Decode(Packet(14)));
        var unknown = Packet(13);
        unknown[6] = 15;
        Assert.Null(TelemetryPackets.Decode(unknown));
        // A 2023 session packet is shorter than a 2024 one: it still gives its header.
        var otherYear = Packet(1)[..644];
        BitConverter.GetBytes((ushort)2023).CopyTo(otherYear, 0);
        Assert.Equal(typeof(PacketHeader), TelemetryPackets.Decode(otherYear).GetType());
    }

    [Fact]
    public void StandInRaceDecodesPacketByPacket()
    {
        var packets = new StandInRace(42).Frames().SelectMany(f => f).ToList();
        var decoded = packets.Select(TelemetryPackets.Decode).ToList();
        Assert.All(packets, p => Assert.Equal(TelemetryPackets.PacketSize[p[6]], p.Length));
        Assert.All(decoded, p => Assert.True(p != null && p.GetType() != typeof(PacketHeader) && p.m_sessionUID == 42));
        Assert.Equal(Enumerable.Range(0, 14), decoded.Select(p => (int)p.m_packetId).Distinct().Order());
        var events = decoded.OfType<PacketEventData>().Select(e => e.m_eventStringCode).Distinct();
        Assert.Equal(new[] { "BUTN", "CHQF", "DRSE", "FTLP", "LGOT", "OVTK", "PENA", "SEND", "SPTP", "SSTA", "STLG" }, events.Order());
        // The last lap data holds each position once; the result follows it.
        var last = decoded.OfType<PacketLapData>().Last().m_lapData.Take(StandInRace.Cars);
        Assert.Equal(Enumerable.Range(1, StandInRace.Cars), last.Select(d => (int)d.m_carPosition).Order());
        var result = decoded.OfType<PacketFinalClassificationData>().Single();
        Assert.Equal(last.Select(d => d.m_carPosition), result.m_classificationData.Take(StandInRace.Cars).Select(d => d.m_position));
        // Each car's last session history holds all its laps, late finishers' last one too.
        var history = decoded.OfType<PacketSessionHistoryData>().GroupBy(h => h.m_carIdx).Select(g => g.Last()).OrderBy(h => h.m_carIdx).ToList();
        Assert.Equal(Enumerable.Range(0, StandInRace.Cars), history.Select(h => (int)h.m_carIdx));
        Assert.All(history, h => Assert.True(Enumerable.Range(0, StandInRace.Laps).All(l => h.m_lapTimesInMS[l, 0] > 0)));
        Assert.All(history, h => Assert.Equal(StandInRace.Laps, result.m_classificationData[h.m_carIdx].m_numLaps));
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
