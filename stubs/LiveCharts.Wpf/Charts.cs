// Stand-in for the LiveCharts.Wpf library (not served here): chart controls that hold their series and axes; they draw nothing.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using LiveCharts.Defaults;
using LiveCharts.Definitions.Series;
using LiveCharts.Helpers;

[assembly: XmlnsDefinition("http://lvcharts.net/wpf", "LiveCharts.Wpf")]

namespace LiveCharts.Wpf
{
    /// <summary>The shapes a series can mark its points with; None marks no point.</summary>
    public static class DefaultGeometries
    {
        public static readonly Geometry None = null;
        public static readonly Geometry Circle = Frozen(new EllipseGeometry(new Point(0.5, 0.5), 0.5, 0.5));
        public static readonly Geometry Diamond = Frozen(Geometry.Parse("M 0.5,0 L 1,0.5 L 0.5,1 L 0,0.5 Z"));

        private static Geometry Frozen(Geometry geometry)
        {
            geometry.Freeze();
            return geometry;
        }
    }

    /// <summary>What every series holds: its values, title, colours and the Y axis it uses.</summary>
    public abstract class Series : ISeriesView
    {
        public IChartValues Values { get; set; }
        public string Title { get; set; }
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }
        public double StrokeThickness { get; set; }
        public int ScalesYAt { get; set; }
    }

    /// <summary>Values joined by a line, each point marked by PointGeometry.</summary>
    public class LineSeries : Series
    {
        public Geometry PointGeometry { get; set; }
        public double PointGeometrySize { get; set; }
        public Brush PointForeground { get; set; }
        public double LineSmoothness { get; set; }
        public object ToolTip { get; set; }
    }

    /// <summary>Points with their own X and Y, each drawn as a mark between the two diameters.</summary>
    public class ScatterSeries : Series
    {
        public double MinPointShapeDiameter { get; set; }
        public double MaxPointShapeDiameter { get; set; }
    }

    /// <summary>One column per value.</summary>
    public class ColumnSeries : Series
    {
    }

    /// <summary>The axes of one chart side.</summary>
    public class AxesCollection : NoisyCollection<Axis>
    {
    }

    /// <summary>One chart axis; MinValue and MaxValue are NaN while the axis follows the values.</summary>
    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty LabelsProperty =
            DependencyProperty.Register(nameof(Labels), typeof(IList<string>), typeof(Axis));

        public static readonly DependencyProperty LabelFormatterProperty =
            DependencyProperty.Register(nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis));

        public string Title { get; set; }
        public AxisPosition Position { get; set; }
        public double MinValue { get; set; } = double.NaN;
        public double MaxValue { get; set; } = double.NaN;
        public Separator Separator { get; set; } = new Separator();
        public NoisyCollection<AxisSection> Sections { get; set; } = new NoisyCollection<AxisSection>();

        public IList<string> Labels
        {
            get => (IList<string>)GetValue(LabelsProperty);
            set => SetValue(LabelsProperty, value);
        }

        public Func<double, string> LabelFormatter
        {
            get => (Func<double, string>)GetValue(LabelFormatterProperty);
            set => SetValue(LabelFormatterProperty, value);
        }
    }

    /// <summary>The grid lines of an axis, one every Step.</summary>
    public class Separator
    {
        public double Step { get; set; }
        public double StrokeThickness { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    /// <summary>A band along an axis from Value over SectionWidth.</summary>
    public class AxisSection
    {
        public double Value { get; set; }
        public double SectionWidth { get; set; }
    }

    /// <summary>A chart with X and Y axes; it holds its series, axes, legend and tooltip but draws nothing.</summary>
    public class CartesianChart : Control
    {
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register(nameof(Series), typeof(SeriesCollection), typeof(CartesianChart));

        public SeriesCollection Series
        {
            get => (SeriesCollection)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public LegendLocation LegendLocation { get; set; }
        public AxesCollection AxisX { get; set; } = new AxesCollection();
        public AxesCollection AxisY { get; set; } = new AxesCollection();
        public bool DisableAnimations { get; set; }
        public UserControl ChartLegend { get; set; } = new UserControl();
        public UserControl DataTooltip { get; set; } = new UserControl();

        /// <summary>Asks the chart to redraw; the stand-in draws nothing, so there is nothing to redo.</summary>
        public void Update(bool restartView = false, bool force = false)
        {
        }

        /// <summary>
        /// Turns a position on the control into chart values. The whole control is the plot area;
        /// an axis without MinValue or MaxValue spans the values of its series (a plain value's X
        /// is its index).
        /// </summary>
        public Point ConvertToChartValues(Point screenPoint)
        {
            double x0 = double.MaxValue, x1 = double.MinValue, y0 = double.MaxValue, y1 = double.MinValue;
            foreach (ISeriesView series in Series ?? new SeriesCollection())
            {
                for (int i = 0; series.Values != null && i < series.Values.Count; i++)
                {
                    Point p = series.Values[i] switch
                    {
                        ObservablePoint o => new Point(o.X, o.Y),
                        ScatterPoint s => new Point(s.X, s.Y),
                        object v => new Point(i, Convert.ToDouble(v)),
                    };
                    x0 = Math.Min(x0, p.X);
                    x1 = Math.Max(x1, p.X);
                    if (series.ScalesYAt == 0)
                    {
                        y0 = Math.Min(y0, p.Y);
                        y1 = Math.Max(y1, p.Y);
                    }
                }
            }

            if (AxisX.Count > 0)
            {
                x0 = SetOr(AxisX[0].MinValue, x0);
                x1 = SetOr(AxisX[0].MaxValue, x1);
            }
            if (AxisY.Count > 0)
            {
                y0 = SetOr(AxisY[0].MinValue, y0);
                y1 = SetOr(AxisY[0].MaxValue, y1);
            }
            return new Point(x0 + screenPoint.X / ActualWidth * (x1 - x0), y1 - screenPoint.Y / ActualHeight * (y1 - y0));
        }

        private static double SetOr(double limit, double fromValues) => double.IsNaN(limit) ? fromValues : limit;
    }
}
