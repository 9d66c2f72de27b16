using System;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Widget 4 in its Speedo_V1 layout, refreshed once a second while shown: a needle over
    /// 0..MaxSpeed km/h on a 270° dial, the speed, gear and engine rpm of the player's car.
    /// </summary>
    public partial class RaceSpeedo_V1
    {
        private const double MaxSpeed = 360;

        public void UpdateLive()
        {
            var r = Race4.Readout();
            if (r == null)
                return;
            lb_speed.Content = r.Value.speed + " km/h";
            lb_gear.Content = r.Value.gear;
            lb_rpm.Content = r.Value.rpm + " rpm";
            rot_needle.Angle = -135 + 270 * Math.Min(MaxSpeed, r.Value.speed) / MaxSpeed;
        }
    }
}
