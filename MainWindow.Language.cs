using System.Collections.Generic;

namespace TeamTelemetry_F1_2023
{
    public partial class MainWindow
    {
        /// <summary>
        /// The languages offered in the preferences; pLanguage is the index of the chosen one and
        /// the column of every lang* table.
        /// </summary>
        public static List<string> languageList = new List<string> { "English" };

        /// <summary>
        /// Builds a table of the given rows with one column per language: each row of texts holds
        /// its text in every column, every other row is empty.
        /// </summary>
        private static string[,] LangTable(int rows, Dictionary<int, string> texts)
        {
            var table = new string[rows, languageList.Count];
            for (int row = 0; row < rows; row++)
            {
                for (int language = 0; language < languageList.Count; language++)
                {
                    table[row, language] = texts.TryGetValue(row, out var text) ? text : "";
                }
            }
            return table;
        }

        public static string[,] langOptionsDatabase = LangTable(11, new Dictionary<int, string>
        {
            [3] = "Path to Database:",
            [5] = "Measurement disk space usage",
            [6] = "Path to Measurement:",
            [10] = "Your TeamTelemetry-ID",
        });

        public static string[,] langOptionsUDP = LangTable(10, new Dictionary<int, string>
        {
            [0] = "This PC has the IP address:",
            [2] = "listening on Port:",
            [8] = "User-Directory:",
            [9] = "Result-Directory:",
        });

        public static string[,] langOptionsUpdate = LangTable(2, new Dictionary<int, string>
        {
            [0] = "Deployed Version:",
            [1] = "Web Version:",
        });

        public static string[,] langOptionsMultiplayer = LangTable(9, new Dictionary<int, string>
        {
            [8] = "Duplicate drivers:",
        });

        /// <summary>
        /// Rows 0 to 5 are the game's weather codes; rows 7 and 8 the forecast accuracy (0 = perfect).
        /// </summary>
        public static string[,] langOptionsGeneralmWeather = LangTable(9, new Dictionary<int, string>
        {
            [0] = "Clear",
            [1] = "Light Cloud",
            [2] = "Overcast",
            [3] = "Light Rain",
            [4] = "Heavy Rain",
            [5] = "Storm",
            [7] = "Perfect",
            [8] = "Approximate",
        });

        public static string[,] langOptionsGameOverlay = LangTable(14, new Dictionary<int, string>
        {
            [13] = "laps",
        });

        public static string[,] langOptionsTabWindowRacePrep = LangTable(22, new Dictionary<int, string>
        {
            [0] = "Race Weather Forecast",
            [1] = "Race 2 Weather Forecast",
            [5] = "Session Length",
            [6] = "Average Fuel Consumption",
            [7] = "kg/lap",
            [8] = "Race Sessions",
            [9] = "Average Fuel Consumption in all Race Sessions: No Data",
            [10] = "Weekend Average Fuel Consumption:",
            [11] = "Weekend Average Fuel Consumption: No Data",
            [12] = "Database not activated",
            [13] = "Activate the database in the preferences to see the history data.",
            [21] = "Sprint Weather Forecast",
        });

        public static string[,] langOptionsTabWindowVehicleStatus = LangTable(115, new Dictionary<int, string>
        {
            [57] = "laps",
            [58] = "%/lap",
            [102] = "Track",
            [104] = "Weather",
            [105] = "Air Temperature",
            [106] = "Track Temperature",
            [108] = "Tyre",
            [114] = "Top Speed",
        });

        public static string[,] langOptionsTabWindowCareer = LangTable(50, new Dictionary<int, string>
        {
            [4] = "Season ID:",
            [5] = "Weekend ID:",
            [6] = "Session ID:",
            [7] = "AI Difficulty:",
            [8] = "Distance Driven:",
            [9] = "Pole Positions:",
            [10] = "Average Qualifying Position:",
            [11] = "Q3 Achieved:",
            [12] = "Average Start Reaction:",
            [13] = "Wins:",
            [14] = "Podiums:",
            [15] = "Average Race Position:",
            [16] = "Best Result:",
            [17] = "Fastest Laps:",
            [19] = "Starts:",
            [20] = "DNF:",
            [21] = "Retirements:",
            [22] = "Disqualifications:",
            [23] = "Penalties:",
            [24] = "Leadership Distance:",
            [25] = "Laps in the Lead:",
            [26] = "Points:",
            [27] = "Laps Driven:",
            [44] = "Overtakes:",
            [46] = "qualifying sessions",
            [49] = "laps",
        });
    }
}
