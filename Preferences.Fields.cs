/*
 * Declares static state of the Preferences window class, which every instance shares for the whole
 * run. It holds a 300-slot integer array whose entries start at zero, with valid indexes 0 to 299.
 * It also holds single Friends and MultiPlayerSessionIDSave windows, and lists and text for
 * version links and about lines.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Threading;
using Newtonsoft.Json;
using System.Windows.Media.Effects;
using System.Net.Http;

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
        /// This window object is created by the static initializer when the class is first used,
        /// before any Preferences window is constructed.
        /// </summary>
        public static Friends windowFriends = new Friends();
        public static MultiPlayerSessionIDSave windowMultiPlayerSessionIDSave = new MultiPlayerSessionIDSave();
        public static List<Uri> listTtVersions = new List<Uri>();
        public static List<string> listTtVersionsString = new List<string>();
        public static string aboutLinesString = "";
        public static List<string> aboutLines = new List<string>();

    }
}
