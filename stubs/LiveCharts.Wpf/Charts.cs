// Stand-in for the LiveCharts.Wpf library (not served here): chart controls that hold their series and axes; they draw nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://lvcharts.net/wpf", "LiveCharts.Wpf")]

namespace LiveCharts.Wpf
{
    /// <summary>The axes of one chart side.</summary>
    public class AxesCollection : ObservableCollection<Axis>
    {
    }

    /// <summary>One chart axis.</summary>
    public class Axis : FrameworkElement
    {
        public string Title { get; set; }
        public AxisPosition Position { get; set; }
        public IList<string> Labels { get; set; }
        public Func<double, string> LabelFormatter { get; set; }
    }

    /// <summary>The grid lines of an axis.</summary>
    public class Separator : FrameworkElement
    {
        public double Step { get; set; }
        public double StrokeThickness { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    /// <summary>A chart with X and Y axes; it holds its series and axes.</summary>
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
    }
}
