/*
 * Builds the window's whole interface in code, with no markup. InitializeComponent hooks the
 * window events, creates the TabControl and calls one Build method per tab. Each Build method gets
 * a scrolling WrapPanel page from AddPage, adds GroupBox sections through AddGroup, and fills them
 * with the Add helpers. Those helpers append an element to its panel and return it, so it can be
 * stored in a field in one expression. Charts are bound to SeriesCollection properties by name
 * rather than given data here. Event handlers are only attached, and the tab order is the order of
 * the Build calls.
 */
using LiveCharts;
using LiveCharts.Helpers;
using LiveCharts.Wpf;
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MathNet.Numerics.LinearAlgebra.Double;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Drawing;
using System.IO.Compression;
using System.Management;
using System.Net.WebSockets;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows;
using System.Windows.Annotations.Storage;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Windows.Threading;
using Color = System.Windows.Media.Color;
using Cursors = System.Windows.Input.Cursors;
using Ellipse = System.Windows.Shapes.Ellipse;
using Formatting = Newtonsoft.Json.Formatting;
using Image = System.Windows.Controls.Image;
using Orientation = System.Windows.Controls.Orientation;
using PackIcon = MaterialDesignThemes.Wpf.PackIcon;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Everything the rest of the window reads from the control fields is created here, so this
        /// has to run before any of those fields is used. tab_info is created and made the window's
        /// Content before any Build method runs, because AddPage adds each tab to tab_info.Items.
        /// The Build calls also fix the tab order: Strategy is first and Benchmark last. Moving a
        /// call moves its tab. Calling a Build method twice would add a second copy of its tab and
        /// point its fields at the new controls.
        /// </summary>
        private void InitializeComponent()
        {
            Closed += Window_Closed;
            Closing += Window_Closing;
            Loaded += Window_Loaded;
            PreviewKeyDown += Window_PreviewKeyDown;

            tab_info = new TabControl();
            tab_info.SelectionChanged += tab_info_SelectionChanged;
            Content = tab_info;

            BuildStrategyTab();
            BuildTrackTab();
            BuildBestTab();
            BuildTimingTab();
            BuildVehicleTab();
            BuildRivalTab();
            BuildSetupTab();
            BuildCareerTab();
            BuildStatisticTab();
            BuildRacePrepTab();
            BuildBenchmarkTab();
        }

        /// <summary>
        /// Appends element as the last child of parent and returns the same instance with its own
        /// static type. A caller can therefore write field = Place(panel, new X()) and keep the
        /// concrete type. Because children are appended, the call order inside a Build method is
        /// the order in which the WrapPanel lays them out: left to right, then onto new rows. WPF
        /// throws if the element already has a parent, so one element cannot be placed twice.
        /// </summary>
        private static T Place<T>(Panel parent, T element) where T : UIElement
        {
            parent.Children.Add(element);
            return element;
        }

        /// <summary>
        /// Creates a Label with no Content. Callers that need fixed caption text use Place with an
        /// initialised Label instead of this helper.
        /// </summary>
        private static Label AddLabel(Panel parent) => Place(parent, new Label());

        /// <summary>
        /// The PackIcon alias at the top makes this the MaterialDesignThemes PackIcon. Its Kind is
        /// left at the default here.
        /// </summary>
        private static PackIcon AddIcon(Panel parent) => Place(parent, new PackIcon());

        /// <summary>
        /// series names the window's SeriesCollection property the chart shows. It is bound rather
        /// than read, because the constructor creates those collections after InitializeComponent,
        /// and the binding resolves against DataContext = this.
        /// </summary>
        private static CartesianChart AddChart(Panel parent, string series = null)
        {
            // The chart is appended first and the binding set after. A binding waits until the
            // chart can reach its DataContext, so this order has no effect on what the chart
            // shows.
            CartesianChart chart = Place(parent, new CartesianChart());
            // Type.GetProperty(string) searches only public properties, so the named
            // SeriesCollection member must be a public property, not a field. Passing a
            // PropertyInfo rather than a path string makes the path refer to exactly that
            // property. With series left null, no binding is made and the chart shows no series
            // until its Series is set directly. This is the case for myTelemetryEPMGear and
            // pitstopScenarioPlot.
            if (series != null)
                chart.SetBinding(CartesianChart.SeriesProperty, new Binding { Path = new PropertyPath(typeof(TabWindow).GetProperty(series)) });
            return chart;
        }

        private static Image AddImage(Panel parent) => Place(parent, new Image());

        /// <summary>
        /// The optional handler goes on MouseDown, which fires for every mouse button. Callers that
        /// must react to only one button pass null and attach MouseLeftButtonDown or
        /// MouseRightButtonDown themselves. The lap time steps and the fuel load rectangles of the
        /// race prep tab are built that way.
        /// </summary>
        private static Rectangle AddRect(Panel parent, MouseButtonEventHandler mouseDown = null)
        {
            Rectangle rect = Place(parent, new Rectangle());
            if (mouseDown != null)
                rect.MouseDown += mouseDown;
            return rect;
        }

        /// <summary>
        /// The click handler is required and attached at once. Content is left unset, so each
        /// caller assigns the caption afterwards, either through the stored field or directly on
        /// the returned button.
        /// </summary>
        private static Button AddButton(Panel parent, RoutedEventHandler click)
        {
            Button button = Place(parent, new Button());
            button.Click += click;
            return button;
        }

        /// <summary>
        /// No items are added here. Loaded is raised when the combo enters a loaded visual tree,
        /// not when it is created. A TabControl keeps only the selected tab's content in its visual
        /// tree, so a combo on another tab is loaded when that tab is first shown. It can be loaded
        /// again each time the tab is selected again.
        /// </summary>
        private static ComboBox AddCombo(Panel parent, RoutedEventHandler loaded, SelectionChangedEventHandler changed)
        {
            ComboBox combo = Place(parent, new ComboBox());
            combo.Loaded += loaded;
            combo.SelectionChanged += changed;
            return combo;
        }

        /// <summary>
        /// The validation handler is attached to PreviewTextInput, which WPF raises with the typed
        /// text before that text is inserted. So for each keystroke it runs ahead of TextChanged.
        /// TextChanged fires on every change of the text, including pasted text, which does not
        /// pass through PreviewTextInput.
        /// </summary>
        private static TextBox AddNumberBox(Panel parent, TextCompositionEventHandler validation, TextChangedEventHandler changed)
        {
            TextBox box = Place(parent, new TextBox());
            box.PreviewTextInput += validation;
            box.TextChanged += changed;
            return box;
        }

        /// <summary>
        /// Unlike the static helpers, this is an instance method because it attaches the window's
        /// own tb_PrepStint_LostFocus and tb_PrepStint_KeyDown. Every box built here shares that
        /// one pair of handlers. This includes boxes that are not stint fields: pit stop time, fuel
        /// load factor, fuel load at start, and the rain and tyre section bounds. Those two
        /// handlers therefore receive events from all of these boxes.
        /// </summary>
        private TextBox AddStintBox(Panel parent, TextCompositionEventHandler validation)
        {
            TextBox box = Place(parent, new TextBox());
            box.PreviewTextInput += validation;
            box.LostFocus += tb_PrepStint_LostFocus;
            box.KeyDown += tb_PrepStint_KeyDown;
            return box;
        }

        /// <summary>
        /// Both telemetry charts share the five myTelemetry1 button and move handlers, so those
        /// handlers are raised for myTelemetry3 as well. Only the enter and leave handlers differ
        /// from chart to chart.
        /// </summary>
        private void WireTelemetryChart(CartesianChart chart, MouseEventHandler enter, MouseEventHandler leave)
        {
            chart.MouseLeftButtonDown += myTelemetry1_MouseLeftButtonDown;
            chart.MouseLeftButtonUp += myTelemetry1_MouseLeftButtonUp;
            chart.MouseMove += myTelemetry1_MouseMove;
            chart.MouseRightButtonDown += myTelemetry1_MouseRightButtonDown;
            chart.MouseRightButtonUp += myTelemetry1_MouseRightButtonUp;
            chart.MouseEnter += enter;
            chart.MouseLeave += leave;
        }

        /// <summary>
        /// Items appear in the menu in the order this is called for that menu. The header text is
        /// fixed once here.
        /// </summary>
        private static void AddMenuItem(ContextMenu menu, string header, RoutedEventHandler click)
        {
            MenuItem item = new MenuItem { Header = header };
            item.Click += click;
            menu.Items.Add(item);
        }

        /// <summary>
        /// Wraps a new WrapPanel in a ScrollViewer and makes that the tab's content. A ScrollViewer
        /// by default disables horizontal scrolling and shows a vertical bar. The WrapPanel is
        /// therefore measured at the visible width, breaks its children into rows, and the page
        /// scrolls only up and down. The preview handler goes on the TabItem, not on the page; a
        /// null handler, as for the benchmark tab, attaches nothing.
        /// </summary>
        private Panel AddPage(TabItem tab, MouseButtonEventHandler previewMouseDown)
        {
            WrapPanel page = new WrapPanel();
            tab.Content = new ScrollViewer { Content = page };
            if (previewMouseDown != null)
                tab.PreviewMouseDown += previewMouseDown;
            // The tab is added only after its content and handler are set, so it joins tab_info
            // already wired. Items are appended, which is why the Build call order becomes the tab
            // order.
            tab_info.Items.Add(tab);
            return page;
        }

        /// <summary>
        /// Returns the WrapPanel inside the group, not the group itself, so elements added through
        /// the result land inside the box. Callers keep the GroupBox through the assignment written
        /// into the argument. For example, gb_WeatherInfo = new GroupBox { ... } stores the field
        /// and passes the same object here in one expression.
        /// </summary>
        private static Panel AddGroup(Panel parent, GroupBox group)
        {
            WrapPanel content = new WrapPanel();
            group.Content = content;
            parent.Children.Add(group);
            return content;
        }

        /// <summary>
        /// Builds the first tab with five groups in page order: weather forecast, rain prediction
        /// chart, tyre sets, radio messages and session info.
        /// </summary>
        private void BuildStrategyTab()
        {
            tb_strategy = new TabItem { Header = "Strategy" };
            Panel page = AddPage(tb_strategy, tab_Strategy_PreviewMouseDown);

            // Forecast slots are added by kind, not by slot: eight time labels, then icons 0 to 7,
            // then eight accuracy labels, then eight temperature labels. Slot 3 is thus made of
            // lb_WeatherTime3, iconWeather3, lb_WeatherAcc3 and lb_temp3, placed in four separate
            // runs. The first time label, named Current, stands in the position of index 0.
            Panel weather = AddGroup(page, gb_WeatherInfo = new GroupBox { Header = "Weather Forecast" });
            lb_WeatherTimeCurrent = AddLabel(weather);
            lb_WeatherTime1 = AddLabel(weather);
            lb_WeatherTime2 = AddLabel(weather);
            lb_WeatherTime3 = AddLabel(weather);
            lb_WeatherTime4 = AddLabel(weather);
            lb_WeatherTime5 = AddLabel(weather);
            lb_WeatherTime6 = AddLabel(weather);
            lb_WeatherTime7 = AddLabel(weather);
            iconWeather0 = AddIcon(weather);
            iconWeather1 = AddIcon(weather);
            iconWeather2 = AddIcon(weather);
            iconWeather3 = AddIcon(weather);
            iconWeather4 = AddIcon(weather);
            iconWeather5 = AddIcon(weather);
            iconWeather6 = AddIcon(weather);
            iconWeather7 = AddIcon(weather);
            lb_WeatherAcc0 = AddLabel(weather);
            lb_WeatherAcc1 = AddLabel(weather);
            lb_WeatherAcc2 = AddLabel(weather);
            lb_WeatherAcc3 = AddLabel(weather);
            lb_WeatherAcc4 = AddLabel(weather);
            lb_WeatherAcc5 = AddLabel(weather);
            lb_WeatherAcc6 = AddLabel(weather);
            lb_WeatherAcc7 = AddLabel(weather);
            lb_temp0 = AddLabel(weather);
            lb_temp1 = AddLabel(weather);
            lb_temp2 = AddLabel(weather);
            lb_temp3 = AddLabel(weather);
            lb_temp4 = AddLabel(weather);
            lb_temp5 = AddLabel(weather);
            lb_temp6 = AddLabel(weather);
            lb_temp7 = AddLabel(weather);
            // Each of the four session labels is followed by its own three icons:
            // lb_WeatherSession with 8 to 10, Session2 with 11 to 13, Session3 with 14 to 16 and
            // Session4 with 17 to 19.
            lb_WeatherSession = AddLabel(weather);
            iconWeather8 = AddIcon(weather);
            iconWeather9 = AddIcon(weather);
            iconWeather10 = AddIcon(weather);
            lb_WeatherSession2 = AddLabel(weather);
            iconWeather11 = AddIcon(weather);
            iconWeather12 = AddIcon(weather);
            iconWeather13 = AddIcon(weather);
            lb_WeatherSession3 = AddLabel(weather);
            iconWeather14 = AddIcon(weather);
            iconWeather15 = AddIcon(weather);
            iconWeather16 = AddIcon(weather);
            lb_WeatherSession4 = AddLabel(weather);
            iconWeather17 = AddIcon(weather);
            iconWeather18 = AddIcon(weather);
            iconWeather19 = AddIcon(weather);
            // The race label is followed by nine icons, numbered 20 to 28 inclusive, three times
            // as many as each session label gets.
            LbWeatherSessionRace = AddLabel(weather);
            iconWeather20 = AddIcon(weather);
            iconWeather21 = AddIcon(weather);
            iconWeather22 = AddIcon(weather);
            iconWeather23 = AddIcon(weather);
            iconWeather24 = AddIcon(weather);
            iconWeather25 = AddIcon(weather);
            iconWeather26 = AddIcon(weather);
            iconWeather27 = AddIcon(weather);
            iconWeather28 = AddIcon(weather);

            Panel rain = AddGroup(page, gb_RainPrediction = new GroupBox { Header = "Rain Prediction" });
            // Bound by name, so SeriesCollectionRainPredictionInfo must exist as a public property
            // by the time the binding resolves.
            myRainPreditionInfo1 = AddChart(rain, nameof(SeriesCollectionRainPredictionInfo));
            // The two fields and AxisY[0] and AxisY[1] are the same Axis objects, so a change made
            // through either reaches the chart.
            RightYAxis = new Axis();
            LeftYAxis = new Axis();
            // AxisY is replaced by a new collection with RightYAxis at index 0 and LeftYAxis at
            // index 1. A LiveCharts series picks its Y axis by ScalesYAt, which defaults to 0. A
            // series therefore scales on RightYAxis unless its ScalesYAt is set to 1, and swapping
            // these two entries would move every series to the other axis.
            myRainPreditionInfo1.AxisY = new AxesCollection { RightYAxis, LeftYAxis };

            Panel tyres = AddGroup(page, gb_Tyres = new GroupBox { Header = "Tyre Sets" });
            // The tyre grid is created with no rows, columns or children here.
            myTyreGrid = Place(tyres, new Grid());

            Panel radio = AddGroup(page, gb_RadioMessages = new GroupBox { Header = "Radio Messages" });
            lb_radioMsg = Place(radio, new ListBox());
            // The check box is not kept in a field; it is reachable only as the sender of its two
            // handlers or through the radio panel. It starts unchecked and nothing here changes
            // that, so neither handler runs during construction.
            CheckBox warnings = Place(radio, new CheckBox { Content = "Filter warnings" });
            warnings.Unchecked += WarningsCheckBox_Unchecked;
            warnings.Checked += WarningsCheckBox_Checked;

            Panel session = AddGroup(page, gb_SessionInfo = new GroupBox { Header = "Session Info" });
            // Nine session labels with no content, numbered 1 to 9 in page order.
            lb_Tab0Info1 = AddLabel(session);
            lb_Tab0Info2 = AddLabel(session);
            lb_Tab0Info3 = AddLabel(session);
            lb_Tab0Info4 = AddLabel(session);
            lb_Tab0Info5 = AddLabel(session);
            lb_Tab0Info6 = AddLabel(session);
            lb_Tab0Info7 = AddLabel(session);
            lb_Tab0Info8 = AddLabel(session);
            lb_Tab0Info9 = AddLabel(session);
        }

        /// <summary>
        /// Builds a page of two equally sized canvases drawn one over the other, followed by the
        /// track length label.
        /// </summary>
        private void BuildTrackTab()
        {
            tb_Track = new TabItem { Header = "Track" };
            Panel page = AddPage(tb_Track, tb_Track_PreviewMouseDown);
            // A Canvas does not size itself to its children, so the fixed 600 by 400 size alone
            // decides how much room the map takes in the page. Points outside that area are still
            // drawn but do not enlarge it.
            myCanvasRaceTrack = Place(page, new Canvas { Width = 600, Height = 400 });
            // Each polyline is placed inside its canvas, so its points are in that canvas's
            // coordinates. The position canvas lies over the map, so the cars share its points.
            myPolyline = Place(myCanvasRaceTrack, new Polyline { Stroke = System.Windows.Media.Brushes.Gray, StrokeThickness = 6 });
            // A left margin of minus its own width pulls the second canvas back onto the first.
            // Laid out after the map at x = 600, it would span 600 to 1200; with Margin -600 it
            // spans 0 to 600, exactly over the map. Its width, height and margin must stay equal
            // to the map's size for the two to line up. It is added after the map, so it is drawn
            // on top.
            myCanvasRaceTrackPosition = Place(page, new Canvas { Width = 600, Height = 400, Margin = new Thickness(-600, 0, 0, 0) });
            // myPolyline2 gets no Stroke here, so it draws nothing until a brush is assigned to
            // it.
            myPolyline2 = Place(myCanvasRaceTrackPosition, new Polyline());
            lb_trackLength = AddLabel(page);
        }

        private void BuildBestTab()
        {
            tb_Best = new TabItem { Header = "Best laps" };
            Panel page = AddPage(tb_Best, tb_Best_PreviewMouseDown);
            // The preview handler sits on the whole ListView. It runs for every left press inside
            // it, on rows, headers or empty space, before the ListView handles the press itself.
            lst_BestLapTimings = Place(page, new ListView());
            lst_BestLapTimings.PreviewMouseLeftButtonDown += ListViewItem_PreviewMouseLeftButtonDown;
            // The best lap timings window's columns.
            GridView bestView = new GridView();
            // Each spec reads Header:Binding:Foreground, split on colons. 'Pos:DriverPos' gives
            // two parts: a TextBlock bound to DriverPos, with no foreground binding.
            // 'S1:DriverS1:ColorS1' gives three, so its Foreground also binds to ColorS1. 'Team:'
            // gives Team and an empty string.
            foreach (string column in new[] { "Pos:DriverPos", "Team:", "Driver:DriverName:ColorDriverName", "S1:DriverS1:ColorS1", "S2:DriverS2:ColorS2", "S3:DriverS3:ColorS3",
                "Best Lap:DriverBestLap:ColorBestLap", "Diff:DriverDiff", "Laps:DriverLaps", "Tyres:DriverTyres", "Status:DriverStatus" })
            {
                string[] part = column.Split(':');
                // The cell type is chosen from the header text: Team makes a Rectangle, Tyres an
                // Image and every other header a TextBlock. Renaming either of those two headers
                // would turn its cells into TextBlocks.
                FrameworkElementFactory cell = new FrameworkElementFactory(part[0] == "Team" ? typeof(Rectangle) : part[0] == "Tyres" ? typeof(Image) : typeof(TextBlock));
                if (part[0] == "Team")
                {
                    // Width and Height are FrameworkElement properties, reached here through the
                    // window's inherited WidthProperty and HeightProperty fields. The literals are
                    // written as doubles because the factory accepts only a value of the
                    // property's own type, double.
                    cell.SetValue(WidthProperty, 5.0);
                    cell.SetValue(HeightProperty, 16.0);
                    // The Team spec has an empty binding part, so its Fill binding to the row's
                    // ColorTeam is written here instead of being taken from the spec.
                    cell.SetBinding(Shape.FillProperty, new Binding("ColorTeam"));
                }
                else if (part[0] == "Tyres")
                {
                    cell.SetValue(WidthProperty, 20.0);
                    // Tyres takes its source path, DriverTyres, from the spec. Only Width is
                    // fixed, so the image's height follows from its aspect.
                    cell.SetBinding(Image.SourceProperty, new Binding(part[1]));
                }
                else
                    cell.SetBinding(TextBlock.TextProperty, new Binding(part[1]));
                // Only TextBlock specs have a third part, so ForegroundProperty is only ever bound
                // on TextBlock factories.
                if (part.Length > 2)
                    cell.SetBinding(TextBlock.ForegroundProperty, new Binding(part[2]));
                // One factory serves every row of the column. Each row builds its cell from it,
                // with the row's item as the data context that the bindings read.
                bestView.Columns.Add(new GridViewColumn { Header = part[0], CellTemplate = new DataTemplate { VisualTree = cell } });
            }
            // All eleven columns are complete before the view is assigned, so the ListView
            // receives its final column set in one step.
            lst_BestLapTimings.View = bestView;
            lb_m_session_time_left = AddLabel(page);
            lb_theoBestTime = AddLabel(page);
            lb_carsOnTrack = AddLabel(page);
        }

        private void BuildTimingTab()
        {
            tb_Timing = new TabItem { Header = "Timing" };
            Panel page = AddPage(tb_Timing, tb_Timing_PreviewMouseDown);
            lb_m_session_time_left2 = AddLabel(page);
            lb_carsOnTrack2 = AddLabel(page);
            lstNames_temp = Place(page, new ListView());
            lstNames_temp.PreviewMouseLeftButtonDown += ListViewItemTiming_PreviewMouseLeftButtonDown;
            // Button.ClickEvent bubbles, and GridViewColumnHeader derives from ButtonBase. Clicks
            // on any header of this list therefore reach lvGapHeader_Click through this single
            // handler, as would clicks from any other button inside the list. The statistics tab
            // does the opposite and puts a Click handler on one header object.
            lstNames_temp.AddHandler(Button.ClickEvent, new RoutedEventHandler(lvGapHeader_Click));
            // The race timing table's columns, in its order: the header handlers toggle column 7
            // (Delta, hidden at first) and rename column 8 (Gap) in both tables.
            GridView timingView = new GridView();
            // This uses the same Header:Binding:Foreground format as the best lap list, but the
            // cell type is decided by an empty binding part rather than by the header. 'Tyres:'
            // splits into Tyres and an empty string, and it is the only spec here that becomes a
            // StackPanel.
            foreach (string column in new[] { "Pos:DriverPos", "Driver:DriverName:ColorDriverName", "S1:DriverS1:ColorS1", "S2:DriverS2:ColorS2", "S3:DriverS3:ColorS3",
                "Best Lap:DriverBestLap:ColorBestLap", "Last Lap:DriverLastLap:ColorLastLap", "Delta:DriverLastLapDelta:ColorLastLapDelta", "Gap:DriverDiff",
                "Warnings:DriverWarnings", "Penalty:DriverPenalty", "Pit:DriverPit", "Tyres:", "Grid:DriverGridPos" })
            {
                string[] part = column.Split(':');
                FrameworkElementFactory cell = new FrameworkElementFactory(part[1] == "" ? typeof(StackPanel) : typeof(TextBlock));
                if (part[1] != "")
                    cell.SetBinding(TextBlock.TextProperty, new Binding(part[1]));
                if (part.Length > 2)
                    cell.SetBinding(TextBlock.ForegroundProperty, new Binding(part[2]));
                if (part[1] == "")
                {
                    // The tyre column shows the eight stint images with their history as tool tips.
                    cell.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
                    // Stints run from 1 to 8. Stint 3, for example, builds an Image bound to
                    // DriverTyres3 with a tool tip bound to DriverTyresHist3. Each image shows
                    // something only if the row item has the matching pair of properties.
                    for (int stint = 1; stint <= 8; stint++)
                    {
                        FrameworkElementFactory tyre = new FrameworkElementFactory(typeof(Image));
                        tyre.SetValue(WidthProperty, 20.0);
                        tyre.SetBinding(Image.SourceProperty, new Binding("DriverTyres" + stint));
                        tyre.SetBinding(ToolTipProperty, new Binding("DriverTyresHist" + stint));
                        // Each image factory is appended as a child of the StackPanel factory, so
                        // every tyre cell builds eight images, each 20 wide, side by side.
                        cell.AppendChild(tyre);
                    }
                }
                timingView.Columns.Add(new GridViewColumn { Header = part[0], CellTemplate = new DataTemplate { VisualTree = cell } });
            }
            // Counting from 0: Pos 0, Driver 1, S1 2, S2 3, S3 4, Best Lap 5, Last Lap 6, Delta 7.
            // The Delta column is hidden with width 0 rather than removed, so Gap stays at index 8
            // and later indexes do not move. Adding or removing a spec before Delta would shift
            // both numbers the header handlers rely on.
            timingView.Columns[7].Width = 0;
            lstNames_temp.View = timingView;
        }

        /// <summary>
        /// Builds a status strip, then nine groups: vehicle status, fuel, engine wear, ERS, session
        /// best, tyre info, key performance, driver info, and tyre wear and temperature. It then
        /// hands the page to SizeVehicleShapes.
        /// </summary>
        private void BuildVehicleTab()
        {
            tb_vehicle = new TabItem { Header = "Vehicle" };
            Panel page = AddPage(tb_vehicle, tb_status_PreviewMouseDown);
            // Each of the five strip items is a rectangle followed directly by its label.
            // lb_deltaSC comes last and has no rectangle.
            rec_ERS = AddRect(page);
            lb_ERS = AddLabel(page);
            rec_FuelMix = AddRect(page);
            lb_FuelMix = AddLabel(page);
            rec_Pit = AddRect(page);
            lb_Pit = AddLabel(page);
            rec_DRS = AddRect(page);
            lb_DRS = AddLabel(page);
            rec_TrackStatus = AddRect(page);
            lb_TrackStatus = AddLabel(page);
            lb_deltaSC = AddLabel(page);

            Panel status = AddGroup(page, gr_VehicleStatus = new GroupBox { Header = "Vehicle Status" });
            // The status group opens with two charts, bound to the engine power and engine
            // temperature collections.
            myChartEnginePower = AddChart(status, nameof(SeriesCollectionEnginePower));
            myChartEngineTemp = AddChart(status, nameof(SeriesCollectionEngineTemp));
            // The two front wing damage shapes are Polygons with no points yet, so they cover no
            // area until points are given. Rear wing damage, rec_RW_Damage, is a Rectangle
            // instead.
            rec_FLW_Damage = Place(status, new Polygon());
            lb_FLW_Damage = AddLabel(status);
            rec_FRW_Damage = Place(status, new Polygon());
            lb_FRW_Damage = AddLabel(status);
            rec_FL_Brake = AddRect(status);
            rec_FL_TyreWear = AddRect(status);
            lb_FL_tyreWear = AddLabel(status);
            ic_FL_tyreDamage = AddIcon(status);
            ic_FL_tempInner = AddIcon(status);
            ic_FL_tempOuter = AddIcon(status);
            // The brake temperature icons are MahApps PackIconMaterial controls, while AddIcon
            // makes MaterialDesignThemes PackIcons. The two types take their kinds from different
            // enumerations, so code setting an icon here must use the one that fits each field.
            ic_FL_tempBrake = Place(status, new PackIconMaterial());
            lb_FL_tempInner = AddLabel(status);
            lb_FL_tempOuter = AddLabel(status);
            lb_FL_tempBrake = AddLabel(status);
            // All four pressure labels are placed inside the front left run, before any front
            // right element.
            lb_FL_pressure = AddLabel(status);
            lb_FR_pressure = AddLabel(status);
            lb_RL_pressure = AddLabel(status);
            lb_RR_pressure = AddLabel(status);
            rec_FR_Brake = AddRect(status);
            rec_FR_TyreWear = AddRect(status);
            ic_FR_tyreDamage = AddIcon(status);
            lb_FR_tyreWear = AddLabel(status);
            ic_FR_tempInner = AddIcon(status);
            ic_FR_tempOuter = AddIcon(status);
            ic_FR_tempBrake = Place(status, new PackIconMaterial());
            lb_FR_tempInner = AddLabel(status);
            lb_FR_tempOuter = AddLabel(status);
            lb_FR_tempBrake = AddLabel(status);
            rec_RL_Brake = AddRect(status);
            rec_RL_TyreWear = AddRect(status);
            lb_RL_tyreWear = AddLabel(status);
            ic_RL_tyreDamage = AddIcon(status);
            ic_RL_tempInner = AddIcon(status);
            ic_RL_tempOuter = AddIcon(status);
            ic_RL_tempBrake = Place(status, new PackIconMaterial());
            lb_RL_tempInner = AddLabel(status);
            lb_RL_tempOuter = AddLabel(status);
            lb_RL_tempBrake = AddLabel(status);
            rec_RR_Brake = AddRect(status);
            rec_RR_TyreWear = AddRect(status);
            lb_RR_tyreWear = AddLabel(status);
            ic_RR_tyreDamage = AddIcon(status);
            ic_RR_tempInner = AddIcon(status);
            ic_RR_tempOuter = AddIcon(status);
            ic_RR_tempBrake = Place(status, new PackIconMaterial());
            lb_RR_tempInner = AddLabel(status);
            lb_RR_tempOuter = AddLabel(status);
            lb_RR_tempBrake = AddLabel(status);
            rec_RW_Damage = AddRect(status);
            lb_RW_Damage = AddLabel(status);
            rec_ICE_Damage = AddRect(status);
            rec_Gearbox_Damage = AddRect(status);
            // Gearbox, Floor, Diffuser, Sidepod and Engine are fixed caption Labels. The value
            // labels beside them start empty.
            lb_GearBoxLabel = Place(status, new Label { Content = "Gearbox" });
            lb_FloorDamageLabel = Place(status, new Label { Content = "Floor" });
            lb_FloorDamage = AddLabel(status);
            lb_DiffuserDamageLabel = Place(status, new Label { Content = "Diffuser" });
            lb_DiffuserDamage = AddLabel(status);
            lb_SidepdDamageLabel = Place(status, new Label { Content = "Sidepod" });
            lb_SidepodDamage = AddLabel(status);
            lb_EngineLabel = Place(status, new Label { Content = "Engine" });
            lb_ICE_Damage = AddLabel(status);
            lb_GB_Damage = AddLabel(status);
            lb_EngineTemp = AddLabel(status);
            lb_Track = AddLabel(status);
            lb_WeatherVehicleStatus = AddLabel(status);
            lb_AirTemp = AddLabel(status);
            ic_AirDir = AddIcon(status);
            lb_TrackTemp = AddLabel(status);
            ic_TrackDir = AddIcon(status);

            Panel fuel = AddGroup(page, gr_FuelStatus = new GroupBox { Header = "Fuel Status" });
            lb_Fuel = AddLabel(fuel);
            lb_ExtraFuel = AddLabel(fuel);
            lb_FuelLastLap = AddLabel(fuel);
            lb_FuelAvg = AddLabel(fuel);
            lb_AvrgFuelConsTrack = AddLabel(fuel);
            lb_TyreWearLastLap = AddLabel(fuel);
            lb_TyreLapsToGo = AddLabel(fuel);
            lb_TyreWear = AddLabel(fuel);
            // Both threshold boxes use the same NumberValidationTextBox check, but each has its
            // own TextChanged handler. Their caption labels are added after both boxes rather than
            // before each one.
            tb_TyreWearThresTabWindow = AddNumberBox(fuel, NumberValidationTextBox, tb_TyreWearThresTabWindow_TextChanged);
            tb_TyreLapThresTabWindow = AddNumberBox(fuel, NumberValidationTextBox, tb_TyreLapThresTabWindow_TextChanged);
            lb_TyreWearInputThres = Place(fuel, new Label { Content = "Tyre Wear Threshold (%)" });
            lb_TyreLapInputThres = Place(fuel, new Label { Content = "Tyre Lap Threshold (laps)" });
            lb_PitStopWindow = AddLabel(fuel);

            Panel engine = AddGroup(page, gr_EngineWear = new GroupBox { Header = "Engine Wear" });
            // Seven wear items (ICE, MGUK, MGUH, ES, TC, CE and gearbox), each a label followed by
            // its rectangle, then three plain labels.
            lb_ICEWear = AddLabel(engine);
            rec_lb_ICEWear = AddRect(engine);
            lb_MGUKWear = AddLabel(engine);
            rec_lb_MGUKWear = AddRect(engine);
            lb_MGUHWear = AddLabel(engine);
            rec_lb_MGUHWear = AddRect(engine);
            lb_ESWear = AddLabel(engine);
            rec_lb_ESWear = AddRect(engine);
            lb_TCWear = AddLabel(engine);
            rec_lb_TCWear = AddRect(engine);
            lb_CEWear = AddLabel(engine);
            rec_lb_CEWear = AddRect(engine);
            lb_GbxWear = AddLabel(engine);
            rec_lb_GbxWear = AddRect(engine);
            lb_PowerICE = AddLabel(engine);
            lb_PowerMGUK = AddLabel(engine);
            lb_DistanceDriven = AddLabel(engine);

            Panel ers = AddGroup(page, gr_ERSStatus = new GroupBox { Header = "ERS Status" });
            lb_ERSMGUK = AddLabel(ers);
            lb_ERSMGUH = AddLabel(ers);
            lb_ERSD = AddLabel(ers);
            lb_ERSS = AddLabel(ers);
            rec_lb_ERSNotUsed = AddRect(ers);
            rec_lb_ERSUse = AddRect(ers);

            Panel best = AddGroup(page, gr_SessionBest = new GroupBox { Header = "Session Best" });
            // The eight time labels come first: P1 to P3, Race, Q1 to Q3 and Race2. The eight tyre
            // images follow in the same order, so the Q2 image is the sixth image just as lb_Q2 is
            // the sixth label.
            lb_P1 = AddLabel(best);
            lb_P2 = AddLabel(best);
            lb_P3 = AddLabel(best);
            lb_Race = AddLabel(best);
            lb_Q1 = AddLabel(best);
            lb_Q2 = AddLabel(best);
            lb_Q3 = AddLabel(best);
            lb_Race2 = AddLabel(best);
            img_BestTimeTyreP1 = AddImage(best);
            img_BestTimeTyreP2 = AddImage(best);
            img_BestTimeTyreP3 = AddImage(best);
            img_BestTimeTyreR = AddImage(best);
            img_BestTimeTyreQ1 = AddImage(best);
            img_BestTimeTyreQ2 = AddImage(best);
            img_BestTimeTyreQ3 = AddImage(best);
            img_BestTimeTyreR2 = AddImage(best);

            Panel tyre = AddGroup(page, gr_TyreInfo = new GroupBox { Header = "Tyre Info" });
            lb_InnerTyreAvgTemp = Place(tyre, new Label { Content = "Inner Tyre Average Temperature" });
            // The corners come as rectangle and label pairs in the order FL, FR, RL, RR, followed
            // by six compound labels and the reset button.
            rec_lb_TyreTempFL = AddRect(tyre);
            lb_FLAvg = AddLabel(tyre);
            rec_lb_TyreTempFR = AddRect(tyre);
            lb_FRAvg = AddLabel(tyre);
            rec_lb_TyreTempRL = AddRect(tyre);
            lb_RLAvg = AddLabel(tyre);
            rec_lb_TyreTempRR = AddRect(tyre);
            lb_RRAvg = AddLabel(tyre);
            lb_Avrg_Soft = AddLabel(tyre);
            lb_Avrg_Medium = AddLabel(tyre);
            lb_Avrg_Hard = AddLabel(tyre);
            lb_Avrg_Inter = AddLabel(tyre);
            lb_Avrg_Wet = AddLabel(tyre);
            lb_Avrg_SuperSoft = AddLabel(tyre);
            btn_TyreTempReset = AddButton(tyre, btn_TyreTempReset_Click);
            btn_TyreTempReset.Content = "Reset";

            Panel kpi = AddGroup(page, gr_KeyPerformance = new GroupBox { Header = "Key Performance" });
            // Four summary labels come first. Then each of full load, coasting and steering travel
            // gets a caption, three rectangles in the order Best, Avrg, Personal, and the three
            // labels in that same order.
            lb_FullLoad = AddLabel(kpi);
            lb_Coasting = AddLabel(kpi);
            lb_KPE_Steer = AddLabel(kpi);
            lb_topSpeed = AddLabel(kpi);
            lb_FullLoad90 = Place(kpi, new Label { Content = "Full Load (throttle 90 % and more)" });
            rec_FullLoadBest = AddRect(kpi);
            rec_FullLoadAvrg = AddRect(kpi);
            rec_FullLoadPersonal = AddRect(kpi);
            lb_FullLoadBest = AddLabel(kpi);
            lb_FullLoadAvrg = AddLabel(kpi);
            lb_FullLoadPersonal = AddLabel(kpi);
            lb_Coasting90 = Place(kpi, new Label { Content = "Coasting" });
            rec_CoastingBest = AddRect(kpi);
            rec_CoastingAvrg = AddRect(kpi);
            rec_CoastingPersonal = AddRect(kpi);
            lb_CoastingBest = AddLabel(kpi);
            lb_CoastingAvrg = AddLabel(kpi);
            lb_CoastingPersonal = AddLabel(kpi);
            lb_KPISteer90 = Place(kpi, new Label { Content = "Steering Travel" });
            rec_KPISteerBest = AddRect(kpi);
            rec_KPISteerAvrg = AddRect(kpi);
            rec_KPISteerPersonal = AddRect(kpi);
            lb_KPISteerBest = AddLabel(kpi);
            lb_KPISteerAvrg = AddLabel(kpi);
            lb_KPISteerPersonal = AddLabel(kpi);
            lb_DataCollected = AddLabel(kpi);

            Panel driver = AddGroup(page, gr_DriverInfo = new GroupBox { Header = "Driver Info" });
            lb_DriverTeam = AddLabel(driver);
            lb_DriverRaceNumber = AddLabel(driver);
            lb_DriverAI = AddLabel(driver);
            lb_DriverStatus = AddLabel(driver);
            lb_DriverStops = AddLabel(driver);
            lb_DriverWarnings = AddLabel(driver);
            lb_DriverPenalty = AddLabel(driver);
            lb_DriverPublic = AddLabel(driver);

            Panel wearTemp = AddGroup(page, gr_TyreWearTemp = new GroupBox { Header = "Tyre Wear and Temperature" });
            myChartTyreTemp = AddChart(wearTemp, nameof(SeriesCollectionTyreTemp));
            myChartTyreWear = AddChart(wearTemp, nameof(SeriesCollectionTyreWear));
            myChartFuel = AddChart(wearTemp, nameof(SeriesCollectionFuel));
            // Called only after every field above has been created and placed on the page. Moving
            // the call earlier would run it while the later fields of a first build are still
            // null.
            SizeVehicleShapes(page);
        }

        /// <summary>
        /// Builds the rival page: rival info, lap times, race comparison, best lap comparison, all
        /// cars and setup comparison groups.
        /// </summary>
        private void BuildRivalTab()
        {
            tb_Rival = new TabItem { Header = "Rival" };
            Panel page = AddPage(tb_Rival, tb_Rival_PreviewMouseDown);

            Panel info = AddGroup(page, grRivalInfo = new GroupBox { Header = "Rival" });
            lbRivalTeam = AddLabel(info);
            lbDriverTxt = Place(info, new Label { Content = "Driver" });
            // Unlike the track tab, the rival canvases get no size or margin here. The orange
            // polyline is a child of the position canvas, so its points are in that canvas's
            // coordinates.
            myCanvasRaceTrackRival = Place(info, new Canvas());
            myCanvasRaceTrackRivalPosition = Place(info, new Canvas());
            my2Polyline2 = Place(myCanvasRaceTrackRivalPosition, new Polyline { Stroke = System.Windows.Media.Brushes.Orange, StrokeThickness = 6 });
            img_RivalNation = AddImage(info);
            lbRivalName = AddLabel(info);
            lbDriverPosTxt = Place(info, new Label { Content = "Position" });
            lbRivalPosition = AddLabel(info);
            lbRivalPositionCars = AddLabel(info);
            lbDriverLastLapTxt = Place(info, new Label { Content = "Last Lap" });
            lbRivalLastLap = AddLabel(info);
            lbDriverBestLapTxt = Place(info, new Label { Content = "Best Lap" });
            lbRivalBestLap = AddLabel(info);
            lbDriverRivalIntervalTxt = Place(info, new Label { Content = "Interval" });
            lbDriverRivalInterval = AddLabel(info);
            lbRivalStatus = AddLabel(info);
            lbRivalRaceNumber = AddLabel(info);
            lb_FLW_RivalDamage = AddLabel(info);
            lb_FRW_RivalDamage = AddLabel(info);
            lb_RW_RivalDamage = AddLabel(info);
            lbRivalOnlineName = AddLabel(info);
            lbRivalPlatform = AddLabel(info);
            lbRivalTelemetry = AddLabel(info);
            lbRivalERSStorage = Place(info, new Label { Content = "ERS Store" });
            lbRivalERSStorageVal = AddLabel(info);
            lbRivalVehicleSpeed = Place(info, new Label { Content = "Speed" });
            lbRivalVehicleSpeedVal = AddLabel(info);
            lbRivalGFuel = Place(info, new Label { Content = "Fuel" });
            lbRivalGFuelVal = AddLabel(info);
            lbRivalS1 = Place(info, new Label { Content = "S1" });
            lbRivalS1Val = AddLabel(info);
            lbRivalS2 = Place(info, new Label { Content = "S2" });
            lbRivalS2Val = AddLabel(info);
            lbRivalS3 = Place(info, new Label { Content = "S3" });
            lbRivalS3Val = AddLabel(info);
            lbRivalFloorDamage = Place(info, new Label { Content = "Floor" });
            lbRivalFloorDamageVal = AddLabel(info);
            lbRivalDiffuserDamage = Place(info, new Label { Content = "Diffuser" });
            lbRivalDiffuserDamageVal = AddLabel(info);
            lbRivalSidepodDamage = Place(info, new Label { Content = "Sidepod" });
            lbRivalSidepodDamageVal = AddLabel(info);
            rec_RivalERS = AddRect(info);
            lbRivalERSFault = AddLabel(info);
            rec_RivalDRS = AddRect(info);
            lbRivalDRSFault = AddLabel(info);
            img_RivalTyre = AddImage(info);
            lbRivalTyreWear = AddLabel(info);
            lb_RivalFLAvg = AddLabel(info);
            lb_RivalFRAvg = AddLabel(info);
            lb_RivalRLAvg = AddLabel(info);
            lb_RivalRRAvg = AddLabel(info);
            myChartRivalLapTime = AddChart(info, nameof(SeriesCollectionRivalLapTimes));
            // The chart gets one plain X axis and one plain Y axis with default settings.
            myChartRivalLapTime.AxisX.Add(new Axis());
            myChartRivalLapTime.AxisY.Add(new Axis());
            // The combo has two Loaded handlers: cmd_RivalSelection_Loaded_1 from AddCombo, and
            // Cmd_RivalSelection_Loaded added after it. Both run each time the combo loads, in the
            // order they were added.
            cmd_RivalSelection = AddCombo(info, cmd_RivalSelection_Loaded_1, Cmd_Rival_SelectionChanged);
            cmd_RivalSelection.Loaded += Cmd_RivalSelection_Loaded;

            Panel lap = AddGroup(page, grLapInfo = new GroupBox { Header = "Lap Times" });
            lbRival = Place(lap, new Label { Content = "Rival" });
            lbPersonal = Place(lap, new Label { Content = "Personal" });
            lbBestLapTime = Place(lap, new Label { Content = "Best Lap" });
            // The best lap row is rival value, then the personal difference, then the personal
            // value. Below it, sector labels are grouped by kind: three rival, three personal,
            // then three differences.
            lbRivalBestTime = AddLabel(lap);
            lb_PersonalBestTimeDiff = AddLabel(lap);
            lbPersonalBestTime = AddLabel(lap);
            lbRivalBestTimeS1 = AddLabel(lap);
            lbRivalBestTimeS2 = AddLabel(lap);
            lbRivalBestTimeS3 = AddLabel(lap);
            lbPersonalBestTimeS1 = AddLabel(lap);
            lbPersonalBestTimeS2 = AddLabel(lap);
            lbPersonalBestTimeS3 = AddLabel(lap);
            lb_PersonalBestS1Diff = AddLabel(lap);
            lb_PersonalBestS2Diff = AddLabel(lap);
            lb_PersonalBestS3Diff = AddLabel(lap);
            lbLast3Laptimes = Place(lap, new Label { Content = "Last 3 Laps" });
            lbBestTimeL3 = Place(lap, new Label { Content = "Lap -3" });
            lbBestTimeL2 = Place(lap, new Label { Content = "Lap -2" });
            lbBestTimeL1 = Place(lap, new Label { Content = "Lap -1" });
            // The last three laps follow the sector pattern. After the captions Lap -3 to Lap -1
            // come three rival values, three personal values and three differences, each set from
            // lap -3 to lap -1.
            lbRivalBestTimeL3 = AddLabel(lap);
            lbRivalBestTimeL2 = AddLabel(lap);
            lbRivalBestTimeL1 = AddLabel(lap);
            lbPersonalBestTimeL3 = AddLabel(lap);
            lbPersonalBestTimeL2 = AddLabel(lap);
            lbPersonalBestTimeL1 = AddLabel(lap);
            lb_PersonalBestL3Diff = AddLabel(lap);
            lb_PersonalBestL2Diff = AddLabel(lap);
            lb_PersonalBestL1Diff = AddLabel(lap);
            lbLastKPIFL = Place(lap, new Label { Content = "Full Load" });
            lbLastKPICoast = Place(lap, new Label { Content = "Coasting" });
            lbLastKPISteer = Place(lap, new Label { Content = "Steering" });
            // The KPI values alternate rival then personal for full load, coasting and steering,
            // unlike the sector and lap rows above, which are grouped by side.
            lbRivalKPIFL = AddLabel(lap);
            lbPersonalKPIFL = AddLabel(lap);
            lbRivalKPICoast = AddLabel(lap);
            lbPersonalKPICoast = AddLabel(lap);
            lbRivalKPISteer = AddLabel(lap);
            lbPersonalKPISteer = AddLabel(lap);

            Panel misc = AddGroup(page, grMiscInfo = new GroupBox { Header = "Race" });
            // Each of the twelve race items is a caption, then the rival value, then the personal
            // value.
            lbRivalStops = Place(misc, new Label { Content = "Stops" });
            lbRivalStopsVal = AddLabel(misc);
            lbPersonalStopsVal = AddLabel(misc);
            lbRivalERS = Place(misc, new Label { Content = "ERS Deployed" });
            lbRivalERSVal = AddLabel(misc);
            lbPersonalERSVal = AddLabel(misc);
            lbRivalTopSpeed = Place(misc, new Label { Content = "Top Speed" });
            lbRivalTopSpeedVal = AddLabel(misc);
            lbPersonalTopSpeedVal = AddLabel(misc);
            lbRivalCurrentLap = Place(misc, new Label { Content = "Current Lap" });
            lbRivalCurrentLapVal = AddLabel(misc);
            lbPersonalCurrentLapVal = AddLabel(misc);
            lbRivalOvertakes = Place(misc, new Label { Content = "Overtakes" });
            lbRivalOvertakesVal = AddLabel(misc);
            lbPersonalOvertakesVal = AddLabel(misc);
            lbRivalFuel = Place(misc, new Label { Content = "Fuel" });
            lbRivalFuelVal = AddLabel(misc);
            lbPersonalFuelVal = AddLabel(misc);
            lbRivalWarnings = Place(misc, new Label { Content = "Warnings" });
            lbRivalWarningsVal = AddLabel(misc);
            lbPersonalWarningsVal = AddLabel(misc);
            lbRivalCornerWarnings = Place(misc, new Label { Content = "Corner Cutting Warnings" });
            lbRivalCornerWarningsVal = AddLabel(misc);
            lbPersonalCornerWarningsVal = AddLabel(misc);
            lbRivalPenaltyTime = Place(misc, new Label { Content = "Penalty Time" });
            lbRivalPenaltyTimeVal = AddLabel(misc);
            lbPersonalPenaltyTimeVal = AddLabel(misc);
            lbRivalNumUnservedDriveThroughPens = Place(misc, new Label { Content = "Unserved Drive Through Penalties" });
            lbRivalNumUnservedDriveThroughPensVal = AddLabel(misc);
            lbPersonalNumUnservedDriveThroughPensVal = AddLabel(misc);
            lbRivalNumUnservedStopGoPens = Place(misc, new Label { Content = "Unserved Stop Go Penalties" });
            lbRivalNumUnservedStopGoPensVal = AddLabel(misc);
            lbPersonalNumUnservedStopGoPensVal = AddLabel(misc);
            lbLapsDriven = Place(misc, new Label { Content = "Laps Driven" });
            lbRivalLapsDrivenVal = AddLabel(misc);
            lbPersonalLapsDrivenVal = AddLabel(misc);

            Panel compare = AddGroup(page, grLapCompare = new GroupBox { Header = "Best Lap Comparison" });
            chart_RivalComparison = AddChart(compare, nameof(SeriesCollectionRivalComparison));
            // The lap selection combo and three buttons share the comparison group with the chart.
            // Each button's caption is assigned after it is created.
            cmd_RivalLapSelection = AddCombo(compare, Cmd_RivalLapSelection_Loaded, cmd_RivalLapSelection_SelectionChanged);
            btn_RivalLapCompRefresh = AddButton(compare, btn_RivalLapCompRefresh_Click);
            btn_RivalLapCompRefresh.Content = "Compare Best Laps";
            btn_RivalLoadMeasurement = AddButton(compare, btn_RivalLoadMeasurement_Click);
            btn_RivalLoadMeasurement.Content = "Load Rival Measurement";
            btn_PersonalLoadMeasurement = AddButton(compare, btn_PersonalLoadMeasurement_Click);
            btn_PersonalLoadMeasurement.Content = "Load Personal Measurement";
            lbRivalBestLapAv = AddLabel(compare);
            lbPersonalBestLapAv = AddLabel(compare);

            Panel rivalComp = AddGroup(page, grRivalComp = new GroupBox { Header = "All Cars" });
            lbRivalCarsOnTrackVal = AddLabel(rivalComp);
            // The all cars grid is created with no rows, columns or children here.
            myRivalComp = Place(rivalComp, new Grid());

            Panel setup = AddGroup(page, grSetupCompare = new GroupBox { Header = "Setup Comparison" });
            // MouseLeave sits on the GroupBox, so it fires when the pointer leaves the whole setup
            // group, not when it leaves one of the labels inside.
            grSetupCompare.MouseLeave += grSetupCompare_MouseLeave;
            // The column captions are added rival first, but each of the 22 rows below is a
            // caption followed by the personal value and then the rival value.
            lbRivalSetup = Place(setup, new Label { Content = "Rival" });
            lbPersonalSetup = Place(setup, new Label { Content = "Personal" });
            lbFrontWingAero = Place(setup, new Label { Content = "Front Wing Aero" });
            lb_Personal_FrontWingAero = AddLabel(setup);
            lb_Rival_FrontWingAero = AddLabel(setup);
            lbRearWingAero = Place(setup, new Label { Content = "Rear Wing Aero" });
            lb_Personal_RearWingAero = AddLabel(setup);
            lb_Rival_RearWingAero = AddLabel(setup);
            lbBrakePressure = Place(setup, new Label { Content = "Brake Pressure" });
            lb_Personal_BrakePressure = AddLabel(setup);
            lb_Rival_BrakePressure = AddLabel(setup);
            lbFrontBrakeBias = Place(setup, new Label { Content = "Front Brake Bias" });
            lb_Personal_FrontBrakeBias = AddLabel(setup);
            lb_Rival_FrontBrakeBias = AddLabel(setup);
            lbDiffAdjOnThrottle = Place(setup, new Label { Content = "Differential On Throttle" });
            lb_Personal_DiffOnThrottle = AddLabel(setup);
            lb_Rival_DiffOnThrottle = AddLabel(setup);
            lbDiffAdjOffThrottle = Place(setup, new Label { Content = "Differential Off Throttle" });
            lb_Personal_DiffOffThrottle = AddLabel(setup);
            lb_Rival_DiffOffThrottle = AddLabel(setup);
            lbEngineBraking = Place(setup, new Label { Content = "Engine Braking" });
            lb_Personal_EngineBraking = AddLabel(setup);
            lb_Rival_EngineBraking = AddLabel(setup);
            lbFrontCamber = Place(setup, new Label { Content = "Front Camber" });
            lb_Personal_FrontCamber = AddLabel(setup);
            lb_Rival_FrontCamber = AddLabel(setup);
            lbRearCamber = Place(setup, new Label { Content = "Rear Camber" });
            lb_Personal_RearCamber = AddLabel(setup);
            lb_Rival_RearCamber = AddLabel(setup);
            lbFrontToe = Place(setup, new Label { Content = "Front Toe" });
            lb_Personal_FrontToe = AddLabel(setup);
            lb_Rival_FrontToe = AddLabel(setup);
            lbRearToe = Place(setup, new Label { Content = "Rear Toe" });
            lb_Personal_RearToe = AddLabel(setup);
            lb_Rival_RearToe = AddLabel(setup);
            lbFrontSuspension = Place(setup, new Label { Content = "Front Suspension" });
            lb_Personal_FrontSusp = AddLabel(setup);
            lb_Rival_FrontSusp = AddLabel(setup);
            lbRearSuspension = Place(setup, new Label { Content = "Rear Suspension" });
            lb_Personal_RearSusp = AddLabel(setup);
            lb_Rival_RearSusp = AddLabel(setup);
            lbFrontAntiRollBar = Place(setup, new Label { Content = "Front Anti-Roll Bar" });
            lb_Personal_FrontRollBar = AddLabel(setup);
            lb_Rival_FrontRollBar = AddLabel(setup);
            lbRearAntiRollBar = Place(setup, new Label { Content = "Rear Anti-Roll Bar" });
            lb_Personal_RearRollBar = AddLabel(setup);
            lb_Rival_RearRollBar = AddLabel(setup);
            lbFrontRideHeight = Place(setup, new Label { Content = "Front Ride Height" });
            lb_Personal_FrontRideHeight = AddLabel(setup);
            lb_Rival_FrontRideHeight = AddLabel(setup);
            lbRearRideHeight = Place(setup, new Label { Content = "Rear Ride Height" });
            lb_Personal_RearRideHeight = AddLabel(setup);
            lb_Rival_RearRideHeight = AddLabel(setup);
            lbFrontRightTyrePressure = Place(setup, new Label { Content = "Front Right Tyre Pressure" });
            lb_Personal_FrontRightTyrePressure = AddLabel(setup);
            lb_Rival_FrontRightTyrePressure = AddLabel(setup);
            lbFrontLeftTyrePressure = Place(setup, new Label { Content = "Front Left Tyre Pressure" });
            lb_Personal_FrontLeftTyrePressure = AddLabel(setup);
            lb_Rival_FrontLeftTyrePressure = AddLabel(setup);
            lbRearRightTyrePressure = Place(setup, new Label { Content = "Rear Right Tyre Pressure" });
            lb_Personal_RearRightTyrePressure = AddLabel(setup);
            lb_Rival_RearRightTyrePressure = AddLabel(setup);
            lbRearLeftTyrePressure = Place(setup, new Label { Content = "Rear Left Tyre Pressure" });
            lb_Personal_RearLeftTyrePressure = AddLabel(setup);
            lb_Rival_RearLeftTyrePressure = AddLabel(setup);
            lbFuelLoad = Place(setup, new Label { Content = "Fuel Load" });
            lb_Personal_FuelLoad = AddLabel(setup);
            lb_Rival_FuelLoad = AddLabel(setup);
            btnSetUpCompare = AddButton(setup, btnSetUpCompare_Click);
            btnSetUpCompare.Content = "Setup";
        }

        /// <summary>
        /// Builds the setup page: the current setup table, the setup data choice and the
        /// measurement group with its telemetry charts.
        /// </summary>
        private void BuildSetupTab()
        {
            tb_setup = new TabItem { Header = "Setup" };
            Panel page = AddPage(tb_setup, tb_tabSetup_PreviewMouseDown);

            Panel info = AddGroup(page, grSetupInfo = new GroupBox { Header = "Setup" });
            lb_CurrentSetup = Place(info, new Label { Content = "Current Setup" });
            lb_measSetupComment = AddLabel(info);
            // Each of the 22 rows is a caption followed by three value labels: lb_setupMeas_,
            // lb_setupMeasC_ and lb_setup_, in that order. Brake pressure and brake bias come
            // after the ride heights here, a different row order from the rival tab.
            lb_SetupFrontWingAeroDesc = Place(info, new Label { Content = "Front Wing Aero" });
            lb_setupMeas_FrontWingAero = AddLabel(info);
            lb_setupMeasC_FrontWingAero = AddLabel(info);
            lb_setup_FrontWingAero = AddLabel(info);
            lb_SetupRearWingAeroDesc = Place(info, new Label { Content = "Rear Wing Aero" });
            lb_setupMeas_RearWingAero = AddLabel(info);
            lb_setupMeasC_RearWingAero = AddLabel(info);
            lb_setup_RearWingAero = AddLabel(info);
            lb_SetupDiffAdjOnThrottleDesc = Place(info, new Label { Content = "Differential Adjustment On Throttle" });
            lb_setupMeas_DiffOnThrottle = AddLabel(info);
            lb_setupMeasC_DiffOnThrottle = AddLabel(info);
            lb_setup_DiffOnThrottle = AddLabel(info);
            lb_SetupDiffAdjOffThrottleDesc = Place(info, new Label { Content = "Differential Adjustment Off Throttle" });
            lb_setupMeas_DiffOffThrottle = AddLabel(info);
            lb_setupMeasC_DiffOffThrottle = AddLabel(info);
            lb_setup_DiffOffThrottle = AddLabel(info);
            lb_SetupEngineBraking = Place(info, new Label { Content = "Engine Braking" });
            lb_setupMeas_EngineBraking = AddLabel(info);
            lb_setupMeasC_EngineBraking = AddLabel(info);
            lb_setup_EngineBraking = AddLabel(info);
            lb_SetupFrontCamberDesc = Place(info, new Label { Content = "Front Camber" });
            lb_setupMeas_FrontCamber = AddLabel(info);
            lb_setupMeasC_FrontCamber = AddLabel(info);
            lb_setup_FrontCamber = AddLabel(info);
            lb_SetupRearCamberDesc = Place(info, new Label { Content = "Rear Camber" });
            lb_setupMeas_RearCamber = AddLabel(info);
            lb_setupMeasC_RearCamber = AddLabel(info);
            lb_setup_RearCamber = AddLabel(info);
            lb_SetupFrontToeDesc = Place(info, new Label { Content = "Front Toe" });
            lb_setupMeas_FrontToe = AddLabel(info);
            lb_setupMeasC_FrontToe = AddLabel(info);
            lb_setup_FrontToe = AddLabel(info);
            lb_SetupRearToeDesc = Place(info, new Label { Content = "Rear Toe" });
            lb_setupMeas_RearToe = AddLabel(info);
            lb_setupMeasC_RearToe = AddLabel(info);
            lb_setup_RearToe = AddLabel(info);
            lb_SetupFrontSuspDesc = Place(info, new Label { Content = "Front Suspension" });
            lb_setupMeas_FrontSusp = AddLabel(info);
            lb_setupMeasC_FrontSusp = AddLabel(info);
            lb_setup_FrontSusp = AddLabel(info);
            lb_SetupRearSuspDesc = Place(info, new Label { Content = "Rear Suspension" });
            lb_setupMeas_RearSusp = AddLabel(info);
            lb_setupMeasC_RearSusp = AddLabel(info);
            lb_setup_RearSusp = AddLabel(info);
            lb_SetupFrontRollDesc = Place(info, new Label { Content = "Front Anti-Roll Bar" });
            lb_setupMeas_FrontRollBar = AddLabel(info);
            lb_setupMeasC_FrontRollBar = AddLabel(info);
            lb_setup_FrontRollBar = AddLabel(info);
            lb_SetupRearRollDesc = Place(info, new Label { Content = "Rear Anti-Roll Bar" });
            lb_setupMeas_RearRollBar = AddLabel(info);
            lb_setupMeasC_RearRollBar = AddLabel(info);
            lb_setup_RearRollBar = AddLabel(info);
            lb_SetupFrontRideHeightDesc = Place(info, new Label { Content = "Front Ride Height" });
            lb_setupMeas_FrontRideHeight = AddLabel(info);
            lb_setupMeasC_FrontRideHeight = AddLabel(info);
            lb_setup_FrontRideHeight = AddLabel(info);
            lb_SetupRearRideHeightDesc = Place(info, new Label { Content = "Rear Ride Height" });
            lb_setupMeas_RearRideHeight = AddLabel(info);
            lb_setupMeasC_RearRideHeight = AddLabel(info);
            lb_setup_RearRideHeight = AddLabel(info);
            lb_SetupBrakePressureDesc = Place(info, new Label { Content = "Brake Pressure" });
            lb_setupMeas_BrakePressure = AddLabel(info);
            lb_setupMeasC_BrakePressure = AddLabel(info);
            lb_setup_BrakePressure = AddLabel(info);
            lb_SetupBrakeBiasDesc = Place(info, new Label { Content = "Front Brake Bias" });
            lb_setupMeas_FrontBrakeBias = AddLabel(info);
            lb_setupMeasC_FrontBrakeBias = AddLabel(info);
            lb_setup_FrontBrakeBias = AddLabel(info);
            // The four tyre pressure rows, in the order FR, FL, RR, RL, each add a rectangle after
            // their three value labels.
            lb_SetupFrontRightTyrePressureDesc = Place(info, new Label { Content = "Front Right Tyre Pressure" });
            lb_setupMeas_FrontRightTyrePressure = AddLabel(info);
            lb_setupMeasC_FrontRightTyrePressure = AddLabel(info);
            lb_setup_FrontRightTyrePressure = AddLabel(info);
            recTyrePressureFR = AddRect(info);
            lb_SetupFrontLeftTyrePressureDesc = Place(info, new Label { Content = "Front Left Tyre Pressure" });
            lb_setupMeas_FrontLeftTyrePressure = AddLabel(info);
            lb_setupMeasC_FrontLeftTyrePressure = AddLabel(info);
            lb_setup_FrontLeftTyrePressure = AddLabel(info);
            recTyrePressureFL = AddRect(info);
            lb_SetupRearRightTyrePressureDesc = Place(info, new Label { Content = "Rear Right Tyre Pressure" });
            lb_setupMeas_RearRightTyrePressure = AddLabel(info);
            lb_setupMeasC_RearRightTyrePressure = AddLabel(info);
            lb_setup_RearRightTyrePressure = AddLabel(info);
            recTyrePressureRR = AddRect(info);
            lb_SetupRearLeftTyrePressurDesc = Place(info, new Label { Content = "Rear Left Tyre Pressure" });
            lb_setupMeas_RearLeftTyrePressure = AddLabel(info);
            lb_setupMeasC_RearLeftTyrePressure = AddLabel(info);
            lb_setup_RearLeftTyrePressure = AddLabel(info);
            recTyrePressureRL = AddRect(info);
            lb_SetupFuelLoadDesc = Place(info, new Label { Content = "Fuel Load" });
            lb_setupMeas_FuelLoad = AddLabel(info);
            lb_setupMeasC_FuelLoad = AddLabel(info);
            lb_setup_FuelLoad = AddLabel(info);
            lb_SetupNameDesc = Place(info, new Label { Content = "Setup Name" });
            lb_SetupNumber = Place(info, new Label { Content = "" });
            tb_setupComment = Place(info, new TextBox());
            // The comment box uses tb_setupComment_TextChanged_1, while the name box uses
            // tb_setupComment_TextChanged. Each handler is therefore bound to the box opposite to
            // what its name suggests, and swapping them swaps which box drives which behaviour.
            tb_setupComment.Loaded += tb_setupComment_Loaded;
            tb_setupComment.TextChanged += tb_setupComment_TextChanged_1;
            lb_SetupCommentDesc = Place(info, new Label { Content = "Comment" });
            tb_setupName = Place(info, new TextBox());
            tb_setupName.TextChanged += tb_setupComment_TextChanged;
            btn_SetupExportDesc = AddButton(info, SetUpExportCSV);
            btn_SetupExportDesc.Content = "Export Setup";
            lb_setupPath = AddLabel(info);
            // The path label reacts to the left button being released on it, not pressed.
            lb_setupPath.MouseLeftButtonUp += lb_SetupPath_MouseLeftButtonUp;
            btn_SetupInsertLastLapTime = AddButton(info, InsertLastLapTime_Click);
            btn_SetupInsertLastLapTime.Content = "Insert Last Lap Time";

            Panel data = AddGroup(page, grSetupData = new GroupBox { Header = "Setup Data" });
            gridDataLapChoice = Place(data, new Grid());
            // Grid is a Panel, so the helpers accept it. The buttons get no Grid.Row or
            // Grid.Column here, and those attached properties default to the first cell.
            btn_SetupDataSession = AddButton(gridDataLapChoice, btn_SetupDataSession_Click);
            btn_SetupDataSession.Content = "Session";
            btn_SetupDataP = AddButton(gridDataLapChoice, btn_SetupDataP_Click);
            btn_SetupDataP.Content = "Practice";
            btn_SetupDataQ = AddButton(gridDataLapChoice, btn_SetupDataQ_Click);
            btn_SetupDataQ.Content = "Qualifying";
            btn_SetupDataR = AddButton(gridDataLapChoice, btn_SetupDataR_Click);
            btn_SetupDataR.Content = "Race";
            btn_SetupDataWeekend = AddButton(gridDataLapChoice, btn_SetupDataWeekend_Click);
            btn_SetupDataWeekend.Content = "Weekend";
            lb_SetupTrackName = AddLabel(data);
            btnSetUpData = AddButton(data, btnSetUpData_Click);
            btnSetUpData.Content = "Data";
            btnSetUpSetup = AddButton(data, btnSetUpSetup_Click);
            btnSetUpSetup.Content = "Setup";

            Panel detail = AddGroup(page, grDetailInfo = new GroupBox { Header = "Measurement" });
            // The measurement buttons call UpdateTelemetry, UpdateTelemetryC and
            // UpdateTelemetryC_Cancel. The Convert Track Data button is not stored in a field;
            // only its Click handler is attached.
            btn_LoadMeasurement = AddButton(detail, UpdateTelemetry);
            btn_LoadMeasurement.Content = "Load Measurement";
            btn_LoadMeasurementC = AddButton(detail, UpdateTelemetryC);
            btn_LoadMeasurementC.Content = "Load Comparison";
            btn_CancelMeasurementC = AddButton(detail, UpdateTelemetryC_Cancel);
            btn_CancelMeasurementC.Content = "Cancel Comparison";
            AddButton(detail, ConvertTrackData).Content = "Convert Track Data";
            lb_selection = AddLabel(detail);
            lb_selectionC = AddLabel(detail);
            lb_trackName = AddLabel(detail);
            // From here the detail values come in threes: a caption, the value and its C
            // counterpart. This covers lap, weather, air temperature, track temperature, car,
            // tyre, date, lap time, the three sectors and top speed. Some captions are empty
            // labels and others have fixed text.
            LbLabNumTxt = Place(detail, new Label { Content = "Lap" });
            LbLabNumVal = AddLabel(detail);
            LbLabNumValC = AddLabel(detail);
            lb_weather = AddLabel(detail);
            lb_weatherVal = AddLabel(detail);
            lb_weatherValC = AddLabel(detail);
            LbAirtempTxt = AddLabel(detail);
            LbAirtempVal = AddLabel(detail);
            LbAirtempValC = AddLabel(detail);
            lb_tracktemp = AddLabel(detail);
            lb_tracktempVal = AddLabel(detail);
            lb_tracktempValC = AddLabel(detail);
            lb_car = Place(detail, new Label { Content = "Car" });
            lb_carVal = AddLabel(detail);
            lb_carValC = AddLabel(detail);
            lb_tyre = AddLabel(detail);
            lb_tyreVal = AddLabel(detail);
            lb_tyreValC = AddLabel(detail);
            lb_date = Place(detail, new Label { Content = "Date" });
            lb_dateVal = AddLabel(detail);
            lb_dateValC = AddLabel(detail);
            lb_lapTime = Place(detail, new Label { Content = "Lap Time" });
            lb_lapTimeVal = AddLabel(detail);
            lb_lapTimeValC = AddLabel(detail);
            lb_S1 = Place(detail, new Label { Content = "S1" });
            lb_S1Val = AddLabel(detail);
            lb_S1ValC = AddLabel(detail);
            lb_S2 = Place(detail, new Label { Content = "S2" });
            lb_S2Val = AddLabel(detail);
            lb_S2ValC = AddLabel(detail);
            lb_S3 = Place(detail, new Label { Content = "S3" });
            lb_S3Val = AddLabel(detail);
            lb_S3ValC = AddLabel(detail);
            lb_topSpeedMeas = AddLabel(detail);
            lb_topSpeedMeasVal = AddLabel(detail);
            lb_topSpeedMeasC = AddLabel(detail);
            // Each telemetry scenario combo passes a method named after the combo as its Loaded
            // handler and a matching SelectionChanged handler.
            cmd_TelemetryScenario1 = AddCombo(detail, Cmd_TelemetryScenario1, Cmd_TelemetryScenario1_SelectionChanged);
            lb_Telemetry1_label1 = AddLabel(detail);
            lb_Telemetry1_label2 = AddLabel(detail);
            lbDiagr1_Avg = AddLabel(detail);
            lbDiagr1_Min = AddLabel(detail);
            lbDiagr1_Max = AddLabel(detail);
            lbDiagr1_100 = AddLabel(detail);
            lbDiagr1_80 = AddLabel(detail);
            myTelemetry1 = AddChart(detail, nameof(SeriesCollectionTelemetry1));
            // The Y axis gets one AxisSection with default values, added through the collection
            // initializer on Sections.
            myTelemetry1.AxisY.Add(new Axis { Sections = { new AxisSection() } });
            WireTelemetryChart(myTelemetry1, myTelemetry1_MouseEnter, myTelemetry1_MouseLeave);
            icSetupnorm = AddIcon(detail);
            cmd_TelemetryScenario2 = AddCombo(detail, Cmd_TelemetryScenario2, Cmd_TelemetryScenario2_SelectionChanged);
            my2CanvasRaceTrackSetup = Place(detail, new Canvas());
            my2CanvasRaceTrackPosition = Place(detail, new Canvas());
            my2PolylineRival = Place(my2CanvasRaceTrackPosition, new Polyline());
            lb_tyreTempBest = AddLabel(detail);
            // No series name is given, so this chart is not bound. Its single X and Y axes are
            // added by hand.
            myTelemetryEPMGear = AddChart(detail);
            myTelemetryEPMGear.AxisX.Add(new Axis());
            myTelemetryEPMGear.AxisY.Add(new Axis());
            // Each corner has two labels followed by its histogram chart, in the order FL, FR, RL,
            // RR.
            lb_hist_lo_Rebound_FL = AddLabel(detail);
            lb_hist_lo_Bump_FL = AddLabel(detail);
            myHistogrammFL = AddChart(detail, nameof(SeriesCollectionHistogramFL));
            lb_hist_lo_Rebound_FR = AddLabel(detail);
            lb_hist_lo_Bump_FR = AddLabel(detail);
            myHistogrammFR = AddChart(detail, nameof(SeriesCollectionHistogramFR));
            lb_hist_lo_Rebound_RL = AddLabel(detail);
            lb_hist_lo_Bump_RL = AddLabel(detail);
            myHistogrammRL = AddChart(detail, nameof(SeriesCollectionHistogramRL));
            lb_hist_lo_Rebound_RR = AddLabel(detail);
            lb_hist_lo_Bump_RR = AddLabel(detail);
            myHistogrammRR = AddChart(detail, nameof(SeriesCollectionHistogramRR));
            cmd_TelemetryScenario3 = AddCombo(detail, Cmd_TelemetryScenario3, Cmd_TelemetryScenario3_SelectionChanged);
            // myTelemetry3 gets one plain Y axis and the same shared mouse handlers as
            // myTelemetry1, with its own enter and leave handlers.
            myTelemetry3 = AddChart(detail, nameof(SeriesCollectionTelemetry3));
            myTelemetry3.AxisY.Add(new Axis());
            WireTelemetryChart(myTelemetry3, myTelemetry3_MouseEnter, myTelemetry3_MouseLeave);
            myTDA = Place(detail, new Canvas());
        }

        /// <summary>
        /// Builds the career page: session info labels, a history DataGrid with a context menu, and
        /// a chart with a selection combo and a refresh button.
        /// </summary>
        private void BuildCareerTab()
        {
            tb_career = new TabItem { Header = "Career" };
            Panel page = AddPage(tb_career, tb_career_PreviewMouseDown);

            Panel session = AddGroup(page, grSessionInfo = new GroupBox { Header = "Session Info" });
            lb_seasonId = AddLabel(session);
            lb_weekendId = AddLabel(session);
            lb_sessionId = AddLabel(session);
            lb_aiDiff = AddLabel(session);
            lb_kmDriven = AddLabel(session);
            lb_Pole = AddLabel(session);
            lb_AvgQualPos = AddLabel(session);
            lb_Q3Achieved = AddLabel(session);
            lb_StartReaction = AddLabel(session);
            lb_Wins = AddLabel(session);
            lb_Podiums = AddLabel(session);
            lb_AvgRacePos = AddLabel(session);
            lb_BestResult = AddLabel(session);
            lb_FastestLaps = AddLabel(session);
            lb_Overtakes = AddLabel(session);
            lb_Starts = AddLabel(session);
            lb_DnF = AddLabel(session);
            lb_Retirements = AddLabel(session);
            lb_Disqualifications = AddLabel(session);
            lb_PenSum = AddLabel(session);
            lb_LeadershipDistance = AddLabel(session);
            lb_LeadershipLaps = AddLabel(session);
            lb_Points = AddLabel(session);
            lb_LapsDriven = AddLabel(session);

            Panel history = AddGroup(page, grSessionHistory = new GroupBox { Header = "Session History" });
            LstCareerHistory = Place(history, new DataGrid());
            // SelectionChanged on the DataGrid also bubbles on to tab_info, as described there.
            LstCareerHistory.SelectionChanged += lst_careerHistory_SelectionChanged;
            // The context menu is filled before it is assigned. Items appear in the order added,
            // Show All first and Delete Entry last, and each item's handler receives that MenuItem
            // as sender.
            ContextMenu historyMenu = new ContextMenu();
            AddMenuItem(historyMenu, "Show All", MenuItem_ShowAll);
            AddMenuItem(historyMenu, "Show Weekend", MenuItem_ShowWeekend);
            AddMenuItem(historyMenu, "Show Season", MenuItem_ShowSeason);
            AddMenuItem(historyMenu, "Save Season", MenuItem_SaveSeason);
            AddMenuItem(historyMenu, "Show Track", MenuItem_ShowTrack);
            AddMenuItem(historyMenu, "Delete Entry", MenuItem_DeleteEntry);
            LstCareerHistory.ContextMenu = historyMenu;

            Panel chart = AddGroup(page, grEngineWear = new GroupBox { Header = "Engine Wear" });
            chart_CareerHistory = AddChart(chart, nameof(SeriesCollectionCareerHistory));
            cmb_CareerSessionId = AddCombo(chart, cmb_CareerSeasonID_Loaded, cmb_CareerSessionId_SelectionChanged);
            btnUpdate = AddButton(chart, ButtonRefresh_Click);
            btnUpdate.Content = "Refresh";
        }

        /// <summary>
        /// Builds the statistic page: a top speed ranking list, a session settings group with best
        /// times, and an engineer radio list.
        /// </summary>
        private void BuildStatisticTab()
        {
            tab_Statistic = new TabItem { Header = "Statistic" };
            Panel page = AddPage(tab_Statistic, tab_Statistic_PreviewMouseDown);

            Panel rank = AddGroup(page, grTopSpeedRank = new GroupBox { Header = "Top Speed Ranking" });
            lst_raceStatsTab = Place(rank, new ListView());
            // The speed column has a header object with its own Click handler. Replacing the header
            // with a plain string would remove that handler.
            GridViewColumnHeader header = new GridViewColumnHeader { Content = "Top Speed" };
            header.Click += lvUsersColumnHeader_Click;
            GridView statsView = new GridView();
            // DisplayMemberBinding shows each cell as the bound value's text. Binding paths must
            // match property names exactly, so the row type needs DriverPos, DriverName and
            // topSpeed, the last with a lower case first letter.
            statsView.Columns.Add(new GridViewColumn { Header = "Pos", DisplayMemberBinding = new Binding("DriverPos") });
            statsView.Columns.Add(new GridViewColumn { Header = "Driver", DisplayMemberBinding = new Binding("DriverName") });
            statsView.Columns.Add(new GridViewColumn { Header = header, DisplayMemberBinding = new Binding("topSpeed") });
            lst_raceStatsTab.View = statsView;

            Panel settings = AddGroup(page, grSessionSettings = new GroupBox { Header = "Session Settings" });
            lbTyreTemperatureModel = AddLabel(settings);
            lbRecoveryMode = AddLabel(settings);
            lbSurfaceType = AddLabel(settings);
            lbLowFuelMode = AddLabel(settings);
            lbUnsafePitRelease2 = AddLabel(settings);
            lbPitLaneTyreSim = AddLabel(settings);
            lbCarDamage = AddLabel(settings);
            lbCarDamageRate = AddLabel(settings);
            lbCollisions = AddLabel(settings);
            lbCollisionsOffForFirstLapOnly = AddLabel(settings);
            lbUnsafePitRelease = AddLabel(settings);
            lbParcFerme = AddLabel(settings);
            lbPitLaneTyreSim2 = AddLabel(settings);
            lbCornerCuttingStringency = AddLabel(settings);
            lbFormationLap = AddLabel(settings);
            lbLicenceLevelSolo = AddLabel(settings);
            lbLicenceLevelMP = AddLabel(settings);
            lbRaceStarts = AddLabel(settings);
            lb_m_sessionTimeLeftStatistics = AddLabel(settings);
            // The best lap row has three value labels: lap, time and driver. Each best sector row
            // has two: time and driver.
            lbStatSession = Place(settings, new Label { Content = "Session" });
            lbStatBestLapTime = Place(settings, new Label { Content = "Best Lap" });
            lb_bestLapTimeLap = AddLabel(settings);
            lb_bestLapTime = AddLabel(settings);
            lb_bestLapTimeDriver = AddLabel(settings);
            lbStatBestS1 = Place(settings, new Label { Content = "Best Sector 1" });
            lb_S1_VeryBest = AddLabel(settings);
            lb_S1_VeryBestDriver = AddLabel(settings);
            lbStatBestS2 = Place(settings, new Label { Content = "Best Sector 2" });
            lb_S2_VeryBest = AddLabel(settings);
            lb_S2_VeryBestDriver = AddLabel(settings);
            lbStatBestS3 = Place(settings, new Label { Content = "Best Sector 3" });
            lb_S3_VeryBest = AddLabel(settings);
            lb_S3_VeryBestDriver = AddLabel(settings);
            lbStatSessionPersonalBest = Place(settings, new Label { Content = "Personal Best" });
            lb_PersonalBestSession = Place(settings, new Label { Content = "Personal Best (Session)" });
            // The session personal best has a value and a difference for the lap and for each
            // sector. The history personal best and friend best rows that follow have a value per
            // lap and sector only.
            lb_YourBestLapTime = AddLabel(settings);
            lb_PersonalTimeDiff = AddLabel(settings);
            lb_S1_YourVeryBest = AddLabel(settings);
            lb_S1_YourVeryBestDiff = AddLabel(settings);
            lb_S2_YourVeryBest = AddLabel(settings);
            lb_S2_YourVeryBestDiff = AddLabel(settings);
            lb_S3_YourVeryBest = AddLabel(settings);
            lb_S3_YourVeryBestDiff = AddLabel(settings);
            lbStatHistory = Place(settings, new Label { Content = "History" });
            lbStatHistoryPersonalBest = Place(settings, new Label { Content = "Personal Best" });
            lb_PersonalBest = AddLabel(settings);
            lb_HYourBestLapTime = AddLabel(settings);
            lb_S1_HYourVeryBest = AddLabel(settings);
            lb_S2_HYourVeryBest = AddLabel(settings);
            lb_S3_HYourVeryBest = AddLabel(settings);
            lbHistoryFriendBest = Place(settings, new Label { Content = "Friend Best" });
            lb_FriendBest = AddLabel(settings);
            lb_FriendBestLapTime = AddLabel(settings);
            lb_S1_FriendVeryBest = AddLabel(settings);
            lb_S2_FriendVeryBest = AddLabel(settings);
            lb_S3_FriendVeryBest = AddLabel(settings);

            Panel radio = AddGroup(page, grEngineRadio = new GroupBox { Header = "Engineer Radio" });
            lb_engineerMsg = Place(radio, new ListBox());
        }

        /// <summary>
        /// Builds the race prep page: two weather forecast groups, race start control, race
        /// preparation, and the pit stop strategy group with its stint editors and inputs.
        /// </summary>
        private void BuildRacePrepTab()
        {
            tb_racePrep = new TabItem { Header = "RacePrep" };
            Panel page = AddPage(tb_racePrep, tb_racePrep_PreviewMouseDown);
            // The tab has a PreviewMouseDown handler from AddPage and a MouseDown handler. For one
            // press, the tunnelling preview handler runs before the bubbling MouseDown handler.
            tb_racePrep.MouseDown += tb_racePrep_MouseDown;

            // Captions come from MainWindow.langOptionsTabWindowRacePrep, indexed by text row and
            // MainWindow.pLanguage. The string is copied once, so changing pLanguage later leaves
            // these captions unchanged. Row 0 heads this group and also captions the forecast
            // button, row 1 heads the second group, and row 7 supplies the unit in the fuel
            // consumption caption.
            Panel weather = AddGroup(page, gr_WeatherInfo = new GroupBox { Header = MainWindow.langOptionsTabWindowRacePrep[0, MainWindow.pLanguage] });
            myRacePrepWeatherInfo1 = AddChart(weather, nameof(SeriesCollectionRacePrepWeatherInfo1));
            myRacePrepWeatherInfo2 = AddChart(weather, nameof(SeriesCollectionRacePrepWeatherInfo2));
            // Each forecast group has nine icons, numbered 0 to 8.
            iconRaceWeather0 = AddIcon(weather);
            iconRaceWeather1 = AddIcon(weather);
            iconRaceWeather2 = AddIcon(weather);
            iconRaceWeather3 = AddIcon(weather);
            iconRaceWeather4 = AddIcon(weather);
            iconRaceWeather5 = AddIcon(weather);
            iconRaceWeather6 = AddIcon(weather);
            iconRaceWeather7 = AddIcon(weather);
            iconRaceWeather8 = AddIcon(weather);

            Panel weather2 = AddGroup(page, gb_Weather2Info = new GroupBox { Header = MainWindow.langOptionsTabWindowRacePrep[1, MainWindow.pLanguage] });
            myRace2PrepWeatherInfo1 = AddChart(weather2, nameof(SeriesCollectionRace2PrepWeatherInfo1));
            myRace2PrepWeatherInfo2 = AddChart(weather2, nameof(SeriesCollectionRace2PrepWeatherInfo2));
            iconRace2Weather0 = AddIcon(weather2);
            iconRace2Weather1 = AddIcon(weather2);
            iconRace2Weather2 = AddIcon(weather2);
            iconRace2Weather3 = AddIcon(weather2);
            iconRace2Weather4 = AddIcon(weather2);
            iconRace2Weather5 = AddIcon(weather2);
            iconRace2Weather6 = AddIcon(weather2);
            iconRace2Weather7 = AddIcon(weather2);
            iconRace2Weather8 = AddIcon(weather2);

            Panel start = AddGroup(page, grRaceStartControl = new GroupBox { Header = "Race Start Control" });
            // Five ellipses in a row, stored as elControl1 to elControl5.
            elControl1 = Place(start, new Ellipse());
            elControl2 = Place(start, new Ellipse());
            elControl3 = Place(start, new Ellipse());
            elControl4 = Place(start, new Ellipse());
            elControl5 = Place(start, new Ellipse());
            lbRaceControlEpm = AddLabel(start);
            lbRacePrepReactionTime = Place(start, new Label { Content = "Reaction Time" });
            lbRaceControlReactionTime = AddLabel(start);
            lbRaceControlApp = AddLabel(start);
            lbRaceControlRpmMin = Place(start, new Label { Content = "Engine Speed Min (rpm)" });
            lbRaceControlRpmMax = Place(start, new Label { Content = "Engine Speed Max (rpm)" });
            lbRaceControlThrottleMin = Place(start, new Label { Content = "Throttle Min (%)" });
            lbRaceControlThrottleMax = Place(start, new Label { Content = "Throttle Max (%)" });
            lbRaceControlThrottle = Place(start, new Label { Content = "Throttle" });
            lbRaceControlEngineSpeed = Place(start, new Label { Content = "Engine Speed" });
            // The four limit boxes share one validation handler and have separate TextChanged
            // handlers. Six rectangles follow: current engine speed and throttle first, then min
            // and max for engine speed, then min and max for throttle.
            tbRaceControlEpmMin = AddNumberBox(start, NumberValidationTextBox, tbRaceControlEpmMin_TextChanged);
            tbRaceControlEpmMax = AddNumberBox(start, NumberValidationTextBox, tbRaceControlEpmMax_TextChanged);
            tbRaceControlAppMin = AddNumberBox(start, NumberValidationTextBox, tbRaceControlAppMin_TextChanged);
            tbRaceControlAppMax = AddNumberBox(start, NumberValidationTextBox, tbRaceControlAppMax_TextChanged);
            recRaceControlEpm = AddRect(start);
            recRaceControlApp = AddRect(start);
            recRaceControlEpmMin = AddRect(start);
            recRaceControlEpmMax = AddRect(start);
            recRaceControlAppMin = AddRect(start);
            recRaceControlAppMax = AddRect(start);

            Panel prep = AddGroup(page, GbxRacePreparation = new GroupBox { Header = "Race Preparation" });
            lbSessionLength = AddLabel(prep);
            lbAvgFuelCons = AddLabel(prep);
            lbFuelConsCalc = AddLabel(prep);
            lbWeekendAvgFuelCons = AddLabel(prep);
            lbWeekendFuelConsCalc = AddLabel(prep);
            lbAvgTyreWearSoft = AddLabel(prep);
            lbAvgTyreWearMedium = AddLabel(prep);
            lbAvgTyreWearHard = AddLabel(prep);
            lbAvgTyreWearSuperSoft = AddLabel(prep);
            lbAvgTyreWearInter = AddLabel(prep);
            lbAvgTyreWearWet = AddLabel(prep);
            BtnRaceWeatherForecast = AddButton(prep, BtnRaceWeatherForecast_Click);
            BtnRaceWeatherForecast.Content = MainWindow.langOptionsTabWindowRacePrep[0, MainWindow.pLanguage];
            BtnPitstopStrategy = AddButton(prep, BtnPitstopStrategy_Click);
            BtnPitstopStrategy.Content = "Pit Stop Strategy";

            Panel pit = AddGroup(page, GbxPitstop = new GroupBox { Header = "Pit Stop Strategy" });
            // The strategy chart's X axis gets two sections. Its Y axes are replaced by two new
            // axes, the first with one section, so a series scales on the first one unless its
            // ScalesYAt is 1.
            PitstopStrategyInfo = AddChart(pit, nameof(SeriesCollectionPitstopStrategyInfo));
            PitstopStrategyInfo.AxisX.Add(new Axis { Sections = { new AxisSection(), new AxisSection() } });
            PitstopStrategyInfo.AxisY = new AxesCollection { new Axis { Sections = { new AxisSection() } }, new Axis() };
            PitstopStrategyTyreWearInfo = AddChart(pit, nameof(SeriesCollectionPitstopStrategyTyreWearInfo));
            PitstopStrategyTyreWearInfo.AxisY.Add(new Axis());
            // Not bound to a series collection; its X and Y axes are added by hand.
            pitstopScenarioPlot = AddChart(pit);
            pitstopScenarioPlot.AxisX.Add(new Axis());
            pitstopScenarioPlot.AxisY.Add(new Axis());
            LbPitStrategyInfo1 = AddLabel(pit);
            LbRaceTimeComplete = AddLabel(pit);
            tb_dummy = Place(pit, new TextBox());

            lb_PrepStint1 = Place(pit, new Label { Content = "Stint 1" });
            lb_PrepStint1Range = AddLabel(pit);
            // Stint 1's end and tyre steps use unnamed rectangles whose MouseDown handler reacts
            // to any button. Its lap time steps use unnamed rectangles that react to the left
            // button only.
            AddRect(pit, button_stint1minus);
            tb_PrepStint1End = AddStintBox(pit, NumberValidationTextBox);
            // The stint 1 end box gets the shared pair from AddStintBox first and these two
            // handlers after. Handlers on one element run in the order they were added, so for a
            // key press or focus loss the shared handler runs before the stint 1 handler.
            tb_PrepStint1End.KeyDown += tb_PrepStint1End_KeyDown;
            tb_PrepStint1End.LostFocus += tb_PrepStint1End_LostFocus;
            AddRect(pit, button_stint1plus);
            AddRect(pit, button_stint1TyreMinus);
            img_PrepStint1 = AddImage(pit);
            AddRect(pit, button_stint1TyrePlus);
            lb_PrepStint1LapTime = Place(pit, new Label { Content = "Lap Time" });
            rc_stint1LapTimeMinus = AddIcon(pit);
            AddRect(pit).MouseLeftButtonDown += button_stint1TimeMinus;
            tb_PrepStint1LapTime = AddStintBox(pit, NumberDoubleValidationTextBox);
            rc_stint1LapTimePlus = AddIcon(pit);
            AddRect(pit).MouseLeftButtonDown += button_stint1TimePlus;
            lb_PrepStint1TyreWear = Place(pit, new Label { Content = "Tyre Wear (%/lap)" });
            tb_PrepStint1TyreWear = AddStintBox(pit, NumberDoubleValidationTextBox);
            // Stint 1 tyre wear adds LostFocus and TextChanged, stint 2 adds only TextChanged, and
            // stint 3 adds nothing beyond the shared pair.
            tb_PrepStint1TyreWear.LostFocus += tb_PrepStint1TyreWear_LostFocus;
            tb_PrepStint1TyreWear.TextChanged += tb_PrepStint1TyreWear_TextChanged;
            ic_StintClose = AddIcon(pit);
            // The close and add rectangles call button_deleteStint and button_addStint. The stint
            // 3 pair below uses the same two handlers, so each handler is raised from two
            // rectangles.
            rc_StintClose = AddRect(pit, button_deleteStint);
            ic_StintAdd = AddIcon(pit);
            rc_StintAdd = AddRect(pit, button_addStint);

            lb_PrepStint2 = Place(pit, new Label { Content = "Stint 2" });
            lb_PrepStint2Range = AddLabel(pit);
            ic_Stint2Minus = AddIcon(pit);
            rc_Stint2Minus = AddRect(pit, button_stint2minus);
            tb_PrepStint2End = AddStintBox(pit, NumberValidationTextBox);
            ic_Stint2Plus = AddIcon(pit);
            rc_Stint2Plus = AddRect(pit, button_stint2plus);
            lb_PrepStint2TyreWear = Place(pit, new Label { Content = "Tyre Wear (%/lap)" });
            tb_PrepStint2TyreWear = AddStintBox(pit, NumberDoubleValidationTextBox);
            tb_PrepStint2TyreWear.TextChanged += tb_PrepStint2TyreWear_TextChanged;
            ic_stint2TyreMinus = AddIcon(pit);
            rc_stint2TyreMinus = AddRect(pit, button_stint2TyreMinus);
            img_PrepStint2 = AddImage(pit);
            ic_stint2TyrePlus = AddIcon(pit);
            rc_stint2TyrePlus = AddRect(pit, button_stint2TyrePlus);
            lb_PrepStint2LapTime = Place(pit, new Label { Content = "Lap Time" });
            ic_stint2LapTimeMinus = AddIcon(pit);
            rc_stint2LapTimeMinus = AddRect(pit);
            // From stint 2 on, the lap time step rectangles are stored in fields, but they still
            // react to the left button only.
            rc_stint2LapTimeMinus.MouseLeftButtonDown += button_stint2TimeMinus;
            tb_PrepStint2LapTime = AddStintBox(pit, NumberDoubleValidationTextBox);
            ic_stint2LapTimePlus = AddIcon(pit);
            rc_stint2LapTimePlus = AddRect(pit);
            rc_stint2LapTimePlus.MouseLeftButtonDown += button_stint2TimePlus;
            ic_Stint3Close = AddIcon(pit);
            rc_Stint3Close = AddRect(pit, button_deleteStint);
            ic_Stint3Add = AddIcon(pit);
            rc_Stint3Add = AddRect(pit, button_addStint);

            lb_PrepStint3 = Place(pit, new Label { Content = "Stint 3" });
            lb_PrepStint3Range = AddLabel(pit);
            ic_Stint3Minus = AddIcon(pit);
            rc_Stint3Minus = AddRect(pit);
            tb_PrepStint3End = AddStintBox(pit, NumberValidationTextBox);
            ic_Stint3Plus = AddIcon(pit);
            rc_Stint3Plus = AddRect(pit);
            ic_stint3TyreMinus = AddIcon(pit);
            rc_stint3TyreMinus = AddRect(pit, button_stint3TyreMinus);
            img_PrepStint3 = AddImage(pit);
            ic_stint3TyrePlus = AddIcon(pit);
            rc_stint3TyrePlus = AddRect(pit, button_stint3TyrePlus);
            lb_PrepStint3LapTime = Place(pit, new Label { Content = "Lap Time" });
            ic_stint3LapTimeMinus = AddIcon(pit);
            rc_stint3LapTimeMinus = AddRect(pit);
            rc_stint3LapTimeMinus.MouseLeftButtonDown += button_stint3TimeMinus;
            tb_PrepStint3LapTime = AddStintBox(pit, NumberDoubleValidationTextBox);
            ic_stint3LapTimePlus = AddIcon(pit);
            rc_stint3LapTimePlus = AddRect(pit);
            rc_stint3LapTimePlus.MouseLeftButtonDown += button_stint3TimePlus;
            lb_PrepStint3TyreWear = Place(pit, new Label { Content = "Tyre Wear (%/lap)" });
            tb_PrepStint3TyreWear = AddStintBox(pit, NumberDoubleValidationTextBox);

            lb_RaceLength = Place(pit, new Label { Content = "Race Length (laps)" });
            // Built by hand so it gets its own TextChanged and not the shared stint pair.
            // tb_PrepRaceLap_KeyDown serves both KeyDown and LostFocus. To bind to both
            // KeyEventHandler and RoutedEventHandler, its second parameter must be of type
            // RoutedEventArgs or a base of it.
            tb_PrepRaceLength = Place(pit, new TextBox());
            tb_PrepRaceLength.PreviewTextInput += NumberValidationTextBox;
            tb_PrepRaceLength.KeyDown += tb_PrepRaceLap_KeyDown;
            tb_PrepRaceLength.LostFocus += tb_PrepRaceLap_KeyDown;
            tb_PrepRaceLength.TextChanged += tb_PrepRaceLength_TextChanged;
            lb_RacePitStopTime = Place(pit, new Label { Content = "Pit Stop Time (s)" });
            tb_RacePitStopTime = AddStintBox(pit, NumberValidationTextBox);
            lb_RaceFuelConsumption = Place(pit, new Label { Content = "Fuel Consumption (" + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage] + ")" });
            // Fuel consumption is wired like race length, but uses the decimal validation and its
            // own TextChanged handler.
            tb_RaceFuelConsumption = Place(pit, new TextBox());
            tb_RaceFuelConsumption.PreviewTextInput += NumberDoubleValidationTextBox;
            tb_RaceFuelConsumption.LostFocus += tb_PrepRaceLap_KeyDown;
            tb_RaceFuelConsumption.KeyDown += tb_PrepRaceLap_KeyDown;
            tb_RaceFuelConsumption.TextChanged += tb_RaceFuelConsumption_TextChanged;
            lb_RaceFuelLoadFactor = Place(pit, new Label { Content = "Fuel Load Factor" });
            tb_RaceFuelLoadFactor = AddStintBox(pit, NumberDoubleValidationTextBox);
            lb_RaceFuelLoadStart = Place(pit, new Label { Content = "Fuel Load at Start (kg)" });
            ic_rc_FuelLoadMinus = AddIcon(pit);
            rc_FuelLoadMinus = AddRect(pit);
            // Each fuel load rectangle has separate right and left button handlers, so a right
            // click and a left click on the same rectangle can do different things.
            rc_FuelLoadMinus.MouseRightButtonDown += buttonRight_FuelLoadMinus;
            rc_FuelLoadMinus.MouseLeftButtonDown += button_FuelLoadMinus;
            tb_RaceFuelLoadStart = AddStintBox(pit, NumberDoubleValidationTextBox);
            ic_FuelLoadPlus = AddIcon(pit);
            rc_FuelLoadPlus = AddRect(pit);
            rc_FuelLoadPlus.MouseRightButtonDown += buttonRight_FuelLoadPlus;
            rc_FuelLoadPlus.MouseLeftButtonDown += button_FuelLoadPlus;
            lb_RainSectionBegin = Place(pit, new Label { Content = "Rain Section Begin (%)" });
            tb_RainSectionBegin = AddStintBox(pit, NumberValidationTextBox);
            lb_RainSectionEnd = Place(pit, new Label { Content = "Rain Section End (%)" });
            tb_RainSectionEnd = AddStintBox(pit, NumberValidationTextBox);
            lb_TyreSectionBegin = Place(pit, new Label { Content = "Tyre Section Begin (%)" });
            tb_TyreSectionBegin = AddStintBox(pit, NumberValidationTextBox);
            lb_TyreSectionEnd = Place(pit, new Label { Content = "Tyre Section End (%)" });
            tb_TyreSectionEnd = AddStintBox(pit, NumberValidationTextBox);
            DataGridTyreWear = Place(pit, new DataGrid());
            DataGridFuel = Place(pit, new DataGrid());
            ic_reload = AddIcon(pit);
            // Reload, import and save use AddRect's MouseDown, which reacts to any button. Export
            // instead gets separate right and left button handlers.
            rc_reload = AddRect(pit, TabRacePrep_RefreshButton_Click);
            ic_import = AddIcon(pit);
            rc_import = AddRect(pit, TabRacePrep_ImportSession_Click);
            ic_export = AddIcon(pit);
            rc_export = AddRect(pit);
            rc_export.MouseRightButtonDown += TabRacePrep_ExportSession_RightButtonClick;
            rc_export.MouseLeftButtonDown += TabRacePrep_ExportSession_Click;
            ic_saveSettings = AddIcon(pit);
            rc_saveSettings = AddRect(pit, TabRacePrep_SaveSettings_Click);
            cmb_trackRacePrep = AddCombo(pit, cmb_track_Loaded, cmb_track_SelectionChanged);
            cmb_SessionLength = AddCombo(pit, cmb_SessionLength_Loaded, cmb_SessionLength_SelectionChanged);
            // The tyre history combo has two SelectionChanged handlers,
            // cmb_FormulaTypesSelectionChanged from AddCombo and then
            // cmb_TyreHistorySelectionChanged. Both run on each selection change, in that order.
            cmb_TyreHistory = AddCombo(pit, cmb_FormulaTypes_Loaded, cmb_FormulaTypesSelectionChanged);
            cmb_TyreHistory.SelectionChanged += cmb_TyreHistorySelectionChanged;
            cmd_PitstopScenario = AddCombo(pit, cmd_PitstopScenario_Loaded, cmd_PitstopScenario_SelectionChanged);
            // The regression order box accepts input through NumberValidationTextBox and reports
            // each change to tb_PolyRegressionOrder_TextChanged.
            tb_PolyRegressionOrder = AddNumberBox(pit, NumberValidationTextBox, tb_PolyRegressionOrder_TextChanged);
        }

        /// <summary>
        /// The benchmark page has no groups and no preview handler, so its labels, buttons and
        /// charts go straight onto the page's WrapPanel in call order.
        /// </summary>
        private void BuildBenchmarkTab()
        {
            tb_benchmark = new TabItem { Header = "Benchmark" };
            Panel page = AddPage(tb_benchmark, null);
            lb_benchmarkFile1 = AddLabel(page);
            lb_benchmarkFile2 = AddLabel(page);
            // The three buttons are not stored in fields; only their Click handlers refer to them.
            AddButton(page, Click_LoadBench1).Content = "Load Benchmark 1";
            AddButton(page, Click_LoadBench2).Content = "Load Benchmark 2";
            AddButton(page, Click_Clear).Content = "Clear";

            // For benchmarks 1 and 2, the GPU usage block has max, avg, min and a 95 label. The
            // power, CPU and FPS blocks have max, avg and min only. The temperature block has two
            // such sets, Temp and TempH. Each chart gets one plain Y axis.
            lb_b1GPUmax = AddLabel(page);
            lb_b1GPUavg = AddLabel(page);
            lb_b1GPUmin = AddLabel(page);
            lb_b1GPU95 = AddLabel(page);
            lb_b2GPUmax = AddLabel(page);
            lb_b2GPUavg = AddLabel(page);
            lb_b2GPUmin = AddLabel(page);
            lb_b2GPU95 = AddLabel(page);
            chart_GPUUsage = AddChart(page, nameof(SeriesCollectionGPUUsage));
            chart_GPUUsage.AxisY.Add(new Axis());

            lb_b1PowerMax = AddLabel(page);
            lb_b1PowerAvg = AddLabel(page);
            lb_b1PowerMin = AddLabel(page);
            lb_b2PowerMax = AddLabel(page);
            lb_b2PowerAvg = AddLabel(page);
            lb_b2PowerMin = AddLabel(page);
            chart_GPUPower = AddChart(page, nameof(SeriesCollectionGPUPower));
            chart_GPUPower.AxisY.Add(new Axis());

            lb_b1CPUMax = AddLabel(page);
            lb_b1CPUAvg = AddLabel(page);
            lb_b1CPUMin = AddLabel(page);
            lb_b2CPUMax = AddLabel(page);
            lb_b2CPUAvg = AddLabel(page);
            lb_b2CPUMin = AddLabel(page);
            chart_CPUUsage = AddChart(page, nameof(SeriesCollectionCPUUsage));
            chart_CPUUsage.AxisY.Add(new Axis());

            lb_b1FPSMax = AddLabel(page);
            lb_b1FPSAvg = AddLabel(page);
            lb_b1FPSMin = AddLabel(page);
            lb_b2FPSMax = AddLabel(page);
            lb_b2FPSAvg = AddLabel(page);
            lb_b2FPSMin = AddLabel(page);
            chart_FPS = AddChart(page, nameof(SeriesCollectionFPS));
            chart_FPS.AxisY.Add(new Axis());

            lb_b1TempMax = AddLabel(page);
            lb_b1TempAvg = AddLabel(page);
            lb_b1TempMin = AddLabel(page);
            lb_b2TempMax = AddLabel(page);
            lb_b2TempAvg = AddLabel(page);
            lb_b2TempMin = AddLabel(page);
            lb_b1TempHMax = AddLabel(page);
            lb_b1TempHAvg = AddLabel(page);
            lb_b1TempHMin = AddLabel(page);
            lb_b2TempHMax = AddLabel(page);
            lb_b2TempHAvg = AddLabel(page);
            lb_b2TempHMin = AddLabel(page);
            chart_TempFan = AddChart(page, nameof(SeriesCollectionTempFan));
            chart_TempFan.AxisY.Add(new Axis());
        }
    }
}
