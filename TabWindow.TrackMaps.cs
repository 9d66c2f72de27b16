/*
 * Loads a track's outline and display settings from CSV files into shared static arrays, rotates
 * the outline, and projects it onto WPF canvases as three polylines coloured by sector, with the
 * pit lane added on the rival panel. LoadTrackSetup fills the source arrays, RotateTrackSetup
 * turns them into the rotated arrays, and DrawRaceTrackWindowSetup reads those, so they must run
 * in that order. Both drawing methods also write MainWindow.posx_old and posy_old. The remaining
 * handlers forward key presses and slide the setup-compare panel in and out. They also run
 * drag-to-zoom on a telemetry chart, where mouse down, move and up share cursorXbegin, cursorXend,
 * mouseButtonDown and zoom.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using LiveCharts.Wpf;
using Path = System.IO.Path;

namespace TeamTelemetry_F1_2023;

public partial class TabWindow : Window
{
        /// <summary>
        /// Static, so everything it fills is static state: the setup arrays, the bounding-box
        /// fields, the description list and per-track entries in MainWindow's scale, offset and
        /// flag fields.
        /// </summary>
        public static void LoadTrackSetup(int trackId)
        {
            // The outline path is relative to the application base directory, while the settings
            // file read later comes from MainWindow.pathTracks.
            string outlinePath = "Tracks\\Track_" + trackId + ".csv";
            string text = "";
            // Only the distance array is zeroed here; X, Z and sector entries past the new row
            // count keep whatever an earlier track left in them.
            for (int i = 0; i < setupdist1.Length; i++)
            {
                setupdist1[i] = 0.0;
            }
            int sector = 0;
            int prevSector = 0;
            // The extremes start at ±9999.9 so the first row replaces them; if no row is read they
            // stay at these values.
            posx_min = 9999.9;
            posy_min = 9999.9;
            posx_max = -9999.9;
            posy_max = -9999.9;
            int row = 0;
            // Any exception, whether from a missing file, a parse error, a short row or more rows
            // than the arrays hold, ends reading quietly. Rows read before the failure stay in the
            // arrays.
            try
            {
                using StreamReader streamReader = new(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, outlinePath), Encoding.UTF8);
                while ((text = streamReader.ReadLine()) != null)
                {
                    text = text.Replace(',', '.');
                    string[] fields = text.Split(';');
                    // Columns are distance, X, Z and sector; the first three are divided by 100,
                    // so a raw 52340 gives a distance of 523.4.
                    setupdist1[row] = Convert.ToDouble(fields[0]) / 100.0;
                    setuptrackX1[row] = Convert.ToDouble(fields[1]) / 100.0;
                    setuptrackZ1[row] = Convert.ToDouble(fields[2]) / 100.0;
                    // Sector is kept as a double; the drawing code compares it exactly with 0.0,
                    // 1.0 and 2.0, which matches whole numbers written in the file.
                    setupsector1[row] = Convert.ToDouble(fields[3]);
                    if (setuptrackX1[row] < posx_min)
                    {
                        posx_min = setuptrackX1[row];
                    }

                    if (setuptrackX1[row] > posx_max)
                    {
                        posx_max = setuptrackX1[row];
                    }

                    if (setuptrackZ1[row] < posy_min)
                    {
                        posy_min = setuptrackZ1[row];
                    }

                    if (setuptrackZ1[row] > posy_max)
                    {
                        posy_max = setuptrackZ1[row];
                    }

                    // A row starts a sector when its number differs from the previous row's;
                    // prevSector starts at 0, so a file whose first row is in sector 1 records the
                    // S1 distance at that row.
                    sector = Convert.ToInt32(setupsector1[row]);
                    if ((sector != prevSector) & (sector == 1))
                    {
                        // Convert.ToInt32 rounds to the nearest integer with ties to even, so a
                        // distance of 523.4 stores 523 and 522.5 stores 522.
                        setupm1_s1 = Convert.ToInt32(setupdist1[row]);

                        System.Console.WriteLine("S1 length: {0}", TeamTelemetry_F1_2023.MainWindow.m1_s1);
                    }

                    if ((sector != prevSector) & (sector == 2))
                    {
                        setupm1_s2 = Convert.ToInt32(setupdist1[row]);

                        System.Console.WriteLine("S2 length: {0}", TeamTelemetry_F1_2023.MainWindow.m1_s2);
                    }

                    prevSector = sector;
                    row++;
                    // After the increment this is the index of the last row read, one less than
                    // the row count: 100 rows give 99, which the rotation and drawing loops use as
                    // an exclusive bound.
                    setup1_mgesamt1 = row - 1;
                }

                streamReader.Close();
            }
            catch (Exception)
            {
            }

            // The description list is emptied before the settings file is opened, so a missing
            // settings file leaves it empty rather than holding the previous track's labels.
            if (myTrackDescSetup.Count > 0)
            {
                myTrackDescSetup.Clear();
            }

            string fileName = "Track_Settings_" + trackId + "_" + TeamTelemetry_F1_2023.MainWindow.mTrack[trackId] + ".csv";
            string path = Path.Combine(TeamTelemetry_F1_2023.MainWindow.pathTracks, fileName);
            bool inDescriptions = false;

            try
            {
                // FileShare.ReadWrite lets the file open while another handle holds it for
                // writing; the stream is disposed together with streamReader2 by its using
                // declaration.
                FileStream fileStream = new(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using StreamReader streamReader2 = new(fileStream, Encoding.Default);
                // The first line is skipped as a header.
                _ = streamReader2.ReadLine();
                while (true)
                {
                    text = streamReader2.ReadLine();
                    if (text == null)
                    {
                        break;
                    }
                    // Settings values are split on semicolons without the comma-to-dot replacement
                    // used for the outline file.
                    string[] fields = text.Split(';');
                    // Once a TrackDescription row has been seen, every later row is read as a
                    // label with position, text, alignment, X offset and Y offset.
                    if (inDescriptions)
                    {
                        myTrackDescSetup.Add(new RaceTrackDescription
                        {
                            descPos = Convert.ToInt32(fields[0]),
                            descText = fields[1],
                            descAllignment = fields[2],
                            descOffsetX = Convert.ToDouble(fields[3]),
                            descOffsetY = Convert.ToDouble(fields[4])
                        });
                    }
                    else
                    {

                        if (fields[0] == "Rotate")
                        {
                            // RotateTrackSetup overwrites rotateSetup from MainWindow.track_rotate
                            // before using it.
                            rotateSetup = Convert.ToDouble(fields[1]);
                        }
                        if (fields[0] == "Scale")
                        {
                            // Scale is stored as tenths in a short: a value of 1.5 becomes 15.
                            TeamTelemetry_F1_2023.MainWindow.track_scale[trackId] = Convert.ToInt16(Convert.ToDouble(fields[1]) * 10.0);
                        }
                        if (fields[0] == "X_delta")
                        {
                            TeamTelemetry_F1_2023.MainWindow.track_x[trackId] = Convert.ToInt16(fields[1]);
                        }
                        if (fields[0] == "Y_delta")
                        {
                            TeamTelemetry_F1_2023.MainWindow.track_y[trackId] = Convert.ToInt16(fields[1]);
                        }
                        if (fields[0] == "ShowTrackDescription")
                        {
                            // Convert.ToBoolean accepts True or False in any letter case; any
                            // other text throws, which ends reading at this row.
                            TeamTelemetry_F1_2023.MainWindow.showTrackDesc = Convert.ToBoolean(fields[1]);
                        }
                        if (fields[0] == "TrackDescription")
                        {
                            inDescriptions = true;
                        }
                    }
                }
                streamReader2.Close();
            }
            catch
            {
                // A failure at any row stops reading there; settings already applied keep their
                // new values and the remaining ones keep their earlier values.
                Console.WriteLine("Cant open Settings. Using default values / TrackId:" + trackId + " File: " + fileName);
            }

            // Set even when both reads failed, so DrawRaceTrackWindowSetup adds its polylines
            // whenever it finds rows.
            measurementLoaded = true;
        }

        /// <summary>
        /// Rotates the loaded outline about the origin by MainWindow.track_rotate for setupTrackId,
        /// given in degrees. The result goes into setuptrackX1d and setuptrackZ1d while the source
        /// arrays stay unchanged, so repeated calls do not compound. At 90° cos is about 0 and sin
        /// 1, so a point at (10, 0) moves to about (0, 10).
        /// </summary>
        public void RotateTrackSetup(double value)
        {
            rotateSetup = TeamTelemetry_F1_2023.MainWindow.track_rotate[TeamTelemetry_F1_2023.MainWindow.setupTrackId];
            // Degrees become radians: 180 gives π.
            rotateSetup = rotateSetup / 360.0 * 2.0 * Math.PI;
            for (int i = 0; i < setup1_mgesamt1; i++)
            {
                setuptrackX1d[i] = Math.Cos(rotateSetup) * setuptrackX1[i] - Math.Sin(rotateSetup) * setuptrackZ1[i];
                setuptrackZ1d[i] = Math.Sin(rotateSetup) * setuptrackX1[i] + Math.Cos(rotateSetup) * setuptrackZ1[i];
            }
        }

        /// <summary>
        /// Fits the rotated setup outline into a 420 × 300 pixel area on my2CanvasRaceTrackSetup
        /// and draws it as red, green and yellow polylines for sectors 0, 1 and 2. It expects
        /// RotateTrackSetup to have filled the rotated arrays, and it looks up scale, raster and
        /// flip by MainWindow.setupTrackId.
        /// </summary>
        public void DrawRaceTrackWindowSetup(int m_track_number)
        {
            // Clearing first makes each call redraw from scratch; the polyline and
            // point-collection fields are replaced with new objects.
            my2CanvasRaceTrackSetup.Children.Clear();
            myTrackPolyline1 = new Polyline();
            myTrackPolyline2 = new Polyline();
            myTrackPolyline3 = new Polyline();
            myTrackPolyline1.Stroke = Brushes.Red;
            myTrackPolyline1.StrokeThickness = 4.0;
            myTrackPolyline2.Stroke = Brushes.Green;
            myTrackPolyline2.StrokeThickness = 4.0;
            myTrackPolyline3.Stroke = new SolidColorBrush(Color.FromRgb(251, 202, 20));
            myTrackPolyline3.StrokeThickness = 4.0;
            myPointCollection1 = new PointCollection();
            myPointCollection2 = new PointCollection();
            myPointCollection3 = new PointCollection();
            myPointCollectionBox = new PointCollection();
            myPointCollection = new PointCollection();
            // With no rows nothing is drawn, and the canvas stays empty after the Clear above.
            if (setup1_mgesamt1 > 0)
            {
                int row = 0;
                int px = 0;
                int py = 0;
                fscaleSetup = (double)(Convert.ToInt32(MainWindow.track_scale[TeamTelemetry_F1_2023.MainWindow.setupTrackId]) / 100f) * 3.0;
                // raster is the sampling step: with 5, every fifth row becomes a point in sectors
                // 0 and 1.
                int raster = MainWindow.track_raster[TeamTelemetry_F1_2023.MainWindow.setupTrackId];
                double minX = 9999.9;
                double minZ = 9999.9;
                double maxX = -9999.9;
                double maxZ = -9999.9;
                double spanX = 0.0;
                double spanZ = 0.0;
                double marginX = 20.0;
                double marginY = 20.0;
                int i = 0;
                // The do-while reads at least one row, which the guard above ensures exists.
                do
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
                    i++;
                }
                while (i < setup1_mgesamt1);
                // Without flip the X span is fitted to the 420 px axis and the Z span to the 300 px
                // axis, each less a 20 px margin per side.
                spanX = maxX - minX;
                spanZ = maxZ - minZ;
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                {
                    // fscaleSetup is in track units per pixel, and the larger ratio wins so both
                    // spans fit. With spanX 760 and spanZ 260, scaleX is 760 / 380 = 2 and scaleY
                    // is 260 / 260 = 1. fscaleSetup becomes 2, so the track is 130 px tall and is
                    // centred with marginY (300 − 130) / 2 = 85.
                    double scaleY = spanZ / (300.0 - marginY * 2.0);
                    double scaleX = spanX / (420.0 - marginX * 2.0);
                    if (scaleX > scaleY)
                    {
                        fscaleSetup = scaleX;
                        marginX = 20.0;
                        marginY = Math.Max(20.0, (300.0 - spanZ / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = scaleY;
                        marginY = 20.0;
                        marginX = Math.Max(20.0, (420.0 - spanX / fscaleSetup) / 2.0);
                    }
                }
                else
                {
                    // Flipped, Z runs across the 420 px axis and X down the 300 px axis, so the
                    // spans swap places in the fit.
                    double scaleX = spanZ / (420.0 - marginX * 2.0);
                    double scaleY = spanX / (300.0 - marginY * 2.0);
                    if (scaleX > scaleY)
                    {
                        fscaleSetup = scaleX;
                        marginX = 20.0;
                        marginY = Math.Max(20.0, (300.0 - spanX / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = scaleY;
                        marginY = 20.0;
                        marginX = Math.Max(20.0, (420.0 - spanZ / fscaleSetup) / 2.0);
                    }
                }
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                {
                    // The offset puts minX at marginX: with minX −400, fscaleSetup 2 and a margin
                    // of 20, zx_startSetup is 200 + 20 = 220, and a point at X −400 projects to
                    // 220 − 200 = 20.
                    zx_startSetup = (int)(0.0 - minX / fscaleSetup) + (int)marginX;
                    zy_startSetup = (int)(0.0 - minZ / fscaleSetup) + (int)marginY;
                }
                else
                {
                    // Flipped, Z is mirrored: maxZ lands at marginX and larger Z values move left,
                    // while X maps downward from minX.
                    zx_startSetup = (int)(maxZ / fscaleSetup) + (int)marginX;
                    zy_startSetup = (int)(0.0 - minX / fscaleSetup) + (int)marginY;
                }
                // Row 1's projected point is kept in MainWindow.posx_old and posy_old and is
                // appended after sector 2, closing the loop back toward the start.
                double pointX = setuptrackX1d[1];
                double pointZ = setuptrackZ1d[1];
                TeamTelemetry_F1_2023.MainWindow.posx_old = (int)((pointZ + zx_startSetup) * -1.0 / fscaleSetup);
                TeamTelemetry_F1_2023.MainWindow.posy_old = (int)((pointX + zy_startSetup) * -1.0 / fscaleSetup);
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                }
                else
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                }
                // Each sector loop runs while the sampled row still has that sector number, so the
                // file's sectors must run in the order 0, 1, 2; rows after the first sampled
                // change are drawn only by the next sector's loop.
                while ((setupsector1[row] == 0.0) & (row < setup1_mgesamt1))
                {
                    pointX = setuptrackX1d[row];
                    pointZ = setuptrackZ1d[row];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                    {
                        px = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        px = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(px, py);
                    myPointCollection1.Add(myPoint);
                    // With raster 5, rows 0, 5, 10 and so on are drawn until one falls in another
                    // sector or reaches the row count.
                    row += raster;
                }
                // The last point of the previous sector starts the next polyline, so the coloured
                // segments join without a gap.
                myPoint = new Point(px, py);
                myPointCollection2.Add(myPoint);
                while ((setupsector1[row] == 1.0) & (row < setup1_mgesamt1))
                {
                    pointX = setuptrackX1d[row];
                    pointZ = setuptrackZ1d[row];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                    {
                        px = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        px = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(px, py);
                    myPointCollection2.Add(myPoint);
                    row += raster;
                }
                myPoint = new Point(px, py);
                myPointCollection3.Add(myPoint);
                while ((setupsector1[row] == 2.0) & (row < setup1_mgesamt1))
                {
                    pointX = setuptrackX1d[row];
                    pointZ = setuptrackZ1d[row];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                    {
                        px = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        px = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(px, py);
                    myPointCollection3.Add(myPoint);
                    // Sector 2 steps by half the raster, using integer division: a raster of 5
                    // gives a step of 2, and a raster of 1 a step of 1.
                    row += Math.Max(1, raster / 2);
                }
                // The points are computed either way, but the polylines reach the canvas only once
                // LoadTrackSetup has set measurementLoaded.
                if (measurementLoaded)
                {
                    myPoint = new Point(TeamTelemetry_F1_2023.MainWindow.posx_old, TeamTelemetry_F1_2023.MainWindow.posy_old);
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

        /// <summary>
        /// Same projection as the setup drawing, but on a 320 × 200 panel, using MainWindow's live
        /// track arrays and adding the pit lane. It writes the same fscaleSetup, zx_startSetup and
        /// polyline fields as the setup drawing, so those hold whichever drawing ran last. The live
        /// arrays get the current track's map first when another is loaded.
        /// </summary>
        public void DrawRaceTrackWindowRival(int m_track_number)
        {
            MainWindow.LoadCurrentTrack();
            myCanvasRaceTrackRival.Children.Clear();
            myTrackPolyline1 = new Polyline();
            myTrackPolyline2 = new Polyline();
            myTrackPolyline3 = new Polyline();
            myTrackPolylineBox = new Polyline();
            myTrackPolyline1.Stroke = Brushes.Red;
            myTrackPolyline1.StrokeThickness = 4.0;
            myTrackPolyline2.Stroke = Brushes.Green;
            myTrackPolyline2.StrokeThickness = 4.0;
            myTrackPolyline3.Stroke = new SolidColorBrush(Color.FromRgb(251, 202, 20));
            myTrackPolyline3.StrokeThickness = 4.0;
            myTrackPolylineBox.Stroke = Brushes.DarkGray;
            myTrackPolylineBox.StrokeThickness = 2.0;
            myPointCollection1 = new PointCollection();
            myPointCollection2 = new PointCollection();
            myPointCollection3 = new PointCollection();
            myPointCollectionBox = new PointCollection();
            myPointCollection = new PointCollection();
            // Guarded by MainWindow's row count rather than the setup one; with zero rows the
            // rival canvas stays empty.
            if (TeamTelemetry_F1_2023.MainWindow.m1_gesamt1 > 0)
            {
                int row = 0;
                int px = 0;
                int py = 0;
                fscaleSetup = (double)(Convert.ToInt32(TeamTelemetry_F1_2023.MainWindow.track_scale[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId]) / 100f) * 3.0;
                int raster = TeamTelemetry_F1_2023.MainWindow.track_raster[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId];
                double minX = 9999.9;
                double minZ = 9999.9;
                double maxX = -9999.9;
                double maxZ = -9999.9;
                double spanX = 0.0;
                double spanZ = 0.0;
                double marginX = 20.0;
                double marginY = 20.0;
                int i = 0;
                do
                {
                    if (TeamTelemetry_F1_2023.MainWindow.trackX1d[i] < minX)
                    {
                        minX = TeamTelemetry_F1_2023.MainWindow.trackX1d[i];
                    }
                    if (TeamTelemetry_F1_2023.MainWindow.trackX1d[i] > maxX)
                    {
                        maxX = TeamTelemetry_F1_2023.MainWindow.trackX1d[i];
                    }
                    if (TeamTelemetry_F1_2023.MainWindow.trackZ1d[i] < minZ)
                    {
                        minZ = TeamTelemetry_F1_2023.MainWindow.trackZ1d[i];
                    }
                    if (TeamTelemetry_F1_2023.MainWindow.trackZ1d[i] > maxZ)
                    {
                        maxZ = TeamTelemetry_F1_2023.MainWindow.trackZ1d[i];
                    }
                    i++;
                }
                while (i < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1);
                spanX = maxX - minX;
                spanZ = maxZ - minZ;
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                {
                    // The same fitting rule on 320 × 200: a span of 560 across and 100 down gives
                    // scaleX 560 / 280 = 2 and scaleY 100 / 160 = 0.625. fscaleSetup becomes 2,
                    // and marginY is (200 − 50) / 2 = 75.
                    double scaleY = spanZ / (200.0 - marginY * 2.0);
                    double scaleX = spanX / (320.0 - marginX * 2.0);
                    if (scaleX > scaleY)
                    {
                        fscaleSetup = scaleX;
                        marginX = 20.0;
                        marginY = Math.Max(20.0, (200.0 - spanZ / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = scaleY;
                        marginY = 20.0;
                        marginX = Math.Max(20.0, (320.0 - spanX / fscaleSetup) / 2.0);
                    }
                }
                else
                {
                    double scaleX = spanZ / (320.0 - marginX * 2.0);
                    double scaleY = spanX / (200.0 - marginY * 2.0);
                    if (scaleX > scaleY)
                    {
                        fscaleSetup = scaleX;
                        marginX = 20.0;
                        marginY = Math.Max(20.0, (200.0 - spanX / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = scaleY;
                        marginY = 20.0;
                        marginX = Math.Max(20.0, (320.0 - spanZ / fscaleSetup) / 2.0);
                    }
                }
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                {
                    zx_startSetup = (int)(0.0 - minX / fscaleSetup) + (int)marginX;
                    zy_startSetup = (int)(0.0 - minZ / fscaleSetup) + (int)marginY;
                }
                else
                {
                    zx_startSetup = (int)(maxZ / fscaleSetup) + (int)marginX;
                    zy_startSetup = (int)(0.0 - minX / fscaleSetup) + (int)marginY;
                }
                double pointX = TeamTelemetry_F1_2023.MainWindow.trackX1d[1];
                double pointZ = TeamTelemetry_F1_2023.MainWindow.trackZ1d[1];
                TeamTelemetry_F1_2023.MainWindow.posx_old = (int)((pointZ + zx_startSetup) * -1.0 / fscaleSetup);
                TeamTelemetry_F1_2023.MainWindow.posy_old = (int)((pointX + zy_startSetup) * -1.0 / fscaleSetup);
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                }
                else
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                }
                while ((TeamTelemetry_F1_2023.MainWindow.sector1[row] == 0.0) & (row < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1))
                {
                    pointX = TeamTelemetry_F1_2023.MainWindow.trackX1d[row];
                    pointZ = TeamTelemetry_F1_2023.MainWindow.trackZ1d[row];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        px = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        px = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(px, py);
                    myPointCollection1.Add(myPoint);
                    row += raster;
                }
                myPoint = new Point(px, py);
                myPointCollection2.Add(myPoint);
                while ((TeamTelemetry_F1_2023.MainWindow.sector1[row] == 1.0) & (row < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1))
                {
                    pointX = TeamTelemetry_F1_2023.MainWindow.trackX1d[row];
                    pointZ = TeamTelemetry_F1_2023.MainWindow.trackZ1d[row];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        px = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        px = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(px, py);
                    myPointCollection2.Add(myPoint);
                    row += raster;
                }
                myPoint = new Point(px, py);
                myPointCollection3.Add(myPoint);
                while ((TeamTelemetry_F1_2023.MainWindow.sector1[row] == 2.0) & (row < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1))
                {
                    pointX = TeamTelemetry_F1_2023.MainWindow.trackX1d[row];
                    pointZ = TeamTelemetry_F1_2023.MainWindow.trackZ1d[row];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        px = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        px = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(px, py);
                    myPointCollection3.Add(myPoint);
                    row += Math.Max(1, raster / 2);
                }
                // row restarts at 0 for the pit lane, which has its own row count.
                row = 0;
                // The pit lane uses the same origin and scale as the racing line so the two
                // overlay. It is sampled every raster rows up to MainWindow.m1_gesamtBox and drawn
                // as a separate grey polyline that is not joined to the sectors.
                while (row < TeamTelemetry_F1_2023.MainWindow.m1_gesamtBox)
                {
                    pointX = TeamTelemetry_F1_2023.MainWindow.trackBoxXd[row];
                    pointZ = TeamTelemetry_F1_2023.MainWindow.trackBoxYd[row];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        px = zx_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        px = zx_startSetup + (int)(pointZ * -1.0 / fscaleSetup);
                        py = zy_startSetup - (int)(pointX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(px, py);
                    myPointCollectionBox.Add(myPoint);
                    row += raster;
                }
                // Unlike the setup drawing, the closing point and all four polylines are added
                // without checking measurementLoaded.
                myPoint = new Point(TeamTelemetry_F1_2023.MainWindow.posx_old, TeamTelemetry_F1_2023.MainWindow.posy_old);
                myPointCollection3.Add(myPoint);
                myTrackPolyline1.Points = myPointCollection1;
                myCanvasRaceTrackRival.Children.Add(myTrackPolyline1);
                myTrackPolyline2.Points = myPointCollection2;
                myCanvasRaceTrackRival.Children.Add(myTrackPolyline2);
                myTrackPolyline3.Points = myPointCollection3;
                myCanvasRaceTrackRival.Children.Add(myTrackPolyline3);
                myTrackPolylineBox.Points = myPointCollectionBox;
                myCanvasRaceTrackRival.Children.Add(myTrackPolylineBox);
            }
        }

        /// <summary>
        /// Replaces whatever is on the position canvas with a new MyVisualHostSetup, and
        /// hostVisualSetup keeps the reference to it.
        /// </summary>
        private void DrawRaceTrackWindowPositionSetup(int m_track_number)
        {
            my2CanvasRaceTrackPosition.Children.Clear();
            hostVisualSetup = new MyVisualHostSetup();
            my2CanvasRaceTrackPosition.Children.Add(hostVisualSetup);
        }
        /// <summary>
        /// PreviewKeyDown tunnels down from the window, so every key press reaches
        /// MainWindow.keyEngineer ahead of the focused control's KeyDown handlers.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow.keyEngineer(e);
        }

        /// <summary>
        /// Toggles the setup-compare panel. Opening widens it to 429 px while the misc and lap info
        /// panels shrink to 0 over 400 ms, and closing does the reverse. showGrSetupCompare records
        /// which state was requested last.
        /// </summary>
        private void btnSetUpCompare_Click(object sender, RoutedEventArgs e)
        {
            if (!showGrSetupCompare)
            {
                double num = 429.0;
                double num2 = 0.0;
                // The animations set only a target value, so each starts from the element's
                // current width; a click during a slide reverses from where it is.
                DoubleAnimation doubleAnimation = new(num, new Duration(TimeSpan.FromMilliseconds(400.0)));
                DoubleAnimation animation = new(num2, new Duration(TimeSpan.FromMilliseconds(400.0)));
                grSetupCompare.BeginAnimation(WidthProperty, doubleAnimation);
                grMiscInfo.BeginAnimation(WidthProperty, animation);
                grLapInfo.BeginAnimation(WidthProperty, animation);
                FocusManager.SetFocusedElement(this, grSetupCompare);
                showGrSetupCompare = true;
                return;
            }
            double num3 = 0.0;
            double num4 = 429.0;
            DoubleAnimation doubleAnimation2 = new(num3, new Duration(TimeSpan.FromMilliseconds(400.0)));
            DoubleAnimation animation2 = new(num4, new Duration(TimeSpan.FromMilliseconds(400.0)));
            grSetupCompare.BeginAnimation(WidthProperty, doubleAnimation2);
            grMiscInfo.BeginAnimation(WidthProperty, animation2);
            grLapInfo.BeginAnimation(WidthProperty, animation2);
            FocusManager.SetFocusedElement(this, grSetupCompare);
            showGrSetupCompare = false;
        }

        /// <summary>
        /// Leaving the panel always closes it and makes the info panels visible again; resetting
        /// showGrSetupCompare means the next button click opens it.
        /// </summary>
        private void grSetupCompare_MouseLeave(object sender, MouseEventArgs e)
        {
            grMiscInfo.Visibility = Visibility.Visible;
            grLapInfo.Visibility = Visibility.Visible;
            double num = 0.0;
            double num2 = 429.0;
            DoubleAnimation doubleAnimation = new(num, new Duration(TimeSpan.FromMilliseconds(400.0)));
            DoubleAnimation animation = new(num2, new Duration(TimeSpan.FromMilliseconds(400.0)));
            grSetupCompare.BeginAnimation(WidthProperty, doubleAnimation);
            grMiscInfo.BeginAnimation(WidthProperty, animation);
            grLapInfo.BeginAnimation(WidthProperty, animation);
            showGrSetupCompare = false;
        }

        /// <summary>
        /// Draws a translucent red band on the myTDA overlay between two positions in the chart's
        /// distance units, converted to pixels as value / distance × myTDA.Width. With distance
        /// 5000, a 1000 px width and positions 2000 and 1000, the band starts 200 px in and is 200
        /// px wide.
        /// </summary>
        private void DrawZoomWindow(double CursorPosX1, double CursorPosX2)
        {
            if (laengeMessung1 > 0)
            {
                myTDA.Children.Clear();
                // With hit testing off, the overlay takes no mouse input, which goes to the
                // elements beneath it.
                myTDA.IsHitTestVisible = false;
                double num = 0.0;
                int num2 = 0;
                // Either drag direction works: the width comes from the difference, and the
                // smaller position gives the left edge.
                if (CursorPosX2 >= CursorPosX1)
                {
                    num2 = (int)((CursorPosX2 - CursorPosX1) / distance * myTDA.Width);
                    // The start is truncated to a whole unit before it is scaled to pixels.
                    num = (int)CursorPosX1;
                }
                else
                {
                    num2 = (int)((CursorPosX1 - CursorPosX2) / distance * myTDA.Width);
                    num = (int)CursorPosX2;
                }
                Rectangle rectangle = new()
                {
                    Width = num2,
                    Height = 300.0,
                    Fill = Brushes.Red,
                    Opacity = 0.2,
                    Stroke = Brushes.Red,
                    StrokeThickness = 2.0,
                    Margin = new Thickness(num / distance * myTDA.Width, 20.0, 0.0, 0.0)
                };
                myTDA.Children.Add(rectangle);
            }
        }

        /// <summary>
        /// Starts a drag on the first telemetry chart, but only while zoom is false. The click is
        /// converted from pixels to chart values. zoomWindowX_Start is set to cursorXbegin.X plus
        /// that X, and cursorXbegin.X is advanced by the same amount.
        /// </summary>
        private void myTelemetry1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!zoom)
            {
                CartesianChart value = (CartesianChart)sender;
                cursor1 = e.GetPosition(this.myTelemetry1);
                Point point = e.GetPosition(value);
                Point point2 = value.ConvertToChartValues(point);
                // A click at or left of the chart's X origin leaves cursor1X unchanged.
                if (point2.X > 0.0)
                {
                    cursor1X.X = point2.X;
                }

                zoomWindowX_Start = cursorXbegin.X + point2.X;
                cursorXbegin.X += point2.X;
                mouseButtonDown = true;
            }
        }

        /// <summary>
        /// Ends a drag: the two ends are swapped if needed so that cursorXbegin is the lower one,
        /// and both diagrams are then redrawn over that range cast to int. Any release sets zoom,
        /// so MouseLeftButtonDown ignores clicks while zoom stays true.
        /// </summary>
        private void myTelemetry1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mouseButtonDown)
            {
                Point point = cursorXbegin;
                // point keeps the original start so the swap does not lose it.
                if (cursorXbegin.X > cursorXend.X)
                {
                    cursorXbegin = cursorXend;
                    cursorXend = point;
                }

                zoomWindowX_Start = cursorXbegin.X;
                updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
                updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
            }

            mouseButtonDown = false;
            zoom = true;
        }

        /// <summary>
        /// Tracks the pointer over the chart. Without a drag it moves the cursor line. During a
        /// drag it redraws the zoom band from zoomWindowX_Start to the pointer and stores the
        /// pointer as cursorXend for the button-up handler.
        /// </summary>
        private void myTelemetry1_MouseMove(object sender, MouseEventArgs e)
        {
            CartesianChart chart = (CartesianChart)sender;
            cursor1 = e.GetPosition(chart);
            Point position = e.GetPosition(chart);
            Point point = chart.ConvertToChartValues(position);
            if (point.X > 0.0)
            {
                // The chart value is offset by cursorXbegin.X, the start of the shown range.
                cursor1X.X = cursorXbegin.X + point.X;
            }

            if (!mouseButtonDown)
            {
                DrawCursor(position.X, point.Y);
            }

            if (mouseButtonDown)
            {
                DrawZoomWindow(zoomWindowX_Start, point.X);
                cursorXend = point;
            }
        }

        /// <summary>
        /// Resets the range to run from 1 to distance; only the fields change, and no diagram is
        /// redrawn in this handler.
        /// </summary>
        private void myTelemetry1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            cursorXbegin.X = 1.0;
            cursorXend.X = distance;
        }

        /// <summary>
        /// myTDAActive marks the pointer as being over a telemetry chart.
        /// </summary>
        private void myTelemetry1_MouseEnter(object sender, MouseEventArgs e)
        {
            myTDAActive = true;
        }

        private void myTelemetry1_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving chart 1 clears the flag and draws the cursor at 0, 0.
            myTDAActive = false;
            DrawCursor(0.0, 0.0);
        }

        /// <summary>
        /// Entering chart 3 sets the same flag that chart 1 uses.
        /// </summary>
        private void myTelemetry3_MouseEnter(object sender, MouseEventArgs e)
        {
            myTDAActive = true;
        }
}
