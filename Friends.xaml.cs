/*
 * Shows the current user's friend relationships from the MySQL Friends table and lets the user
 * accept requests, block users and pick a best friend. The static friendsData collection is
 * created by the constructor and bound to lst_friends, then rebuilt by FriendsRefresh on load, on
 * Refresh and after a best friend is chosen. Selecting rows in lst_friends mirrors them into
 * lstbox_friends, and the Allow, Block and Best Friend buttons walk those items. The Allow and
 * Block buttons open one connection per selected friend and write friendStatus codes, which
 * FriendsRefresh maps back to text by index. Closing only hides the window, and the add-friend
 * dialog is kept as a single static instance.
 */
using MySqlConnector;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// One display row for a relationship; FriendStatus holds the text picked by FriendsRefresh,
    /// which Click_BestFriend compares against, and BestFriendColor marks the best friend's row.
    /// </summary>
    public class FriendData
    {
        public string? FriendName { get; set; }
        /// <summary>
        /// The other user's id as text, parsed back to a ulong by Click_BestFriend.
        /// </summary>
        public string? FriendId { get; set; }
        public string? FriendStatus { get; set; }
        public SolidColorBrush? BestFriendColor { get; set; }
    }

    public partial class Friends : Window
    {
        /// <summary>
        /// Static so that the static FriendsRefresh can fill it; it stays null until a Friends
        /// window has been constructed, so FriendsRefresh needs the constructor to have run first.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<FriendData>? friendsData;
        /// <summary>
        /// One shared add-friend dialog; its Closing handler hides it instead of closing, so Show
        /// can be called on it again each time.
        /// </summary>
        public static FriendsAdd windowFriendsAdd = new FriendsAdd();

        public Friends()
        {
            InitializeComponent();

            // Starts with one placeholder row, which the first FriendsRefresh clears before
            // loading the database rows.
            friendsData = new System.Collections.ObjectModel.ObservableCollection<FriendData>()
            {
                new FriendData(){FriendName = "Alex", FriendId = "1234234", FriendStatus = "born"}
            };

            lst_friends.ItemsSource = friendsData;
        }

        private void lst_friends_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Binds the second list to the live selection, so lstbox_friends.Items is exactly the
            // set of selected friends that the Allow, Block and Best Friend buttons act on.
            lstbox_friends.ItemsSource = lst_friends.SelectedItems;
        }

        // when the window is shown, the friend list has to be refreshed
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FriendsRefresh();
        }

        // open add friends window
        private void Click_AddFriend(object sender, RoutedEventArgs e)
        {
            windowFriendsAdd.Show();
            // Activate brings the dialog to the front when it is already open behind other
            // windows.
            windowFriendsAdd.Activate();
        }

        // allow friend request
        private void Click_AllowRequest(object sender, RoutedEventArgs e)
        {
            // In offline mode no database access is attempted.
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision");
                return;
            }

            foreach (FriendData friendObject in lstbox_friends.Items)
            {
                Console.WriteLine("Allow FriendData request, FriendData id: {0}", friendObject.FriendId);
                string Data_Request = "SELECT * FROM Friends where userFirstId = '" + friendObject.FriendId + "' AND userSecondId = '" + MainWindow.ttId + "';";
                Console.WriteLine(Data_Request);
                try
                {
                    // A new connection is opened for each selected friend; a failure for one
                    // friend is only logged and the loop moves on to the next.
                    using (MySqlConnection Connection = new MySqlConnection(MainWindow.connString))
                    {
                        Connection.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(Data_Request);
                        // Only the row with the friend as first id (the sender) and the current
                        // user as second id is changed, so accepting works on received requests;
                        // code 3 maps to "You are friends" in FriendsRefresh.
                        Data_Request = "UPDATE Friends SET friendStatus = '3' where userFirstId = @friendId AND userSecondId = @ttId;";
                        Console.WriteLine(Data_Request);
                        MySqlCommand MySQLRequestCommand = new MySqlCommand(Data_Request, Connection);
                        MySQLRequestCommand.Parameters.AddWithValue("@friendId", friendObject.FriendId);
                        MySQLRequestCommand.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        MySQLRequestCommand.ExecuteNonQuery();
                        Connection.Close();
                        // Shown once per selected friend; the list itself is not reloaded here.
                        MessageBox.Show("You're now friends. Press Refreh to update list.");
                    }
                }
                catch
                {
                    Console.WriteLine("Can't establish mysql connection.");
                }
            }
        }

        // add selected users to blocking list
        private void Click_BlockUser(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision");
                return;
            }

            foreach (FriendData friendObject in lstbox_friends.Items)
            {
                Console.WriteLine("Block User, user id: {0}", friendObject.FriendId);
                string Data_Request = "SELECT * FROM Friends where userFirstId = '" + friendObject.FriendId.ToString() + "' AND userSecondId = '" + MainWindow.ttId + "';";
                Console.WriteLine(Data_Request);
                try
                {
                    using (MySqlConnection Connection = new MySqlConnection(MainWindow.connString))
                    {
                        Connection.Open();
                        Console.WriteLine("Connected.");
                        Console.WriteLine(Data_Request);
                        // Code 4 is written to both directions of the pair, because the
                        // relationship row may hold either user as first id and only one of the
                        // two updates finds it.
                        Data_Request = "UPDATE Friends SET friendStatus = '4' where userFirstId = @friendId AND userSecondId = @ttId;";
                        Console.WriteLine(Data_Request);
                        MySqlCommand MySQLRequestCommand = new MySqlCommand(Data_Request, Connection);
                        MySQLRequestCommand.Parameters.AddWithValue("@friendId", friendObject.FriendId);
                        MySQLRequestCommand.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        MySQLRequestCommand.ExecuteNonQuery();
                        Data_Request = "UPDATE Friends SET friendStatus = '4' where userFirstId = @ttId AND userSecondId = @friendId;";
                        Console.WriteLine(Data_Request);
                        MySQLRequestCommand = new MySqlCommand(Data_Request, Connection);
                        MySQLRequestCommand.Parameters.AddWithValue("@friendId", friendObject.FriendId);
                        MySQLRequestCommand.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        MySQLRequestCommand.ExecuteNonQuery();
                        Connection.Close();
                        // Shown once per selected friend that reached this point without an
                        // exception.
                        MessageBox.Show("You've blocked the user.");
                    }
                }
                catch
                {
                    Console.WriteLine("Can't establish mysql connection.");
                }
            }
        }

        // refresh the friendlist
        private void Click_Refresh(object sender, RoutedEventArgs e)
        {
            FriendsRefresh();
        }

        public static void FriendsRefresh()
        {
            // The index is the stored friendStatus code, so the order of these seven texts must
            // match the codes written elsewhere (1 on request, 3 on accept, 4 on block); a code
            // outside 0 to 6 throws here and ends the read in the catch below.
            string[] friendshipStatus = { "No status",
                                     "Friend's answer is pending",
                                     "Allow FriendData request",
                                     "You are friends",
                                     "You have blocked FriendData request",
                                     "Your request has been blocked",
                                     "Both blocked" };

            // clear friendstable
            friendsData.Clear();
            string Data_Request = "SELECT * FROM Friends where userFirstId = @ttId or userSecondId = @ttId;";

            // The list was already cleared above, so in offline mode it is left empty.
            if (MainWindow.pOffline)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision");
                return;
            }

            try
            {
                Console.WriteLine("Connected.");
                Console.WriteLine(Data_Request);
                using (MySqlConnection Connect2MySQL = new MySqlConnection(MainWindow.connString))
                {
                    Connect2MySQL.Open();
                    using (MySqlCommand MySQLCommandRequest = new MySqlCommand(Data_Request, Connect2MySQL))
                    {
                        // The same value fills both @ttId placeholders, so rows with the current
                        // user on either side are returned.
                        MySQLCommandRequest.Parameters.AddWithValue("@ttId", MainWindow.ttId.ToString());
                        using (MySqlDataReader Read_MySQLTableEntries = MySQLCommandRequest.ExecuteReader())
                        {
                            while (Read_MySQLTableEntries.Read())
                            {
                                // Columns 2, 3 and 4 are read by position as first user id, second
                                // user id and status; a value that is not a number makes Convert
                                // throw, which ends the loop in the catch and keeps only the rows
                                // added so far.
                                string UserFirstId = Read_MySQLTableEntries[2].ToString();
                                ulong ttFirstId = Convert.ToUInt64(UserFirstId);
                                string UserSecondId = Read_MySQLTableEntries[3].ToString();
                                ulong ttSecondId = Convert.ToUInt64(UserSecondId);
                                int iFriendStatus = Convert.ToInt32(Read_MySQLTableEntries[4].ToString());
                                // Only code 1 enters here; one stored code serves both sides and
                                // is shown as 1 to the sender (first id) and as 2 to the receiver
                                // (second id). Example: row 5, 7, 1 with ttId 7 becomes 2, "Allow
                                // FriendData request".
                                if (iFriendStatus > 0 && iFriendStatus < 2)
                                {
                                    if (MainWindow.ttId == ttFirstId)
                                    {
                                        iFriendStatus = 1;
                                    }

                                    if (MainWindow.ttId == ttSecondId)
                                    {
                                        iFriendStatus = 2;
                                    }
                                }

                                string Name = "";
                                string FriendId = "";
                                // The other party is the id that is not the current user; for the
                                // row 5, 7 with ttId 7, Name comes from getUserName("5") and
                                // FriendId is "5".
                                if (MainWindow.ttId == ttFirstId)
                                {
                                    Name = MainWindow.getUserName(UserSecondId);
                                    FriendId = ttSecondId.ToString();
                                }

                                if (MainWindow.ttId == ttSecondId)
                                {
                                    Name = MainWindow.getUserName(UserFirstId);
                                    FriendId = ttFirstId.ToString();
                                }

                                SolidColorBrush newColor;
                                // Either id may match, since the best friend can be on either side
                                // of the row.
                                if (MainWindow.ttBestFriend == ttFirstId || MainWindow.ttBestFriend == ttSecondId)
                                {
                                    newColor = System.Windows.Media.Brushes.Yellow;
                                }
                                else
                                {
                                    newColor = System.Windows.Media.Brushes.Black;
                                }

                                friendsData.Add(new FriendData()
                                {
                                    FriendName = Name,
                                    FriendId = FriendId,
                                    FriendStatus = friendshipStatus[iFriendStatus],
                                    BestFriendColor = newColor
                                });
                            }
                        }
                    }
                    Connect2MySQL.Close();
                }
            }
            catch
            {
                // Any failure, whether connecting or converting a row, is only logged; rows added
                // before it stay in the list.
                Console.WriteLine("Can't establish mysql connection.");
            }
        }

        /// <summary>
        /// Block closing window to keep instance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            // Cancelling keeps this instance alive so it can be shown again; hiding takes the
            // place of closing.
            e.Cancel = true;
            this.Visibility = System.Windows.Visibility.Hidden;
            // MainWindow.userIds is reloaded each time the window is hidden.
            MainWindow.userIds = MainWindow.GetUserList();
        }

        /// <summary>
        /// Allow closing window to dispose instance
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object? sender, EventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            MainWindow.userIds = MainWindow.GetUserList();
        }

        // set selected user as best friend
        private void Click_BestFriend(object sender, RoutedEventArgs e)
        {
            // Each selected row is checked by its displayed text, which must match the string from
            // FriendsRefresh exactly; with several friends selected, the last one that qualifies
            // becomes best friend, and each other selected row shows its own message.
            foreach (FriendData? friendObject in lstbox_friends.Items)
            {
                if (friendObject.FriendStatus == "You are friends")
                {
                    MainWindow.ttBestFriend = Convert.ToUInt64(friendObject.FriendId);
                }
                else
                {
                    MessageBox.Show("Not possible. You've to be friends first.");
                }
            }
            // Refreshing repaints the rows so that the new best friend shows in yellow.
            FriendsRefresh();
        }

    }


}
