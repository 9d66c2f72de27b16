using System;
using System.Linq;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The debug window's readouts of the raw game values (player's car), set by the receiver's
    /// once-a-second refresh while the window is open (MainWindow.pDebugWindow). Each label shows
    /// its name and the value.
    /// </summary>
    public partial class DebugWindow
    {
        /// <summary>
        /// The buttons held at the last BUTN event (bit flags of the game).
        /// </summary>
        public static uint m_buttonStatus;

        public void UpdateLive()
        {
            int car = MainWindow.m_playerCarIndex, id = MainWindow.m_driverIdAbr[car];
            Show(lb_m_sessionId, MainWindow.m_sessionUID);
            Show(lb_m_packetFormat, MainWindow.m_packetFormat);
            Show(lb_CounterUDP, MainWindow.counterUDP);
            Show(lb_UDP_package_length, MainWindow.udp_package_length);
            Show(lb_m_packetVersion, MainWindow.m_packetVersion);
            Show(lb_m_packetId, MainWindow.m_packetId);
            Show(lb_m_sessionTime, MainWindow.m_sessionTime.ToString("0.000"));
            Show(lb_m_frameIdentifier, MainWindow.m_frameIdentifier);
            Show(lb_reset, MainWindow.counterFrameIdError);
            Show(lb_timeRemaining, MainWindow.timeRemaining(MainWindow.m_sessionTimeLeft));
            Show(lb_m_sessionTimeLeft, MainWindow.m_sessionTimeLeft);
            Show(lb_CycleInfo, MainWindow.displayTabCycle);
            Show(lb_m_trackId, MainWindow.m_trackId);
            Show(lb_m_numCars, MainWindow.m_numCars);
            Show(lb_m_playerCarIndex, car);
            Show(lb_m_driverIndex, car);
            Show(lb_m_m_driverId, MainWindow.m_DriverId[car]);
            Show(lb_m_driverTeam, MainWindow.m_teamID[id]);
            Show(lb_m_numberOfPitstops, MainWindow.data_stops[car]);
            Show(lb_m_bestLapTime, MainWindow.timeFormat(MainWindow.temp_bestLap[car]));
            Show(lb_S1_VeryBest, MainWindow.timeFormatS(MainWindow.temp_verybestS1R));
            Show(lb_S2_VeryBest, MainWindow.timeFormatS(MainWindow.temp_verybestS2R));
            Show(lb_S3_VeryBest, MainWindow.timeFormatS(MainWindow.temp_verybestS3R));
            Show(lb_FastestLap, MainWindow.timeFormat(MainWindow.temp_FastestLapTime));
            Show(lb_FastestLapDriverId, MainWindow.m_bestLap_DriverID);
            Show(lb_driverFrontWing, MainWindow.data_frontWingDamageL[id] + " / " + MainWindow.data_frontWingDamageR[id]);
            Show(lb_driverRearWing, MainWindow.data_rearWingDamage[id]);
            Show(lb_m_buttonStatus, "0x" + m_buttonStatus.ToString("X8"));

            PacketSessionData s = MainWindow.m_lastSession;
            if (s != null)
            {
                Show(lb_m_gameMode, s.m_gameMode);
                Show(lb_trackLength, s.m_trackLength);
                Show(lb_m_gamePaused, s.m_gamePaused);
                Show(lb_m_isSpectating, s.m_isSpectating);
                Show(lb_m_specIndex, s.m_spectatorCarIndex);
                Show(lb_numMarshalZones, s.m_numMarshalZones);
                Show(lb_m_networkGame, s.m_networkGame);
                Show(lb_m_weather, s.m_weather);
                Show(lb_m_weatherAct, s.m_weatherForecastSamples[0].m_weather);
            }
            PacketLapData lap = MainWindow.m_lastLapData;
            if (lap != null)
            {
                LapData d = lap.m_lapData[car];
                Show(lb_timeInPit, d.m_pitStopTimerInMS);
                Show(lb_timeInPitArea, d.m_pitLaneTimeInLaneInMS);
                Show(lb_LapInvalid, d.m_currentLapInvalid);
                Show(lb_m_lastLapTime, d.m_lastLapTimeInMS);
                Show(lb_m_currentLapTime, d.m_currentLapTimeInMS);
                Show(lb_m_sector1Time, d.m_sector1TimeMSPart);
                Show(lb_m_sector1TimeMinute, d.m_sector1TimeMinutesPart);
                Show(lb_m_sector2Time, d.m_sector2TimeMSPart);
                Show(lb_m_lapDistance, d.m_lapDistance.ToString("0.0"));
                Show(lb_m_driverStatus, d.m_driverStatus);
                Show(lb_m_driverSector, d.m_sector);
                int pos = d.m_carPosition, ahead = StreamBattle.CarAt(lap, pos - 1), behind = pos > 0 ? StreamBattle.CarAt(lap, pos + 1) : -1, first = StreamBattle.CarAt(lap, 1);
                Show(lb_driverFront, ahead < 0 ? "" : MainWindow.CarName(ahead));
                Show(lb_driverBehind, behind < 0 ? "" : MainWindow.CarName(behind));
                Show(lb_driverFirst, first < 0 ? "" : MainWindow.CarName(first));
            }
            if (MainWindow.m_lastParticipants != null)
            {
                ParticipantData p = MainWindow.m_lastParticipants.m_participants[car];
                Show(lb_m_name, p.m_name);
                Show(lb_m_aiControlled, p.m_aiControlled < 2 ? MainWindow.mAIcontrolled[p.m_aiControlled] : p.m_aiControlled.ToString());
            }
            if (MainWindow.m_lastCarStatus != null)
            {
                CarStatusData st = MainWindow.m_lastCarStatus.m_carStatusData[car];
                Show(lb_m_fuelNorm, st.m_fuelMix < MainWindow.mFuelMix.Length ? MainWindow.mFuelMix[st.m_fuelMix] : st.m_fuelMix.ToString());
                if (st.m_actualTyreCompound < MainWindow.mTyreCompound.Length)
                    Show(lb_m_compound, MainWindow.mTyreCompound[st.m_actualTyreCompound]);
                Uri tyre = st.m_visualTyreCompound < 23 ? MainWindow.mTyreImg?[st.m_visualTyreCompound] : null;
                MainWindow.SetImage(Im_Tyre, tyre);
            }
            if (MainWindow.m_lastCarTelemetry != null)
            {
                CarTelemetryData t = MainWindow.m_lastCarTelemetry.m_carTelemetryData[car];
                Show(lb_m_speed, t.m_speed);
                Show(lb_m_engineRPM, t.m_engineRPM);
                Show(lb_m_gear, t.m_gear);
                Show(lb_m_surface, string.Join(" ", t.m_surfaceType));
            }
            if (MainWindow.m_lastMotion != null)
            {
                CarMotionData m = MainWindow.m_lastMotion.m_carMotionData[car];
                Show(lb_m_worldPositionX, m.m_worldPositionX.ToString("0.00"));
                Show(lb_m_worldPositionY, m.m_worldPositionY.ToString("0.00"));
                Show(lb_m_worldPositionZ, m.m_worldPositionZ.ToString("0.00"));
            }
            if (MainWindow.m_lastMotionEx != null)
            {
                float[] p = MainWindow.m_lastMotionEx.m_suspensionPosition;
                Show(lb_m_suspensionPosition_RL, p[0].ToString("0.00"));
                Show(lb_m_suspensionPosition_RR, p[1].ToString("0.00"));
                Show(lb_m_suspensionPosition_FL, p[2].ToString("0.00"));
                Show(lb_m_suspensionPosition_FR, p[3].ToString("0.00"));
                Show(lb_m_wheelSlip, string.Join(" ", MainWindow.m_lastMotionEx.m_wheelSlipRatio.Select(v => v.ToString("0.000"))));
            }
        }

        private static void Show(Label label, object value)
        {
            label.Content = label.Name.Substring(3) + ": " + value;
        }
    }
}
