// Stand-in for the MahApps.Metro.IconPacks.Material library (not served here): the icon control the program uses.
using System.Windows.Controls;

namespace MahApps.Metro.IconPacks
{
    /// <summary>An icon of the Material set; the program only places it and sets no Kind.</summary>
    public class PackIconMaterial : Control
    {
    }
}
