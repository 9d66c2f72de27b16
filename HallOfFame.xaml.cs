/*
 * Compares the player's fastest laps on one track with each friend's laps, and can also show a
 * grid of every flagged track against one chosen friend's Time Trial times. The track combo is
 * filled from MainWindow.trackInformation rows. Choosing a track calls FriendsLapTimesRefresh,
 * which adds the player's own best lap per session from MainWindow.LookupFastLap. It then queries
 * the Laptimes table once per friend and session over a single MySQL connection. The toggle button
 * switches between the per-track lists and the grid, which reads the friend's times through
 * LookUpAllTrialTimes. The window is hidden rather than closed, and the static members reach its
 * controls through MainWindow.windowHallOfFame, so that instance must exist before any refresh
 * runs.
 */
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using Color = System.Drawing.Color;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// One row of the overview grid that Toggle_Button_Click builds: the track's names, flag and
    /// location, both drivers' Time Trial times, their formatted difference, and a clamped
    /// magnitude with a brush showing which driver is faster.
    /// </summary>
    public class TrackList
    {
        /// <summary>
        /// Short name from trackInformation column 6, the same text the combo holds;
        /// Row_DoubleClick matches it against the combo items, and the grid is sorted by it.
        /// </summary>
        public string TrackName { get; set; }
        /// <summary>
        /// Filled from trackInformation column 1, the text that cmb_track_SelectionChanged also
        /// puts in the heading label.
        /// </summary>
        public string TrackNameToolTip { get; set; }
        /// <summary>
        /// Flag image Uri taken from MainWindow.mFlag at the index stored in trackInformation
        /// column 4.
        /// </summary>
        public Uri TrackNation { get; set; }
        public string TrackLocation { get; set; }
        /// <summary>
        /// The player's best Time Trial time as formatted by LookupFastLap (Item1 of its result).
        /// </summary>
        public string TrackTime1 { get; set; }
        /// <summary>
        /// The friend's time from LookUpAllTrialTimes; it is null when the friend has no row for
        /// that track.
        /// </summary>
        public string TrackTime2 { get; set; }

        /// <summary>
        /// Friend time minus player time, formatted by timeFormatDeltaComplex, or empty when either
        /// time converts to zero.
        /// </summary>
        public string TrackDelta { get; set; }

        /// <summary>
        /// Holds 0 when the times are equal or one is missing; otherwise it is the relative gap
        /// times 1000, clamped to the range 1 to 100.
        /// </summary>
        public double TrackRecDelta { get; set; }
        /// <summary>
        /// One brush means the player is faster (it is also the starting default), a second means
        /// slower, and a third means equal or missing.
        /// </summary>
        public System.Windows.Media.SolidColorBrush TrackRecDeltaColor { get; set; }

    }




    /// <summary>
    /// Interaktionslogik für halloffame.xaml
    /// </summary>
    public partial class HallOfFame : Window
    {
        /// <summary>
        /// Per-session lists that FriendsLapTimesRefresh fills. Each starts with one placeholder
        /// row. They are static, so every window instance and the static refresh share them.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrial;
        /// <summary>
        /// Sorted copy made after all friends are added. After an online refresh the list is bound
        /// to this copy, not FriendsLapTimesTrial, so later changes to the unsorted collection
        /// don't show until it is bound again.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrialSorted;

        /// <summary>
        /// Same scheme as the Time Trial pair, filled from the qualifying session names.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualy;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualySorted;

        /// <summary>
        /// Same scheme as the Time Trial pair, filled from the race session names.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRace;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRaceSorted;

        /// <summary>
        /// Rows of the overview grid. Toggle_Button_Click replaces this reference with its sorted
        /// copy, so this field and sortedTracks end up pointing at the same collection.
        /// </summary>
        public static ObservableCollection<TrackList> OverviewTracks;
        public static ObservableCollection<TrackList> sortedTracks;

        private Action _emptyDelegate = delegate { };
        /// <summary>
        /// Maps a trackInformation row index to its short name, for flagged rows only.
        /// cmb_track_Loaded fills it, and the selection handler uses it to turn combo text back
        /// into a row index.
        /// </summary>
        Dictionary<int, string> trackDict = new Dictionary<int, string>();

        /// <summary>
        /// Each list starts with one empty row, and the grid with one named row, so every control
        /// has something bound before the first refresh. The constructor also creates the static
        /// collections that FriendsLapTimesRefresh clears, so that method can't run before a window
        /// has been built.
        /// </summary>
        public HallOfFame()
        {
            // Must run first so that the named controls exist before their ItemsSource is set
            // below.
            InitializeComponent();

            FriendsLapTimesTrial = new ObservableCollection<RaceLapTimeFriends>()
            {
                new RaceLapTimeFriends()
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = ""
                }
            };
            lst_friendsTrial.ItemsSource = FriendsLapTimesTrial;


            FriendsLapTimesQualy = new ObservableCollection<RaceLapTimeFriends>()
            {
                new RaceLapTimeFriends()
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = ""
                }
            };
            lst_friendsQual.ItemsSource = FriendsLapTimesQualy;


            FriendsLapTimesRace = new ObservableCollection<RaceLapTimeFriends>()
            {
                new RaceLapTimeFriends()
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = ""
                }
            };
            lst_friendsRace.ItemsSource = FriendsLapTimesRace;

            OverviewTracks = new ObservableCollection<TrackList>()
            {
                new TrackList()
                {
                    TrackName = "Melbourne"
                }

            };
            TrackList.ItemsSource = OverviewTracks;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancelling the close and hiding the window keeps the instance that
        /// MainWindow.windowHallOfFame points to usable, with its loaded lists intact.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        private void cmb_track_Loaded(object sender, RoutedEventArgs e)
        {
            // Row count of the track table; both loops below walk every row.
            int rows = MainWindow.trackInformation.GetLength(0);
            List<string> comboTrack = new List<string>();
            for (int i = 0; i < rows; i++)
            {
                // Only rows whose column 5 holds exactly the string "1" enter the combo.
                if (MainWindow.trackInformation[i, 5] == "1")
                {
                    // Dictionary.Add throws on a duplicate key, so this loop relies on trackDict
                    // being empty when it starts.
                    trackDict.Add(i, MainWindow.trackInformation[i, 6]);
                }
            }

            int intDown = 30;
            bool hasKey = trackDict.ContainsKey(intDown);

            // Walking the rows in index order collects the short names of the flagged rows.
            for (int i = 0; i < rows; i++)
            {

                if (trackDict.ContainsKey(i))
                {
                    comboTrack.Add(trackDict[i]);
                }

            }
            // After this alphabetical sort a combo position no longer equals a row index. That is
            // why the selection handlers map the text back to a row instead of using
            // SelectedIndex.
            comboTrack.Sort();

            if (sender is ComboBox comboBox)
            {

                comboBox.ItemsSource = comboTrack;
                // Setting the first index raises SelectionChanged, so the first track in
                // alphabetical order loads as soon as the combo is filled.
                comboBox.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Turns the chosen short name back into a row index, reloads the three lap lists for it,
        /// and restores the single-track layout.
        /// </summary>
        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int iTrack = 0;
            if (sender is ComboBox comboBox)
            {
                // Get the selected value from the ComboBox
                string selectedValue = comboBox.SelectedItem as string;

                // Use the selected value to get the corresponding key
                iTrack = trackDict.FirstOrDefault(x => x.Value == selectedValue).Key;
                // FirstOrDefault returns a default pair with key 0 when no value matches, so
                // unmatched text loads row 0. If two rows share a short name, the first pair found
                // wins.
                FriendsLapTimesRefresh(iTrack);


                // Column 4 is used as the index into MainWindow.mFlag; Convert.ToInt16 throws if
                // that text is not a number.
                int nationIndex = Convert.ToInt16(MainWindow.trackInformation[iTrack, 4]);
                imgNation.Source = new System.Windows.Media.Imaging.BitmapImage(MainWindow.mFlag[nationIndex]);

                // This replaces the heading that FriendsLapTimesRefresh just set from mTrack with
                // the text in trackInformation column 1, so the order of these two steps decides
                // which name is shown.
                lb_HallTrack.Content = MainWindow.trackInformation[iTrack, 1];
                MainWindow.windowHallOfFame.Width = 700;
                MainWindow.windowHallOfFame.Height = 880;
                lb_HallTrack.Visibility = Visibility.Visible;
                lb_QualFast.Visibility = Visibility.Visible;
                lb_RaceFast.Visibility = Visibility.Visible;
                lb_TrialFast.Visibility = Visibility.Visible;
                imgNation.Visibility = Visibility.Visible;
                lst_friendsTrial.Visibility = Visibility.Visible;
                lst_friendsQual.Visibility = Visibility.Visible;
                lst_friendsRace.Visibility = Visibility.Visible;


                TrackList.Visibility = Visibility.Hidden;
                pgr_UploadFastestLaps.Visibility=Visibility.Hidden;

                btn_compare.Content = "Complete Comparison";
                // Clearing the flag makes the next toggle click open the overview again instead of
                // trying to return to the single view.
                toggleStatus = false;


            }

        }

        /// <summary>
        /// Reorders a day.month.year string into year-month-day, for example "05.04.2024" becomes
        /// "2024-04-05". The parts are not padded or checked, and input with fewer than two dots
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string DateConvert(string inputDate)
        {
            string[] dateParts = inputDate.Split('.');
            string day = dateParts[0];
            string month = dateParts[1];
            string year = dateParts[2];
            return year + "-" + month + "-" + day;
        }

        /// <summary>
        /// True while the overview grid is shown. Each toggle click flips it, and choosing a track
        /// or double-clicking a grid row sets it back to false.
        /// </summary>
        bool toggleStatus = false;
        private void Toggle_Button_Click(object sender, RoutedEventArgs e)
        {

            if (toggleStatus == false)
            {
                toggleStatus = true;
            }
            else
            {
                toggleStatus = false;
            }

            // Overview branch: hides the three per-session lists and rebuilds the grid from
            // scratch for the best friend.
            if (toggleStatus) //Overview
            {
                MainWindow.windowHallOfFame.Width = 700;
                MainWindow.windowHallOfFame.Height = 880;
                lb_HallTrack.Content = "Time Trial";

                lb_QualFast.Visibility = Visibility.Hidden;
                lb_RaceFast.Visibility = Visibility.Hidden;
                lb_TrialFast.Visibility = Visibility.Visible;
                // The overview heading always uses the first flag entry, because no single track
                // applies.
                imgNation.Source = new System.Windows.Media.Imaging.BitmapImage(MainWindow.mFlag[0]);

                lst_friendsTrial.Visibility = Visibility.Hidden;
                lst_friendsQual.Visibility = Visibility.Hidden;
                lst_friendsRace.Visibility = Visibility.Hidden;

                TrackList.Visibility = Visibility.Visible;

                btn_compare.Content = "Single Comparison";

                if (OverviewTracks.Count > 0)
                {
                    // Empties whichever collection is currently bound to the grid, which after an
                    // earlier overview is the sorted copy.
                    OverviewTracks.Clear();
                }

                lb_TrialFast.Content = "Overview Lap Times Best Friend";


                pgr_UploadFastestLaps.Value = 0;

                // Columns 3 and 4 are headed with the two drivers being compared, so the grid
                // needs at least five columns.
                TrackList.Columns[3].Header = MainWindow.pDriversName;
                TrackList.Columns[4].Header = MainWindow.getUserName(MainWindow.ttBestFriend.ToString()); //Best Friend UserID 

                int bestCount = 0;
                int slowCount = 0;
                // A single query fetches all of the friend's Time Trial times, indexed by track
                // key, before the loop reads them.
                string[] friendTrialTimes = LookUpAllTrialTimes(MainWindow.ttBestFriend.ToString());

                // Indexes 0 to 32 match the 33 slots that LookUpAllTrialTimes returns, so
                // trackInformation must have at least 33 rows.
                for (int i = 0; i < 33; i++)
                {
                    if (MainWindow.trackInformation[i, 5] == "1")
                    {
                        int nationIndex = Convert.ToInt16(MainWindow.trackInformation[i, 4]);
                        // Session code 3 is the same code FriendsLapTimesRefresh uses for its Time
                        // Trial entry; Item1 is the formatted lap time.
                        var key = MainWindow.LookupFastLap(i, 3);
                        string fTime = friendTrialTimes[i];
                        string diffT = "";
                        double dMyTrack = MainWindow.ConvertTime(key.Item1);
                        double dFriendTrack = MainWindow.ConvertTime(friendTrialTimes[i]);

                        // A zero from ConvertTime on either side counts as no time, so the delta
                        // stays blank instead of showing a full lap time as the gap.
                        if (dMyTrack == 0 || dFriendTrack == 0)
                        {
                            diffT = "";
                        }
                        else
                        {
                            diffT = MainWindow.timeFormatDeltaComplex(dFriendTrack - dMyTrack);

                        }

                        System.Windows.Media.SolidColorBrush formDeltaColor = new System.Windows.Media.SolidColorBrush(
                                (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF00D2BE"));

                        double percentColor = 0;

                        if (dMyTrack > 0 && dFriendTrack > 0)
                        {
                            // A negative value means the player's time is smaller than the
                            // friend's.
                            if (((dMyTrack - dFriendTrack)) < 0) //my time is faster as the other
                            {
                                formDeltaColor = new System.Windows.Media.SolidColorBrush(
                                    (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF00D2BE"));
                                // Worked example: player 80.0 and friend 80.4 give (0.4 / 80.0) ×
                                // 1000 = 5. Friend 90.0 gives 125, which is clamped to 100. Friend
                                // 80.005 gives 0.0625, which is raised to 1, so any real gap shows
                                // at least 1.
                                percentColor = Math.Max(Math.Min((((dFriendTrack - dMyTrack) / dMyTrack) * 1000) , 100.0), 1.0); ;
                                // bestCount counts tracks where the player is faster and slowCount
                                // tracks where they are slower. Equal or missing times count in
                                // neither, and both totals end up in the label tooltip.
                                bestCount = bestCount + 1;
                            }
                            else if (((dMyTrack - dFriendTrack)) > 0)
                            {
                                formDeltaColor = new System.Windows.Media.SolidColorBrush(
                                    (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFDC0000"));
                                // Here the divisor is the friend's time, so in both branches the
                                // gap is taken relative to the faster lap.
                                percentColor = Math.Max(Math.Min((((dMyTrack - dFriendTrack) / dFriendTrack) * 1000) , 100.0), 1.0); ;
                                slowCount = slowCount + 1;
                            }
                            else
                            {
                                percentColor = 0;
                                formDeltaColor = new System.Windows.Media.SolidColorBrush(
                                         (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF1B1E2D"));
                            }
                        }
                        else
                        {
                            // A missing time on either side gets the neutral brush, and
                            // percentColor keeps its initial 0.
                            formDeltaColor = new System.Windows.Media.SolidColorBrush(
                                         (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF1B1E2D"));
                        }

                        OverviewTracks.Add(new TrackList()
                        {

                            TrackName = MainWindow.trackInformation[i, 6],
                            TrackNameToolTip = MainWindow.trackInformation[i, 1],
                            TrackNation = MainWindow.mFlag[nationIndex],
                            TrackLocation = MainWindow.trackInformation[i, 2],
                            TrackTime1 = key.Item1,
                            TrackTime2 = friendTrialTimes[i],
                            TrackDelta = diffT,
                            TrackRecDelta = percentColor,
                            TrackRecDeltaColor = formDeltaColor

                        });

                    }
                }


                // Sorting by short name builds a new collection. The field is then pointed at it
                // and bound again, so the next overview Clear empties this sorted copy.
                sortedTracks = new ObservableCollection<TrackList>(OverviewTracks.OrderBy(p => p.TrackName));
                OverviewTracks = sortedTracks;
                TrackList.ItemsSource = OverviewTracks;
                // The tooltip reads "Result" followed by the faster and slower counts, for example
                // "Result 12 : 7".
                lb_TrialFast.ToolTip = "Result " + bestCount.ToString() + " : " + slowCount.ToString() ;


            }
            else //back to single Track
            {

                // Back to the single view: shows the lists again and reloads the track that is
                // still selected in the combo.
                MainWindow.windowHallOfFame.Width = 700;
                MainWindow.windowHallOfFame.Height = 880;

                lb_QualFast.Visibility = Visibility.Visible;
                lb_RaceFast.Visibility = Visibility.Visible;
                lb_TrialFast.Visibility = Visibility.Visible;

                lst_friendsTrial.Visibility = Visibility.Visible;
                lst_friendsQual.Visibility = Visibility.Visible;
                lst_friendsRace.Visibility = Visibility.Visible;

                TrackList.Visibility = Visibility.Hidden;
                pgr_UploadFastestLaps.Visibility = Visibility.Hidden;
                btn_compare.Content = "Complete Comparison";

                lb_TrialFast.ToolTip = "";

                // cmb_track is null only if the control was never created; in that case only the
                // layout is switched back.
                if (cmb_track != null)
                {
                    // Get the selected value from the ComboBox
                    string selectedValue = cmb_track.SelectedItem as string;

                    // Use the selected value to get the corresponding key
                    int key = MainWindow.mTrack.FirstOrDefault(x => x.Value == selectedValue).Key;
                    // This path looks the combo text up in MainWindow.mTrack rather than
                    // trackDict. The key is whatever mTrack maps that text to, or 0 when no value
                    // equals it.
                    FriendsLapTimesRefresh(key);
                    int nationIndex = Convert.ToInt16(MainWindow.trackInformation[key, 4]);
                    // The flag is restored from the reloaded track's row, replacing the first flag
                    // entry that the overview set.
                    imgNation.Source = new System.Windows.Media.Imaging.BitmapImage(MainWindow.mFlag[nationIndex]);

                }
            }


        }

        /// <summary>
        /// Returns 33 slots of formatted Time Trial times for one user, indexed by the key that
        /// MainWindow.mTrack gives the row's track name. Slots with no row stay null, and every
        /// slot stays null when offline.
        /// </summary>
        private string[] LookUpAllTrialTimes(string userId)
        {
            string[] TiTrTimes = new string[33];


            Console.WriteLine("Getting ALL Trial times for " + userId);
            // Limited to rows whose gameYear is '24'; the user id is passed as a parameter, not
            // concatenated into the text.
            string sqlLap = "SELECT * FROM Laptimes where userId = @userId AND (Session='Time Trial') AND gameYear ='24';";
            Console.WriteLine(sqlLap);

            string laptime_v = "";
            string strTrackName = "";


            if (!MainWindow.pOffline)
            {
                try
                {
                    // A connection is opened for each call and disposed by the using block, even
                    // when reading throws.
                    using (MySqlConnection connection = new MySqlConnection(MainWindow.connString))
                    {
                        connection.Open();
                        using (MySqlCommand command = new MySqlCommand(sqlLap, connection))
                        {
                            command.Parameters.AddWithValue("@userId", userId);
                            Console.WriteLine("3: Reading Time Trial times");
                            using (MySqlDataReader oReader = command.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");

                                while (oReader.Read())
                                {
                                    string laptime_d = MainWindow.convertDatum(oReader[1].ToString());
                                    // Column 7 is formatted as the lap time and column 4 holds the
                                    // track name.
                                    laptime_v = MainWindow.timeFormat(Convert.ToDouble(oReader[7]));

                                    strTrackName = Convert.ToString(oReader[4]);
                                    // A track name that no mTrack value matches gets key 0 and
                                    // overwrites slot 0. A key of 33 or more throws and lands in
                                    // the catch. When several rows share a track, the last one
                                    // read wins.
                                    int key = MainWindow.mTrack.FirstOrDefault(x => x.Value == strTrackName).Key;
                                    TiTrTimes[key] = laptime_v;


                                }



                            }
                        }
                    }
                }
                catch (Exception e1)
                {
                    // After the message, the method returns whatever slots were filled before the
                    // exception.
                    MessageBox.Show("Can't get User trial time. Reason: " + e1.Message, "Team Telemetry");
                }
            }
            return TiTrTimes;



        }


        /// <summary>
        /// Only the last row read is returned (lap time and the three sectors), or empty strings
        /// when there is none, offline, or on an error.
        /// </summary>
        public static (string, string, string, string) LookUpFriendTrialTime(string userId, int myKey)
        {

            Console.WriteLine("Getting Time Trial data for " + userId);
            // Unlike the other queries in this window, there is no gameYear filter, so rows from
            // every game year match.
            string sqlLap = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND (Session='Time Trial');";
            Console.WriteLine(sqlLap);

            string laptime_v = "", s1 = "", s2 = "", s3 = "";



            if (!MainWindow.pOffline)
            {
                try
                {
                    using (MySqlConnection connection = new MySqlConnection(MainWindow.connString))
                    {
                        connection.Open();
                        using (MySqlCommand command = new MySqlCommand(sqlLap, connection))
                        {
                            command.Parameters.AddWithValue("@userId", userId);
                            // The track column is matched against the name that mTrack holds for
                            // myKey, not against the numeric key itself.
                            command.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);
                            Console.WriteLine("3: Reading Time Trial times");
                            using (MySqlDataReader oReader = command.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");

                                while (oReader.Read())
                                {
                                    string laptime_d = MainWindow.convertDatum(oReader[1].ToString());
                                    laptime_v = MainWindow.timeFormat(Convert.ToDouble(oReader[7]));
                                    // Columns 8 to 10 are the three sectors, formatted with
                                    // timeFormatS2.
                                    s1 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[8]));
                                    s2 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[9]));
                                    s3 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[10]));
                                    String getSession = oReader[5].ToString();
                                    String getCar = oReader[6].ToString();


                                }



                            }
                        }
                    }
                }
                catch (Exception e1)
                {
                    MessageBox.Show("Can't get User trial time. Reason: " + e1.Message, "Team Telemetry");
                }
            }

            return (laptime_v, s1, s2, s3);



        }

        /// <summary>
        /// Double-clicking a grid row switches back to the single view. It then selects the
        /// matching combo item, whose SelectionChanged handler reloads the lists.
        /// </summary>
        private void Row_DoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TrackList selectTrack = null;
            if (TrackList.SelectedItem != null)
            {
                // The as cast leaves selectTrack null if the selected item is not a TrackList row.
                selectTrack = TrackList.SelectedItem as TrackList;


            }

            //trackInformation[x, 1] Full Name
            //trackInformation[x, 6] Short Name


            toggleStatus = false;

            MainWindow.windowHallOfFame.Width = 700;
            MainWindow.windowHallOfFame.Height = 880;
            lb_HallTrack.Visibility = Visibility.Visible;
            lb_QualFast.Visibility = Visibility.Visible;
            lb_RaceFast.Visibility = Visibility.Visible;
            lb_TrialFast.Visibility = Visibility.Visible;
            imgNation.Visibility = Visibility.Visible;

            lst_friendsTrial.Visibility = Visibility.Visible;
            lst_friendsQual.Visibility = Visibility.Visible;
            lst_friendsRace.Visibility = Visibility.Visible;
            TrackList.Visibility = Visibility.Hidden;
            pgr_UploadFastestLaps.Visibility=Visibility.Hidden;

            lb_TrialFast.ToolTip = "";

            // Only the layout changes when no row was selected or no combo item matches.
            if (selectTrack != null)
            {
                foreach (var item in cmb_track.Items)
                {
                    // Compares the combo text with TrackName, the same column-6 short name the
                    // combo was filled with. If that item is already selected, setting it raises
                    // no SelectionChanged, and the lists keep what was last loaded.
                    if (item.ToString() == selectTrack.TrackName)
                    {
                        cmb_track.SelectedItem = item;
                        break;
                    }
                }
            }

        }







        /// <summary>
        /// A static method that reaches the window only through MainWindow.windowHallOfFame, and it
        /// needs the collections the constructor creates. It first adds the player's own best lap
        /// per session. When online, it then adds every lap row of every friend in
        /// MainWindow.userIds, each with a delta against the player's time.
        /// </summary>
        public static void FriendsLapTimesRefresh(int myKey)
        {
            // Clearing the collections empties the lists at once, before any lookup that could
            // fail.
            if (FriendsLapTimesTrial.Count > 0)
            {
                FriendsLapTimesTrial.Clear();
            }
            if (FriendsLapTimesQualy.Count > 0)
            {
                FriendsLapTimesQualy.Clear();
            }
            if (FriendsLapTimesRace.Count > 0)
            {
                FriendsLapTimesRace.Clear();
            }

            // Callers may overwrite this heading afterwards, as cmb_track_SelectionChanged does.
            MainWindow.windowHallOfFame.lb_HallTrack.Content = MainWindow.mTrack[myKey].ToString();
            // Binds the lists back to the unsorted collections, because a previous online refresh
            // left them bound to the sorted copies and the Add calls below would otherwise not
            // show.
            MainWindow.windowHallOfFame.lst_friendsTrial.ItemsSource = FriendsLapTimesTrial;
            MainWindow.windowHallOfFame.lst_friendsQual.ItemsSource = FriendsLapTimesQualy;
            MainWindow.windowHallOfFame.lst_friendsRace.ItemsSource = FriendsLapTimesRace;
            MainWindow.windowHallOfFame.lb_TrialFast.Content = "Time Trial ";
            MainWindow.windowHallOfFame.lb_QualFast.Content = "Qualification ";
            MainWindow.windowHallOfFame.lb_RaceFast.Content = "Race ";

            // With ttId at 0 the refresh stops here, leaving three empty lists and the bare
            // session labels.
            if (MainWindow.ttId == 0)
            {
                return;
            }


            try
            {


                // Runs before the LookupFastLap calls; an exception from it, or from anything
                // later, skips to the catch at the end.
                MainWindow.Datenbank_Laden();

                //TT
                if (FriendsLapTimesTrial.Count > 0)
                {
                    FriendsLapTimesTrial.Clear();
                }

                // The tuple fields are used as follows: Item1 time, Item2 date, Item3 car, Item4
                // to Item6 sectors, and Item7 an index into MainWindow.mSession3.
                var dataTrial = MainWindow.LookupFastLap(myKey, 3);
                // The label shows the date exactly as returned, while the list row below gets the
                // reordered date.
                MainWindow.windowHallOfFame.lb_TrialFast.Content = "Time Trial " + dataTrial.Item2 + "   " + dataTrial.Item1 + "   " + dataTrial.Item3;
                // DateConvert is skipped for an empty date, because "".Split('.') yields a single
                // part and reading the second part would throw.
                if (dataTrial.Item2 != "")
                {
                    dataTrial.Item2 = DateConvert(dataTrial.Item2);
                }
                else
                { 
                    dataTrial.Item2 = ""; 
                }

                // The player's own row goes into each list first and is then sorted together with
                // the friends' rows.
                FriendsLapTimesTrial.Add(new RaceLapTimeFriends()
                {
                    friendName = MainWindow.pDriversName,
                    friendDate = dataTrial.Item2,
                    friendLapTime = dataTrial.Item1,
                    friendS1 = dataTrial.Item4,
                    friendS2 = dataTrial.Item5,
                    friendS3 = dataTrial.Item6,
                    friendSession = MainWindow.mSession3[dataTrial.Item7],
                    friendCar = dataTrial.Item3
                });

                // The player's times as numbers become the baselines that every friend delta in
                // the matching session is measured from.
                double deltaTrial = MainWindow.ConvertTime(dataTrial.Item1);
                var dataQualy = MainWindow.LookupFastLap(myKey, 1);
                MainWindow.windowHallOfFame.lb_QualFast.Content = "Qualifying " + dataQualy.Item2 + "   " + dataQualy.Item1 + "   " + dataQualy.Item3;

                double deltaQualy = 0;
                if (dataQualy.Item2 != "")
                {
                    dataQualy.Item2 = DateConvert(dataQualy.Item2);
                }
                else
                {
                    dataQualy.Item2 = "";
                }

                FriendsLapTimesQualy.Add(new RaceLapTimeFriends()
                {
                    friendName = MainWindow.pDriversName,
                    friendDate = dataQualy.Item2,
                    friendLapTime = dataQualy.Item1,
                    friendS1 = dataQualy.Item4,
                    friendS2 = dataQualy.Item5,
                    friendS3 = dataQualy.Item6,
                    friendSession = MainWindow.mSession3[dataQualy.Item7],
                    friendCar = dataQualy.Item3
                });

                // Converted after the list row is added, in the same way as the Time Trial
                // baseline.
                deltaQualy = MainWindow.ConvertTime(dataQualy.Item1);

                var dataRace = MainWindow.LookupFastLap(myKey, 2);
                MainWindow.windowHallOfFame.lb_RaceFast.Content = "Race " + dataRace.Item2 + "   " + dataRace.Item1 + "   " + dataRace.Item3;

                if (dataRace.Item2 != "")
                {
                    dataRace.Item2 = DateConvert(dataRace.Item2);
                }
                else
                {
                    dataRace.Item2 = "";
                }
                FriendsLapTimesRace.Add(new RaceLapTimeFriends()
                {
                    friendName = MainWindow.pDriversName,
                    friendDate = dataRace.Item2,
                    friendLapTime = dataRace.Item1,
                    friendS1 = dataRace.Item4,
                    friendS2 = dataRace.Item5,
                    friendS3 = dataRace.Item6,
                    friendSession = MainWindow.mSession3[dataRace.Item7],
                    friendCar = dataRace.Item3
                });
                // The race baseline for the deltas computed in the third loop.
                double deltaRace = MainWindow.ConvertTime(dataRace.Item1);

                // Offline, the lists keep only the player's three rows and stay bound to the
                // unsorted collections.
                if (!MainWindow.pOffline)
                {


                    // One connection serves all three loops. Each reader is disposed by its using
                    // block before the next command runs, because a MySQL connection allows only
                    // one open reader at a time.
                    using (MySqlConnection connection = new MySqlConnection(MainWindow.connString))
                    {
                        connection.Open();



                        // Each friend is queried once per session, so getUserName is also called
                        // three times per friend.
                        for (int i = 0; i < MainWindow.userIds.Count; i++)  //loop with Time Trial
                        {
                            string nameFriend = MainWindow.getUserName(MainWindow.userIds[i].ToString());
                            // Every matching row becomes its own entry, so a friend with several
                            // stored laps on the track appears several times.
                            string sqlLap = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND (Session='Time Trial')  AND gameYear='24';";
                            using (MySqlCommand command = new MySqlCommand(sqlLap, connection))
                            {
                                command.Parameters.AddWithValue("@userId", MainWindow.userIds[i].ToString());
                                command.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);
                                using (MySqlDataReader oReader = command.ExecuteReader())
                                {
                                    Console.WriteLine("3: Reading_Execution");

                                    while (oReader.Read())
                                    {
                                        string laptime_d = MainWindow.convertDatum(oReader[1].ToString());
                                        string laptime_v = MainWindow.timeFormat(Convert.ToDouble(oReader[7]));
                                        string s1 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[8]));
                                        string s2 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[9]));
                                        string s3 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[10]));
                                        String getSession = oReader[5].ToString();
                                        String getCar = oReader[6].ToString();


                                        // The delta is the friend's converted time minus the
                                        // player's baseline. Unlike the overview grid, there is no
                                        // zero check on either side.
                                        FriendsLapTimesTrial.Add(new RaceLapTimeFriends()
                                        {
                                            friendName = nameFriend,
                                            friendDate = laptime_d,
                                            friendLapTime = laptime_v,
                                            friendS1 = s1,
                                            friendS2 = s2,
                                            friendS3 = s3,
                                            friendSession = getSession,
                                            friendCar = getCar,
                                            friendDelta = MainWindow.timeFormatDeltaComplex(MainWindow.ConvertTime(laptime_v) - deltaTrial),
                                        });
                                    }
                                }
                            }
                            Console.WriteLine("4: Time Trial times " + nameFriend + " done.");
                        }
                        // Sorting compares the formatted time strings, so the order follows text
                        // comparison, not numeric time. The sorted copy is bound, and the filled
                        // collection stays unbound.
                        FriendsLapTimesTrialSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesTrial.OrderBy(x => x.friendLapTime));
                        MainWindow.windowHallOfFame.lst_friendsTrial.ItemsSource = FriendsLapTimesTrialSorted;


                        if (FriendsLapTimesQualy.Count > 0)
                        {
                            // Removes the player's row only if it has been removed elsewhere
                            // first; otherwise this clears it together with any other rows.
                            FriendsLapTimesQualy.Clear();
                        }

                        for (int i = 0; i < MainWindow.userIds.Count; i++)
                        {
                            string nameFriend = MainWindow.getUserName(MainWindow.userIds[i].ToString());
                            // Qualifying takes rows from any of the listed qualifying session
                            // names, again limited to gameYear '24'.
                            string sqlLap = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND (Session='Short Q' OR Session='Q1' OR Session='Q2' OR Session='Q3' OR Session='Short Q' OR Session='QSQ') AND gameYear='24';";
                            using (MySqlCommand command = new MySqlCommand(sqlLap, connection))
                            {
                                command.Parameters.AddWithValue("@userId", MainWindow.userIds[i].ToString());
                                command.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);

                                using (MySqlDataReader oReader = command.ExecuteReader())
                                {
                                    while (oReader.Read())
                                    {

                                        string laptime_d = MainWindow.convertDatum(oReader[1].ToString());
                                        string laptime_v = MainWindow.timeFormat(Convert.ToDouble(oReader[7]));
                                        string s1 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[8]));
                                        string s2 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[9]));
                                        string s3 = MainWindow.timeFormatS2(Convert.ToDouble(oReader[10]));
                                        String getSession = oReader[5].ToString();
                                        String getCar = oReader[6].ToString();
                                        // This value is only written to the console; the delta
                                        // below converts the lap time again.
                                        double convTime = MainWindow.ConvertTime(laptime_v);   // Friend
                                        Console.WriteLine("Friend: " + convTime + " myTime: " + deltaQualy);


                                        FriendsLapTimesQualy.Add(new RaceLapTimeFriends()
                                        {
                                            friendName = nameFriend,
                                            friendDate = laptime_d,
                                            friendLapTime = laptime_v,
                                            friendS1 = s1,
                                            friendS2 = s2,
                                            friendS3 = s3,
                                            friendSession = getSession,
                                            friendCar = getCar,
                                            friendDelta = MainWindow.timeFormatDeltaComplex(MainWindow.ConvertTime(laptime_v) - deltaQualy),
                                        });
                                    }

                                }
                            }

                        }

                        FriendsLapTimesQualySorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesQualy.OrderBy(x => x.friendLapTime));
                        MainWindow.windowHallOfFame.lst_friendsQual.ItemsSource = FriendsLapTimesQualySorted;


                        if (FriendsLapTimesRace.Count > 0)
                        {
                            FriendsLapTimesRace.Clear();
                        }
                        for (int i = 0; i < MainWindow.userIds.Count; i++)
                        {
                            string nameFriend = MainWindow.getUserName(MainWindow.userIds[i].ToString());
                            // Race rows come from the three listed race session names.
                            string sqlLap = "SELECT * FROM Laptimes where userId = @userId AND track = @track AND (Session = 'Race' OR Session = 'R2' OR Session = 'R3') AND gameYear='24';";

                            using (MySqlCommand command = new MySqlCommand(sqlLap, connection))
                            {
                                command.Parameters.AddWithValue("@userId", MainWindow.userIds[i].ToString());
                                command.Parameters.AddWithValue("@track", MainWindow.mTrack[myKey]);
                                using (MySqlDataReader oReader = command.ExecuteReader())
                                {
                                    while (oReader.Read())
                                    {
                                        string laptime_d = MainWindow.convertDatum(oReader[1].ToString());
                                        string laptime_v = MainWindow.timeFormat(Convert.ToDouble(oReader[7]));
                                        // Race sectors are formatted with timeFormatS, while the
                                        // other two sessions use timeFormatS2.
                                        string s1 = MainWindow.timeFormatS(Convert.ToDouble(oReader[8]));
                                        string s2 = MainWindow.timeFormatS(Convert.ToDouble(oReader[9]));
                                        string s3 = MainWindow.timeFormatS(Convert.ToDouble(oReader[10]));
                                        String getSession = oReader[5].ToString();
                                        String getCar = oReader[6].ToString();

                                        FriendsLapTimesRace.Add(new RaceLapTimeFriends()
                                        {
                                            friendName = nameFriend,
                                            friendDate = laptime_d,
                                            friendLapTime = laptime_v,
                                            friendS1 = s1,
                                            friendS2 = s2,
                                            friendS3 = s3,
                                            friendSession = getSession,
                                            friendCar = getCar,
                                            friendDelta = MainWindow.timeFormatDeltaComplex(MainWindow.ConvertTime(laptime_v) - deltaRace),

                                        });

                                    }

                                }
                            }

                        }


                        // Same text sort and rebinding as for the other two sessions.
                        FriendsLapTimesRaceSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesRace.OrderBy(x => x.friendLapTime));
                        MainWindow.windowHallOfFame.lst_friendsRace.ItemsSource = FriendsLapTimesRaceSorted;

                    }
                }
            }
            catch
            {
                // Any exception ends the refresh with only a console line and no dialog. The lists
                // keep the rows added so far and may stay bound to the unsorted collections.
                Console.WriteLine("Can't establish mysql for Hall of Fame connection.");
            }
        }

    }
}
