/*
 * Static fields shared by every Preferences instance, including two child windows that are created
 * once when the type is first used.
 */
using System.Collections.Generic;
using System.Windows;

namespace TeamTelemetry_F1_2023
{
    public partial class Preferences : Window
    {
        /// <summary>
        /// Has a fixed 300 slots, zero-filled by default, so valid indexes are 0 to 299.
        /// </summary>
        public static int[] m_Platz_ID_Rename = new int[300];

        public static Friends windowFriends = new Friends();

        public static MultiPlayerSessionIDSave windowMultiPlayerSessionIDSave = new MultiPlayerSessionIDSave();

        // Liste der Uris zu den installierten TT-Versionen
        public static List<Uri> listTtVersions = new();

        //...oder als String
        public static List<String> listTtVersionsString = new List<String>();

        public static string aboutLinesString = "";

        public static List<string> aboutLines = new();
    }
}
