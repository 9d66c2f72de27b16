using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Shapes;
using static TeamTelemetry_F1_2023.VehicleLive;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The Vehicle Status window's refresh while it is open (pVehicleStatus): the player car's
    /// live values through the views' shared VehicleView, its name, its setup, and the two
    /// charts in place of the constructor's sample values.
    /// </summary>
    public partial class VehicleStatus
    {
        private VehicleElements elements;
        private ulong? chartSession;
        private int chartLaps = -1;

        private VehicleElements LiveElements() => new VehicleElements
        {
            Ers = RecErs, ErsText = LbErs, FuelMix = RecFuelMix, FuelMixText = LbFuelMix, Pit = RecPit, PitText = LbPit,
            Drs = RecDrs, DrsText = LbDrs, TrackStatus = RecTrackStatus, TrackStatusText = LbTrackStatus, DeltaSc = LbDeltaSc,
            FrontLeftWing = RecFlwDamage, FrontLeftWingText = LbFlwDamage, FrontRightWing = RecFrwDamage, FrontRightWingText = LbFrwDamage,
            RearWing = RecRwDamage, RearWingText = LbRwDamage, Engine = RecIceDamage, EngineText = LbIceDamage,
            Gearbox = RecGearboxDamage, GearboxText = LbGbDamage, Floor = LbFloorDamage, Diffuser = LbDiffuserDamage, Sidepod = LbSidepodDamage,
            EngineTemp = LbEngineTemp, Weather = LbWeather, AirTemp = LbAirTemp, TrackTemp = LbTrackTemp,
            Fuel = LbFuel, ExtraFuel = LbExtraFuel, FuelLastLap = LbFuelLastLap, TyreWearLastLap = LbTyreWearLastLap, TyreLapsToGo = LbTyreLapsToGo,
            ErsHarvestMguk = LbErsmguk, ErsHarvestMguh = LbErsmguh, ErsDeployed = LbErsd, ErsStore = LbErss,
            FullLoad = LbFullLoad, Coasting = LbCoasting, Steer = LbKpeSteer, TopSpeed = LbTopSpeed,
            Brake = new Shape[] { RecFlBrake, RecFrBrake, RecRlBrake, RecRrBrake },
            TyreWearBox = new Shape[] { RecFlTyreWear, RecFrTyreWear, RecRlTyreWear, RecRrTyreWear },
            TyreWearText = new ContentControl[] { LbFlTyreWear, LbFrTyreWear, LbRlTyreWear, LbRrTyreWear },
            TyreDamage = new[] { IcFlTyreDamage, IcFrTyreDamage, IcRlTyreDamage, IcRrTyreDamage },
            TempInnerIcon = new[] { IcFlTempInner, IcFrTempInner, IcRlTempInner, IcRrTempInner },
            TempInner = new ContentControl[] { LbFlTempInner, LbFrTempInner, LbRlTempInner, LbRrTempInner },
            TempOuterIcon = new[] { IcFlTempOuter, IcFrTempOuter, IcRlTempOuter, IcRrTempOuter },
            TempOuter = new ContentControl[] { LbFlTempOuter, LbFrTempOuter, LbRlTempOuter, LbRrTempOuter },
            TempBrakeIcon = new Control[] { IcFlTempBrake, IcFrTempBrake, IcRlTempBrake, IcRrTempBrake },
            TempBrake = new ContentControl[] { LbFlTempBrake, LbFrTempBrake, LbRlTempBrake, LbRrTempBrake },
            TyreTempAverage = new ContentControl[] { LbFlAvg, LbFrAvg, LbRlAvg, LbRrAvg },
            PowerUnit = new ContentControl[] { LbIceWear, LbMgukWear, LbMguhWear, LbEsWear, LbTcWear, LbCeWear, null },
        };

        /// <summary>
        /// Refreshes the window from the receiver's data; called once a second while it is open.
        /// </summary>
        public void UpdateLive()
        {
            elements ??= LiveElements();
            VehicleView.Fill(elements, MainWindow.tyreThres1);
            int car = MainWindow.m_playerCarIndex;
            if (TbTyreWearThres1.Text == "" && MainWindow.tyreThres1 > 0)
                TbTyreWearThres1.Text = MainWindow.tyreThres1.ToString();
            LbDriverName.Content = MainWindow.CarName(car);

            LbSetupFrontWingAero.Content = MainWindow.frontWing[car].ToString();
            LbSetupRearWingAero.Content = MainWindow.rearWing[car].ToString();
            LbSetupDiffOnThrottle.Content = MainWindow.onThrottle[car].ToString();
            LbSetupDiffOffThrottle.Content = MainWindow.offThrottle[car].ToString();
            LbSetupFrontCamber.Content = MainWindow.frontCamber[car].ToString("0.00");
            LbSetupRearCamber.Content = MainWindow.rearCamber[car].ToString("0.00");
            LbSetupFrontToe.Content = MainWindow.frontToe[car].ToString("0.00");
            LbSetupRearToe.Content = MainWindow.rearToe[car].ToString("0.00");
            LbSetupFrontSusp.Content = MainWindow.frontSuspension[car].ToString();
            LbSetupRearSusp.Content = MainWindow.rearSuspension[car].ToString();
            LbSetupFrontRollBar.Content = MainWindow.frontAntiRollBar[car].ToString();
            LbSetupRearRollBar.Content = MainWindow.rearAntiRollBar[car].ToString();
            LbSetupFrontRideHeight.Content = MainWindow.frontSuspensionHeight[car].ToString();
            LbSetupRearRideHeight.Content = MainWindow.rearSuspensionHeight[car].ToString();
            LbSetupBrakePressure.Content = MainWindow.brakePressure[car].ToString();
            LbSetupFrontBrakeBias.Content = MainWindow.brakeBias[car].ToString();
            LbSetupFrontLeftTyrePressure.Content = MainWindow.frontLeftTyrePressure[car].ToString("0.0");
            LbSetupFrontRightTyrePressure.Content = MainWindow.frontRightTyrePressure[car].ToString("0.0");
            LbSetupRearLeftTyrePressure.Content = MainWindow.rearLeftTyrePressure[car].ToString("0.0");
            LbSetupRearRightTyrePressure.Content = MainWindow.rearRightTyrePressure[car].ToString("0.0");
            LbSetupBallast.Content = MainWindow.ballast[car].ToString();
            // The number the export gives the setup; 1 while the track's setup file cannot be read.
            if (MainWindow.mTrack.TryGetValue(MainWindow.m_trackId, out string track))
                LbSetupNumber.Content = (TabWindow.SetupNumber(track) ?? 1).ToString();

            UpdateCharts(car);
        }

        /// <summary>
        /// Chart 1: each wheel's wear at the end of each completed lap (series RL, RR, FL, FR as
        /// the packets order the wheels), redrawn when a lap completes. Chart 2: the engine
        /// temperature and each wheel's slip ratio, following the live values. A new session
        /// clears them, the first refresh the constructor's sample values.
        /// </summary>
        private void UpdateCharts(int car)
        {
            VehicleLive live = MainWindow.vehicleLive;
            if (chartSession != MainWindow.m_sessionUID)
            {
                chartSession = MainWindow.m_sessionUID;
                chartLaps = -1;
                foreach (var series in SeriesCollection2)
                    series.Values.Clear();
            }
            if (MainWindow.m_lastCarTelemetry != null)
                VehicleView.Roll(SeriesCollection2[0], MainWindow.m_lastCarTelemetry.m_carTelemetryData[car].m_engineTemperature);
            if (MainWindow.m_lastMotionEx != null)
                for (int w = 0; w < 4; w++)
                    VehicleView.Roll(SeriesCollection2[w + 1], MainWindow.m_lastMotionEx.m_wheelSlipRatio[w]);
            int completed = Math.Max(0, live.Lap - 1);
            if (completed == chartLaps)
                return;
            chartLaps = completed;
            var laps = Enumerable.Range(1, completed).Where(n => live.HasWear[n]).ToList();
            for (int w = 0; w < 4; w++)
                VehicleView.Refill(SeriesCollection1[w], laps.Select(n => live.WearEnd[n, w]));
        }
    }
}
