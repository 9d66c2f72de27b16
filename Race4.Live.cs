using System;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Widget 4 in its Legacy layout, refreshed once a second while shown: the player car's speed,
    /// gear and engine rpm, the rpm also as a bar of the car's most.
    /// </summary>
    public partial class Race4
    {
        public void UpdateLive()
        {
            var r = Readout();
            if (r == null)
                return;
            LbSpeed.Content = r.Value.speed + " km/h";
            LbGear.Content = r.Value.gear;
            LbRpm.Content = r.Value.rpm + " rpm";
            RecRpm.Width = ActualWidth * r.Value.rpmShare;
        }

        /// <summary>
        /// Speed (km/h), gear and rpm of the player's car for both layouts, and the rpm's share of
        /// the car's most (0 while not known); null before the first telemetry.
        /// </summary>
        public static (ushort speed, string gear, ushort rpm, double rpmShare)? Readout()
        {
            PacketCarTelemetryData telemetry = MainWindow.m_lastCarTelemetry;
            if (telemetry == null)
                return null;
            int car = MainWindow.m_playerCarIndex;
            CarTelemetryData t = telemetry.m_carTelemetryData[car];
            ushort max = MainWindow.m_lastCarStatus?.m_carStatusData[car].m_maxRPM ?? 0;
            return (t.m_speed, VehicleLive.Gear(t.m_gear), t.m_engineRPM, max > 0 ? Math.Min(1.0, (double)t.m_engineRPM / max) : 0);
        }
    }
}
