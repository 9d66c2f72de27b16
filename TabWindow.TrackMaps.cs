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
        public static void LoadTrackSetup(int trackId)
        {
            string outlinePath = "Tracks\\Track_" + trackId + ".csv";
            string text = "";
            // Only the distances are reset. The X, Z and sector arrays are overwritten row by row,
            // so slots past the new row count keep values from an earlier track.
            for (int i = 0; i < setupdist1.Length; i++)
            {
                setupdist1[i] = 0.0;
            }
            int sector = 0;
            int prevSector = 0;
            // The ±9999.9 starting values only work if every coordinate, after dividing by 100,
            // lies inside that range.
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
                    // Distances and coordinates are stored times 100: a stored 123456 becomes
                    // 1234.56.
                    setupdist1[row] = Convert.ToDouble(fields[0]) / 100.0;
                    setuptrackX1[row] = Convert.ToDouble(fields[1]) / 100.0;
                    setuptrackZ1[row] = Convert.ToDouble(fields[2]) / 100.0;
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

                    // Sectors are numbered 0, 1, 2. The first row where the number switches to 1
                    // gives the end of sector 0, and the switch to 2 gives the end of sector 1.
                    // Convert.ToInt32 rounds: a distance of 1850.3 is stored as 1850.
                    sector = Convert.ToInt32(setupsector1[row]);
                    if ((sector != prevSector) & (sector == 1))
                    {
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
                    // This holds the index of the last row read, not the count. Loops bounded by
                    // it with "<" stop before that row.
                    setup1_mgesamt1 = row - 1;
                }

                streamReader.Close();
            }
            catch (Exception)
            {
            }

            // The list is emptied before the settings file is opened, so a failed read leaves no
            // descriptions from the previous track.
            if (myTrackDescSetup.Count > 0)
            {
                myTrackDescSetup.Clear();
            }

            // The settings file name includes the track name from MainWindow.mTrack and is read
            // from pathTracks. The outline is read from the Tracks folder under the application
            // directory.
            string fileName = "Track_Settings_" + trackId + "_" + TeamTelemetry_F1_2023.MainWindow.mTrack[trackId] + ".csv";
            string path = Path.Combine(TeamTelemetry_F1_2023.MainWindow.pathTracks, fileName);
            bool inDescriptions = false;

            try
            {
                // FileShare.ReadWrite lets the file be opened while another process holds it open
                // for writing.
                FileStream fileStream = new(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using StreamReader streamReader2 = new(fileStream, Encoding.Default);
                // The first line is a header.
                _ = streamReader2.ReadLine();
                while (true)
                {
                    text = streamReader2.ReadLine();
                    if (text == null)
                    {
                        break;
                    }
                    string[] fields = text.Split(';');
                    // Once a "TrackDescription" key row has been seen, every later row is a
                    // description with five fields: position, text, alignment, offset X and offset
                    // Y.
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

                        // The other rows are key/value pairs, and unknown keys are ignored.
                        if (fields[0] == "Rotate")
                        {
                            rotateSetup = Convert.ToDouble(fields[1]);
                        }
                        if (fields[0] == "Scale")
                        {
                            // Scale is kept times ten as Int16: "1.5" becomes 15. A value above
                            // 3276.7 overflows and ends reading through the catch.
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
                Console.WriteLine("Cant open Settings. Using default values / TrackId:" + trackId + " File: " + fileName);
            }

            // This is set even when either file failed to read. DrawRaceTrackWindowSetup adds its
            // polylines only when it is true.
            measurementLoaded = true;
        }

        public void RotateTrackSetup(double value)
        {
            // The angle comes from MainWindow.track_rotate for the setup track, in degrees, and is
            // converted to radians: 90 becomes π/2.
            rotateSetup = TeamTelemetry_F1_2023.MainWindow.track_rotate[TeamTelemetry_F1_2023.MainWindow.setupTrackId];
            rotateSetup = rotateSetup / 360.0 * 2.0 * Math.PI;
            for (int i = 0; i < setup1_mgesamt1; i++)
            {
                // Standard 2D rotation about the origin in the X/Z plane. At 90° the point (1, 0)
                // maps to (0, 1).
                setuptrackX1d[i] = Math.Cos(rotateSetup) * setuptrackX1[i] - Math.Sin(rotateSetup) * setuptrackZ1[i];
                setuptrackZ1d[i] = Math.Sin(rotateSetup) * setuptrackX1[i] + Math.Cos(rotateSetup) * setuptrackZ1[i];
            }
        }

        public void DrawRaceTrackWindowSetup(int m_track_number)
        {
            // The canvas is cleared and the polylines rebuilt on every call, so repeated calls do
            // not stack lines.
            my2CanvasRaceTrackSetup.Children.Clear();
            myTrackPolyline1 = new Polyline();
            myTrackPolyline2 = new Polyline();
            myTrackPolyline3 = new Polyline();
            // Colours: sector 0 red, sector 1 green, sector 2 yellow.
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
            if (setup1_mgesamt1 > 0)
            {
                int num = 0;
                int num4 = 0;
                int num5 = 0;
                fscaleSetup = (double)(Convert.ToInt32(MainWindow.track_scale[TeamTelemetry_F1_2023.MainWindow.setupTrackId]) / 100f) * 3.0;
                // Raster step: only every n-th stored point is drawn.
                int num6 = MainWindow.track_raster[TeamTelemetry_F1_2023.MainWindow.setupTrackId];
                double yaw = 9999.9;
                double yaw2 = 9999.9;
                double yaw3 = -9999.9;
                double yaw4 = -9999.9;
                double y = 0.0;
                double x = 0.0;
                double num7 = 20.0;
                double num8 = 20.0;
                // A do-while reads index 0 before checking the count. The enclosing "> 0" check
                // keeps this within the loaded rows.
                int num9 = 0;
                do
                {
                    if (setuptrackX1d[num9] < yaw)
                    {
                        yaw = setuptrackX1d[num9];
                    }
                    if (setuptrackX1d[num9] > yaw3)
                    {
                        yaw3 = setuptrackX1d[num9];
                    }
                    if (setuptrackZ1d[num9] < yaw2)
                    {
                        yaw2 = setuptrackZ1d[num9];
                    }
                    if (setuptrackZ1d[num9] > yaw4)
                    {
                        yaw4 = setuptrackZ1d[num9];
                    }
                    num9++;
                }
                while (num9 < setup1_mgesamt1);
                // Names are swapped against their meaning: y holds the X span and x holds the Z
                // span. Without flip the X span is fitted to the 420 px axis and the Z span to the
                // 300 px axis, each less a 20 px margin per side.
                y = yaw3 - yaw;
                x = yaw4 - yaw2;
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                {
                    // fscaleSetup is world units per pixel, and the larger ratio wins so both
                    // spans fit. Example: X span 760, Z span 200 gives 760/380 = 2.0 against
                    // 200/260 ≈ 0.77, so the scale is 2.0. The Z extent then uses 100 px and is
                    // centred with margin (300 - 100) / 2 = 100.
                    double num10 = x / (300.0 - num8 * 2.0);
                    double num11 = y / (420.0 - num7 * 2.0);
                    if (num11 > num10)
                    {
                        fscaleSetup = num11;
                        num7 = 20.0;
                        num8 = Math.Max(20.0, (300.0 - x / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = num10;
                        num8 = 20.0;
                        num7 = Math.Max(20.0, (420.0 - y / fscaleSetup) / 2.0);
                    }
                }
                else
                {
                    // With flip the axes swap: the Z span goes on the 420 px axis and the X span
                    // on the 300 px axis.
                    double num12 = x / (420.0 - num7 * 2.0);
                    double num13 = y / (300.0 - num8 * 2.0);
                    if (num12 > num13)
                    {
                        fscaleSetup = num12;
                        num7 = 20.0;
                        num8 = Math.Max(20.0, (300.0 - y / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = num13;
                        num8 = 20.0;
                        num7 = Math.Max(20.0, (420.0 - x / fscaleSetup) / 2.0);
                    }
                }
                // Unflipped, a point lands at margin + (X - minX) / scale across and margin + (Z -
                // minZ) / scale down. Flipped, it lands at margin + (maxZ - Z) / scale across,
                // mirrored, and margin + (X - minX) / scale down. Each term is truncated to int
                // separately, so points can be off by up to a pixel.
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                {
                    zx_startSetup = (int)(0.0 - yaw / fscaleSetup) + (int)num7;
                    zy_startSetup = (int)(0.0 - yaw2 / fscaleSetup) + (int)num8;
                }
                else
                {
                    zx_startSetup = (int)(yaw4 / fscaleSetup) + (int)num7;
                    zy_startSetup = (int)(0.0 - yaw / fscaleSetup) + (int)num8;
                }
                yaw = setuptrackX1d[1];
                yaw2 = setuptrackZ1d[1];
                TeamTelemetry_F1_2023.MainWindow.posx_old = (int)((yaw2 + (double)zx_startSetup) * -1.0 / fscaleSetup);
                TeamTelemetry_F1_2023.MainWindow.posy_old = (int)((yaw + (double)zy_startSetup) * -1.0 / fscaleSetup);
                // posx_old/posy_old become the projected point at index 1. This point is appended
                // last to the sector 2 line, so the outline closes back near the start.
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                }
                else
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                }
                // Rows are taken as ordered by sector 0, then 1, then 2. Each loop walks on while
                // the sector number is unchanged, stepping by the raster, so the raster must be
                // above zero for the loop to advance.
                while ((setupsector1[num] == 0.0) & (num < setup1_mgesamt1))
                {
                    yaw = setuptrackX1d[num];
                    yaw2 = setuptrackZ1d[num];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                    {
                        num4 = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                        num5 = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        num4 = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                        num5 = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(num4, num5);
                    myPointCollection1.Add(myPoint);
                    num += num6;
                }
                // The last point of the previous sector also starts the next polyline, so the
                // coloured segments join without a gap.
                myPoint = new Point(num4, num5);
                myPointCollection2.Add(myPoint);
                while ((setupsector1[num] == 1.0) & (num < setup1_mgesamt1))
                {
                    yaw = setuptrackX1d[num];
                    yaw2 = setuptrackZ1d[num];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                    {
                        num4 = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                        num5 = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        num4 = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                        num5 = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(num4, num5);
                    myPointCollection2.Add(myPoint);
                    num += num6;
                }
                myPoint = new Point(num4, num5);
                myPointCollection3.Add(myPoint);
                while ((setupsector1[num] == 2.0) & (num < setup1_mgesamt1))
                {
                    yaw = setuptrackX1d[num];
                    yaw2 = setuptrackZ1d[num];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[TeamTelemetry_F1_2023.MainWindow.setupTrackId])
                    {
                        num4 = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                        num5 = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        num4 = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                        num5 = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(num4, num5);
                    myPointCollection3.Add(myPoint);
                    // Sector 2 steps by half the raster, using integer division: a raster of 5
                    // gives a step of 2, and a raster of 1 a step of 1.
                    num += Math.Max(1, num6 / 2);
                }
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
            if (TeamTelemetry_F1_2023.MainWindow.m1_gesamt1 > 0)
            {
                int num = 0;
                int num2 = 0;
                int num3 = 0;
                fscaleSetup = (double)(Convert.ToInt32(TeamTelemetry_F1_2023.MainWindow.track_scale[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId]) / 100f) * 3.0;
                int num4 = TeamTelemetry_F1_2023.MainWindow.track_raster[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId];
                double yaw = 9999.9;
                double yaw2 = 9999.9;
                double yaw3 = -9999.9;
                double yaw4 = -9999.9;
                double y = 0.0;
                double x = 0.0;
                double num5 = 20.0;
                double num6 = 20.0;
                int num7 = 0;
                do
                {
                    if (TeamTelemetry_F1_2023.MainWindow.trackX1d[num7] < yaw)
                    {
                        yaw = TeamTelemetry_F1_2023.MainWindow.trackX1d[num7];
                    }
                    if (TeamTelemetry_F1_2023.MainWindow.trackX1d[num7] > yaw3)
                    {
                        yaw3 = TeamTelemetry_F1_2023.MainWindow.trackX1d[num7];
                    }
                    if (TeamTelemetry_F1_2023.MainWindow.trackZ1d[num7] < yaw2)
                    {
                        yaw2 = TeamTelemetry_F1_2023.MainWindow.trackZ1d[num7];
                    }
                    if (TeamTelemetry_F1_2023.MainWindow.trackZ1d[num7] > yaw4)
                    {
                        yaw4 = TeamTelemetry_F1_2023.MainWindow.trackZ1d[num7];
                    }
                    num7++;
                }
                while (num7 < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1);
                y = yaw3 - yaw;
                x = yaw4 - yaw2;
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                {
                    double num8 = x / (200.0 - num6 * 2.0);
                    double num9 = y / (320.0 - num5 * 2.0);
                    if (num9 > num8)
                    {
                        fscaleSetup = num9;
                        num5 = 20.0;
                        num6 = Math.Max(20.0, (200.0 - x / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = num8;
                        num6 = 20.0;
                        num5 = Math.Max(20.0, (320.0 - y / fscaleSetup) / 2.0);
                    }
                }
                else
                {
                    double num10 = x / (320.0 - num5 * 2.0);
                    double num11 = y / (200.0 - num6 * 2.0);
                    if (num10 > num11)
                    {
                        fscaleSetup = num10;
                        num5 = 20.0;
                        num6 = Math.Max(20.0, (200.0 - y / fscaleSetup) / 2.0);
                    }
                    else
                    {
                        fscaleSetup = num11;
                        num6 = 20.0;
                        num5 = Math.Max(20.0, (320.0 - x / fscaleSetup) / 2.0);
                    }
                }
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                {
                    zx_startSetup = (int)(0.0 - yaw / fscaleSetup) + (int)num5;
                    zy_startSetup = (int)(0.0 - yaw2 / fscaleSetup) + (int)num6;
                }
                else
                {
                    zx_startSetup = (int)(yaw4 / fscaleSetup) + (int)num5;
                    zy_startSetup = (int)(0.0 - yaw / fscaleSetup) + (int)num6;
                }
                yaw = TeamTelemetry_F1_2023.MainWindow.trackX1d[1];
                yaw2 = TeamTelemetry_F1_2023.MainWindow.trackZ1d[1];
                TeamTelemetry_F1_2023.MainWindow.posx_old = (int)((yaw2 + (double)zx_startSetup) * -1.0 / fscaleSetup);
                TeamTelemetry_F1_2023.MainWindow.posy_old = (int)((yaw + (double)zy_startSetup) * -1.0 / fscaleSetup);
                if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                }
                else
                {
                    TeamTelemetry_F1_2023.MainWindow.posx_old = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                    TeamTelemetry_F1_2023.MainWindow.posy_old = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                }
                while ((TeamTelemetry_F1_2023.MainWindow.sector1[num] == 0.0) & (num < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1))
                {
                    yaw = TeamTelemetry_F1_2023.MainWindow.trackX1d[num];
                    yaw2 = TeamTelemetry_F1_2023.MainWindow.trackZ1d[num];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        num2 = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        num2 = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(num2, num3);
                    myPointCollection1.Add(myPoint);
                    num += num4;
                }
                myPoint = new Point(num2, num3);
                myPointCollection2.Add(myPoint);
                while ((TeamTelemetry_F1_2023.MainWindow.sector1[num] == 1.0) & (num < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1))
                {
                    yaw = TeamTelemetry_F1_2023.MainWindow.trackX1d[num];
                    yaw2 = TeamTelemetry_F1_2023.MainWindow.trackZ1d[num];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        num2 = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        num2 = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(num2, num3);
                    myPointCollection2.Add(myPoint);
                    num += num4;
                }
                myPoint = new Point(num2, num3);
                myPointCollection3.Add(myPoint);
                while ((TeamTelemetry_F1_2023.MainWindow.sector1[num] == 2.0) & (num < TeamTelemetry_F1_2023.MainWindow.m1_gesamt1))
                {
                    yaw = TeamTelemetry_F1_2023.MainWindow.trackX1d[num];
                    yaw2 = TeamTelemetry_F1_2023.MainWindow.trackZ1d[num];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        num2 = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        num2 = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(num2, num3);
                    myPointCollection3.Add(myPoint);
                    num += Math.Max(1, num4 / 2);
                }
                // Pit lane points use the same projection and raster step as the track, so they
                // line up with the outline.
                num = 0;
                while (num < TeamTelemetry_F1_2023.MainWindow.m1_gesamtBox)
                {
                    yaw = TeamTelemetry_F1_2023.MainWindow.trackBoxXd[num];
                    yaw2 = TeamTelemetry_F1_2023.MainWindow.trackBoxYd[num];
                    if (!TeamTelemetry_F1_2023.MainWindow.track_flip[(int)TeamTelemetry_F1_2023.MainWindow.m_trackId])
                    {
                        num2 = zx_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw2 * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        num2 = zx_startSetup + (int)(yaw2 * -1.0 / fscaleSetup);
                        num3 = zy_startSetup - (int)(yaw * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(num2, num3);
                    myPointCollectionBox.Add(myPoint);
                    num += num4;
                }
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

        private void DrawRaceTrackWindowPositionSetup(int m_track_number)
        {
            my2CanvasRaceTrackPosition.Children.Clear();
            // A new visual host replaces the old one on each call.
            hostVisualSetup = new MyVisualHostSetup();
            my2CanvasRaceTrackPosition.Children.Add(hostVisualSetup);
        }
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow.keyEngineer(e);
        }

        /// <summary>
        /// Toggles the compare panel. Opening animates it to 429 px and the misc and lap panels to
        /// 0 over 400 ms, and closing reverses this. Animations hold their end value, so setting
        /// Width directly on these grids has no visible effect afterwards.
        /// </summary>
        private void btnSetUpCompare_Click(object sender, RoutedEventArgs e)
        {
            if (!showGrSetupCompare)
            {
                double num = 429.0;
                double num2 = 0.0;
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
        /// Leaving the panel always closes it, whatever the toggle state was.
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
        /// Chart X values are distances, converted to pixels as value / distance * myTDA.Width.
        /// Example: distance 5000, width 1000, cursors 1000 and 2000 give a 200 px wide box
        /// starting at 200 px. Drag direction does not matter, and distance must not be zero.
        /// </summary>
        private void DrawZoomWindow(double CursorPosX1, double CursorPosX2)
        {
            if (laengeMessung1 > 0)
            {
                myTDA.Children.Clear();
                // The overlay ignores hit testing so mouse events reach the chart underneath.
                myTDA.IsHitTestVisible = false;
                double num = 0.0;
                int num2 = 0;
                if (CursorPosX2 >= CursorPosX1)
                {
                    num2 = (int)((CursorPosX2 - CursorPosX1) / distance * myTDA.Width);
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
        /// Chart X is relative to the current zoom start. Adding it to cursorXbegin gives an
        /// absolute distance. Clicks are ignored while zoomed.
        /// </summary>
        private void myTelemetry1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!zoom)
            {
                CartesianChart value = (CartesianChart)sender;
                cursor1 = e.GetPosition(this.myTelemetry1);
                Point point = e.GetPosition(value);
                Point point2 = value.ConvertToChartValues(point);
                if (point2.X > 0.0)
                {
                    cursor1X.X = point2.X;
                }

                zoomWindowX_Start = cursorXbegin.X + point2.X;
                cursorXbegin.X += point2.X;
                mouseButtonDown = true;
            }
        }

        private void myTelemetry1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mouseButtonDown)
            {
                Point point = cursorXbegin;
                // Begin and end are swapped when needed so the zoom range always runs upward,
                // whichever way the drag went.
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
            // This is set even when no drag happened.
            zoom = true;
        }

        private void myTelemetry1_MouseMove(object sender, MouseEventArgs e)
        {
            CartesianChart chart = (CartesianChart)sender;
            cursor1 = e.GetPosition(chart);
            Point position = e.GetPosition(chart);
            Point point = chart.ConvertToChartValues(position);
            if (point.X > 0.0)
            {
                // The cursor position is stored as an absolute distance by adding the zoom start.
                cursor1X.X = cursorXbegin.X + point.X;
            }

            // While the button is held the zoom box is drawn instead of the cursor.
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
        /// Resets the range to the full lap, from 1 to distance.
        /// </summary>
        private void myTelemetry1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            cursorXbegin.X = 1.0;
            cursorXend.X = distance;
        }

        private void myTelemetry1_MouseEnter(object sender, MouseEventArgs e)
        {
            myTDAActive = true;
        }

        private void myTelemetry1_MouseLeave(object sender, MouseEventArgs e)
        {
            myTDAActive = false;
            // Drawing at (0, 0) moves the cursor out of the way when the mouse leaves.
            DrawCursor(0.0, 0.0);
        }

        private void myTelemetry3_MouseEnter(object sender, MouseEventArgs e)
        {
            myTDAActive = true;
        }
}
