using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The game's telemetry: the UDP receiver, its copies to the copy targets, the decoded game
    /// data and the game's id-to-name tables.
    /// </summary>
    public partial class MainWindow
    {
        // ---- game id tables (the game's 2024 UDP format) ----
        public static Dictionary<int, string> mTrack = IdPairs("0=Melbourne;1=Paul Ricard;2=Shanghai;3=Sakhir (Bahrain);4=Catalunya;5=Monaco;6=Montreal;7=Silverstone;8=Hockenheim;9=Hungaroring;10=Spa;11=Monza;12=Singapore;13=Suzuka;14=Abu Dhabi;15=Texas;16=Brazil;17=Austria;18=Sochi;19=Mexico;20=Baku (Azerbaijan);21=Sakhir Short;22=Silverstone Short;23=Texas Short;24=Suzuka Short;25=Hanoi;26=Zandvoort;27=Imola;28=Portimao;29=Jeddah;30=Miami;31=Las Vegas;32=Losail");
        public static string[] mTeam = IdTable(256, "0=Mercedes;1=Ferrari;2=Red Bull Racing;3=Williams;4=Aston Martin;5=Alpine;6=RB;7=Haas;8=McLaren;9=Sauber;41=F1 Generic;104=F1 Custom Team;143=Art GP '23;144=Campos '23;145=Carlin '23;146=PHM '23;147=Dams '23;148=Hitech '23;149=MP Motorsport '23;150=Prema '23;151=Trident '23;152=Van Amersfoort Racing '23;153=Virtuosi '23");
        public static string[] mF1Car = IdTable(256, "0=W15;1=SF-24;2=RB20;3=FW46;4=AMR24;5=A524;6=VCARB 01;7=VF-24;8=MCL38;9=C44");
        public static Dictionary<int, string> mDriversNameModern = IdPairs("0=Carlos Sainz;1=Daniil Kvyat;2=Daniel Ricciardo;3=Fernando Alonso;4=Felipe Massa;6=Kimi Raikkonen;7=Lewis Hamilton;9=Max Verstappen;10=Nico Hulkenberg;11=Kevin Magnussen;12=Romain Grosjean;13=Sebastian Vettel;14=Sergio Perez;15=Valtteri Bottas;17=Esteban Ocon;19=Lance Stroll;50=George Russell;54=Lando Norris;58=Charles Leclerc;59=Pierre Gasly;62=Alexander Albon;63=Nicholas Latifi;74=Antonio Giovinazzi;75=Robert Kubica;76=Alain Prost;77=Ayrton Senna;79=Nikita Mazepin;80=Guanyu Zhou;81=Mick Schumacher;90=Michael Schumacher;94=Yuki Tsunoda;109=Jenson Button;110=David Coulthard;111=Nico Rosberg;112=Oscar Piastri;113=Liam Lawson;125=Mark Webber;126=Jacques Villeneuve;132=Logan Sargeant;136=Jack Doohan;141=Kamui Kobayashi;142=Pastor Maldonado;143=Mika Hakkinen;144=Nigel Mansell");
        public static string[] mSession2 = { "Unknown", "P1", "P2", "P3", "ShortP", "Q1", "Q2", "Q3", "ShortQ", "OSQ", "SQ1", "SQ2", "SQ3", "ShortSQ", "OSSQ", "R", "R2", "R3", "TT" };
        // Also the session names stored with laps in the team database (Laptimes.session), which the hall of fame looks up.
        public static string[] mSession3 = { "Unknown", "Practice 1", "Practice 2", "Practice 3", "Short Practice", "Q1", "Q2", "Q3", "Short Q", "QSQ", "Sprint Shootout 1", "Sprint Shootout 2", "Sprint Shootout 3", "Short Sprint Shootout", "One-Shot Sprint Shootout", "Race", "R2", "R3", "Time Trial" };
        public static string[] mSession4 = { "-", "FP1", "FP2", "FP3", "Short FP", "Q1", "Q2", "Q3", "Short Q", "OSQ", "SQ1", "SQ2", "SQ3", "Short SQ", "OSSQ", "Race", "Race 2", "Race 3", "Time Trial" };
        public static string[] mSessionEra = { "F1 Modern", "F1 Classic", "F2", "F1 Generic", "Beta", "n.a.", "Esports", "n.a.", "F1 World", "F1 Elimination" };
        public static string[] mFormula = mSessionEra;
        public static string[] mSessionLength = { "None", "n.a.", "Very Short", "Short", "Medium", "Medium Long", "Long", "Full" };
        public static string[] mResultStatus = { "Invalid", "Inactive", "Active", "Finished", "DNF", "DSQ", "Not Classified", "Retired" };
        public static string[] mFuelMix = { "Lean", "Standard", "Rich", "Max" };
        /// <summary>
        /// Tyre names by visual compound (mTyre, mTyreLong) and by actual compound (mTyreCompound).
        /// </summary>
        public static string[] mTyre = IdTable(23, "7=I;8=W;9=D;10=W;11=SS;12=S;13=M;14=H;15=W;16=S;17=M;18=H;19=SS;20=S;21=M;22=H");
        public static string[] mTyreLong = IdTable(23, "7=Inter;8=Wet;9=Dry;10=Wet;11=Super Soft;12=Soft;13=Medium;14=Hard;15=Wet;16=Soft;17=Medium;18=Hard;19=Super Soft;20=Soft;21=Medium;22=Hard");
        public static string[] mTyreCompound = IdTable(23, "7=Inter;8=Wet;9=Dry;10=Wet;11=Super Soft;12=Soft;13=Medium;14=Hard;15=Wet;16=C5;17=C4;18=C3;19=C2;20=C1;21=C0");
        /// <summary>
        /// Optimum tyre temperature window (°C) by actual compound: the slicks use the program's
        /// default 80..100 window; 0 means no window is known.
        /// </summary>
        public static int[] mTyreCompoundThresMin = Enumerable.Range(0, 23).Select(i => i == 9 || (i >= 11 && i <= 14) || (i >= 16 && i <= 21) ? 80 : 0).ToArray();
        public static int[] mTyreCompoundThresMax = mTyreCompoundThresMin.Select(t => t > 0 ? 100 : 0).ToArray();
        /// <summary>
        /// Tyre images by compound; null until StartTelemetry sets them up.
        /// </summary>
        public static Uri[] mTyreImg;
        public static Uri[] mFlag = ImageUris(256);
        /// <summary>
        /// Team logos by team id; slot 255 holds the user's own team logo.
        /// </summary>
        public static Uri[] mTeamLogo = ImageUris(256);
        public static string[] mAIcontrolled = { "Human", "AI" };
        public static string[] mYourTelemetry = { "[restricted]", "[public]" };
        public static string[] mOnlineNames = { " [names off]", " [names on]" };
        public static string[] mStatusReady = { "not ready", "ready", "spectating" };

        // ---- game data ----
        /// <summary>
        /// The latest packet of each kind as decoded (null until the first one comes), for the
        /// views that show a game value as it is; session history by car index.
        /// </summary>
        public static PacketMotionData m_lastMotion;
        public static PacketSessionData m_lastSession;
        public static PacketLapData m_lastLapData;
        public static PacketParticipantsData m_lastParticipants;
        public static PacketCarSetupData m_lastCarSetups;
        public static PacketCarTelemetryData m_lastCarTelemetry;
        public static PacketCarStatusData m_lastCarStatus;
        public static PacketFinalClassificationData m_lastFinalClassification;
        public static PacketLobbyInfoData m_lastLobby;
        public static PacketCarDamageData m_lastCarDamage;
        public static PacketMotionExData m_lastMotionEx;
        public static PacketSessionHistoryData[] m_lastSessionHistory = new PacketSessionHistoryData[22];
        /// <summary>
        /// Header of the last packet, and the length of its datagram (bytes).
        /// </summary>
        public static byte m_packetId;
        public static byte m_packetVersion;
        public static float m_sessionTime;
        public static uint m_frameIdentifier;
        public static int udp_package_length;
        public static ushort m_packetFormat;
        public static byte m_gameMajorVersion;
        public static byte m_gameMinorVersion;
        public static ulong m_sessionUID;
        /// <summary>
        /// The user's own multiplayer session id (typed or generated in Preferences).
        /// </summary>
        public static ulong m_sessionUID_private;
        /// <summary>
        /// When true, the session id of the analysis comes from the hash of m_sessionUID.
        /// </summary>
        public static bool m_sessionTypeT;
        public static byte m_playerCarIndex;
        public static byte m_trackId;
        public static byte m_sessionType;
        public static byte m_sessionLength;
        public static int m_sessionTimeLeft;
        public static sbyte m_trackTemperature;
        public static byte m_era;
        public static byte m_forecastAccuracy;
        public static WeatherForecastSample[] m_weatherForecastSample = new WeatherForecastSample[64];
        public static long m_seasonLinkIdentifier;
        public static long m_weekendLinkIdentifier;
        public static long m_sessionLinkIdentifier;
        public static int m_numCars;
        /// <summary>
        /// Number of cars holding a race position in the last lap data.
        /// </summary>
        public static int m_num_cars_calc;
        /// <summary>
        /// By car index: the driver id that keys the per-driver tables (m_teamID, m_driverNation,
        /// m_racenumber, driverName...). Online humans, who all carry the game's id 255, get 256 + car index.
        /// </summary>
        public static int[] m_driverIdAbr = new int[22];
        public static int[] m_DriverId = new int[22];
        public static int[] m_teamID = new int[300];
        public static int[] m_driverNation = new int[300];
        public static int[] m_racenumber = new int[300];
        /// <summary>
        /// By driver id: 1 = renamed from a file, 2 = name found in the team database.
        /// </summary>
        public static int[] m_driverRen = new int[300];
        /// <summary>
        /// By race position (1..22): the car index (m_Platz) and its driver id (m_Platz_ID, 299 = empty).
        /// </summary>
        public static int[] m_Platz = new int[24];
        public static int[] m_Platz_ID = Enumerable.Repeat(299, 24).ToArray();
        public static int[] m_position = new int[22];
        public static byte[] m_tyreVisualCompound = new byte[22];
        /// <summary>
        /// Top speed by car index: measured from the telemetry, and from the game's speed traps.
        /// </summary>
        public static float[] m_car_topSpeed = new float[22];
        public static float[] m_car_topSpeedF1 = new float[22];
        public static PacketTyreSetsData[] m_car_data12 = Enumerable.Range(0, 22).Select(i => new PacketTyreSetsData()).ToArray();
        /// <summary>
        /// Driver ids holding the session's best lap and best sectors (299 = none yet).
        /// </summary>
        public static int m_bestLap_DriverID = 299;
        public static int m_bestS1_DriverID = 299;
        public static int m_bestS2_DriverID = 299;
        public static int m_bestS3_DriverID = 299;
        /// <summary>
        /// Best lap of each car, one sample a metre: time into the lap (s) at lap distance k (m) in
        /// slot k, that distance, and the count of slots (the rival comparison indexes them by metre).
        /// </summary>
        public static float[,] m_s_lapBestTime = new float[22, LapSamples];
        public static float[,] m_s_BestLapDistance = new float[22, LapSamples];
        public static int[] m_s_zaehlerBestLapTime = new int[22];
        /// <summary>
        /// Player car's front right suspension velocity by lap number and sample, and the most samples of a lap.
        /// </summary>
        public static float[,] m_s_suspension3Velocity = new float[100, LapSamples];
        public static int m_s_TeleCntMax;
        /// <summary>
        /// Point counts of the loaded track map (whole lap, pit lane, sectors 1 and 2).
        /// </summary>
        public static int m1_gesamt1;
        public static int m1_gesamtBox;
        public static int m1_s1;
        public static int m1_s2;

        // ---- setup values of a loaded measurement ----
        public static int measfrontWing, measrearWing, measonThrottle, measoffThrottle, measEngineBraking;
        public static float measfrontCamber, measrearCamber, measfrontToe, measrearToe;
        public static int measfrontSuspension, measrearSuspension, measfrontAntiRollBar, measrearAntiRollBar;
        public static int measfrontSuspensionHeight, measrearSuspensionHeight, measbrakePressure, measbrakeBias, measfuelLoad;
        public static float measfrontRightTyrePressure, measfrontLeftTyrePressure, measrearRightTyrePressure, measrearLeftTyrePressure;

        // ---- multiplayer lobby, rows 1..22 ----
        public static int[] carNumberLobby = new int[23];
        public static int[] driverAILobby = new int[23];
        public static string[] driverNameLobby = Enumerable.Repeat("", 23).ToArray();
        public static int[] driverNationLobby = new int[23];
        public static int[] driverTelemetryLobby = new int[23];
        public static int[] driverOnlineNamesLobby = new int[23];
        public static int[] driverReadyStatus = new int[23];
        public static int[] teamLobby = new int[23];
        public static string[] multiFilter = { "" };
        public static SolidColorBrush myTeamBrush;

        // ---- receiver and copy targets ----
        public static int udp_listening_port_final = 20777;
        public static string ipAddress = "127.0.0.1";
        public static bool udp_copy_active1;
        public static bool udp_copy_active2;
        public static bool udp_copy_active2Fanalab;
        public static string udp_copy_address1 = "127.0.0.1";
        public static string udp_copy_address2 = "127.0.0.1";
        public static string udp_copy_address2Fanalab = "127.0.0.1";
        public static int udp_copy_port1 = 20778;
        public static int udp_copy_port2 = 20779;
        public static int udp_copy_port2Fanalab = 20780;
        public static IPAddress SendIPAdress1;
        public static IPAddress SendIPAdress2;
        public static IPEndPoint ip1;
        public static IPEndPoint ip2;
        public static long counterUDP;
        public static long counterUDP_StatPerSecond;
        public static long counterUDPTabRival;
        public static long counterUDPTabStrategy;
        public static int counterFrameIdError;

        private const int LapSamples = 10000;
        private static UdpClient udpReceiver;
        private static uint lastFrameIdentifier;
        private static byte[] carLapNumber = new byte[22];
        private static uint[] carBestLapMs = new uint[22];
        private static float[,] lapSampleTime = new float[22, LapSamples];
        private static int[] lapSampleCount = new int[22];
        private static float[] lapLastTime = new float[22], lapLastDistance = new float[22];
        private static int[] kpiLap = new int[22], kpiSamples = new int[22], kpiFullLoad = new int[22], kpiCoasting = new int[22];
        private static double[] kpiSteerTravel = new double[22];
        private static float[] kpiLastSteer = new float[22];
        private static uint[,] carBestTimesMs = new uint[4, 22];
        private static int suspensionLap, suspensionCount;
        private static float lastTotalDistance;
        private static string rivalNames = "";
        private static volatile bool uiUpdatePending;
        private static readonly CopyReduction copyReduction1 = new CopyReduction();

        private static Dictionary<int, string> IdPairs(string pairs)
        {
            return pairs.Split(';').Select(p => p.Split('=')).ToDictionary(p => int.Parse(p[0]), p => p[1]);
        }

        private static string[] IdTable(int size, string pairs)
        {
            var table = Enumerable.Repeat("", size).ToArray();
            foreach (var pair in IdPairs(pairs))
                table[pair.Key] = pair.Value;
            return table;
        }

        /// <summary>
        /// The flag, team-logo and tyre art is not shipped: every id shows the blank placeholder at
        /// the team-logo path the code names.
        /// </summary>
        private static Uri[] ImageUris(int count)
        {
            return Enumerable.Repeat(new Uri("\\Images\\Logos\\Logo_Team33.png", UriKind.Relative), count).ToArray();
        }

        /// <summary>
        /// Starts receiving the game's telemetry on udp_listening_port_final; called once when the
        /// main window opens.
        /// </summary>
        public void StartTelemetry()
        {
            mTyreImg = ImageUris(23);
            try
            {
                ipAddress = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? ipAddress;
                udpReceiver = new UdpClient(udp_listening_port_final);
            }
            catch (SocketException ex)
            {
                debugLog(DateTime.Now + ": UDP port " + udp_listening_port_final + " can't be opened: " + ex.Message);
                return;
            }
            new Thread(ReceiveTelemetry) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Receives each packet, sends its copies, decodes it into the game data and, once a
        /// second, refreshes the open analysis tab.
        /// </summary>
        private void ReceiveTelemetry()
        {
            var remote = new IPEndPoint(IPAddress.Any, 0);
            using var sender = new UdpClient();
            long second = Environment.TickCount64, counterSecond = 0;
            while (true)
            {
                byte[] data = udpReceiver.Receive(ref remote);
                counterUDP++;
                try
                {
                    TelemetryPackets.Forward(sender, data, (udp_copy_active1 && copyReduction1.Take(data, pDrFactor1), udp_copy_address1, udp_copy_port1), (udp_copy_active2, udp_copy_address2, udp_copy_port2), (udp_copy_active2Fanalab, udp_copy_address2Fanalab, udp_copy_port2Fanalab));
                    PacketHeader packet = TelemetryPackets.Decode(data);
                    if (packet != null)
                    {
                        udp_package_length = data.Length;
                        ApplyPacket(packet);
                    }
                }
                catch (Exception ex)
                {
                    // A packet that fails is skipped; the receiver goes on with the next one.
                    Dispatcher.InvokeAsync(() => debugLog(DateTime.Now + ": UDP packet skipped: " + ex.Message));
                }
                if (Environment.TickCount64 - second >= 1000)
                {
                    counterUDP_StatPerSecond = counterUDP - counterSecond;
                    counterSecond = counterUDP;
                    second = Environment.TickCount64;
                    if (!uiUpdatePending)
                    {
                        uiUpdatePending = true;
                        Dispatcher.InvokeAsync(RefreshTab);
                    }
                }
            }
        }

        /// <summary>
        /// Once a second, on the UI thread: redraws the analysis tab on show (displayTabCycle)
        /// and the open live windows.
        /// </summary>
        private static void RefreshTab()
        {
            try
            {
                if (windowTab.IsVisible)
                {
                    RefreshView(RefreshShownTab);
                    RefreshView(windowTab.ShowSessionTabs);
                }
                if (pStreamWindow) RefreshView(windowStream.UpdateLive);
                if (pDebugWindow) RefreshView(windowDebug.UpdateLive);
                if (pRaceTableTiming) RefreshView(UpdateRaceTimingTable);
                if (pBestLapTimings) RefreshView(UpdateBestLapTimings);
                if (pStats) RefreshView(FollowStats);
                RefreshView(UpdateFinalClassification);
                if (triggerRivalSelection) RefreshView(RefreshRivalSelection);
                if (pVehicleStatus) RefreshView(windowVehicleStatus.UpdateLive);
                if (pWidget1 && pDisplayInGameWindow) RefreshView(windowRace1.UpdateLive);
                if (windowRace2.IsVisible) RefreshView(() => windowRace2.UpdateLive(false));
                if (windowRace4.IsVisible) RefreshView(windowRace4.UpdateLive);
                if (windowRaceSpeedo_V1.IsVisible) RefreshView(windowRaceSpeedo_V1.UpdateLive);
                if (windowRaceTrack.IsVisible) RefreshView(windowRaceTrack.UpdateLive);
            }
            finally
            {
                uiUpdatePending = false;
            }
        }

        /// <summary>
        /// Runs one view's refresh; a view that fails is skipped until the next second, as a
        /// failing packet is, and the other views still refresh.
        /// </summary>
        private static void RefreshView(Action view)
        {
            try
            {
                view();
            }
            catch (Exception ex)
            {
                debugLog(DateTime.Now + ": refresh skipped: " + ex.Message);
            }
        }

        /// <summary>
        /// The analysis tab on show, by displayTabCycle (the tabs' order).
        /// </summary>
        private static void RefreshShownTab()
        {
            switch (displayTabCycle)
            {
                case 0:
                    windowTab.UpdateTabTyre();
                    break;
                case 1:
                    UpdateTabTrack();
                    break;
                case 2:
                    UpdateTabBest();
                    break;
                case 3:
                    UpdateTabTiming();
                    break;
                case 4:
                    windowTab.UpdateTabVehicle();
                    break;
                case 5:
                    windowTab.UpdateTabRival(m_playerCarIndex);
                    break;
                case 6:
                    UpdateWindowTabSetup(m_playerCarIndex);
                    break;
                case 7:
                    UpdateTabCareerLive();
                    break;
                case 8:
                    windowTab.UpdateTab();
                    break;
                case 9:
                    windowTab.UpdateRacePrep();
                    break;
            }
        }

        /// <summary>
        /// Sets the game data from one decoded packet; a new session UID first clears the
        /// values that belong to one session (top speeds, best laps and sectors).
        /// </summary>
        private static void ApplyPacket(PacketHeader p)
        {
            m_packetFormat = p.m_packetFormat;
            m_gameMajorVersion = p.m_gameMajorVersion;
            m_gameMinorVersion = p.m_gameMinorVersion;
            m_packetId = p.m_packetId;
            m_packetVersion = p.m_packetVersion;
            m_sessionTime = p.m_sessionTime;
            m_frameIdentifier = p.m_frameIdentifier;
            if (p.m_sessionUID != m_sessionUID)
            {
                m_sessionUID = p.m_sessionUID;
                lastFrameIdentifier = 0;
                Array.Clear(m_car_topSpeed);
                Array.Clear(m_car_topSpeedF1);
                Array.Clear(carBestTimesMs);
                Array.Clear(carBestLapMs);
                Array.Clear(carLapNumber);
                Array.Clear(kpiLap);
                Array.Clear(m_s_zaehlerBestLapTime);
                Array.Clear(data_lap);
                Array.Clear(m_lastSessionHistory);
                Array.Clear(data_overtakes);
                m_bestLap_DriverID = m_bestS1_DriverID = m_bestS2_DriverID = m_bestS3_DriverID = 299;
            }
            if (p.m_frameIdentifier < lastFrameIdentifier)
                counterFrameIdError++;
            lastFrameIdentifier = p.m_frameIdentifier;
            if (p.m_playerCarIndex < 22)
                m_playerCarIndex = p.m_playerCarIndex;
            ApplyVehicleLive(p);

            switch (p)
            {
                case PacketSessionData s:
                    m_lastSession = s;
                    m_trackTemperature = s.m_trackTemperature;
                    m_sessionType = s.m_sessionType;
                    if (s.m_trackId >= 0)
                        m_trackId = (byte)s.m_trackId;
                    m_era = s.m_formula;
                    m_sessionTimeLeft = s.m_sessionTimeLeft;
                    s.m_weatherForecastSamples.CopyTo(m_weatherForecastSample, 0);
                    m_forecastAccuracy = s.m_forecastAccuracy;
                    m_seasonLinkIdentifier = s.m_seasonLinkIdentifier;
                    m_weekendLinkIdentifier = s.m_weekendLinkIdentifier;
                    m_sessionLinkIdentifier = s.m_sessionLinkIdentifier;
                    m_sessionLength = s.m_sessionLength;
                    m_aiDifficulty = s.m_aiDifficulty;
                    weatherAvailable = s.m_numWeatherForecastSamples > 0;
                    sprintRace = LiveTiming.IsSprintWeekend(s);
                    break;
                case PacketMotionData mo:
                    m_lastMotion = mo;
                    break;
                case PacketLapData l:
                    m_lastLapData = l;
                    int cars = 0;
                    for (int i = 0; i < 22; i++)
                    {
                        LapData d = l.m_lapData[i];
                        m_position[i] = d.m_carPosition;
                        if (d.m_carPosition > 0 && d.m_carPosition <= 22)
                        {
                            m_Platz[d.m_carPosition] = i;
                            m_Platz_ID[d.m_carPosition] = m_driverIdAbr[i];
                            cars++;
                        }
                        RecordLapSample(i, d);
                        data_stops[i] = d.m_numPitStops;
                        // Values kept by driver id are taken only from the active cars.
                        if (i < m_numCars)
                        {
                            int id = m_driverIdAbr[i];
                            data_timePena[id] = d.m_penalties;
                            data_numWarnings[id] = d.m_totalWarnings;
                            data_numCornerWarnings[id] = d.m_cornerCuttingWarnings;
                            data_numUnserverdDTPens[id] = d.m_numUnservedDriveThroughPens;
                            data_numUnserverdSGPens[id] = d.m_numUnservedStopGoPens;
                        }
                    }
                    // The player's distance driven grows by the whole metres of each step forward
                    // of the car's total distance; a flashback or a new session does not count.
                    float total = l.m_lapData[m_playerCarIndex].m_totalDistance;
                    if (total > lastTotalDistance && total - lastTotalDistance < 100)
                        TT_DistanceDriven += (long)total - (long)lastTotalDistance;
                    lastTotalDistance = total;
                    for (int pos = cars + 1; pos < 24; pos++)
                        m_Platz_ID[pos] = 299;
                    m_num_cars_calc = cars;
                    break;
                case PacketParticipantsData pa:
                    m_lastParticipants = pa;
                    m_numCars = pa.m_numActiveCars;
                    for (int i = 0; i < m_numCars && i < 22; i++)
                    {
                        ParticipantData d = pa.m_participants[i];
                        int id = d.m_driverId < 255 ? d.m_driverId : 256 + i;
                        m_DriverId[i] = m_driverIdAbr[i] = id;
                        m_teamID[id] = d.m_teamId;
                        m_driverNation[id] = d.m_nationality;
                        m_racenumber[id] = d.m_raceNumber;
                        driverTelemetry[id] = d.m_yourTelemetry;
                        driverOnlineNames[id] = d.m_showOnlineNames;
                    }
                    global_driverID = m_driverIdAbr[m_playerCarIndex];
                    getNamesReady = true;
                    // The rival choice offers the cars in car order, each under the name kept
                    // for its driver (the game's name where none is kept).
                    var names = Enumerable.Range(0, Math.Min(m_numCars, 22)).Select(CarName).ToArray();
                    if (string.Join("\n", names) != rivalNames)
                    {
                        rivalNames = string.Join("\n", names);
                        System.Windows.Application.Current?.Dispatcher.InvokeAsync(() =>
                        {
                            RivalNameItems.Clear();
                            for (int i = 0; i < names.Length; i++)
                                RivalNameItems.Add(new Driver { Idx = i, Name = names[i] });
                        });
                    }
                    break;
                case PacketCarSetupData su:
                    m_lastCarSetups = su;
                    for (int i = 0; i < 22; i++)
                    {
                        CarSetupData d = su.m_carSetups[i];
                        frontWing[i] = d.m_frontWing;
                        rearWing[i] = d.m_rearWing;
                        onThrottle[i] = d.m_onThrottle;
                        offThrottle[i] = d.m_offThrottle;
                        frontCamber[i] = d.m_frontCamber;
                        rearCamber[i] = d.m_rearCamber;
                        frontToe[i] = d.m_frontToe;
                        rearToe[i] = d.m_rearToe;
                        frontSuspension[i] = d.m_frontSuspension;
                        rearSuspension[i] = d.m_rearSuspension;
                        frontAntiRollBar[i] = d.m_frontAntiRollBar;
                        rearAntiRollBar[i] = d.m_rearAntiRollBar;
                        frontSuspensionHeight[i] = d.m_frontSuspensionHeight;
                        rearSuspensionHeight[i] = d.m_rearSuspensionHeight;
                        brakePressure[i] = d.m_brakePressure;
                        brakeBias[i] = d.m_brakeBias;
                        engineBraking[i] = d.m_engineBraking;
                        rearLeftTyrePressure[i] = d.m_rearLeftTyrePressure;
                        rearRightTyrePressure[i] = d.m_rearRightTyrePressure;
                        frontLeftTyrePressure[i] = d.m_frontLeftTyrePressure;
                        frontRightTyrePressure[i] = d.m_frontRightTyrePressure;
                        ballast[i] = d.m_ballast;
                        fuelLoad[i] = d.m_fuelLoad;
                    }
                    break;
                // The per-lap values (data_topSpeed, data_tyres, data_fuel, data_ersDeployed,
                // data_tyresWear) are kept current in the slot of the car's running lap, so each
                // completed lap keeps its values from the moment it completed.
                case PacketCarTelemetryData t:
                    m_lastCarTelemetry = t;
                    raceStart.Telemetry(t);
                    for (int i = 0; i < 22; i++)
                    {
                        CarTelemetryData d = t.m_carTelemetryData[i];
                        m_car_topSpeed[i] = Math.Max(m_car_topSpeed[i], d.m_speed);
                        data_topSpeed[i, carLapNumber[i]] = Math.Max(data_topSpeed[i, carLapNumber[i]], d.m_speed);
                        RecordDrivingKpi(i, d);
                        tyreTempLapAverage.Add(i, carLapNumber[i], d.m_tyresInnerTemperature);
                    }
                    break;
                case PacketEventData e:
                    ApplyEvent(e);
                    break;
                case PacketCarStatusData c:
                    m_lastCarStatus = c;
                    for (int i = 0; i < 22; i++)
                    {
                        CarStatusData d = c.m_carStatusData[i];
                        m_tyreVisualCompound[i] = d.m_visualTyreCompound;
                        data_fuelAct[i] = d.m_fuelInTank;
                        data_fuel[i, carLapNumber[i]] = d.m_fuelInTank;
                        data_tyres[i, carLapNumber[i]] = d.m_visualTyreCompound;
                        data_ersDeployed[i, carLapNumber[i]] = d.m_ersDeployedThisLap;
                        if (i < m_numCars)
                            data_energy[m_driverIdAbr[i]] = d.m_ersStoreEnergy;
                    }
                    break;
                case PacketCarDamageData dm:
                    m_lastCarDamage = dm;
                    for (int i = 0; i < m_numCars && i < 22; i++)
                    {
                        int id = m_driverIdAbr[i];
                        CarDamageData d = dm.m_carDamageData[i];
                        data_tyreWearWorstLife[id] = d.m_tyresWear.Max();
                        data_tyresWear[i, carLapNumber[i]] = data_tyreWearWorstLife[id];
                        data_frontWingDamageL[id] = d.m_frontLeftWingDamage;
                        data_frontWingDamageR[id] = d.m_frontRightWingDamage;
                        data_rearWingDamage[id] = d.m_rearWingDamage;
                    }
                    break;
                case PacketFinalClassificationData fc:
                    m_lastFinalClassification = fc;
                    // The result by finishing position 1..numCars: name (the one kept for the
                    // driver, else the game's), abbreviation and the position itself.
                    finishNumDrivers = Math.Min(fc.m_numCars, (byte)22);
                    finalDriverCar = LiveTiming.CarsByPosition(fc);
                    for (int i = 0; i < finishNumDrivers; i++)
                    {
                        int pos = fc.m_classificationData[i].m_position, id = m_driverIdAbr[i];
                        if (pos < 1 || pos > 22)
                            continue;
                        finalDriverPos[pos] = pos;
                        finalDriverName[pos] = CarName(i);
                        finalDriverNameAbrv[pos] = driverAbr[id];
                    }
                    break;
                case PacketLobbyInfoData lobby:
                    m_lastLobby = lobby;
                    for (int i = 0; i < 22; i++)
                    {
                        LobbyInfoData d = lobby.m_lobbyPlayers[i];
                        driverAILobby[i + 1] = d.m_aiControlled;
                        teamLobby[i + 1] = d.m_teamId;
                        driverNationLobby[i + 1] = d.m_nationality;
                        driverNameLobby[i + 1] = d.m_name;
                        carNumberLobby[i + 1] = d.m_carNumber;
                        driverReadyStatus[i + 1] = d.m_readyStatus;
                        driverTelemetryLobby[i + 1] = d.m_yourTelemetry;
                        driverOnlineNamesLobby[i + 1] = d.m_showOnlineNames;
                    }
                    break;
                case PacketSessionHistoryData h when h.m_carIdx < 22:
                    int car = h.m_carIdx, laps = 0;
                    m_lastSessionHistory[car] = h;
                    carBestTimesMs[0, car] = h.m_bestLapTimeInMS;
                    for (int k = 0; k < 3; k++)
                        carBestTimesMs[k + 1, car] = h.m_bestSectorTimeInMS[k];
                    m_bestLap_DriverID = BestDriver(0, out temp_FastestLapTime);
                    m_bestS1_DriverID = BestDriver(1, out temp_verybestS1R);
                    m_bestS2_DriverID = BestDriver(2, out temp_verybestS2R);
                    m_bestS3_DriverID = BestDriver(3, out temp_verybestS3R);
                    temp_bestLap[car] = h.m_bestLapTimeInMS / 1000.0;
                    temp_bestS1R[car] = h.m_bestSectorTimeInMS[0] / 1000.0;
                    temp_bestS2R[car] = h.m_bestSectorTimeInMS[1] / 1000.0;
                    temp_bestS3R[car] = h.m_bestSectorTimeInMS[2] / 1000.0;
                    // The completed laps, numbered from 1; the running lap has no time yet.
                    for (; laps < h.m_numLaps && h.m_lapTimesInMS[laps, 0] > 0; laps++)
                    {
                        data_lapTime[car, laps + 1] = h.m_lapTimesInMS[laps, 0] / 1000.0;
                        data_s1[car, laps + 1] = h.m_lapTimesInMS[laps, 1] / 1000.0;
                        data_s2[car, laps + 1] = h.m_lapTimesInMS[laps, 2] / 1000.0;
                        data_s3[car, laps + 1] = h.m_lapTimesInMS[laps, 3] / 1000.0;
                        data_invalid[car, laps + 1] = (h.m_lapValidBitFlags[laps] & 1) == 0 ? 1 : 0;
                    }
                    if (laps > data_lap[car])
                    {
                        triggerNewLapTimePersonal |= car == m_playerCarIndex;
                        triggerNewLapTimeRival |= car == rivalPlayerIndex;
                    }
                    data_lap[car] = laps;
                    temp_lastLap[car] = laps > 0 ? data_lapTime[car, laps] : 0;
                    break;
                case PacketTyreSetsData ts when ts.m_carIdx < 22:
                    m_car_data12[ts.m_carIdx] = ts;
                    break;
                case PacketMotionExData m:
                    m_lastMotionEx = m;
                    int lap = carLapNumber[m_playerCarIndex];
                    if (lap != suspensionLap)
                    {
                        suspensionLap = lap;
                        suspensionCount = 0;
                    }
                    if (lap < 100 && suspensionCount < LapSamples)
                    {
                        m_s_suspension3Velocity[lap, suspensionCount++] = m.m_suspensionVelocity[3];
                        m_s_TeleCntMax = Math.Max(m_s_TeleCntMax, suspensionCount);
                    }
                    break;
            }
            RecordPacket(p);
        }

        /// <summary>
        /// Adds the car's sample to its current lap, one time a metre: each metre passed since the
        /// last sample gets the time interpolated between the two samples. When a new lap starts and
        /// the lap just ended is the car's best so far, its samples become the car's best lap.
        /// </summary>
        private static void RecordLapSample(int car, LapData d)
        {
            if (d.m_currentLapNum != carLapNumber[car])
            {
                if (carLapNumber[car] > 0 && d.m_lastLapTimeInMS > 0 && (carBestLapMs[car] == 0 || d.m_lastLapTimeInMS < carBestLapMs[car]))
                {
                    carBestLapMs[car] = d.m_lastLapTimeInMS;
                    for (int k = 0; k < lapSampleCount[car]; k++)
                    {
                        m_s_lapBestTime[car, k] = lapSampleTime[car, k];
                        m_s_BestLapDistance[car, k] = k;
                    }
                    m_s_zaehlerBestLapTime[car] = lapSampleCount[car];
                }
                carLapNumber[car] = d.m_currentLapNum;
                lapSampleCount[car] = 0;
                lapLastTime[car] = lapLastDistance[car] = 0;
                data_topSpeed[car, d.m_currentLapNum] = 0;
            }
            if (d.m_lapDistance < 0)
                return;
            float time = d.m_currentLapTimeInMS / 1000f;
            for (int k = lapSampleCount[car]; k <= d.m_lapDistance && k < LapSamples; k++)
                lapSampleTime[car, k] = d.m_lapDistance > lapLastDistance[car] ? lapLastTime[car] + (time - lapLastTime[car]) * (k - lapLastDistance[car]) / (d.m_lapDistance - lapLastDistance[car]) : time;
            lapSampleCount[car] = Math.Max(lapSampleCount[car], Math.Min((int)d.m_lapDistance + 1, LapSamples));
            lapLastTime[car] = time;
            lapLastDistance[car] = d.m_lapDistance;
        }

        /// <summary>
        /// Keeps the driving figures of the car's running lap current from each telemetry sample:
        /// data_fullLoad = share (%) of the lap's samples at full throttle (at least 90 %),
        /// data_coasting = share (%) of the samples with neither throttle nor brake (both under 5 %),
        /// data_KPIsteer = the steering travel of the lap, in % of one full lock (sum of the changes
        /// of the steering between samples; the smoother, the lower).
        /// </summary>
        private static void RecordDrivingKpi(int car, CarTelemetryData d)
        {
            int lap = carLapNumber[car];
            if (lap != kpiLap[car])
            {
                kpiLap[car] = lap;
                kpiSamples[car] = kpiFullLoad[car] = kpiCoasting[car] = 0;
                kpiSteerTravel[car] = 0;
                kpiLastSteer[car] = d.m_steer;
            }
            kpiSamples[car]++;
            kpiFullLoad[car] += d.m_throttle >= 0.9f ? 1 : 0;
            kpiCoasting[car] += d.m_throttle < 0.05f && d.m_brake < 0.05f ? 1 : 0;
            kpiSteerTravel[car] += Math.Abs(d.m_steer - kpiLastSteer[car]) * 100;
            kpiLastSteer[car] = d.m_steer;
            data_fullLoad[car, lap] = 100.0 * kpiFullLoad[car] / kpiSamples[car];
            data_coasting[car, lap] = 100.0 * kpiCoasting[car] / kpiSamples[car];
            data_KPIsteer[car, lap] = kpiSteerTravel[car];
        }

        /// <summary>
        /// Driver id of the car with the lowest time in row k of carBestTimesMs (0 = lap, 1..3 = sectors),
        /// and that time in seconds (0 = none yet).
        /// </summary>
        private static int BestDriver(int k, out double seconds)
        {
            int best = -1;
            for (int car = 0; car < 22; car++)
                if (carBestTimesMs[k, car] > 0 && (best < 0 || carBestTimesMs[k, car] < carBestTimesMs[k, best]))
                    best = car;
            seconds = best < 0 ? 0 : carBestTimesMs[k, best] / 1000.0;
            return best < 0 ? 299 : m_driverIdAbr[best];
        }
    }
}
