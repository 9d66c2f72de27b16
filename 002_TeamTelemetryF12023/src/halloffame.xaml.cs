/*
 * Shows a hall-of-fame window that compares lap times on a chosen track, or across all tracks,
 * between the local driver and a set of other users read from a MySQL Laptimes table. Picking a
 * track in the combo box calls FriendsLapTimesRefresh, which fills three static collections (time
 * trial, qualifying, race): the local driver's best lap comes from LookupFastLap, and every id in
 * userIds adds its rows from the database, each with a delta to that local lap. The compare button
 * flips toggleStatus between this per-track view and an overview grid. The overview pairs the
 * local time-trial best with the best friend's time on each of tracks 0 to 32, and double-clicking
 * a row returns to the per-track view. Track names, flags and track details come from the shared
 * mTrack, mFlag and trackInformation tables, and the static refresh reaches the controls through
 * the shared windowHallOfFame instance.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using static TeamTelemetry_F1_2023.MainWindow;
using MySqlConnector;
using System.Windows.Threading;
using System.ComponentModel;

namespace TeamTelemetry_F1_2023
{
    public partial class HallOfFame : Window
    {
        /// <summary>
        /// Unsorted working lists for each session type; they are static because the static
        /// FriendsLapTimesRefresh fills them. Each "Sorted" twin is a new collection built from
        /// them after loading, and that copy is what the list view finally shows.
        /// </summary>
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrial;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesTrialSorted;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualy;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesQualySorted;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRace;
        public static ObservableCollection<RaceLapTimeFriends> FriendsLapTimesRaceSorted;
        /// <summary>
        /// Rows of the all-tracks overview grid; it is cleared and rebuilt each time the overview
        /// is switched on.
        /// </summary>
        public static ObservableCollection<TrackList> OverviewTracks;

        /// <summary>
        /// False while the per-track lists are shown, true while the all-tracks overview grid is
        /// shown; the compare button flips it and every path back to the track view resets it to
        /// false.
        /// </summary>
        private bool toggleStatus;

        private Action _emptyDelegate = delegate { };
        public HallOfFame()
        {
            // Each collection is seeded with one blank row and bound before any data loads, so the
            // lists have a source from the start. FriendsLapTimesRefresh dereferences these
            // statics, so this constructor must run before the first refresh.
            InitializeComponent();
            // finde die schnellste Zeit Trial

            FriendsLapTimesTrial = new ObservableCollection<RaceLapTimeFriends>
            {
                new RaceLapTimeFriends
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = "",
                }
        };
            lst_friendsTrial.ItemsSource = FriendsLapTimesTrial;

            FriendsLapTimesQualy = new ObservableCollection<RaceLapTimeFriends>
            {
                new RaceLapTimeFriends
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = "",
                }
        };
            lst_friendsQual.ItemsSource = FriendsLapTimesQualy;

            FriendsLapTimesRace = new ObservableCollection<RaceLapTimeFriends>
            {
                new RaceLapTimeFriends
                {
                    friendName = "",
                    friendDate = "",
                    friendLapTime = "",
                }
        };
            lst_friendsRace.ItemsSource = FriendsLapTimesRace;

            OverviewTracks = new ObservableCollection<TrackList>
            {
                new TrackList
                {
                    TrackName = "Melbourne",
                }
            };
            TrackList.ItemsSource = OverviewTracks;
        }


        /// <summary>
        /// Window_Closing always cancels, so this only collapses the window if it closes by some
        /// other route.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancelling the close and hiding the window keeps this instance alive, so the shared
        /// windowHallOfFame reference used by the static refresh keeps pointing to live controls.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
        }

        private void cmb_track_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo items are the track names from mTrack's values; names are turned back into
            // keys by value search in the selection handlers.
            var trackName = mTrack.Values.ToList();
            if (sender is ComboBox box)
            {
                box.ItemsSource = trackName;
                // Moving from no selection to index 0 raises SelectionChanged, so the first
                // track's times load as soon as the combo box is ready.
                box.SelectedIndex = 0;
            }
        }

        private void cmb_track_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int myKey;
            if (sender is ComboBox comboBox)
            {
                string trackName = comboBox.SelectedItem as string;

                // A name not found in mTrack gives the default pair, so the key falls back to 0,
                // which is also the result when SelectedItem is null.
                myKey = mTrack.FirstOrDefault(x => x.Value == trackName).Key;
                FriendsLapTimesRefresh(myKey);

                // Column 4 of trackInformation holds the index into mFlag used for the flag image.
                int i = Convert.ToInt16(trackInformation[myKey, 4]);
                imgNation.Source = new BitmapImage(mFlag[i]);

                lb_HallTrack.Content = trackInformation[myKey, 1];

                // Resets the window to the per-track layout, so picking a track while the overview
                // is open also leaves the overview and clears toggleStatus.
                windowHallOfFame.Width = 700;
                windowHallOfFame.Height = 880;
                lb_HallTrack.Visibility = Visibility.Visible;
                lb_QualFast.Visibility = Visibility.Visible;
                lb_RaceFast.Visibility = Visibility.Visible;
                lb_TrialFast.Visibility = Visibility.Visible;
                imgNation.Visibility = Visibility.Visible;
                lst_friendsTrial.Visibility = Visibility.Visible;
                lst_friendsQual.Visibility = Visibility.Visible;
                lst_friendsRace.Visibility = Visibility.Visible;
                TrackList.Visibility = Visibility.Hidden;
                pgr_UploadFastestLaps.Visibility = Visibility.Hidden;
                btn_compare.Content = "Complete Comparison";
                toggleStatus = false;
            }
        }

        /// <summary>
        /// Turns a dot-separated day.month.year string into year-month-day, e.g. "07.05.2023"
        /// becomes "2023-05-07". Each part is copied unchanged, without padding or checks. An input
        /// with fewer than two dots makes the date[1] or date[2] index throw.
        /// </summary>
        public static string DateConvert(string inputDate)
        {
            string[] date = inputDate.Split('.');

            var d = date[0];
            var m = date[1];
            var j = date[2];

            return j + "-" + m + '-' + d;
        }

        public static void FriendsLapTimesRefresh(int myKey)
        {
            // The three working lists are emptied and rebound first, so the lists show empty and
            // the labels show only the session name whenever the early return below or the catch
            // cuts the load short.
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
            windowHallOfFame.lb_HallTrack.Content = mTrack[myKey].ToString();
            windowHallOfFame.lst_friendsTrial.ItemsSource = FriendsLapTimesTrial;
            windowHallOfFame.lst_friendsQual.ItemsSource = FriendsLapTimesQualy;
            windowHallOfFame.lst_friendsRace.ItemsSource = FriendsLapTimesRace;
            windowHallOfFame.lb_TrialFast.Content = "Time Trial ";
            windowHallOfFame.lb_QualFast.Content = "Qualification ";
            windowHallOfFame.lb_RaceFast.Content = "Race ";

            // Nothing is queried when ttId or ttBestFriend is 0 or the program is offline, so the
            // lists stay empty.
            if ((ttId == 0) || (ttBestFriend == 0) || (pOffline == true))
            {
                return;
            }

            try
            {
                // A single connection serves all three session passes. Any exception in any pass
                // jumps to the catch, so passes that already finished keep their sorted lists and
                // the rest stay empty.
                using (var conn = new MySqlConnection(connString))
                {
                    Datenbank_Laden();

                    conn.Open();

                    Console.WriteLine("Measuring time for Time Trial / Qualifying / Race - times");

                    // all known driver personal best times on the selected track

                    // SCHRITT 1 MEIN ZEIT "MyBestTime" - Trial, Quali , Race für die gewählte Strecke

                    // Sammle Zeiten Zeitfahrten
                    // clear the observable collection
                    if (FriendsLapTimesTrial.Count > 0)
                    {
                        FriendsLapTimesTrial.Clear();
                    }

                    // Mode 3 is the time-trial lookup. In the returned tuple Item1 is the lap
                    // time, Item2 the date, Item3 the car, Item4 to Item6 the sectors and Item7
                    // the session, as the assignments below show.
                    var qq = LookupFastLap(myKey, 3);
                    windowHallOfFame.lb_TrialFast.Content = "Time Trial " + qq.Item2 + "   " + qq.Item1 + "   " + qq.Item3;
                    // The date is reformatted only after it has been written into the label, so
                    // the label keeps the original format and the list row gets year-month-day.
                    qq.Item2 = DateConvert(qq.Item2);
                    FriendsLapTimesTrial.Add(new RaceLapTimeFriends()
                    {
                        friendName = pDriversName,
                        friendDate = qq.Item2,
                        friendLapTime = qq.Item1,
                        friendS1 = qq.Item4,
                        friendS2 = qq.Item5,
                        friendS3 = qq.Item6,
                        friendSession = qq.Item7,
                        friendCar = qq.Item3
                    });

                    // The local lap in numeric form is the reference for every friend delta in
                    // this pass.
                    double myTime = ConvertTime(qq.Item1);

                    Console.WriteLine("Lap Time: " + ConvertTime(qq.Item1).ToString());

                    // MAIN - die gesammelten Zeiten nochmal durchgehen und FRIENDS Zeitfahren hinzufügen
                    for (int i = 0; i < userIds.Count; i++)
                    {
                        Console.WriteLine(userIds[i]);

                        // Friends name bestimmen
                        string fnFriend;
                        fnFriend = getUserName(userIds[i].ToString());

                        // Zeitfahrten
                        Console.WriteLine("1: Getting Time Trial data for " + fnFriend);
                        string queryTT = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND track = @track AND (Session='Time Trial');";

                        Console.WriteLine(queryTT);

                        using (MySqlCommand cmdBesttime = new MySqlCommand(queryTT, conn))
                        {
                            cmdBesttime.Parameters.AddWithValue("@userId", userIds[i].ToString());
                            cmdBesttime.Parameters.AddWithValue("@track", mTrack[myKey]);
                            // execute the command and read results
                            Console.WriteLine("3: Reading Time Trial times");
                            using (MySqlDataReader reader = cmdBesttime.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");
                                while (reader.Read())
                                {
                                    // Columns are read by position: 1 date, 5 session, 6 car, 7
                                    // lap time, 8 to 10 sectors. The lap value is formatted first
                                    // and then parsed back by ConvertTime for the delta.
                                    string myDate = convertDatum(reader[1].ToString());
                                    string myLaptime = timeFormat(Convert.ToDouble(reader[7]));
                                    string myS1 = timeFormatS2(Convert.ToDouble(reader[8]));
                                    string myS2 = timeFormatS2(Convert.ToDouble(reader[9]));
                                    string myS3 = timeFormatS2(Convert.ToDouble(reader[10]));
                                    string mySession = reader[5].ToString();
                                    string myCarname = reader[6].ToString();

                                    FriendsLapTimesTrial.Add(new RaceLapTimeFriends()
                                    {
                                        friendName = fnFriend,
                                        friendDate = myDate,
                                        friendLapTime = myLaptime,
                                        friendS1 = myS1,
                                        friendS2 = myS2,
                                        friendS3 = myS3,
                                        friendSession = mySession,
                                        friendCar = myCarname,
                                        friendDelta = timeFormatDeltaComplex(ConvertTime(myLaptime) - myTime)
                                    });
                                }
                            }
                        }
                        Console.WriteLine("4: Time Trial times " + fnFriend + " done.");
                    }

                    // The sort key is the formatted lap-time string, so rows are ordered as text,
                    // not as numbers. The local driver's own row sits in the same list and is
                    // sorted with the others.
                    FriendsLapTimesTrialSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesTrial.OrderBy(x => x.friendLapTime));
                    windowHallOfFame.lst_friendsTrial.ItemsSource = FriendsLapTimesTrialSorted;
                    Console.WriteLine("5: Time Trial times sorted. Complete.");

                    // Sammle Zeiten Qualy
                    // clear the observable collection
                    if (FriendsLapTimesQualy.Count > 0)
                    {
                        FriendsLapTimesQualy.Clear();
                    }
                    var ww = LookupFastLap(myKey, 1);
                    windowHallOfFame.lb_QualFast.Content = "Qualifying " + ww.Item2 + "   " + ww.Item1 + "   " + ww.Item3;
                    // Stays 0 when there is no local qualifying lap, so each friend's delta then
                    // equals their full lap time (e.g. a 92.4 s friend lap shows a delta of 92.4
                    // s).
                    double myTimeQ = 0;

                    // Only this pass checks for an empty date before calling DateConvert, so a
                    // missing local qualifying lap adds no own row but the friend rows still load.
                    if (ww.Item2 != "")
                    {
                        ww.Item2 = DateConvert(ww.Item2);
                        FriendsLapTimesQualy.Add(new RaceLapTimeFriends()
                        {
                            friendName = pDriversName,
                            friendDate = ww.Item2,
                            friendLapTime = ww.Item1,
                            friendS1 = ww.Item4,
                            friendS2 = ww.Item5,
                            friendS3 = ww.Item6,
                            friendSession = ww.Item7,
                            friendCar = ww.Item3
                        });
                        myTimeQ = ConvertTime(ww.Item1);
                    }

                    Console.WriteLine("Anzahl Freunde: " + userIds.Count.ToString());
                    for (int i = 0; i < userIds.Count; i++)
                    {
                        Console.WriteLine(userIds[i]);

                        // Friends name bestimmen
                        string fnFriend;
                        fnFriend = getUserName(userIds[i].ToString());

                        Console.WriteLine("1: Getting Qualy data for " + fnFriend);
                        // Qualifying covers the Short Q, Q1, Q2 and Q3 sessions together.
                        string queryTT = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND track = @track AND (Session='Short Q' OR Session='Q1' OR Session='Q2' or Session='Q3');";

                        Console.WriteLine(queryTT);

                        using (MySqlCommand cmdBesttime = new MySqlCommand(queryTT, conn))
                        {
                            cmdBesttime.Parameters.AddWithValue("@userId", userIds[i].ToString());
                            cmdBesttime.Parameters.AddWithValue("@track", mTrack[myKey]);
                            // execute the command and read results
                            Console.WriteLine("3: Reading QUAL");
                            using (MySqlDataReader reader = cmdBesttime.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");
                                while (reader.Read())
                                {
                                    string myDate = convertDatum(reader[1].ToString());
                                    string myLaptime = timeFormat(Convert.ToDouble(reader[7]));
                                    string myS1 = timeFormatS2(Convert.ToDouble(reader[8]));
                                    string myS2 = timeFormatS2(Convert.ToDouble(reader[9]));
                                    string myS3 = timeFormatS2(Convert.ToDouble(reader[10]));
                                    string mySession = reader[5].ToString();
                                    string myCarname = reader[6].ToString();

                                    double timeFriendQ = ConvertTime(myLaptime);

                                    Console.WriteLine("Friend: " + timeFriendQ.ToString() + " myTime: " + myTimeQ.ToString());

                                    FriendsLapTimesQualy.Add(new RaceLapTimeFriends()
                                    {
                                        friendName = fnFriend,
                                        friendDate = myDate,
                                        friendLapTime = myLaptime,
                                        friendS1 = myS1,
                                        friendS2 = myS2,
                                        friendS3 = myS3,
                                        friendSession = mySession,
                                        friendCar = myCarname,
                                        friendDelta = timeFormatDeltaComplex(ConvertTime(myLaptime) - myTimeQ)
                                    });
                                }
                            }
                        }
                    }
                    FriendsLapTimesQualySorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesQualy.OrderBy(x => x.friendLapTime));
                    windowHallOfFame.lst_friendsQual.ItemsSource = FriendsLapTimesQualySorted;
                    // Sammle Zeiten  Race
                    // clear the observable collection
                    if (FriendsLapTimesRace.Count > 0)
                    {
                        FriendsLapTimesRace.Clear();
                    }
                    // Mode 2 is the race lookup. As in the time-trial pass, DateConvert runs on
                    // the date with no empty check.
                    var ee = LookupFastLap(myKey, 2);
                    windowHallOfFame.lb_RaceFast.Content = "Race " + ee.Item2 + "   " + ee.Item1 + "   " + ee.Item3;
                    ee.Item2 = DateConvert(ee.Item2);
                    FriendsLapTimesRace.Add(new RaceLapTimeFriends()
                    {
                        friendName = pDriversName,
                        friendDate = ee.Item2,
                        friendLapTime = ee.Item1,
                        friendS1 = ee.Item4,
                        friendS2 = ee.Item5,
                        friendS3 = ee.Item6,
                        friendSession = ee.Item7,
                        friendCar = ee.Item3
                    });

                    double myTimeR = ConvertTime(ee.Item1);

                    for (int i = 0; i < userIds.Count; i++)
                    {
                        Console.WriteLine(userIds[i]);

                        // Friends name bestimmen
                        string fnFriend;
                        fnFriend = getUserName(userIds[i].ToString());

                        // Session die eine Zeit haben
                        Console.WriteLine("Getting Race data for " + fnFriend);
                        string queryTT = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND track = @track AND session = 'Race';";

                        Console.WriteLine(queryTT);

                        using (MySqlCommand cmdBesttime = new MySqlCommand(queryTT, conn))
                        {
                            cmdBesttime.Parameters.AddWithValue("@userId", userIds[i].ToString());
                            cmdBesttime.Parameters.AddWithValue("@track", mTrack[myKey]);
                            Console.WriteLine("3: Reading Race times");
                            // execute the command and read results
                            using (MySqlDataReader reader = cmdBesttime.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");
                                while (reader.Read())
                                {
                                    string myDate = convertDatum(reader[1].ToString());
                                    string myLaptime = timeFormat(Convert.ToDouble(reader[7]));
                                    // Race sectors use timeFormatS, while the trial and qualifying
                                    // passes use timeFormatS2.
                                    string myS1 = timeFormatS(Convert.ToDouble(reader[8]));
                                    string myS2 = timeFormatS(Convert.ToDouble(reader[9]));
                                    string myS3 = timeFormatS(Convert.ToDouble(reader[10]));
                                    string mySession = reader[5].ToString();
                                    string myCarname = reader[6].ToString();

                                    FriendsLapTimesRace.Add(new RaceLapTimeFriends()
                                    {
                                        friendName = fnFriend,
                                        friendDate = myDate,
                                        friendLapTime = myLaptime,
                                        friendS1 = myS1,
                                        friendS2 = myS2,
                                        friendS3 = myS3,
                                        friendSession = mySession,
                                        friendCar = myCarname,
                                        friendDelta = timeFormatDeltaComplex(ConvertTime(myLaptime) - myTimeR)
                                    });
                                }
                            }
                        }
                    }
                    FriendsLapTimesRaceSorted = new ObservableCollection<RaceLapTimeFriends>(FriendsLapTimesRace.OrderBy(x => x.friendLapTime));
                    windowHallOfFame.lst_friendsRace.ItemsSource = FriendsLapTimesRaceSorted;
                    // Ende Conn
                }
            }
            catch
            {
                // The exception is swallowed with only a console line, whatever step failed.
                Console.WriteLine("Can't establish mysql for Hall of Fame connection.");
            }
        }
        private void Toggle_Button_Click(object sender, RoutedEventArgs e)
        {
            // Flips the view flag; the branch below then builds either the overview or the
            // per-track view.
            if (toggleStatus == false)
            {
                toggleStatus = true;
            }
            else
            {
                toggleStatus = false;
            }

            if (toggleStatus == true)
            {
                windowHallOfFame.Width = 700;
                windowHallOfFame.Height = 880;
                lb_HallTrack.Content = "Time Trial";
                lb_QualFast.Visibility = Visibility.Hidden;
                lb_RaceFast.Visibility = Visibility.Hidden;
                lb_TrialFast.Visibility = Visibility.Visible;
                // Flag index 0 is shown while the overview is open.
                imgNation.Source = new BitmapImage(mFlag[0]);
                lst_friendsTrial.Visibility = Visibility.Hidden;
                lst_friendsQual.Visibility = Visibility.Hidden;
                lst_friendsRace.Visibility = Visibility.Hidden;
                TrackList.Visibility = Visibility.Visible;
                btn_compare.Content = "Single Comparison";

                if (OverviewTracks.Count > 0)
                {
                    OverviewTracks.Clear();
                }
                lb_TrialFast.Content = "Overview Lap Times Best Friend";
                pgr_UploadFastestLaps.Value = 0;

                // Grid columns 3 and 4 are headed with the local driver and the best friend,
                // matching TrackTime1 and TrackTime2 in each row.
                TrackList.Columns[3].Header = pDriversName;
                TrackList.Columns[4].Header = getUserName(ttBestFriend.ToString());

                int trialGood = 0;
                int trialBad = 0;

                // One query fetches all of the best friend's time-trial laps, indexed by track
                // key; this view fetches no other user's laps.
                string[] getTrialTimesFriend = LookUpAllTrialTimes(ttBestFriend.ToString());

                // Walks track keys 0 to 32, the same 33 slots as the array returned by
                // LookUpAllTrialTimes.
                for (int i = 0; i <= 32; i++)
                {
                    int cNation = Convert.ToInt16(trackInformation[i, 4]);

                    var tracktime1 = LookupFastLap(i, 3);
                    var tracktime2 = getTrialTimesFriend[i];
                    string fTrackTimeDelta = "";
                    double diffTime1 = ConvertTime(tracktime1.Item1);
                    double diffTime2 = ConvertTime(tracktime2);
                    // A converted time of 0 counts as no time, so the delta text stays blank
                    // unless both drivers have a lap.
                    if ((diffTime1 == 0) || (diffTime2 == 0))
                    {
                        fTrackTimeDelta = "";
                    }
                    else
                    {
                        // Friend minus local, the same sign as the per-track lists: positive means
                        // the local driver is faster.
                        fTrackTimeDelta = timeFormatDeltaComplex((diffTime2) - diffTime1);
                    }

                    // recDelta is a bar size scaled to parts per thousand of the faster lap and
                    // clamped to the range 1 to 100; teal marks a local win, red a friend win, and
                    // the dark colour a tie or a missing time.
                    SolidColorBrush recDeltaColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00D2BE"));
                    double recDelta = 0;

                    if (diffTime1 > 0 && diffTime2 > 0)
                    {
                        if ((diffTime1 - diffTime2) < 0)
                        {

                            recDeltaColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF00D2BE"));
                            // Local is faster. For example, local 90.0 s and friend 90.5 s give
                            // (0.5 / 90.0) × 1000 ≈ 5.6. A gap of 10 % or more hits the cap of
                            // 100, and any gap under 0.1 % is raised to 1.
                            recDelta = Math.Max(Math.Min((((diffTime2 - diffTime1) / diffTime1) * 1000), 100), 1);
                            trialGood++;
                        }

                        if ((diffTime1 - diffTime2) > 0)
                        {
                            recDeltaColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFDC0000"));
                            // Friend is faster, scaled against the friend's lap. For example,
                            // local 91.0 s and friend 90.0 s give (1.0 / 90.0) × 1000 ≈ 11.1,
                            // counted as a loss.
                            recDelta = Math.Max(Math.Min((((diffTime1 - diffTime2) / diffTime2) * 1000), 100), 1);
                            trialBad++;
                        }

                        if ((diffTime1 - diffTime2) == 0)
                        {
                            recDelta = 0;
                            // An exact tie keeps a bar size of 0 and the dark colour and counts
                            // toward neither tally.
                            recDeltaColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B1E2D"));
                        }
                    }
                    else
                    {
                        recDeltaColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF1B1E2D"));
                    }

                    OverviewTracks.Add(new TrackList()
                    {
                        TrackName = mTrack[i],
                        TrackNameToolTip = trackInformation[i, 1],
                        TrackNation = mFlag[cNation],
                        TrackLocation = trackInformation[i, 2],
                        TrackTime1 = tracktime1.Item1,
                        TrackTime2 = getTrialTimesFriend[i],
                        TrackDelta = fTrackTimeDelta,
                        TrackRecDelta = recDelta,
                        TrackRecDeltaColor = recDeltaColor
                    });
                }
                // The tooltip shows the tally as local wins : friend wins over the tracks where
                // both have a lap.
                lb_TrialFast.ToolTip = "Result " + trialGood.ToString() + " : " + trialBad.ToString();
            }
            else
            {
                windowHallOfFame.Width = 700;
                windowHallOfFame.Height = 880;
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

                // Back in the per-track view, the combo box's current track is reloaded, because
                // the overview replaced the lists' header and flag.
                if (cmb_track is not null)
                {
                    string trackName = cmb_track.SelectedItem as string;

                    // Same name-to-key search as the selection handler; an unknown or null name
                    // falls back to key 0.
                    var myKey = mTrack.FirstOrDefault(x => x.Value == trackName).Key;

                    FriendsLapTimesRefresh(myKey);

                    int i = Convert.ToInt16(trackInformation[myKey, 4]);
                    imgNation.Source = new BitmapImage(mFlag[i]);
                }
            }
        }

        private string[] LookUpAllTrialTimes(string userId)
        {
            // One slot per track key 0 to 32. Tracks without a row keep null, and the whole array
            // stays null when offline or when the query fails.
            string[] mylaptimes = new string[33];
            // gets all time trial times for a given user
            Console.WriteLine("Getting ALL Trial times for " + userId);
            // Zeitfahrten
            string queryTT = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND (Session='Time Trial');";

            Console.WriteLine(queryTT);

            string myLaptime = "";
            string strTrackName = "";

            if (pOffline == false)
            {
                try
                {
                    using (var conn = new MySqlConnection(connString))
                    {
                        conn.Open();

                        using (MySqlCommand cmdBesttime = new MySqlCommand(queryTT, conn))
                        {
                            cmdBesttime.Parameters.AddWithValue("@userId", userId);
                            // execute the command and read results
                            Console.WriteLine("3: Reading Time Trial times");
                            using (MySqlDataReader reader = cmdBesttime.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");
                                while (reader.Read())
                                {
                                    string myDate = convertDatum(reader[1].ToString());
                                    myLaptime = timeFormat(Convert.ToDouble(reader[7]));
                                    // Column 4 is the track name, mapped back to a key by
                                    // searching mTrack's values; a name not found lands on key 0.
                                    // Several rows for one track overwrite each other, so the last
                                    // row read wins.
                                    strTrackName = Convert.ToString(reader[4]);
                                    int myKey = mTrack.FirstOrDefault(x => x.Value == strTrackName).Key;
                                    mylaptimes[myKey] = myLaptime;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the per-track refresh, a failure here is shown to the user in a
                    // message box.
                    System.Windows.MessageBox.Show("Can't get User trial time. Reason: " + ex.Message, "Team Telemetry");
                }
            }
            return mylaptimes;
        }

        /// <summary>
        /// Returns the time-trial lap from the last row read for this user and track, or an empty
        /// string when there is none, when offline, or when the query fails.
        /// </summary>
        public static string LookUpFriendTrialTime(string userId, int myKey)
        {
            // gets a single time trial for a given user and track
            Console.WriteLine("Getting Time Trial data for " + userId);
            // Zeitfahrten
            string queryTT = "SELECT * FROM teamtelemetry.Laptimes where userId = @userId AND track = @track AND (Session='Time Trial');";

            Console.WriteLine(queryTT);

            string myLaptime = "";

            if (pOffline == false)
            {
                try
                {
                    using (var conn = new MySqlConnection(connString))
                    {
                        conn.Open();

                        using (MySqlCommand cmdBesttime = new MySqlCommand(queryTT, conn))
                        {
                            cmdBesttime.Parameters.AddWithValue("@userId", userId);
                            cmdBesttime.Parameters.AddWithValue("@track", mTrack[myKey]);
                            // execute the command and read results
                            Console.WriteLine("3: Reading Time Trial times");
                            using (MySqlDataReader reader = cmdBesttime.ExecuteReader())
                            {
                                Console.WriteLine("3: Reading_Execution");
                                while (reader.Read())
                                {
                                    string myDate = convertDatum(reader[1].ToString());
                                    myLaptime = timeFormat(Convert.ToDouble(reader[7]));
                                    string myS1 = timeFormatS2(Convert.ToDouble(reader[8]));
                                    string myS2 = timeFormatS2(Convert.ToDouble(reader[9]));
                                    string myS3 = timeFormatS2(Convert.ToDouble(reader[10]));
                                    string mySession = reader[5].ToString();
                                    string myCarname = reader[6].ToString();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show("Can't get User trial time. Reason: " + ex.Message, "Team Telemetry");
                }
            }
            return myLaptime;
        }

        /// <summary>
        /// Returns from the overview to the per-track layout, then selects the combo entry at the
        /// double-clicked row's index; that selection change raises SelectionChanged, which loads
        /// the times.
        /// </summary>
        private void Row_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            int i = TrackList.SelectedIndex;
            toggleStatus = false;
            windowHallOfFame.Width = 700;
            windowHallOfFame.Height = 880;
            lb_HallTrack.Visibility = Visibility.Visible;
            lb_QualFast.Visibility = Visibility.Visible;
            lb_RaceFast.Visibility = Visibility.Visible;
            lb_TrialFast.Visibility = Visibility.Visible;
            imgNation.Visibility = Visibility.Visible;
            lst_friendsTrial.Visibility = Visibility.Visible;
            lst_friendsQual.Visibility = Visibility.Visible;
            lst_friendsRace.Visibility = Visibility.Visible;
            TrackList.Visibility = Visibility.Hidden;
            pgr_UploadFastestLaps.Visibility = Visibility.Hidden;
            lb_TrialFast.ToolTip = "";
            // The grid row index is used directly as the combo position. If the index equals the
            // current selection, no SelectionChanged fires and the lists keep their earlier
            // content.
            cmb_track.SelectedIndex = i;
        }
    }
}
