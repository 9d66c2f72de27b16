using System.Windows;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The main window: holds the program's shared state in static members and opens the other windows.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
