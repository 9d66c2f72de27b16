/*
 * Sends a friend request from the current user to the user id typed into FriendRequestUserId. On a
 * single connection it first checks that the id exists in the User table. It then looks for any
 * Friends row that pairs the two users, and only if there is none does it insert a row with status
 * 1 and the current user as first id. FriendsRefresh shows such a row as pending to the sender and
 * as a request to the receiver. The window hides rather than closes, so Friends can keep showing
 * the same static instance.
 */
using MySqlConnector;
using System;
using System.ComponentModel;
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    public partial class FriendsAdd : Window
    {
        public FriendsAdd()
        {
            InitializeComponent();
        }

        private void Click_SendFriendRequest(object sender, System.Windows.RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision");
                return;
            }

            try
            {
                using (MySqlConnection Connection = new MySqlConnection(MainWindow.connString))
                {

                    // Called before this method's own connection is opened.
                    MainWindow.Datenbank_Laden();
                    Connection.Open();
                    Console.WriteLine("Connected.");
                    bool UserFound = false;
                    string Data_Request = "SELECT * FROM User where userId = @userId;";
                    using (MySqlCommand MySQLRequestCommand = new MySqlCommand(Data_Request, Connection))
                    {
                        // The typed text is sent unchanged, and column 2 of each returned row is
                        // compared to it again below.
                        MySQLRequestCommand.Parameters.AddWithValue("@userId", FriendRequestUserId.Text);

                        using (MySqlDataReader Read_MySQLTableEntries = MySQLRequestCommand.ExecuteReader())
                        {
                            // while executing this statement, table User(userId) was locked, it has to be closed an reopen 
                            while (Read_MySQLTableEntries.Read())
                            {
                                // The comparison is by string, so the stored value must match the
                                // typed text exactly.
                                if (Read_MySQLTableEntries[2].ToString() == FriendRequestUserId.Text)
                                {
                                    UserFound = true;
                                }
                            }
                            // Each reader is closed before the next command on this connection,
                            // since a MySqlConnector connection allows only one open reader at a
                            // time.
                            Read_MySQLTableEntries.Close();
                        }
                    }

                    if (UserFound)
                    {
                        bool BestFriendFound = false;
                        // Returns every row with the current user on either side; the loop then
                        // looks for the typed id on either side, so a pending, accepted or blocked
                        // relationship in either direction blocks a second row.
                        Data_Request = "SELECT * FROM Friends where userFirstId = @ttId or userSecondId = @ttId;";
                        using (MySqlCommand MySQLFriendCommand = new MySqlCommand(Data_Request, Connection))
                        {
                            MySQLFriendCommand.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());

                            using (MySqlDataReader Read_MySQLTableEntries = MySQLFriendCommand.ExecuteReader())
                            {
                                while (Read_MySQLTableEntries.Read())
                                {
                                    ulong ttFirstTID = Convert.ToUInt64(Read_MySQLTableEntries[2].ToString());
                                    ulong ttSecondTID = Convert.ToUInt64(Read_MySQLTableEntries[3].ToString());
                                    // Typed text that is not an unsigned number throws here and
                                    // ends in the catch, which logs it without a message box.
                                    if (Convert.ToUInt64(FriendRequestUserId.Text) == ttFirstTID || Convert.ToUInt64(FriendRequestUserId.Text) == ttSecondTID)
                                    {
                                        BestFriendFound = true;
                                    }
                                }
                                Read_MySQLTableEntries.Close();
                            }
                        }

                        if (!BestFriendFound)
                        {
                            // Status 1 with the current user as first id records the current user
                            // as the sender.
                            Data_Request = "INSERT INTO Friends (dateEntered, userFirstId, userSecondId, friendStatus) " +
                                "VALUES (now(), @ttId, @userId, '1');";
                            Console.WriteLine(Data_Request);
                            MySqlCommand MySQLRequestCommand = new MySqlCommand(Data_Request, Connection);
                            MySQLRequestCommand.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                            MySQLRequestCommand.Parameters.AddWithValue("@userId", FriendRequestUserId.Text);
                            MySQLRequestCommand.ExecuteNonQuery();
                            MessageBox.Show("User added. Press Refresh to update list.");
                        } else
                        {
                            MessageBox.Show("There is already a relationship.");
                        }
                        // Close raises Window_Closing, which cancels it and hides the dialog; only
                        // an unknown user leaves the dialog open for another try.
                        Close();
                        return;
                    }
                    else
                    {
                        MessageBox.Show("User unknown.");
                    }
                }
            }
            catch
            {
                // Any database or conversion error is only logged to the console.
                Console.WriteLine("Can't add data to friendlist");
            }

        }

        // block for closing allowed, necessary to keep window instance
        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            // Cancelling keeps this instance alive for the next Show from Friends.
            e.Cancel = true;
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        // block for closing allowed, dispose window instance
        private void Window_Closed(object? sender, EventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
        }

    }

}
