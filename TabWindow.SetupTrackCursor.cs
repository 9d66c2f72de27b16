/*
 * Holds static buffers shared by the partial TabWindow class, and a visual host that draws a red
 * cursor dot and text labels onto the setup track map. The host's constructor does all the drawing
 * in one pass. It reads the rotation and flip flags for MainWindow.setupTrackId, rotates the world
 * point at index cursor1X.X, then scales it by fscaleSetup and shifts it from
 * zx_startSetup/zy_startSetup. Labels come from setuptrackX1d/Z1d and setupdist1, so those arrays
 * and myTrackDescSetup must be filled before an instance is created; a new position means creating
 * a new host.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        public static FinishSeasonDialog windowSaveSeasonId = new FinishSeasonDialog();
        static double[] mR_lapDistance = new double[TABLE_DATA_SIZE];
        static double[] mR_susRR = new double[TABLE_DATA_SIZE];
        static double[] mR_susRL = new double[TABLE_DATA_SIZE];
        /// <summary>
        /// Indexed by cursor1X.X in MyVisualHostSetup, so that cursor value must stay between 0 and
        /// TABLE_DATA_SIZE - 1.
        /// </summary>
        public static double[] m_world_x = new double[TABLE_DATA_SIZE];
        public static double[] m_world_z = new double[TABLE_DATA_SIZE];
        static double[] mC_lapDistance = new double[TABLE_DATA_SIZE];
        static double[] mC_susRR = new double[TABLE_DATA_SIZE];
        static double[] mC_susRL = new double[TABLE_DATA_SIZE];
        public static double[] mC_world_x = new double[TABLE_DATA_SIZE];
        public static double[] mC_world_z = new double[TABLE_DATA_SIZE];
        static double[] mRd_susRL = new double[TABLE_DATA_SIZE];

        public static List<string> rivalLapSelection = new List<string> { "Lap Times", "Fastest Lap" };

        public static double posx_min = 9999, posy_min = 9999, posx_max = -9999, posy_max = -9999;

        /// <summary>
        /// Fixed at 100000 samples; MainWindow.m1_gesamt1 must not exceed this or the label loop
        /// reads past the end.
        /// </summary>
        public static double[] setupdist1 = new double[100000];
        public static double[] setuptrackX1 = new double[100000];
        public static double[] setuptrackZ1 = new double[100000];
        public static double[] setupsector1 = new double[100000];

        /// <summary>
        /// Unlike m_world_x/z, the host does not rotate these points; it only scales and offsets
        /// them.
        /// </summary>
        public static double[] setuptrackX1d = new double[100000];
        public static double[] setuptrackZ1d = new double[100000];

        private static readonly System.Windows.Media.SolidColorBrush colorTrackDesc = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightGray);

        private static bool measurementLoaded = false;

        public static bool zoom = false;

        public static bool[] infoLapTimeLapChecked = new bool[MAX_LAP_MEAS];
        public static bool[] infoLapTimeLapCompChecked = new bool[MAX_LAP_MEAS];
        public static string infoLapTimeLapString = "";
        public static string infoLapTimeLapCompString = "";
        public static bool lapCompChecked = false;

        public static string[] infoLapTimeMeasurement = new string[MAX_LAP_MEAS];
        public static int setupDataCount = 0;

        /// <summary>
        /// Shifts the value by zoomWindowX_Start and rounds to a whole number, e.g. 12.6 with a
        /// start of 100 gives "113".
        /// </summary>
        string cb(double value)
        {
            return (value + zoomWindowX_Start).ToString("0");
        }
        public class MyVisualHostSetup : FrameworkElement
        {
            private readonly System.Windows.Media.VisualCollection children;

            public MyVisualHostSetup()
            {
                children = new System.Windows.Media.VisualCollection(this);
                System.Windows.Media.DrawingVisual drawingVisual = new System.Windows.Media.DrawingVisual();
                children.Add(drawingVisual);

                using (System.Windows.Media.DrawingContext dc = drawingVisual.RenderOpen())
                {
                    double xpos, ypos;

                    double lineWidth = 4;

                    int index = MainWindow.track_raster[MainWindow.setupTrackId];
                    rotateSetup = MainWindow.track_rotate[MainWindow.setupTrackId];

                    // Converts degrees to radians, e.g. 90 becomes π/2.
                    rotateSetup = rotateSetup / 360 * 2 * Math.PI;

                    // Standard 2D rotation; at 90° the point (10, 0) becomes (0, 10).
                    double xpos1 = (Math.Cos(rotateSetup) * m_world_x[(int)cursor1X.X] - Math.Sin(rotateSetup) * m_world_z[(int)cursor1X.X]);
                    double ypos1 = (Math.Sin(rotateSetup) * m_world_x[(int)cursor1X.X] + Math.Cos(rotateSetup) * m_world_z[(int)cursor1X.X]);

                    // Unflipped, the point is offset directly: with fscaleSetup 2, point (10, 4)
                    // and start (100, 50) gives (105, 52). Flipped, the axes swap and x is
                    // mirrored, giving (98, 55). The scaled parts are truncated to whole pixels.
                    if (MainWindow.track_flip[MainWindow.setupTrackId] == false)
                    {
                        xpos = zx_startSetup - (int)(xpos1 * (-1) / fscaleSetup);
                        ypos = zy_startSetup - (int)(ypos1 * (-1) / fscaleSetup);
                    }
                    else
                    {
                        xpos = zx_startSetup + (int)(ypos1 * (-1) / fscaleSetup);
                        ypos = zy_startSetup - (int)(xpos1 * (-1) / fscaleSetup);
                    }

                    // Filled red dot of radius 6 with a 6-pixel outline.
                    dc.DrawEllipse(System.Windows.Media.Brushes.Red, new System.Windows.Media.Pen(System.Windows.Media.Brushes.Red, lineWidth + 2), new Point(xpos, ypos), 6, 6);

                    // Labels are skipped entirely when no descriptions are loaded.
                    if (myTrackDescSetup.Count > 0)
                    {
                        double drawPosX = 0, drawPosY = 0;
                        double fontSize = 8;
                        int ii;

                        // Walks every track sample and compares it against every description, so
                        // the cost grows with samples times labels.
                        for (int i = 0; i < MainWindow.m1_gesamt1; i++)
                        {
                            xpos1 = setuptrackX1d[i];
                            ypos1 = setuptrackZ1d[i];

                            if (MainWindow.track_flip[MainWindow.setupTrackId] == false)
                            {
                                drawPosX = zx_startSetup - (int)(xpos1 * (-1) / fscaleSetup);
                                drawPosY = zy_startSetup - (int)(ypos1 * (-1) / fscaleSetup);

                            }
                            else
                            {
                                drawPosX = zx_startSetup + (int)(ypos1 * (-1) / fscaleSetup);
                                drawPosY = zy_startSetup - (int)(xpos1 * (-1) / fscaleSetup);
                            }

                            for (ii = 0; ii < myTrackDescSetup.Count; ii++)
                            {

                                // Distance is scaled by 100 and rounded to an int before the exact
                                // match, e.g. 5.5 matches descPos 550.
                                if (Convert.ToInt32(setupdist1[i] * 100) == myTrackDescSetup[ii].descPos)
                                {

                                    string cText = myTrackDescSetup[ii].descText;

                                    System.Windows.FlowDirection cAllign;

                                    // "R" gives LeftToRight, so the text runs to the right of the
                                    // anchor; any other value runs leftward from it.
                                    if (myTrackDescSetup[ii].descAllignment == "R")
                                        cAllign = System.Windows.FlowDirection.LeftToRight;
                                    else
                                        cAllign = System.Windows.FlowDirection.RightToLeft;

                                    ftDescription = new FormattedText(cText, System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                                        cAllign, new Typeface("Verdana"), fontSize, colorTrackDesc, VisualTreeHelper.GetDpi(this).DpiScaleX);

                                    dc.DrawText(ftDescription, new Point(drawPosX + myTrackDescSetup[ii].descOffsetX / fscaleSetup, drawPosY + myTrackDescSetup[ii].descOffsetY / MainWindow.f_scale));
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// This count and GetVisualChild expose the single DrawingVisual to WPF; without them
            /// the drawing would not be rendered.
            /// </summary>
            protected override int VisualChildrenCount
            {
                get { return children.Count; }
            }

            protected override System.Windows.Media.Visual GetVisualChild(int index)
            {
                if (index < 0 || index >= children.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return children[index];
            }
        }
    }
}
