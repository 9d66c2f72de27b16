using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow
    {
        /// <summary>
        /// Shows the tabs chosen in Options (Tab Window, available sessions) for the running
        /// session: the pTabR* ones in a race, the pTab* ones in any other session. A hidden tab
        /// that is selected gives way to the first one shown. Called by the once-a-second refresh.
        /// </summary>
        public void ShowSessionTabs()
        {
            bool race = LiveTiming.IsRace(MainWindow.m_sessionType);
            ShowTab(tb_strategy, race ? MainWindow.pTabRStrategy : MainWindow.pTabStrategy);
            ShowTab(tb_Track, race ? MainWindow.pTabRRaceTrack : MainWindow.pTabRaceTrack);
            ShowTab(tb_Best, race ? MainWindow.pTabRQBest : MainWindow.pTabQBest);
            ShowTab(tb_Timing, race ? MainWindow.pTabRRaceLive : MainWindow.pTabRaceLive);
            ShowTab(tb_vehicle, race ? MainWindow.pTabRVehicleStatus : MainWindow.pTabVehicleStatus);
            ShowTab(tb_Rival, race ? MainWindow.pTabRRival : MainWindow.pTabRival);
            ShowTab(tb_setup, race ? MainWindow.pTabRSetup : MainWindow.pTabSetup);
            ShowTab(tb_career, race ? MainWindow.pTabRCareer : MainWindow.pTabCareer);
            ShowTab(tab_Statistic, race ? MainWindow.pTabRStatistics : MainWindow.pTabStatistics);
            ShowTab(tb_racePrep, race ? MainWindow.pTabRRacePrep : MainWindow.pTabRacePrep);
            if (tab_info.SelectedItem is TabItem selected && selected.Visibility != Visibility.Visible)
                tab_info.SelectedItem = tab_info.Items.OfType<TabItem>().FirstOrDefault(t => t.Visibility == Visibility.Visible);
        }

        private static void ShowTab(TabItem tab, bool shown)
        {
            tab.Visibility = shown ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
