using System.Collections.Generic;
using System.Linq;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;

public class RivalCompareTests
{
    private static readonly string[] ResultNames = { "Invalid", "Inactive", "Active", "Finished", "DNF", "DSQ", "Not Classified", "Retired" };

    private static List<PacketHeader> Race() => new StandInRace(42).Frames().SelectMany(f => f).Select(TelemetryPackets.Decode).ToList();

    [Fact]
    public void IntervalPutsTheRivalsInRaceOrderAroundThePlayer()
    {
        int n = 0;
        foreach (var l in Race().OfType<PacketLapData>())
        {
            var cars = l.m_lapData.Take(StandInRace.Cars).ToArray();
            if (cars.Any(d => d.m_resultStatus != 2) || cars.All(d => d.m_deltaToRaceLeaderInMS == 0))
                continue;
            for (int c = 1; c < StandInRace.Cars; c++)
                Assert.True(cars[c].m_carPosition > cars[0].m_carPosition ? RivalCompare.Interval(cars[0], cars[c]) >= 0 : RivalCompare.Interval(cars[0], cars[c]) <= 0);
            n++;
        }
        Assert.True(n > 100);
    }

    [Fact]
    public void StatusGivesResultThenPitThenDriverStatus()
    {
        var states = Race().OfType<PacketLapData>().SelectMany(l => l.m_lapData.Take(StandInRace.Cars).Select((d, c) => (c, RivalCompare.Status(d, ResultNames)))).Distinct().ToList();
        // Cars 3 and 4 drive through the pit lane; every car finishes.
        Assert.Equal(new[] { "Finished", "In Pit Area", "On Track" }, states.Where(s => s.c == 3).Select(s => s.Item2).Order());
        Assert.Equal(new[] { "Finished", "On Track" }, states.Where(s => s.c == 0).Select(s => s.Item2).Order());
        Assert.Equal("Pitting", RivalCompare.Status(new LapData { m_resultStatus = 2, m_pitStatus = 1, m_driverStatus = 2 }, ResultNames));
        Assert.Equal("Out Lap", RivalCompare.Status(new LapData { m_resultStatus = 2, m_driverStatus = 3 }, ResultNames));
    }

    [Fact]
    public void WheelValuesAverageOverTheRunningLapOnly()
    {
        // As the receiver does: each telemetry sample counts for the lap the last lap data names
        // (surface temperatures: in the stand-in race they change within a lap).
        var average = new LapAverage();
        var samples = new List<(int lap, byte[] temps)>();
        byte lap = 0;
        foreach (var p in Race())
        {
            if (p is PacketLapData l)
                lap = l.m_lapData[2].m_currentLapNum;
            if (p is PacketCarTelemetryData t)
            {
                average.Add(2, lap, t.m_carTelemetryData[2].m_tyresSurfaceTemperature);
                samples.Add((lap, t.m_carTelemetryData[2].m_tyresSurfaceTemperature));
            }
        }
        var lastLap = samples.Where(s => s.lap == lap).ToList();
        Assert.True(lastLap.Count < samples.Count);
        for (int wheel = 0; wheel < 4; wheel++)
            Assert.Equal(lastLap.Average(s => s.temps[wheel]), average.Average(2, wheel), 6);
        Assert.Equal(0, average.Average(3, 0));
    }

    [Fact]
    public void LapBackCountsFromTheLastCompletedLapAndGivesNoLapBeforeTheFirst()
    {
        var times = new double[23, 256];
        times[1, 1] = 90.5;
        times[1, 2] = 89.25;
        Assert.Equal(89.25, RivalCompare.LapBack(times, 1, 2, 0));
        Assert.Equal(90.5, RivalCompare.LapBack(times, 1, 2, 1));
        Assert.Equal(0, RivalCompare.LapBack(times, 1, 2, 2));
        Assert.Equal(0, RivalCompare.LapBack(times, 1, 0, 2));
    }
}
