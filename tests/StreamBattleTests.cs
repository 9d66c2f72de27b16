using System.Collections.Generic;
using System.Linq;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;

public class StreamBattleTests
{
    /// <summary>
    /// The stand-in race refreshed once a second as the stream window does: the changes of the
    /// gap trend and of both DRS states that start its BattleAnim* methods, in order.
    /// </summary>
    [Fact]
    public void StandInRaceStartsTheBattleAnimationsOnEachChange()
    {
        var battle = new StreamBattle();
        PacketLapData lap = null;
        PacketCarStatusData status = null;
        var trends = new List<int>();
        var front = new List<bool> { false };
        var behind = new List<bool> { false };
        int frames = 0;
        foreach (var frame in new StandInRace(42).Frames())
        {
            foreach (var p in frame.Select(TelemetryPackets.Decode))
            {
                lap = p as PacketLapData ?? lap;
                status = p as PacketCarStatusData ?? status;
            }
            if (++frames % 2 != 0)
                continue;
            battle.Update(lap, status, 0);
            if (battle.Trend != 0 && battle.Trend != trends.LastOrDefault())
                trends.Add(battle.Trend);
            if (battle.FrontDrs != front.Last())
                front.Add(battle.FrontDrs);
            if (battle.BehindDrs != behind.Last())
                behind.Add(battle.BehindDrs);
        }
        // Car 1 pulls away on laps 1 and 2, the player closes in on lap 3 and passes it.
        Assert.Equal(new[] { 1, -1 }, trends);
        Assert.Equal(new[] { false, true, false }, front);
        Assert.Equal(new[] { false, true, false, true, false, true }, behind);
        Assert.Equal((-1, 1, 0u), (battle.Ahead, battle.Behind, battle.Gap));
        Assert.Equal(StreamBattle.CarAt(lap, 2), battle.Behind);
    }

    private static PacketLapData Lap(params (int car, byte position, uint gapMs)[] cars)
    {
        var lap = new PacketLapData();
        foreach (var (car, position, gap) in cars)
            lap.m_lapData[car] = new LapData { m_carPosition = position, m_deltaToCarInFrontInMS = gap };
        return lap;
    }

    [Fact]
    public void TrendComparesTheGapToTheSameCarAheadOnly()
    {
        var battle = new StreamBattle();
        battle.Update(Lap((0, 3, 500), (1, 2, 800), (2, 4, 900)), null, 0);
        Assert.Equal((1, 2, 0, 900u), (battle.Ahead, battle.Behind, battle.Trend, battle.BehindGap));
        battle.Update(Lap((0, 3, 600), (1, 2, 800), (2, 4, 900)), null, 0);
        Assert.Equal(1, battle.Trend);
        battle.Update(Lap((0, 3, 600), (1, 2, 800), (2, 4, 900)), null, 0);
        Assert.Equal(1, battle.Trend);
        // Car 2 passes car 1: its smaller gap is no trend; the next smaller one is.
        battle.Update(Lap((0, 3, 300), (2, 2, 800), (1, 4, 900)), null, 0);
        Assert.Equal((2, 0), (battle.Ahead, battle.Trend));
        battle.Update(Lap((0, 3, 200), (2, 2, 800), (1, 4, 900)), null, 0);
        Assert.Equal(-1, battle.Trend);
        // Without car status DRS stays closed; without a position there is no car around.
        Assert.False(battle.FrontDrs || battle.BehindDrs);
        battle.Update(Lap((0, 0, 0), (1, 1, 0)), null, 0);
        Assert.Equal((-1, -1, 0), (battle.Ahead, battle.Behind, battle.Trend));
    }

    [Fact]
    public void ForecastIsTheRunningSessionAfterNowInCelsiusAndFahrenheit()
    {
        var session = new StandInRace(42).Frames().SelectMany(f => f).Select(TelemetryPackets.Decode).OfType<PacketSessionData>().First();
        var forecast = StreamBattle.Forecast(session, 3);
        Assert.Equal(new[] { 5, 10, 15 }, forecast.Select(w => (int)w.m_timeOffset));
        Assert.Equal("72", StreamBattle.Fahrenheit(forecast[0].m_airTemperature).ToString("0"));
        // A sample of another session is left out.
        session.m_weatherForecastSamples[1].m_sessionType = 16;
        Assert.Equal(new[] { 10, 15, 30 }, StreamBattle.Forecast(session, 3).Select(w => (int)w.m_timeOffset));
    }
}
