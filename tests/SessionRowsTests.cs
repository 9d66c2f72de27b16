using System;
using System.Collections.Generic;
using System.Linq;
using GameSender;
using TeamTelemetry_F1_2023;
using Xunit;

public class SessionRowsTests
{
    /// <summary>
    /// The stand-in race as the receiver keeps it at its end: the last packet of each kind and
    /// each car's last session history.
    /// </summary>
    private class Race
    {
        public PacketSessionData Session;
        public PacketLapData Lap;
        public PacketParticipantsData Participants;
        public PacketCarStatusData Status;
        public PacketCarDamageData Damage;
        public PacketFinalClassificationData Classification;
        public PacketSessionHistoryData[] History = new PacketSessionHistoryData[22];
        public int[] PacketsOfKind = new int[16];

        public Race()
        {
            foreach (byte[] data in new StandInRace(42).Frames().SelectMany(f => f))
            {
                PacketsOfKind[data[6]]++;
                switch (TelemetryPackets.Decode(data))
                {
                    case PacketSessionData s: Session = s; break;
                    case PacketLapData l: Lap = l; break;
                    case PacketParticipantsData p: Participants = p; break;
                    case PacketCarStatusData c: Status = c; break;
                    case PacketCarDamageData d: Damage = d; break;
                    case PacketFinalClassificationData f: Classification = f; break;
                    case PacketSessionHistoryData h: History[h.m_carIdx] = h; break;
                }
            }
        }
    }

    private static readonly Race race = new Race();

    private static SessionNames Names()
    {
        string[] Table(int size, params (int i, string name)[] names)
        {
            var t = Enumerable.Repeat("", size).ToArray();
            foreach (var (i, name) in names)
                t[i] = name;
            return t;
        }
        return new SessionNames
        {
            Team = Table(10, (0, "Mercedes"), (1, "Ferrari"), (2, "Red Bull Racing"), (3, "Williams"), (4, "Aston Martin"), (8, "McLaren")),
            Car = Table(10, (3, "FW46")),
            Tyre = Table(23, (16, "Soft"), (17, "Medium"), (18, "Hard")),
            Session = Table(19, (5, "Q1"), (15, "Race")),
            LapSession = Table(19, (15, "Race")),
            Era = new[] { "F1 Modern" },
            ResultStatus = new[] { "Invalid", "Inactive", "Active", "Finished", "DNF", "DSQ", "Not Classified", "Retired" },
            Weather = new[] { "Clear", "Light Cloud", "Overcast", "Light Rain", "Heavy Rain", "Storm", "", "Perfect", "Approximate" },
            Track = new Dictionary<int, string> { [7] = "Silverstone" },
            Driver = car => race.Participants.m_participants[car].m_name,
        };
    }

    private static int CarAt(int position) => Enumerable.Range(0, StandInRace.Cars).Single(c => race.Lap.m_lapData[c].m_carPosition == position);

    [Fact]
    public void OnlineRowsHoldTheRaceAsTheConnectionTestLaysThemOut()
    {
        SessionNames n = Names();
        var board = SessionRows.Leaderboard(race.Lap, race.Participants, race.Status, race.Damage, race.History, 15, "League", n);
        Assert.Equal(Enumerable.Range(1, StandInRace.Cars), board.Select(r => (int)r["driverPos"]));
        Assert.Equal(Enumerable.Range(1, StandInRace.Cars).Select(p => n.Driver(CarAt(p))), board.Select(r => (string)r["driverName"]));
        Assert.Equal("", board[0]["timeGap"]);
        Assert.All(board.Skip(1), r => Assert.NotEqual("", r["timeGap"]));
        // The player (car 0): last lap 88.3 s on mediums, its sectors 30, 35 and 35 % (the stand-in rounds 30904.99 ms down).
        var player = board.Single(r => (string)r["driverName"] == "Player");
        Assert.Equal(("1:28.300", "88.300", "Medium", "26.490", "30.904", "30.906"), (player["lastLapTime"], player["lastLapTimeT"], player["tyre"], player["S1"], player["S2"], player["S3"]));
        Assert.Equal((42ul, "League", "Race", "Williams", "1", "OnTrack", "Finished", 2), (player["sessionId"], player["sessionName"], player["sessionType"], player["driverTeam"], player["driverNationalty"], player["driverStatus"], player["resultStatus"], player["driverRaceNumber"]));
        var pitted = board.Single(r => (string)r["driverName"] == "VERSTAPPEN");
        Assert.Equal(("Hard", 1), (pitted["tyre"], pitted["stops"]));
        Assert.Equal(5, board.Single(r => (string)r["driverName"] == "ALONSO")["penaltyTime"]);

        var result = SessionRows.FinalClassification(race.Classification, race.Participants, 15, "League", n);
        Assert.Equal(Enumerable.Range(1, StandInRace.Cars), result.Select(r => (int)r["driverPos"]));
        Assert.Equal(new[] { 25, 18, 15, 12, 10, 8 }, result.Select(r => (int)r["numPoints"]));
        var playerResult = result.Single(r => (string)r["driverName"] == "Player");
        Assert.Equal(("1:28.300", "4:26.100", "3", "Finished", 1, 3), (playerResult["bestLapTime"], playerResult["totalRaceTime"], playerResult["driverResult"], playerResult["driverStatus"], playerResult["driverGridPos"], playerResult["driverLaps"]));

        var info = SessionRows.SessionInfo(race.Session, race.Lap, race.History, 0, "League", n);
        Assert.Equal(("Silverstone", "Race", "Light Cloud", "32°C", "22°C", 3, "5000 m", "Perfect"), (info["trackId"], info["sessionType"], info["weather"], info["trackTemp"], info["airTemp"], info["totalLaps"], info["trackLength"], info["weatherForeCast"]));
        Assert.Equal(("1:28.300", "Player", "26.490", "Player"), (info["bestLap"], info["bestLapDriver"], info["bestS1"], info["bestS1Driver"]));
        Assert.Equal(("None", "Light Cloud", "Light Cloud"), (info["flag"], info["weather0"], info["weather15"]));

        Assert.Equal(202401021304ul, SessionRows.SessionId(42, "League", new DateTime(2024, 1, 2, 13, 4, 5))["date"]);
    }

    [Fact]
    public void LeaderboardGapOutsideARaceIsTheBestLapsGap()
    {
        var board = SessionRows.Leaderboard(race.Lap, race.Participants, null, null, race.History, 5, "", Names());
        var hamilton = board.Single(r => (string)r["driverName"] == "HAMILTON");
        // Hamilton's best lap is 88.4 s, the session's best (the player's) 88.3 s.
        Assert.Equal(("0.100", "Q1", ""), (hamilton["timeGap"], hamilton["sessionType"], hamilton["tyre"]));
    }

    [Fact]
    public void HallOfFameLapIsThePlayersValidBestLap()
    {
        SessionNames n = Names();
        PacketSessionHistoryData h = race.History[0];
        var lap = SessionRows.HallOfFameLap(h, race.Session, race.Participants, 0, n, new DateTime(2024, 1, 2));
        Assert.Equal(("20240102", "Silverstone", "Race", "FW46", "88.3", "26.49", "30.904", "30.906", "F1 Modern", "24"),
                     (lap.Date, lap.Track, lap.Session, lap.Car, lap.LapTime, lap.S1, lap.S2, lap.S3, lap.Formula, lap.GameYear));
        h.m_lapValidBitFlags[h.m_bestLapTimeLapNum - 1] = 0;
        try
        {
            Assert.Null(SessionRows.HallOfFameLap(h, race.Session, race.Participants, 0, n, DateTime.Now));
        }
        finally
        {
            h.m_lapValidBitFlags[h.m_bestLapTimeLapNum - 1] = 15;
        }
    }

    [Fact]
    public void StreamFilesShowThePlayersRace()
    {
        var files = SessionRows.StreamFiles(race.Session, race.Lap, race.Participants, race.History, 0, Names());
        Assert.Equal(race.Lap.m_lapData[0].m_carPosition + "/6", files["Position.txt"]);
        Assert.Equal(("Silverstone", "Race", "1:28.300", "1:28.300", "1:28.300 Player"), (files["Track.txt"], files["Session.txt"], files["LastLap.txt"], files["BestLap.txt"], files["FastestLap.txt"]));
        string[] standings = files["Standings.txt"].Split(Environment.NewLine);
        Assert.Equal(6, standings.Length);
        Assert.Equal("1. " + race.Participants.m_participants[CarAt(1)].m_name, standings[0]);
    }

    [Fact]
    public void CopyReductionKeepsEveryFactorthPacketOfEachKind()
    {
        var reduction = new CopyReduction();
        var all = new CopyReduction();
        var kept = new int[16];
        foreach (byte[] data in new StandInRace(42).Frames().SelectMany(f => f))
        {
            if (reduction.Take(data, 3))
                kept[data[6]]++;
            Assert.True(all.Take(data, 1));
        }
        Assert.Equal(race.PacketsOfKind.Select(k => (k + 2) / 3), kept);
    }

    [Fact]
    public void CreatorNamesOnlyTheFilteredNames()
    {
        Assert.Equal("Williams #2 FW46", MultiplayerNames.Name("Player", " driver,PLAYER", "%team% #%racenumber% %car%", "FW46", 256, "Williams", 2));
        // Empty filter entries match nothing, and without a creator the game's name stays.
        Assert.Equal("HAMILTON", MultiplayerNames.Name("HAMILTON", ",", "%team%", "W15", 7, "Mercedes", 44));
        Assert.Equal("Player", MultiplayerNames.Name("Player", "Player", "", "FW46", 256, "Williams", 2));
    }
}
