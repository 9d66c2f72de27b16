using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// In-game widget 5: an always-on-top window that Preferences shows, hides, places and sizes.
    /// </summary>
    public partial class Race5 : Window
    {
        public Race5()
        {
            InitializeComponent();
        }
    }
}
