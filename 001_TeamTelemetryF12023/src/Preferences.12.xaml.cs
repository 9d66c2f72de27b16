using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using TeamTelemetry_F1_2023.UDPLibrary;
using TeamTelemetry_F1_2023.UDPLibrary.Structs;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Threading;
using Newtonsoft.Json;
using TeamTelemetry_F1_2023.TeamTelemetry_Methods.ExportCSV;
using static TeamTelemetry_F1_2023.TeamTelemetryGlobals;
using PacketSessionData = TeamTelemetry_F1_2023.UDPLibrary.Structs.PacketSessionData;
using PacketLobbyInfoData = TeamTelemetry_F1_2023.UDPLibrary.Structs.PacketLobbyInfoData;
using DriverTm = TeamTelemetry_F1_2023.TeamTelemetry_Methods.DatabaseConnect.DriverTm;
using TeamTelemetry_F1_2023.TeamTelemetry_Methods.DatabaseConnect;
using static TeamTelemetry_F1_2023.TeamTelemetry;
using System.Windows.Media.Effects;
using System.Net.Http;
using MathNet.Numerics;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {
        //==================  Friendslist  =================================================================

        public static int[] m_Platz_ID_Rename = new int[300];
        /// <summary>
        /// Created once when the class is first used and shared by every Preferences window, so
        /// closing one window does not discard this instance and its state carries over.
        /// </summary>
        public static Friends windowFriends = new Friends();
        /// <summary>
        /// Also static, so one shared instance outlives each Preferences window.
        /// </summary>
        public static MultiPlayerSessionIDSave windowMultiPlayerSessionIDSave = new MultiPlayerSessionIDSave();
        /// <summary>
        /// Static and never cleared here, so entries persist for the whole process; whoever fills
        /// it must clear it first to avoid duplicates.
        /// </summary>
        public static List<Uri> listTtVersions = new List<Uri>();
        public static List<string> listTtVersionsString = new List<string>();
        /// <summary>
        /// Starts empty rather than null, so it can be appended to or shown before any text is
        /// loaded.
        /// </summary>
        public static string aboutLinesString = "";
        public static List<string> aboutLines = new List<string>();

    }
}
