/*
 * Draws a scaled track outline on one canvas, with the three sectors in red, green and yellow plus
 * a pit lane line, and marks the chart cursor as a red dot on a second canvas. It also turns mouse
 * drags on the telemetry chart into a zoomed distance range. DrawRaceTrackWindowRival works out
 * fscaleSetup, zx_startSetup and zy_startSetup from the extents of the MainWindow track arrays.
 * MyVisualHostSetup reads those same shared values, so the outline must be computed before a new
 * cursor host is built or the dot is placed with old scaling. The chart handlers share
 * cursorXbegin, cursorXend, zoomWindowX_Start and the zoom and mouseButtonDown flags. A left press
 * starts a selection, moving the mouse draws the selection rectangle, and the release sorts the
 * range and redraws diagrams 1 and 3. A right click resets the range to the whole lap.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using MySqlConnector;
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Static, so one dialog instance is created when the class is first used and is shared by
        /// every TabWindow.
        /// </summary>
        public static FinishSeasonDialog windowSaveSeasonId = new FinishSeasonDialog();

        //compare setup
        private static double[] mR_lapDistance = new double[100000];
        /// <summary>
        /// Buffers of 100000 samples indexed by sample number; any index taken from the cursor must
        /// stay below that length.
        /// </summary>
        private static double[] mR_susRR = new double[100000];
        private static double[] mR_susRL = new double[100000];
        /// <summary>
        /// World coordinates indexed by (int)cursor1X.X in MyVisualHostSetup to place the cursor
        /// dot.
        /// </summary>
        public static double[] m_world_x = new double[100000];
        public static double[] m_world_z = new double[100000];
        private static double[] mRd_susRL = new double[100000];
        /// <summary>
        /// Two selectable modes for choosing the rival lap.
        /// </summary>
        public static List<string> rivalLapSelection = new List<string> { "Lap Times", "Fastest Lap" };

        /// <summary>
        /// setupdist1 holds the lap distance of each sample; the description loop multiplies it by
        /// 100 to match label positions.
        /// </summary>
        public static double[] setupdist1 = new double[100000];
        public static double[] setuptrackX1 = new double[100000];
        public static double[] setuptrackZ1 = new double[100000];
        public static double[] setupsector1 = new double[100000];
        /// <summary>
        /// Transformed track coordinates that the description loop projects with the same scale and
        /// offsets as the outline.
        /// </summary>
        public static double[] setuptrackX1d = new double[100000];
        public static double[] setuptrackZ1d = new double[100000];

        /// <summary>
        /// Start values are inverted sentinels, so any real coordinate between -9999 and 9999
        /// replaces them on the first comparison.
        /// </summary>
        public static double posx_min = 9999.0;
        public static double posy_min = 9999.0;
        public static double posx_max = -9999.0;
        public static double posy_max = -9999.0;

        /// <summary>
        /// One brush shared by every label drawn in MyVisualHostSetup.
        /// </summary>
        private static readonly SolidColorBrush colorTrackDesc = new SolidColorBrush(Colors.LightGray);

        /// <summary>
        /// Turns a position relative to the zoomed chart into an absolute distance by adding the
        /// zoom start, then formats it with no decimals; for example, 120.6 with a zoom start of
        /// 1000 gives "1121".
        /// </summary>
        private string bm(double value)
        {
            return ((value) + zoomWindowX_Start).ToString("0");
        }

        private static bool measurementLoaded = false;

        /// <summary>
        /// Rebuilds the outline from MainWindow.trackX1d and trackZ1d for the track in
        /// MainWindow.m_trackId. It also stores the scale and offsets that the cursor host reuses.
        /// </summary>
        public void DrawRaceTrackWindowRival(int m_track_number)      //logger canvas
        {
            // Clearing first keeps repeated calls from stacking old polylines on the canvas.
            myCanvasRaceTrackRival.Children.Clear();

            myTrackPolyline1 = new Polyline();
            myTrackPolyline2 = new Polyline();
            myTrackPolyline3 = new Polyline();
            myTrackPolylineBox = new Polyline();

            // Each polyline shows one sector: red for sector 0, green for sector 1, yellow for
            // sector 2.
            myTrackPolyline1.Stroke = Brushes.Red;
            myTrackPolyline1.StrokeThickness = 4;
            myTrackPolyline2.Stroke = Brushes.Green;
            myTrackPolyline2.StrokeThickness = 4;
            myTrackPolyline3.Stroke = new SolidColorBrush(Color.FromRgb(251, 202, 20));
            myTrackPolyline3.StrokeThickness = 4;

            myTrackPolylineBox.Stroke = Brushes.DarkGray;
            myTrackPolylineBox.StrokeThickness = 2;

            myPointCollection1 = new PointCollection();
            myPointCollection2 = new PointCollection();
            myPointCollection3 = new PointCollection();
            myPointCollectionBox = new PointCollection();
            myPointCollection = new PointCollection();

            //Logger

            if (MainWindow.m1_gesamt1 > (0))
            {
                double tmpTrackX;
                double tmpTrackZ;

                int interpolationSample = 0;
                int zx1 = 0;
                int zy1 = 0;
                // This starting scale is replaced in both branches of the fit below.
                fscaleSetup = (Convert.ToDouble(MainWindow.track_scale[(int)MainWindow.m_trackId] / 100f)) * 3;
                int m_track_raster = MainWindow.track_raster[(int)MainWindow.m_trackId];

                // Inverted sentinels, so the first sample sets all four bounds.
                double mMinX = 9999.9;
                double mMinZ = 9999.9;
                double mMaxX = -9999.9;
                double mMaxZ = -9999.9;
                double mDeltaX = 0f;
                double mDeltaZ = 0f;
                double zxMargin = 20f;
                double zyMargin = 20f;
                // One pass finds the bounding box of the whole lap, which drives the scale and the
                // centring.
                for (int i = 0; i < MainWindow.m1_gesamt1; i++)
                {
                    if (MainWindow.trackX1d[i] < mMinX)
                    {
                        mMinX = MainWindow.trackX1d[i];
                    }
                    if (MainWindow.trackX1d[i] > mMaxX)
                    {
                        mMaxX = MainWindow.trackX1d[i];
                    }

                    if (MainWindow.trackZ1d[i] < mMinZ)
                    {
                        mMinZ = MainWindow.trackZ1d[i];
                    }
                    if (MainWindow.trackZ1d[i] > mMaxZ)
                    {
                        mMaxZ = MainWindow.trackZ1d[i];
                    }
                }
                mDeltaX = mMaxX - mMinX;
                mDeltaZ = mMaxZ - mMinZ;

                // Fits the box into a 320×200 area with margins of at least 20, keeping the larger
                // of the two scales so both axes fit. For example, with deltaX 1400 and deltaZ
                // 600, scaleX = 1400/280 = 5 and scaleY = 600/160 = 3.75, so the scale is 5 and
                // zyMargin = max(20, (200 − 120)/2) = 40, which centres the track vertically.
                if (!MainWindow.track_flip[(int)MainWindow.m_trackId])
                {
                    double scaleY = mDeltaZ / (200 - zyMargin * 2f);
                    double scaleX = mDeltaX / (320 - zxMargin * 2f);
                    if (scaleX > scaleY)
                    {
                        fscaleSetup = scaleX;
                        zxMargin = 20f;
                        zyMargin = Math.Max(20f, ((200 - mDeltaZ / fscaleSetup) / 2f));
                    }
                    else
                    {
                        fscaleSetup = scaleY;
                        zyMargin = 20f;
                        zxMargin = Math.Max(20f, ((320 - mDeltaX / fscaleSetup) / 2f));
                    }

                }
                else
                {
                    // When the track is flipped, track X runs along the 200-pixel height and track
                    // Z along the 320-pixel width, so the roles of the axes are swapped.
                    double scaleY = mDeltaZ / (320 - zxMargin * 2f);
                    double scaleX = mDeltaX / (200 - zyMargin * 2f);
                    if (scaleY > scaleX)
                    {
                        fscaleSetup = scaleY;
                        zxMargin = 20;
                        zyMargin = Math.Max(20f, ((200 - mDeltaX / fscaleSetup) / 2f));
                    }
                    else
                    {
                        fscaleSetup = scaleX;
                        zyMargin = 20f;
                        zxMargin = Math.Max(20f, ((320 - mDeltaZ / fscaleSetup) / 2f));
                    }

                }

                
                // These offsets move the minimum coordinate onto the margin. For example, with
                // minX −700, scale 5 and margin 20, zx_startSetup = 140 + 20 = 160, and a sample
                // at x = −700 maps to 160 − 140 = 20. The flipped case mirrors Z, so larger Z
                // values move to the left.
                if (!MainWindow.track_flip[(int)MainWindow.m_trackId])
                {
                    zx_startSetup = (int)(-mMinX / fscaleSetup) + (int)zxMargin;
                    zy_startSetup = (int)(-mMinZ / fscaleSetup) + (int)zyMargin;
                }
                else
                {
                    zx_startSetup = (int)(mMaxZ / fscaleSetup) + (int)zxMargin;
                    zy_startSetup = (int)(-mMinX / fscaleSetup) + (int)zyMargin;
                }

                // Sample 1 is the anchor that later closes the last sector back to the start.
                double displayTrackX = MainWindow.trackX1d[1];
                double displayTrackZ = MainWindow.trackZ1d[1];

                // These values are replaced right away by the branch below, which uses the same
                // projection as every other point.
                MainWindow.posx_old = (int)((displayTrackZ + zx_startSetup) * -1.0 / fscaleSetup);
                MainWindow.posy_old = (int)((displayTrackX + zy_startSetup) * -1.0 / fscaleSetup);
                if (!MainWindow.track_flip[(int)MainWindow.m_trackId])
                {
                    MainWindow.posx_old = zx_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                    MainWindow.posy_old = zy_startSetup - (int)(displayTrackZ * -1.0 / fscaleSetup);
                }
                else
                {
                    MainWindow.posx_old = zx_startSetup + (int)(displayTrackZ * -1.0 / fscaleSetup);
                    MainWindow.posy_old = zy_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                }

                // The three sector loops share interpolationSample: each one continues where the
                // previous stopped and runs while the sector number matches, stepping by the
                // track's raster.
                while ((MainWindow.sector1[interpolationSample] == 0) && interpolationSample < MainWindow.m1_gesamt1)
                {
                    displayTrackX = MainWindow.trackX1d[interpolationSample];
                    displayTrackZ = MainWindow.trackZ1d[interpolationSample];
                    if (!MainWindow.track_flip[(int)MainWindow.m_trackId])
                    {
                        zx1 = zx_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        zx1 = zx_startSetup + (int)(displayTrackZ * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                    }

                    myPoint = new Point(zx1, zy1);
                    myPointCollection1.Add(myPoint);
                    interpolationSample += m_track_raster;
                }
                // The last point of the previous sector is repeated as the first point of the next
                // one, so the green line joins the red line with no gap.
                myPoint = new Point(zx1, zy1);
                myPointCollection2.Add(myPoint);
                while ((MainWindow.sector1[interpolationSample] == 1) && interpolationSample < MainWindow.m1_gesamt1)
                {
                    displayTrackX = MainWindow.trackX1d[interpolationSample];
                    displayTrackZ = MainWindow.trackZ1d[interpolationSample];
                    if (!MainWindow.track_flip[(int)MainWindow.m_trackId])
                    {
                        zx1 = zx_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        zx1 = zx_startSetup + (int)(displayTrackZ * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(zx1, zy1);
                    myPointCollection2.Add(myPoint);

                    interpolationSample += m_track_raster;
                }
                // This point links the end of the green line to the start of the yellow line.
                myPoint = new Point(zx1, zy1);
                myPointCollection3.Add(myPoint);
                while (MainWindow.sector1[interpolationSample] == 2 && interpolationSample < MainWindow.m1_gesamt1)
                {
                    displayTrackX = MainWindow.trackX1d[interpolationSample];
                    displayTrackZ = MainWindow.trackZ1d[interpolationSample];
                    if (!MainWindow.track_flip[(int)MainWindow.m_trackId])
                    {
                        zx1 = zx_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        zx1 = zx_startSetup + (int)(displayTrackZ * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                    }
                    myPoint = new Point(zx1, zy1);
                    myPointCollection3.Add(myPoint);

                    // The last sector steps by half the raster, so it is sampled twice as densely
                    // as the first two.
                    interpolationSample += m_track_raster / 2;
                }

                //Box
                interpolationSample = 0;
                // The pit lane uses its own sample count and arrays but the same projection, so it
                // lines up with the track outline.
                while (interpolationSample < MainWindow.m1_gesamtBox)
                {
                    displayTrackX = MainWindow.trackBoxXd[interpolationSample];
                    displayTrackZ = MainWindow.trackBoxYd[interpolationSample];
                    if (!MainWindow.track_flip[(int)MainWindow.m_trackId])
                    {
                        zx1 = zx_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackZ * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        zx1 = zx_startSetup + (int)(displayTrackZ * -1.0 / fscaleSetup);
                        zy1 = zy_startSetup - (int)(displayTrackX * -1.0 / fscaleSetup);
                    }

                    myPoint = new Point(zx1, zy1);
                    myPointCollectionBox.Add(myPoint);
                    interpolationSample += m_track_raster;
                }
                // Appending the sample-1 anchor to the yellow line closes the lap back to the
                // start.
                myPoint = new Point(MainWindow.posx_old, MainWindow.posy_old);
                myPointCollection3.Add(myPoint);

                // Polylines are added in this order, so the pit lane, added last, is drawn on top.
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

        //Setup Position in Track
        private void DrawRaceTrackWindowPositionSetup(int m_track_number)
        {
            // The host draws everything in its constructor, so redrawing means replacing it with a
            // new instance.
            my2CanvasRaceTrackPosition.Children.Clear();
            hostVisualSetup = new MyVisualHostSetup();
            my2CanvasRaceTrackPosition.Children.Add(hostVisualSetup);
        }

        /// <summary>
        /// Wraps one DrawingVisual so WPF can render immediate-mode drawing. Everything is drawn
        /// once in the constructor, from the shared cursor, scale and label state.
        /// </summary>
        public class MyVisualHostSetup : FrameworkElement
        {
            /// <summary>
            /// The two overrides below expose this collection, which WPF needs in order to render
            /// and hit-test the visual.
            /// </summary>
            private readonly VisualCollection children;

            public MyVisualHostSetup()
            {
                children = new VisualCollection(this);
                DrawingVisual dv3 = new DrawingVisual();
                children.Add(dv3);
                using (DrawingContext dc3 = dv3.RenderOpen())  //Drawing
                {
                    //Setup
                    double zx1Setup;
                    double zy1Setup;
                    double displayTrackXs;
                    double displayTrackZs;
                    double lineStrokeThickness = 4;
                    // Uses the setup track (MainWindow.setupTrackId) for raster, rotation and
                    // flip.
                    int m_track_number = MainWindow.setupTrackId;
                    int m_track_raster = MainWindow.track_raster[m_track_number];

                    rotateSetup = MainWindow.track_rotate[MainWindow.setupTrackId];
                    // Converts the angle from track_rotate from degrees to radians for Math.Cos
                    // and Math.Sin.
                    rotateSetup = rotateSetup / 360 * 2 * 3.141592653589793;
                    // Rotates the world point at the cursor sample by that angle; the cursor
                    // position is cut to an integer to use as the array index.
                    displayTrackXs = Math.Cos(rotateSetup) * m_world_x[(int)cursor1X.X] - Math.Sin(rotateSetup) * m_world_z[(int)cursor1X.X];
                    displayTrackZs = Math.Sin(rotateSetup) * m_world_x[(int)cursor1X.X] + Math.Cos(rotateSetup) * m_world_z[(int)cursor1X.X];


                    // Same projection as the outline, so the dot lands on the drawn line.
                    if (!MainWindow.track_flip[m_track_number])
                    {
                        zx1Setup = zx_startSetup - (int)(displayTrackXs * -1.0 / fscaleSetup);
                        zy1Setup = zy_startSetup - (int)(displayTrackZs * -1.0 / fscaleSetup);
                    }
                    else
                    {
                        zx1Setup = zx_startSetup + (int)(displayTrackZs * -1.0 / fscaleSetup);
                        zy1Setup = zy_startSetup - (int)(displayTrackXs * -1.0 / fscaleSetup);
                    }

                    // A filled circle with radius 6, drawn with a 6-pixel pen.
                    dc3.DrawEllipse(Brushes.Red, new Pen(Brushes.Red, lineStrokeThickness + 2), new Point(zx1Setup, zy1Setup), 6, 6);

                    // Draw track description
                    if (myTrackDescSetup.Count > 0)
                    {
                        double strX = 0;
                        double strY = 0;
                        double charSize = 8;
                        int strP;
                        for (strP = 0; strP < MainWindow.m1_gesamt1; strP++)
                        {
                            displayTrackXs = setuptrackX1d[strP];
                            displayTrackZs = setuptrackZ1d[strP];

                            if (!MainWindow.track_flip[m_track_number])
                            {
                                strX = zx_startSetup - (int)(displayTrackXs * -1.0 / fscaleSetup);
                                strY = zy_startSetup - (int)(displayTrackZs * -1.0 / fscaleSetup);
                            }
                            else
                            {
                                strX = zx_startSetup + (int)(displayTrackZs * -1.0 / fscaleSetup);
                                strY = zy_startSetup - (int)(displayTrackXs * -1.0 / fscaleSetup);
                            }

                            for (int id = 0; id < myTrackDescSetup.Count; id++)
                            {
                                if (Convert.ToInt32(setupdist1[strP] * 100) == myTrackDescSetup[id].descPos)
                                {
                                    string strtext = myTrackDescSetup[id].descText;
                                    FlowDirection direction;
                                    // "R" lays the text out left to right from the point; any
                                    // other value lays it out right to left, which places it on
                                    // the other side of the anchor.
                                    if (myTrackDescSetup[id].descAllignment == "R")
                                    {
                                        direction = FlowDirection.LeftToRight;
                                    }
                                    else
                                    {
                                        direction = FlowDirection.RightToLeft;
                                    }
                                    ftDescription = new FormattedText(
                                        strtext,
                                        CultureInfo.GetCultureInfo("en-us"),
                                        direction,
                                        new Typeface("Verdana"),
                                        charSize,
                                        colorTrackDesc,
                                        VisualTreeHelper.GetDpi(this).DpiScaleX
                                    );
                                    // The X offset is divided by fscaleSetup, while the Y offset
                                    // is divided by MainWindow.f_scale.
                                    dc3.DrawText(ftDescription,
                                        new Point(
                                            strX + myTrackDescSetup[id].descOffsetX / fscaleSetup,
                                            strY + myTrackDescSetup[id].descOffsetY / MainWindow.f_scale));
                                }
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Must match the collection so WPF visits the DrawingVisual.
            /// </summary>
            protected override int VisualChildrenCount
            {
                get { return children.Count; }
            }

            protected override Visual GetVisualChild(int index)
            {
                // Indices are checked against the collection; anything outside it throws.
                if (index < 0 || index >= children.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return children[index];
            }
        }

        //Compare Setup

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Passes every key press in this window on to MainWindow.keyEngineer.
            MainWindow.keyEngineer(e);
        }
        /// <summary>
        /// Toggles the compare panel. Opening animates it to 429 wide and shrinks both info panels
        /// to 0 over 400 ms; closing does the reverse. showGrSetupCompare holds which state is
        /// showing.
        /// </summary>
        private void btnSetUpCompare_Click(object sender, RoutedEventArgs e)
        {
            if (!showGrSetupCompare)
            {
                double setupWidth = 429;
                var target = 0;
                DoubleAnimation da1 = new DoubleAnimation(setupWidth, new Duration(TimeSpan.FromMilliseconds(400)));
                DoubleAnimation da2 = new DoubleAnimation(target, new Duration(TimeSpan.FromMilliseconds(400)));

                grSetupCompare.BeginAnimation(WidthProperty, da1);
                grMiscInfo.BeginAnimation(WidthProperty, da2);
                grLapInfo.BeginAnimation(WidthProperty, da2);

                FocusManager.SetFocusedElement(this, grSetupCompare);
                showGrSetupCompare = true;

            }
            else
            {
                double SetupWidth = 0;
                double chartWidth = 429;
                DoubleAnimation da1 = new DoubleAnimation(SetupWidth, new Duration(TimeSpan.FromMilliseconds(400)));
                DoubleAnimation da2 = new DoubleAnimation(chartWidth, new Duration(TimeSpan.FromMilliseconds(400)));

                grSetupCompare.BeginAnimation(WidthProperty, da1);
                grMiscInfo.BeginAnimation(WidthProperty, da2);
                grLapInfo.BeginAnimation(WidthProperty, da2);
                FocusManager.SetFocusedElement(this, grSetupCompare);
                showGrSetupCompare = false;
            }
        }

        /// <summary>
        /// Leaving the panel always closes it, whatever the toggle state, and makes both info
        /// panels visible again before they grow back to 429.
        /// </summary>
        private void grSetupCompare_MouseLeave(object sender, MouseEventArgs e)
        {
            grMiscInfo.Visibility = Visibility.Visible;
            grLapInfo.Visibility = Visibility.Visible;
            double SetupWidth = 0;
            double chartWidth = 429;
            DoubleAnimation da1 = new DoubleAnimation(SetupWidth, new Duration(TimeSpan.FromMilliseconds(400)));
            DoubleAnimation da2 = new DoubleAnimation(chartWidth, new Duration(TimeSpan.FromMilliseconds(400)));

            grSetupCompare.BeginAnimation(WidthProperty, da1);
            grMiscInfo.BeginAnimation(WidthProperty, da2);
            grLapInfo.BeginAnimation(WidthProperty, da2);
            showGrSetupCompare = false;
        }

        //Mouse events

        private void DrawZoomWindow(double CursorPosX1, double CursorPosX2)
        {
            // Draws nothing until a measurement has a length.
            if (laengeMessung1 > 0)
            {
                myTDA.Children.Clear();
                double zoomPos = 0;

                // Turning off hit testing keeps the overlay from taking mouse input away from the
                // chart.
                myTDA.IsHitTestVisible = false;

                int zoomX = 0;

                if (CursorPosX2 >= CursorPosX1)
                {
                    // The selected span is scaled from distance to overlay pixels. For example,
                    // with distance 5000, width 1000 and a range from 1000 to 1500, the rectangle
                    // is 100 wide with a left margin of 200.
                    zoomX = (int)((CursorPosX2 - CursorPosX1) / distance * myTDA.Width);
                    zoomPos = (int)(CursorPosX1);
                }
                else
                {
                    zoomX = (int)((CursorPosX1 - CursorPosX2) / distance * myTDA.Width);
                    zoomPos = (int)(CursorPosX2);
                }

                // The band is fixed at 300 high and placed 20 from the top.
                Rectangle myRectangleWindow = new Rectangle
                {
                    Width = zoomX,
                    Height = 300,
                    Fill = Brushes.Red,
                    Opacity = 0.2,
                    Stroke = Brushes.Red,
                    StrokeThickness = 2,
                    Margin = new Thickness(zoomPos / distance * myTDA.Width, 20, 0, 0)
                };

                myTDA.Children.Add(myRectangleWindow);
            }
        }

        private void myTelemetry1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Once zoomed, new selections are ignored until the right-button release clears zoom.
            if (!zoom)
            {
                CartesianChart chart = (CartesianChart)sender;

                cursor1 = e.GetPosition(myTelemetry1);
                Point point = e.GetPosition(chart);
                Point point2 = chart.ConvertToChartValues(point);

                // The cursor only moves for positive chart positions, so clicks left of the axis
                // keep the last cursor.
                if (point2.X > 0)
                {
                    cursor1X.X = point2.X;
                }

                // Chart values are relative to the range shown, so adding cursorXbegin.X gives the
                // absolute start distance.
                zoomWindowX_Start = cursorXbegin.X + point2.X;

                cursorXbegin.X = cursorXbegin.X + point2.X;
                mouseButtonDown = true;
            }

        }

        private void myTelemetry1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (mouseButtonDown)
            {
                // Swaps the ends of a right-to-left drag, so both diagram updates get begin ≤ end.
                Point cursorXtemp = cursorXbegin;
                if (cursorXbegin.X > cursorXend.X)
                {
                    cursorXbegin = cursorXend;
                    cursorXend = cursorXtemp;
                }
                zoomWindowX_Start = cursorXbegin.X;
                updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
                updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
            }
            mouseButtonDown = false;
            // Set even when no drag was in progress, so any left release blocks further selections
            // until a right-click reset.
            zoom = true;
        }

        private void myTelemetry1_MouseMove(object sender, MouseEventArgs e)
        {
            CartesianChart chart = (CartesianChart)sender;

            cursor1 = e.GetPosition(myTelemetry1);
            Point point = e.GetPosition(chart);
            Point point2 = chart.ConvertToChartValues(point);

            if (point2.X > 0)
            {
                // Converts the chart value to an absolute distance with the current zoom start,
                // for the track dot.
                cursor1X.X = cursorXbegin.X + point2.X;
            }

            // The cursor line is drawn only while not dragging; during a drag, the selection band
            // is drawn instead.
            if (!mouseButtonDown)
            {
                DrawCursor(point.X, point2.Y);
            }

            if (mouseButtonDown)
            {
                DrawZoomWindow(zoomWindowX_Start, point2.X);
                cursorXend = point2;
            }

        }

        private void myTelemetry1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Resets the range to the full lap, from 1 to distance; the redraw happens on the
            // right-button release.
            cursorXbegin.X = 1;
            cursorXend.X = distance;
        }

        //Window Track


        private void myTelemetry1_MouseEnter(object sender, MouseEventArgs e)
        {
            // Marks the chart as active while the mouse is over it.
            myTDAActive = true;
        }

        private void myTelemetry1_MouseLeave(object sender, MouseEventArgs e)
        {
            myTDAActive = false;
            // Leaving the chart clears the active flag and moves the cursor line to 0.
            DrawCursor(0, 0);
        }

        private void myTelemetry3_MouseEnter(object sender, MouseEventArgs e)
        {
            myTDAActive = true;
        }

        private void myTelemetry3_MouseLeave(object sender, MouseEventArgs e)
        {
            myTDAActive = false;
            DrawCursor(0, 0);
        }

        private void myTelemetry1_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A zoom start of 0 makes bm show distances without any shift.
            zoomWindowX_Start = 0;
            // Redraws both diagrams with the range reset by the right-button press, then allows
            // new selections.
            updateDiagram1((int)cursorXbegin.X, (int)cursorXend.X);
            updateDiagram3((int)cursorXbegin.X, (int)cursorXend.X);
            zoom = false;
        }


    }
}
