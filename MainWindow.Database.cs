using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The local database (SQLite). Never null, so callers may test State before the first
        /// Datenbank_Laden.
        /// </summary>
        public static SQLiteConnection sqlite_conn = new SQLiteConnection();
        public static SQLiteCommand sqlite_cmd;
        public static SQLiteDataReader sqlite_datareader;

        /// <summary>
        /// Folder of the local database files and the file in use.
        /// </summary>
        public static string pathDatabase = "";
        public static string pathDatabaseFile = "";

        /// <summary>
        /// PRAGMA user_version of the local database, read by Datenbank_Test. Below 701 the file is
        /// from a previous version.
        /// </summary>
        public static int databasePatchLevel = 0;

        /// <summary>
        /// The team services (MySQL). Host, port, database and credentials come from the ini file;
        /// TThostAbout is the host tried after a failed connection.
        /// </summary>
        public static string TThost = "localhost";
        public static string TThostAbout = "localhost";
        public static string port = "3306";
        public static string database = "teamtelemetry";
        public static string username = "teamtelemetry";
        public static string mysql_password = "";
        public static string connString = "";
        public static string connOnline = "";

        /// <summary>
        /// The user's team services id, key and password, and the id of the best friend.
        /// </summary>
        public static UInt64 ttId = 0;
        public static UInt64 ttKey = 0;
        public static UInt64 ttPW = 0;
        public static UInt64 ttBestFriend = 0;

        /// <summary>
        /// The ids of the user's friends, from GetUserList.
        /// </summary>
        public static List<UInt64> userIds = new List<UInt64>();

        /// <summary>
        /// Driver names of a RacingHub race: UserListOrig holds all of them, UserList those not yet
        /// given to a driver.
        /// </summary>
        public static List<string> UserList = new List<string>();
        public static List<string> UserListOrig = new List<string>();

        public static bool getNamesReady = false;
        public static bool getNamesReadyRead = false;
        public static bool getNamesReset = false;
        public static bool getBestTimesReady = false;

        /// <summary>
        /// Opens the local database file pathDatabaseFile (created when missing) as sqlite_conn,
        /// after closing the one open before. Does nothing while the database option is off. A
        /// failure (no file chosen yet) switches the option off and is listed, as in Datenbank_Test.
        /// </summary>
        public static void Datenbank_Laden()
        {
            if (!pDatabase) return;

            try
            {
                sqlite_conn.Close();
                sqlite_conn = new SQLiteConnection("Data Source =" + pathDatabaseFile + ";Version=3;New=True;Compress=True;");
                sqlite_conn.Open();
            }
            catch (Exception ex)
            {
                windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
                SimpleDebugText(DateTime.Now.ToString() + ": Local database not opened: " + ex.Message);
                pDatabase = false;
            }
        }

        /// <summary>
        /// Reads the patch level of the open local database and creates its tables when the file
        /// is new (patched is then set). A failure switches the database option off. Each result
        /// is listed in the preferences window.
        /// </summary>
        public static void Datenbank_Test()
        {
            if (!pDatabase) return;

            try
            {
                sqlite_cmd = sqlite_conn.CreateCommand();
                sqlite_cmd.CommandText = "PRAGMA user_version;";
                databasePatchLevel = Convert.ToInt32(sqlite_cmd.ExecuteScalar());
                sqlite_cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name IN ('Database', 'Career');";
                long tables = Convert.ToInt64(sqlite_cmd.ExecuteScalar());

                // A new file has no tables; a current one (701 or above) gets a missing table back.
                if (tables == 0 || (tables < 2 && databasePatchLevel >= 701))
                {
                    Databank_CreateStructure();
                    databasePatchLevel = 701;
                    patched = true;
                    windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Local database: tables created in " + pathDatabaseFile);
                }

                if (databasePatchLevel < 701)
                    windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Local database has patch level " + databasePatchLevel + ". Please create a new one in Options/Database.");
                else
                    windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Local database ok: " + pathDatabaseFile);
            }
            catch (Exception ex)
            {
                windowPreferences.lb_database.Items.Add(DateTime.Now.ToString() + " Failed: " + ex.Message);
                SimpleDebugText(DateTime.Now.ToString() + ": Local database test failed: " + ex.Message);
                pDatabase = false;
            }
        }

        /// <summary>
        /// Creates on sqlite_conn the tables that are missing (LapRecorder.CreateTables: Database,
        /// one row per stored lap, and Career, one row per session result) and sets the patch
        /// level 701.
        /// </summary>
        public static void Databank_CreateStructure()
        {
            sqlite_cmd = sqlite_conn.CreateCommand();
            sqlite_cmd.CommandText = LapRecorder.CreateTables;
            sqlite_cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the ids of the user's friends (friendStatus 3 in Friends). Empty when offline or
        /// when the team services cannot be reached.
        /// </summary>
        public static List<UInt64> GetUserList()
        {
            List<UInt64> ids = new List<UInt64>();
            if (pOffline) return ids;

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM Friends WHERE (userFirstId = @ttId OR userSecondId = @ttId) AND friendStatus = '3';", conn))
                    {
                        cmd.Parameters.AddWithValue("@ttId", ttId.ToString());
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 2 is userFirstId, 3 userSecondId: the friend is the other side.
                                UInt64 firstId = Convert.ToUInt64(reader[2]);
                                ids.Add(firstId == ttId ? Convert.ToUInt64(reader[3]) : firstId);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't read friends list. Reason: " + ex.Message);
            }
            return ids;
        }

        /// <summary>
        /// Returns the user name (column 4 of User) stored for the id, or "" when there is none,
        /// when offline or when the team services cannot be reached.
        /// </summary>
        public static string getUserName(string userId)
        {
            string name = "";
            if (pOffline) return name;

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM User WHERE userId=@userId;", conn))
                    {
                        cmd.Parameters.AddWithValue("@userId", userId);
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                name = Convert.ToString(reader[4]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't read user name. Reason: " + ex.Message);
            }
            return name;
        }

        /// <summary>
        /// Reads the user's row in User and writes its name, fingerprint match and licence to the
        /// debug file.
        /// </summary>
        public static void checkUserStatus()
        {
            if (pOffline) return;

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM User WHERE userId=@userId;", conn))
                    {
                        cmd.Parameters.AddWithValue("@userId", ttId.ToString());
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Columns 4 name, 8 fingerprint, 9 licence, 10 valid-till.
                                string fingerprint = Convert.ToString(reader[8]);
                                string license = Convert.ToInt64(reader[9]) > 0 ? reader[9] + " valid till " + reader[10] : "none";
                                SimpleDebugText(DateTime.Now.ToString() + ": User " + reader[4] + " (" + ttId + "), HW fingerprint "
                                    + (fingerprint == "0" ? "not set" : fingerprint == hwFingerprintValue() ? "fits" : "does not fit") + ", license: " + license);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't check user status. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Makes a new random user id, key and password (1 to 2^63, so they fit the signed BIGINT
        /// columns too) and stores them in the ini file.
        /// </summary>
        public static void GenerateUniqueID()
        {
            UInt64 NewValue() => (BitConverter.ToUInt64(RandomNumberGenerator.GetBytes(8)) >> 1) + 1;

            ttId = NewValue();
            ttKey = NewValue();
            ttPW = NewValue();
            WriteIniFile();
            SimpleDebugText(DateTime.Now.ToString() + ": New unique id " + ttId + " generated.");
        }

        /// <summary>
        /// Registers ttId in User with the driver's name and the password encrypted with the key
        /// that checkUserPW decrypts it with. Licence and fingerprint columns keep their defaults.
        /// </summary>
        public static void uploadUniqueID()
        {
            if (pOffline) return;

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("INSERT INTO User (dateEntered, userId, userPW, userName) VALUES (now(), @userId, @userPW, @userName);", conn))
                    {
                        cmd.Parameters.AddWithValue("@userId", ttId.ToString());
                        cmd.Parameters.AddWithValue("@userPW", UserEncrypt(ttPW.ToString(), "USER_SALT_PLACEHOLDER" + ttKey.ToString()));
                        cmd.Parameters.AddWithValue("@userName", pDriversName);
                        cmd.ExecuteNonQuery();
                    }
                }
                SimpleDebugText(DateTime.Now.ToString() + ": Unique id " + ttId + " uploaded.");
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't upload unique id. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Stores the driver's name as the user name of ttId.
        /// </summary>
        public static void updateNameUniqueID()
        {
            if (pOffline) return;

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connString))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("UPDATE User SET userName = @userName WHERE userId = @userId;", conn))
                    {
                        cmd.Parameters.AddWithValue("@userName", pDriversName);
                        cmd.Parameters.AddWithValue("@userId", ttId.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Can't update user name. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// This computer's fingerprint: SHA-256 (hex) of the processor id and the mainboard serial
        /// number.
        /// </summary>
        public static string hwFingerprintValue()
        {
            string hw = "";
            foreach (ManagementObject mo in new ManagementClass("Win32_Processor").GetInstances())
                hw += Convert.ToString(mo["ProcessorId"]);
            foreach (ManagementObject mo in new ManagementClass("Win32_BaseBoard").GetInstances())
                hw += Convert.ToString(mo["SerialNumber"]);
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(hw)));
        }

        /// <summary>
        /// Decrypts a password stored by uploadUniqueID: Base64 of a 16-byte IV followed by the
        /// AES-CBC cipher, keyed with SHA-256 of key. Returns "" when the text does not decrypt with
        /// this key.
        /// </summary>
        public static string UserDecrypt(string cipherText, string key)
        {
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                    return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static string UserEncrypt(string plainText, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                byte[] iv = RandomNumberGenerator.GetBytes(16);
                return Convert.ToBase64String(iv.Concat(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv)).ToArray());
            }
        }
    }
}
