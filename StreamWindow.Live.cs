using MaterialDesignThemes.Wpf;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The stream window's live values of the player's car, set by the receiver's once-a-second
    /// refresh while the window is open (MainWindow.pStreamWindow).
    /// </summary>
    public partial class StreamWindow
    {
        private readonly StreamBattle battle = new StreamBattle();
        /// <summary>
        /// The gap trend whose battle animation runs: -1 Positive, 1 Negative, 0 none yet.
        /// </summary>
        private int battleTrendShown;

        public void UpdateLive()
        {
            int car = MainWindow.m_playerCarIndex, id = MainWindow.m_driverIdAbr[car];
            cir_wStream_DriverName.Content = lbDriverName.Content = MainWindow.CarName(car);
            lbTeamName.Content = MainWindow.TeamOf(car).Name;
            rec_W1TeamColor.Fill = MainWindow.TeamOf(car).Colour;
            lbPosNumber.Content = MainWindow.m_position[car];
            lbRaceNumber.Content = MainWindow.m_racenumber[id];
            MainWindow.SetImage(Im_Flag, MainWindow.mFlag[MainWindow.m_driverNation[id]]);

            Damage(rec_wStream_FLW_Damage, lb_wStream_FLW_Damage, MainWindow.data_frontWingDamageL[id]);
            Damage(rec_wStream_FRW_Damage, lb_wStream_FRW_Damage, MainWindow.data_frontWingDamageR[id]);
            if (MainWindow.m_lastCarDamage != null)
            {
                CarDamageData d = MainWindow.m_lastCarDamage.m_carDamageData[car];
                Wheel(rec_wStream_RL_TyreWear, lb_wStream_RL_tyreWear, rec_wStream_RL_Brake, d, 0);
                Wheel(rec_wStream_RR_TyreWear, lb_wStream_RR_tyreWear, rec_wStream_RR_Brake, d, 1);
                Wheel(rec_wStream_FL_TyreWear, lb_wStream_FL_tyreWear, rec_wStream_FL_Brake, d, 2);
                Wheel(rec_wStream_FR_TyreWear, lb_wStream_FR_tyreWear, rec_wStream_FR_Brake, d, 3);
            }
            if (MainWindow.m_lastCarStatus != null)
            {
                CarStatusData st = MainWindow.m_lastCarStatus.m_carStatusData[car];
                if (st.m_visualTyreCompound < MainWindow.mTyreLong.Length)
                {
                    lb_wStream_TyreType.Content = MainWindow.mTyreLong[st.m_visualTyreCompound];
                    MainWindow.SetImage(Im_wStream_TyreType, MainWindow.mTyreImg?[st.m_visualTyreCompound]);
                    MainWindow.SetImage(Im_Tyre, MainWindow.mTyreImg?[st.m_visualTyreCompound]);
                }
                lb_wStream_TyreLaps.Content = st.m_tyresAgeLaps;
            }

            PacketSessionData s = MainWindow.m_lastSession;
            if (s != null)
            {
                lb_wStream_Est.Content = "P" + s.m_pitStopRejoinPosition;
                wStream_iconWeather0.Kind = MainWindow.weatherSelect(s.m_weather);
                Temperature(wStream_currTempC, wStream_currTempF, s.m_airTemperature);
                Temperature(wStream_currTrackTempC, wStream_currTrackTempF, s.m_trackTemperature);
                PackIcon[] icons = { wStream_iconWeather1, wStream_iconWeather2, wStream_iconWeather3 };
                Label[] tempC = { wStream_tempC1, wStream_tempC2, wStream_tempC3 }, tempF = { wStream_tempF1, wStream_tempF2, wStream_tempF3 };
                WeatherForecastSample[] forecast = StreamBattle.Forecast(s, icons.Length);
                for (int k = 0; k < forecast.Length; k++)
                {
                    icons[k].Kind = MainWindow.weatherSelect(forecast[k].m_weather);
                    Temperature(tempC[k], tempF[k], forecast[k].m_airTemperature);
                }
            }

            // The battle: with the car ahead, or for the lead with the car behind.
            battle.Update(MainWindow.m_lastLapData, MainWindow.m_lastCarStatus, car);
            Opponent(battle.Ahead, cir_wStream_FrontTeam, cir_wStream_FrontFrontTyres, cir_wStream_FrontRearTyres);
            Opponent(battle.Behind, cir_wStream_RearTeam, cir_wStream_BehindFrontTyres, cir_wStream_BehindRearTyres);
            bool front = battle.Ahead >= 0, any = front || battle.Behind >= 0;
            lb_wStream_battleFor.Content = any ? "Battle for P" + (MainWindow.m_position[car] - (front ? 1 : 0)) : "";
            lb_wStream_intervalTime.Content = any ? MainWindow.timeFormatDeltaW1((front ? battle.Gap : battle.BehindGap) / 1000.0) : "";
            if (battle.Trend != 0 && battle.Trend != battleTrendShown)
            {
                // A shrinking gap draws the arrows together, a growing one apart.
                if (battle.Trend < 0)
                    BattleAnimPositive();
                else
                    BattleAnimNegative();
                battleTrendShown = battle.Trend;
            }
            if (battle.FrontDrs != ERSFrontOn)
            {
                if (battle.FrontDrs)
                    BattleAnimFrontDRS_On();
                else
                    BattleAnimFrontDRS_Off();
            }
            if (battle.BehindDrs != ERSBehindOn)
            {
                if (battle.BehindDrs)
                    BattleAnimBehindDRS_On();
                else
                    BattleAnimBehindDRS_Off();
            }
        }

        private static void Temperature(Label celsius, Label fahrenheit, int value)
        {
            celsius.Content = value + " °C";
            fahrenheit.Content = StreamBattle.Fahrenheit(value).ToString("0") + " °F";
        }

        /// <summary>
        /// Green at no damage or wear, yellow at half, red from 100 %.
        /// </summary>
        private static Brush DamageBrush(double percent)
        {
            double p = Math.Clamp(percent / 100, 0, 1);
            return new SolidColorBrush(Color.FromRgb((byte)(255 * Math.Min(1, 2 * p)), (byte)(255 * Math.Min(1, 2 - 2 * p)), 0));
        }

        private static void Damage(Shape shape, Label label, double percent)
        {
            shape.Fill = DamageBrush(percent);
            label.Content = percent.ToString("0") + " %";
        }

        /// <summary>
        /// One wheel (RL, RR, FL, FR = 0..3): tyre wear and brake damage.
        /// </summary>
        private static void Wheel(Shape tyre, Label wear, Shape brake, CarDamageData d, int wheel)
        {
            Damage(tyre, wear, d.m_tyresWear[wheel]);
            brake.Fill = DamageBrush(d.m_brakesDamage[wheel]);
        }

        /// <summary>
        /// The car ahead or behind: its team (name in the team's colour) and its tyre compound on
        /// the front and rear wheels; empty without such a car.
        /// </summary>
        private static void Opponent(int car, Label team, Shape frontTyres, Shape rearTyres)
        {
            int tyre = car < 0 ? 0 : MainWindow.m_tyreVisualCompound[car];
            team.Content = car < 0 ? "" : MainWindow.TeamOf(car).Name;
            team.Background = car < 0 ? Brushes.Transparent : MainWindow.TeamOf(car).Colour;
            frontTyres.Fill = rearTyres.Fill = car < 0 ? Brushes.Transparent : tyre < MainWindow.colorTyreBrushes.Length ? MainWindow.colorTyreBrushes[tyre] : Brushes.Gray;
        }
    }
}
