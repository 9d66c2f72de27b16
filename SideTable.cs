using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Widget 2, the side timing table: the race timing table's rows (LiveTiming) in a compact
    /// form, each car's position and name with one value beside it. The cycle key (pButton1) steps
    /// through the values: the difference (gap to the leader, or with Interval the interval to the
    /// car ahead) and those ticked in Options' widget 2 group (last lap times, tyre wear, stops,
    /// penalty, position change); with Position Only there is none. Plain .NET, linked into the
    /// tests.
    /// </summary>
    public static class SideTable
    {
        public enum Info { Difference, LastLap, TyreWear, Stops, Penalty, PositionChange }

        private static readonly string[] Titles = { "Gap", "Last Lap", "Tyre Wear", "Stops", "Penalty", "Position Change" };

        /// <summary>
        /// The values the cycle key steps through, in this order.
        /// </summary>
        public static List<Info> Cycle(bool positionOnly, bool lastLap, bool tyreWear, bool stops, bool penalty, bool positionChange)
        {
            if (positionOnly)
                return new List<Info>();
            bool[] ticked = { true, lastLap, tyreWear, stops, penalty, positionChange };
            return Enumerable.Range(0, ticked.Length).Where(i => ticked[i]).Select(i => (Info)i).ToList();
        }

        /// <summary>
        /// Header of the value column.
        /// </summary>
        public static string Title(Info info, bool interval) => info == Info.Difference && interval ? "Interval" : Titles[(int)info];

        /// <summary>
        /// The value of the row's car; the row's difference is the gap or interval it was built with.
        /// </summary>
        public static string Text(Info info, TimingRow row, PacketCarDamageData damage, PacketCarStatusData status, int wearSelect, double wearPerLap, string laps)
        {
            switch (info)
            {
                case Info.Difference: return row.Diff;
                case Info.LastLap: return row.LastLap;
                case Info.TyreWear: return TyreWear(wearSelect, damage, status, row.Car, wearPerLap, laps);
                case Info.Stops: return row.Pit;
                case Info.Penalty: return row.Penalty;
                default: return row.PositionChange;
            }
        }

        /// <summary>
        /// Tyre wear as Options' choice (pW2TyreWearSelect) gives it: 1 the most worn wheel (%),
        /// 3 the estimate of the tyres' age in laps at wearPerLap (%, the player's), any other the
        /// age in laps; "" without the packet it needs.
        /// </summary>
        public static string TyreWear(int select, PacketCarDamageData damage, PacketCarStatusData status, int car, double wearPerLap, string laps)
        {
            if (select == 1)
                return damage == null ? "" : damage.m_carDamageData[car].m_tyresWear.Max().ToString("0", CultureInfo.InvariantCulture) + "%";
            if (status == null)
                return "";
            int age = status.m_carStatusData[car].m_tyresAgeLaps;
            if (select == 3)
                return wearPerLap > 0 ? "~" + (age * wearPerLap).ToString("0", CultureInfo.InvariantCulture) + "%" : "";
            return age + " " + laps;
        }
    }
}
