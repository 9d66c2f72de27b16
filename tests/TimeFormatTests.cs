using TeamTelemetry_F1_2023;
using Xunit;

public class TimeFormatTests
{
    [Fact]
    public void LapTimeRoundsToMillisecondsAndCarriesIntoMinutes()
    {
        Assert.Equal("1:23.456", LapTimeFormat.Lap(83.4561));
        Assert.Equal("1:00.000", LapTimeFormat.Lap(59.9996));
    }

    [Fact]
    public void SectorSwitchesToMinutesFromOneMinuteOnlyInSectorForm()
    {
        Assert.Equal("23.456", LapTimeFormat.Sector(23.456));
        Assert.Equal("1:02.345", LapTimeFormat.Sector(62.345));
        Assert.Equal("62.345", LapTimeFormat.Seconds(62.345));
    }

    [Fact]
    public void DeltasCarryTheirSign()
    {
        Assert.Equal("-0.350", LapTimeFormat.Delta(-0.35));
        Assert.Equal("+1:15.500", LapTimeFormat.DeltaComplex(75.5));
        Assert.Equal("-1:15.500", LapTimeFormat.DeltaComplex(-75.5));
    }

    [Fact]
    public void RaceAndSessionTimesShowHours()
    {
        Assert.Equal("1:23:45.500", LapTimeFormat.Finish(5025.5));
        Assert.Equal("02:05", LapTimeFormat.Remaining(125));
        Assert.Equal("1:02:05", LapTimeFormat.Remaining(3725));
    }

    [Fact]
    public void ParseReadsFormattedTimesBackAndEmptyAsNoLap()
    {
        Assert.Equal(83.456, LapTimeFormat.Parse(LapTimeFormat.Lap(83.456)), 3);
        Assert.Equal(-75.5, LapTimeFormat.Parse(LapTimeFormat.DeltaComplex(-75.5)), 3);
        Assert.Equal(0, LapTimeFormat.Parse(null));
    }

    [Fact]
    public void DateReordersTimestampAndKeepsShortText()
    {
        Assert.Equal("31.12.2023", LapTimeFormat.Date("20231231143000"));
        Assert.Equal("2023", LapTimeFormat.Date("2023"));
    }
}
