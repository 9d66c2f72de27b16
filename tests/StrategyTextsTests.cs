using System.Linq;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;

/// <summary>
/// The analysis window's Strategy, Statistic and RacePrep values computed from the stand-in race's
/// decoded packets.
/// </summary>
public class StrategyTextsTests
{
    private static readonly PacketHeader[] Race = new StandInRace(7).Frames().SelectMany(f => f).Select(TelemetryPackets.Decode).ToArray();

    private static string Name(int car) => car < 22 ? Race.OfType<PacketParticipantsData>().Last().m_participants[car].m_name : "";

    [Fact]
    public void EventsGiveRadioAndEngineerMessages()
    {
        var events = Race.OfType<PacketEventData>().ToArray();
        var messages = events.Select(e => StrategyTexts.Message(e, Name)).Where(m => m != null).ToList();
        Assert.Equal("Session started", messages[0]);
        Assert.Equal("Lights out", messages[1]);
        Assert.Contains("Fastest lap: HAMILTON 1:28.400", messages);
        Assert.Contains("ALONSO: Time penalty 5 s - Corner cutting gained time", messages);
        Assert.Contains("Speed trap: ALONSO 315.0 km/h, fastest of the session", messages);
        Assert.Equal("Session ended", messages[^1]);
        // Start lights, button presses and the speed traps that are not the session's fastest give none.
        Assert.Equal(events.Length - events.Count(e => e.m_eventStringCode is "STLG" or "BUTN") - events.Count(e => e.m_eventStringCode == "SPTP" && e.m_isOverallFastestInSession == 0), messages.Count);
        var penalty = events.First(e => e.m_eventStringCode == "PENA");
        Assert.False(StrategyTexts.ConcernsCar(penalty, 0));
        Assert.True(StrategyTexts.ConcernsCar(penalty, 5));
        Assert.True(StrategyTexts.ConcernsCar(events.First(e => e.m_eventStringCode == "DRSE"), 0));
        Assert.All(events.Where(e => e.m_eventStringCode == "OVTK"), e => Assert.Equal(e.m_overtakingVehicleIdx == 0 || e.m_beingOvertakenVehicleIdx == 0, StrategyTexts.ConcernsCar(e, 0)));
        Assert.False(StrategyTexts.IsWarning(penalty));
        Assert.True(StrategyTexts.IsWarning(new PacketEventData { m_eventStringCode = "PENA", m_penaltyType = 5 }));
    }

    [Fact]
    public void ForecastGivesNowTheComingSamplesAndTheRace()
    {
        var s = Race.OfType<PacketSessionData>().Last();
        Assert.Equal(10, StrategyTexts.RainNow(s));
        Assert.Equal(new[] { 5, 10, 15, 30, 45, 60 }, StrategyTexts.Ahead(s).Select(w => (int)w.m_timeOffset));
        var weekend = StrategyTexts.WeekendForecast(s);
        Assert.Empty(weekend.sessions);
        Assert.Equal(new[] { 0, 5, 10, 15, 30, 45, 60 }, weekend.race.Select(w => (int)w.m_timeOffset));
    }

    [Fact]
    public void WeekendForecastKeepsFourSessionsOfThreeAndNineRaceSamples()
    {
        byte[] types = { 1, 1, 1, 1, 2, 15, 5, 6, 7, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 3 };
        var s = new PacketSessionData { m_sessionType = 1, m_numWeatherForecastSamples = (byte)(types.Length - 1) };
        for (int k = 0; k < types.Length; k++)
            s.m_weatherForecastSamples[k] = new WeatherForecastSample { m_sessionType = types[k], m_timeOffset = (byte)k };
        var weekend = StrategyTexts.WeekendForecast(s);
        Assert.Equal(new byte[] { 1, 2, 5, 6 }, weekend.sessions.Select(g => g.session));
        Assert.Equal(new[] { 0, 1, 2 }, weekend.sessions[0].samples.Select(w => (int)w.m_timeOffset));
        Assert.Equal(9, weekend.race.Length);
        Assert.Equal(new[] { 1, 2, 3 }, StrategyTexts.Ahead(s).Select(w => (int)w.m_timeOffset));
        Assert.Equal(-1, StrategyTexts.RainNow(new PacketSessionData()));
    }

    [Fact]
    public void SessionOptionsAreNamed()
    {
        string[] texts = StrategyTexts.SessionSettings(Race.OfType<PacketSessionData>().Last());
        Assert.Equal(18, texts.Length);
        Assert.Equal(("Tyre Temperature: Surface & Carcass", "Recovery Mode: None", "Unsafe Pit Release: Off", "Collisions: Player-to-Player Off"), (texts[0], texts[1], texts[4], texts[8]));
        Assert.Equal(("Corner Cutting Stringency: Strict", "Formation Lap: On", "Race Starts: Assisted"), (texts[13], texts[14], texts[17]));
        Assert.Equal("Car Damage: 9", StrategyTexts.SessionSettings(new PacketSessionData { m_carDamage = 9 })[6]);
    }

    [Fact]
    public void StandInStartGivesLightsAndStartFigures()
    {
        var start = new RaceStart();
        int mostLights = 0;
        foreach (var p in Race)
        {
            if (p is PacketEventData e)
                start.Event(e);
            if (p is PacketCarTelemetryData t)
                start.Telemetry(t);
            mostLights = System.Math.Max(mostLights, start.Lights);
        }
        Assert.Equal(5, mostLights);
        Assert.Equal((0, true, 7000f, 100f, 0f), (start.Lights, start.LightsOut, start.Rpm, start.Throttle, start.ReactionTime));
    }

    [Fact]
    public void StartFiguresFollowTheCarUntilLightsOutAndReactionWaitsForTheThrottle()
    {
        PacketCarTelemetryData Sample(float time, ushort rpm, float throttle)
        {
            var t = new PacketCarTelemetryData { m_sessionTime = time };
            t.m_carTelemetryData[0] = new CarTelemetryData { m_engineRPM = rpm, m_throttle = throttle };
            return t;
        }
        var start = new RaceStart();
        start.Event(new PacketEventData { m_eventStringCode = "STLG", m_numLights = 3 });
        start.Telemetry(Sample(9.5f, 9000, 0.4f));
        Assert.Equal((3, 9000f, 40f, -1f), (start.Lights, start.Rpm, start.Throttle, start.ReactionTime));
        start.Event(new PacketEventData { m_eventStringCode = "LGOT", m_sessionTime = 10 });
        start.Telemetry(Sample(10.25f, 8000, 0));
        start.Telemetry(Sample(10.5f, 12000, 1));
        Assert.Equal((0, 8000f, 0f, 0.5f), (start.Lights, start.Rpm, start.Throttle, start.ReactionTime));
        // A new start sequence follows the car again.
        start.Event(new PacketEventData { m_eventStringCode = "STLG", m_numLights = 1 });
        start.Telemetry(Sample(20, 11000, 0.5f));
        Assert.Equal((false, 11000f), (start.LightsOut, start.Rpm));
    }
}
