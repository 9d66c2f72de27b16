using System.Windows;
using System.Windows.Input;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// In-game widget 4, legacy layout: an always-on-top window over a background whose opacity Preferences sets.
    /// </summary>
    public partial class Race4 : Window
    {
        public Race4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The widget is dragged into place; Preferences reads its Left and Top back into the settings.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
