using MaterialDesignThemes.Wpf;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The Strategy tab's live part, refreshed with UpdateTabTyre: the weather forecast (now and
    /// the session's coming samples, then the weekend's sessions and the race), the session info
    /// lines and the radio messages of the game's events.
    /// </summary>
    public partial class TabWindow
    {
        public void UpdateStrategyLive()
        {
            ShowMessages(MainWindow.radioMessages, lb_radioMsg, tb_strategy);
            PacketSessionData s = MainWindow.m_lastSession;
            if (s == null)
                return;
            int language = MainWindow.pLanguage;
            gb_WeatherInfo.Header = "Weather Forecast (" + MainWindow.langOptionsGeneralmWeather[s.m_forecastAccuracy == 0 ? 7 : 8, language] + ")";

            // Column 0 is now (the game's clock), columns 1..7 the session's coming samples.
            Label[] times = { lb_WeatherTimeCurrent, lb_WeatherTime1, lb_WeatherTime2, lb_WeatherTime3, lb_WeatherTime4, lb_WeatherTime5, lb_WeatherTime6, lb_WeatherTime7 };
            PackIcon[] icons = { iconWeather0, iconWeather1, iconWeather2, iconWeather3, iconWeather4, iconWeather5, iconWeather6, iconWeather7 };
            Label[] rain = { lb_WeatherAcc0, lb_WeatherAcc1, lb_WeatherAcc2, lb_WeatherAcc3, lb_WeatherAcc4, lb_WeatherAcc5, lb_WeatherAcc6, lb_WeatherAcc7 };
            Label[] temps = { lb_temp0, lb_temp1, lb_temp2, lb_temp3, lb_temp4, lb_temp5, lb_temp6, lb_temp7 };
            int rainNow = StrategyTexts.RainNow(s);
            times[0].Content = LapTimeFormat.TimeOfDay(s.m_timeOfDay);
            ShowWeather(icons[0], s.m_weather);
            rain[0].Content = rainNow < 0 ? "" : rainNow + " %";
            temps[0].Content = s.m_trackTemperature + " / " + s.m_airTemperature + " °C";
            WeatherForecastSample[] ahead = StrategyTexts.Ahead(s);
            for (int i = 1; i < 8; i++)
            {
                bool known = i <= ahead.Length;
                WeatherForecastSample w = known ? ahead[i - 1] : default;
                times[i].Content = known ? "+" + w.m_timeOffset + " min" : "";
                ShowWeather(icons[i], known ? w.m_weather : (byte?)null);
                rain[i].Content = known ? w.m_rainPercentage + " %" : "";
                temps[i].Content = known ? w.m_trackTemperature + " / " + w.m_airTemperature + " °C" : "";
            }

            // The weekend: four sessions of three samples each, then the race with nine.
            var weekend = StrategyTexts.WeekendForecast(s);
            Label[] headers = { lb_WeatherSession, lb_WeatherSession2, lb_WeatherSession3, lb_WeatherSession4 };
            PackIcon[] sessionIcons = { iconWeather8, iconWeather9, iconWeather10, iconWeather11, iconWeather12, iconWeather13, iconWeather14, iconWeather15, iconWeather16, iconWeather17, iconWeather18, iconWeather19 };
            for (int k = 0; k < 4; k++)
            {
                bool known = k < weekend.sessions.Count;
                headers[k].Content = known ? StrategyTexts.Pick(MainWindow.mSession4, weekend.sessions[k].session) : "";
                for (int j = 0; j < 3; j++)
                    ShowWeather(sessionIcons[3 * k + j], known && j < weekend.sessions[k].samples.Length ? weekend.sessions[k].samples[j].m_weather : (byte?)null);
            }
            PackIcon[] raceIcons = { iconWeather20, iconWeather21, iconWeather22, iconWeather23, iconWeather24, iconWeather25, iconWeather26, iconWeather27, iconWeather28 };
            LbWeatherSessionRace.Content = weekend.race.Length > 0 ? MainWindow.mSession4[15] : "";
            for (int j = 0; j < 9; j++)
                ShowWeather(raceIcons[j], j < weekend.race.Length ? weekend.race[j].m_weather : (byte?)null);

            bool track = s.m_trackId >= 0 && s.m_trackId < MainWindow.trackInformation.GetLength(0);
            lb_Tab0Info1.Content = "Track: " + (track ? MainWindow.trackInformation[s.m_trackId, 1] + ", " + MainWindow.trackInformation[s.m_trackId, 2] : "unknown");
            lb_Tab0Info2.Content = "Session: " + StrategyTexts.Pick(MainWindow.mSession3, s.m_sessionType) + " - " + StrategyTexts.Pick(MainWindow.mSessionEra, s.m_formula);
            lb_Tab0Info3.Content = "Time remaining: " + MainWindow.timeRemaining(s.m_sessionTimeLeft) + " / " + MainWindow.timeRemaining(s.m_sessionDuration);
            lb_Tab0Info4.Content = "Laps: " + s.m_totalLaps + " of " + (s.m_trackLength / 1000.0).ToString("0.000") + " km";
            lb_Tab0Info5.Content = "Pit speed limit: " + s.m_pitSpeedLimit + " km/h";
            lb_Tab0Info6.Content = "Game mode: " + StrategyTexts.Pick(StrategyTexts.GameModes, s.m_gameMode);
            lb_Tab0Info7.Content = "Rule set: " + StrategyTexts.Pick(StrategyTexts.RuleSets, s.m_ruleSet);
            lb_Tab0Info8.Content = "Session length: " + StrategyTexts.Pick(MainWindow.mSessionLength, s.m_sessionLength);
            lb_Tab0Info9.Content = "AI difficulty: " + s.m_aiDifficulty + " - " + (s.m_networkGame == 1 ? "online" : "offline");
        }

        /// <summary>
        /// The weather's icon, hidden where there is no sample.
        /// </summary>
        private static void ShowWeather(PackIcon icon, byte? weather)
        {
            icon.Visibility = weather.HasValue ? Visibility.Visible : Visibility.Hidden;
            if (weather.HasValue)
                icon.Kind = MainWindow.weatherSelect(weather.Value);
        }

        /// <summary>
        /// Moves the waiting messages into the list; while the list's tab is shown it scrolls to
        /// the newest, as the top speed source messages do.
        /// </summary>
        private void ShowMessages(ConcurrentQueue<string> messages, ListBox list, TabItem tab)
        {
            bool added = false;
            while (messages.TryDequeue(out string text))
            {
                list.Items.Add(text);
                added = true;
            }
            if (added && tab_info.SelectedItem == tab)
            {
                list.SelectedIndex = list.Items.Count - 1;
                list.ScrollIntoView(list.SelectedItem);
            }
        }
    }
}
