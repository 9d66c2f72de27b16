/*
 * Keeps the window alive by hiding it instead of closing it, clearing MainWindow.pTab whenever it
 * hides, and fills its career labels from MainWindow's static state. The refresh button goes
 * through UpdateTab.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            MainWindow.pTab = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Hide instead of closing
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
            MainWindow.pTab = false; ;
        }

        private void Button_UpdateTopSpeed(object sender, RoutedEventArgs e)
        {
            UpdateTab();
        }

        public void UpdateTabCareer()
        {
            // Each label is a localized prefix (rows 4 to 8 of langOptionsTabWindowCareer, column
            // pLanguage) plus a space and the value.
            MainWindow.windowTab.lb_seasonId.Content = MainWindow.langOptionsTabWindowCareer[4, MainWindow.pLanguage] + " " + MainWindow.m_seasonLinkIdentifier.ToString();
            MainWindow.windowTab.lb_weekendId.Content = MainWindow.langOptionsTabWindowCareer[5, MainWindow.pLanguage] + " " + MainWindow.m_weekendLinkIdentifier.ToString();
            MainWindow.windowTab.lb_sessionId.Content = MainWindow.langOptionsTabWindowCareer[6, MainWindow.pLanguage] + " " + MainWindow.m_sessionLinkIdentifier.ToString();
            MainWindow.windowTab.lb_aiDiff.Content = MainWindow.langOptionsTabWindowCareer[7, MainWindow.pLanguage] + " " + MainWindow.m_aiDifficulty.ToString() + " %";
            // Dividing by 1000 and formatting "0.0" turns 12345 into "12.3 km".
            MainWindow.windowTab.lb_kmDriven.Content = MainWindow.langOptionsTabWindowCareer[8, MainWindow.pLanguage] + " " + (MainWindow.TT_DistanceDriven / 1000.0).ToString("0.0") + " km";
        }
    }
}
