using System;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The race start as the RacePrep tab's start control shows it: the start lights from the
    /// game's events (STLG, LGOT) and the player car's engine speed and throttle from its
    /// telemetry. Engine speed and throttle follow the car until the lights go out and then keep
    /// the first sample from lights out on; the reaction time runs from lights out to the first
    /// sample with the throttle pressed.
    /// </summary>
    public class RaceStart
    {
        /// <summary>
        /// Start lights on (0..5).
        /// </summary>
        public int Lights;
        public bool LightsOut;
        /// <summary>
        /// rpm and throttle (%).
        /// </summary>
        public float Rpm, Throttle;
        /// <summary>
        /// Seconds; -1 until the throttle is pressed after lights out.
        /// </summary>
        public float ReactionTime = -1;
        private float lightsOutTime;
        private bool startTaken;

        public void Event(PacketEventData e)
        {
            // A session start and each light begin a new start, lights out ends it.
            if (e.m_eventStringCode != "SSTA" && e.m_eventStringCode != "STLG" && e.m_eventStringCode != "LGOT")
                return;
            Lights = e.m_eventStringCode == "STLG" ? e.m_numLights : 0;
            LightsOut = e.m_eventStringCode == "LGOT";
            lightsOutTime = e.m_sessionTime;
            startTaken = false;
            ReactionTime = -1;
        }

        public void Telemetry(PacketCarTelemetryData t)
        {
            if (t.m_playerCarIndex >= 22)
                return;
            CarTelemetryData d = t.m_carTelemetryData[t.m_playerCarIndex];
            if (!startTaken)
            {
                Rpm = d.m_engineRPM;
                Throttle = d.m_throttle * 100;
                startTaken = LightsOut;
            }
            if (LightsOut && ReactionTime < 0 && d.m_throttle > 0)
                ReactionTime = Math.Max(0, t.m_sessionTime - lightsOutTime);
        }
    }
}
