using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ellipse = System.Windows.Shapes.Ellipse;
using Polyline = System.Windows.Shapes.Polyline;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The live race views, refreshed once a second by RefreshTab on the UI thread: the race
    /// timing table and the analysis window's timing list (RaceData rows), the best-lap lists
    /// (BestLapTimingsClass rows), the Track, Best, Timing and Career tabs, the statistics window
    /// following its driver and the rival choice after a rename. The row values come from
    /// LiveTiming; the names, brushes and images are added here.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Track id whose map LoadTrack read last (-1 = none yet).
        /// </summary>
        public static int loadedTrackId = -1;
        private static PacketLapData raceTableShown, tabTableShown, bestTabShown, bestWindowShown;
        private static PacketFinalClassificationData finalShown;
        private static string careerShown = "";
        private static int statsShownCar = -1, statsShownLaps = -1;
        private static Ellipse[] carDots;
        private static double mapMinU, mapMinV, mapScale = 1;
        private const double MapWidth = 600, MapHeight = 400, MapMargin = 20;

        /// <summary>
        /// Race timing table, while open: the session labels, and the rows rebuilt when new lap
        /// data came or a name or column changed (triggerRaceTable).
        /// </summary>
        private static void UpdateRaceTimingTable()
        {
            RaceTimeTable w = windowRaceTimingTable;
            UpdateTimingList(w.LstNamesTemp, w.LbMSessionTimeLeft, w.LbCarsOnTrack, "", ref triggerRaceTable, ref raceTableShown);
        }

        /// <summary>
        /// Timing tab (cycle 3): the same rows as the race timing table, rebuilt on new lap data
        /// or triggerTabTable.
        /// </summary>
        private static void UpdateTabTiming()
        {
            TabWindow w = windowTab;
            UpdateTimingList(w.lstNames_temp, w.lb_m_session_time_left2, w.lb_carsOnTrack2, "Time remaining: ", ref triggerTabTable, ref tabTableShown);
        }

        /// <summary>
        /// A timing list (RaceData rows) with its session labels: the rows rebuilt when lap data
        /// other than the shown came or its trigger is set, which also sets its columns anew.
        /// </summary>
        private static void UpdateTimingList(ListView list, Label timeLeft, Label cars, string prefix, ref bool trigger, ref PacketLapData shown)
        {
            SessionLabels(timeLeft, cars, prefix);
            PacketLapData lap = m_lastLapData;
            if (lap == null || !trigger && lap == shown)
                return;
            if (trigger)
                TimingColumns(list);
            trigger = false;
            shown = lap;
            ShowRows(list, RaceRows(lap, list.Foreground), r => ((RaceData)r).DriverName);
        }

        /// <summary>
        /// Best tab (cycle 2): the best laps, rebuilt on new lap data or triggerQLapTime (tab
        /// click), theoretical best, time left and cars on track.
        /// </summary>
        private static void UpdateTabBest()
        {
            TabWindow w = windowTab;
            SessionLabels(w.lb_m_session_time_left, w.lb_carsOnTrack, "Time remaining: ");
            w.lb_theoBestTime.Content = TheoreticalBest();
            PacketLapData lap = m_lastLapData;
            if (lap == null || !triggerQLapTime && lap == bestTabShown)
                return;
            triggerQLapTime = false;
            bestTabShown = lap;
            ShowRows(w.lst_BestLapTimings, BestRows(lap, w.lst_BestLapTimings.Foreground), r => ((BestLapTimingsClass)r).DriverName);
        }

        /// <summary>
        /// Best lap timings window, while open: the same rows and labels as the Best tab.
        /// </summary>
        private static void UpdateBestLapTimings()
        {
            BestLapTimings w = windowBestLapTimings;
            if (w == null)
                return;
            SessionLabels(w.LbSessionTimeLeft, w.LbCarsOnTrack, "Time remaining: ");
            w.LbTheoryBestTime.Content = TheoreticalBest();
            PacketLapData lap = m_lastLapData;
            if (lap == null || lap == bestWindowShown)
                return;
            bestWindowShown = lap;
            ShowRows(w.LstBestLapTimings, BestRows(lap, w.LstBestLapTimings.Foreground), r => ((BestLapTimingsClass)r).DriverName);
        }

        /// <summary>
        /// Track tab (cycle 1): the track length, the map of the current track (read again when
        /// the track changed, another view loaded another map, or the track's file appeared) and
        /// the cars on it at their positions from the motion packet.
        /// </summary>
        private static void UpdateTabTrack()
        {
            TabWindow w = windowTab;
            PacketSessionData session = m_lastSession;
            if (session == null || m_trackId >= track_rotate.Length)
                return;
            w.lb_trackLength.Content = "Track length: " + session.m_trackLength + " m";
            if (ShowTrack(w.myPolyline, w.myCanvasRaceTrackPosition, ref carDots))
                w.DrawRaceTrackWindowRival(m_trackId);
        }

        /// <summary>
        /// The map of the current track as the line (read again when the track changed, another
        /// view loaded another map, or the track's file appeared; drawn again when the line shows
        /// another) and the cars on the canvas at their positions from the motion packet; true
        /// when the map was drawn anew. The Track tab and the race track widget show it.
        /// </summary>
        public static bool ShowTrack(Polyline line, Canvas cars, ref Ellipse[] dots)
        {
            if (!LoadCurrentTrack())
                return false;
            string map = m_trackId + ";" + m1_gesamt1;
            bool drawn = !Equals(line.Tag, map);
            if (drawn)
            {
                DrawTrackMap(line);
                line.Tag = map;
            }
            if (dots == null)
            {
                dots = new Ellipse[22];
                for (int i = 0; i < 22; i++)
                    cars.Children.Add(dots[i] = new Ellipse { Width = 12, Height = 12, Visibility = Visibility.Hidden });
            }
            PacketMotionData motion = m_lastMotion;
            for (int i = 0; i < 22; i++)
            {
                bool shown = motion != null && m1_gesamt1 > 0 && i < m_numCars && m_position[i] > 0;
                dots[i].Visibility = shown ? Visibility.Visible : Visibility.Hidden;
                if (!shown)
                    continue;
                // World position turned by the track's rotation, as LoadTrack turns the map.
                CarMotionData m = motion.m_carMotionData[i];
                var (x, z) = TurnByTrack(m_trackId, m.m_worldPositionX, m.m_worldPositionZ);
                Point p = MapPoint(x, z);
                Canvas.SetLeft(dots[i], p.X - 6);
                Canvas.SetTop(dots[i], p.Y - 6);
                dots[i].Fill = TeamBrush(i);
                dots[i].Stroke = i == m_playerCarIndex ? Brushes.White : Brushes.Black;
                dots[i].StrokeThickness = i == m_playerCarIndex ? 3 : 1;
                dots[i].ToolTip = m_position[i] + " " + CarName(i);
            }
            return drawn;
        }

        /// <summary>
        /// Reads the current track's map into the shared track points when it isn't the loaded
        /// one: the track changed, another view loaded another map, or the track's file appeared.
        /// False while no session or no known track is there.
        /// </summary>
        public static bool LoadCurrentTrack()
        {
            if (m_lastSession == null || m_trackId >= track_rotate.Length)
                return false;
            if (loadedTrackId != m_trackId || m1_gesamt1 == 0 && File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\Track_" + m_trackId + ".csv")))
                LoadTrack(m_trackId);
            return true;
        }

        /// <summary>
        /// Career tab (cycle 7): its labels again only when one of their values changed, so the
        /// tab is left alone while the user works in it.
        /// </summary>
        private static void UpdateTabCareerLive()
        {
            string shown = string.Join("|", m_seasonLinkIdentifier, m_weekendLinkIdentifier, m_sessionLinkIdentifier, m_aiDifficulty, TT_DistanceDriven / 100, pLanguage);
            if (shown == careerShown)
                return;
            careerShown = shown;
            windowTab.UpdateTabCareer();
        }

        /// <summary>
        /// The statistics window, while open, shows each new lap of its driver (not in the final
        /// classification, whose laps do not grow).
        /// </summary>
        private static void FollowStats()
        {
            int car = statsDriverIdx;
            if (windowStats.modeCall == 3 || car < 0 || car >= 22 || car == statsShownCar && data_lap[car] == statsShownLaps)
                return;
            statsShownCar = car;
            statsShownLaps = data_lap[car];
            windowTab.UpdateStats(car);
        }

        /// <summary>
        /// After a rename the rival choice takes the new names with the next participants packet.
        /// </summary>
        private static void RefreshRivalSelection()
        {
            triggerRivalSelection = false;
            rivalNames = "";
        }

        private static List<RaceData> RaceRows(PacketLapData lap, Brush foreground)
        {
            SolidColorBrush normal = foreground as SolidColorBrush ?? Brushes.White;
            var rows = new List<RaceData>();
            foreach (TimingRow t in LiveTiming.Rows(lap, m_lastSessionHistory, m_playerCarIndex, m_sessionType, pLiveTimingDelta, pLiveTimeColors))
            {
                var row = new RaceData
                {
                    DriverPos = t.Position, DriverGridPos = t.Grid, DriverName = CarName(t.Car), ColorDriverName = NameBrush(t.Car, normal), ColorTeam = TeamBrush(t.Car),
                    DriverS1 = t.Sectors[0], ColorS1 = TimingBrush(t.SectorColors[0], normal), DriverS2 = t.Sectors[1], ColorS2 = TimingBrush(t.SectorColors[1], normal),
                    DriverS3 = t.Sectors[2], ColorS3 = TimingBrush(t.SectorColors[2], normal), DriverLastLap = t.LastLap, ColorLastLap = TimingBrush(t.LastLapColor, normal),
                    DriverLastLapDelta = t.LastLapDelta, ColorLastLapDelta = TimingBrush(t.LastLapDeltaColor, normal), DriverDiff = t.Diff, DriverWarnings = t.Warnings,
                    DriverPenalty = t.Penalty, DriverBestLap = t.BestLap, ColorBestLap = TimingBrush(t.BestLapColor, normal), DriverPit = t.Pit
                };
                // The tyre fitted now when the history has no stint yet.
                SetStints(row, t.Stints);
                if (t.Stints.Count == 0)
                    row.DriverTyres1 = TyreImage(m_tyreVisualCompound[t.Car]);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Slots 1..8 of a row's tyre column (DriverTyresN, DriverTyresHistN), one a stint.
        /// </summary>
        private static void SetStints(object row, List<TyreStint> stints)
        {
            for (int k = 0; k < Math.Min(8, stints.Count); k++)
            {
                TyreStint s = stints[k];
                row.GetType().GetProperty("DriverTyres" + (k + 1)).SetValue(row, TyreImage(s.Visual));
                row.GetType().GetProperty("DriverTyresHist" + (k + 1)).SetValue(row, (s.Visual < mTyreLong.Length ? mTyreLong[s.Visual] : "") + ", laps " + s.FirstLap + "-" + s.LastLap);
            }
        }

        /// <summary>
        /// The main window's final classification list: rebuilt when a final classification came
        /// or a driver was edited (triggerFinalClass), one row a finishing position, with the
        /// name, abbreviation and colours kept for that position (DriverEdit), the gap to the
        /// winner and the tyre stints of the car's session history.
        /// </summary>
        public static void UpdateFinalClassification()
        {
            PacketFinalClassificationData fc = m_lastFinalClassification;
            if (!(Application.Current.MainWindow is MainWindow main) || fc == null || fc == finalShown && !triggerFinalClass)
                return;
            triggerFinalClass = false;
            finalShown = fc;
            bool race = LiveTiming.IsRace(m_sessionType);
            SolidColorBrush normal = main.lst_finalClassification.Foreground as SolidColorBrush ?? Brushes.Black;
            var rows = new List<FinalClass>();
            for (int pos = 1; pos <= finishNumDrivers; pos++)
            {
                int car = finalDriverCar[pos], id = m_driverIdAbr[car];
                FinalClassificationData d = fc.m_classificationData[car];
                var row = new FinalClass
                {
                    DriverPos = pos, DriverName = finalDriverName[pos], DriverNameAbrv = finalDriverNameAbrv[pos], DriverTeam = TeamOf(car).Name,
                    DriverNation = mFlag[m_driverNation[id]], DriverRaceNumber = m_racenumber[id],
                    DriverGap = pos == 1 ? "" : RecordedSession.Gap(d, fc.m_classificationData[finalDriverCar[1]], race), DriverPoints = d.m_points,
                    DriverBestLapTime = d.m_bestLapTimeInMS > 0 ? timeFormat(d.m_bestLapTimeInMS / 1000.0) : "", DriverPenaltyTime = d.m_penaltiesTime,
                    DriverNumPenalty = d.m_numPenalties, DriverNumPitStops = d.m_numPitStops, DriverGridPos = d.m_gridPosition,
                    DriverStatus = d.m_resultStatus < mResultStatus.Length ? mResultStatus[d.m_resultStatus] : "",
                    ColorDriver = driverColor[pos] ?? Brushes.Transparent, ColorDriverText = driverColorText[pos] ?? normal
                };
                SetStints(row, LiveTiming.Stints(m_lastSessionHistory[car], d.m_numLaps));
                rows.Add(row);
            }
            ShowRows(main.lst_finalClassification, rows, r => ((FinalClass)r).DriverPos.ToString());
        }

        private static List<BestLapTimingsClass> BestRows(PacketLapData lap, Brush foreground)
        {
            SolidColorBrush normal = foreground as SolidColorBrush ?? Brushes.Black;
            var rows = new List<BestLapTimingsClass>();
            foreach (TimingRow t in LiveTiming.BestLaps(LiveTiming.Rows(lap, m_lastSessionHistory, m_playerCarIndex, m_sessionType, pLiveTimingDelta, pLiveTimeColors)))
                rows.Add(new BestLapTimingsClass
                {
                    DriverPos = t.Position, DriverName = CarName(t.Car), ColorDriverName = NameBrush(t.Car, normal), ColorTeam = TeamBrush(t.Car),
                    DriverS1 = t.BestSectors[0], ColorS1 = TimingBrush(t.BestSectorColors[0], normal), DriverS2 = t.BestSectors[1], ColorS2 = TimingBrush(t.BestSectorColors[1], normal),
                    DriverS3 = t.BestSectors[2], ColorS3 = TimingBrush(t.BestSectorColors[2], normal), DriverBestLap = t.BestLap, ColorBestLap = TimingBrush(t.BestLapColor, normal),
                    DriverDiff = t.BestDiff, DriverLaps = t.Laps.ToString(), DriverTyres = TyreImage(m_tyreVisualCompound[t.Car]),
                    DriverStatus = LiveTiming.DriverStatus(t.DriverStatus, t.ResultStatus, mResultStatus)
                });
            return rows;
        }

        /// <summary>
        /// Puts the rows into the list, keeping the selected driver selected.
        /// </summary>
        private static void ShowRows<T>(ListView list, List<T> rows, Func<object, string> name)
        {
            string selected = list.SelectedItem != null ? name(list.SelectedItem) : null;
            list.ItemsSource = rows;
            list.SelectedItem = rows.FirstOrDefault(r => selected != null && name(r) == selected);
        }

        /// <summary>
        /// Delta column (7) shown with pLastLapDelta, Gap column (8) headed by pLiveTimingDelta.
        /// </summary>
        private static void TimingColumns(ListView list)
        {
            if (list.View is GridView view && view.Columns.Count > 8)
            {
                view.Columns[7].Width = pLastLapDelta ? 100 : 0;
                view.Columns[8].Header = pLiveTimingDelta ? "Interval" : "Gap";
            }
        }

        private static void SessionLabels(Label timeLeft, Label cars, string prefix)
        {
            if (m_lastSession != null)
                timeLeft.Content = prefix + timeRemaining(m_sessionTimeLeft);
            PacketLapData lap = m_lastLapData;
            if (lap != null)
                cars.Content = "Cars on track: " + LiveTiming.CarsOnTrack(lap, m_numCars) + "/" + m_numCars;
        }

        private static string TheoreticalBest()
        {
            return temp_verybestS1R > 0 && temp_verybestS2R > 0 && temp_verybestS3R > 0 ? "Theoretical best: " + timeFormat(temp_verybestS1R + temp_verybestS2R + temp_verybestS3R) : "";
        }

        private static SolidColorBrush TeamBrush(int car) => TeamOf(car).Colour;

        /// <summary>
        /// The player's name in its team's colour (pTakeColor), the team-mate's too
        /// (pTakeColorTeammate), as TeamOf gives it; other names keep the list's colour.
        /// </summary>
        public static SolidColorBrush NameBrush(int car, SolidColorBrush normal)
        {
            var (own, mate) = OwnOrMate(car);
            return own && pTakeColor || mate && pTakeColorTeammate ? TeamOf(car).Colour : normal;
        }

        private static SolidColorBrush TimingBrush(TimingColor colour, SolidColorBrush normal)
        {
            switch (colour)
            {
                case TimingColor.SessionBest: return Brushes.Magenta;
                case TimingColor.PersonalBest: return Brushes.Green;
                case TimingColor.Invalid: return Brushes.Red;
                case TimingColor.Faster: return Brushes.LightGreen;
                case TimingColor.Slower: return Brushes.Red;
                default: return normal;
            }
        }

        private static Uri TyreImage(int visual) => mTyreImg != null && visual < mTyreImg.Length ? mTyreImg[visual] : null;

        /// <summary>
        /// Shows the image at uri, loaded only when the element shows another one; a null uri
        /// leaves the element as it is.
        /// </summary>
        public static void SetImage(Image image, Uri uri)
        {
            if (uri != null && (image.Source as BitmapImage)?.UriSource != uri)
                image.Source = new BitmapImage(uri);
        }

        /// <summary>
        /// Draws the loaded map as the line, fitted into the map area.
        /// </summary>
        private static void DrawTrackMap(Polyline line)
        {
            var points = new PointCollection();
            if (m1_gesamt1 > 0)
            {
                bool flip = track_flip[m_trackId];
                var u = Enumerable.Range(0, m1_gesamt1).Select(i => flip ? -trackZ1d[i] : trackX1d[i]).ToArray();
                var v = Enumerable.Range(0, m1_gesamt1).Select(i => flip ? trackX1d[i] : trackZ1d[i]).ToArray();
                mapMinU = u.Min();
                mapMinV = v.Min();
                mapScale = Math.Max(Math.Max((u.Max() - mapMinU) / (MapWidth - 2 * MapMargin), (v.Max() - mapMinV) / (MapHeight - 2 * MapMargin)), 1e-6);
                for (int i = 0; i < m1_gesamt1; i += Math.Max(1, track_raster[m_trackId]))
                    points.Add(MapPoint(trackX1d[i], trackZ1d[i]));
                points.Add(MapPoint(trackX1d[0], trackZ1d[0]));
            }
            line.Points = points;
        }

        /// <summary>
        /// Canvas point of a turned world position (x, z), the axes swapped for a flipped track.
        /// </summary>
        private static Point MapPoint(double x, double z)
        {
            bool flip = track_flip[m_trackId];
            return new Point(MapMargin + ((flip ? -z : x) - mapMinU) / mapScale, MapMargin + ((flip ? x : z) - mapMinV) / mapScale);
        }
    }
}
