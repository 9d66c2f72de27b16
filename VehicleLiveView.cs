using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using LiveCharts.Definitions.Series;
using MaterialDesignThemes.Wpf;
using static TeamTelemetry_F1_2023.VehicleLive;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The elements of one view of the player car's live values: the analysis window's Vehicle
    /// tab or the Vehicle Status window. An element the view does not have stays null. Wheel
    /// arrays are in the order FL, FR, RL, RR; the power unit arrays in the order ICE, MGU-K,
    /// MGU-H, energy store, turbocharger, control electronics, gearbox.
    /// </summary>
    public class VehicleElements
    {
        public Shape Ers, FuelMix, Pit, Drs, TrackStatus, FrontLeftWing, FrontRightWing, RearWing, Engine, Gearbox;
        public ContentControl ErsText, FuelMixText, PitText, DrsText, TrackStatusText, DeltaSc;
        public ContentControl FrontLeftWingText, FrontRightWingText, RearWingText, EngineText, GearboxText, Floor, Diffuser, Sidepod;
        public ContentControl EngineTemp, Track, Weather, AirTemp, TrackTemp;
        public PackIcon AirTrend, TrackTrend;
        public ContentControl Fuel, ExtraFuel, FuelLastLap, FuelAverage, TyreWear, TyreWearLastLap, TyreLapsToGo;
        public ContentControl ErsHarvestMguk, ErsHarvestMguh, ErsDeployed, ErsStore, FullLoad, Coasting, Steer, TopSpeed;
        public Shape[] Brake, TyreWearBox, TyreTempAverageBox, PowerUnitBox;
        public ContentControl[] TyreWearText, TempInner, TempOuter, TempBrake, Pressure, TyreTempAverage, PowerUnit;
        public PackIcon[] TyreDamage, TempInnerIcon, TempOuterIcon;
        public Control[] TempBrakeIcon;
    }

    /// <summary>
    /// Fills the elements of either view of the player car from the receiver's last packets and
    /// MainWindow.vehicleLive, with the same texts and colours. Every value waits for its packet:
    /// before it comes, the element keeps what it shows.
    /// </summary>
    public static class VehicleView
    {
        private static readonly Brush[] LevelBrushes = { Brushes.Gray, Brushes.CornflowerBlue, Brushes.Green, Brushes.Yellow, Brushes.Orange, Brushes.Red };
        private static readonly string[] PowerUnitNames = { "ICE", "MGU-K", "MGU-H", "ES", "TC", "CE", "Gearbox" };

        public static Brush BrushOf(Level level) => LevelBrushes[(int)level];

        public static void Set(ContentControl element, string text)
        {
            if (element != null)
                element.Content = text;
        }

        public static void Paint(Shape shape, Level level)
        {
            if (shape != null)
                shape.Fill = BrushOf(level);
        }

        private static void Tile(Shape shape, ContentControl text, (string text, Level level) tile)
        {
            Paint(shape, tile.level);
            Set(text, tile.text);
        }

        private static void Icon(Control icon, PackIconKind kind, Level level)
        {
            if (icon is PackIcon pack)
                pack.Kind = kind;
            if (icon != null)
                icon.Foreground = BrushOf(level);
        }

        private static void Temperature(Control icon, ContentControl text, double t, int min, int max)
        {
            Icon(icon, PackIconKind.Thermometer, TempLevel(t, min, max));
            Set(text, t.ToString("0") + " °C");
        }

        private static string Number(double value, string format, string unit) => double.IsNaN(value) ? "-" : value.ToString(format) + unit;

        /// <summary>
        /// Laps in the player's tyre stint before the most worn wheel reaches the wear
        /// threshold; -1 when not known.
        /// </summary>
        public static int LapsToGo(int wearThreshold)
        {
            PacketCarDamageData cd = MainWindow.m_lastCarDamage;
            double wear = cd == null ? double.NaN : cd.m_carDamageData[MainWindow.m_playerCarIndex].m_tyresWear.Max();
            return VehicleLive.LapsToGo(wear, MainWindow.vehicleLive.StintWearPerLap(), wearThreshold);
        }

        /// <summary>
        /// Fills the view's elements; wearThreshold is the view's tyre wear threshold (%).
        /// </summary>
        public static void Fill(VehicleElements e, int wearThreshold)
        {
            int car = MainWindow.m_playerCarIndex, lang = MainWindow.pLanguage;
            VehicleLive live = MainWindow.vehicleLive;
            string[,] text = MainWindow.langOptionsTabWindowVehicleStatus;
            PacketCarStatusData cs = MainWindow.m_lastCarStatus;
            PacketSessionData session = MainWindow.m_lastSession;
            CarStatusData status = cs?.m_carStatusData[car] ?? default;
            int compound = status.m_actualTyreCompound < MainWindow.mTyreCompoundThresMin.Length ? status.m_actualTyreCompound : 0;
            int min = MainWindow.mTyreCompoundThresMin[compound], max = MainWindow.mTyreCompoundThresMax[compound];

            if (cs != null)
            {
                Tile(e.Ers, e.ErsText, ErsTile(status.m_ersDeployMode));
                Tile(e.FuelMix, e.FuelMixText, (status.m_fuelMix < MainWindow.mFuelMix.Length ? MainWindow.mFuelMix[status.m_fuelMix] : "-", FuelMixLevel(status.m_fuelMix)));
                Set(e.ExtraFuel, "Extra Fuel: " + status.m_fuelRemainingLaps.ToString("+0.00;-0.00") + " " + text[57, lang]);
                Set(e.ErsHarvestMguk, "MGU-K Harvested: " + (status.m_ersHarvestedThisLapMGUK / 1e6).ToString("0.00") + " MJ");
                Set(e.ErsHarvestMguh, "MGU-H Harvested: " + (status.m_ersHarvestedThisLapMGUH / 1e6).ToString("0.00") + " MJ");
                Set(e.ErsDeployed, "ERS Deployed: " + (status.m_ersDeployedThisLap / 1e6).ToString("0.00") + " MJ");
                // The store holds 4 MJ: 40000 J are one percent, as the rival table counts.
                Set(e.ErsStore, "ERS Store: " + (status.m_ersStoreEnergy / 40000.0).ToString("0") + " %");
            }
            if (cs != null || session != null)
                Tile(e.TrackStatus, e.TrackStatusText, TrackTile(session?.m_safetyCarStatus ?? 0, cs == null ? (sbyte)-1 : status.m_vehicleFiaFlags));
            if (MainWindow.m_lastLapData != null)
            {
                LapData lap = MainWindow.m_lastLapData.m_lapData[car];
                Tile(e.Pit, e.PitText, PitTile(lap.m_pitStatus));
                Set(e.DeltaSc, "SC Delta: " + lap.m_safetyCarDelta.ToString("+0.000;-0.000") + " s");
            }
            if (MainWindow.m_lastCarTelemetry != null)
            {
                CarTelemetryData t = MainWindow.m_lastCarTelemetry.m_carTelemetryData[car];
                Tile(e.Drs, e.DrsText, DrsTile(t.m_drs, status.m_drsAllowed));
                for (int i = 0; i < 4; i++)
                {
                    int w = Wheels[i];
                    Temperature(e.TempInnerIcon?[i], e.TempInner?[i], t.m_tyresInnerTemperature[w], min, max);
                    Temperature(e.TempOuterIcon?[i], e.TempOuter?[i], t.m_tyresSurfaceTemperature[w], min, max);
                    Temperature(e.TempBrakeIcon?[i], e.TempBrake?[i], t.m_brakesTemperature[w], BrakeTempMin, BrakeTempMax);
                    Set(e.Pressure?[i], t.m_tyresPressure[w].ToString("0.0") + " psi");
                }
                Set(e.EngineTemp, "Engine Temperature: " + t.m_engineTemperature + " °C");
            }
            double wear = double.NaN;
            if (MainWindow.m_lastCarDamage != null)
            {
                CarDamageData d = MainWindow.m_lastCarDamage.m_carDamageData[car];
                wear = d.m_tyresWear.Max();
                Damage(e.FrontLeftWing, e.FrontLeftWingText, d.m_frontLeftWingDamage);
                Damage(e.FrontRightWing, e.FrontRightWingText, d.m_frontRightWingDamage);
                Damage(e.RearWing, e.RearWingText, d.m_rearWingDamage);
                Damage(e.Engine, e.EngineText, d.m_engineDamage);
                Damage(e.Gearbox, e.GearboxText, d.m_gearBoxDamage);
                Damage(null, e.Floor, d.m_floorDamage);
                Damage(null, e.Diffuser, d.m_diffuserDamage);
                Damage(null, e.Sidepod, d.m_sidepodDamage);
                for (int i = 0; i < 4; i++)
                {
                    int w = Wheels[i];
                    Paint(e.Brake?[i], WearLevel(d.m_brakesDamage[w]));
                    Paint(e.TyreWearBox?[i], WearLevel(d.m_tyresWear[w], wearThreshold));
                    Set(e.TyreWearText?[i], d.m_tyresWear[w].ToString("0.0") + " %");
                    Icon(e.TyreDamage?[i], PackIconKind.CarTireAlert, WearLevel(d.m_tyresDamage[w]));
                }
                byte[] powerUnit = { d.m_engineICEWear, d.m_engineMGUKWear, d.m_engineMGUHWear, d.m_engineESWear, d.m_engineTCWear, d.m_engineCEWear, d.m_gearBoxDamage };
                for (int k = 0; k < powerUnit.Length; k++)
                {
                    Set(e.PowerUnit?[k], PowerUnitNames[k] + ": " + powerUnit[k] + " %");
                    Paint(e.PowerUnitBox?[k], WearLevel(powerUnit[k]));
                }
                Set(e.TyreWear, "Tyre Wear: " + wear.ToString("0.0") + " %");
            }
            if (session != null)
            {
                Set(e.Track, text[102, lang] + ": " + (MainWindow.mTrack.TryGetValue(session.m_trackId, out string track) ? track : "-"));
                Set(e.Weather, text[104, lang] + ": " + (session.m_weather < 6 ? MainWindow.langOptionsGeneralmWeather[session.m_weather, lang] : "-"));
                Set(e.AirTemp, text[105, lang] + ": " + session.m_airTemperature + " °C");
                Set(e.TrackTemp, text[106, lang] + ": " + session.m_trackTemperature + " °C");
                Trend(e.AirTrend, VehicleLive.Trend(session, true));
                Trend(e.TrackTrend, VehicleLive.Trend(session, false));
            }

            int running = live.Lap;
            Set(e.Fuel, "Fuel: " + MainWindow.data_fuelAct[car].ToString("0.00") + " kg");
            Set(e.FuelLastLap, "Fuel Last Lap: " + Number(live.FuelUsed(running - 1), "0.00", " kg"));
            Set(e.FuelAverage, "Fuel Average: " + Number(live.FuelAverage(), "0.00", " " + MainWindow.langOptionsTabWindowRacePrep[7, lang]));
            Set(e.TyreWearLastLap, "Tyre Wear Last Lap: " + Number(live.WearOfLap(running - 1), "0.00", " " + text[58, lang]));
            int toGo = VehicleLive.LapsToGo(wear, live.StintWearPerLap(), wearThreshold);
            Set(e.TyreLapsToGo, "Tyre Laps to Go: " + (toGo < 0 ? "-" : toGo + " " + text[57, lang]));
            for (int i = 0; i < 4; i++)
            {
                double average = live.TyreTempAverage(running, Wheels[i]);
                Set(e.TyreTempAverage?[i], Number(average > 0 ? average : double.NaN, "0", " °C"));
                Paint(e.TyreTempAverageBox?[i], TempLevel(average, min, max));
            }
            // The driving figures of the last completed lap.
            int last = Math.Max(0, Math.Min(running - 1, MainWindow.data_fullLoad.GetLength(1) - 1));
            Set(e.FullLoad, "Full Load: " + MainWindow.data_fullLoad[car, last].ToString("0.0") + " %");
            Set(e.Coasting, "Coasting: " + MainWindow.data_coasting[car, last].ToString("0.0") + " %");
            Set(e.Steer, "Steering Travel: " + MainWindow.data_KPIsteer[car, last].ToString("0") + " %");
            Set(e.TopSpeed, text[114, lang] + ": " + MainWindow.m_car_topSpeed[car].ToString("0") + " km/h");
        }

        private static void Damage(Shape shape, ContentControl text, byte percent)
        {
            Paint(shape, WearLevel(percent));
            Set(text, percent + " %");
        }

        private static void Trend(PackIcon icon, int trend)
        {
            if (icon != null)
                icon.Kind = trend > 0 ? PackIconKind.TrendingUp : trend < 0 ? PackIconKind.TrendingDown : PackIconKind.TrendingNeutral;
        }

        /// <summary>
        /// Appends the value to a chart series that follows the live value, one point a
        /// refresh, keeping the last minute.
        /// </summary>
        public static void Roll(ISeriesView series, double value)
        {
            if (series.Values.Count >= 60)
                series.Values.RemoveAt(0);
            series.Values.Add(value);
        }

        /// <summary>
        /// Sets a chart series to the values, one a completed lap.
        /// </summary>
        public static void Refill(ISeriesView series, IEnumerable<double> values)
        {
            series.Values.Clear();
            foreach (double value in values)
                series.Values.Add(value);
        }
    }
}
