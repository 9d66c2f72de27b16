using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// In-game widget 2: an always-on-top window that Preferences shows, hides, places and sizes.
    /// </summary>
    public partial class Race2 : Window
    {
        public Race2()
        {
            InitializeComponent();
        }
    }
}
