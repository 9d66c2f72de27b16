using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GameSender;
using Newtonsoft.Json;
using TeamTelemetry_F1_2023;
using Xunit;

/// <summary>
/// The recording of the stand-in race (player car 0, Silverstone, a 3-lap race), read back as the
/// program's readers read it.
/// </summary>
public class RecordingTests : IDisposable
{
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    private static readonly Dictionary<int, string> Tracks = new() { [7] = "Silverstone", [22] = "Silverstone Short", [10] = "Spa" };

    private readonly List<RecordedLap> laps = new();
    private readonly List<(int track, List<string> lines)> boxes = new();
    private readonly List<RecordedSession> sessions = new();
    private readonly string dir = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Feeds the decoded stand-in race (changed or filtered by the caller) to a recorder with the
    /// program's names for the ids the race uses.
    /// </summary>
    private List<PacketHeader> Record(Func<PacketHeader, bool> keep = null)
    {
        var names = new string[256];
        names[3] = "FW46";
        var recorder = new LapRecorder
        {
            Tracks = Tracks, Cars = names, Teams = names, TyreLong = Enumerable.Repeat("", 23).ToArray(), TyreCompound = Enumerable.Repeat("", 23).ToArray(),
            FuelMix = new[] { "Lean", "Standard", "Rich", "Max" }, Sessions = Enumerable.Repeat("", 15).Append("R").ToArray(),
            Weather = new[] { "Clear", "Light Cloud" }, ResultStatus = new[] { "Invalid", "Inactive", "Active", "Finished" },
            LapCompleted = laps.Add, PitLaneDriven = (t, l) => boxes.Add((t, l)), SessionFinished = sessions.Add
        };
        recorder.TyreLong[17] = "Medium";
        recorder.TyreCompound[19] = "C2";
        var packets = new StandInRace(42).Frames().SelectMany(f => f).Select(TelemetryPackets.Decode).Where(p => keep == null || keep(p)).ToList();
        packets.ForEach(recorder.Add);
        return packets;
    }

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        Directory.Delete(dir, true);
    }

    private SQLiteConnection Database(string table, IEnumerable<object[]> rows)
    {
        string file = Path.Combine(dir, "test.db");
        using (var conn = new SQLiteConnection("Data Source =" + file + ";Version=3;New=True;"))
        {
            conn.Open();
            new SQLiteCommand(LapRecorder.CreateTables, conn).ExecuteNonQuery();
        }
        foreach (object[] row in rows)
            LapRecorder.Insert(file, table, row);
        var read = new SQLiteConnection("Data Source =" + file + ";Version=3;");
        read.Open();
        return read;
    }

    [Fact]
    public void LapRowsHoldWhatTheDatabaseWindowLapListsAndHallOfFameRead()
    {
        Record();
        Assert.Equal(new[] { 1, 2, 3 }, laps.Select(l => l.Lap));
        using var conn = Database("Database", laps.Select(l => l.DatabaseRow(Path.Combine(dir, l.FileName), "Setup_1")));
        // The lap list of the analysis window: the session's laps on the track, ids bound as text.
        var cmd = new SQLiteCommand("SELECT * FROM database WHERE SessionId=@sessionId AND Track = @track;", conn);
        cmd.Parameters.AddWithValue("@sessionId", "3");
        cmd.Parameters.AddWithValue("@track", "Silverstone");
        using var r = cmd.ExecuteReader();
        var rows = new List<object[]>();
        while (r.Read())
        {
            Assert.Matches(@"^\d{12}$", r.GetString(1));
            Assert.Matches(@"^\d{6}$", r.GetString(2));
            Assert.Equal(("Silverstone", 1, 15, "0", "False", 17, "FW46", "Standard", "Setup_1", "False", 24, 0, 2L, 3L),
                (r.GetString(3), r.GetInt16(4), r.GetInt16(5), r.GetString(11), r.GetString(12), r.GetInt16(13), r.GetString(15), r.GetString(19),
                 r.GetString(21), r.GetString(28), r.GetInt16(29), r.GetInt16(30), r.GetInt64(32), r.GetInt64(33)));
            Assert.EndsWith("_Silverstone.csv", r.GetString(10));
            Assert.Equal(r.GetDouble(6), r.GetDouble(7) + r.GetDouble(8) + r.GetDouble(9), 6);
            Assert.InRange(r.GetDouble(26), 1.5, 1.7);
            Assert.InRange(r.GetDouble(27), 4, 8);
            Assert.InRange(int.Parse(r.GetString(25)), 300, 320);
            Assert.Equal(r.GetDouble(40), r.GetDouble(41));
            // The other columns the Database window and the race preparation read, by their type.
            _ = (r.GetDouble(14), r.GetDouble(16), r.GetDouble(17), r.GetDouble(18), int.Parse(r.GetString(20)), r.GetDouble(22), r.GetDouble(23), r.GetDouble(24), r.GetString(37));
            Assert.True(r.GetDouble(39) > r.GetDouble(38));
            rows.Add(new object[] { r.GetDouble(6), r.GetDouble(7), r.GetInt32(43), r.GetInt64(47) });
        }
        Assert.Equal(new object[] { 88.6, 26.58, 0, 1L }, rows[0]);
        // Weekend best less the lap: the pit-stop scenario plots -delta > 0 as the time lost.
        Assert.Equal(new object[] { 89.2, 26.76, -600, 2L }, rows[1]);
        Assert.Equal(new object[] { 88.3, 26.49, 0, 3L }, rows[2]);
    }

    /// <summary>
    /// Reads a measurement file as LoadMeasurement does: the version, the track from the file
    /// name, the header lines by position, then rows of 51 numbers.
    /// </summary>
    [Fact]
    public void MeasurementFileReadsBackAsLoadMeasurementParsesIt()
    {
        Record();
        RecordedLap lap = laps[1];
        string file = Path.Combine(dir, lap.FileName);
        lap.SaveMeasurement(file, "new wing\r\nlevel", true);
        Assert.False(File.Exists(file));
        using var gz = new StreamReader(new GZipStream(File.OpenRead(file + ".gz"), CompressionMode.Decompress));
        var fields = gz.ReadToEnd().Split(Environment.NewLine).SkipLast(1).Select(l => l.Split(';')).ToList();
        Assert.Equal(new[] { "Measurement Format", "V4.1" }, fields[0]);
        string trackName = "";
        foreach (var item in Tracks)
            if (file.IndexOf(item.Value) > 0)
                trackName = file.Substring(file.IndexOf(item.Value), file.LastIndexOf('.') - file.IndexOf(item.Value));
        Assert.Equal(7, Tracks.First(t => t.Value == trackName).Key);
        Assert.Equal(new[] { "Silverstone", "Light Cloud", "22", "32", "FW46", "2", "1:29.200", "valid", "26.760", "31.219", "31.221", "Medium", "C2" },
            fields.Skip(1).Take(14).Where((f, i) => i != 1).Select(f => f[1]));
        Assert.Equal(new[] { 30, 28, 60, 55, 50 }, new[] { 16, 17, 18, 19, 20 }.Select(i => int.Parse(fields[i][1], Inv)));
        Assert.Equal(new[] { -3.0, -1.5, 0.05, 0.2 }, new[] { 21, 22, 23, 24 }.Select(i => double.Parse(fields[i][1], Inv)));
        Assert.Equal(new[] { 20, 10, 6, 5, 25, 60, 95, 55 }, Enumerable.Range(25, 8).Select(i => int.Parse(fields[i][1], Inv)));
        Assert.Equal(new[] { 25f, 25f, 22.5f, 22.5f }, Enumerable.Range(33, 4).Select(i => float.Parse(fields[i][1], Inv)));
        Assert.Equal(50, int.Parse(fields[38][1], Inv));
        Assert.Equal("new wing  level", fields[39][1]);
        var rows = fields.Skip(42).Select(f => f.Select(v => double.Parse(v, Inv)).ToArray()).ToList();
        Assert.Equal(lap.Samples.Count, rows.Count);
        Assert.All(rows, row => Assert.Equal(51, row.Length));
        // Distances stay on the lap and grow (the resampling indexes by metre); the lap time, the
        // sector position and the pedals run as the stand-in drives.
        Assert.True(rows.Zip(rows.Skip(1)).All(p => p.First[0] >= 0 && p.Second[0] >= p.First[0]));
        Assert.InRange(rows[^1][1], 88.5, 89.2);
        Assert.Equal(new[] { 0, 1, 2 }, rows.Select(row => (int)row[9]).Distinct());
        Assert.Equal(100, rows.Max(row => row[5]));
        Assert.Equal(21.5, rows[0][46]);
    }

    [Fact]
    public void CareerRowHoldsWhatTheCareerTabAndRacePreparationRead()
    {
        var result = Record().OfType<PacketFinalClassificationData>().Single().m_classificationData[0];
        var session = Assert.Single(sessions);
        using var conn = Database("Career", new[] { session.CareerRow() });
        var cmd = new SQLiteCommand("SELECT * FROM Career WHERE Track=@track AND FormulaType = @formulaType AND (SessionType >= 15 AND SessionType < 18);", conn);
        cmd.Parameters.AddWithValue("@track", "Silverstone");
        cmd.Parameters.AddWithValue("@formulaType", "0");
        using var r = cmd.ExecuteReader();
        Assert.True(r.Read());
        long.Parse(r["Date"].ToString());
        Assert.Equal((1L, 2L, 3L, 15, false, 0, "FW46", "Finished"),
            (r.GetInt64(2), r.GetInt64(3), r.GetInt64(4), r.GetInt16(5), r.GetBoolean(56), r.GetInt16(38), r.GetString(26), r.GetString(36)));
        Assert.Equal((result.m_position, result.m_gridPosition, 3, 0, 0, 0, result.m_points),
            ((byte)r.GetInt16(27), (byte)r.GetInt16(28), r.GetInt16(31), r.GetInt16(32), r.GetInt16(33), r.GetInt16(34), (byte)r.GetInt16(35)));
        Assert.Equal(result.m_bestLapTimeInMS / 1000.0, r.GetDouble(10));
        Assert.Equal(88.3, r.GetDouble(29));
        // Power unit wear after 3 laps (ICE, MGU-H, ES, CE, MGU-K, TC, gearbox), % as fractions.
        Assert.Equal(new[] { 0.08, 0.04, 0.05, 0.04, 0.04, 0.06, 0.09 }, new[] { 15, 16, 17, 18, 19, 20, 57 }.Select(r.GetDouble));
        Assert.InRange(r.GetDouble(22), 4, 8);
        Assert.Equal(new[] { 0.0, 0.0, 0.0, 0.0, 0.0 }, new[] { 21, 23, 24, 54, 55 }.Select(r.GetDouble));
        Assert.InRange(r.GetDouble(25), 1.5, 1.7);
        // The player passes car 1 once, in lap 3, and leads from there; at the start the stand-in
        // gives every car its speed at once.
        Assert.Equal((1, 1, 0.0), (r.GetInt16(39), r.GetInt16(41), r.GetDouble(47)));
        Assert.InRange(r.GetInt16(40), 1, 15);
        Assert.False(r.Read());
    }

    [Fact]
    public void ResultsAndExportFollowTheFinalClassification()
    {
        var fc = Record().OfType<PacketFinalClassificationData>().Single();
        var session = Assert.Single(sessions);
        var order = Enumerable.Range(0, StandInRace.Cars).OrderBy(i => fc.m_classificationData[i].m_position).ToList();
        // The final classification list and Stats' mode 3 take the car at each position so.
        Assert.Equal(order, LiveTiming.CarsByPosition(fc).Skip(1).Take(StandInRace.Cars));
        var results = JsonConvert.DeserializeObject<List<RacingHubResults>>(session.ResultsJson());
        Assert.Equal(Enumerable.Range(1, 6), results.Select(x => x.RacePosition));
        Assert.Equal(new[] { 25, 18, 15, 12, 10, 8 }, results.Select(x => x.Points));
        Assert.Equal("+ 0.000", results[0].Gap);
        Assert.All(results.Skip(1), x => Assert.StartsWith("+ ", x.Gap));
        Assert.Single(results, x => x.FastestLap);
        Assert.Equal(order.Select(i => (i == 0 ? 256 : new[] { 0, 7, 58, 9, 54, 3 }[i], fc.m_classificationData[i].m_numPitStops)),
            results.Select(x => (x.DriverID, (byte)x.RaceStops)));
        Assert.Equal("5 secs", results[order.IndexOf(5)].Penalties);
        var export = JsonConvert.DeserializeObject<JsonExport>(session.ExportJson());
        Assert.Equal(("Silverstone", 32), (export.SessionInfo.Track, export.SessionInfo.TrackTemperature));
        var names = new[] { "Player", "HAMILTON", "LECLERC", "VERSTAPPEN", "NORRIS", "ALONSO" };
        Assert.Equal(order.Select(i => names[i]), export.Driver.Select(d => d.Name));
    }

    /// <summary>
    /// Reads track and box files as LoadTrackSetup and MainWindow.LoadTrack do: distance, X and Z
    /// times 100 and the sector; the sector changes give the sector lengths.
    /// </summary>
    [Fact]
    public void TrackAndBoxFilesComeFromAWholeLapAndThePitLane()
    {
        Record();
        Assert.All(laps, l => Assert.True(l.Complete));
        var points = laps[0].TrackLines().Select(l => l.Replace(',', '.').Split(';').Select(v => Convert.ToDouble(v, Inv)).ToArray()).ToList();
        Assert.All(points, p => Assert.Equal(4, p.Length));
        Assert.InRange(points[0][0] / 100, 0, 100);
        Assert.InRange(points[^1][0] / 100, 4900, 5000);
        Assert.InRange(points.First(p => p[3] == 1)[0] / 100, 1500, 1600);
        Assert.InRange(points.First(p => p[3] == 2)[0] / 100, 3250, 3350);
        // The stand-in's track: at the line the car is at x = 5000 / 2pi, z = 0.
        Assert.Equal(5000 / (2 * Math.PI), points[0][1] / 100, 0);
        Assert.Equal(laps[0].Samples.Select(s => Math.Round(s[7] * 100)), points.Select(p => p[1]));
        // Cars 3 and 4 drive through the pit lane over the first 200 m of lap 2.
        Assert.Equal(2, boxes.Count);
        Assert.All(boxes, b => Assert.Equal(7, b.track));
        Assert.All(boxes.SelectMany(b => b.lines), l => Assert.InRange(Convert.ToDouble(l.Split(';')[0], Inv) / 100, 0, 200));
    }

    [Fact]
    public void LastLapCompletesWhenTheGameKeepsItsNumberAtTheFinish()
    {
        // The game may leave the lap number at the last lap when the car finishes.
        Record(p =>
        {
            if (p is PacketLapData l && l.m_lapData[0].m_currentLapNum > StandInRace.Laps)
                l.m_lapData[0].m_currentLapNum = StandInRace.Laps;
            return true;
        });
        Assert.Equal(new[] { 88.6, 89.2, 88.3 }, laps.Select(l => l.LapMs / 1000.0));
    }

    [Fact]
    public void SessionEndsOnceAtSendOrAtTheNextSessionAfterItsResult()
    {
        var next = new PacketHeader { m_sessionUID = 43, m_playerCarIndex = 0 };
        var recorder = new LapRecorder { SessionFinished = sessions.Add };
        void Feed(Func<PacketHeader, bool> keep)
        {
            foreach (var p in new StandInRace(42).Frames().SelectMany(f => f).Select(TelemetryPackets.Decode).Where(keep))
                recorder.Add(p);
            recorder.Add(next);
            next.m_sessionUID++;
        }
        Feed(p => true);
        Assert.Single(sessions);
        Feed(p => p is not PacketEventData { m_eventStringCode: "SEND" });
        Assert.Equal(2, sessions.Count);
        // A session left before its result (a restart) is no finished session.
        Feed(p => p is not PacketEventData { m_eventStringCode: "SEND" } && p is not PacketFinalClassificationData);
        Assert.Equal(2, sessions.Count);
    }
}
