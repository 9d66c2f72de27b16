using System;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The game's events (packet 3), by their code.
    /// </summary>
    public partial class MainWindow
    {
        private static void ApplyEvent(PacketEventData e)
        {
            RecordRaceEvent(e);
            switch (e.m_eventStringCode)
            {
                case "SPTP" when e.m_vehicleIdx < 22:
                    m_car_topSpeedF1[e.m_vehicleIdx] = Math.Max(m_car_topSpeedF1[e.m_vehicleIdx], e.m_speed);
                    break;
                case "BUTN":
                    DebugWindow.m_buttonStatus = e.m_buttonStatus;
                    break;
                case "OVTK" when e.m_overtakingVehicleIdx < 22:
                    data_overtakes[e.m_overtakingVehicleIdx]++;
                    break;
            }
        }
    }
}
