using System;
using System.Linq;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;

public class WidgetTests
{
    /// <summary>
    /// The stand-in race decoded to the player's lap 3, where car 1 has passed the player.
    /// </summary>
    private static (PacketLapData lap, PacketSessionHistoryData[] history, PacketCarDamageData damage, PacketCarStatusData status) Lap3()
    {
        var history = new PacketSessionHistoryData[22];
        PacketLapData lap = null;
        PacketCarDamageData damage = null;
        PacketCarStatusData status = null;
        foreach (var packet in new StandInRace(7).Frames().SelectMany(f => f).Select(TelemetryPackets.Decode))
        {
            if (packet is PacketSessionHistoryData h)
                history[h.m_carIdx] = h;
            damage = packet as PacketCarDamageData ?? damage;
            status = packet as PacketCarStatusData ?? status;
            if (packet is PacketLapData l && (lap = l).m_lapData[0].m_currentLapNum == 3)
                break;
        }
        return (lap, history, damage, status);
    }

    [Fact]
    public void SideTableCyclesThroughTheTickedValuesOfEachCar()
    {
        Assert.Equal(Enum.GetValues<SideTable.Info>(), SideTable.Cycle(false, true, true, true, true, true));
        Assert.Equal(new[] { SideTable.Info.Difference, SideTable.Info.TyreWear }, SideTable.Cycle(false, false, true, false, false, false));
        Assert.Empty(SideTable.Cycle(true, true, true, true, true, true));
        Assert.Equal(("Gap", "Interval", "Stops"), (SideTable.Title(SideTable.Info.Difference, false), SideTable.Title(SideTable.Info.Difference, true), SideTable.Title(SideTable.Info.Stops, true)));

        var (lap, history, damage, status) = Lap3();
        var rows = LiveTiming.Rows(lap, history, 0, 15, true, false);
        string Text(SideTable.Info info, int car) => SideTable.Text(info, rows.Single(r => r.Car == car), damage, status, 2, double.NaN, "laps");
        // Car 1 started second and leads, the player lost the lead, car 2 holds third.
        Assert.Equal(new[] { "+1", "-1", "0" }, new[] { 1, 0, 2 }.Select(c => Text(SideTable.Info.PositionChange, c)));
        Assert.Equal(LapTimeFormat.DeltaComplex(lap.m_lapData[2].m_deltaToCarInFrontInMS / 1000.0), Text(SideTable.Info.Difference, 2));
        Assert.Equal(("1:29.200", "1", "+5s", "2 laps"), (Text(SideTable.Info.LastLap, 0), Text(SideTable.Info.Stops, 3), Text(SideTable.Info.Penalty, 5), Text(SideTable.Info.TyreWear, 1)));
        // Outside a race the grid says nothing of places gained.
        Assert.All(LiveTiming.Rows(lap, history, 0, 10, false, false), r => Assert.Equal("", r.PositionChange));
    }

    [Fact]
    public void TyreWearIsTheWorstWheelTheAgeOrTheEstimateFromTheAge()
    {
        var (_, _, damage, status) = Lap3();
        Assert.Equal("13%", SideTable.TyreWear(1, damage, status, 1, 2.5, "laps"));
        Assert.Equal("2 laps", SideTable.TyreWear(2, damage, status, 1, 2.5, "laps"));
        Assert.Equal("~5%", SideTable.TyreWear(3, damage, status, 1, 2.5, "laps"));
        Assert.Equal("", SideTable.TyreWear(3, damage, status, 1, double.NaN, "laps"));
        Assert.Equal("", SideTable.TyreWear(1, null, status, 1, 2.5, "laps"));
    }

    [Fact]
    public void ClockShowsTheGameTimeOfDayOrTheComputersAndTheGearItsLetter()
    {
        var now = new DateTime(2024, 5, 1, 9, 3, 7);
        Assert.Equal(("14:05", "09:03:07", ""), (LapTimeFormat.Clock(0, 845, now), LapTimeFormat.Clock(1, 845, now), LapTimeFormat.Clock(0, null, now)));
        Assert.Equal(("R", "N", "7"), (VehicleLive.Gear(-1), VehicleLive.Gear(0), VehicleLive.Gear(7)));
    }
}
