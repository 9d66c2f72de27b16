using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using static TeamTelemetry_F1_2023.VehicleLive;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The Vehicle tab's refresh (displayTabCycle 4): the player car's live values through the
    /// views' shared VehicleView, and what only this tab shows (power, ERS bars, weekend bests,
    /// compound wear, driving figures against the field, driver, charts).
    /// </summary>
    public partial class TabWindow
    {
        private const double BarWidth = 150;
        private VehicleElements vehicleElements;
        private ulong? vehicleChartSession;
        private int vehicleChartLaps = -1;
        private int vehicleFuelTrack = -1;
        private readonly byte[] bestTyreShown = new byte[19];

        /// <summary>
        /// The rectangles and wing shapes of the tab show their state by colour only; the
        /// layout made in code gives them no size, so each gets a small one here (bars get
        /// their width from the refresh).
        /// </summary>
        private static void SizeVehicleShapes(Panel panel)
        {
            foreach (UIElement element in panel.Children)
            {
                if (element is Rectangle rect)
                    rect.Width = rect.Height = 16;
                else if (element is Polygon wing)
                    wing.Points = PointCollection.Parse("0,0 40,0 40,16 10,16");
                else if (element is GroupBox group && group.Content is Panel inner)
                    SizeVehicleShapes(inner);
            }
        }

        private VehicleElements VehicleTabElements() => new VehicleElements
        {
            Ers = rec_ERS, ErsText = lb_ERS, FuelMix = rec_FuelMix, FuelMixText = lb_FuelMix, Pit = rec_Pit, PitText = lb_Pit,
            Drs = rec_DRS, DrsText = lb_DRS, TrackStatus = rec_TrackStatus, TrackStatusText = lb_TrackStatus, DeltaSc = lb_deltaSC,
            FrontLeftWing = rec_FLW_Damage, FrontLeftWingText = lb_FLW_Damage, FrontRightWing = rec_FRW_Damage, FrontRightWingText = lb_FRW_Damage,
            RearWing = rec_RW_Damage, RearWingText = lb_RW_Damage, Engine = rec_ICE_Damage, EngineText = lb_ICE_Damage,
            Gearbox = rec_Gearbox_Damage, GearboxText = lb_GB_Damage, Floor = lb_FloorDamage, Diffuser = lb_DiffuserDamage, Sidepod = lb_SidepodDamage,
            EngineTemp = lb_EngineTemp, Track = lb_Track, Weather = lb_WeatherVehicleStatus, AirTemp = lb_AirTemp, TrackTemp = lb_TrackTemp,
            AirTrend = ic_AirDir, TrackTrend = ic_TrackDir,
            Fuel = lb_Fuel, ExtraFuel = lb_ExtraFuel, FuelLastLap = lb_FuelLastLap, FuelAverage = lb_FuelAvg,
            TyreWear = lb_TyreWear, TyreWearLastLap = lb_TyreWearLastLap, TyreLapsToGo = lb_TyreLapsToGo,
            ErsHarvestMguk = lb_ERSMGUK, ErsHarvestMguh = lb_ERSMGUH, ErsDeployed = lb_ERSD, ErsStore = lb_ERSS,
            FullLoad = lb_FullLoad, Coasting = lb_Coasting, Steer = lb_KPE_Steer, TopSpeed = lb_topSpeed,
            Brake = new Shape[] { rec_FL_Brake, rec_FR_Brake, rec_RL_Brake, rec_RR_Brake },
            TyreWearBox = new Shape[] { rec_FL_TyreWear, rec_FR_TyreWear, rec_RL_TyreWear, rec_RR_TyreWear },
            TyreWearText = new ContentControl[] { lb_FL_tyreWear, lb_FR_tyreWear, lb_RL_tyreWear, lb_RR_tyreWear },
            TyreDamage = new[] { ic_FL_tyreDamage, ic_FR_tyreDamage, ic_RL_tyreDamage, ic_RR_tyreDamage },
            TempInnerIcon = new[] { ic_FL_tempInner, ic_FR_tempInner, ic_RL_tempInner, ic_RR_tempInner },
            TempInner = new ContentControl[] { lb_FL_tempInner, lb_FR_tempInner, lb_RL_tempInner, lb_RR_tempInner },
            TempOuterIcon = new[] { ic_FL_tempOuter, ic_FR_tempOuter, ic_RL_tempOuter, ic_RR_tempOuter },
            TempOuter = new ContentControl[] { lb_FL_tempOuter, lb_FR_tempOuter, lb_RL_tempOuter, lb_RR_tempOuter },
            TempBrakeIcon = new Control[] { ic_FL_tempBrake, ic_FR_tempBrake, ic_RL_tempBrake, ic_RR_tempBrake },
            TempBrake = new ContentControl[] { lb_FL_tempBrake, lb_FR_tempBrake, lb_RL_tempBrake, lb_RR_tempBrake },
            Pressure = new ContentControl[] { lb_FL_pressure, lb_FR_pressure, lb_RL_pressure, lb_RR_pressure },
            TyreTempAverageBox = new Shape[] { rec_lb_TyreTempFL, rec_lb_TyreTempFR, rec_lb_TyreTempRL, rec_lb_TyreTempRR },
            TyreTempAverage = new ContentControl[] { lb_FLAvg, lb_FRAvg, lb_RLAvg, lb_RRAvg },
            PowerUnit = new ContentControl[] { lb_ICEWear, lb_MGUKWear, lb_MGUHWear, lb_ESWear, lb_TCWear, lb_CEWear, lb_GbxWear },
            PowerUnitBox = new Shape[] { rec_lb_ICEWear, rec_lb_MGUKWear, rec_lb_MGUHWear, rec_lb_ESWear, rec_lb_TCWear, rec_lb_CEWear, rec_lb_GbxWear },
        };

        /// <summary>
        /// Refreshes the Vehicle tab from the receiver's data; called once a second while the
        /// tab is shown.
        /// </summary>
        public void UpdateTabVehicle()
        {
            vehicleElements ??= VehicleTabElements();
            VehicleView.Fill(vehicleElements, MainWindow.tyreThresTabWindow);
            int car = MainWindow.m_playerCarIndex, id = MainWindow.m_driverIdAbr[car];
            VehicleLive live = MainWindow.vehicleLive;

            // The threshold boxes show the thresholds set elsewhere while they are empty.
            if (tb_TyreWearThresTabWindow.Text == "" && MainWindow.tyreThresTabWindow > 0)
                tb_TyreWearThresTabWindow.Text = MainWindow.tyreThresTabWindow.ToString();
            if (tb_TyreLapThresTabWindow.Text == "" && MainWindow.tyreThresLapTabWindow > 0)
                tb_TyreLapThresTabWindow.Text = MainWindow.tyreThresLapTabWindow.ToString();

            PacketSessionData session = MainWindow.m_lastSession;
            string window = session == null || session.m_pitStopWindowIdealLap == 0 ? "-" : session.m_pitStopWindowIdealLap + " - " + session.m_pitStopWindowLatestLap;
            (int open, int close)? tyres = TyrePitWindow(live.Lap, VehicleView.LapsToGo(MainWindow.tyreThresTabWindow), MainWindow.tyreThresLapTabWindow);
            lb_PitStopWindow.Content = "Pit Window: Lap " + window + (tyres == null ? "" : ", Tyres: Lap " + tyres.Value.open + " - " + tyres.Value.close);

            if (session != null && session.m_trackId != vehicleFuelTrack && MainWindow.mTrack.TryGetValue(session.m_trackId, out string track))
            {
                vehicleFuelTrack = session.m_trackId;
                double average = MainWindow.TrackFuelConsumption(track);
                lb_AvrgFuelConsTrack.Content = MainWindow.langOptionsTabWindowRacePrep[6, MainWindow.pLanguage] + " (" + track + "): " + (double.IsNaN(average) ? "-" : average.ToString("0.00") + " " + MainWindow.langOptionsTabWindowRacePrep[7, MainWindow.pLanguage]);
            }

            if (MainWindow.m_lastCarStatus != null)
            {
                CarStatusData s = MainWindow.m_lastCarStatus.m_carStatusData[car];
                lb_PowerICE.Content = "ICE Power: " + (s.m_enginePowerICE / 1000).ToString("0") + " kW";
                lb_PowerMGUK.Content = "MGU-K Power: " + (s.m_enginePowerMGUK / 1000).ToString("0") + " kW";
                // The deployment allowed in a lap is 4 MJ.
                rec_lb_ERSUse.Width = BarWidth * Math.Min(1, s.m_ersDeployedThisLap / 4e6);
                rec_lb_ERSNotUsed.Width = BarWidth - rec_lb_ERSUse.Width;
                rec_lb_ERSUse.Fill = VehicleView.BrushOf(Level.Good);
                rec_lb_ERSNotUsed.Fill = VehicleView.BrushOf(Level.None);
            }
            lb_DistanceDriven.Content = MainWindow.langOptionsTabWindowCareer[8, MainWindow.pLanguage] + " " + (MainWindow.TT_DistanceDriven / 1000.0).ToString("0.0") + " km";

            UpdateVehicleBests(live);
            UpdateVehicleDriver(car, id);
            string wearPerLap = " " + MainWindow.langOptionsTabWindowVehicleStatus[58, MainWindow.pLanguage];
            (Label label, string name, int[] laps, double[] average)[] compounds =
            {
                (lb_Avrg_Soft, "Soft", MainWindow.data_tyreWearSoftLaps, MainWindow.data_tyreWearSoftAvrg),
                (lb_Avrg_Medium, "Medium", MainWindow.data_tyreWearMediumLaps, MainWindow.data_tyreWearMediumAvrg),
                (lb_Avrg_Hard, "Hard", MainWindow.data_tyreWearHardLaps, MainWindow.data_tyreWearHardAvrg),
                (lb_Avrg_Inter, "Inter", MainWindow.data_tyreWearInterLaps, MainWindow.data_tyreWearInterAvrg),
                (lb_Avrg_Wet, "Wet", MainWindow.data_tyreWearWetLaps, MainWindow.data_tyreWearWetAvrg),
                (lb_Avrg_SuperSoft, "Super Soft", MainWindow.data_tyreWearSuperSoftLaps, MainWindow.data_tyreWearSuperSoftAvrg),
            };
            foreach (var c in compounds)
                c.label.Content = c.name + ": " + (c.laps[car] == 0 ? "-" : c.average[car].ToString("0.00") + wearPerLap + " (" + c.laps[car] + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage] + ")");

            UpdateVehicleKpi(car);
            UpdateVehicleCharts(car, live);
        }

        /// <summary>
        /// The player's best lap of each session of the weekend, with the compound it was driven on.
        /// </summary>
        private void UpdateVehicleBests(VehicleLive live)
        {
            (Label label, Image tyre, int type)[] bests =
            {
                (lb_P1, img_BestTimeTyreP1, 1), (lb_P2, img_BestTimeTyreP2, 2), (lb_P3, img_BestTimeTyreP3, 3), (lb_Race, img_BestTimeTyreR, 15),
                (lb_Q1, img_BestTimeTyreQ1, 5), (lb_Q2, img_BestTimeTyreQ2, 6), (lb_Q3, img_BestTimeTyreQ3, 7), (lb_Race2, img_BestTimeTyreR2, 16),
            };
            foreach (var b in bests)
            {
                uint ms = live.WeekendBestMs[b.type];
                b.label.Content = MainWindow.mSession4[b.type] + ": " + (ms == 0 ? "-" : MainWindow.timeFormat(ms / 1000.0));
                byte tyre = live.WeekendBestTyre[b.type];
                if (tyre != bestTyreShown[b.type] && MainWindow.mTyreImg != null)
                {
                    bestTyreShown[b.type] = tyre;
                    b.tyre.Source = tyre == 0 || tyre >= MainWindow.mTyreImg.Length ? null : new BitmapImage(MainWindow.mTyreImg[tyre]);
                }
            }
        }

        private void UpdateVehicleDriver(int car, int id)
        {
            lb_DriverTeam.Content = "Team: " + MainWindow.TeamOf(car).Name;
            lb_DriverRaceNumber.Content = "Number: " + MainWindow.m_racenumber[id];
            lb_DriverStops.Content = "Stops: " + MainWindow.data_stops[car];
            lb_DriverWarnings.Content = "Warnings: " + MainWindow.data_numWarnings[id];
            lb_DriverPenalty.Content = "Penalty: " + MainWindow.data_timePena[id] + " s";
            lb_DriverPublic.Content = "Telemetry: " + MainWindow.mYourTelemetry[MainWindow.driverTelemetry[id] == 1 ? 1 : 0];
            if (MainWindow.m_lastParticipants != null)
                lb_DriverAI.Content = "Control: " + MainWindow.mAIcontrolled[MainWindow.m_lastParticipants.m_participants[car].m_aiControlled == 1 ? 1 : 0];
            if (MainWindow.m_lastLapData != null)
            {
                LapData l = MainWindow.m_lastLapData.m_lapData[car];
                lb_DriverStatus.Content = "Status: " + LiveTiming.DriverStatus(l.m_driverStatus, l.m_resultStatus, MainWindow.mResultStatus);
            }
        }

        /// <summary>
        /// Full load, coasting and steering travel of the player against the field: each car's
        /// figure averaged over its completed laps; the best car's (the most full load, the
        /// least coasting and steering), the field's average and the player's, as bars.
        /// </summary>
        private void UpdateVehicleKpi(int car)
        {
            PacketLapData lapData = MainWindow.m_lastLapData;
            if (lapData == null)
                return;
            int[] lapsDone = Enumerable.Range(0, Math.Min(MainWindow.m_numCars, 22)).Select(c => Math.Max(0, lapData.m_lapData[c].m_currentLapNum - 1)).ToArray();
            var figures = new (double[,] perLap, bool higherIsBetter, Label best, Label average, Label personal, Rectangle bestBar, Rectangle averageBar, Rectangle personalBar)[]
            {
                (MainWindow.data_fullLoad, true, lb_FullLoadBest, lb_FullLoadAvrg, lb_FullLoadPersonal, rec_FullLoadBest, rec_FullLoadAvrg, rec_FullLoadPersonal),
                (MainWindow.data_coasting, false, lb_CoastingBest, lb_CoastingAvrg, lb_CoastingPersonal, rec_CoastingBest, rec_CoastingAvrg, rec_CoastingPersonal),
                (MainWindow.data_KPIsteer, false, lb_KPISteerBest, lb_KPISteerAvrg, lb_KPISteerPersonal, rec_KPISteerBest, rec_KPISteerAvrg, rec_KPISteerPersonal),
            };
            int laps = 0;
            foreach (var f in figures)
            {
                var (best, average, personal, counted) = Kpi(f.perLap, lapsDone, car, f.higherIsBetter);
                laps = counted;
                double most = new[] { best, average, personal }.Where(v => !double.IsNaN(v)).DefaultIfEmpty(0).Max();
                foreach (var (label, bar, name, value) in new[] { (f.best, f.bestBar, "Best", best), (f.average, f.averageBar, "Average", average), (f.personal, f.personalBar, "Personal", personal) })
                {
                    label.Content = name + ": " + (double.IsNaN(value) ? "-" : value.ToString("0.0") + " %");
                    bar.Width = most > 0 && !double.IsNaN(value) ? BarWidth * value / most : 0;
                    bar.Fill = VehicleView.BrushOf(name == "Personal" ? Level.Good : Level.None);
                }
            }
            lb_DataCollected.Content = "Data Collected: " + laps + " " + MainWindow.langOptionsTabWindowVehicleStatus[57, MainWindow.pLanguage];
        }

        /// <summary>
        /// The charts: engine power (kW) and temperature follow the live values; tyre
        /// temperature (inner, averaged per lap and wheel), the worn most wheel's wear at each
        /// lap's end by compound and the fuel used per lap are redrawn when a lap completes.
        /// A new session clears them, the first refresh the constructor's sample values.
        /// </summary>
        private void UpdateVehicleCharts(int car, VehicleLive live)
        {
            int completed = Math.Max(0, live.Lap - 1);
            if (vehicleChartSession != MainWindow.m_sessionUID)
            {
                vehicleChartSession = MainWindow.m_sessionUID;
                vehicleChartLaps = -1;
                SeriesCollectionEnginePower[0].Values.Clear();
                SeriesCollectionEngineTemp[0].Values.Clear();
            }
            if (MainWindow.m_lastCarStatus != null)
            {
                CarStatusData s = MainWindow.m_lastCarStatus.m_carStatusData[car];
                VehicleView.Roll(SeriesCollectionEnginePower[0], (s.m_enginePowerICE + s.m_enginePowerMGUK) / 1000.0);
            }
            if (MainWindow.m_lastCarTelemetry != null)
                VehicleView.Roll(SeriesCollectionEngineTemp[0], MainWindow.m_lastCarTelemetry.m_carTelemetryData[car].m_engineTemperature);
            if (completed == vehicleChartLaps)
                return;
            vehicleChartLaps = completed;
            var laps = Enumerable.Range(1, completed).ToList();
            for (int i = 0; i < 4; i++)
                VehicleView.Refill(SeriesCollectionTyreTemp[i], laps.Select(n => live.TyreTempAverage(n, Wheels[i])));
            // The wear chart's series: Hard, Medium, Soft, SuperSoft, Inter, Wet.
            string[] series = { "Hard", "Medium", "Soft", "Super Soft", "Inter", "Wet" };
            for (int k = 0; k < series.Length; k++)
                VehicleView.Refill(SeriesCollectionTyreWear[k], laps.Where(n => live.Compound[n] < MainWindow.mTyreLong.Length && MainWindow.mTyreLong[live.Compound[n]] == series[k] && !double.IsNaN(live.WearAt(n))).Select(live.WearAt));
            VehicleView.Refill(SeriesCollectionFuel[0], laps.Select(live.FuelUsed).Where(f => !double.IsNaN(f)));
        }
    }
}
