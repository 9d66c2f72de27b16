/*
 * Partial code of the Preferences window that turns user input into settings held in static
 * MainWindow fields, which the rest of the program reads. Most handlers copy a checkbox, radio
 * button, slider or text box straight into one of those fields. The team colour is kept in step
 * between a hex text box, a preview rectangle, a colour picker and MainWindow.pTeamColorHEX. The
 * connection test opens the configured MySQL server, creates four tables if they are missing, and
 * writes and then deletes a test row in each, logging every step to the lb_database list.
 * checkUserPW looks up the current user on the server behind MainWindow.connString and returns a
 * numeric status code.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Text;
using MySqlConnector;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using MahApps.Metro.IconPacks;
using System.IO;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        /// <summary>
        /// Returns a status code for the user identified by MainWindow.ttId. In offline mode, or
        /// when an error other than the exact timeout message occurs before any row is read, the
        /// result stays 0, which is none of the listed codes.
        /// </summary>
        public int checkUserPW(UInt64 id, UInt64 key)
        {
            
            string UserData;
            int Info = 0; // 1 - User OK! | 4 - No User with this ID! | 2 - TimeOut Server | 3 - User found, wrong password

            // When MainWindow.pOffline is true the server is never contacted and 0 is returned.
            if (MainWindow.pOffline == false)
            {
                try
                {
                    // The using blocks close the connection, command and reader on both the normal
                    // path and the exception path.
                    using (MySqlConnection conn = new MySqlConnection(MainWindow.connString))
                    {

                        conn.Open();
                        Console.WriteLine("Connected.");

                        using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM User WHERE userId=@userId;", conn))
                        {
                            // The lookup key comes from MainWindow.ttId. It is sent as a string
                            // parameter rather than being placed in the SQL text.
                            cmd.Parameters.AddWithValue("@userId", MainWindow.ttId.ToString());
                            using (MySqlDataReader reader = cmd.ExecuteReader())
                            {
                                // An empty result sets 4, and the read loop below then never runs,
                                // so 4 is returned.
                                if (reader.HasRows == false)
                                {
                                    Info = 4;
                                }
                                // If several rows share the userId, each one overwrites Info, so
                                // the last row read decides between 1 and 3.
                                while (reader.Read())
                                {
                                    // Column index 3, the fourth column of the User row, is
                                    // decrypted with a key made of a fixed text followed by
                                    // MainWindow.ttKey. The key therefore has to match the one
                                    // used when the row was stored, or the comparison below yields
                                    // 3.
                                    UserData = MainWindow.UserDecrypt(reader[3].ToString(), "USER_SALT_PLACEHOLDER" + MainWindow.ttKey.ToString());
                                    // The stored value and MainWindow.ttPW are compared as plain
                                    // strings. A match means 1, anything else means 3.
                                    if (MainWindow.ttPW.ToString() == UserData)
                                    {
                                        Info = 1;
                                    }
                                    else
                                    {
                                        Info = 3;
                                    }


                                }
                                reader.Close();
                            }
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Cant connect to TeamTelemet. (CheckUserPW) Reason: " + ex.Message);
                    // A timeout is recognised only by this exact message text. Any other wording,
                    // for example from another library version or language, leaves Info unchanged.
                    if (ex.Message == @"Timeout expired.  The timeout period elapsed prior to completion of the operation or the server is not responding.")
                    {
                        Console.WriteLine("Timeout Server.");
                        Info = 2;
                    }
                    // Returns whatever Info held when the exception was thrown. This is 2 for the
                    // timeout case and otherwise the value reached before the failure, usually 0.
                    return Info;
                }
            }
            return Info;
        }

        /// <summary>
        /// Both handlers of this pair only mirror the checkbox into MainWindow.pTakeColor. Other
        /// code reads that field.
        /// </summary>
        private void pChk_TakeColor_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTakeColor = true;
        }

        private void pChk_TakeColor_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTakeColor = false;
        }

       
        /// <summary>
        /// Opens the fixed web address in the default browser. UseShellExecute is needed so the URL
        /// is handed to the shell instead of being started as an executable.
        /// </summary>
        private void Bt_bug_Click(object sender, RoutedEventArgs e)
        {
            string url = "https://www.race-data-hub.example/";
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // For a Win32Exception a message box appears only when the error code equals this
                // exact value. Other codes are dropped without notice.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (System.Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }
       

        /// <summary>
        /// Shows how a name template typed in tb_pMultiPlayerCreator would expand, using fixed
        /// sample values. For example "%team% #%racenumber%" becomes "Ferrari #5".
        /// </summary>
        private void Button_ExampleClick(object sender, RoutedEventArgs e)
        {
            string replaceCar = "SF1000";
            string replaceDriverId = "2";
            string replaceTeam = "Ferrari";
            string replaceRaceNumber = "5";
            string replaceTextCar = "%car%";
            string replaceTextDriverId = "%driverid%";
            string replaceTextTeam = "%team%";
            string replaceTextRaceNumber = "%racenumber%";
            string example = tb_pMultiPlayerCreator.Text; //Textbox Example to type

            // Each placeholder is checked and then replaced on its own. Replace substitutes every
            // occurrence, so "%car% %car%" gives "SF1000 SF1000", and tokens that are not
            // recognised stay as typed.
            bool replaceCarContains = example.Contains(replaceTextCar);
            bool replaceDriverIdContains = example.Contains(replaceTextDriverId);
            bool replaceTeamContains = example.Contains(replaceTextTeam);
            bool replaceRaceNumberContains = example.Contains(replaceTextRaceNumber);

            if (replaceCarContains == true)
            {
                example = example.Replace(replaceTextCar, replaceCar);
            }
            if (replaceDriverIdContains == true)
            {
                example = example.Replace(replaceTextDriverId, replaceDriverId);
            }
            if (replaceTeamContains == true)
            {
                example = example.Replace(replaceTextTeam, replaceTeam);
            }
            if (replaceRaceNumberContains == true)
            {
                example = example.Replace(replaceTextRaceNumber, replaceRaceNumber);
            }
            MessageBox.Show("Text entered: " + example);
        }

        private void tb_teamColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any character that is not a hex digit. Setting Handled to true
            // then rejects the keystroke, so "g" or "#" never reach the box.
            Regex regex = new Regex("[^0-9a-fA-F]+"); //Only hex digits 0-9 / a-f / A-F 
            e.Handled = regex.IsMatch(e.Text);
            // PreviewTextInput fires before the typed character is inserted, so this check sees
            // the text as it was before the keystroke.
            teamColorCheckHex();
        }

        /// <summary>
        /// Applies the text box colour only when it holds exactly six characters, read as RRGGBB,
        /// and returns whether it did. Any other length returns false and changes nothing.
        /// </summary>
        private bool teamColorCheckHex()
        {
            if (tb_teamColor.Text.Length == 6)
            {
                // A fixed "FF" alpha prefix makes the colour fully opaque. For example "1E90FF"
                // becomes "#FF1E90FF" for BrushConverter.
                string argbHex = "#FF" + tb_teamColor.Text;
                Console.WriteLine(argbHex);
                var brush = (SolidColorBrush)new BrushConverter().ConvertFrom(argbHex);
                rec_teamColor.Fill = brush;
                // The stored value keeps only the RGB part as an integer: "1E90FF" gives 30*65536
                // + 144*256 + 255 = 2003199.
                MainWindow.pTeamColorHEX = Convert.ToInt32(tb_teamColor.Text, 16);
                // Setting the picker colour here keeps the picker, the rectangle and the text box
                // showing the same colour.
                cp_teamColor.Color = brush.Color;

                return true;
            }
            return false;
        }

        /// <summary>
        /// When the preview rectangle loads, it rebuilds the shared MainWindow.myTeamBrush from the
        /// saved integer, so other windows using that brush also pick up the saved colour.
        /// </summary>
        private void rec_teamColor_Loaded(object sender, RoutedEventArgs e)
        {
            // "x6" gives at least six lowercase hex digits padded with zeros. For example 255
            // becomes "0000ff", and then "#FF0000ff".
            string argbHex = "#FF" + MainWindow.pTeamColorHEX.ToString("x6");
            MainWindow.myTeamBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(argbHex);
            rec_teamColor.Fill = MainWindow.myTeamBrush;
            cp_teamColor.Color = MainWindow.myTeamBrush.Color;
        }

        /// <summary>
        /// While the mouse moves over the picker, its colour is pushed to the rectangle, the text
        /// box and the stored integer, so all three follow the picker live.
        /// </summary>
        private void cp_teamColor_MouseMove(object sender, MouseEventArgs e)
        {
            SolidColorBrush x = new SolidColorBrush(cp_teamColor.Color);
            rec_teamColor.Fill = x;
            string colorx = x.Color.ToString();
            // Color.ToString gives "#AARRGGBB". Removing "#FF" leaves the six RGB digits for an
            // opaque colour, for example "#FF1E90FF" becomes "1E90FF".
            colorx = colorx.Replace("#FF", "");
            // Assigning the text also raises tb_teamColor_TextChanged, which parses the same
            // digits into MainWindow.pTeamColorHEX again.
            tb_teamColor.Text = colorx.ToString();
            MainWindow.pTeamColorHEX = int.Parse(colorx, System.Globalization.NumberStyles.HexNumber);
        }

        private void tb_sessionID_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("%^.{1,10}$");
            // The typed text is rejected whenever it matches the pattern above. Otherwise it is
            // let through.
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// The tyre-wear display mode is stored as 1 when this radio button is checked and as 2 for
        /// the laps button below.
        /// </summary>
        private void RadioButton_TyreWearSelPerc_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2TyreWearSelect = 1;
        }

        private void RadioButton_TyreWearSelLaps_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pW2TyreWearSelect = 2;
        }

        

        /// <summary>
        /// A text that parses as an integer becomes MainWindow.pStreamLabsCycle at once.
        /// Non-numeric text leaves the previous value in place.
        /// </summary>
        private void tb_streamLabsCycle_TextChanged(object sender, TextChangedEventArgs e)
        {
            int cycle = 0;
            if(int.TryParse(tb_streamLabsCycle.Text, out cycle))
            {
                MainWindow.pStreamLabsCycle = cycle;
            }
            
            // An empty box is reset to 900 with a notice. Assigning the text raises this handler
            // again, where "900" parses normally.
            if (string.IsNullOrEmpty(tb_streamLabsCycle.Text))
            {
                MessageBox.Show("Cycle set to 900");
                tb_streamLabsCycle.Text = "900";
                MainWindow.pStreamLabsCycle = Convert.ToInt32(tb_streamLabsCycle.Text);
                return;
            }
        }

        private void ckb_streamLabs_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pStreamLabs = true;
        }

        private void ckb_streamLabs_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pStreamLabs = false;
        }

        /// <summary>
        /// Any text that parses as hex is stored, even while it is shorter than six digits. For
        /// example typing "1E" stores 30. Text that does not parse keeps the previous value.
        /// </summary>
        private void tb_teamColor_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (int.TryParse(tb_teamColor.Text, System.Globalization.NumberStyles.HexNumber, null, out int teamColorHex))
                MainWindow.pTeamColorHEX = teamColorHex;
        }

        /// <summary>
        /// Maps the slider position to an odd update value. The formula takes v*31/2 with integer
        /// division and adds 1 when the result is even. For example 4 gives 124/2 = 62, which
        /// becomes 63, and 5 gives 155/2 = 77, which stays 77.
        /// </summary>
        private void Slider_W2_Opacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Operators of the same precedence are applied left to right, so this is ((v*31)/2) %
            // 2: the parity of the value before the +1.
            if ((int)(sld_W2_UpdateFreq.Value)*31/2 % 2 == 0)
                MainWindow.pW2Update = (int)(sld_W2_UpdateFreq.Value) * 31 / 2 + 1;
            else
                MainWindow.pW2Update = (int)(sld_W2_UpdateFreq.Value) * 31 / 2;
            // The tooltip shows the resulting number, so the user sees the effect of each slider
            // position.
            sld_W2_UpdateFreq.ToolTip = "Left: fast update | Right: slow update (" + MainWindow.pW2Update.ToString() + ")";
            
        }

        /// <summary>
        /// Setting Value here raises the ValueChanged handler above when the value differs, which
        /// recomputes MainWindow.pW2Update from the rounded slider position.
        /// </summary>
        private void Sld_W2_Opacity_Loaded(object sender, RoutedEventArgs e)
        {
            // This is the rounded inverse, e.g. 63*2/31 gives 4 and 47*2/31 gives 3.
            sld_W2_UpdateFreq.Value = Math.Round(MainWindow.pW2Update * 2 / 31.0);
        }

        /// <summary>
        /// The teammate-colour and team-logo checkbox pairs below only mirror their checked state
        /// into the matching MainWindow flags.
        /// </summary>
        private void pChk_TakeColorTeammate_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTakeColorTeammate = false;
        }

        private void pChk_TakeColorTeammate_Checked_1(object sender, RoutedEventArgs e)
        {
            MainWindow.pTakeColorTeammate = true;
        }

        private void pChk_W2_Logo_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTeamLogo = true;
        }

        private void pChk_W2_Logo_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pTeamLogo = false;
        }

        private void lb_debugLog_Loaded(object sender, RoutedEventArgs e)
        {
            // GetTotalMemory(true) forces a garbage collection first and counts only managed heap
            // bytes. The two integer divisions truncate, so 5,500,000 bytes shows as 5 MB.
            long memory = GC.GetTotalMemory(true) / 1024 / 1024; 
            lb_MemUsage.Content = "Memory Usage: " + memory.ToString() + " MB";
        }

        /// <summary>
        /// Visibility.Hidden hides the debug button but keeps its space in the layout, unlike
        /// Collapsed.
        /// </summary>
        private void pChk_DebugInfo_Checked(object sender, RoutedEventArgs e)
        {
            BtnOptionsDebug.Visibility = Visibility.Visible;
        }

        private void pChk_DebugInfo_Unchecked(object sender, RoutedEventArgs e)
        {
            BtnOptionsDebug.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Only stores the flag. Whether the online database is actually used is decided by other
        /// code that reads MainWindow.pOnlineDatabase.
        /// </summary>
        private void PChk_OnlineDatabase_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.pOnlineDatabase = true;
        }

        private void PChk_OnlineDatabase_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.pOnlineDatabase = false;
        }

        /// <summary>
        /// Checks the online database settings from end to end. It logs the target, opens a
        /// connection, confirms the database name, and then for each of Leaderboard,
        /// FinalClassification, SessionInfo and SessionId it creates the table if it is missing,
        /// inserts a test row with sessionId 999 and deletes it again. A failure stops at that
        /// step. Anything already done, such as tables created, stays in place.
        /// </summary>
        private void Button_Click_TestConnection(object sender, RoutedEventArgs e)
        {
            lb_database.Items.Add(DateTime.Now.ToString() + ": Trying to connect to online database.");
            lb_database.Items.Add("Server: " + MainWindow.pOnlineDatabaseHost + "  Port: " + MainWindow.pOnlinePort);
            lb_database.Items.Add("User: " + MainWindow.pOnlineUsername + "   Password: *******  Database: " + MainWindow.pOnlineDatabaseDatabase);
            // The connection string is rebuilt from the current settings on every click, so edits
            // in the text boxes take effect without a restart.
            MainWindow.connOnline = MainWindow.OnlineConnectionString();
            
            // Console output masks the password only where it appears exactly as
            // ";password=<value>;" in the connection string.
            Console.WriteLine(MainWindow.connOnline.Replace(";password=" + MainWindow.pOnlinePassword + ";", ";password=*******;"));
            using (MySqlConnection conn = new MySqlConnection(MainWindow.connOnline))
            {

                try
                {

                    conn.Open();

                    // SHOW DATABASES LIKE takes a pattern. The exact string comparison below then
                    // reports only a name that matches exactly, and nothing is logged when none
                    // does.
                    using (MySqlCommand cmd = new MySqlCommand("SHOW DATABASES LIKE @database;", conn))
                    {
                        cmd.Parameters.AddWithValue("@database", MainWindow.pOnlineDatabaseDatabase);
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                if (reader[0].ToString() == MainWindow.pOnlineDatabaseDatabase)
                                {
                                    lb_database.Items.Add(reader[0].ToString() + " is existing.");
                                }
                            }
                            reader.Close();
                        }
                    }


                    // CREATE TABLE IF NOT EXISTS leaves an existing table and its data untouched,
                    // so repeated tests keep working against a live database.
                    using (var command = new MySqlCommand(@"
                                                CREATE TABLE IF NOT EXISTS `Leaderboard` 
                                                (id BIGINT NOT NULL AUTO_INCREMENT,
                                                sessionId BIGINT unsigned,
                                                sessionName VARCHAR(50),
                                                driverPos INT,
                                                driverName VARCHAR(50),
                                                driverRaceNumber INT,
                                                timeGap VARCHAR(10),
                                                lastLapTime VARCHAR(10),
                                                penaltyTime INT,
                                                tyre VARCHAR(10),
                                                stops INT,
                                                wingDamageLeft INT,
                                                wingDamageRight INT,
                                                tyreWear INT,
                                                S1 VARCHAR(10),
                                                S2 VARCHAR(10),
                                                S3 VARCHAR(10),
                                                sessionType	varchar(20),
                                                driverTeam	varchar(50),
                                                driverNationalty varchar(20),
                                                driverStatus varchar(20),
                                                lastLapTimeT VARCHAR(10),
                                                resultStatus varchar(20),
                                                PRIMARY KEY (id)) ENGINE=InnoDB;", conn))
                        command.ExecuteNonQuery();

                    string onlineSessionId = "999";
                    int onlineDriverPos = 3;
                    string onlineDriverName = "Vettel";
                    int onlineDriverRaceNumber = 5;
                    string onlineTimeGap = "1.123";
                    string onlineLastLapTime = "1:02.572";
                    int onlinePenaltyTime = 12;
                    string onlineTyre = "Medium";
                    int onlineStops = 2;
                    int onlineWingDamageLeft = 20;
                    int onlineWingDamageRight = 20;
                    int onlineTyreWear = 25;
                    string onlineS1 = "12.784";
                    string onlineS2 = "22.184";
                    string onlineS3 = "16.847";
                    string onlineSessionType = "Race";
                    string onlineDriverTeam = "Ferrari";
                    string onlineDriverNationality = "51";
                    string onlineDriverStatus = "OutLap";
                    string onlineLastLapTimeT = "92.121";
                    string onlineResultStatus = "DNF";
                    // Only sessionName is sent as a parameter. Every other value is written
                    // directly into the SQL text between quotes, and MySQL converts the quoted
                    // numbers to the column types.
                    string onlineCommand = @"INSERT INTO Leaderboard (sessionId, sessionName, driverPos, driverName, driverRaceNumber, timeGap, lastLapTime, penaltyTime, tyre, stops, wingDamageLeft, wingDamageRight, tyreWear, S1, S2, S3, sessionType, driverTeam, driverNationalty, driverStatus, lastLapTimeT, resultStatus) VALUES ('" + onlineSessionId + "' ,@sessionName ,'4', '" + onlineDriverName.ToString() + "', '" + onlineDriverRaceNumber.ToString() + "', '" + onlineTimeGap.ToString() + "', '" + onlineLastLapTime.ToString() + "', '" + onlinePenaltyTime.ToString() + "', '" + onlineTyre.ToString() + "', '" + onlineStops.ToString() + "', '" + onlineWingDamageLeft.ToString() + "', '" + onlineWingDamageRight.ToString() + "', '" + onlineTyreWear.ToString() + "', '" + onlineS1 + "', '" + onlineS2 + "', '" + onlineS3 + "', '" + onlineSessionType + "', '" + onlineDriverTeam + "', '" + onlineDriverNationality + "', '" + onlineDriverStatus + "', '" + onlineLastLapTimeT + "', '" + onlineResultStatus + "');";
                    Console.WriteLine(onlineCommand);
                    MainWindow.DebugText(DateTime.Now.ToString() + ": " + onlineCommand);
                    using (var command = new MySqlCommand(onlineCommand, conn))
                    {
                        command.Parameters.AddWithValue("@sessionName", MainWindow.pOnlineSessionName);
                        command.ExecuteNonQuery();
                    }

                    // This DELETE removes every Leaderboard row whose sessionId is 999, not only
                    // the row inserted just above.
                    onlineCommand = @"DELETE FROM Leaderboard where sessionId = '" + onlineSessionId + "';";
                    using (var command = new MySqlCommand(onlineCommand, conn))
                        command.ExecuteNonQuery();

                    lb_database.Items.Add("Table: -Leaderboard- Test-Entry has been written and deleted.");


                    using (var command = new MySqlCommand(@"
                                                CREATE TABLE IF NOT EXISTS `FinalClassification` 
                                                (id BIGINT NOT NULL AUTO_INCREMENT,
                                                sessionId BIGINT unsigned,
                                                sessionName VARCHAR(50),
                                                driverPos INT,
                                                driverGridPos INT,
                                                driverName VARCHAR(50),
                                                driverRaceNumber INT,
                                                driverResult VARCHAR(50),
                                                driverLaps INT,
                                                bestLapTime VARCHAR(10),
                                                totalRaceTime VARCHAR(10),
                                                penaltyTime INT,
                                                numPenalty INT,
                                                numPitstops INT,
                                                numPoints INT,
                                                sessionType	varchar(20),
                                                driverTeam	varchar(50),
                                                driverNationalty varchar(20),
                                                driverStatus varchar(20),
                                                PRIMARY KEY (id)) ENGINE=InnoDB;", conn))
                        command.ExecuteNonQuery();

                    int onlineDriverGridPos = 15;
                    string onlineDriverResult = "2";
                    int onlineDriverLaps = 23;
                    string onlineBestLapTime = "1:02.572";
                    string onlineTotalRaceTime = "102:34.121";
                    int onlineNumPenalty = 2;
                    int onlineNumPitstops = 2;
                    int onlineTotalPoints = 25;
                    // The FinalClassification test row reuses the sample session, driver and
                    // penalty values from the Leaderboard test and adds grid, laps, race time and
                    // points.
                    onlineCommand = @"INSERT INTO FinalClassification (sessionId, sessionName, driverPos, driverGridPos, driverName, driverRaceNumber, driverResult, driverLaps, bestLapTime,totalRaceTime, penaltyTime, numPenalty, numPitstops, numPoints, sessionType, driverTeam, driverNationalty) VALUES ('" + onlineSessionId + "' ,@sessionName ,'" + onlineDriverPos.ToString() + "' ,'" + onlineDriverGridPos.ToString() + "', '" + onlineDriverName.ToString() + "', '" + onlineDriverRaceNumber.ToString() + "', '" + onlineDriverResult.ToString() + "', '" + onlineDriverLaps.ToString() + "', '" + onlineBestLapTime.ToString() + "', '" + onlineTotalRaceTime.ToString() + "', '" + onlinePenaltyTime.ToString() + "', '" + onlineNumPenalty.ToString() + "', '" + onlineNumPitstops.ToString() + "', '" + onlineTotalPoints.ToString() + "', '" + onlineSessionType + "', '" + onlineDriverTeam + "', '" + onlineDriverNationality + "');";
                    Console.WriteLine(onlineCommand);
                    using (var command = new MySqlCommand(onlineCommand, conn))
                    {
                        command.Parameters.AddWithValue("@sessionName", MainWindow.pOnlineSessionName);
                        command.ExecuteNonQuery();
                    }

                    // As with Leaderboard, this deletes every FinalClassification row with
                    // sessionId 999.
                    onlineCommand = @"DELETE FROM FinalClassification where sessionId = '" + onlineSessionId + "';";
                    Console.WriteLine(onlineCommand);
                    using (var command = new MySqlCommand(onlineCommand, conn))
                        command.ExecuteNonQuery();

                    

                    lb_database.Items.Add("Table: -FinalClassification- Test-Entry has been written and deleted.");


                    using (var command = new MySqlCommand(@"
                                                CREATE TABLE IF NOT EXISTS `SessionInfo` 
                                                (id BIGINT NOT NULL AUTO_INCREMENT,
                                                sessionId BIGINT unsigned,
                                                sessionName VARCHAR(50),
                                                weather VARCHAR(15),
                                                trackTemp VARCHAR(15),
                                                airTemp VARCHAR(15),
                                                sessionType VARCHAR(15),
                                                currentLap INT,
                                                totalLaps INT,
                                                trackId VARCHAR(50),
                                                sessionTimeLeft VARCHAR(10),
                                                weatherForeCast VARCHAR(50),
                                                trackLength VARCHAR(10),
                                                bestS1 VARCHAR(10),
                                                bestS1Driver VARCHAR(50),
                                                bestS2 VARCHAR(10),
                                                bestS2Driver VARCHAR(50),
                                                bestS3 VARCHAR(10),
                                                bestS3Driver VARCHAR(50),
                                                bestLap VARCHAR(10),
                                                bestLapDriver VARCHAR(50),
                                                flag VARCHAR(10),
                                                warnings VARCHAR(100),
                                                weather0 VARCHAR(15),
                                                weather5 VARCHAR(15),
                                                weather10 VARCHAR(15),
                                                weather15 VARCHAR(15),
                                                safetyCarStatus INT,
                                                PRIMARY KEY (id)) ENGINE=InnoDB;", conn))
                        command.ExecuteNonQuery();


                    // The weather texts come from the language table, where the second index
                    // MainWindow.pLanguage selects the current language column and the first index
                    // selects the entry.
                    string onlineWeather = MainWindow.langOptionsGeneralmWeather[2, MainWindow.pLanguage];
                    string onlineTrackTemp = MainWindow.m_trackTemperature.ToString() + "°C";
                    string onlineAirTemp = MainWindow.m_trackTemperature.ToString() + "°C";
                    int onlineCurrentLap = 3;
                    int onlineTotalLaps = 3;
                    // Track name and remaining time come from the live MainWindow state, so this
                    // insert needs m_trackId to be a valid index into mTrack.
                    string onlineTrackId = MainWindow.mTrack[MainWindow.m_trackId].ToString();
                    string onlineTimeLeft = MainWindow.timeRemaining(MainWindow.m_sessionTimeLeft);
                    string onlineWeatherForecast = "Your IP is now forwarded to root";
                    string onlineTrackLength = "2423 m";
                    string onlineBestS1 = "12.784";
                    string onlineBestS2 = "22.184";
                    string onlineBestS3 = "16.847";
                    string onlineBestS1Driver = "VETTEL";
                    string onlineBestS2Driver = "HÜLKENBERG";
                    string onlineBestS3Driver = "HEIDFELD";
                    string onlineBestLap = "1:02.123";
                    string onlineBestLapDriver = "VETTEL";
                    int onlineSafetyCarStatus = 2;
                    // The last four weather columns are filled from entries 0 to 3 of the language
                    // table, and flag and warnings get fixed test texts.
                    onlineCommand = @"INSERT INTO SessionInfo (sessionId, sessionName, weather, trackTemp, airTemp, sessionType, currentLap, totalLaps, trackId, sessionTimeLeft,weatherForeCast, trackLength, bestS1, bestS1Driver, bestS2, bestS2Driver, bestS3, bestS3Driver, bestLap, bestLapDriver, flag, warnings, weather0,weather5, weather10, weather15, safetyCarStatus) VALUES ('" + onlineSessionId + "' ,@sessionName ,'" + onlineWeather + "' ,'" + onlineTrackTemp + "' ,'" + onlineAirTemp + "', '" + onlineSessionType + "', '" + onlineCurrentLap.ToString() + "', '" + onlineTotalLaps.ToString() + "', '" + onlineTrackId + "', '" + onlineTimeLeft + "', '" + onlineWeatherForecast + "', '" + onlineTrackLength + "', '" + onlineBestS1 + "', '" + onlineBestS1Driver + "', '" + onlineBestS2 + "', '" + onlineBestS2Driver + "', '" + onlineBestS3 + "', '" + onlineBestS3Driver + "', '" + onlineBestLap + "', '" + onlineBestLapDriver + "', 'testFlag', '5min penalaty', '" + MainWindow.langOptionsGeneralmWeather[0, MainWindow.pLanguage] + "', '" + MainWindow.langOptionsGeneralmWeather[1, MainWindow.pLanguage] + "', '" + MainWindow.langOptionsGeneralmWeather[2, MainWindow.pLanguage] + "', '" + MainWindow.langOptionsGeneralmWeather[3, MainWindow.pLanguage] + "', '" + onlineSafetyCarStatus.ToString() + "');";
                    Console.WriteLine(onlineCommand);
                    using (var command = new MySqlCommand(onlineCommand, conn))
                    {
                        command.Parameters.AddWithValue("@sessionName", MainWindow.pOnlineSessionName);
                        command.ExecuteNonQuery();
                    }
                    
                    onlineCommand = @"DELETE FROM SessionInfo where sessionId = '" + onlineSessionId + "';";
                    Console.WriteLine(onlineCommand);
                    using (var command = new MySqlCommand(onlineCommand, conn))
                        command.ExecuteNonQuery();

                    
                    lb_database.Items.Add("Table: -SessionInfo- Test-Entry has been written and deleted.");

                    // SessionId stores a date as an unsigned BIGINT next to the session id and
                    // name.
                    using (var command = new MySqlCommand(@"
                                                CREATE TABLE IF NOT EXISTS `SessionId` 
                                                (id BIGINT NOT NULL AUTO_INCREMENT,
                                                date BIGINT unsigned,
                                                sessionId BIGINT unsigned,
                                                sessionName VARCHAR(50),
                                                PRIMARY KEY (id)) ENGINE=InnoDB;", conn))
                        command.ExecuteNonQuery();
                    
                    // The date is built as yyyyMMdd followed by a two-digit hour and minute,
                    // giving a 12-digit number of the form yyyyMMddHHmm that fits the BIGINT
                    // column.
                    string day = DateTime.Now.ToString("yyyyMMdd");
                    string time = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
                    string dateTime = day + time;
                    onlineCommand = @"INSERT INTO SessionId (date, sessionId, sessionName) VALUES ('" + dateTime + "' ,'" + onlineSessionId + "' ,@sessionName);";
                    Console.WriteLine(onlineCommand);
                    using (var command = new MySqlCommand(onlineCommand, conn))
                    {
                        command.Parameters.AddWithValue("@sessionName", MainWindow.pOnlineSessionName);
                        command.ExecuteNonQuery();
                    }

                    // Removes every SessionId row whose sessionId is 999.
                    onlineCommand = @"DELETE FROM SessionId where sessionId = '" + onlineSessionId + "';";
                    Console.WriteLine(onlineCommand);
                    using (var command = new MySqlCommand(onlineCommand, conn))
                        command.ExecuteNonQuery();

                    lb_database.Items.Add("Table: -SessionId- Test-Entry has been written and deleted.");

                    // This line is reached only after all four tables passed their write and
                    // delete test.
                    lb_database.Items.Add("=> Success. Online Database connected.");
                }

                catch (System.Data.SqlClient.SqlException ex)
                {
                    Console.WriteLine("Can't connect to online database.");
                    Console.WriteLine(ex);
                    lb_database.Items.Add(DateTime.Now.ToString() + ": Can't connect to online database.");
                    StringBuilder sb = new StringBuilder();
                    // Builds one text block per reported error with its index, message, line,
                    // source and procedure, each on its own line.
                    for (int i = 0; i < ex.Errors.Count; i++)
                    {
                        sb.Append("Index #" + i + "\n" +
                            "Message: " + ex.Errors[i].Message + "\n" +
                            "LineNumber: " + ex.Errors[i].LineNumber + "\n" +
                            "Source: " + ex.Errors[i].Source + "\n" +
                            "Procedure: " + ex.Errors[i].Procedure + "\n");
                    }
                    Console.WriteLine(sb.ToString());
                    lb_database.Items.Add(sb.ToString());
                    // The full exception is also appended to MainWindow.debugfile, but only while
                    // debug info is switched on. File.AppendText creates the file if it is
                    // missing.
                    if (MainWindow.pDebugInfo == true)
                    {
                        using (StreamWriter w = File.AppendText(MainWindow.debugfile))
                        {
                            string debugResult = DateTime.Now.ToString() + ": Try to connect to Online Database";
                            w.WriteLine(debugResult);
                            debugResult = ex.ToString();
                            w.WriteLine(debugResult);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any other exception logs only its message, both to the list and through
                    // MainWindow.DebugText.
                    lb_database.Items.Add(DateTime.Now.ToString() + ": Can't connect to online database.");
                    lb_database.Items.Add(DateTime.Now.ToString() + ": " + ex.Message.ToString());
                    MainWindow.DebugText(DateTime.Now.ToString() + ": Can't connect to online database.");
                    MainWindow.DebugText(DateTime.Now.ToString() + ": " + ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Each connection field is copied into its MainWindow setting on every change, so
        /// Button_Click_TestConnection always builds the connection string from the current text.
        /// </summary>
        private void txtServerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.pOnlineDatabaseHost = txtServerName.Text;
        }

        private void txtPortName_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.pOnlinePort = txtPortName.Text;
        }

        private void txtUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.pOnlineUsername = txtUserName.Text;
        }

        /// <summary>
        /// A PasswordBox cannot be bound to, so its Password is read in the PasswordChanged event
        /// instead.
        /// </summary>
        private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            MainWindow.pOnlinePassword = txtPassword.Password;
        }

        /// <summary>
        /// Fills the server box from the saved host when the box loads. This also raises
        /// TextChanged, which writes the same value back.
        /// </summary>
        private void txtServerName_Loaded(object sender, RoutedEventArgs e)
        {
            txtServerName.Text = MainWindow.pOnlineDatabaseHost;
        }

        private void txtDatabaseName_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.pOnlineDatabaseDatabase = txtDatabaseName.Text;
            
        }

        private void txtFrequence_TextChanged(object sender, TextChangedEventArgs e)
        {
            
            // An empty box is set to "0". That assignment raises this handler again, which stores
            // 0 before this call goes on.
            if (txtFrequence.Text.Length == 0)
            {
                txtFrequence.Text = "0";
            }
            int frequence = 0;
            try
            {
                // Only text that parses as an integer updates MainWindow.pOnlineFreq. Other input
                // keeps the previous frequency.
                if (int.TryParse(txtFrequence.Text, out frequence))
                    MainWindow.pOnlineFreq = Convert.ToInt32(txtFrequence.Text);
            }
            catch
            {
                MessageBox.Show("That doesn't work: " + txtFrequence.Text);
            }
        }
    }
}
