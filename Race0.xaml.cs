using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// In-game widget 0: an always-on-top window that Preferences shows, hides, places and sizes.
    /// </summary>
    public partial class Race0 : Window
    {
        public Race0()
        {
            InitializeComponent();
        }
    }
}
