using System;
using System.Linq;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;
using static TeamTelemetry_F1_2023.VehicleLive;

public class VehicleLiveTests
{
    /// <summary>
    /// The stand-in race's datagrams, each changed by edit before it is decoded, fed to live;
    /// returns the laps Apply reports completed.
    /// </summary>
    private static int[] Race(VehicleLive live, ulong uid, Action<byte[]> edit = null)
    {
        return new StandInRace(uid).Frames().SelectMany(f => f).Select(b =>
        {
            edit?.Invoke(b);
            return live.Apply(TelemetryPackets.Decode(b));
        }).Where(lap => lap > 0).ToArray();
    }

    [Fact]
    public void StandInRaceGivesThePlayersLapsFuelWearTemperaturesAndBest()
    {
        var live = new VehicleLive();
        Assert.Equal(new[] { 1, 2, 3 }, Race(live, 7));
        // The stand-in burns 1.6 kg a lap; its wheels wear 5, 5, 6 and 6.5 % a lap (RL, RR, FL,
        // FR), read every 5 s; the FL inner temperature is 98 °C throughout.
        Assert.All(new[] { 1, 2, 3 }, lap => Assert.Equal(1.6, live.FuelUsed(lap), 1));
        Assert.Equal(1.6, live.FuelAverage(), 1);
        Assert.All(new[] { 2, 3 }, lap => Assert.InRange(live.WearOfLap(lap), 6.0, 7.0));
        Assert.InRange(live.StintWearPerLap(), 6.0, 7.0);
        Assert.Equal(98, live.TyreTempAverage(1, Wheels[0]));
        Assert.Equal(17, live.Compound[3]);
        // Best race lap of car 0 is its third, 88.3 s, on the medium (visual 17).
        Assert.Equal((88300u, (byte)17), (live.WeekendBestMs[15], live.WeekendBestTyre[15]));
        double wear = live.WearAt(3);
        Assert.Equal((int)Math.Floor((50 - wear) / live.StintWearPerLap()), LapsToGo(wear, live.StintWearPerLap(), 50));
    }

    [Fact]
    public void WeekendBestsStayOverTheWeekendsSessionsAndClearWithANewWeekend()
    {
        var live = new VehicleLive();
        Race(live, 1);
        // The same weekend's qualifying (session type 5 at byte 35 of the session packet).
        Race(live, 2, b => { if (b[6] == 1) b[35] = 5; });
        Assert.Equal(88300u, live.WeekendBestMs[15]);
        Assert.Equal(88300u, live.WeekendBestMs[5]);
        // Another weekend (link id at byte 674).
        Race(live, 3, b => { if (b[6] == 1) { b[35] = 5; b[674] = 9; } });
        Assert.Equal(0u, live.WeekendBestMs[15]);
        Assert.Equal(88300u, live.WeekendBestMs[5]);
    }

    [Fact]
    public void NewTyresEndTheStintAndALapWithoutReadingsHasNoFuelOrWear()
    {
        var live = new VehicleLive();
        Race(live, 4);
        // New tyres during lap 2: a wheel ends it less worn than it started.
        live.WearEnd[2, 1] = 0.5;
        Assert.True(double.IsNaN(live.WearOfLap(2)));
        Assert.Equal(live.WearOfLap(3), live.StintWearPerLap());
        Assert.True(double.IsNaN(live.FuelUsed(5)));
        Assert.True(double.IsNaN(live.WearOfLap(5)));
        Assert.Equal(-1, LapsToGo(10, double.NaN, 50));
        Assert.Equal(-1, LapsToGo(10, 2, 0));
        Assert.Equal(0, LapsToGo(60, 2, 50));
    }

    [Fact]
    public void PitWindowClosesWithTheLastLapTheTyresRunAndOpensTheLapThresholdBefore()
    {
        Assert.Equal((12, 15), TyrePitWindow(10, 5, 3));
        Assert.Equal((10, 12), TyrePitWindow(10, 2, 3));
        Assert.Null(TyrePitWindow(10, -1, 3));
    }

    [Fact]
    public void ColourRules()
    {
        Assert.Equal(Level.Cold, TempLevel(79, 80, 100));
        Assert.Equal(Level.Good, TempLevel(100, 80, 100));
        Assert.Equal(Level.Hot, TempLevel(101, 80, 100));
        // Inters and wets have no window; a missing reading has no colour.
        Assert.Equal(Level.None, TempLevel(90, 0, 0));
        Assert.Equal(Level.None, TempLevel(0, 80, 100));
        Assert.Equal(Level.Good, WearLevel(24.9));
        Assert.Equal(Level.Caution, WearLevel(25));
        Assert.Equal(Level.Warm, WearLevel(74));
        Assert.Equal(Level.Hot, WearLevel(75));
        Assert.Equal(Level.Hot, WearLevel(30, 30));
        Assert.Equal(Level.None, WearLevel(double.NaN));
        // A safety car period outranks the car's flag.
        Assert.Equal(("Virtual Safety Car", Level.Caution), TrackTile(2, 1));
        Assert.Equal(("Blue Flag", Level.Cold), TrackTile(0, 2));
        Assert.Equal(("-", Level.None), TrackTile(0, -1));
    }

    [Fact]
    public void TemperatureTrendFollowsTheSessionsNextForecastSample()
    {
        var b = new StandInRace(5).Frames().SelectMany(f => f).First(p => p[6] == 1);
        var s = (PacketSessionData)TelemetryPackets.Decode(b);
        Assert.Equal(0, Trend(s, true));
        // The sample 5 minutes on (sample 1) gets a warmer track; the one now (sample 0) is skipped.
        b[156 + 8 + 3] = 35;
        b[156 + 3] = 20;
        Assert.Equal(1, Trend((PacketSessionData)TelemetryPackets.Decode(b), false));
        b[156 + 8 + 5] = 10;
        Assert.Equal(-1, Trend((PacketSessionData)TelemetryPackets.Decode(b), true));
    }

    [Fact]
    public void KpiAveragesEachCarsCompletedLapsAndPicksTheBestByItsDirection()
    {
        var perLap = new double[3, 4];
        perLap[0, 1] = 60; perLap[0, 2] = 70; perLap[0, 3] = 99;
        perLap[1, 1] = 50;
        perLap[2, 1] = 80;
        var lapsDone = new[] { 2, 1, 0 };
        Assert.Equal((65.0, 57.5, 65.0, 3), Kpi(perLap, lapsDone, 0, true));
        Assert.Equal(50, Kpi(perLap, lapsDone, 0, false).best);
        Assert.True(double.IsNaN(Kpi(perLap, lapsDone, 2, true).personal));
    }
}
