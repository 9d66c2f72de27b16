using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MySqlConnector;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The team services and the online database while the game runs: the automatic
    /// multiplayer names, the hall-of-fame upload of the session's best lap and the live upload
    /// to the online database every pOnlineFreq seconds. All of it runs on one background task,
    /// never on the UI thread or the receiver; failures go to the debug log.
    /// </summary>
    public partial class MainWindow
    {
        private static ulong onlineSessionIdSent, onlineClassificationSent;
        private static ulong hallSessionUid, hallUploadedUid;
        private static LaptimeRow hallLap;
        private static readonly Dictionary<string, string> lastFailure = new Dictionary<string, string>();

        /// <summary>
        /// The online database's connection string from the settings of Options/Database.
        /// </summary>
        public static string OnlineConnectionString()
        {
            return "Server=" + pOnlineDatabaseHost + ";Database=" + pOnlineDatabaseDatabase + ";port=" + pOnlinePort + ";User Id=" + pOnlineUsername + ";password=" + pOnlinePassword + ";SslMode=Preferred";
        }

        /// <summary>
        /// Starts the background task; called once when the main window opens.
        /// </summary>
        public static void StartOnline()
        {
            Task.Run(async () =>
            {
                long lastUpload = 0;
                while (true)
                {
                    await Task.Delay(1000);
                    Run(UpdateMultiplayerNames, "Multiplayer names");
                    Run(HallUpload, "Hall of fame upload");
                    if (pOnlineDatabase && Environment.TickCount64 - lastUpload >= Math.Max(1, pOnlineFreq) * 1000L)
                    {
                        lastUpload = Environment.TickCount64;
                        Run(OnlineUpload, "Online database upload");
                    }
                }
            });
        }

        /// <summary>
        /// Runs one job of the background task; its failure is logged once until it changes or
        /// the job succeeds.
        /// </summary>
        private static void Run(Action job, string name)
        {
            try
            {
                job();
                lastFailure.Remove(name);
            }
            catch (Exception ex)
            {
                if (!lastFailure.TryGetValue(name, out string last) || last != ex.Message)
                    BackgroundLog(DateTime.Now.ToString() + ": " + name + " failed: " + ex.Message);
                lastFailure[name] = ex.Message;
            }
        }

        /// <summary>
        /// Adds a line to the debug log list and the debug file from any thread (on the UI thread).
        /// </summary>
        public static void BackgroundLog(string text)
        {
            Application.Current?.Dispatcher.InvokeAsync(() =>
            {
                debugLog(text);
                SimpleDebugText(text);
            });
        }

        /// <summary>
        /// The name tables of the uploaded rows and the stream files; a driver shows the name kept
        /// for it, else the game's.
        /// </summary>
        private static SessionNames RowNames()
        {
            return new SessionNames
            {
                Team = mTeam, Car = mF1Car, Tyre = mTyreLong, Session = mSession4, LapSession = mSession3, Era = mSessionEra, ResultStatus = mResultStatus, Track = mTrack,
                Weather = Enumerable.Range(0, langOptionsGeneralmWeather.GetLength(0)).Select(row => langOptionsGeneralmWeather[row, pLanguage]).ToArray(),
                Driver = CarName,
            };
        }

        /// <summary>
        /// Replaces the online tables' rows of the running session by its current values:
        /// SessionId once a session, SessionInfo and Leaderboard on each call, FinalClassification
        /// once its packet has come.
        /// </summary>
        private static void OnlineUpload()
        {
            PacketSessionData s = m_lastSession;
            PacketLapData lap = m_lastLapData;
            PacketParticipantsData pa = m_lastParticipants;
            if (s == null || lap == null || pa == null)
                return;
            var history = (PacketSessionHistoryData[])m_lastSessionHistory.Clone();
            SessionNames names = RowNames();
            connOnline = OnlineConnectionString();
            using (var conn = new MySqlConnection(connOnline))
            {
                conn.Open();
                if (onlineSessionIdSent != s.m_sessionUID)
                {
                    ReplaceRows(conn, "SessionId", s.m_sessionUID, new[] { SessionRows.SessionId(s.m_sessionUID, pOnlineSessionName, DateTime.Now) });
                    onlineSessionIdSent = s.m_sessionUID;
                }
                ReplaceRows(conn, "SessionInfo", s.m_sessionUID, new[] { SessionRows.SessionInfo(s, lap, history, m_playerCarIndex, pOnlineSessionName, names) });
                ReplaceRows(conn, "Leaderboard", s.m_sessionUID, SessionRows.Leaderboard(lap, pa, m_lastCarStatus, m_lastCarDamage, history, s.m_sessionType, pOnlineSessionName, names));
                PacketFinalClassificationData fc = m_lastFinalClassification;
                if (fc != null && fc.m_sessionUID == s.m_sessionUID && onlineClassificationSent != fc.m_sessionUID)
                {
                    ReplaceRows(conn, "FinalClassification", fc.m_sessionUID, SessionRows.FinalClassification(fc, pa, s.m_sessionType, pOnlineSessionName, names));
                    onlineClassificationSent = fc.m_sessionUID;
                }
            }
        }

        /// <summary>
        /// Deletes the session's rows of an online table and inserts the given ones (column name
        /// to value), in one transaction.
        /// </summary>
        private static void ReplaceRows(MySqlConnection conn, string table, ulong sessionId, IEnumerable<Dictionary<string, object>> rows)
        {
            using (MySqlTransaction transaction = conn.BeginTransaction())
            {
                using (var delete = new MySqlCommand("DELETE FROM " + table + " WHERE sessionId = @sessionId;", conn, transaction))
                {
                    delete.Parameters.AddWithValue("@sessionId", sessionId);
                    delete.ExecuteNonQuery();
                }
                foreach (Dictionary<string, object> row in rows)
                {
                    using (var insert = new MySqlCommand("INSERT INTO " + table + " (" + string.Join(", ", row.Keys) + ") VALUES (" + string.Join(", ", row.Keys.Select(k => "@" + k)) + ");", conn, transaction))
                    {
                        foreach (KeyValuePair<string, object> value in row)
                            insert.Parameters.AddWithValue("@" + value.Key, value.Value);
                        insert.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Keeps the player's best lap of the running session and sends it to the hall of fame
        /// when the session ends (its final classification, or the next session starting).
        /// </summary>
        private static void HallUpload()
        {
            ulong uid = m_sessionUID;
            if (uid != hallSessionUid)
            {
                if (hallLap != null && hallUploadedUid != hallSessionUid)
                {
                    hallUploadedUid = hallSessionUid;
                    SendHallLap(hallLap);
                }
                hallSessionUid = uid;
                hallLap = null;
            }
            int car = m_playerCarIndex;
            PacketSessionData s = m_lastSession;
            PacketParticipantsData pa = m_lastParticipants;
            PacketSessionHistoryData h = m_lastSessionHistory[car];
            if (s != null && pa != null && h != null && s.m_sessionUID == uid && h.m_sessionUID == uid)
                hallLap = SessionRows.HallOfFameLap(h, s, pa, car, RowNames(), DateTime.Now) ?? hallLap;
            PacketFinalClassificationData fc = m_lastFinalClassification;
            if (fc != null && fc.m_sessionUID == uid && hallLap != null && hallUploadedUid != uid)
            {
                hallUploadedUid = uid;
                SendHallLap(hallLap);
            }
        }

        /// <summary>
        /// Sends the lap to the hall of fame as the Database window's upload does, while the hall
        /// of fame upload is on, the program online and the user's password right. The user keeps
        /// one lap a track and session: a faster lap replaces the one stored, a slower one is not
        /// sent.
        /// </summary>
        private static void SendHallLap(LaptimeRow lap)
        {
            if (!pHallUpload || pOffline || windowPreferences.checkUserPW(ttId, ttKey) != 1)
                return;
            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();
                using (var best = new MySqlCommand("SELECT MIN(lapTime) FROM Laptimes WHERE userId = @userId AND track = @track AND session = @session;", conn))
                {
                    best.Parameters.AddWithValue("@userId", ttId.ToString());
                    best.Parameters.AddWithValue("@track", lap.Track);
                    best.Parameters.AddWithValue("@session", lap.Session);
                    object stored = best.ExecuteScalar();
                    if (stored != null && stored != DBNull.Value && Convert.ToDouble(stored) <= double.Parse(lap.LapTime, CultureInfo.InvariantCulture))
                        return;
                }
                using (var delete = new MySqlCommand("DELETE FROM Laptimes WHERE userId = @userId AND track = @track AND session = @session;", conn))
                {
                    delete.Parameters.AddWithValue("@userId", ttId.ToString());
                    delete.Parameters.AddWithValue("@track", lap.Track);
                    delete.Parameters.AddWithValue("@session", lap.Session);
                    delete.ExecuteNonQuery();
                }
                Database.InsertLaptime(conn, lap.Date, lap.Track, lap.Session, lap.Car, lap.LapTime, lap.S1, lap.S2, lap.S3, lap.Formula, lap.GameYear);
            }
            BackgroundLog(DateTime.Now.ToString() + ": Hall of fame: " + lap.Track + " " + lap.Session + " " + lap.LapTime + " uploaded.");
        }
    }
}
