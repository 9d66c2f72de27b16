using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The Rival tab's live values: the chosen rival (car rivalPlayerIndex) beside the player,
    /// written with UpdateTabRival once a second while the tab is shown. Values of a packet kind
    /// that has not come yet stay as they are.
    /// </summary>
    public partial class TabWindow
    {
        private void UpdateRivalLive(int player)
        {
            int rival = MainWindow.rivalPlayerIndex;
            if (rival < 0 || rival >= 22)
                return;
            int id = MainWindow.m_driverIdAbr[rival], playerId = MainWindow.m_driverIdAbr[player];
            ParticipantData[] participants = MainWindow.m_lastParticipants?.m_participants;
            // Writes the rival's value (by car index and driver id) and the player's.
            void Both(Label rivalLabel, Label personalLabel, Func<int, int, string> text)
            {
                rivalLabel.Content = text(rival, id);
                personalLabel.Content = text(player, playerId);
            }

            // The rival; its name, team, number, nation and online settings once the participants are known.
            lbRivalPosition.Content = MainWindow.m_position[rival].ToString();
            lbRivalPositionCars.Content = "/ " + MainWindow.m_num_cars_calc;
            lbRivalCarsOnTrackVal.Content = MainWindow.m_num_cars_calc + " cars on track";
            lbRivalLastLap.Content = MainWindow.timeFormat(MainWindow.temp_lastLap[rival]);
            lbRivalBestLap.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[rival]);
            lb_FLW_RivalDamage.Content = MainWindow.data_frontWingDamageL[id].ToString("0") + " %";
            lb_FRW_RivalDamage.Content = MainWindow.data_frontWingDamageR[id].ToString("0") + " %";
            lb_RW_RivalDamage.Content = MainWindow.data_rearWingDamage[id].ToString("0") + " %";
            lbRivalERSStorageVal.Content = (MainWindow.data_energy[id] / 40000.0f).ToString("0") + " %";
            lbRivalGFuelVal.Content = MainWindow.data_fuelAct[rival].ToString("0.0") + " kg";
            // The sectors of the rival's last lap.
            int rivalLaps = MainWindow.data_lap[rival];
            lbRivalS1Val.Content = rivalLaps > 0 ? MainWindow.timeFormatS(MainWindow.data_s1[rival, rivalLaps]) : "-";
            lbRivalS2Val.Content = rivalLaps > 0 ? MainWindow.timeFormatS(MainWindow.data_s2[rival, rivalLaps]) : "-";
            lbRivalS3Val.Content = rivalLaps > 0 ? MainWindow.timeFormatS(MainWindow.data_s3[rival, rivalLaps]) : "-";
            MainWindow.SetImage(img_RivalTyre, MainWindow.mTyreImg[MainWindow.m_tyreVisualCompound[rival]]);
            lbRivalTyreWear.Content = MainWindow.data_tyreWearWorstLife[id].ToString("0.0") + " %";
            lb_RivalRLAvg.Content = MainWindow.tyreTempLapAverage.Average(rival, 0).ToString("0") + " °C";
            lb_RivalRRAvg.Content = MainWindow.tyreTempLapAverage.Average(rival, 1).ToString("0") + " °C";
            lb_RivalFLAvg.Content = MainWindow.tyreTempLapAverage.Average(rival, 2).ToString("0") + " °C";
            lb_RivalFRAvg.Content = MainWindow.tyreTempLapAverage.Average(rival, 3).ToString("0") + " °C";
            if (participants != null)
            {
                lbRivalTeam.Content = MainWindow.TeamOf(rival).Name;
                MainWindow.SetImage(img_RivalNation, MainWindow.mFlag[MainWindow.m_driverNation[id]]);
                lbRivalName.Content = MainWindow.CarName(rival);
                lbRivalRaceNumber.Content = MainWindow.m_racenumber[id].ToString();
                lbRivalOnlineName.Content = participants[rival].m_name + MainWindow.mOnlineNames[MainWindow.driverOnlineNames[id]];
                lbRivalPlatform.Content = RivalCompare.Platform(participants[rival].m_platform);
                lbRivalTelemetry.Content = MainWindow.mYourTelemetry[MainWindow.driverTelemetry[id]];
            }
            if (MainWindow.m_lastCarTelemetry != null)
                lbRivalVehicleSpeedVal.Content = MainWindow.m_lastCarTelemetry.m_carTelemetryData[rival].m_speed + " km/h";
            if (MainWindow.m_lastCarDamage != null)
            {
                CarDamageData damage = MainWindow.m_lastCarDamage.m_carDamageData[rival];
                lbRivalFloorDamageVal.Content = damage.m_floorDamage + " %";
                lbRivalDiffuserDamageVal.Content = damage.m_diffuserDamage + " %";
                lbRivalSidepodDamageVal.Content = damage.m_sidepodDamage + " %";
                rec_RivalERS.Fill = damage.m_ersFault != 0 ? Brushes.Red : Brushes.Green;
                lbRivalERSFault.Content = damage.m_ersFault != 0 ? "ERS fault" : "ERS OK";
                rec_RivalDRS.Fill = damage.m_drsFault != 0 ? Brushes.Red : Brushes.Green;
                lbRivalDRSFault.Content = damage.m_drsFault != 0 ? "DRS fault" : "DRS OK";
            }
            if (MainWindow.m_lastLapData != null)
            {
                LapData[] laps = MainWindow.m_lastLapData.m_lapData;
                lbDriverRivalInterval.Content = MainWindow.timeFormatDeltaComplex(RivalCompare.Interval(laps[player], laps[rival]));
                lbRivalStatus.Content = RivalCompare.Status(laps[rival], MainWindow.mResultStatus);
                Both(lbRivalCurrentLapVal, lbPersonalCurrentLapVal, (c, i) => laps[c].m_currentLapNum.ToString());
            }

            // Lap times: best lap and sectors, the last three laps, the driving figures of the last lap.
            UpdateRivalBestTimes();
            Label[] rivalLapLabels = { lbRivalBestTimeL1, lbRivalBestTimeL2, lbRivalBestTimeL3 };
            Label[] personalLapLabels = { lbPersonalBestTimeL1, lbPersonalBestTimeL2, lbPersonalBestTimeL3 };
            Label[] diffLabels = { lb_PersonalBestL1Diff, lb_PersonalBestL2Diff, lb_PersonalBestL3Diff };
            for (int back = 0; back < 3; back++)
            {
                double rivalLap = RivalCompare.LapBack(MainWindow.data_lapTime, rival, rivalLaps, back);
                double personalLap = RivalCompare.LapBack(MainWindow.data_lapTime, player, MainWindow.data_lap[player], back);
                rivalLapLabels[back].Content = rivalLap > 0 ? MainWindow.timeFormat(rivalLap) : "-";
                personalLapLabels[back].Content = personalLap > 0 ? MainWindow.timeFormat(personalLap) : "-";
                if (rivalLap > 0 && personalLap > 0)
                    MainWindow.timeFormatDeltaComplex2(diffLabels[back], personalLap, rivalLap);
                else
                    diffLabels[back].Content = "";
            }
            Both(lbRivalKPIFL, lbPersonalKPIFL, (c, i) => MainWindow.data_lap[c] > 0 ? MainWindow.data_fullLoad[c, MainWindow.data_lap[c]].ToString("0.0") + " %" : "-");
            Both(lbRivalKPICoast, lbPersonalKPICoast, (c, i) => MainWindow.data_lap[c] > 0 ? MainWindow.data_coasting[c, MainWindow.data_lap[c]].ToString("0.0") + " %" : "-");
            Both(lbRivalKPISteer, lbPersonalKPISteer, (c, i) => MainWindow.data_lap[c] > 0 ? MainWindow.data_KPIsteer[c, MainWindow.data_lap[c]].ToString("0") : "-");

            // The race so far.
            Both(lbRivalStopsVal, lbPersonalStopsVal, (c, i) => MainWindow.data_stops[c].ToString());
            if (MainWindow.m_lastCarStatus != null)
                Both(lbRivalERSVal, lbPersonalERSVal, (c, i) => (MainWindow.m_lastCarStatus.m_carStatusData[c].m_ersDeployedThisLap / 1000f).ToString("0") + " kJ");
            Both(lbRivalTopSpeedVal, lbPersonalTopSpeedVal, (c, i) => MainWindow.m_car_topSpeed[c].ToString("0") + " km/h");
            Both(lbRivalOvertakesVal, lbPersonalOvertakesVal, (c, i) => MainWindow.data_overtakes[c].ToString());
            Both(lbRivalFuelVal, lbPersonalFuelVal, (c, i) => MainWindow.data_fuelAct[c].ToString("0.0") + " kg");
            Both(lbRivalWarningsVal, lbPersonalWarningsVal, (c, i) => MainWindow.data_numWarnings[i].ToString());
            Both(lbRivalCornerWarningsVal, lbPersonalCornerWarningsVal, (c, i) => MainWindow.data_numCornerWarnings[i].ToString());
            Both(lbRivalPenaltyTimeVal, lbPersonalPenaltyTimeVal, (c, i) => MainWindow.data_timePena[i] + " s");
            Both(lbRivalNumUnservedDriveThroughPensVal, lbPersonalNumUnservedDriveThroughPensVal, (c, i) => MainWindow.data_numUnserverdDTPens[i].ToString());
            Both(lbRivalNumUnservedStopGoPensVal, lbPersonalNumUnservedStopGoPensVal, (c, i) => MainWindow.data_numUnserverdSGPens[i].ToString());
            Both(lbRivalLapsDrivenVal, lbPersonalLapsDrivenVal, (c, i) => MainWindow.data_lap[c].ToString());

            // Whether a best lap is recorded for the comparison chart (btn_RivalLapCompRefresh).
            lbRivalBestLapAv.Content = "Rival best lap: " + (MainWindow.m_s_zaehlerBestLapTime[rival] > 0 ? "recorded" : "none yet");
            lbPersonalBestLapAv.Content = "Personal best lap: " + (MainWindow.m_s_zaehlerBestLapTime[player] > 0 ? "recorded" : "none yet");

            // The setups, in the forms of the Setup tab.
            Both(lb_Rival_FrontWingAero, lb_Personal_FrontWingAero, (c, i) => MainWindow.frontWing[c].ToString());
            Both(lb_Rival_RearWingAero, lb_Personal_RearWingAero, (c, i) => MainWindow.rearWing[c].ToString());
            Both(lb_Rival_BrakePressure, lb_Personal_BrakePressure, (c, i) => MainWindow.brakePressure[c].ToString());
            Both(lb_Rival_FrontBrakeBias, lb_Personal_FrontBrakeBias, (c, i) => MainWindow.brakeBias[c].ToString());
            Both(lb_Rival_DiffOnThrottle, lb_Personal_DiffOnThrottle, (c, i) => MainWindow.onThrottle[c].ToString());
            Both(lb_Rival_DiffOffThrottle, lb_Personal_DiffOffThrottle, (c, i) => MainWindow.offThrottle[c].ToString());
            Both(lb_Rival_EngineBraking, lb_Personal_EngineBraking, (c, i) => MainWindow.engineBraking[c].ToString());
            Both(lb_Rival_FrontCamber, lb_Personal_FrontCamber, (c, i) => MainWindow.frontCamber[c].ToString("0.00"));
            Both(lb_Rival_RearCamber, lb_Personal_RearCamber, (c, i) => MainWindow.rearCamber[c].ToString("0.00"));
            Both(lb_Rival_FrontToe, lb_Personal_FrontToe, (c, i) => MainWindow.frontToe[c].ToString("0.00"));
            Both(lb_Rival_RearToe, lb_Personal_RearToe, (c, i) => MainWindow.rearToe[c].ToString("0.00"));
            Both(lb_Rival_FrontSusp, lb_Personal_FrontSusp, (c, i) => MainWindow.frontSuspension[c].ToString());
            Both(lb_Rival_RearSusp, lb_Personal_RearSusp, (c, i) => MainWindow.rearSuspension[c].ToString());
            Both(lb_Rival_FrontRollBar, lb_Personal_FrontRollBar, (c, i) => MainWindow.frontAntiRollBar[c].ToString());
            Both(lb_Rival_RearRollBar, lb_Personal_RearRollBar, (c, i) => MainWindow.rearAntiRollBar[c].ToString());
            Both(lb_Rival_FrontRideHeight, lb_Personal_FrontRideHeight, (c, i) => MainWindow.frontSuspensionHeight[c].ToString());
            Both(lb_Rival_RearRideHeight, lb_Personal_RearRideHeight, (c, i) => MainWindow.rearSuspensionHeight[c].ToString());
            Both(lb_Rival_FrontRightTyrePressure, lb_Personal_FrontRightTyrePressure, (c, i) => MainWindow.frontRightTyrePressure[c].ToString("0.0"));
            Both(lb_Rival_FrontLeftTyrePressure, lb_Personal_FrontLeftTyrePressure, (c, i) => MainWindow.frontLeftTyrePressure[c].ToString("0.0"));
            Both(lb_Rival_RearRightTyrePressure, lb_Personal_RearRightTyrePressure, (c, i) => MainWindow.rearRightTyrePressure[c].ToString("0.0"));
            Both(lb_Rival_RearLeftTyrePressure, lb_Personal_RearLeftTyrePressure, (c, i) => MainWindow.rearLeftTyrePressure[c].ToString("0.0"));
            Both(lb_Rival_FuelLoad, lb_Personal_FuelLoad, (c, i) => MainWindow.fuelLoad[c].ToString("0.0"));

            DrawRaceTrackWindowRival(MainWindow.m_trackId);
            DrawRivalPosition(rival);
        }

        /// <summary>
        /// The best lap and sector times of the player and the rival, and the player's difference.
        /// </summary>
        private void UpdateRivalBestTimes()
        {
            lbPersonalBestTime.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[MainWindow.m_playerCarIndex]);
            lbPersonalBestTimeS1.Content = MainWindow.timeFormat(MainWindow.temp_bestS1R[MainWindow.m_playerCarIndex]);
            lbPersonalBestTimeS2.Content = MainWindow.timeFormat(MainWindow.temp_bestS2R[MainWindow.m_playerCarIndex]);
            lbPersonalBestTimeS3.Content = MainWindow.timeFormat(MainWindow.temp_bestS3R[MainWindow.m_playerCarIndex]);
            lbRivalBestTime.Content = MainWindow.timeFormat(MainWindow.temp_bestLap[MainWindow.rivalPlayerIndex]);
            lbRivalBestTimeS1.Content = MainWindow.timeFormat(MainWindow.temp_bestS1R[MainWindow.rivalPlayerIndex]);
            lbRivalBestTimeS2.Content = MainWindow.timeFormat(MainWindow.temp_bestS2R[MainWindow.rivalPlayerIndex]);
            lbRivalBestTimeS3.Content = MainWindow.timeFormat(MainWindow.temp_bestS3R[MainWindow.rivalPlayerIndex]);

            // Each delta compares the player's value against the rival's for the whole lap and for
            // every sector, and the helper writes the result into the given label.
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestTimeDiff, MainWindow.temp_bestLap[MainWindow.m_playerCarIndex], MainWindow.temp_bestLap[MainWindow.rivalPlayerIndex]);
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestS1Diff, MainWindow.temp_bestS1R[MainWindow.m_playerCarIndex], MainWindow.temp_bestS1R[MainWindow.rivalPlayerIndex]);
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestS2Diff, MainWindow.temp_bestS2R[MainWindow.m_playerCarIndex], MainWindow.temp_bestS2R[MainWindow.rivalPlayerIndex]);
            MainWindow.timeFormatDeltaComplex2(lb_PersonalBestS3Diff, MainWindow.temp_bestS3R[MainWindow.m_playerCarIndex], MainWindow.temp_bestS3R[MainWindow.rivalPlayerIndex]);
        }

        /// <summary>
        /// The rival's dot on the track map that DrawRaceTrackWindowRival has just drawn: its world
        /// position, turned like the map's points (MainWindow.LoadTrack) and placed with the map's
        /// scale and origin. No map, or no motion packet yet, leaves no dot.
        /// </summary>
        private void DrawRivalPosition(int rival)
        {
            PointCollection dot = new PointCollection();
            if (MainWindow.m1_gesamt1 > 0 && MainWindow.m_lastMotion != null)
            {
                CarMotionData m = MainWindow.m_lastMotion.m_carMotionData[rival];
                var (x, z) = MainWindow.TurnByTrack(MainWindow.m_trackId, m.m_worldPositionX, m.m_worldPositionZ);
                double px, py;
                if (!MainWindow.track_flip[MainWindow.m_trackId])
                {
                    px = zx_startSetup - (int)(x * -1.0 / fscaleSetup);
                    py = zy_startSetup - (int)(z * -1.0 / fscaleSetup);
                }
                else
                {
                    px = zx_startSetup + (int)(z * -1.0 / fscaleSetup);
                    py = zy_startSetup - (int)(x * -1.0 / fscaleSetup);
                }
                foreach (var (dx, dy) in new[] { (-2, -2), (2, -2), (2, 2), (-2, 2), (-2, -2) })
                    dot.Add(new System.Windows.Point(px + dx, py + dy));
            }
            my2Polyline2.Points = dot;
        }
    }
}
