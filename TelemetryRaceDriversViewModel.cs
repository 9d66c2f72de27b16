/*
 * Pairs a race with a list of drivers for display.
 */
using System.Collections.Generic;

namespace TeamTelemetry_F1_2023
{

    class TelemetryRaceDriversViewModel
    {
        public Race Race { get; set; }

        public List<Driver> Drivers { get; set; }

    }
}
