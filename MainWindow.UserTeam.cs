using System;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The team the tables and widgets show for a car: the game's (mTeam, mF1Car, teamColorsArray
    /// and mTeamLogo by its m_teamID), but for the player's car, and the team-mate's with Take
    /// Colour for Teammate (pTakeColorTeammate), the user's team of Options/Details: its team and
    /// car name where given (pTeamName, pTeamCarName), its colour (pTeamColorHEX) with Overwrite
    /// Team Colour (pTeamColorOverwrite) and its logo (mTeamLogo[255], from pTeamLogoUri).
    /// </summary>
    public partial class MainWindow
    {
        public static (string Name, string Car, SolidColorBrush Colour, Uri Logo) TeamOf(int car)
        {
            int team = m_teamID[m_driverIdAbr[car]];
            var (own, mate) = OwnOrMate(car);
            bool user = own || mate && pTakeColorTeammate;
            return (user && pTeamName != "" ? pTeamName : mTeam[team], user && pTeamCarName != "" ? pTeamCarName : mF1Car[team],
                user && pTeamColorOverwrite ? UserTeamBrush() : teamColorsArray[team] as SolidColorBrush, mTeamLogo[user ? 255 : team]);
        }

        /// <summary>
        /// Whether the car is the player's, or the team-mate's: another active car of the
        /// player's team.
        /// </summary>
        public static (bool own, bool mate) OwnOrMate(int car)
        {
            bool own = car == m_playerCarIndex;
            return (own, !own && m_lastParticipants != null && car < m_numCars && m_teamID[m_driverIdAbr[car]] == m_teamID[m_driverIdAbr[m_playerCarIndex]]);
        }

        /// <summary>
        /// The colour of Options/Details (RGB in pTeamColorHEX): myTeamBrush while it still has it.
        /// </summary>
        private static SolidColorBrush UserTeamBrush()
        {
            Color c = Color.FromRgb((byte)(pTeamColorHEX >> 16), (byte)(pTeamColorHEX >> 8), (byte)pTeamColorHEX);
            return myTeamBrush != null && myTeamBrush.Color == c ? myTeamBrush : new SolidColorBrush(c);
        }
    }
}
