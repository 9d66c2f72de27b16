using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// In-game widget 3: an always-on-top window that Preferences shows, hides, places and sizes.
    /// </summary>
    public partial class Race3 : Window
    {
        public Race3()
        {
            InitializeComponent();
        }
    }
}
