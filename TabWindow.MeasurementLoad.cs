/*
 * Loads one recorded lap measurement into the tab window and the shared MainWindow state. A track
 * number is first taken from the file name, and a .gz name is passed to Decompress before reading.
 * A fixed-order header of "label;value" lines then fills labels, the tyre temperature window and
 * the MainWindow.meas* setup fields. After that, semicolon-separated sample rows fill the mR_*
 * signal arrays, and laengeMessung1 records how many rows were read. Each array is then passed
 * through PrepareOptimizer against lap distance, and the track views are redrawn from
 * MainWindow.setupTrackId. Header lines must come in exact order, and the row count must be set
 * before the PrepareOptimizer calls.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using MahApps.Metro.IconPacks;
using System.Windows.Threading;
using System.IO;
using MySqlConnector;
using System.Net.Http;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Axis = LiveCharts.Wpf.Axis;
using Separator = LiveCharts.Wpf.Separator;
using MathNet.Numerics.Interpolation;
using MathNet.Numerics.LinearAlgebra;


namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for TabWindow.xaml
    /// </summary>
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Takes a file name relative to MainWindow.pathMeasString, with or without a .gz suffix,
        /// and returns nothing. All results land in labels, class fields and MainWindow statics.
        /// Inside the try block, any failure ends loading with a message box; labels and arrays
        /// written up to that point keep their new values.
        /// </summary>
        public void LoadMeasurement(string file)
        {
            // Holds the header version as a small number: 1 for V2.5, 2 for V3.0 and 3 for V4.1.
            // Later blocks test for at least 2 or at least 3 so that they read only the lines that
            // newer formats contain.
            Int32 loadTraceFormat;
            FileInfo loadFiless;
            bool loadUnzip;

            // Contains matches ".gz" anywhere in the name, but the next line always cuts the last
            // three characters, so "lap.meas.gz" becomes "lap.meas".
            if (file.Contains(".gz"))
            {
                file = file.Substring(0, file.Length - 3); // wir haben ein File.gz, also fehlt noch das .gz
                loadUnzip = true;
            }
            else
                loadUnzip = false;

            // The selection label shows the name after any .gz has been cut off.
            lb_selection.Content = file;

            String trackName = "";

            // Every entry of MainWindow.mTrack is tried in turn. If several track values occur in
            // the name, the last matching entry sets both trackName and tda_tracknumber.
            foreach (KeyValuePair<int, string> item in MainWindow.mTrack)
            {
                int trackX = file.IndexOf(item.Value.ToString());   // Suche nach dem Teil mit der Tracknummer: abcdef_gps1_tracknr_DATUM_ZEIT.meas
                // The length runs from the match up to the last dot, so the track part must sit
                // directly before the extension. For example, with the value "Spa" and the file
                // "run_Spa.meas", IndexOf gives 4, the last dot is at 7, trackLen is 3 and
                // trackName is "Spa".
                int trackLen = (file.LastIndexOf(".")) - trackX;

                // The test is greater than zero, so a value found at index 0 is skipped just like
                // -1 (no match).
                if (trackX > 0)
                {
                    trackName = file.Substring(trackX, trackLen);
                    tda_tracknumber = item.Key;
                }
            }

            // Looks for the key whose value equals trackName exactly. If no entry matches, for
            // example when trackName is still "", FirstOrDefault yields a default pair and
            // trackNumber is 0. This number can differ from tda_tracknumber, which is set on a
            // substring match.
            Int32 trackNumber = (Int32)MainWindow.mTrack.FirstOrDefault(x => x.Value == trackName).Key;

            // Row 102 of the language table gives the caption in the current language. This text
            // is replaced once the header's track line has been read.
            lb_trackName.Content = MainWindow.langOptionsTabWindowVehicleStatus[102, MainWindow.pLanguage] + ": " + trackName + "     " + trackNumber.ToString();
            // setupTrackId drives the track load and drawing calls at the end, so the track shown
            // comes from the file name and not from the header's track line.
            MainWindow.setupTrackId = trackNumber;


            // The reader opens this path, which has no .gz. The FileInfo on the next line adds .gz
            // back to point at the compressed source.
            string unzipFilePath = System.IO.Path.Combine(MainWindow.pathMeasString, file);
            loadFiless = new System.IO.FileInfo(unzipFilePath + ".gz");

            // Format 1 is the default before the header is parsed; the version check replaces it
            // or returns early.
            loadTraceFormat = 1;

            // Decompression, header parsing, row parsing and the redraw all run inside this try.
            // Any exception jumps straight to the message box below and skips every remaining
            // step.
            try
            {
                // Decompress receives the .gz FileInfo. The reader opened right after uses the
                // path without .gz, so that file must exist once this call returns.
                if (loadUnzip)
                    Decompress(loadFiless);

                using (StreamReader loadFile = new System.IO.StreamReader(unzipFilePath))
                {
                    // The first line must read "Measurement Format;<version>", and only fields 0
                    // and 1 are compared. An empty file gives null here, and Split then throws;
                    // the catch below handles it.
                    string tempLine = loadFile.ReadLine();
                    string[] loadField = tempLine.Split(';');
                    if (loadField[0] == "Measurement Format")
                    {
                        // Versions are compared as exact strings, so "V4.1" is accepted but "v4.1"
                        // or "V4.10" is not.
                        if (loadField[1] == "V2.5")
                        {
                            loadTraceFormat = 1;
                        }
                        else if (loadField[1] == "V3.0")
                        {
                            loadTraceFormat = 2;
                        }
                        else if (loadField[1] == "V4.1")
                        {
                            loadTraceFormat = 3;
                        }
                        else
                        {
                            // Any other version text ends up here, and the method returns before
                            // reading any more of the file.
                            MessageBox.Show("This measurement file has format " + loadField[1] + " but V4.1 or greater is required.");
                            loadFile.Close();
                            // Delete receives file, the name with .gz cut off, and runs only when
                            // the input was compressed.
                            if (loadUnzip)
                                System.IO.File.Delete(file);

                            return;
                        }
                    }
                    else
                    {
                        // Reached when the first label is anything other than "Measurement
                        // Format", for example a file with no header line.
                        MessageBox.Show("The measurement format is not correct. May be too old.");
                        loadFile.Close();
                        if (loadUnzip)
                            System.IO.File.Delete(file);

                        return;
                    }

                    // From here on, header lines follow a fixed order of "label;value". The label
                    // is ignored and only field 1 is used, so a missing or extra line shifts every
                    // value that follows. Reading past the end gives null, and Split then throws.
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // Replaces the caption built from the file name with the track text stored in
                    // the file. setupTrackId keeps the number taken from the file name.
                    lb_trackName.Content = MainWindow.langOptionsTabWindowVehicleStatus[102, MainWindow.pLanguage] + ": " + loadField[1];

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // Date, weather, car, lap number, lap time and sector times are shown exactly
                    // as written in the file, with no parsing or checking.
                    lb_dateVal.Content = loadField[1];


                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // Rows 104, 105, 106, 108 and 114 of the language table supply captions in the
                    // current language; the values come from the file.
                    lb_weather.Content = MainWindow.langOptionsTabWindowVehicleStatus[104, MainWindow.pLanguage];
                    lb_weatherVal.Content = loadField[1];


                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    LbAirtempTxt.Content = MainWindow.langOptionsTabWindowVehicleStatus[105, MainWindow.pLanguage];
                    // Air and track temperatures are not parsed; " °C" is simply appended to the
                    // text from the file.
                    LbAirtempVal.Content = loadField[1] + " °C";

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_tracktemp.Content = MainWindow.langOptionsTabWindowVehicleStatus[106, MainWindow.pLanguage];
                    lb_tracktempVal.Content = loadField[1] + " °C";

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_carVal.Content = loadField[1];

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    LbLabNumVal.Content = loadField[1];

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_lapTimeVal.Content = loadField[1];

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // This is an exact, case-sensitive compare. Only "valid" gives a white lap
                    // time, and any other text, including "Valid" or an empty field, turns it red.
                    if (loadField[1] == "valid")
                        lb_lapTimeVal.Foreground = Brushes.White;
                    else
                        lb_lapTimeVal.Foreground = Brushes.Red;

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_S1Val.Content = loadField[1];

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_S2Val.Content = loadField[1];

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_S3Val.Content = loadField[1];

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    string tyretempstr = loadField[1];
                    // The index comes from the long tyre name in mTyreLong and is used in the
                    // parallel mTyre array. A name that is not found gives -1, and indexing mTyre
                    // with it throws; the catch below handles this. For format 1 the index is
                    // computed but lb_tyreVal is left unchanged.
                    int tyretemps = Array.IndexOf(MainWindow.mTyreLong, tyretempstr);
                    lb_tyre.Content = MainWindow.langOptionsTabWindowVehicleStatus[108, MainWindow.pLanguage];
                    // The 80 to 100 window stays in force for format 1 files, which carry no
                    // compound line.
                    optTyreTempAreaMin = 80.0;
                    optTyreTempAreaMax = 100.0;

                    if (loadTraceFormat >= 2)
                    {
                        tempLine = loadFile.ReadLine();
                        loadField = tempLine.Split(';');
                        // The label joins the short tyre name from mTyre with the compound text
                        // read on this line.
                        lb_tyreVal.Content = MainWindow.mTyre[tyretemps] + " / " + loadField[1];

                        tyretempstr = loadField[1];
                        // tyretemps is reused here as an index into mTyreCompound. It selects
                        // matching entries from the parallel MainWindow.mTyreCompoundThresMin and
                        // MainWindow.mTyreCompoundThresMax arrays, so a minimum of 90 and a
                        // maximum of 110 show as "90-110 °C" and become the new tyre temperature
                        // window.
                        tyretemps = Array.IndexOf(MainWindow.mTyreCompound, tyretempstr);
                        lb_tyreVal.ToolTip = MainWindow.mTyreCompoundThresMin[tyretemps].ToString() + "-" + MainWindow.mTyreCompoundThresMax[tyretemps].ToString() + " °C";
                        optTyreTempAreaMin = MainWindow.mTyreCompoundThresMin[tyretemps];
                        optTyreTempAreaMax = MainWindow.mTyreCompoundThresMax[tyretemps];
                    }

                    // Einlesen des Gesamtsetups
                    tempLine = loadFile.ReadLine();
                    // The unnumbered read just above throws away one line, so this read gets the
                    // front wing value.
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_FrontWingAero.Content = loadField[1];
                    // Each setup value is shown as raw text and also stored in a MainWindow.meas*
                    // field. int.Parse with the invariant culture rejects text such as "3.5", and
                    // the resulting FormatException is caught below.
                    MainWindow.measfrontWing = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_RearWingAero.Content = loadField[1];
                    MainWindow.measrearWing = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_DiffOnThrottle.Content = loadField[1];
                    MainWindow.measonThrottle = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_DiffOffThrottle.Content = loadField[1];
                    MainWindow.measoffThrottle = int.Parse(loadField[1], CultureInfo.InvariantCulture);

                    double helper = 0.0;
                    // Only format 3 files carry an engine braking line. For older files no line is
                    // read, the label shows "n.a." and MainWindow.measEngineBraking keeps its
                    // previous value.
                    if (loadTraceFormat >= 3)
                    {
                        tempLine = loadFile.ReadLine();
                        loadField = tempLine.Split(';');
                        // The integer is widened into helper so the label can use the "0" format,
                        // which shows it as a whole number.
                        helper = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                        lb_setupMeas_EngineBraking.Content = helper.ToString("0");
                        MainWindow.measEngineBraking = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    }
                    else
                        lb_setupMeas_EngineBraking.Content = "n.a.";

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // Camber and toe are parsed twice. The double is used for display with two
                    // decimals, so "-3.1" shows as "-3.10", and the float goes into MainWindow. An
                    // integer-style value such as "0" parses fine here.
                    helper = double.Parse(loadField[1], CultureInfo.InvariantCulture);
                    lb_setupMeas_FrontCamber.Content = helper.ToString("0.00");
                    MainWindow.measfrontCamber = float.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    helper = double.Parse(loadField[1], CultureInfo.InvariantCulture);
                    lb_setupMeas_RearCamber.Content = helper.ToString("0.00");
                    MainWindow.measrearCamber = float.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    helper = double.Parse(loadField[1], CultureInfo.InvariantCulture);
                    lb_setupMeas_FrontToe.Content = helper.ToString("0.00");
                    MainWindow.measfrontToe = float.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    helper = double.Parse(loadField[1], CultureInfo.InvariantCulture);
                    lb_setupMeas_RearToe.Content = helper.ToString("0.00");
                    MainWindow.measrearToe = float.Parse(loadField[1], CultureInfo.InvariantCulture);

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // Suspension, anti-roll bar, ride height, brake pressure and brake bias are
                    // all integers; their labels show the file text unchanged.
                    lb_setupMeas_FrontSusp.Content = loadField[1];
                    MainWindow.measfrontSuspension = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_RearSusp.Content = loadField[1];
                    MainWindow.measrearSuspension = int.Parse(loadField[1], CultureInfo.InvariantCulture);

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_FrontRollBar.Content = loadField[1];
                    MainWindow.measfrontAntiRollBar = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_RearRollBar.Content = loadField[1];
                    MainWindow.measrearAntiRollBar = int.Parse(loadField[1], CultureInfo.InvariantCulture);

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_FrontRideHeight.Content = loadField[1];
                    MainWindow.measfrontSuspensionHeight = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_RearRideHeight.Content = loadField[1];
                    MainWindow.measrearSuspensionHeight = int.Parse(loadField[1], CultureInfo.InvariantCulture);

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_BrakePressure.Content = loadField[1];
                    MainWindow.measbrakePressure = int.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_FrontBrakeBias.Content = loadField[1];
                    MainWindow.measbrakeBias = int.Parse(loadField[1], CultureInfo.InvariantCulture);

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // Tyre pressures come in the file order front right, front left, rear right,
                    // rear left, and each is stored as a float.
                    lb_setupMeas_FrontRightTyrePressure.Content = loadField[1];
                    MainWindow.measfrontRightTyrePressure = float.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_FrontLeftTyrePressure.Content = loadField[1];
                    MainWindow.measfrontLeftTyrePressure = float.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_RearRightTyrePressure.Content = loadField[1];
                    MainWindow.measrearRightTyrePressure = float.Parse(loadField[1], CultureInfo.InvariantCulture);
                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    lb_setupMeas_RearLeftTyrePressure.Content = loadField[1];
                    MainWindow.measrearLeftTyrePressure = float.Parse(loadField[1], CultureInfo.InvariantCulture);

                    // The line read here is discarded, and the following read supplies the fuel
                    // load.
                    tempLine = loadFile.ReadLine();
                    tempLine = loadFile.ReadLine(); // Vertical Setup überspringen
                    loadField = tempLine.Split(';');
                    lb_setupMeas_FuelLoad.Content = loadField[1];
                    // Fuel load is parsed as an integer, so a fractional value in the file throws
                    // and ends loading.
                    MainWindow.measfuelLoad = int.Parse(loadField[1], CultureInfo.InvariantCulture);

                    tempLine = loadFile.ReadLine();
                    loadField = tempLine.Split(';');
                    // The setup comment fills both the label and its tooltip. Any text after a
                    // further ';' in that line is dropped by the split.
                    lb_measSetupComment.Content = loadField[1];
                    lb_measSetupComment.ToolTip = loadField[1];

                    tempLine = loadFile.ReadLine(); // Comment überspringen
                    tempLine = loadFile.ReadLine(); // Oberste Zeile überspringen

                    // laengeMessung is both the index for the next row and, after the loop, the
                    // number of rows stored. vehicleMax keeps the highest speed seen.
                    int laengeMessung = 0;
                    double vehicleMax = 0;
                    // Rows are read until ReadLine returns null at end of file. An empty line
                    // splits into a single field and throws on fields[1].
                    while (true)
                    {
                        tempLine = loadFile.ReadLine();
                        // Each raw row is echoed to console output, and the final null is printed
                        // as an empty line before the break.
                        System.Console.WriteLine(tempLine);
                        if (tempLine == null)
                            break;

                        //  0: lapDistance: the distance traveled on the current lap
                        //  1: currentTime: the current timestamp of the telemetry
                        //  2: engine: engine revolutions in rpm
                        //  3: gear: the current gear (neutral = 0, reverse is -1)
                        //  4: vehicle: vehicle speed in km/h
                        //  5: acclerator: percent of 1 where 1 is 100% throttle fully open
                        //  6: brake: percent of 1 where 1 is 100% braking force applied
                        //  7: x: worldspace position x
                        //  8: z: worldspace position z
                        //  9: sectorPosition: sector number combined with sector distance, e.g. sector 1 + 0.5 = 1.5
                        // 10: susRL: suspension position rear left, in millimeters (wheel rim to body)
                        // 11: susRR: suspension position rear right, in millimeters (wheel rim to body)
                        // 12: susFL: suspension position front left , in millimeters (wheel rim to body)
                        // 13: susFR: suspension position front right, in millimeters (wheel rim to body)
                        // 14: susVelRL: suspension velocity rear left, in millimeters/second
                        // 15: susVelRR: suspension velocity rear right, in millimeters/second
                        // 16: susVelFL: suspension velocity front left, in millimeters/second
                        // 17: susVelFR: suspension velocity front right, in millimeters/second
                        // 18: gLat: lateral G-force, +right -left, divide by 9.81 to get only the G factor
                        // 19: gLon: longitudinal G-force, +acceleration -braking, divide by 9.81 to get only the G factor
                        // 20: gVer: vertical G-force, +down/compression -up/decompression, divide by 9.81 to get only the G factor
                        // 21: yaw: yaw rotation in radians, 0 facing west on Y-axis
                        // 22: pitch: pitch rotation in radians, 0 horizontal, PI vertical
                        // 23: roll: roll rotation in radians
                        // 24: tempSurfaceRL: rear left tyre surface temperature in celsius
                        // 25: tempSurfaceRR: rear right tyre surface temperature in celsius
                        // 26: tempSurfaceFL: front left tyre surface temperature in celsius
                        // 27: tempSurfaceFR: front right tyre surface temperature in celsius
                        // 28: tempInnerRL: rear left tyre inner temperature in celsius
                        // 29: tempInnerRR: rear right tyre inner temperature in celsius
                        // 30: tempInnerFL: front left tyre inner temperature in celsius
                        // 31: tempInnerFR: front right tyre inner temperature in celsius
                        // 32: brakeRL: rear left brake temperature in celsius
                        // 33: brakeRR: rear right brake temperature in celsius
                        // 34: brakeFL: front left brake temperature in celsius
                        // 35: brakeFR: front right brake temperature in celsius
                        // 36: wheelSlipRL: rear left rotational speed in kph
                        // 37: wheelSlipRR: rear right rotational speed in kph
                        // 38: wheelSlipFL: front left rotational speed in kph
                        // 39: wheelSlipFR: front right rotational speed in kph
                        // 40: currentTimeRemainingMsec: the time in milliseconds removed from 1
                        // 41: sessionTime: the session uptime in milliseconds
                        // 42: wheelSpeedRL: rear left wheel speed in kph
                        // 43: wheelSpeedRR: rear right wheel speed in kph
                        // 44: wheelSpeedFL: front left wheel speed in kph
                        // 45: wheelSpeedFR: front right wheel speed in kph
                        // 46: tyrePressureRL: rear left wheel pressure in PSI
                        // 47: tyrePressureRR: rear right wheel pressure in PSI
                        // 48: tyrePressureFL: front left wheel pressure in PSI
                        // 49: tyrePressureFR: front right wheel pressure in PSI
                        // 50: ersDeployement: in KJ

                        string[] fields = tempLine.Split(';');

                        // A row with exactly 46 fields carries no tyre pressure or ERS columns, so
                        // those arrays keep whatever they held before. Any other row must have at
                        // least 51 fields, or indexing fields[50] throws. Columns 40 and 41 are never
                        // read in either layout.
                        if (fields.Length == 46)
                        {
                            // Each row is written at index laengeMessung into every signal array.
                            // A row past the end of any array throws IndexOutOfRangeException; the
                            // catch handles it, and the rows already written stay.
                            mR_lapDistance[laengeMessung] = double.Parse(fields[0], CultureInfo.InvariantCulture);
                            mR_Lap_t[laengeMessung] = double.Parse(fields[1], CultureInfo.InvariantCulture);
                            mR_engine[laengeMessung] = double.Parse(fields[2], CultureInfo.InvariantCulture);
                            mR_gear[laengeMessung] = double.Parse(fields[3], CultureInfo.InvariantCulture);
                            mR_veh[laengeMessung] = double.Parse(fields[4], CultureInfo.InvariantCulture);
                            // This is a running maximum that starts at 0. With no rows, or only
                            // non-positive speeds, the top speed shows as "0.0".
                            if (mR_veh[laengeMessung] > vehicleMax)
                                vehicleMax = mR_veh[laengeMessung];
                            mR_app[laengeMessung] = double.Parse(fields[5], CultureInfo.InvariantCulture);
                            mR_brk[laengeMessung] = double.Parse(fields[6], CultureInfo.InvariantCulture);
                            m_world_x[laengeMessung] = double.Parse(fields[7], CultureInfo.InvariantCulture);
                            m_world_z[laengeMessung] = double.Parse(fields[8], CultureInfo.InvariantCulture);
                            mR_sector[laengeMessung] = double.Parse(fields[9], CultureInfo.InvariantCulture);
                            mR_susRL[laengeMessung] = double.Parse(fields[10], CultureInfo.InvariantCulture);
                            mR_susRR[laengeMessung] = double.Parse(fields[11], CultureInfo.InvariantCulture);
                            mR_susFL[laengeMessung] = double.Parse(fields[12], CultureInfo.InvariantCulture);
                            mR_susFR[laengeMessung] = double.Parse(fields[13], CultureInfo.InvariantCulture);
                            mR_susVelRL[laengeMessung] = double.Parse(fields[14], CultureInfo.InvariantCulture);
                            mR_susVelRR[laengeMessung] = double.Parse(fields[15], CultureInfo.InvariantCulture);
                            mR_susVelFL[laengeMessung] = double.Parse(fields[16], CultureInfo.InvariantCulture);
                            mR_susVelFR[laengeMessung] = double.Parse(fields[17], CultureInfo.InvariantCulture);
                            mR_gLat[laengeMessung] = double.Parse(fields[18], CultureInfo.InvariantCulture);
                            mR_gLon[laengeMessung] = double.Parse(fields[19], CultureInfo.InvariantCulture);
                            mR_gVer[laengeMessung] = double.Parse(fields[20], CultureInfo.InvariantCulture);
                            // The combined G value uses only the lateral and longitudinal parts,
                            // leaving vertical out. For example, gLat 3 and gLon 4 give 5.
                            mR_gGes[laengeMessung] = Math.Sqrt((mR_gLat[laengeMessung] * mR_gLat[laengeMessung]) + (mR_gLon[laengeMessung] * mR_gLon[laengeMessung]));
                            // Yaw, pitch and roll are converted from radians to degrees, so π/2
                            // becomes 90.
                            mR_yaw[laengeMessung] = double.Parse(fields[21], CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_pitch[laengeMessung] = double.Parse(fields[22], CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_roll[laengeMessung] = double.Parse(fields[23], CultureInfo.InvariantCulture) * 180 / Math.PI;
                            // The rake angle array receives the pitch value already in degrees and
                            // is then processed as its own signal.
                            mR_rakeAngle[laengeMessung] = mR_pitch[laengeMessung];
                            mR_tempSurfaceRL[laengeMessung] = double.Parse(fields[24], CultureInfo.InvariantCulture);
                            mR_tempSurfaceRR[laengeMessung] = double.Parse(fields[25], CultureInfo.InvariantCulture);
                            mR_tempSurfaceFL[laengeMessung] = double.Parse(fields[26], CultureInfo.InvariantCulture);
                            mR_tempSurfaceFR[laengeMessung] = double.Parse(fields[27], CultureInfo.InvariantCulture);
                            mR_tempInnerRL[laengeMessung] = double.Parse(fields[28], CultureInfo.InvariantCulture);
                            mR_tempInnerRR[laengeMessung] = double.Parse(fields[29], CultureInfo.InvariantCulture);
                            mR_tempInnerFL[laengeMessung] = double.Parse(fields[30], CultureInfo.InvariantCulture);
                            mR_tempInnerFR[laengeMessung] = double.Parse(fields[31], CultureInfo.InvariantCulture);
                            mR_brakeRL[laengeMessung] = double.Parse(fields[32], CultureInfo.InvariantCulture);
                            mR_brakeRR[laengeMessung] = double.Parse(fields[33], CultureInfo.InvariantCulture);
                            mR_brakeFL[laengeMessung] = double.Parse(fields[34], CultureInfo.InvariantCulture);
                            mR_brakeFR[laengeMessung] = double.Parse(fields[35], CultureInfo.InvariantCulture);
                            // In 46-field rows, wheel slip is stored exactly as read, without the
                            // ±500 clamp the other layout applies.
                            mR_wheelSlipRL[laengeMessung] = double.Parse(fields[36], CultureInfo.InvariantCulture);
                            mR_wheelSlipRR[laengeMessung] = double.Parse(fields[37], CultureInfo.InvariantCulture);
                            mR_wheelSlipFL[laengeMessung] = double.Parse(fields[38], CultureInfo.InvariantCulture);
                            mR_wheelSlipFR[laengeMessung] = double.Parse(fields[39], CultureInfo.InvariantCulture);
                            mR_wheelSpeedRL[laengeMessung] = double.Parse(fields[42], CultureInfo.InvariantCulture);
                            mR_wheelSpeedRR[laengeMessung] = double.Parse(fields[43], CultureInfo.InvariantCulture);
                            mR_wheelSpeedFL[laengeMessung] = double.Parse(fields[44], CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[laengeMessung] = double.Parse(fields[45], CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[laengeMessung] = double.Parse(fields[45], CultureInfo.InvariantCulture);
                        } else
                        {
                            // This layout parses columns 0 to 45 the same way as the 46-field
                            // branch. It differs only in clamping wheel slip and in reading the
                            // tyre pressure and ERS columns.
                            mR_lapDistance[laengeMessung] = double.Parse(fields[0], CultureInfo.InvariantCulture);
                            mR_Lap_t[laengeMessung] = double.Parse(fields[1], CultureInfo.InvariantCulture);
                            mR_engine[laengeMessung] = double.Parse(fields[2], CultureInfo.InvariantCulture);
                            mR_gear[laengeMessung] = double.Parse(fields[3], CultureInfo.InvariantCulture);
                            mR_veh[laengeMessung] = double.Parse(fields[4], CultureInfo.InvariantCulture);
                            if (mR_veh[laengeMessung] > vehicleMax)
                                vehicleMax = mR_veh[laengeMessung];
                            mR_app[laengeMessung] = double.Parse(fields[5], CultureInfo.InvariantCulture);
                            mR_brk[laengeMessung] = double.Parse(fields[6], CultureInfo.InvariantCulture);
                            m_world_x[laengeMessung] = double.Parse(fields[7], CultureInfo.InvariantCulture);
                            m_world_z[laengeMessung] = double.Parse(fields[8], CultureInfo.InvariantCulture);
                            mR_sector[laengeMessung] = double.Parse(fields[9], CultureInfo.InvariantCulture);
                            mR_susRL[laengeMessung] = double.Parse(fields[10], CultureInfo.InvariantCulture);
                            mR_susRR[laengeMessung] = double.Parse(fields[11], CultureInfo.InvariantCulture);
                            mR_susFL[laengeMessung] = double.Parse(fields[12], CultureInfo.InvariantCulture);
                            mR_susFR[laengeMessung] = double.Parse(fields[13], CultureInfo.InvariantCulture);
                            mR_susVelRL[laengeMessung] = double.Parse(fields[14], CultureInfo.InvariantCulture);
                            mR_susVelRR[laengeMessung] = double.Parse(fields[15], CultureInfo.InvariantCulture);
                            mR_susVelFL[laengeMessung] = double.Parse(fields[16], CultureInfo.InvariantCulture);
                            mR_susVelFR[laengeMessung] = double.Parse(fields[17], CultureInfo.InvariantCulture);
                            mR_gLat[laengeMessung] = double.Parse(fields[18], CultureInfo.InvariantCulture);
                            mR_gLon[laengeMessung] = double.Parse(fields[19], CultureInfo.InvariantCulture);
                            mR_gVer[laengeMessung] = double.Parse(fields[20], CultureInfo.InvariantCulture);
                            mR_gGes[laengeMessung] = Math.Sqrt((mR_gLat[laengeMessung] * mR_gLat[laengeMessung]) + (mR_gLon[laengeMessung] * mR_gLon[laengeMessung]));
                            mR_yaw[laengeMessung] = double.Parse(fields[21], CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_pitch[laengeMessung] = double.Parse(fields[22], CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_roll[laengeMessung] = double.Parse(fields[23], CultureInfo.InvariantCulture) * 180 / Math.PI;
                            mR_rakeAngle[laengeMessung] = mR_pitch[laengeMessung];
                            mR_tempSurfaceRL[laengeMessung] = double.Parse(fields[24], CultureInfo.InvariantCulture);
                            mR_tempSurfaceRR[laengeMessung] = double.Parse(fields[25], CultureInfo.InvariantCulture);
                            mR_tempSurfaceFL[laengeMessung] = double.Parse(fields[26], CultureInfo.InvariantCulture);
                            mR_tempSurfaceFR[laengeMessung] = double.Parse(fields[27], CultureInfo.InvariantCulture);
                            mR_tempInnerRL[laengeMessung] = double.Parse(fields[28], CultureInfo.InvariantCulture);
                            mR_tempInnerRR[laengeMessung] = double.Parse(fields[29], CultureInfo.InvariantCulture);
                            mR_tempInnerFL[laengeMessung] = double.Parse(fields[30], CultureInfo.InvariantCulture);
                            mR_tempInnerFR[laengeMessung] = double.Parse(fields[31], CultureInfo.InvariantCulture);
                            mR_brakeRL[laengeMessung] = double.Parse(fields[32], CultureInfo.InvariantCulture);
                            mR_brakeRR[laengeMessung] = double.Parse(fields[33], CultureInfo.InvariantCulture);
                            mR_brakeFL[laengeMessung] = double.Parse(fields[34], CultureInfo.InvariantCulture);
                            mR_brakeFR[laengeMessung] = double.Parse(fields[35], CultureInfo.InvariantCulture);
                            // Each wheel slip value is limited to the range -500 to 500. For
                            // example, 812.3 becomes 500, -640 becomes -500 and 120 stays 120.
                            mR_wheelSlipRL[laengeMessung] = Math.Max(-500, Math.Min(500, double.Parse(fields[36], CultureInfo.InvariantCulture)));
                            mR_wheelSlipRR[laengeMessung] = Math.Max(-500, Math.Min(500, double.Parse(fields[37], CultureInfo.InvariantCulture)));
                            mR_wheelSlipFL[laengeMessung] = Math.Max(-500, Math.Min(500, double.Parse(fields[38], CultureInfo.InvariantCulture)));
                            mR_wheelSlipFR[laengeMessung] = Math.Max(-500, Math.Min(500, double.Parse(fields[39], CultureInfo.InvariantCulture)));
                            mR_wheelSpeedRL[laengeMessung] = double.Parse(fields[42], CultureInfo.InvariantCulture);
                            mR_wheelSpeedRR[laengeMessung] = double.Parse(fields[43], CultureInfo.InvariantCulture);
                            mR_wheelSpeedFL[laengeMessung] = double.Parse(fields[44], CultureInfo.InvariantCulture);
                            mR_wheelSpeedFR[laengeMessung] = double.Parse(fields[45], CultureInfo.InvariantCulture);
                            // Columns 46 to 49 hold the four tyre pressures and column 50 holds
                            // ERS deployment; a row of 47 to 50 fields throws on the first missing
                            // column.
                            mR_tyrePressureRL[laengeMessung] = double.Parse(fields[46], CultureInfo.InvariantCulture);
                            mR_tyrePressureRR[laengeMessung] = double.Parse(fields[47], CultureInfo.InvariantCulture);
                            mR_tyrePressureFL[laengeMessung] = double.Parse(fields[48], CultureInfo.InvariantCulture);
                            mR_tyrePressureFR[laengeMessung] = double.Parse(fields[49], CultureInfo.InvariantCulture);
                            mR_ersDeployed[laengeMessung] = double.Parse(fields[50], CultureInfo.InvariantCulture);
                        }

                        // The counter moves only after a whole row has parsed, so it never counts
                        // a row that threw.
                        laengeMessung++;
                    }

                    // The row count is stored in the shared field before the PrepareOptimizer
                    // calls, which all receive it.
                    laengeMessung1 = laengeMessung;

                    // The reader is closed here, ahead of the delete below, rather than at the end
                    // of the using block.
                    loadFile.Close();

                    lb_topSpeedMeas.Content = MainWindow.langOptionsTabWindowVehicleStatus[114, MainWindow.pLanguage];
                    // The top speed is shown with one decimal, so 327.46 appears as "327.5".
                    lb_topSpeedMeasVal.Content = vehicleMax.ToString("0.0");

                    // As in the early returns, the delete uses file, the name without .gz, and
                    // runs only for compressed input.
                    if (loadUnzip)
                        System.IO.File.Delete(file);

                    // die Signale müssen nun noch einmal bearbeitet werden, damit die plots problemlos dargestellt werden können
                    mR_Lap_t = PrepareOptimizer(mR_Lap_t, mR_lapDistance, laengeMessung1);
                    // Each signal array is replaced by what PrepareOptimizer returns for it, with
                    // mR_lapDistance and laengeMessung1 as the other arguments. mR_lapDistance is
                    // never passed as the first argument, so it keeps the values read from the
                    // file for every call.
                    mR_engine = PrepareOptimizer(mR_engine, mR_lapDistance, laengeMessung1);
                    mR_gear = PrepareOptimizer(mR_gear, mR_lapDistance, laengeMessung1);
                    mR_veh = PrepareOptimizer(mR_veh, mR_lapDistance, laengeMessung1);
                    mR_app = PrepareOptimizer(mR_app, mR_lapDistance, laengeMessung1);
                    mR_brk = PrepareOptimizer(mR_brk, mR_lapDistance, laengeMessung1);
                    m_world_x = PrepareOptimizer(m_world_x, mR_lapDistance, laengeMessung1);
                    m_world_z = PrepareOptimizer(m_world_z, mR_lapDistance, laengeMessung1);
                    mR_sector = PrepareOptimizer(mR_sector, mR_lapDistance, laengeMessung1);
                    mR_susRL = PrepareOptimizer(mR_susRL, mR_lapDistance, laengeMessung1);
                    mR_susRR = PrepareOptimizer(mR_susRR, mR_lapDistance, laengeMessung1);
                    mR_susFL = PrepareOptimizer(mR_susFL, mR_lapDistance, laengeMessung1);
                    mR_susFR = PrepareOptimizer(mR_susFR, mR_lapDistance, laengeMessung1);
                    mR_susVelRL = PrepareOptimizer(mR_susVelRL, mR_lapDistance, laengeMessung1);
                    mR_susVelRR = PrepareOptimizer(mR_susVelRR, mR_lapDistance, laengeMessung1);
                    mR_susVelFL = PrepareOptimizer(mR_susVelFL, mR_lapDistance, laengeMessung1);
                    mR_susVelFR = PrepareOptimizer(mR_susVelFR, mR_lapDistance, laengeMessung1);
                    mR_gLat = PrepareOptimizer(mR_gLat, mR_lapDistance, laengeMessung1);
                    mR_gLon = PrepareOptimizer(mR_gLon, mR_lapDistance, laengeMessung1);
                    mR_gVer = PrepareOptimizer(mR_gVer, mR_lapDistance, laengeMessung1);
                    mR_gGes = PrepareOptimizer(mR_gGes, mR_lapDistance, laengeMessung1);
                    mR_yaw = PrepareOptimizer(mR_yaw, mR_lapDistance, laengeMessung1);
                    mR_pitch = PrepareOptimizer(mR_pitch, mR_lapDistance, laengeMessung1);
                    mR_roll = PrepareOptimizer(mR_roll, mR_lapDistance, laengeMessung1);
                    mR_rakeAngle = PrepareOptimizer(mR_rakeAngle, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceRL = PrepareOptimizer(mR_tempSurfaceRL, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceRR = PrepareOptimizer(mR_tempSurfaceRR, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceFL = PrepareOptimizer(mR_tempSurfaceFL, mR_lapDistance, laengeMessung1);
                    mR_tempSurfaceFR = PrepareOptimizer(mR_tempSurfaceFR, mR_lapDistance, laengeMessung1);
                    mR_tempInnerRL = PrepareOptimizer(mR_tempInnerRL, mR_lapDistance, laengeMessung1);
                    mR_tempInnerRR = PrepareOptimizer(mR_tempInnerRR, mR_lapDistance, laengeMessung1);
                    mR_tempInnerFL = PrepareOptimizer(mR_tempInnerFL, mR_lapDistance, laengeMessung1);
                    mR_tempInnerFR = PrepareOptimizer(mR_tempInnerFR, mR_lapDistance, laengeMessung1);
                    mR_brakeRL = PrepareOptimizer(mR_brakeRL, mR_lapDistance, laengeMessung1);
                    mR_brakeRR = PrepareOptimizer(mR_brakeRR, mR_lapDistance, laengeMessung1);
                    mR_brakeFL = PrepareOptimizer(mR_brakeFL, mR_lapDistance, laengeMessung1);
                    mR_brakeFR = PrepareOptimizer(mR_brakeFR, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipRL = PrepareOptimizer(mR_wheelSlipRL, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipRR = PrepareOptimizer(mR_wheelSlipRR, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipFL = PrepareOptimizer(mR_wheelSlipFL, mR_lapDistance, laengeMessung1);
                    mR_wheelSlipFR = PrepareOptimizer(mR_wheelSlipFR, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedRL = PrepareOptimizer(mR_wheelSpeedRL, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedRR = PrepareOptimizer(mR_wheelSpeedRR, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedFL = PrepareOptimizer(mR_wheelSpeedFL, mR_lapDistance, laengeMessung1);
                    mR_wheelSpeedFR = PrepareOptimizer(mR_wheelSpeedFR, mR_lapDistance, laengeMessung1);
                    // Tyre pressures and ERS go through the same step even when all rows had 46
                    // fields, in which case those arrays hold whatever they contained before this
                    // load.
                    mR_tyrePressureRL = PrepareOptimizer(mR_tyrePressureRL, mR_lapDistance, laengeMessung1);
                    mR_tyrePressureRR = PrepareOptimizer(mR_tyrePressureRR, mR_lapDistance, laengeMessung1);
                    mR_tyrePressureFL = PrepareOptimizer(mR_tyrePressureFL, mR_lapDistance, laengeMessung1);
                    mR_tyrePressureFR = PrepareOptimizer(mR_tyrePressureFR, mR_lapDistance, laengeMessung1);
                    mR_ersDeployed = PrepareOptimizer(mR_ersDeployed, mR_lapDistance, laengeMessung1);


                    // After the signals are prepared, the static MainWindow.LoadTrack runs first.
                    // The window's setup, rotation and two drawing steps follow in this order, all
                    // keyed by setupTrackId, which is 0 when the file name matched no track value
                    // exactly.
                    MainWindow.LoadTrack(MainWindow.setupTrackId);
                    LoadTrackSetup(MainWindow.setupTrackId);
                    RotateTrackSetup(MainWindow.setupTrackId);
                    DrawRaceTrackWindowSetup(MainWindow.setupTrackId);
                    DrawRaceTrackWindowPositionSetup(MainWindow.setupTrackId);

                    // The cursor range starts at 1.0 and ends at distance, a field this method
                    // does not assign.
                    cursorXbegin.X = 1.0;
                    cursorXend.X = distance;
                }
            }
            catch(Exception e)
            {
                // Catches every exception raised inside the try, such as parse errors, missing
                // lines or index errors, and names the file without .gz plus the exception text.
                // No delete runs on this path.
                MessageBox.Show("Can't read measurement file: " + file + " / Reason: " + e.Message, "TeamTelemetry Warning");
            }
        }
    }
}
