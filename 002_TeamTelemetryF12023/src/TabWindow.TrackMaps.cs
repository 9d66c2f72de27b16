/*
 * Loads a track's recorded outline and display settings, then draws the track map and a telemetry
 * cursor overlay for the setup tab. LoadTrackSetup fills shared static arrays with distance, X, Z
 * and sector values for each sample, records where sectors 1 and 2 begin, and reads a per-track
 * settings file for rotation, scale, offsets and description labels. RotateTrackSetup turns the
 * raw points by the track's configured angle into the rotated arrays, which
 * DrawRaceTrackWindowSetup scales to fit a 420 by 300 area and draws as three sector-coloured
 * polylines. The expected order is load, then rotate, then draw, because drawing reads only the
 * rotated arrays and the sample count set while loading. DrawCursor separately rebuilds the
 * overlay on myTDA: a red vertical line and boxes of values read at the sample index under
 * cursor1X.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// TabWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Description labels for the setup track map. Each call to LoadTrackSetup clears this list
        /// and refills it from the rows after the TrackDescription marker in the settings file.
        /// Being an ObservableCollection, it raises a change notification for the Clear and for
        /// each Add.
        /// </summary>
        public static ObservableCollection<RaceTrackDescription> myTrackDescSetup { get; set; } = new ObservableCollection<RaceTrackDescription>();

        /// <summary>
        /// Rebuilds the cursor overlay. The line's position comes from CursorPosX, but every value
        /// shown is read at the truncated sample index (int)cursor1X.X, so that index must be
        /// inside every array the current selections read.
        /// </summary>
        private void DrawCursor(double CursorPosX, double XPointer)
        {
            // With no measurement length or an inactive overlay, the else branch only empties the
            // overlay.
            if (laengeMessung1 > 0 && myTDAActive)
            {
                // The overlay is rebuilt from scratch on every call; without this Clear, each
                // cursor move would stack another line, box and label set on top of the old ones.
                myTDA.Children.Clear();
                // In WPF, a panel that is not hit-test visible lets mouse input pass through to
                // whatever lies beneath it, so the overlay never takes input meant for the chart.
                myTDA.IsHitTestVisible = false;
                Line cursorLine = new Line();
                cursorLine.Stroke = System.Windows.Media.Brushes.Red;
                cursorLine.StrokeThickness = 4.0;
                // The line is drawn 34 px left of CursorPosX, so a cursor at 300 gives a line at x
                // = 266, spanning y 15 to 320.
                cursorLine.X1 = CursorPosX - 34.0;
                cursorLine.X2 = CursorPosX - 34.0;
                cursorLine.Y1 = 15.0;
                cursorLine.Y2 = 320.0;
                string flText = "";
                string frText = "";
                string rlText = "";
                string rrText = "";
                string lowerText1 = "";
                string lowerText2 = "";
                // These are the defaults. A value of telemetryScenariosSelection3 outside 0..3
                // keeps the 60 by 25 lower box and leaves both lower texts empty.
                double lowerBoxWidth = 60.0;
                double lowerBoxHeight = 25.0;
                double upperBoxWidth = 70.0;
                // telemetryScenariosSelection1 picks which set of four per-wheel arrays fills the
                // upper box. Suspension, surface temperature and tyre pressure are shown to one
                // decimal; the other sets are shown as whole numbers.
                if (telemetryScenariosSelection1 == 0)
                {
                    flText = "FL: " + mR_susFL[(int)cursor1X.X].ToString("0.0");
                    frText = "FR: " + mR_susFR[(int)cursor1X.X].ToString("0.0");
                    rlText = "RL: " + mR_susRL[(int)cursor1X.X].ToString("0.0");
                    rrText = "RR: " + mR_susRR[(int)cursor1X.X].ToString("0.0");
                }

                if (telemetryScenariosSelection1 == 1)
                {
                    flText = "FL: " + mR_tempSurfaceFL[(int)cursor1X.X].ToString("0.0");
                    frText = "FR: " + mR_tempSurfaceFR[(int)cursor1X.X].ToString("0.0");
                    rlText = "RL: " + mR_tempSurfaceRL[(int)cursor1X.X].ToString("0.0");
                    rrText = "RR: " + mR_tempSurfaceRR[(int)cursor1X.X].ToString("0.0");
                }

                if (telemetryScenariosSelection1 == 2)
                {
                    flText = "FL: " + mR_tempInnerFL[(int)cursor1X.X].ToString("0");
                    frText = "FR: " + mR_tempInnerFR[(int)cursor1X.X].ToString("0");
                    rlText = "RL: " + mR_tempInnerRL[(int)cursor1X.X].ToString("0");
                    rrText = "RR: " + mR_tempInnerRR[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection1 == 3)
                {
                    flText = "FL: " + mR_brakeFL[(int)cursor1X.X].ToString("0");
                    frText = "FR: " + mR_brakeFR[(int)cursor1X.X].ToString("0");
                    rlText = "RL: " + mR_brakeRL[(int)cursor1X.X].ToString("0");
                    rrText = "RR: " + mR_brakeRR[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection1 == 4)
                {
                    flText = "FL: " + mR_wheelSlipFL[(int)cursor1X.X].ToString("0");
                    frText = "FR: " + mR_wheelSlipFR[(int)cursor1X.X].ToString("0");
                    rlText = "RL: " + mR_wheelSlipRL[(int)cursor1X.X].ToString("0");
                    rrText = "RR: " + mR_wheelSlipRR[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection1 == 5)
                {
                    flText = "FL: " + mR_wheelSpeedFL[(int)cursor1X.X].ToString("0");
                    frText = "FR: " + mR_wheelSpeedFR[(int)cursor1X.X].ToString("0");
                    rlText = "RL: " + mR_wheelSpeedRL[(int)cursor1X.X].ToString("0");
                    rrText = "RR: " + mR_wheelSpeedRR[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection1 == 7)
                {
                    flText = "FL: " + mR_tyrePressureFL[(int)cursor1X.X].ToString("0.0");
                    frText = "FR: " + mR_tyrePressureFR[(int)cursor1X.X].ToString("0.0");
                    rlText = "RL: " + mR_tyrePressureRL[(int)cursor1X.X].ToString("0.0");
                    rrText = "RR: " + mR_tyrePressureRR[(int)cursor1X.X].ToString("0.0");
                }

                // For selections 6 and 8 no text is set and the upper box gets zero width, so
                // nothing shows in the upper area.
                if (telemetryScenariosSelection1 == 8 || telemetryScenariosSelection1 == 6)
                {
                    upperBoxWidth = 0.0;
                }

                // The lower box is sized to its content: two rows (App/Brk) need a height of 35,
                // while a single row needs 20.
                if (telemetryScenariosSelection3 == 0)
                {
                    lowerBoxWidth = 80.0;
                    lowerBoxHeight = 35.0;
                    lowerText1 = "App: " + mR_app[(int)cursor1X.X].ToString("0.0");
                    lowerText2 = "Brk: " + mR_brk[(int)cursor1X.X].ToString("0.0");
                }

                if (telemetryScenariosSelection3 == 1)
                {
                    lowerBoxWidth = 85.0;
                    lowerBoxHeight = 20.0;
                    lowerText1 = "Spd: " + mR_engine[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection3 == 2)
                {
                    lowerBoxWidth = 60.0;
                    lowerBoxHeight = 20.0;
                    lowerText1 = "Gear: " + mR_gear[(int)cursor1X.X].ToString("0");
                }

                if (telemetryScenariosSelection3 == 3)
                {
                    lowerBoxWidth = 80.0;
                    lowerBoxHeight = 20.0;
                    lowerText1 = "Spd: " + mR_veh[(int)cursor1X.X].ToString("0");
                }

                // Labels normally sit left of the cursor. For cursorX = 300 the labels start at
                // 140 and their 100 px right-aligned text ends at 240, and the upper box spans 180
                // to 250. Below 140 the whole group moves 100 px right, so that at cursorX = 100
                // the labels start at 40 instead of falling off the left edge.
                double offsetX = -160.0;
                double lowerBoxOffsetX = -10.0;
                double cursorX = CursorPosX;
                if (cursorX < 140.0)
                {
                    offsetX = -60.0;
                    lowerBoxOffsetX = -5.0;
                }

                double marginTop = 30.0;
                // Opaque white, since all four ARGB components are 255. This brush is shared by
                // every label.
                SolidColorBrush foreground = new SolidColorBrush(Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue));
                Rectangle upperBox = new Rectangle();
                upperBox.Width = upperBoxWidth;
                upperBox.Height = 65.0;
                upperBox.Fill = System.Windows.Media.Brushes.Black;
                upperBox.Stroke = System.Windows.Media.Brushes.Black;
                upperBox.StrokeThickness = 2.0;
                upperBox.Opacity = 0.7;
                // The extra 40 px lines the 70 px box up under the right-aligned end of the 100 px
                // label column.
                upperBox.Margin = new Thickness(cursorX + offsetX + 40.0, marginTop, 0.0, 0.0);
                Rectangle lowerBox = new Rectangle();
                lowerBox.Width = lowerBoxWidth;
                lowerBox.Height = lowerBoxHeight;
                lowerBox.Fill = System.Windows.Media.Brushes.Black;
                lowerBox.Stroke = System.Windows.Media.Brushes.Black;
                lowerBox.StrokeThickness = 2.0;
                lowerBox.Opacity = 0.7;
                // The lower box starts at y = 220, which is the same top as lowerLabel1;
                // lowerLabel2 sits 15 px further down.
                lowerBox.Margin = new Thickness(cursorX + offsetX + lowerBoxOffsetX + 40.0, marginTop + 190.0, 0.0, 0.0);
                TextBlock flLabel = new TextBlock();
                flLabel.Text = flText;
                flLabel.Width = 100.0;
                flLabel.Foreground = foreground;
                flLabel.FontWeight = FontWeights.Bold;
                // Right alignment puts the ends of the values against the box edge nearest the
                // cursor line.
                flLabel.HorizontalAlignment = HorizontalAlignment.Right;
                flLabel.TextAlignment = TextAlignment.Right;
                marginTop = 30.0;
                // The four wheel rows are placed 15 px apart, at y 30, 45, 60 and 75, which fits
                // within the 65 px upper box that starts at 30.
                flLabel.Margin = new Thickness(cursorX + offsetX, marginTop, 0.0, 0.0);
                TextBlock frLabel = new TextBlock();
                frLabel.Text = frText;
                frLabel.Width = 100.0;
                frLabel.Foreground = foreground;
                frLabel.FontWeight = FontWeights.Bold;
                frLabel.TextAlignment = TextAlignment.Right;
                marginTop = 45.0;
                frLabel.Margin = new Thickness(cursorX + offsetX, marginTop, 0.0, 0.0);
                TextBlock rlLabel = new TextBlock();
                rlLabel.Text = rlText;
                rlLabel.Width = 100.0;
                rlLabel.Foreground = foreground;
                rlLabel.FontWeight = FontWeights.Bold;
                rlLabel.TextAlignment = TextAlignment.Right;
                marginTop = 60.0;
                rlLabel.Margin = new Thickness(cursorX + offsetX, marginTop, 0.0, 0.0);
                TextBlock rrLabel = new TextBlock();
                rrLabel.Text = rrText;
                rrLabel.Width = 100.0;
                rrLabel.Foreground = foreground;
                rrLabel.FontWeight = FontWeights.Bold;
                rrLabel.TextAlignment = TextAlignment.Right;
                marginTop = 75.0;
                rrLabel.Margin = new Thickness(cursorX + offsetX, marginTop, 0.0, 0.0);
                TextBlock lowerLabel1 = new TextBlock();
                lowerLabel1.Text = lowerText1;
                lowerLabel1.Width = 100.0;
                lowerLabel1.Foreground = foreground;
                lowerLabel1.FontWeight = FontWeights.Bold;
                lowerLabel1.TextAlignment = TextAlignment.Right;
                marginTop = 0.0;
                lowerLabel1.Margin = new Thickness(cursorX + offsetX, marginTop + 220.0, 0.0, 0.0);
                TextBlock lowerLabel2 = new TextBlock();
                lowerLabel2.Text = lowerText2;
                lowerLabel2.Width = 100.0;
                lowerLabel2.Foreground = foreground;
                lowerLabel2.FontWeight = FontWeights.Bold;
                lowerLabel2.TextAlignment = TextAlignment.Right;
                marginTop = 15.0;
                lowerLabel2.Margin = new Thickness(cursorX + offsetX, marginTop + 220.0, 0.0, 0.0);
                // Order sets z-order. The boxes go first so the text is drawn over them, and the
                // line goes last so it stays on top of everything.
                myTDA.Children.Add(upperBox);
                myTDA.Children.Add(lowerBox);
                myTDA.Children.Add(flLabel);
                myTDA.Children.Add(frLabel);
                myTDA.Children.Add(rlLabel);
                myTDA.Children.Add(rrLabel);
                myTDA.Children.Add(lowerLabel1);
                myTDA.Children.Add(lowerLabel2);
                myTDA.Children.Add(cursorLine);
                // Once the overlay is built, the setup track map is updated through
                // DrawRaceTrackWindowPositionSetup, using the shared setup track id.
                DrawRaceTrackWindowPositionSetup(MainWindow.setupTrackId);
            }
            else
            {
                // Leaves the overlay empty when there is no measurement or the overlay is
                // inactive.
                myTDA.Children.Clear();
            }
        }

        /// <summary>
        /// Runs in two stages, each with its own error handling, so a missing outline file does not
        /// stop the settings file from being read, and the reverse. Either stage may fail silently
        /// and leave the earlier static values in place.
        /// </summary>
        public static void LoadTrackSetup(int trackId)
        {
            try
            {
            // The outline file is expected as Tracks\Track_<id>.csv beside the executable, with
            // each row holding distance;X;Z;sector.
            using (StreamReader trackReader = new StreamReader(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\Track_" + trackId + ".csv"), Encoding.UTF8))
            {
                string? line;
                // Only the distance array is zeroed. The X, Z and sector arrays are simply
                // overwritten row by row.
                for (int i = 0; i < setupdist1.Length; i++)
                {
                    setupdist1[i] = 0.0;
                }

                int sector = 0;
                int lastSector = 0;
                // These sentinels are replaced by the first row read. They end up holding the
                // bounds of the unrotated X and Z values.
                posx_min = 9999.9;
                posy_min = 9999.9;
                posx_max = -9999.9;
                posy_max = -9999.9;
                int index = 0;
                // A parse error or an index past the end of an array ends the read quietly; rows
                // parsed before the failing one stay in the arrays.
                try
                {
                    while ((line = trackReader.ReadLine()) != null)
                    {
                        // Decimal commas are changed to points before each field is split on ';'
                        // and parsed.
                        line = line.Replace(',', '.');
                        string[] fields = line.Split(';');
                        // Distance, X and Z are stored divided by 100, so a raw distance of 12345
                        // becomes 123.45. The sector number is stored unscaled.
                        setupdist1[index] = Convert.ToDouble(fields[0]) / 100.0;
                        setuptrackX1[index] = Convert.ToDouble(fields[1]) / 100.0;
                        setuptrackZ1[index] = Convert.ToDouble(fields[2]) / 100.0;
                        setupsector1[index] = Convert.ToDouble(fields[3]);
                        if (setuptrackX1[index] < posx_min)
                        {
                            posx_min = setuptrackX1[index];
                        }

                        if (setuptrackX1[index] > posx_max)
                        {
                            posx_max = setuptrackX1[index];
                        }

                        if (setuptrackZ1[index] < posy_min)
                        {
                            posy_min = setuptrackZ1[index];
                        }

                        if (setuptrackZ1[index] > posy_max)
                        {
                            posy_max = setuptrackZ1[index];
                        }

                        sector = Convert.ToInt32(setupsector1[index]);
                        // The distance is recorded only on the first row where the sector changes
                        // to 1 or to 2, which marks where that sector begins. Convert.ToInt32
                        // rounds a double to the nearest integer, so 1234.56 gives 1235.
                        if (sector != lastSector && sector == 1)
                        {
                            setupm1_s1 = Convert.ToInt32(setupdist1[index]);
                            Console.WriteLine("S1 length: {0}", setupm1_s1);
                        }

                        if (sector != lastSector && sector == 2)
                        {
                            setupm1_s2 = Convert.ToInt32(setupdist1[index]);
                            Console.WriteLine("S2 length: {0}", setupm1_s2);
                        }

                        lastSector = sector;
                        index++;
                        // After the loop this holds the index of the last row read, so a 500-row
                        // file gives 499. The rotate and draw loops use it as an exclusive bound.
                        setup1_mgesamt1 = index - 1;
                    }

                    trackReader.Close();
                }
                catch (Exception)
                {
                }
            }
            }
            catch (Exception)
            {
            }
            // Earlier descriptions are dropped even if the settings file then fails to open.
            if (myTrackDescSetup.Count > 0)
            {
                myTrackDescSetup.Clear();
            }

            // The settings file name joins the id with MainWindow.mTrack[trackId], for example
            // Track_Settings_3_<name>.csv, in MainWindow.pathTracks.
            string settingsFile = "Track_Settings_" + trackId + "_" + MainWindow.mTrack[trackId] + ".csv";
            string settingsPath = System.IO.Path.Combine(MainWindow.pathTracks, settingsFile);
            try
            {
                using StreamReader settingsReader = new StreamReader(new FileStream(settingsPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default);
                // The file is read in two modes: key;value rows first, then description rows once
                // the TrackDescription key appears. After that key every remaining line is read as
                // a description.
                bool readingDescriptions = false;
                // The first line is skipped as a header.
                settingsReader.ReadLine();
                string? line = settingsReader.ReadLine();
                while (line != null)
                {
                    string[] settingsFields = line.Split(';');
                    // A description row is position;text;alignment;offsetX;offsetY. A row with
                    // fewer fields, or an unparseable number, drops to the catch and ends reading.
                    if (readingDescriptions)
                    {
                        myTrackDescSetup.Add(new RaceTrackDescription
                        {
                            descPos = Convert.ToInt32(settingsFields[0]),
                            descText = settingsFields[1],
                            descAllignment = Convert.ToString(settingsFields[2]),
                            descOffsetX = Convert.ToDouble(settingsFields[3]),
                            descOffsetY = Convert.ToDouble(settingsFields[4])
                        });
                    }
                    else
                    {
                        if (settingsFields[0] == "Rotate")
                        {
                            rotateSetup = Convert.ToDouble(settingsFields[1]);
                        }

                        if (settingsFields[0] == "Scale")
                        {
                            // The scale is stored in tenths as a short, so a value of 1.5 is
                            // stored as 15.
                            MainWindow.track_scale[trackId] = Convert.ToInt16(Convert.ToDouble(settingsFields[1]) * 10.0);
                        }

                        if (settingsFields[0] == "X_delta")
                        {
                            MainWindow.track_x[trackId] = Convert.ToInt16(settingsFields[1]);
                        }

                        if (settingsFields[0] == "Y_delta")
                        {
                            MainWindow.track_y[trackId] = Convert.ToInt16(settingsFields[1]);
                        }

                        if (settingsFields[0] == "ShowTrackDescription")
                        {
                            MainWindow.showTrackDesc = Convert.ToBoolean(settingsFields[1]);
                        }

                        // Only switches the mode; the marker row itself adds no description.
                        if (settingsFields[0] == "TrackDescription")
                        {
                            readingDescriptions = true;
                        }
                    }

                    line = settingsReader.ReadLine();
                }

                settingsReader.Close();
            }
            catch
            {
                // Keys and descriptions parsed before the failure stay applied.
                Console.WriteLine("Cant open Settings. Using default values / TrackId:" + trackId + " File: " + settingsFile);
            }

            // Set even when both files failed, which lets DrawRaceTrackWindowSetup add its
            // polylines using whatever arrays are already present.
            measurementLoaded = true;
        }

        /// <summary>
        /// The angle is taken from MainWindow.track_rotate for the setup track, not from value. It
        /// also overwrites any rotateSetup read from the settings file.
        /// </summary>
        public void RotateTrackSetup(double value)
        {
            rotateSetup = MainWindow.track_rotate[MainWindow.setupTrackId];
            // Degrees are converted to radians, so 90 becomes π/2.
            rotateSetup = rotateSetup / 360.0 * 2.0 * Math.PI;
            // Points 0 to setup1_mgesamt1 − 1 are rotated; the last loaded row is not.
            for (int i = 0; i < setup1_mgesamt1; i++)
            {
                // This is a standard 2D rotation about the origin. At 90° the point (10, 0)
                // becomes about (0, 10). The raw arrays are left untouched, so repeated calls
                // never compound the rotation.
                setuptrackX1d[i] = Math.Cos(rotateSetup) * setuptrackX1[i] - Math.Sin(rotateSetup) * setuptrackZ1[i];
                setuptrackZ1d[i] = Math.Sin(rotateSetup) * setuptrackX1[i] + Math.Cos(rotateSetup) * setuptrackZ1[i];
            }
        }

        /// <summary>
        /// The track is drawn from the rotated arrays, so RotateTrackSetup must have run on the
        /// current data. The track id is taken from MainWindow.setupTrackId, not from
        /// m_track_number.
        /// </summary>
        public void DrawRaceTrackWindowSetup(int m_track_number)
        {
            // The canvas and the point collections are reset before the early return, so an empty
            // track leaves a blank canvas.
            my2CanvasRaceTrackSetup.Children.Clear();
            myTrackPolyline1 = new Polyline();
            myTrackPolyline2 = new Polyline();
            myTrackPolyline3 = new Polyline();
            myTrackPolyline1.Stroke = System.Windows.Media.Brushes.Red;
            myTrackPolyline1.StrokeThickness = 4.0;
            myTrackPolyline2.Stroke = System.Windows.Media.Brushes.Green;
            myTrackPolyline2.StrokeThickness = 4.0;
            // The three sector colours are red, green and yellow.
            myTrackPolyline3.Stroke = new SolidColorBrush(Color.FromRgb(251, 202, 20));
            myTrackPolyline3.StrokeThickness = 4.0;
            myPointCollection1 = new PointCollection();
            myPointCollection2 = new PointCollection();
            myPointCollection3 = new PointCollection();
            myPointCollectionBox = new PointCollection();
            myPointCollection = new PointCollection();
            // Without at least two loaded rows there is nothing to draw.
            if (setup1_mgesamt1 <= 0)
            {
                return;
            }

            int index = 0;
            int pointX = 0;
            int pointY = 0;
            // This starting value is replaced in both branches of the fit below.
            fscaleSetup = Convert.ToDouble(MainWindow.track_scale[MainWindow.setupTrackId] / 100f) * 3.0;
            // Only every raster-th sample is plotted, which thins the polyline.
            int raster = MainWindow.track_raster[MainWindow.setupTrackId];
            double minX = 9999.9;
            double minZ = 9999.9;
            double maxX = -9999.9;
            double maxZ = -9999.9;
            double rangeX = 0.0;
            double rangeZ = 0.0;
            double marginX = 20.0;
            double marginY = 20.0;
            // The bounds are taken after rotation, since the rotated shape is what must fit the
            // canvas.
            for (int i = 0; i < setup1_mgesamt1; i++)
            {
                if (setuptrackX1d[i] < minX)
                {
                    minX = setuptrackX1d[i];
                }

                if (setuptrackX1d[i] > maxX)
                {
                    maxX = setuptrackX1d[i];
                }

                if (setuptrackZ1d[i] < minZ)
                {
                    minZ = setuptrackZ1d[i];
                }

                if (setuptrackZ1d[i] > maxZ)
                {
                    maxZ = setuptrackZ1d[i];
                }
            }

            rangeX = maxX - minX;
            rangeZ = maxZ - minZ;
            // Without flip, X runs across a 420 px width and Z down a 300 px height, each less a
            // 20 px margin. The scale is in track units per pixel. The larger axis scale wins so
            // both axes fit, and the other axis is centred.
            if (!MainWindow.track_flip[MainWindow.setupTrackId])
            {
                double scaleZ = rangeZ / (300.0 - marginY * 2.0);
                double scaleX = rangeX / (420.0 - marginX * 2.0);
                // For rangeX = 760 and rangeZ = 260: scaleX = 760/380 = 2 and scaleZ = 260/260 =
                // 1. X wins with a scale of 2, the track is 130 px tall, and marginY = max(20,
                // (300 − 130)/2) = 85.
                if (scaleX > scaleZ)
                {
                    fscaleSetup = scaleX;
                    marginX = 20.0;
                    marginY = Math.Max(20.0, (300.0 - rangeZ / fscaleSetup) / 2.0);
                }
                else
                {
                    fscaleSetup = scaleZ;
                    marginY = 20.0;
                    marginX = Math.Max(20.0, (420.0 - rangeX / fscaleSetup) / 2.0);
                }
            }
            else
            {
                // With flip, the axes swap: Z runs horizontally over the 380 px usable width and X
                // vertically over 260 px.
                double scaleZFlipped = rangeZ / (420.0 - marginX * 2.0);
                double scaleXFlipped = rangeX / (300.0 - marginY * 2.0);
                if (scaleZFlipped > scaleXFlipped)
                {
                    fscaleSetup = scaleZFlipped;
                    marginX = 20.0;
                    marginY = Math.Max(20.0, (300.0 - rangeX / fscaleSetup) / 2.0);
                }
                else
                {
                    fscaleSetup = scaleXFlipped;
                    marginY = 20.0;
                    marginX = Math.Max(20.0, (420.0 - rangeZ / fscaleSetup) / 2.0);
                }
            }

            if (!MainWindow.track_flip[MainWindow.setupTrackId])
            {
                // Without flip, minX maps to marginX and minZ maps to marginY. A point's pixel is
                // the start value plus coordinate/fscaleSetup, with each term truncated toward
                // zero.
                zx_startSetup = (int)(0.0 - minX / fscaleSetup) + (int)marginX;
                zy_startSetup = (int)(0.0 - minZ / fscaleSetup) + (int)marginY;
            }
            else
            {
                // With flip, Z is mirrored: maxZ lands at marginX and larger Z values move left. X
                // runs downward from marginY.
                zx_startSetup = (int)(maxZ / fscaleSetup) + (int)marginX;
                zy_startSetup = (int)(0.0 - minX / fscaleSetup) + (int)marginY;
            }

            // The values from the first pair of assignments are replaced in both branches below.
            // The final result is sample 1's pixel position, which is appended to the yellow line
            // at the end so the outline closes near its start.
            double trackX = setuptrackX1d[1];
            double trackZ = setuptrackZ1d[1];
            MainWindow.posx_old = (int)((trackZ + zx_startSetup) * -1.0 / fscaleSetup);
            MainWindow.posy_old = (int)((trackX + zy_startSetup) * -1.0 / fscaleSetup);
            if (!MainWindow.track_flip[MainWindow.setupTrackId])
            {
                MainWindow.posx_old = zx_startSetup - (int)(trackX * -1.0 / fscaleSetup);
                MainWindow.posy_old = zy_startSetup - (int)(trackZ * -1.0 / fscaleSetup);
            }
            else
            {
                MainWindow.posx_old = zx_startSetup + (int)(trackZ * -1.0 / fscaleSetup);
                MainWindow.posy_old = zy_startSetup - (int)(trackX * -1.0 / fscaleSetup);
            }

            // The sector 0 samples form the red line. Rows must be ordered sector 0, then 1, then
            // 2, because each loop stops at the first sampled row of a different sector or at the
            // sample count.
            while (setupsector1[index] == 0.0 && index < setup1_mgesamt1)
            {
                trackX = setuptrackX1d[index];
                trackZ = setuptrackZ1d[index];
                if (!MainWindow.track_flip[MainWindow.setupTrackId])
                {
                    // Subtracting coordinate × −1 / scale is the same as adding coordinate/scale,
                    // so minX lands at marginX as set up above.
                    pointX = zx_startSetup - (int)(trackX * -1.0 / fscaleSetup);
                    pointY = zy_startSetup - (int)(trackZ * -1.0 / fscaleSetup);
                }
                else
                {
                    pointX = zx_startSetup + (int)(trackZ * -1.0 / fscaleSetup);
                    pointY = zy_startSetup - (int)(trackX * -1.0 / fscaleSetup);
                }

                myPoint = new Point(pointX, pointY);
                myPointCollection1.Add(myPoint);
                index += raster;
            }

            // The last point drawn is repeated as the first point of the next sector, so the
            // coloured segments join without a gap.
            myPoint = new Point(pointX, pointY);
            myPointCollection2.Add(myPoint);
            while (setupsector1[index] == 1.0 && index < setup1_mgesamt1)
            {
                trackX = setuptrackX1d[index];
                trackZ = setuptrackZ1d[index];
                if (!MainWindow.track_flip[MainWindow.setupTrackId])
                {
                    pointX = zx_startSetup - (int)(trackX * -1.0 / fscaleSetup);
                    pointY = zy_startSetup - (int)(trackZ * -1.0 / fscaleSetup);
                }
                else
                {
                    pointX = zx_startSetup + (int)(trackZ * -1.0 / fscaleSetup);
                    pointY = zy_startSetup - (int)(trackX * -1.0 / fscaleSetup);
                }

                myPoint = new Point(pointX, pointY);
                myPointCollection2.Add(myPoint);
                index += raster;
            }

            myPoint = new Point(pointX, pointY);
            myPointCollection3.Add(myPoint);
            while (setupsector1[index] == 2.0 && index < setup1_mgesamt1)
            {
                trackX = setuptrackX1d[index];
                trackZ = setuptrackZ1d[index];
                if (!MainWindow.track_flip[MainWindow.setupTrackId])
                {
                    pointX = zx_startSetup - (int)(trackX * -1.0 / fscaleSetup);
                    pointY = zy_startSetup - (int)(trackZ * -1.0 / fscaleSetup);
                }
                else
                {
                    pointX = zx_startSetup + (int)(trackZ * -1.0 / fscaleSetup);
                    pointY = zy_startSetup - (int)(trackX * -1.0 / fscaleSetup);
                }

                myPoint = new Point(pointX, pointY);
                myPointCollection3.Add(myPoint);
                // Sector 2 is sampled at half the raster by integer division, so a raster of 5
                // gives steps of 2.
                index += raster / 2;
            }

            // The polylines are only added after LoadTrackSetup has set measurementLoaded; before
            // that the canvas stays empty.
            if (measurementLoaded)
            {
                // Appends the sample 1 position so the yellow line closes the loop back to the
                // start of the red line.
                myPoint = new Point(MainWindow.posx_old, MainWindow.posy_old);
                myPointCollection3.Add(myPoint);
                myTrackPolyline1.Points = myPointCollection1;
                my2CanvasRaceTrackSetup.Children.Add(myTrackPolyline1);
                myTrackPolyline2.Points = myPointCollection2;
                my2CanvasRaceTrackSetup.Children.Add(myTrackPolyline2);
                myTrackPolyline3.Points = myPointCollection3;
                my2CanvasRaceTrackSetup.Children.Add(myTrackPolyline3);
            }
        }
    }
}
