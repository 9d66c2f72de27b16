// Stand-in for the LiveCharts core library (not served here): the value and series collections the program fills.
using System.Collections.ObjectModel;
using LiveCharts.Definitions.Series;
using LiveCharts.Helpers;

namespace LiveCharts
{
    /// <summary>Where a chart puts its legend.</summary>
    public enum LegendLocation
    {
        None,
        Bottom,
        Right,
    }

    /// <summary>Which side of the chart an axis stands on.</summary>
    public enum AxisPosition
    {
        LeftBottom,
        RightTop,
    }

    /// <summary>The values of one series, whatever their type.</summary>
    public interface IChartValues : System.Collections.IList
    {
    }

    /// <summary>The values of one series; it really holds them.</summary>
    public class ChartValues<T> : NoisyCollection<T>, IChartValues
    {
    }

    /// <summary>The series of one chart.</summary>
    public class SeriesCollection : NoisyCollection<ISeriesView>
    {
    }
}

namespace LiveCharts.Helpers
{
    /// <summary>A collection that tells its listeners when it changes.</summary>
    public class NoisyCollection<T> : ObservableCollection<T>
    {
    }
}

namespace LiveCharts.Definitions.Series
{
    /// <summary>One series of a chart: its values and the index of the Y axis it is drawn against.</summary>
    public interface ISeriesView
    {
        IChartValues Values { get; set; }
        int ScalesYAt { get; set; }
    }
}

namespace LiveCharts.Defaults
{
    /// <summary>A point with X and Y.</summary>
    public class ObservablePoint
    {
        public ObservablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>A point of a scatter series, with X and Y.</summary>
    public class ScatterPoint
    {
        public ScatterPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}
