using System;
using System.Linq;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;

public class LiveTimingTests
{
    /// <summary>
    /// Decodes the stand-in race up to the first lap data for which stop holds (or to its end),
    /// keeping each car's last session history as the receiver does.
    /// </summary>
    private static (PacketLapData lap, PacketSessionHistoryData[] history) Race(Func<PacketLapData, PacketSessionHistoryData[], bool> stop)
    {
        var history = new PacketSessionHistoryData[22];
        PacketLapData lap = null;
        foreach (var packet in new StandInRace(7).Frames().SelectMany(f => f).Select(TelemetryPackets.Decode))
        {
            if (packet is PacketSessionHistoryData h)
                history[h.m_carIdx] = h;
            if (packet is PacketLapData l && stop(lap = l, history))
                break;
        }
        return (lap, history);
    }

    [Fact]
    public void RaceRowsFollowTheStandInRace()
    {
        var (lap, history) = Race((l, h) => false);
        var gap = LiveTiming.Rows(lap, history, 0, 15, false, false);
        var interval = LiveTiming.Rows(lap, history, 0, 15, true, false);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, gap.Select(r => r.Car));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, gap.Select(r => r.Grid));
        Assert.Equal(("1:28.300", "1:28.300", TimingColor.SessionBest, ""), (gap[0].LastLap, gap[0].BestLap, gap[0].BestLapColor, gap[0].Diff));
        Assert.Equal(("1:28.400", TimingColor.Normal, "+1.300", TimingColor.Slower), (gap[1].BestLap, gap[1].BestLapColor, gap[1].LastLapDelta, gap[1].LastLapDeltaColor));
        foreach (int p in new[] { 1, 2, 5 })
        {
            LapData d = lap.m_lapData[gap[p].Car];
            Assert.Equal(LapTimeFormat.DeltaComplex(d.m_deltaToRaceLeaderInMS / 1000.0), gap[p].Diff);
            Assert.Equal(LapTimeFormat.DeltaComplex(d.m_deltaToCarInFrontInMS / 1000.0), interval[p].Diff);
        }
        Assert.NotEqual(gap[2].Diff, interval[2].Diff);
        Assert.Equal(("1", "0", "1 (3)", "+5s"), (gap[3].Pit, gap[0].Pit, gap[5].Warnings, gap[5].Penalty));
        // Car 3 stopped after lap 1 for hards; car 0 runs its mediums to the end.
        Assert.Equal(new[] { (16, 1, 1), (18, 2, 4) }, gap[3].Stints.Select(s => (s.Visual, s.FirstLap, s.LastLap)));
        Assert.Equal(new[] { (17, 1, 4) }, gap[0].Stints.Select(s => (s.Visual, s.FirstLap, s.LastLap)));
        Assert.Equal(6, LiveTiming.CarsOnTrack(lap, 6));
    }

    [Fact]
    public void BestLapListIsSortedByBestLapAndKeepsRacePositions()
    {
        // On lap 3 the player passes car 1, whose lap 1 (88.400 s) is still the session's best.
        var (lap, history) = Race((l, h) => l.m_lapData[0].m_currentLapNum == 3 && l.m_lapData[0].m_carPosition == 1);
        var best = LiveTiming.BestLaps(LiveTiming.Rows(lap, history, 0, 15, false, false));
        Assert.Equal(new[] { 1, 0, 2, 3, 4, 5 }, best.Select(r => r.Car));
        Assert.Equal(new[] { 2, 1, 3, 4, 5, 6 }, best.Select(r => r.Position));
        Assert.Equal(("", TimingColor.SessionBest, "+0.200", TimingColor.Normal), (best[0].BestDiff, best[0].BestLapColor, best[1].BestDiff, best[1].BestLapColor));
        Assert.Equal(new[] { TimingColor.SessionBest, TimingColor.SessionBest, TimingColor.SessionBest }, best[0].BestSectorColors);
        Assert.Equal("26.520", best[0].BestSectors[0]);
    }

    [Fact]
    public void SectorsShowTheLatestTimeOfEachColouredOnlyWithLiveColours()
    {
        // The player has just passed sector 1 of lap 2.
        var (lap, history) = Race((l, h) => l.m_lapData[0].m_currentLapNum == 2 && l.m_lapData[0].m_sector == 1);
        var rows = LiveTiming.Rows(lap, history, 0, 15, false, true);
        TimingRow player = rows.Single(r => r.Car == 0), car1 = rows.Single(r => r.Car == 1);
        // Sector 1 of the running lap, sectors 2 and 3 of lap 1 (88.600 s).
        Assert.Equal(new[] { "26.760", "31.009", "31.011" }, player.Sectors);
        Assert.Equal(new[] { TimingColor.Normal, TimingColor.PersonalBest, TimingColor.PersonalBest }, player.SectorColors);
        Assert.Equal(TimingColor.SessionBest, car1.SectorColors[1]);
        Assert.All(LiveTiming.Rows(lap, history, 0, 15, false, false), r => Assert.All(r.SectorColors, c => Assert.Equal(TimingColor.Normal, c)));
    }

    [Fact]
    public void OutsideARaceTheDifferenceIsTheBestLapToTheFastestOrTheCarAhead()
    {
        var (lap, history) = Race((l, h) => false);
        var gap = LiveTiming.Rows(lap, history, 0, 5, false, false);
        var interval = LiveTiming.Rows(lap, history, 0, 5, true, false);
        Assert.Equal(new[] { "", "+0.100", "+0.500" }, gap.Take(3).Select(r => r.Diff));
        Assert.Equal(new[] { "", "+0.100", "+0.400" }, interval.Take(3).Select(r => r.Diff));
    }

    [Fact]
    public void DriverStatusIsTheStateOnTrackWhileActiveElseTheResult()
    {
        string[] results = { "Invalid", "Inactive", "Active", "Finished", "DNF" };
        Assert.Equal(new[] { "In Garage", "Flying Lap", "In Lap", "Out Lap", "On Track" }, Enumerable.Range(0, 5).Select(s => LiveTiming.DriverStatus((byte)s, 2, results)));
        Assert.Equal(("Finished", "DNF", "-"), (LiveTiming.DriverStatus(4, 3, results), LiveTiming.DriverStatus(0, 4, results), LiveTiming.DriverStatus(0, 9, results)));
        // The Rival tab's status out of the pit lane is the same text.
        Assert.Equal("In Garage", RivalCompare.Status(new LapData { m_resultStatus = 2, m_driverStatus = 0 }, results));
    }

    [Fact]
    public void FinalClassificationPositionsLeadToTheCarsThatFinishedThere()
    {
        // A full grid finishing in reverse car order: position p is car 22 - p, so position 22
        // (one past the cars' arrays) is car 0, and no position reads a car index of 22.
        var fc = new PacketFinalClassificationData { m_numCars = 22 };
        for (int car = 0; car < 22; car++)
            fc.m_classificationData[car].m_position = (byte)(22 - car);
        int[] cars = LiveTiming.CarsByPosition(fc);
        Assert.Equal(23, cars.Length);
        Assert.Equal(Enumerable.Range(1, 22).Select(p => 22 - p), cars.Skip(1));
        // Slots past m_numCars and positions outside 1..22 are not the classification's.
        fc.m_numCars = 20;
        fc.m_classificationData[0].m_position = 0;
        fc.m_classificationData[1].m_position = 23;
        cars = LiveTiming.CarsByPosition(fc);
        Assert.Equal(new[] { 0, 0 }.Concat(Enumerable.Range(3, 18).Select(p => 22 - p)).Concat(new[] { 0, 0 }), cars.Skip(1));
    }
}
