using MaterialDesignThemes.Wpf;
using MahApps.Metro.IconPacks;
using MathNet.Numerics.Statistics;
using Microsoft.Win32;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Net.Sockets;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;
using System.Windows.Threading;
using static TeamTelemetry_F1_2023.TabWindow;
using System.Windows.Media.Animation;
using Microsoft.VisualBasic;
using System.Security.Cryptography;
using LiveCharts;
using LiveCharts.Wpf;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Data.SQLite;
using System.Windows.Resources;
using TeamTelemetry_F1_2023;


namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
	{
		/// <summary>
		/// Static, so every TabWindow instance and any other code reading it share one career
		/// history list; a bound view sees additions made from anywhere.
		/// </summary>
		public static ObservableCollection<CareerHistory> careerHistoryData = new ObservableCollection<CareerHistory>();
		/// <summary>
		/// Custom numeric format with one fixed decimal and no forced leading digit, so 12.34
		/// renders as "12.3" and 0.5 as ".5".
		/// </summary>
		private const string V = "##.0";
		public static System.Windows.Media.SolidColorBrush temp_bestS1Color;
		public static System.Windows.Media.SolidColorBrush temp_bestS2Color;
		public static System.Windows.Media.SolidColorBrush temp_bestS3Color;

		public static System.Windows.Media.SolidColorBrush m_LapColor;

		/// <summary>
		/// Static and shared like the career list; the sorted copy below is per instance and has to
		/// be rebuilt from this one whenever the order matters.
		/// </summary>
		public static ObservableCollection<TopSpeed> topSpeedInfoTable = new ObservableCollection<TopSpeed>();
		/// <summary>
		/// Holds the same TopSpeed items as topSpeedInfoTable in display order. It is a separate
		/// collection, so changes to the source do not reach it by themselves.
		/// </summary>
		ObservableCollection<TopSpeed> topSpeedInfoTableSorted = new ObservableCollection<TopSpeed>();

		bool pTopSpeedSource = false;

		/// <summary>
		/// Static history collections shared by every window instance; clearing them in one place
		/// empties them for all readers.
		/// </summary>
		public static ObservableCollection<SessionHistortyData> tyreWearCollection = new ObservableCollection<SessionHistortyData>();
		public static ObservableCollection<SessionHistoryDataFuel> fuelConsumptionCollection = new ObservableCollection<SessionHistoryDataFuel>();

		/// <summary>
		/// Fill counts for the two benchmark series sets below. Counter 1 belongs to the mB1_*
		/// arrays and counter 2 to the mB2_* arrays.
		/// </summary>
		long benchmarkCounter1 = 0, benchmarkCounter2 = 0;
		/// <summary>
		/// Each benchmark series has a fixed 3600 slots, and the B1 and B2 arrays are paired by
		/// metric so both runs can be plotted on one axis. The counter for a run must stay within
		/// 0..3600.
		/// </summary>
		/// <summary>
		/// The H variant keeps a second temperature series next to mB1_GPUTemp. It follows the same
		/// counter and size as the other B1 arrays.
		/// </summary>

		/// <summary>
		/// Every mR_* array is sized by TABLE_DATA_SIZE and read at the same index, so sample i of
		/// each signal describes one point of the loaded lap. Change the size of one and you must
		/// change all of them, and the mC_* arrays too.
		/// </summary>

		/// <summary>
		/// The mC_* arrays mirror the mR_* arrays one to one for the comparison measurement. They
		/// keep the same length and signal set, so the two laps can be overlaid index by index.
		/// </summary>

		/// <summary>
		/// The sample counts in use for the reference and comparison arrays start at 0, meaning
		/// nothing is loaded. They should never exceed TABLE_DATA_SIZE.
		/// </summary>
		public static int laengeMessung1 = 0;
		public static int laengeMessungC1 = 0;
		public static int distance;
		public static int tda_tracknumber;

		/// <summary>
		/// These arrays have their own fixed capacity of 30000, which is independent of
		/// TABLE_DATA_SIZE.
		/// </summary>


		/// <summary>
		/// Indices into telemetryScenarios1, 2 and 3. The default 0 picks the first entry of each
		/// list.
		/// </summary>

		/// <summary>
		/// Bounds of the tyre temperature band treated as optimal, with the minimum below the
		/// maximum. Readings from 74 to 108 fall inside it.
		/// </summary>

		/// <summary>
		/// Five slots, all starting at zero.
		/// </summary>

		double cursorX_offset = 0;

		/// <summary>
		/// The position of each entry is the value stored in telemetryScenariosSelection1.
		/// Reordering or inserting entries changes which chart an existing index selects. The same
		/// holds for the two lists below.
		/// </summary>



		/// <summary>
		/// Starts empty, so a comparison against the previous command cannot match on the first
		/// run.
		/// </summary>


		//histogram

		double T2max = 0, T2avgSum = 0, T2maxH = 0, T2avgSumH = 0;

		/// <summary>
		/// An empty string means no career session has been chosen yet.
		/// </summary>


		//compare rival
		int distanceRival, distancePersonal;

		/// <summary>
		/// Two-slot lap time buffers for the rival and the personal driver. Both start at zero.
		/// </summary>

		bool myTDAActive = false;

		//setup User input
		public static long setupm1_s1 = 0, setupm1_s2 = 0, setup1_mgesamt1 = 0;
		public static int setupposx_old = 0, setupposy_old = 0;
		public static double rotateSetup = 0;
		public static int zx_startSetup;
		public static int zy_startSetup;

		/// <summary>
		/// Static polylines and point collections are shared by every instance. A second window
		/// that draws into them would change what the first one shows.
		/// </summary>
		public static Polyline myTrackPolyline1;
		public static Polyline myTrackPolyline2;
		public static Polyline myTrackPolyline3;
		public static Polyline myTrackPolylineBox;
		public static System.Windows.Media.PointCollection myPointCollection1;
		public static System.Windows.Media.PointCollection myPointCollection2;
		public static System.Windows.Media.PointCollection myPointCollection3;
		public static System.Windows.Media.PointCollection myPointCollectionBox;
		public static System.Windows.Media.PointCollection myPointCollection;
		public static System.Windows.Point myPoint;
		public static double fscaleSetup;
		public static MyVisualHostSetup hostVisualSetup;
		private static FormattedText ftDescription;
		private bool showGrSetupCompare = false;
		private bool mouseButtonDown = false;
		private double zoomWindowX_Start = 0;
		/// <summary>
		/// Cursor positions for the zoom window. cursorXbegin and cursorXend bound the selected
		/// range, and mouseButtonDown tells whether a drag is in progress.
		/// </summary>
		System.Windows.Point cursor1 = new System.Windows.Point(), cursorXbegin = new System.Windows.Point(), cursorXend = new System.Windows.Point();
		static System.Windows.Point cursor1X = new System.Windows.Point();
		/// <summary>
		/// The value -1 is a "no session yet" marker, so the first real session index always counts
		/// as a change.
		/// </summary>

		//Pitstop
		public const int MAX_LAP_MEAS = 500;
		/// <summary>
		/// The value -1 means no session type has been received yet. It is distinct from every
		/// valid type index.
		/// </summary>
		bool showPitStopStrategy = false;
		/// <summary>
		/// The per-stint lap time and tyre wear bases come in threes because the planner supports
		/// at most three stints, and numStints says how many of them are active.
		/// </summary>
		double lapTimeStint1Base, lapTimeStint2Base, lapTimeStint3Base;
		double tyreWearStint1Base, tyreWearStint2Base, tyreWearStint3Base;
		/// <summary>
		/// The averages come at three levels: race only, whole weekend, and the plain value that is
		/// actually used, which is filled from one of the first two. SS is the super soft compound,
		/// matching lb_AvgTyreWearSuperSoft.
		/// </summary>
		double avgTyreWearSoftRace, avgTyreWearMediumRace, avgTyreWearHardRace, avgTyreWearInterRace, avgTyreWearWetRace, avgTyreWearSSRace;
		double avgTyreWearSoftWeekend, avgTyreWearMediumWeekend, avgTyreWearHardWeekend, avgTyreWearInterWeekend, avgTyreWearWetWeekend, avgTyreWearSSWeekend;
		double avgTyreWearSoft, avgTyreWearMedium, avgTyreWearHard, avgTyreWearInter, avgTyreWearWet, avgTyreWearSS;

		double avgLapTimeSoftRace, avgLapTimeMediumRace, avgLapTimeHardRace, avgLapTimeInterRace, avgLapTimeWetRace, avgLapTimeSSRace;
		double avgLapTimeSoftWeekend, avgLapTimeMediumWeekend, avgLapTimeHardWeekend, avgLapTimeInterWeekend, avgLapTimeWetWeekend, avgLapTimeSSWeekend;
		double avgLapTimeSoft, avgLapTimeMedium, avgLapTimeHard, avgLapTimeInter, avgLapTimeWet, avgLapTimeSS;
		double laptime, avgLapTime, avgLapTimeWeekend;
		int counterPitStopStrategy = 0;
		double sumLapTime;
		/// <summary>
		/// Wear samples per compound have a fixed capacity of 2000, and the worst case and time
		/// delta tables hold 30 entries per compound. Indices must stay inside these sizes.
		/// </summary>
		double[] tyreWearDataSoft = new double[2000];
		double[] tyreWearDataMedium = new double[2000];
		double[] tyreWearDataHard = new double[2000];
		double[] tyreWearDataInter = new double[2000];
		double[] tyreWearDataWet = new double[2000];
		double[] tyreWearDataSS = new double[2000];
		double[] tyreWearWorstSoft = new double[30];
		double[] tyreWearWorstMedium = new double[30];
		double[] tyreWearWorstHard = new double[30];
		double[] tyreWearWorstInter = new double[30];
		double[] tyreWearWorstWet = new double[30];
		double[] tyreWearWorstSS = new double[30];
		double[] tyreWearTimeDeltaSoft = new double[30];
		double[] tyreWearTimeDeltaMedium = new double[30];
		double[] tyreWearTimeDeltaHard = new double[30];
		double[] tyreWearTimeDeltaInter = new double[30];
		double[] tyreWearTimeDeltaWet = new double[30];
		double[] tyreWearTimeDeltaSS = new double[30];
		double pitstopStrategyFuelLoad;
		/// <summary>
		/// Stint boundaries are lap numbers. For a sound plan, stint1end should come before
		/// stint2begin, and so on in order up to stint3end within raceLapLength.
		/// </summary>
		double stintFuelCons, stint1TyreWear, stint2TyreWear, stint3TyreWear, fuelConsAvg;
		/// <summary>
		/// Eight forecast slots, matching lb_WeatherTimeCurrent plus lb_WeatherTime1..7 and
		/// iconWeather0..7. Slot 0 is the current condition.
		/// </summary>
		/// <summary>
		/// Rain values come in five slots, fewer than the eight weather slots.
		/// </summary>
		int tyreHistorySelectedEra = 0;
		/// <summary>
		/// The default index into cmb_SessionLength. It assumes that combo box has at least four
		/// entries.
		/// </summary>
		int sessionLengthIdx = 3;

		int racePrepTrackId = 0;
		/// <summary>
		/// The position in this list is pitstopScenarioSelection, so index 0 is the current
		/// conditions and 1..6 are the forecasts at increasing times. Keep this order in step with
		/// any code that maps the index to a forecast offset.
		/// </summary>
		/// <summary>
		/// The default polynomial order is 6. A least-squares polynomial fit of order n needs at
		/// least n+1 data points, so short data sets need a lower order.
		/// </summary>

		/// <summary>
		/// These internal fields hold the named elements of the XAML markup. They are set when the
		/// component is initialised and are null before that, so no code may touch them earlier.
		/// </summary>
		internal TabControl tab_info;
		internal TabItem tb_strategy;
		internal GroupBox gb_WeatherInfo;
		internal Label lb_WeatherTimeCurrent;
		internal Label lb_WeatherTime1;
		internal Label lb_WeatherTime2;
		internal Label lb_WeatherTime3;
		internal Label lb_WeatherTime4;
		internal Label lb_WeatherTime5;
		internal Label lb_WeatherTime6;
		internal Label lb_WeatherTime7;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather0;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather1;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather2;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather3;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather4;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather5;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather6;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather7;
		internal Label lb_WeatherAcc0;
		internal Label lb_WeatherAcc1;
		internal Label lb_WeatherAcc2;
		internal Label lb_WeatherAcc3;
		internal Label lb_WeatherAcc4;
		internal Label lb_WeatherAcc5;
		internal Label lb_WeatherAcc6;
		internal Label lb_WeatherAcc7;
		internal Label lb_temp0;
		internal Label lb_temp1;
		internal Label lb_temp2;
		internal Label lb_temp3;
		internal Label lb_temp4;
		internal Label lb_temp5;
		internal Label lb_temp6;
		internal Label lb_temp7;
		internal Label lb_WeatherSession;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather8;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather9;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather10;
		internal Label lb_WeatherSession2;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather11;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather12;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather13;
		internal Label lb_WeatherSession3;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather14;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather15;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather16;
		internal Label lb_WeatherSession4;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather17;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather18;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather19;
		internal Label LbWeatherSessionRace;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather20;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather21;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather22;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather23;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather24;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather25;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather26;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather27;
		internal MaterialDesignThemes.Wpf.PackIcon iconWeather28;
		internal GroupBox gb_RainPrediction;
		internal LiveCharts.Wpf.CartesianChart myRainPreditionInfo1;
		internal LiveCharts.Wpf.Axis RightYAxis;
		internal LiveCharts.Wpf.Axis LeftYAxis;
		internal GroupBox gb_Tyres;
		internal Grid myTyreGrid;
		internal GroupBox gb_RadioMessages;
		internal ListBox lb_radioMsg;
		internal GroupBox gb_SessionInfo;
		internal Label lb_Tab0Info1;
		internal Label lb_Tab0Info2;
		internal Label lb_Tab0Info3;
		internal Label lb_Tab0Info4;
		internal Label lb_Tab0Info5;
		internal Label lb_Tab0Info6;
		internal Label lb_Tab0Info7;
		internal Label lb_Tab0Info8;
		internal Label lb_Tab0Info9;
		internal TabItem tb_Track;
		internal Canvas myCanvasRaceTrack;
		internal Polyline myPolyline;
		internal Canvas myCanvasRaceTrackPosition;
		internal Polyline myPolyline2;
		internal Label lb_trackLength;
		internal TabItem tb_Best;
		internal ListView lst_BestLapTimings;
		internal Label lb_m_session_time_left;
		internal Label lb_theoBestTime;
		internal Label lb_carsOnTrack;
		internal TabItem tb_Timing;
		internal Label lb_m_session_time_left2;
		internal Label lb_carsOnTrack2;
		internal ListView lstNames_temp;
		internal TabItem tb_vehicle;
		internal Rectangle rec_ERS;
		internal Label lb_ERS;
		internal Rectangle rec_FuelMix;
		internal Label lb_FuelMix;
		internal Rectangle rec_Pit;
		internal Label lb_Pit;
		internal Rectangle rec_DRS;
		internal Label lb_DRS;
		internal Rectangle rec_TrackStatus;
		internal Label lb_TrackStatus;
		internal Label lb_deltaSC;
		internal GroupBox gr_VehicleStatus;
		internal LiveCharts.Wpf.CartesianChart myChartEnginePower;
		internal LiveCharts.Wpf.CartesianChart myChartEngineTemp;
		internal Polygon rec_FLW_Damage;
		internal Label lb_FLW_Damage;
		internal Polygon rec_FRW_Damage;
		internal Label lb_FRW_Damage;
		internal Rectangle rec_FL_Brake;
		internal Rectangle rec_FL_TyreWear;
		internal Label lb_FL_tyreWear;
		internal MaterialDesignThemes.Wpf.PackIcon ic_FL_tyreDamage;
		internal MaterialDesignThemes.Wpf.PackIcon ic_FL_tempInner;
		internal MaterialDesignThemes.Wpf.PackIcon ic_FL_tempOuter;
		internal MahApps.Metro.IconPacks.PackIconMaterial ic_FL_tempBrake;
		internal Label lb_FL_tempInner;
		internal Label lb_FL_tempOuter;
		internal Label lb_FL_tempBrake;
		internal Label lb_FL_pressure;
		internal Label lb_FR_pressure;
		internal Label lb_RL_pressure;
		internal Label lb_RR_pressure;
		internal Rectangle rec_FR_Brake;
		internal Rectangle rec_FR_TyreWear;
		internal MaterialDesignThemes.Wpf.PackIcon ic_FR_tyreDamage;
		internal Label lb_FR_tyreWear;
		internal MaterialDesignThemes.Wpf.PackIcon ic_FR_tempInner;
		internal MaterialDesignThemes.Wpf.PackIcon ic_FR_tempOuter;
		internal MahApps.Metro.IconPacks.PackIconMaterial ic_FR_tempBrake;
		internal Label lb_FR_tempInner;
		internal Label lb_FR_tempOuter;
		internal Label lb_FR_tempBrake;
		internal Rectangle rec_RL_Brake;
		internal Rectangle rec_RL_TyreWear;
		internal Label lb_RL_tyreWear;
		internal MaterialDesignThemes.Wpf.PackIcon ic_RL_tyreDamage;
		internal MaterialDesignThemes.Wpf.PackIcon ic_RL_tempInner;
		internal MaterialDesignThemes.Wpf.PackIcon ic_RL_tempOuter;
		internal MahApps.Metro.IconPacks.PackIconMaterial ic_RL_tempBrake;
		internal Label lb_RL_tempInner;
		internal Label lb_RL_tempOuter;
		internal Label lb_RL_tempBrake;
		internal Rectangle rec_RR_Brake;
		internal Rectangle rec_RR_TyreWear;
		internal Label lb_RR_tyreWear;
		internal MaterialDesignThemes.Wpf.PackIcon ic_RR_tyreDamage;
		internal MaterialDesignThemes.Wpf.PackIcon ic_RR_tempInner;
		internal MaterialDesignThemes.Wpf.PackIcon ic_RR_tempOuter;
		internal MahApps.Metro.IconPacks.PackIconMaterial ic_RR_tempBrake;
		internal Label lb_RR_tempInner;
		internal Label lb_RR_tempOuter;
		internal Label lb_RR_tempBrake;
		internal Rectangle rec_RW_Damage;
		internal Label lb_RW_Damage;
		internal Rectangle rec_ICE_Damage;
		internal Rectangle rec_Gearbox_Damage;
		internal Label lb_GearBoxLabel;
		internal Label lb_FloorDamageLabel;
		internal Label lb_FloorDamage;
		internal Label lb_DiffuserDamageLabel;
		internal Label lb_DiffuserDamage;
		internal Label lb_SidepdDamageLabel;
		internal Label lb_SidepodDamage;
		internal Label lb_EngineLabel;
		internal Label lb_ICE_Damage;
		internal Label lb_GB_Damage;
		internal Label lb_EngineTemp;
		internal Label lb_Track;
		internal Label lb_WeatherVehicleStatus;
		internal Label lb_AirTemp;
		internal MaterialDesignThemes.Wpf.PackIcon ic_AirDir;
		internal Label lb_TrackTemp;
		internal MaterialDesignThemes.Wpf.PackIcon ic_TrackDir;
		internal GroupBox gr_FuelStatus;
		internal Label lb_Fuel;
		internal Label lb_ExtraFuel;
		internal Label lb_FuelLastLap;
		internal Label lb_FuelAvg;
		internal Label lb_AvrgFuelConsTrack;
		internal Label lb_TyreWearLastLap;
		internal Label lb_TyreLapsToGo;
		internal Label lb_TyreWear;
		internal TextBox tb_TyreWearThresTabWindow;
		internal TextBox tb_TyreLapThresTabWindow;
		internal Label lb_TyreWearInputThres;
		internal Label lb_TyreLapInputThres;
		internal Label lb_PitStopWindow;
		internal GroupBox gr_EngineWear;
		internal Label lb_ICEWear;
		internal Rectangle rec_lb_ICEWear;
		internal Label lb_MGUKWear;
		internal Rectangle rec_lb_MGUKWear;
		internal Label lb_MGUHWear;
		internal Rectangle rec_lb_MGUHWear;
		internal Label lb_ESWear;
		internal Rectangle rec_lb_ESWear;
		internal Label lb_TCWear;
		internal Rectangle rec_lb_TCWear;
		internal Label lb_CEWear;
		internal Rectangle rec_lb_CEWear;
		internal Label lb_GbxWear;
		internal Rectangle rec_lb_GbxWear;
		internal Label lb_PowerICE;
		internal Label lb_PowerMGUK;
		internal Label lb_DistanceDriven;
		internal GroupBox gr_ERSStatus;
		internal Label lb_ERSMGUK;
		internal Label lb_ERSMGUH;
		internal Label lb_ERSD;
		internal Label lb_ERSS;
		internal Rectangle rec_lb_ERSNotUsed;
		internal Rectangle rec_lb_ERSUse;
		internal GroupBox gr_SessionBest;
		internal Label lb_P1;
		internal Label lb_P2;
		internal Label lb_P3;
		internal Label lb_Race;
		internal Label lb_Q1;
		internal Label lb_Q2;
		internal Label lb_Q3;
		internal Label lb_Race2;
		internal Image img_BestTimeTyreP1;
		internal Image img_BestTimeTyreP2;
		internal Image img_BestTimeTyreP3;
		internal Image img_BestTimeTyreR;
		internal Image img_BestTimeTyreQ1;
		internal Image img_BestTimeTyreQ2;
		internal Image img_BestTimeTyreQ3;
		internal Image img_BestTimeTyreR2;
		internal GroupBox gr_TyreInfo;
		internal Label lb_InnerTyreAvgTemp;
		internal Rectangle rec_lb_TyreTempFL;
		internal Label lb_FLAvg;
		internal Rectangle rec_lb_TyreTempFR;
		internal Label lb_FRAvg;
		internal Rectangle rec_lb_TyreTempRL;
		internal Label lb_RLAvg;
		internal Rectangle rec_lb_TyreTempRR;
		internal Label lb_RRAvg;
		internal Label lb_Avrg_Soft;
		internal Label lb_Avrg_Medium;
		internal Label lb_Avrg_Hard;
		internal Label lb_Avrg_Inter;
		internal Label lb_Avrg_Wet;
		internal Label lb_Avrg_SuperSoft;
		internal Button btn_TyreTempReset;
		internal GroupBox gr_KeyPerformance;
		internal Label lb_FullLoad;
		internal Label lb_Coasting;
		internal Label lb_KPE_Steer;
		internal Label lb_topSpeed;
		internal Label lb_FullLoad90;
		internal Rectangle rec_FullLoadBest;
		internal Rectangle rec_FullLoadAvrg;
		internal Rectangle rec_FullLoadPersonal;
		internal Label lb_FullLoadBest;
		internal Label lb_FullLoadAvrg;
		internal Label lb_FullLoadPersonal;
		internal Label lb_Coasting90;
		internal Rectangle rec_CoastingBest;
		internal Rectangle rec_CoastingAvrg;
		internal Rectangle rec_CoastingPersonal;
		internal Label lb_CoastingBest;
		internal Label lb_CoastingAvrg;
		internal Label lb_CoastingPersonal;
		internal Label lb_KPISteer90;
		internal Rectangle rec_KPISteerBest;
		internal Rectangle rec_KPISteerAvrg;
		internal Rectangle rec_KPISteerPersonal;
		internal Label lb_KPISteerBest;
		internal Label lb_KPISteerAvrg;
		internal Label lb_KPISteerPersonal;
		internal Label lb_DataCollected;
		internal GroupBox gr_DriverInfo;
		internal Label lb_DriverTeam;
		internal Label lb_DriverRaceNumber;
		internal Label lb_DriverAI;
		internal Label lb_DriverStatus;
		internal Label lb_DriverStops;
		internal Label lb_DriverWarnings;
		internal Label lb_DriverPenalty;
		internal Label lb_DriverPublic;
		internal GroupBox gr_TyreWearTemp;
		internal LiveCharts.Wpf.CartesianChart myChartTyreTemp;
		internal LiveCharts.Wpf.CartesianChart myChartTyreWear;
		internal LiveCharts.Wpf.CartesianChart myChartFuel;
		internal TabItem tb_Rival;
		internal GroupBox grRivalInfo;
		internal Label lbRivalTeam;
		internal Label lbDriverTxt;
		internal Canvas myCanvasRaceTrackRival;
		internal Canvas myCanvasRaceTrackRivalPosition;
		internal Polyline my2Polyline2;
		internal Image img_RivalNation;
		internal Label lbRivalName;
		internal Label lbDriverPosTxt;
		internal Label lbRivalPosition;
		internal Label lbRivalPositionCars;
		internal Label lbDriverLastLapTxt;
		internal Label lbRivalLastLap;
		internal Label lbDriverBestLapTxt;
		internal Label lbRivalBestLap;
		internal Label lbDriverRivalIntervalTxt;
		internal Label lbDriverRivalInterval;
		internal Label lbRivalStatus;
		internal Label lbRivalRaceNumber;
		internal Label lb_FLW_RivalDamage;
		internal Label lb_FRW_RivalDamage;
		internal Label lb_RW_RivalDamage;
		internal Label lbRivalOnlineName;
		internal Label lbRivalPlatform;
		internal Label lbRivalTelemetry;
		internal Label lbRivalERSStorage;
		internal Label lbRivalERSStorageVal;
		internal Label lbRivalVehicleSpeed;
		internal Label lbRivalVehicleSpeedVal;
		internal Label lbRivalGFuel;
		internal Label lbRivalGFuelVal;
		internal Label lbRivalS1;
		internal Label lbRivalS1Val;
		internal Label lbRivalS2;
		internal Label lbRivalS2Val;
		internal Label lbRivalS3;
		internal Label lbRivalS3Val;
		internal Label lbRivalFloorDamage;
		internal Label lbRivalFloorDamageVal;
		internal Label lbRivalDiffuserDamage;
		internal Label lbRivalDiffuserDamageVal;
		internal Label lbRivalSidepodDamage;
		internal Label lbRivalSidepodDamageVal;
		internal Rectangle rec_RivalERS;
		internal Label lbRivalERSFault;
		internal Rectangle rec_RivalDRS;
		internal Label lbRivalDRSFault;
		internal Image img_RivalTyre;
		internal Label lbRivalTyreWear;
		internal Label lb_RivalFLAvg;
		internal Label lb_RivalFRAvg;
		internal Label lb_RivalRLAvg;
		internal Label lb_RivalRRAvg;
		internal LiveCharts.Wpf.CartesianChart myChartRivalLapTime;
		internal ComboBox cmd_RivalSelection;
		internal GroupBox grLapInfo;
		internal Label lbRival;
		internal Label lbPersonal;
		internal Label lbBestLapTime;
		internal Label lbRivalBestTime;
		internal Label lb_PersonalBestTimeDiff;
		internal Label lbPersonalBestTime;
		internal Label lbRivalBestTimeS1;
		internal Label lbRivalBestTimeS2;
		internal Label lbRivalBestTimeS3;
		internal Label lbPersonalBestTimeS1;
		internal Label lbPersonalBestTimeS2;
		internal Label lbPersonalBestTimeS3;
		internal Label lb_PersonalBestS1Diff;
		internal Label lb_PersonalBestS2Diff;
		internal Label lb_PersonalBestS3Diff;
		internal Label lbLast3Laptimes;
		internal Label lbBestTimeL3;
		internal Label lbBestTimeL2;
		internal Label lbBestTimeL1;
		internal Label lbRivalBestTimeL3;
		internal Label lbRivalBestTimeL2;
		internal Label lbRivalBestTimeL1;
		internal Label lbPersonalBestTimeL3;
		internal Label lbPersonalBestTimeL2;
		internal Label lbPersonalBestTimeL1;
		internal Label lb_PersonalBestL3Diff;
		internal Label lb_PersonalBestL2Diff;
		internal Label lb_PersonalBestL1Diff;
		internal Label lbLastKPIFL;
		internal Label lbLastKPICoast;
		internal Label lbLastKPISteer;
		internal Label lbRivalKPIFL;
		internal Label lbPersonalKPIFL;
		internal Label lbRivalKPICoast;
		internal Label lbPersonalKPICoast;
		internal Label lbRivalKPISteer;
		internal Label lbPersonalKPISteer;
		internal GroupBox grMiscInfo;
		internal Label lbRivalStops;
		internal Label lbRivalStopsVal;
		internal Label lbPersonalStopsVal;
		internal Label lbRivalERS;
		internal Label lbRivalERSVal;
		internal Label lbPersonalERSVal;
		internal Label lbRivalTopSpeed;
		internal Label lbRivalTopSpeedVal;
		internal Label lbPersonalTopSpeedVal;
		internal Label lbRivalCurrentLap;
		internal Label lbRivalCurrentLapVal;
		internal Label lbPersonalCurrentLapVal;
		internal Label lbRivalOvertakes;
		internal Label lbRivalOvertakesVal;
		internal Label lbPersonalOvertakesVal;
		internal Label lbRivalFuel;
		internal Label lbRivalFuelVal;
		internal Label lbPersonalFuelVal;
		internal Label lbRivalWarnings;
		internal Label lbRivalWarningsVal;
		internal Label lbPersonalWarningsVal;
		internal Label lbRivalCornerWarnings;
		internal Label lbRivalCornerWarningsVal;
		internal Label lbPersonalCornerWarningsVal;
		internal Label lbRivalPenaltyTime;
		internal Label lbRivalPenaltyTimeVal;
		internal Label lbPersonalPenaltyTimeVal;
		internal Label lbRivalNumUnservedDriveThroughPens;
		internal Label lbRivalNumUnservedDriveThroughPensVal;
		internal Label lbPersonalNumUnservedDriveThroughPensVal;
		internal Label lbRivalNumUnservedStopGoPens;
		internal Label lbRivalNumUnservedStopGoPensVal;
		internal Label lbPersonalNumUnservedStopGoPensVal;
		internal Label lbLapsDriven;
		internal Label lbRivalLapsDrivenVal;
		internal Label lbPersonalLapsDrivenVal;
		internal GroupBox grLapCompare;
		internal LiveCharts.Wpf.CartesianChart chart_RivalComparison;
		internal ComboBox cmd_RivalLapSelection;
		internal Button btn_RivalLapCompRefresh;
		internal Button btn_RivalLoadMeasurement;
		internal Button btn_PersonalLoadMeasurement;
		internal Label lbRivalBestLapAv;
		internal Label lbPersonalBestLapAv;
		internal GroupBox grRivalComp;
		internal Label lbRivalCarsOnTrackVal;
		internal Grid myRivalComp;
		internal GroupBox grSetupCompare;
		internal Label lbRivalSetup;
		internal Label lbPersonalSetup;
		internal Label lbFrontWingAero;
		internal Label lb_Personal_FrontWingAero;
		internal Label lb_Rival_FrontWingAero;
		internal Label lbRearWingAero;
		internal Label lb_Personal_RearWingAero;
		internal Label lb_Rival_RearWingAero;
		internal Label lbBrakePressure;
		internal Label lb_Personal_BrakePressure;
		internal Label lb_Rival_BrakePressure;
		internal Label lbFrontBrakeBias;
		internal Label lb_Personal_FrontBrakeBias;
		internal Label lb_Rival_FrontBrakeBias;
		internal Label lbDiffAdjOnThrottle;
		internal Label lb_Personal_DiffOnThrottle;
		internal Label lb_Rival_DiffOnThrottle;
		internal Label lbDiffAdjOffThrottle;
		internal Label lb_Personal_DiffOffThrottle;
		internal Label lb_Rival_DiffOffThrottle;
		internal Label lbEngineBraking;
		internal Label lb_Personal_EngineBraking;
		internal Label lb_Rival_EngineBraking;
		internal Label lbFrontCamber;
		internal Label lb_Personal_FrontCamber;
		internal Label lb_Rival_FrontCamber;
		internal Label lbRearCamber;
		internal Label lb_Personal_RearCamber;
		internal Label lb_Rival_RearCamber;
		internal Label lbFrontToe;
		internal Label lb_Personal_FrontToe;
		internal Label lb_Rival_FrontToe;
		internal Label lbRearToe;
		internal Label lb_Personal_RearToe;
		internal Label lb_Rival_RearToe;
		internal Label lbFrontSuspension;
		internal Label lb_Personal_FrontSusp;
		internal Label lb_Rival_FrontSusp;
		internal Label lbRearSuspension;
		internal Label lb_Personal_RearSusp;
		internal Label lb_Rival_RearSusp;
		internal Label lbFrontAntiRollBar;
		internal Label lb_Personal_FrontRollBar;
		internal Label lb_Rival_FrontRollBar;
		internal Label lbRearAntiRollBar;
		internal Label lb_Personal_RearRollBar;
		internal Label lb_Rival_RearRollBar;
		internal Label lbFrontRideHeight;
		internal Label lb_Personal_FrontRideHeight;
		internal Label lb_Rival_FrontRideHeight;
		internal Label lbRearRideHeight;
		internal Label lb_Personal_RearRideHeight;
		internal Label lb_Rival_RearRideHeight;
		internal Label lbFrontRightTyrePressure;
		internal Label lb_Personal_FrontRightTyrePressure;
		internal Label lb_Rival_FrontRightTyrePressure;
		internal Label lbFrontLeftTyrePressure;
		internal Label lb_Personal_FrontLeftTyrePressure;
		internal Label lb_Rival_FrontLeftTyrePressure;
		internal Label lbRearRightTyrePressure;
		internal Label lb_Personal_RearRightTyrePressure;
		internal Label lb_Rival_RearRightTyrePressure;
		internal Label lbRearLeftTyrePressure;
		internal Label lb_Personal_RearLeftTyrePressure;
		internal Label lb_Rival_RearLeftTyrePressure;
		internal Label lbFuelLoad;
		internal Label lb_Personal_FuelLoad;
		internal Label lb_Rival_FuelLoad;
		internal Button btnSetUpCompare;
		internal TabItem tb_setup;
		internal GroupBox grSetupInfo;
		internal Label lb_CurrentSetup;
		internal Label lb_measSetupComment;
		internal Label lb_SetupFrontWingAeroDesc;
		internal Label lb_setupMeas_FrontWingAero;
		internal Label lb_setupMeasC_FrontWingAero;
		internal Label lb_setup_FrontWingAero;
		internal Label lb_SetupRearWingAeroDesc;
		internal Label lb_setupMeas_RearWingAero;
		internal Label lb_setupMeasC_RearWingAero;
		internal Label lb_setup_RearWingAero;
		internal Label lb_SetupDiffAdjOnThrottleDesc;
		internal Label lb_setupMeas_DiffOnThrottle;
		internal Label lb_setupMeasC_DiffOnThrottle;
		internal Label lb_setup_DiffOnThrottle;
		internal Label lb_SetupDiffAdjOffThrottleDesc;
		internal Label lb_setupMeas_DiffOffThrottle;
		internal Label lb_setupMeasC_DiffOffThrottle;
		internal Label lb_setup_DiffOffThrottle;
		internal Label lb_SetupEngineBraking;
		internal Label lb_setupMeas_EngineBraking;
		internal Label lb_setupMeasC_EngineBraking;
		internal Label lb_setup_EngineBraking;
		internal Label lb_SetupFrontCamberDesc;
		internal Label lb_setupMeas_FrontCamber;
		internal Label lb_setupMeasC_FrontCamber;
		internal Label lb_setup_FrontCamber;
		internal Label lb_SetupRearCamberDesc;
		internal Label lb_setupMeas_RearCamber;
		internal Label lb_setupMeasC_RearCamber;
		internal Label lb_setup_RearCamber;
		internal Label lb_SetupFrontToeDesc;
		internal Label lb_setupMeas_FrontToe;
		internal Label lb_setupMeasC_FrontToe;
		internal Label lb_setup_FrontToe;
		internal Label lb_SetupRearToeDesc;
		internal Label lb_setupMeas_RearToe;
		internal Label lb_setupMeasC_RearToe;
		internal Label lb_setup_RearToe;
		internal Label lb_SetupFrontSuspDesc;
		internal Label lb_setupMeas_FrontSusp;
		internal Label lb_setupMeasC_FrontSusp;
		internal Label lb_setup_FrontSusp;
		internal Label lb_SetupRearSuspDesc;
		internal Label lb_setupMeas_RearSusp;
		internal Label lb_setupMeasC_RearSusp;
		internal Label lb_setup_RearSusp;
		internal Label lb_SetupFrontRollDesc;
		internal Label lb_setupMeas_FrontRollBar;
		internal Label lb_setupMeasC_FrontRollBar;
		internal Label lb_setup_FrontRollBar;
		internal Label lb_SetupRearRollDesc;
		internal Label lb_setupMeas_RearRollBar;
		internal Label lb_setupMeasC_RearRollBar;
		internal Label lb_setup_RearRollBar;
		internal Label lb_SetupFrontRideHeightDesc;
		internal Label lb_setupMeas_FrontRideHeight;
		internal Label lb_setupMeasC_FrontRideHeight;
		internal Label lb_setup_FrontRideHeight;
		internal Label lb_SetupRearRideHeightDesc;
		internal Label lb_setupMeas_RearRideHeight;
		internal Label lb_setupMeasC_RearRideHeight;
		internal Label lb_setup_RearRideHeight;
		internal Label lb_SetupBrakePressureDesc;
		internal Label lb_setupMeas_BrakePressure;
		internal Label lb_setupMeasC_BrakePressure;
		internal Label lb_setup_BrakePressure;
		internal Label lb_SetupBrakeBiasDesc;
		internal Label lb_setupMeas_FrontBrakeBias;
		internal Label lb_setupMeasC_FrontBrakeBias;
		internal Label lb_setup_FrontBrakeBias;
		internal Label lb_SetupFrontRightTyrePressureDesc;
		internal Label lb_setupMeas_FrontRightTyrePressure;
		internal Label lb_setupMeasC_FrontRightTyrePressure;
		internal Label lb_setup_FrontRightTyrePressure;
		internal Rectangle recTyrePressureFR;
		internal Label lb_SetupFrontLeftTyrePressureDesc;
		internal Label lb_setupMeas_FrontLeftTyrePressure;
		internal Label lb_setupMeasC_FrontLeftTyrePressure;
		internal Label lb_setup_FrontLeftTyrePressure;
		internal Rectangle recTyrePressureFL;
		internal Label lb_SetupRearRightTyrePressureDesc;
		internal Label lb_setupMeas_RearRightTyrePressure;
		internal Label lb_setupMeasC_RearRightTyrePressure;
		internal Label lb_setup_RearRightTyrePressure;
		internal Rectangle recTyrePressureRR;
		internal Label lb_SetupRearLeftTyrePressurDesc;
		internal Label lb_setupMeas_RearLeftTyrePressure;
		internal Label lb_setupMeasC_RearLeftTyrePressure;
		internal Label lb_setup_RearLeftTyrePressure;
		internal Rectangle recTyrePressureRL;
		internal Label lb_SetupFuelLoadDesc;
		internal Label lb_setupMeas_FuelLoad;
		internal Label lb_setupMeasC_FuelLoad;
		internal Label lb_setup_FuelLoad;
		internal Label lb_SetupNameDesc;
		internal Label lb_SetupNumber;
		internal TextBox tb_setupComment;
		internal Label lb_SetupCommentDesc;
		internal TextBox tb_setupName;
		internal Button btn_SetupExportDesc;
		internal Label lb_setupPath;
		internal Button btn_SetupInsertLastLapTime;
		internal GroupBox grSetupData;
		internal Grid gridDataLapChoice;
		internal Button btn_SetupDataSession;
		internal Button btn_SetupDataP;
		internal Button btn_SetupDataQ;
		internal Button btn_SetupDataR;
		internal Button btn_SetupDataWeekend;
		internal Label lb_SetupTrackName;
		internal Button btnSetUpData;
		internal Button btnSetUpSetup;
		internal GroupBox grDetailInfo;
		internal Button btn_LoadMeasurement;
		internal Button btn_LoadMeasurementC;
		internal Button btn_CancelMeasurementC;
		internal Label lb_selection;
		internal Label lb_selectionC;
		internal Label lb_trackName;
		internal Label LbLabNumTxt;
		internal Label LbLabNumVal;
		internal Label LbLabNumValC;
		internal Label lb_weather;
		internal Label lb_weatherVal;
		internal Label lb_weatherValC;
		internal Label LbAirtempTxt;
		internal Label LbAirtempVal;
		internal Label LbAirtempValC;
		internal Label lb_tracktemp;
		internal Label lb_tracktempVal;
		internal Label lb_tracktempValC;
		internal Label lb_car;
		internal Label lb_carVal;
		internal Label lb_carValC;
		internal Label lb_tyre;
		internal Label lb_tyreVal;
		internal Label lb_tyreValC;
		internal Label lb_date;
		internal Label lb_dateVal;
		internal Label lb_dateValC;
		internal Label lb_lapTime;
		internal Label lb_lapTimeVal;
		internal Label lb_lapTimeValC;
		internal Label lb_S1;
		internal Label lb_S1Val;
		internal Label lb_S1ValC;
		internal Label lb_S2;
		internal Label lb_S2Val;
		internal Label lb_S2ValC;
		internal Label lb_S3;
		internal Label lb_S3Val;
		internal Label lb_S3ValC;
		internal Label lb_topSpeedMeas;
		internal Label lb_topSpeedMeasVal;
		internal Label lb_topSpeedMeasC;
		internal ComboBox cmd_TelemetryScenario1;
		internal Label lb_Telemetry1_label1;
		internal Label lb_Telemetry1_label2;
		internal Label lbDiagr1_Avg;
		internal Label lbDiagr1_Min;
		internal Label lbDiagr1_Max;
		internal Label lbDiagr1_100;
		internal Label lbDiagr1_80;
		internal LiveCharts.Wpf.CartesianChart myTelemetry1;
		internal MaterialDesignThemes.Wpf.PackIcon icSetupnorm;
		internal ComboBox cmd_TelemetryScenario2;
		internal Canvas my2CanvasRaceTrackSetup;
		internal Canvas my2CanvasRaceTrackPosition;
		internal Polyline my2PolylineRival;
		internal Label lb_tyreTempBest;
		internal LiveCharts.Wpf.CartesianChart myTelemetryEPMGear;
		internal Label lb_hist_lo_Rebound_FL;
		internal Label lb_hist_lo_Bump_FL;
		internal LiveCharts.Wpf.CartesianChart myHistogrammFL;
		internal Label lb_hist_lo_Rebound_FR;
		internal Label lb_hist_lo_Bump_FR;
		internal LiveCharts.Wpf.CartesianChart myHistogrammFR;
		internal Label lb_hist_lo_Rebound_RL;
		internal Label lb_hist_lo_Bump_RL;
		internal LiveCharts.Wpf.CartesianChart myHistogrammRL;
		internal Label lb_hist_lo_Rebound_RR;
		internal Label lb_hist_lo_Bump_RR;
		internal LiveCharts.Wpf.CartesianChart myHistogrammRR;
		internal ComboBox cmd_TelemetryScenario3;
		internal LiveCharts.Wpf.CartesianChart myTelemetry3;
		internal Canvas myTDA;
		internal TabItem tb_career;
		internal GroupBox grSessionInfo;
		internal Label lb_seasonId;
		internal Label lb_weekendId;
		internal Label lb_sessionId;
		internal Label lb_aiDiff;
		internal Label lb_kmDriven;
		internal Label lb_Pole;
		internal Label lb_AvgQualPos;
		internal Label lb_Q3Achieved;
		internal Label lb_StartReaction;
		internal Label lb_Wins;
		internal Label lb_Podiums;
		internal Label lb_AvgRacePos;
		internal Label lb_BestResult;
		internal Label lb_FastestLaps;
		internal Label lb_Overtakes;
		internal Label lb_Starts;
		internal Label lb_DnF;
		internal Label lb_Retirements;
		internal Label lb_Disqualifications;
		internal Label lb_PenSum;
		internal Label lb_LeadershipDistance;
		internal Label lb_LeadershipLaps;
		internal Label lb_Points;
		internal Label lb_LapsDriven;
		internal GroupBox grSessionHistory;
		internal DataGrid LstCareerHistory;
		internal GroupBox grEngineWear;
		internal LiveCharts.Wpf.CartesianChart chart_CareerHistory;
		internal ComboBox cmb_CareerSessionId;
		internal Button btnUpdate;
		internal TabItem tab_Statistic;
		internal GroupBox grTopSpeedRank;
		internal ListView lst_raceStatsTab;
		internal GroupBox grSessionSettings;
		internal Label lbTyreTemperatureModel;
		internal Label lbRecoveryMode;
		internal Label lbSurfaceType;
		internal Label lbLowFuelMode;
		internal Label lbUnsafePitRelease2;
		internal Label lbPitLaneTyreSim;
		internal Label lbCarDamage;
		internal Label lbCarDamageRate;
		internal Label lbCollisions;
		internal Label lbCollisionsOffForFirstLapOnly;
		internal Label lbUnsafePitRelease;
		internal Label lbParcFerme;
		internal Label lbPitLaneTyreSim2;
		internal Label lbCornerCuttingStringency;
		internal Label lbFormationLap;
		internal Label lbLicenceLevelSolo;
		internal Label lbLicenceLevelMP;
		internal Label lbRaceStarts;
		internal Label lb_m_sessionTimeLeftStatistics;
		internal Label lbStatSession;
		internal Label lbStatBestLapTime;
		internal Label lb_bestLapTimeLap;
		internal Label lb_bestLapTime;
		internal Label lb_bestLapTimeDriver;
		internal Label lbStatBestS1;
		internal Label lb_S1_VeryBest;
		internal Label lb_S1_VeryBestDriver;
		internal Label lbStatBestS2;
		internal Label lb_S2_VeryBest;
		internal Label lb_S2_VeryBestDriver;
		internal Label lbStatBestS3;
		internal Label lb_S3_VeryBest;
		internal Label lb_S3_VeryBestDriver;
		internal Label lbStatSessionPersonalBest;
		internal Label lb_PersonalBestSession;
		internal Label lb_YourBestLapTime;
		internal Label lb_PersonalTimeDiff;
		internal Label lb_S1_YourVeryBest;
		internal Label lb_S1_YourVeryBestDiff;
		internal Label lb_S2_YourVeryBest;
		internal Label lb_S2_YourVeryBestDiff;
		internal Label lb_S3_YourVeryBest;
		internal Label lb_S3_YourVeryBestDiff;
		internal Label lbStatHistory;
		internal Label lbStatHistoryPersonalBest;
		internal Label lb_PersonalBest;
		internal Label lb_HYourBestLapTime;
		internal Label lb_S1_HYourVeryBest;
		internal Label lb_S2_HYourVeryBest;
		internal Label lb_S3_HYourVeryBest;
		internal Label lbHistoryFriendBest;
		internal Label lb_FriendBest;
		internal Label lb_FriendBestLapTime;
		internal Label lb_S1_FriendVeryBest;
		internal Label lb_S2_FriendVeryBest;
		internal Label lb_S3_FriendVeryBest;
		internal GroupBox grEngineRadio;
		internal ListBox lb_engineerMsg;
		internal TabItem tb_racePrep;
		internal GroupBox gr_WeatherInfo;
		internal LiveCharts.Wpf.CartesianChart myRacePrepWeatherInfo1;
		internal LiveCharts.Wpf.CartesianChart myRacePrepWeatherInfo2;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather0;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather1;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather2;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather3;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather4;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather5;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather6;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather7;
		internal MaterialDesignThemes.Wpf.PackIcon iconRaceWeather8;
		internal GroupBox gb_Weather2Info;
		internal LiveCharts.Wpf.CartesianChart myRace2PrepWeatherInfo1;
		internal LiveCharts.Wpf.CartesianChart myRace2PrepWeatherInfo2;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather0;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather1;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather2;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather3;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather4;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather5;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather6;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather7;
		internal MaterialDesignThemes.Wpf.PackIcon iconRace2Weather8;
		internal GroupBox grRaceStartControl;
		internal Ellipse elControl1;
		internal Ellipse elControl2;
		internal Ellipse elControl3;
		internal Ellipse elControl4;
		internal Ellipse elControl5;
		internal Label lbRaceControlEpm;
		internal Label lbRacePrepReactionTime;
		internal Label lbRaceControlReactionTime;
		internal Label lbRaceControlApp;
		internal Label lbRaceControlRpmMin;
		internal Label lbRaceControlRpmMax;
		internal Label lbRaceControlThrottleMin;
		internal Label lbRaceControlThrottleMax;
		internal Label lbRaceControlThrottle;
		internal Label lbRaceControlEngineSpeed;
		internal TextBox tbRaceControlEpmMin;
		internal TextBox tbRaceControlEpmMax;
		internal TextBox tbRaceControlAppMin;
		internal TextBox tbRaceControlAppMax;
		internal Rectangle recRaceControlEpm;
		internal Rectangle recRaceControlApp;
		internal Rectangle recRaceControlEpmMin;
		internal Rectangle recRaceControlEpmMax;
		internal Rectangle recRaceControlAppMin;
		internal Rectangle recRaceControlAppMax;
		internal GroupBox GbxRacePreparation;
		internal Label lbSessionLength;
		internal Label lbAvgFuelCons;
		internal Label lbFuelConsCalc;
		internal Label lbWeekendAvgFuelCons;
		internal Label lbWeekendFuelConsCalc;
		internal Label lbAvgTyreWearSoft;
		internal Label lbAvgTyreWearMedium;
		internal Label lbAvgTyreWearHard;
		internal Label lbAvgTyreWearSuperSoft;
		internal Label lbAvgTyreWearInter;
		internal Label lbAvgTyreWearWet;
		internal Button BtnRaceWeatherForecast;
		internal Button BtnPitstopStrategy;
		internal GroupBox GbxPitstop;
		internal LiveCharts.Wpf.CartesianChart PitstopStrategyInfo;
		internal LiveCharts.Wpf.CartesianChart PitstopStrategyTyreWearInfo;
		internal LiveCharts.Wpf.CartesianChart pitstopScenarioPlot;
		internal Label LbPitStrategyInfo1;
		internal Label LbRaceTimeComplete;
		/// <summary>
		/// An input field kept with the pit stop strategy controls.
		/// </summary>
		internal TextBox tb_dummy;
		internal Label lb_PrepStint1;
		internal Label lb_PrepStint1Range;
		internal TextBox tb_PrepStint1End;
		internal Image img_PrepStint1;
		internal Label lb_PrepStint1LapTime;
		internal MaterialDesignThemes.Wpf.PackIcon rc_stint1LapTimeMinus;
		internal TextBox tb_PrepStint1LapTime;
		internal MaterialDesignThemes.Wpf.PackIcon rc_stint1LapTimePlus;
		internal Label lb_PrepStint1TyreWear;
		internal TextBox tb_PrepStint1TyreWear;
		internal MaterialDesignThemes.Wpf.PackIcon ic_StintClose;
		internal Rectangle rc_StintClose;
		internal MaterialDesignThemes.Wpf.PackIcon ic_StintAdd;
		internal Rectangle rc_StintAdd;
		internal Label lb_PrepStint2;
		internal Label lb_PrepStint2Range;
		internal MaterialDesignThemes.Wpf.PackIcon ic_Stint2Minus;
		internal Rectangle rc_Stint2Minus;
		internal TextBox tb_PrepStint2End;
		internal MaterialDesignThemes.Wpf.PackIcon ic_Stint2Plus;
		internal Rectangle rc_Stint2Plus;
		internal Label lb_PrepStint2TyreWear;
		internal TextBox tb_PrepStint2TyreWear;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint2TyreMinus;
		internal Rectangle rc_stint2TyreMinus;
		internal Image img_PrepStint2;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint2TyrePlus;
		internal Rectangle rc_stint2TyrePlus;
		internal Label lb_PrepStint2LapTime;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint2LapTimeMinus;
		internal Rectangle rc_stint2LapTimeMinus;
		internal TextBox tb_PrepStint2LapTime;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint2LapTimePlus;
		internal Rectangle rc_stint2LapTimePlus;
		internal MaterialDesignThemes.Wpf.PackIcon ic_Stint3Close;
		internal Rectangle rc_Stint3Close;
		internal MaterialDesignThemes.Wpf.PackIcon ic_Stint3Add;
		internal Rectangle rc_Stint3Add;
		internal Label lb_PrepStint3;
		internal Label lb_PrepStint3Range;
		internal MaterialDesignThemes.Wpf.PackIcon ic_Stint3Minus;
		internal Rectangle rc_Stint3Minus;
		internal TextBox tb_PrepStint3End;
		internal MaterialDesignThemes.Wpf.PackIcon ic_Stint3Plus;
		internal Rectangle rc_Stint3Plus;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint3TyreMinus;
		internal Rectangle rc_stint3TyreMinus;
		internal Image img_PrepStint3;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint3TyrePlus;
		internal Rectangle rc_stint3TyrePlus;
		internal Label lb_PrepStint3LapTime;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint3LapTimeMinus;
		internal Rectangle rc_stint3LapTimeMinus;
		internal TextBox tb_PrepStint3LapTime;
		internal MaterialDesignThemes.Wpf.PackIcon ic_stint3LapTimePlus;
		internal Rectangle rc_stint3LapTimePlus;
		internal Label lb_PrepStint3TyreWear;
		internal TextBox tb_PrepStint3TyreWear;
		internal Label lb_RaceLength;
		internal TextBox tb_PrepRaceLength;
		internal Label lb_RacePitStopTime;
		internal TextBox tb_RacePitStopTime;
		internal Label lb_RaceFuelConsumption;
		internal TextBox tb_RaceFuelConsumption;
		internal Label lb_RaceFuelLoadFactor;
		internal TextBox tb_RaceFuelLoadFactor;
		internal Label lb_RaceFuelLoadStart;
		internal MaterialDesignThemes.Wpf.PackIcon ic_rc_FuelLoadMinus;
		internal Rectangle rc_FuelLoadMinus;
		internal TextBox tb_RaceFuelLoadStart;
		internal MaterialDesignThemes.Wpf.PackIcon ic_FuelLoadPlus;
		internal Rectangle rc_FuelLoadPlus;
		internal Label lb_RainSectionBegin;
		internal TextBox tb_RainSectionBegin;
		internal Label lb_RainSectionEnd;
		internal TextBox tb_RainSectionEnd;
		internal Label lb_TyreSectionBegin;
		internal TextBox tb_TyreSectionBegin;
		internal Label lb_TyreSectionEnd;
		internal TextBox tb_TyreSectionEnd;
		internal DataGrid DataGridTyreWear;
		internal DataGrid DataGridFuel;
		internal MaterialDesignThemes.Wpf.PackIcon ic_reload;
		internal Rectangle rc_reload;
		internal MaterialDesignThemes.Wpf.PackIcon ic_import;
		internal Rectangle rc_import;
		internal MaterialDesignThemes.Wpf.PackIcon ic_export;
		internal Rectangle rc_export;
		internal MaterialDesignThemes.Wpf.PackIcon ic_saveSettings;
		internal Rectangle rc_saveSettings;
		internal ComboBox cmb_trackRacePrep;
		internal ComboBox cmb_SessionLength;
		internal ComboBox cmb_TyreHistory;
		internal ComboBox cmd_PitstopScenario;
		internal TextBox tb_PolyRegressionOrder;
		internal TabItem tb_benchmark;
		internal Label lb_benchmarkFile1;
		internal Label lb_benchmarkFile2;
		internal Label lb_b1GPUmax;
		internal Label lb_b1GPUavg;
		internal Label lb_b1GPUmin;
		internal Label lb_b1GPU95;
		internal Label lb_b2GPUmax;
		internal Label lb_b2GPUavg;
		internal Label lb_b2GPUmin;
		internal Label lb_b2GPU95;
		internal LiveCharts.Wpf.CartesianChart chart_GPUUsage;
		internal Label lb_b1PowerMax;
		internal Label lb_b1PowerAvg;
		internal Label lb_b1PowerMin;
		internal Label lb_b2PowerMax;
		internal Label lb_b2PowerAvg;
		internal Label lb_b2PowerMin;
		internal LiveCharts.Wpf.CartesianChart chart_GPUPower;
		internal Label lb_b1CPUMax;
		internal Label lb_b1CPUAvg;
		internal Label lb_b1CPUMin;
		internal Label lb_b2CPUMax;
		internal Label lb_b2CPUAvg;
		internal Label lb_b2CPUMin;
		internal LiveCharts.Wpf.CartesianChart chart_CPUUsage;
		internal Label lb_b1FPSMax;
		internal Label lb_b1FPSAvg;
		internal Label lb_b1FPSMin;
		internal Label lb_b2FPSMax;
		internal Label lb_b2FPSAvg;
		internal Label lb_b2FPSMin;
		internal LiveCharts.Wpf.CartesianChart chart_FPS;
		internal Label lb_b1TempMax;
		internal Label lb_b1TempAvg;
		internal Label lb_b1TempMin;
		internal Label lb_b2TempMax;
		internal Label lb_b2TempAvg;
		internal Label lb_b2TempMin;
		internal Label lb_b1TempHMax;
		internal Label lb_b1TempHAvg;
		internal Label lb_b1TempHMin;
		internal Label lb_b2TempHMax;
		internal Label lb_b2TempHAvg;
		internal Label lb_b2TempHMin;
		internal LiveCharts.Wpf.CartesianChart chart_TempFan;
	}
}
