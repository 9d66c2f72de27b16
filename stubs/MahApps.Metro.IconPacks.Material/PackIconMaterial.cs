// Stand-in for the MahApps.Metro.IconPacks.Material library (not served here): the icon control the program uses.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.IconPacks
{
    /// <summary>The icons the program names.</summary>
    public enum PackIconMaterialKind
    {
        None,
    }

    /// <summary>An icon chosen by Kind.</summary>
    public class PackIconMaterial : Control
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register(nameof(Kind), typeof(PackIconMaterialKind), typeof(PackIconMaterial), new PropertyMetadata(PackIconMaterialKind.None));

        public PackIconMaterialKind Kind
        {
            get => (PackIconMaterialKind)GetValue(KindProperty);
            set => SetValue(KindProperty, value);
        }
    }
}
