using System;
using System.Linq;
using MySqlConnector;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The automatic multiplayer-name update, run by the background task of MainWindow.Online.
    /// </summary>
    public partial class MainWindow
    {
        private static string namesRead = "";

        /// <summary>
        /// Once the receiver has the participants (getNamesReady), and again whenever their names
        /// change or Options asks for it (reset_btn, or the name flags cleared): each driver with
        /// no name of its own (network humans, drivers the program has no name for) gets the
        /// game's name through the name filter and creator, the player the names of
        /// Options/Details while Take Over is on; drivers renamed by hand in Options keep theirs.
        /// With Rename on, the player's name goes to the team database, and with Fetch
        /// Automatically the session's names come from it as the Update button loads them.
        /// </summary>
        private static void UpdateMultiplayerNames()
        {
            PacketParticipantsData pa = m_lastParticipants;
            if (!getNamesReady || pa == null)
                return;
            int cars = Math.Min((int)pa.m_numActiveCars, 22);
            string names = string.Join("\n", Enumerable.Range(0, cars).Select(i => m_driverIdAbr[i] + ";" + pa.m_participants[i].m_name));
            if (names != namesRead || reset_btn)
            {
                namesRead = names;
                reset_btn = false;
                getNamesReadyRead = false;
            }
            if (getNamesReadyRead)
                return;
            getNamesReadyRead = true;
            for (int i = 0; i < cars; i++)
            {
                int id = m_driverIdAbr[i];
                ParticipantData p = pa.m_participants[i];
                if (m_driverRen[id] == 1)
                    continue;
                if (id == global_driverID && pTakeOver)
                {
                    driverName[id] = pDriversName;
                    driverAbr[id] = pDriversAbrName;
                }
                else if (id >= 256 || driverName[id] == "")
                {
                    driverName[id] = MultiplayerNames.Name(p.m_name, pMultiFilter, pMultiPlayerCreator, mF1Car[p.m_teamId], id, mTeam[p.m_teamId], p.m_raceNumber);
                    driverAbr[id] = MultiplayerNames.Abbreviation(driverName[id]);
                }
            }
            if (pMultiSQL && !pOffline)
                Run(SendOwnMultiplayerName, "Multiplayer name upload");
            if (pMultiSQLAuto)
                Preferences.LoadMultiplayerNames();
            triggerRaceTable = true;
        }

        /// <summary>
        /// Sends the player's names of Options/Details (abbreviation, long name, else the name) to
        /// the team database's names of the multiplayer session, replacing the player's row there.
        /// Nothing is sent without an abbreviation, as the Upload button sends no driver without one.
        /// </summary>
        private static void SendOwnMultiplayerName()
        {
            int id = global_driverID;
            if (pDriversAbrName == "")
                return;
            using (var conn = new MySqlConnection(connString))
            {
                conn.Open();
                using (var delete = new MySqlCommand("DELETE FROM Multiplayer_V2 WHERE session = @session AND driverID = @driverID;", conn))
                {
                    delete.Parameters.AddWithValue("@session", m_sessionUID_private);
                    delete.Parameters.AddWithValue("@driverID", id);
                    delete.ExecuteNonQuery();
                }
                using (var insert = new MySqlCommand("INSERT INTO Multiplayer_V2 (session, dateEntered, racenumber, nation, driverID, driverAbrv, driverName) VALUES (@session, now(), @racenumber, @nation, @driverID, @driverAbrv, @driverName);", conn))
                {
                    insert.Parameters.AddWithValue("@session", m_sessionUID_private);
                    insert.Parameters.AddWithValue("@racenumber", m_racenumber[id]);
                    insert.Parameters.AddWithValue("@nation", m_driverNation[id]);
                    insert.Parameters.AddWithValue("@driverID", id);
                    insert.Parameters.AddWithValue("@driverAbrv", pDriversAbrName);
                    insert.Parameters.AddWithValue("@driverName", pDriversNameLong != "" ? pDriversNameLong : pDriversName);
                    insert.ExecuteNonQuery();
                }
            }
        }
    }
}
