// Stand-in for the MaterialDesignThemes.Wpf library (not served here): the controls the program's XAML and code use.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>The icons the program names.</summary>
    public enum PackIconKind
    {
        None,
        ArrowLeftBold,
        ArrowRightBold,
        CarTireAlert,
        ChevronLeft,
        ChevronRight,
        Close,
        HelpCircleOutline,
        Star,
        Thermometer,
        TrendingDown,
        TrendingNeutral,
        TrendingUp,
        WeatherSunny,
        WeatherPartlyCloudy,
        WeatherCloudy,
        WeatherRainy,
        WeatherPouring,
        WeatherLightningRainy,
    }

    /// <summary>An icon chosen by Kind.</summary>
    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register(nameof(Kind), typeof(PackIconKind), typeof(PackIcon), new PropertyMetadata(PackIconKind.None));

        public PackIconKind Kind
        {
            get => (PackIconKind)GetValue(KindProperty);
            set => SetValue(KindProperty, value);
        }
    }

    /// <summary>A colour chooser holding the chosen Color.</summary>
    public class ColorPicker : Control
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register(nameof(Color), typeof(Color), typeof(ColorPicker), new PropertyMetadata(Colors.Black));

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }
}
