using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The Statistic tab's live part, refreshed with UpdateTab: the session's rule options, the
    /// time remaining, the session's best lap and sectors with their holders, the player's own
    /// bests and their gaps, the player's best on the track from the local database, the best
    /// friend's time trial lap from the team database, and the engineer's messages.
    /// </summary>
    public partial class TabWindow
    {
        private (int track, int mode, int laps) personalBestKey = (-1, 0, 0);
        private (int track, ulong friend) friendBestKey = (-1, 0);

        public void UpdateStatisticLive()
        {
            ShowMessages(MainWindow.engineerMessages, lb_engineerMsg, tab_Statistic);
            PacketSessionData s = MainWindow.m_lastSession;
            if (s == null)
                return;
            Label[] settings =
            {
                lbTyreTemperatureModel, lbRecoveryMode, lbSurfaceType, lbLowFuelMode, lbUnsafePitRelease2, lbPitLaneTyreSim, lbCarDamage,
                lbCarDamageRate, lbCollisions, lbCollisionsOffForFirstLapOnly, lbUnsafePitRelease, lbParcFerme, lbPitLaneTyreSim2,
                lbCornerCuttingStringency, lbFormationLap, lbLicenceLevelSolo, lbLicenceLevelMP, lbRaceStarts
            };
            string[] texts = StrategyTexts.SessionSettings(s);
            for (int i = 0; i < settings.Length; i++)
                settings[i].Content = texts[i];
            lb_m_sessionTimeLeftStatistics.Content = "Time remaining: " + MainWindow.timeRemaining(MainWindow.m_sessionTimeLeft);

            // The session's bests and who holds them.
            int holder = Array.IndexOf(MainWindow.m_driverIdAbr, MainWindow.m_bestLap_DriverID);
            byte bestLapNum = holder >= 0 ? MainWindow.m_lastSessionHistory[holder]?.m_bestLapTimeLapNum ?? 0 : (byte)0;
            lb_bestLapTimeLap.Content = bestLapNum > 0 ? "Lap " + bestLapNum : "";
            ShowTime(lb_bestLapTime, lb_bestLapTimeDriver, MainWindow.temp_FastestLapTime, MainWindow.m_bestLap_DriverID, false);
            ShowTime(lb_S1_VeryBest, lb_S1_VeryBestDriver, MainWindow.temp_verybestS1R, MainWindow.m_bestS1_DriverID, true);
            ShowTime(lb_S2_VeryBest, lb_S2_VeryBestDriver, MainWindow.temp_verybestS2R, MainWindow.m_bestS2_DriverID, true);
            ShowTime(lb_S3_VeryBest, lb_S3_VeryBestDriver, MainWindow.temp_verybestS3R, MainWindow.m_bestS3_DriverID, true);

            // The player's bests of the session against the session's.
            int car = MainWindow.m_playerCarIndex;
            ShowOwn(lb_YourBestLapTime, lb_PersonalTimeDiff, MainWindow.temp_bestLap[car], MainWindow.temp_FastestLapTime, false);
            ShowOwn(lb_S1_YourVeryBest, lb_S1_YourVeryBestDiff, MainWindow.temp_bestS1R[car], MainWindow.temp_verybestS1R, true);
            ShowOwn(lb_S2_YourVeryBest, lb_S2_YourVeryBestDiff, MainWindow.temp_bestS2R[car], MainWindow.temp_verybestS2R, true);
            ShowOwn(lb_S3_YourVeryBest, lb_S3_YourVeryBestDiff, MainWindow.temp_bestS3R[car], MainWindow.temp_verybestS3R, true);

            // The player's best on the track of this session kind (1 qualifying, 2 race, 3 time
            // trial; practice compares with qualifying), looked up again after each lap.
            int track = MainWindow.m_trackId;
            if (track >= MainWindow.trackInformation.GetLength(0))
                return;
            int mode = s.m_sessionType == 18 ? 3 : s.m_sessionType >= 15 ? 2 : 1;
            var key = (track, mode, MainWindow.data_lap[car]);
            if (key != personalBestKey)
            {
                personalBestKey = key;
                try
                {
                    var best = MainWindow.LookupFastLap(track, mode);
                    lb_PersonalBest.Content = (best.Item2 + "  " + best.Item3).Trim();
                    lb_HYourBestLapTime.Content = best.Item1;
                    lb_S1_HYourVeryBest.Content = best.Item4;
                    lb_S2_HYourVeryBest.Content = best.Item5;
                    lb_S3_HYourVeryBest.Content = best.Item6;
                }
                catch (Exception ex)
                {
                    MainWindow.SimpleDebugText(DateTime.Now + ": Statistic / can't read the personal best. Reason: " + ex.Message);
                }
            }

            // The best friend's time trial lap on the track, from the team database once per
            // track (away from the UI thread, the server may be slow).
            var friendKey = (track, MainWindow.ttBestFriend);
            if (friendKey != friendBestKey && !MainWindow.pOffline && MainWindow.ttBestFriend != 0 && MainWindow.connString != "")
            {
                friendBestKey = friendKey;
                string friend = MainWindow.ttBestFriend.ToString();
                Task.Run(() =>
                {
                    var lap = HallOfFame.LookUpFriendTrialTime(friend, track);
                    string name = MainWindow.getUserName(friend);
                    Dispatcher.InvokeAsync(() =>
                    {
                        lb_FriendBest.Content = name;
                        lb_FriendBestLapTime.Content = lap.Item1;
                        lb_S1_FriendVeryBest.Content = lap.Item2;
                        lb_S2_FriendVeryBest.Content = lap.Item3;
                        lb_S3_FriendVeryBest.Content = lap.Item4;
                    });
                });
            }
        }

        /// <summary>
        /// A session best (seconds, 0 = none yet) and the name of the car whose driver id holds it.
        /// </summary>
        private static void ShowTime(Label time, Label driver, double seconds, int driverId, bool sector)
        {
            int car = Array.IndexOf(MainWindow.m_driverIdAbr, driverId);
            time.Content = seconds > 0 ? (sector ? MainWindow.timeFormatS(seconds) : MainWindow.timeFormat(seconds)) : "";
            driver.Content = seconds > 0 && car >= 0 ? MainWindow.CarName(car) : "";
        }

        /// <summary>
        /// The player's best and its gap to the session's best (green when it is the best).
        /// </summary>
        private static void ShowOwn(Label time, Label diff, double own, double best, bool sector)
        {
            time.Content = own > 0 ? (sector ? MainWindow.timeFormatS(own) : MainWindow.timeFormat(own)) : "";
            if (own > 0 && best > 0)
                MainWindow.timeFormatDeltaComplex2(diff, own, best);
            else
                diff.Content = "";
        }
    }
}
