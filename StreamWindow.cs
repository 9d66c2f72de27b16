/*
 * A WPF overlay window that animates "battle" arrows and DRS markers by looping margin animations
 * on named icons from its XAML. BattleAnimNegative and BattleAnimPositive each show one arrow set,
 * hide the other, and record the choice in green. Four DRS methods turn a behind or front marker
 * on or off and set ERSBehindOn or ERSFrontOn. All animations start from the shared static
 * Thickness fields, and each cycle is offset from that start. Closing the window only hides it and
 * clears MainWindow.pStreamWindow, so the same instance can be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for StreamWindow.xaml
    /// </summary>
    public partial class StreamWindow : Window
    {
        /// <summary>
        /// InitializeComponent creates the named icons, rectangles and labels, so it must run
        /// before any animation method uses them.
        /// </summary>
        public StreamWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Start margins for the green arrows in BattleAnimPositive (suffix p). The right arrows
        /// sit 40 apart (10, 50, 90), and so do the left arrows (-20, 20, 60). These fields are
        /// static and writable, so a change affects every later animation in every instance.
        /// </summary>
        public static Thickness origR1p = new Thickness(10, 0, 0, 0);
        public static Thickness origR2p = new Thickness(50, 0, 0, 0);
        public static Thickness origR3p = new Thickness(90, 0, 0, 0);


        public static Thickness origL3p = new Thickness(-20, 0, 0, 0);
        public static Thickness origL2p = new Thickness(20, 0, 0, 0);
        public static Thickness origL1p = new Thickness(60, 0, 0, 0);

        /// <summary>
        /// Start margins for the red arrows in BattleAnimNegative (suffix n): right arrows at -10,
        /// 30, 70 and left arrows at -20, 20, 60.
        /// </summary>
        public static Thickness origR1n = new Thickness(-10, 0, 0, 0);
        public static Thickness origR2n = new Thickness(30, 0, 0, 0);
        public static Thickness origR3n = new Thickness(70, 0, 0, 0);


        public static Thickness origL3n = new Thickness(-20, 0, 0, 0);
        public static Thickness origL2n = new Thickness(20, 0, 0, 0);
        public static Thickness origL1n = new Thickness(60, 0, 0, 0);

        /// <summary>
        /// Start margins for the DRS chevrons. The behind set uses the L values and the front set
        /// uses the R values, and both lists are -20, 0, 20.
        /// </summary>
        public static Thickness origL3DRS = new Thickness(-20, 0, 0, 0);
        public static Thickness origL2DRS = new Thickness(0, 0, 0, 0);
        public static Thickness origL1DRS = new Thickness(20, 0, 0, 0);

        public static Thickness origR3DRS = new Thickness(-20, 0, 0, 0);
        public static Thickness origR2DRS = new Thickness(0, 0, 0, 0);
        public static Thickness origR1DRS = new Thickness(20, 0, 0, 0);



        /// <summary>
        /// Both flags start true and are changed only by the DRS On and Off methods.
        /// </summary>
        public bool ERSBehindOn = true;
        public bool ERSFrontOn = true;

        /// <summary>
        /// Cancelling the close keeps this instance alive so it can be shown again. Clearing
        /// pStreamWindow means Window_Loaded will hide the window if it loads again.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            MainWindow.pStreamWindow = false;
            Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// True after BattleAnimNegative and false after BattleAnimPositive; Button_Click also
        /// flips it.
        /// </summary>
        public bool green = false;
        /// <summary>
        /// WPF raises Closed only for a close that was not cancelled.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }

    /// <summary>
    /// Shows the red arrow set and hides the green one by making it transparent. The green arrows'
    /// margin animations are not stopped, so they keep moving out of sight. The right arrows travel
    /// rightward and the left arrows leftward, so the two groups move apart.
    /// </summary>
    public void BattleAnimNegative()
        {
            // SpeedRatio 0.8 stretches each 1 s cycle to 1 / 0.8 = 1.25 s, slower than the 1.2
            // used for the green set.
            double velocity = 0.8;

            // This sets only the direction of the green icons, which are made transparent next;
            // the red icons' Kind is not set here.
            iconArrowL1.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowLeftBold;
            iconArrowL2.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowLeftBold;
            iconArrowL3.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowLeftBold;
            iconArrowR1.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBold;
            iconArrowR2.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBold;
            iconArrowR3.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBold;

            iconArrowL1.Foreground = Brushes.Transparent;
            iconArrowL2.Foreground = Brushes.Transparent;
            iconArrowL3.Foreground = Brushes.Transparent;
            iconArrowR1.Foreground = Brushes.Transparent;
            iconArrowR2.Foreground = Brushes.Transparent;
            iconArrowR3.Foreground = Brushes.Transparent;

            iconArrowL1n.Foreground = Brushes.Red;
            iconArrowL2n.Foreground = Brushes.Red;
            iconArrowL3n.Foreground = Brushes.Red;
            iconArrowR1n.Foreground = Brushes.Red;
            iconArrowR2n.Foreground = Brushes.Red;
            iconArrowR3n.Foreground = Brushes.Red;

            ThicknessAnimation Ranim1 = new ThicknessAnimation();
            ThicknessAnimation Ranim2 = new ThicknessAnimation();
            ThicknessAnimation Ranim3 = new ThicknessAnimation();

            ThicknessAnimation Lanim1 = new ThicknessAnimation();
            ThicknessAnimation Lanim2 = new ThicknessAnimation();
            ThicknessAnimation Lanim3 = new ThicknessAnimation();

            // Worked example: R1 moves from -10 to 0, R2 from 30 to 60, and R3 from 70 to 120. The
            // farther arrows travel more in the same time, so the group spreads out as it moves.
            Ranim1.From = origR1n;
            Ranim1.To = new Thickness(origR1n.Left + 10, origR1n.Top, 0, 0);
            Ranim1.SpeedRatio = velocity;
            Ranim1.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim1.Duration = TimeSpan.Parse("0:0:1");
            // With acceleration and deceleration both at 0.33, the first third speeds up, the
            // middle third runs at constant speed and the last third slows down. WPF requires the
            // two ratios to add up to no more than 1.
            Ranim1.DecelerationRatio = 0.33;
            Ranim1.AccelerationRatio = 0.33;
            // Forever without AutoReverse means each cycle jumps back to From, so the motion
            // repeats in one direction only.
            Ranim1.RepeatBehavior = RepeatBehavior.Forever;

            Ranim2.From = origR2n;
            Ranim2.To = new Thickness(origR2n.Left + 30, origR2n.Top, 0, 0);
            Ranim2.SpeedRatio = velocity;
            Ranim2.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim2.Duration = TimeSpan.Parse("0:0:1");
            Ranim2.DecelerationRatio = 0.33;
            Ranim2.AccelerationRatio = 0.33;
            Ranim2.RepeatBehavior = RepeatBehavior.Forever;

            Ranim3.From = origR3n;
            Ranim3.To = new Thickness(origR3n.Left + 50, origR3n.Top, 0, 0);
            Ranim3.SpeedRatio = velocity;
            Ranim3.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim3.Duration = TimeSpan.Parse("0:0:1");
            Ranim3.DecelerationRatio = 0.33;
            Ranim3.AccelerationRatio = 0.33;
            Ranim3.RepeatBehavior = RepeatBehavior.Forever;

            // The left arrows mirror the right ones: L1 moves from 60 to 50, L2 from 20 to -10,
            // and L3 from -20 to -70.
            Lanim1.From = origL1n;
            Lanim1.To = new Thickness(origL1n.Left - 10, origL1n.Top, 0, 0);
            Lanim1.SpeedRatio = velocity;
            Lanim1.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim1.Duration = TimeSpan.Parse("0:0:1");
            Lanim1.DecelerationRatio = 0.33;
            Lanim1.AccelerationRatio = 0.33;
            Lanim1.RepeatBehavior = RepeatBehavior.Forever;

            Lanim2.From = origL2n;
            Lanim2.To = new Thickness(origL2n.Left - 30, origL2n.Top, 0, 0);
            Lanim2.SpeedRatio = velocity;
            Lanim2.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim2.Duration = TimeSpan.Parse("0:0:1");
            Lanim2.DecelerationRatio = 0.33;
            Lanim2.AccelerationRatio = 0.33;
            Lanim2.RepeatBehavior = RepeatBehavior.Forever;

            Lanim3.From = origL3n;
            Lanim3.To = new Thickness(origL3n.Left - 50, origL3n.Top, 0, 0);
            Lanim3.SpeedRatio = velocity;
            Lanim3.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim3.Duration = TimeSpan.Parse("0:0:1");
            Lanim3.DecelerationRatio = 0.33;
            Lanim3.AccelerationRatio = 0.33;
            Lanim3.RepeatBehavior = RepeatBehavior.Forever;

            // BeginAnimation replaces any animation already running on the margin, so calling this
            // method again restarts the cycle instead of stacking animations.
            iconArrowR1n.BeginAnimation(Grid.MarginProperty, Ranim1);
            iconArrowR2n.BeginAnimation(Grid.MarginProperty, Ranim2);
            iconArrowR3n.BeginAnimation(Grid.MarginProperty, Ranim3);
            iconArrowL1n.BeginAnimation(Grid.MarginProperty, Lanim1);
            iconArrowL2n.BeginAnimation(Grid.MarginProperty, Lanim2);
            iconArrowL3n.BeginAnimation(Grid.MarginProperty, Lanim3);

            green = true;
        }

        /// <summary>
        /// Shows the green arrows pointing inward and hides the red set. The red set is only made
        /// transparent, so its animations keep running. The right arrows move leftward and the left
        /// arrows move rightward, so the groups close toward each other.
        /// </summary>
        public void BattleAnimPositive()
        {
            // Each cycle lasts 1 / 1.2 ≈ 0.83 s.
            double velocity = 1.2;

            // The left arrows point right and the right arrows point left, which matches the
            // direction they move.
            iconArrowL1.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBold;
            iconArrowL2.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBold;
            iconArrowL3.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowRightBold;
            iconArrowR1.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowLeftBold;
            iconArrowR2.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowLeftBold;
            iconArrowR3.Kind = MaterialDesignThemes.Wpf.PackIconKind.ArrowLeftBold;

            iconArrowL1n.Foreground = Brushes.Transparent;
            iconArrowL2n.Foreground = Brushes.Transparent;
            iconArrowL3n.Foreground = Brushes.Transparent;
            iconArrowR1n.Foreground = Brushes.Transparent;
            iconArrowR2n.Foreground = Brushes.Transparent;
            iconArrowR3n.Foreground = Brushes.Transparent;

            iconArrowL1.Foreground = Brushes.LightGreen;
            iconArrowL2.Foreground = Brushes.LightGreen;
            iconArrowL3.Foreground = Brushes.LightGreen;
            iconArrowR1.Foreground = Brushes.LightGreen;
            iconArrowR2.Foreground = Brushes.LightGreen;
            iconArrowR3.Foreground = Brushes.LightGreen;

            ThicknessAnimation Ranim1 = new ThicknessAnimation();
            ThicknessAnimation Ranim2 = new ThicknessAnimation();
            ThicknessAnimation Ranim3 = new ThicknessAnimation();

            ThicknessAnimation Lanim1 = new ThicknessAnimation();
            ThicknessAnimation Lanim2 = new ThicknessAnimation();
            ThicknessAnimation Lanim3 = new ThicknessAnimation();

            // Worked example: R1 moves from 10 to -20, R2 from 50 to 0, and R3 from 90 to 20. The
            // travel grows by 20 per arrow (30, 50, 70).
            Ranim1.From = origR1p;
            Ranim1.To = new Thickness(origR1p.Left - 30, origR1p.Top, 0, 0);
            Ranim1.SpeedRatio = velocity;
            Ranim1.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim1.Duration = TimeSpan.Parse("0:0:1");
            Ranim1.DecelerationRatio = 0.33;
            Ranim1.AccelerationRatio = 0.33;
            Ranim1.RepeatBehavior = RepeatBehavior.Forever;

            Ranim2.From = origR2p;
            Ranim2.To = new Thickness(origR2p.Left - 50, origR2p.Top, 0, 0);
            Ranim2.SpeedRatio = velocity;
            Ranim2.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim2.Duration = TimeSpan.Parse("0:0:1");
            Ranim2.DecelerationRatio = 0.33;
            Ranim2.AccelerationRatio = 0.33;
            Ranim2.RepeatBehavior = RepeatBehavior.Forever;

            Ranim3.From = origR3p;
            Ranim3.To = new Thickness(origR3p.Left - 70, origR3p.Top, 0, 0);
            Ranim3.SpeedRatio = velocity;
            Ranim3.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim3.Duration = TimeSpan.Parse("0:0:1");
            Ranim3.DecelerationRatio = 0.33;
            Ranim3.AccelerationRatio = 0.33;
            Ranim3.RepeatBehavior = RepeatBehavior.Forever;

            // On the left: L1 moves from 60 to 90, L2 from 20 to 70, and L3 from -20 to 50.
            Lanim1.From = origL1p;
            Lanim1.To = new Thickness(origL1p.Left + 30, origL1p.Top, 0, 0);
            Lanim1.SpeedRatio = velocity;
            Lanim1.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim1.Duration = TimeSpan.Parse("0:0:1");
            Lanim1.DecelerationRatio = 0.33;
            Lanim1.AccelerationRatio = 0.33;
            Lanim1.RepeatBehavior = RepeatBehavior.Forever;

            Lanim2.From = origL2p;
            Lanim2.To = new Thickness(origL2p.Left + 50, origL2p.Top, 0, 0);
            Lanim2.SpeedRatio = velocity;
            Lanim2.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim2.Duration = TimeSpan.Parse("0:0:1");
            Lanim2.DecelerationRatio = 0.33;
            Lanim2.AccelerationRatio = 0.33;
            Lanim2.RepeatBehavior = RepeatBehavior.Forever;

            Lanim3.From = origL3p;
            Lanim3.To = new Thickness(origL3p.Left + 70, origL3p.Top, 0, 0);
            Lanim3.SpeedRatio = velocity;
            Lanim3.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim3.Duration = TimeSpan.Parse("0:0:1");
            Lanim3.DecelerationRatio = 0.33;
            Lanim3.AccelerationRatio = 0.33;
            Lanim3.RepeatBehavior = RepeatBehavior.Forever;

            iconArrowR1.BeginAnimation(Grid.MarginProperty, Ranim1);
            iconArrowR2.BeginAnimation(Grid.MarginProperty, Ranim2);
            iconArrowR3.BeginAnimation(Grid.MarginProperty, Ranim3);
            iconArrowL1.BeginAnimation(Grid.MarginProperty, Lanim1);
            iconArrowL2.BeginAnimation(Grid.MarginProperty, Lanim2);
            iconArrowL3.BeginAnimation(Grid.MarginProperty, Lanim3);

            green = false;
        }
            /// <summary>
            /// Makes the three behind chevrons yellow and loops each one 15 units leftward, then
            /// shows the yellow "DRS" tag. A repeat call restarts the animations through
            /// BeginAnimation.
            /// </summary>
            public void BattleAnimBehindDRS_On()
        {
            // Each cycle lasts 1 / 3.2 ≈ 0.31 s, which is much faster than the battle arrows.
            double velocity = 3.2;

			iconArrowBehindERS1.Foreground = Brushes.Yellow;
            iconArrowBehindERS2.Foreground = Brushes.Yellow;
            iconArrowBehindERS3.Foreground = Brushes.Yellow;

            ThicknessAnimation Lanim1 = new ThicknessAnimation();
            ThicknessAnimation Lanim2 = new ThicknessAnimation();
            ThicknessAnimation Lanim3 = new ThicknessAnimation();

            // Every chevron moves by the same 15 units, so the spacing stays fixed: 20 to 5, 0 to
            // -15, and -20 to -35.
            Lanim1.From = origL1DRS;
            Lanim1.To = new Thickness(origL1DRS.Left - 15, origL1DRS.Top, 0, 0);
            Lanim1.SpeedRatio = velocity;
            Lanim1.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim1.Duration = TimeSpan.Parse("0:0:1");
            Lanim1.DecelerationRatio = 0.33;
            Lanim1.AccelerationRatio = 0.33;
            Lanim1.RepeatBehavior = RepeatBehavior.Forever;

            Lanim2.From = origL2DRS;
            Lanim2.To = new Thickness(origL2DRS.Left - 15, origL2DRS.Top, 0, 0);
            Lanim2.SpeedRatio = velocity;
            Lanim2.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim2.Duration = TimeSpan.Parse("0:0:1");
            Lanim2.DecelerationRatio = 0.33;
            Lanim2.AccelerationRatio = 0.33;
            Lanim2.RepeatBehavior = RepeatBehavior.Forever;

            Lanim3.From = origL3DRS;
            Lanim3.To = new Thickness(origL3DRS.Left - 15, origL3DRS.Top, 0, 0);
            Lanim3.SpeedRatio = velocity;
            Lanim3.BeginTime = TimeSpan.Parse("0:0:0");
            Lanim3.Duration = TimeSpan.Parse("0:0:1");
            Lanim3.DecelerationRatio = 0.33;
            Lanim3.AccelerationRatio = 0.33;
            Lanim3.RepeatBehavior = RepeatBehavior.Forever;

            iconArrowBehindERS1.BeginAnimation(Grid.MarginProperty, Lanim1);
            iconArrowBehindERS2.BeginAnimation(Grid.MarginProperty, Lanim2);
            iconArrowBehindERS3.BeginAnimation(Grid.MarginProperty, Lanim3);

            rec_wStream_BehindDRS.Fill = Brushes.Yellow;
            lb_wStream_BehindDRS.Content = "DRS";

            ERSBehindOn = true;
        }

        
        /// <summary>
        /// Hides the behind chevrons and tag by making them transparent and clearing the text.
        /// Their margin animations keep running, so a later On call restarts them from the start
        /// margins.
        /// </summary>
        public void BattleAnimBehindDRS_Off()
        {
            iconArrowBehindERS1.Foreground = Brushes.Transparent;
            iconArrowBehindERS2.Foreground = Brushes.Transparent;
            iconArrowBehindERS3.Foreground = Brushes.Transparent;
            rec_wStream_BehindDRS.Fill = Brushes.Transparent;
            lb_wStream_BehindDRS.Content = "";
            ERSBehindOn = false;
        }

        /// <summary>
        /// Same as the behind DRS method but for the front set, using the origR*DRS start margins.
        /// Those have the same values, so both sets move identically.
        /// </summary>
        public void BattleAnimFrontDRS_On()
        {
            double velocity = 3.2;

			iconArrowFrontERS1.Foreground = Brushes.Yellow;
            iconArrowFrontERS2.Foreground = Brushes.Yellow;
            iconArrowFrontERS3.Foreground = Brushes.Yellow;

            ThicknessAnimation Ranim1 = new ThicknessAnimation();
            ThicknessAnimation Ranim2 = new ThicknessAnimation();
            ThicknessAnimation Ranim3 = new ThicknessAnimation();

            // Worked example: R1 moves from 20 to 5, R2 from 0 to -15, and R3 from -20 to -35.
            Ranim1.From = origR1DRS;
            Ranim1.To = new Thickness(origR1DRS.Left - 15, origR1DRS.Top, 0, 0);
            Ranim1.SpeedRatio = velocity;
            Ranim1.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim1.Duration = TimeSpan.Parse("0:0:1");
            Ranim1.DecelerationRatio = 0.33;
            Ranim1.AccelerationRatio = 0.33;
            Ranim1.RepeatBehavior = RepeatBehavior.Forever;

            Ranim2.From = origR2DRS;
            Ranim2.To = new Thickness(origR2DRS.Left - 15, origR2DRS.Top, 0, 0);
            Ranim2.SpeedRatio = velocity;
            Ranim2.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim2.Duration = TimeSpan.Parse("0:0:1");
            Ranim2.DecelerationRatio = 0.33;
            Ranim2.AccelerationRatio = 0.33;
            Ranim2.RepeatBehavior = RepeatBehavior.Forever;

            Ranim3.From = origR3DRS;
            Ranim3.To = new Thickness(origR3DRS.Left - 15, origR3DRS.Top, 0, 0);
            Ranim3.SpeedRatio = velocity;
            Ranim3.BeginTime = TimeSpan.Parse("0:0:0");
            Ranim3.Duration = TimeSpan.Parse("0:0:1");
            Ranim3.DecelerationRatio = 0.33;
            Ranim3.AccelerationRatio = 0.33;
            Ranim3.RepeatBehavior = RepeatBehavior.Forever;


            iconArrowFrontERS1.BeginAnimation(Grid.MarginProperty, Ranim1);
            iconArrowFrontERS2.BeginAnimation(Grid.MarginProperty, Ranim2);
            iconArrowFrontERS3.BeginAnimation(Grid.MarginProperty, Ranim3);

            rec_wStream_FrontDRS.Fill = Brushes.Yellow;
            lb_wStream_FrontDRS.Content = "DRS";

            ERSFrontOn = true;

        }

        
        /// <summary>
        /// Hides the front chevrons and tag but leaves their animations running, in the same way as
        /// BattleAnimBehindDRS_Off.
        /// </summary>
        public void BattleAnimFrontDRS_Off()
        {
            iconArrowFrontERS1.Foreground = Brushes.Transparent;
            iconArrowFrontERS2.Foreground = Brushes.Transparent;
            iconArrowFrontERS3.Foreground = Brushes.Transparent;

            rec_wStream_FrontDRS.Fill = Brushes.Transparent;
            lb_wStream_FrontDRS.Content = "";

            ERSFrontOn = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window hides itself as soon as it loads, unless the main window's button opened
            // it (pStreamWindow): Loaded comes after that Show().
            Visibility = MainWindow.pStreamWindow ? Visibility.Visible : Visibility.Hidden;
        }

        
        /// <summary>
        /// Either branch starts the behind DRS animation. The only difference is how green is
        /// flipped, which is the same flag the two battle methods set.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Animation started.");

            if (green)
            {
                BattleAnimBehindDRS_On();
                green = false;
            }
            else
            {
                BattleAnimBehindDRS_On();
                green = true;
            }
        }

        /// <summary>
        /// The Preview event tunnels, so this window receives each key before its child controls.
        /// The key is passed on to MainWindow.keyEngineer.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow.keyEngineer(e);
        }
    }
}
