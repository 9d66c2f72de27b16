/*
 * Loads a saved comparison lap from the measurement folder, decompressing it first when needed,
 * and fills the comparison labels and the mC_ channel arrays of the window. The file is read top
 * to bottom in a fixed order. First comes a format header that selects a version, then session and
 * lap facts, then a setup block, then one semicolon-separated data row per sample until end of
 * file. Header values go straight into WPF labels, while data rows are parsed into class fields
 * shared with the rest of the partial class, and laengeMessungC1 records how many rows were
 * stored. After reading, every channel except lap distance is run through PrepareOptimizer with
 * lap distance and the row count, and is replaced by its result.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        /// <summary>
        /// Takes a file name relative to MainWindow.pathMeasString, with or without a .gz ending.
        /// Nothing is returned: results land in labels and in class fields, and any failure ends in
        /// a warning box instead of an exception to the caller.
        /// </summary>
        public void LoadCompMeasurement(string file)
        {
            // Only used to tell Decompress which compressed file to expand.
            FileInfo fileInfo = null;

            bool bZipped = false;
            // The test matches ".gz" anywhere in the name, but the code then always cuts the last
            // three characters. For example, "lap7.gz" becomes "lap7", and from here on file holds
            // that stripped name.
            if (file.Contains(".gz"))
            {
                file = file.Substring(0, file.Length - 3);
                bZipped = true;
            }

            // The label shows the stripped name, so a zipped and an unzipped file with the same
            // base name look the same here.
            lb_selectionC.Content = file;

            // tempDateiname is the uncompressed path that the reader opens, whether or not the
            // input was zipped.
            string tempDateiname = Path.Combine(MainWindow.pathMeasString, file);

            // The .gz path is built from the stripped name in every case, but it is only used when
            // bZipped is true.
            fileInfo = new FileInfo(tempDateiname + ".gz");
            // Version numbers are internal: 1, 2 and 3 decide which optional header lines exist
            // further down.
            int Messung_Version = 1;

            // Decompression, reading and parsing all sit in this try. A missing file, a short
            // line, a bad number or a tyre name that is not found all end in the single catch at
            // the bottom.
            try
            {
                if (bZipped)
                {
                    // The reader below opens tempDateiname right after this call, so the expanded
                    // data has to exist at that path by then. If it does not, opening the reader
                    // throws and the catch reports it.
                    Decompress(fileInfo);
                }

                // Writes the resolved path to the console for tracing.
                Console.WriteLine("Measurement path: {0}", tempDateiname);
                using (StreamReader sr = new StreamReader(tempDateiname))
                {
                    // The first line must be the format header. In an empty file ReadLine returns
                    // null, Split then throws, and the catch shows the warning.
                    var line = sr.ReadLine();
                    string[] sp = line.Split(';');
                    // The key is compared exactly and case-sensitively against "Measurement
                    // Format", and the version text sits in the second field.
                    if (sp[0] == "Measurement Format")
                    {
                        // Only three exact strings are accepted: V2.5 gives 1, V3.0 gives 2 and
                        // V4.1 gives 3. Any other text, such as "V4.0", is rejected by the else
                        // branch below.
                        if (sp[1] == "V2.5")
                            Messung_Version = 1;
                        else if (sp[1] == "V3.0")
                            Messung_Version = 2;
                        else if (sp[1] == "V4.1")
                            Messung_Version = 3;
                        else
                        {
                            // Stops the load without touching any channel arrays, so data from an
                            // earlier comparison stays in place.
                            MessageBox.Show("This comparison measurement file has format " + sp[1] + " but V2.5 or greater is required.");
                            // The reader is closed before the delete below, so the file is not
                            // held open while it is removed.
                            sr.Close();
                            if (bZipped)
                                File.Delete(file);
                            return;
                        }
                    }
                    else
                    {
                        // Reached when the first field is not the expected key, for example in a
                        // file without a format header.
                        MessageBox.Show("The comparison measurement format is not correct. May be too old.");
                        sr.Close();
                        if (bZipped)
                            File.Delete(file);
                        return;
                    }
                    // The second line is read only to move past it; its fields are not used.
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    // Each header line from here on is key;value and only sp[1] is used. A line
                    // without a semicolon makes sp[1] throw IndexOutOfRangeException, which ends
                    // in the catch.
                    lb_dateValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_weatherValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    // The text is shown as stored, with the unit appended, so "24" appears as "24
                    // °C".
                    LbAirtempValC.Content = sp[1] + " °C";
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_tracktempValC.Content = sp[1] + " °C";
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_carValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    LbLabNumValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_lapTimeValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    // Only the exact text "valid" gives dark grey. Anything else, including
                    // "Valid" or an empty field, colours the lap time IndianRed.
                    if (sp[1] == "valid")
                        lb_lapTimeValC.Foreground = Brushes.DarkGray;
                    else
                        lb_lapTimeValC.Foreground = Brushes.IndianRed;

                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_S1ValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_S2ValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_S3ValC.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    int idx;
                    // Looks up the stored tyre name in MainWindow.mTyreLong. IndexOf returns -1
                    // when the name is not in that array.
                    idx = Array.IndexOf(MainWindow.mTyreLong, sp[1]);
                    // Version 1 files have no compound line, so for them this block is skipped and
                    // lb_tyreValC keeps whatever it showed before.
                    if (Messung_Version >= 2)
                    {
                        line = sr.ReadLine();
                        sp = line.Split(';');
                        // Indexes MainWindow.mTyre with the position found in mTyreLong, so both
                        // arrays must be in the same order. A name that was not found gives idx
                        // -1, this index throws, and the catch ends the load.
                        lb_tyreValC.Content = MainWindow.mTyre[idx] + " / " + sp[1];
                        idx = Array.IndexOf(MainWindow.mTyreCompound, sp[1]);
                    }

                    // The first ReadLine skips one line without using it, and the second one holds
                    // the front wing value.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_FrontWingAero.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_RearWingAero.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_DiffOnThrottle.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_DiffOffThrottle.Content = sp[1];
                    // value is a scratch double reused for every numeric setup field below.
                    double value = 0.0;
                    // Only version 3 files contain an engine braking line. Skipping the read for
                    // older files keeps every later line aligned with its label.
                    if (Messung_Version >= 3)
                    {
                        line = sr.ReadLine();
                        sp = line.Split(';');
                        // int.Parse accepts whole numbers only, so "50" shows as "50" while "50.5"
                        // throws and aborts the load.
                        value = int.Parse(sp[1], System.Globalization.CultureInfo.InvariantCulture);
                        lb_setupMeasC_EngineBraking.Content = value.ToString("0");
                    }
                    else
                        lb_setupMeasC_EngineBraking.Content = "n.a.";
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    // The invariant culture makes "." the decimal separator whatever the system
                    // locale is. For example, "-3.5" is shown as "-3.50".
                    value = double.Parse(sp[1], System.Globalization.CultureInfo.InvariantCulture);
                    lb_setupMeasC_FrontCamber.Content = value.ToString("0.00");
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    value = double.Parse(sp[1], System.Globalization.CultureInfo.InvariantCulture);
                    lb_setupMeasC_RearCamber.Content = value.ToString("0.00");
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    value = double.Parse(sp[1], System.Globalization.CultureInfo.InvariantCulture);
                    lb_setupMeasC_FrontToe.Content = value.ToString("0.00");
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    value = double.Parse(sp[1], System.Globalization.CultureInfo.InvariantCulture);
                    lb_setupMeasC_RearToe.Content = value.ToString("0.00");
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    // Suspension, roll bar, ride height and brake values are shown as stored text,
                    // without parsing.
                    lb_setupMeasC_FrontSusp.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_RearSusp.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_FrontRollBar.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_RearRollBar.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_FrontRideHeight.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_RearRideHeight.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_BrakePressure.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_FrontBrakeBias.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    // The file stores the tyre pressures in the order front right, front left,
                    // rear right, rear left, and the labels follow that order.
                    lb_setupMeasC_FrontRightTyrePressure.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_FrontLeftTyrePressure.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_RearRightTyrePressure.Content = sp[1];
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_RearLeftTyrePressure.Content = sp[1];
                    // One line between the tyre pressures and the fuel load is skipped.
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    sp = line.Split(';');
                    lb_setupMeasC_FuelLoad.Content = sp[1];
                    // The line after fuel load is split, but none of its fields are shown.
                    line = sr.ReadLine();
                    sp = line.Split(';');

                    line = sr.ReadLine();
                    line = sr.ReadLine();
                    // j is both the write index for each row and, after the loop, the number of
                    // rows stored.
                    int j = 0;
                    // The top speed starts at 0, so a file with no rows, or with no positive
                    // speed, shows 0.0.
                    double v_Max_Measurement = 0;
                    // The loop ends only at end of file. A row that fails to parse or to index
                    // throws, and that aborts the whole load, including the PrepareOptimizer step.
                    while (true)
                    {
                        line = sr.ReadLine();
                        // Every data row is echoed to the console.
                        Console.WriteLine(line);
                        if (line == null)
                            break;
                        // A blank line splits into one empty field, goes to the else branch, and
                        // makes double.Parse("") throw, which stops the load.
                        sp = line.Split(';');
                        // Rows with exactly 46 columns have no tyre pressure or ERS columns. Any
                        // other count takes the else branch, which reads up to sp[50] and so needs
                        // at least 51 columns; a row of 48 columns fails at sp[48].
                        if (sp.Length == 46)
                        {
                            // In this branch the tyre pressure and ERS arrays are not written at
                            // index j and keep whatever they held before. Wheel slip is also
                            // stored without the clamp that the other branch applies.
                            mC_lapDistance[j] = double.Parse(sp[0], System.Globalization.CultureInfo.InvariantCulture);
                            mC_Lap_t[j] = double.Parse(sp[1], System.Globalization.CultureInfo.InvariantCulture);
                            mC_engine[j] = double.Parse(sp[2], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gear[j] = double.Parse(sp[3], System.Globalization.CultureInfo.InvariantCulture);
                            mC_veh[j] = double.Parse(sp[4], System.Globalization.CultureInfo.InvariantCulture);
                            // The top speed is taken from the raw parsed speeds, before any
                            // processing by PrepareOptimizer.
                            if (mC_veh[j] > v_Max_Measurement)
                                v_Max_Measurement = mC_veh[j];
                            mC_app[j] = double.Parse(sp[5], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brk[j] = double.Parse(sp[6], System.Globalization.CultureInfo.InvariantCulture);
                            mC_world_x[j] = double.Parse(sp[7], System.Globalization.CultureInfo.InvariantCulture);
                            mC_world_z[j] = double.Parse(sp[8], System.Globalization.CultureInfo.InvariantCulture);
                            mC_sector[j] = double.Parse(sp[9], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susRL[j] = double.Parse(sp[10], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susRR[j] = double.Parse(sp[11], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susFL[j] = double.Parse(sp[12], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susFR[j] = double.Parse(sp[13], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelRL[j] = double.Parse(sp[14], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelRR[j] = double.Parse(sp[15], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelFL[j] = double.Parse(sp[16], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelFR[j] = double.Parse(sp[17], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gLat[j] = double.Parse(sp[18], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gLon[j] = double.Parse(sp[19], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gVer[j] = double.Parse(sp[20], System.Globalization.CultureInfo.InvariantCulture);
                            // The combined g value is taken from the lateral and longitudinal
                            // channels. For example, gLat 3 and gLon 4 give sqrt(9 + 16) = 5.
                            mC_gGes[j] = Math.Sqrt(mC_gLat[j] * mC_gLat[j] + mC_gLon[j] * mC_gLon[j]);
                            // Yaw, pitch and roll are multiplied by 180/π, so a stored 1.5708
                            // becomes about 90.0.
                            mC_yaw[j] = double.Parse(sp[21], System.Globalization.CultureInfo.InvariantCulture) * 180.0 / Math.PI;
                            mC_pitch[j] = double.Parse(sp[22], System.Globalization.CultureInfo.InvariantCulture) * 180.0 / Math.PI;
                            mC_roll[j] = double.Parse(sp[23], System.Globalization.CultureInfo.InvariantCulture) * 180.0 / Math.PI;
                            // The rake angle is a copy of pitch in degrees; both arrays are then
                            // passed through PrepareOptimizer separately.
                            mC_rakeAngle[j] = mC_pitch[j];
                            mC_tempSurfaceRL[j] = double.Parse(sp[24], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempSurfaceRR[j] = double.Parse(sp[25], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempSurfaceFL[j] = double.Parse(sp[26], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempSurfaceFR[j] = double.Parse(sp[27], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerRL[j] = double.Parse(sp[28], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerRR[j] = double.Parse(sp[29], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerFL[j] = double.Parse(sp[30], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerFR[j] = double.Parse(sp[31], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeRL[j] = double.Parse(sp[32], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeRR[j] = double.Parse(sp[33], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeFL[j] = double.Parse(sp[34], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeFR[j] = double.Parse(sp[35], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSlipRL[j] = double.Parse(sp[36], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSlipRR[j] = double.Parse(sp[37], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSlipFL[j] = double.Parse(sp[38], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSlipFR[j] = double.Parse(sp[39], System.Globalization.CultureInfo.InvariantCulture);
                            // Columns 40 and 41 are skipped in both branches, and wheel speeds
                            // come from columns 42 to 45.
                            mC_wheelSpeedRL[j] = double.Parse(sp[42], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSpeedRR[j] = double.Parse(sp[43], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSpeedFL[j] = double.Parse(sp[44], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSpeedFR[j] = double.Parse(sp[45], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // Columns 0 to 45 map to the same channels as in the 46-column branch.
                            mC_lapDistance[j] = double.Parse(sp[0], System.Globalization.CultureInfo.InvariantCulture);
                            mC_Lap_t[j] = double.Parse(sp[1], System.Globalization.CultureInfo.InvariantCulture);
                            mC_engine[j] = double.Parse(sp[2], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gear[j] = double.Parse(sp[3], System.Globalization.CultureInfo.InvariantCulture);
                            mC_veh[j] = double.Parse(sp[4], System.Globalization.CultureInfo.InvariantCulture);
                            if (mC_veh[j] > v_Max_Measurement)
                                v_Max_Measurement = mC_veh[j];
                            mC_app[j] = double.Parse(sp[5], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brk[j] = double.Parse(sp[6], System.Globalization.CultureInfo.InvariantCulture);
                            mC_world_x[j] = double.Parse(sp[7], System.Globalization.CultureInfo.InvariantCulture);
                            mC_world_z[j] = double.Parse(sp[8], System.Globalization.CultureInfo.InvariantCulture);
                            mC_sector[j] = double.Parse(sp[9], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susRL[j] = double.Parse(sp[10], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susRR[j] = double.Parse(sp[11], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susFL[j] = double.Parse(sp[12], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susFR[j] = double.Parse(sp[13], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelRL[j] = double.Parse(sp[14], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelRR[j] = double.Parse(sp[15], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelFL[j] = double.Parse(sp[16], System.Globalization.CultureInfo.InvariantCulture);
                            mC_susVelFR[j] = double.Parse(sp[17], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gLat[j] = double.Parse(sp[18], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gLon[j] = double.Parse(sp[19], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gVer[j] = double.Parse(sp[20], System.Globalization.CultureInfo.InvariantCulture);
                            mC_gGes[j] = Math.Sqrt(mC_gLat[j] * mC_gLat[j] + mC_gLon[j] * mC_gLon[j]);
                            mC_yaw[j] = double.Parse(sp[21], System.Globalization.CultureInfo.InvariantCulture) * 180.0 / Math.PI;
                            mC_pitch[j] = double.Parse(sp[22], System.Globalization.CultureInfo.InvariantCulture) * 180.0 / Math.PI;
                            mC_roll[j] = double.Parse(sp[23], System.Globalization.CultureInfo.InvariantCulture) * 180.0 / Math.PI;
                            mC_rakeAngle[j] = mC_pitch[j];
                            mC_tempSurfaceRL[j] = double.Parse(sp[24], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempSurfaceRR[j] = double.Parse(sp[25], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempSurfaceFL[j] = double.Parse(sp[26], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempSurfaceFR[j] = double.Parse(sp[27], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerRL[j] = double.Parse(sp[28], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerRR[j] = double.Parse(sp[29], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerFL[j] = double.Parse(sp[30], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tempInnerFR[j] = double.Parse(sp[31], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeRL[j] = double.Parse(sp[32], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeRR[j] = double.Parse(sp[33], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeFL[j] = double.Parse(sp[34], System.Globalization.CultureInfo.InvariantCulture);
                            mC_brakeFR[j] = double.Parse(sp[35], System.Globalization.CultureInfo.InvariantCulture);
                            // Wheel slip is limited to the range -500 to 500. For example, 750
                            // becomes 500, -620 becomes -500, and 12.5 stays 12.5.
                            mC_wheelSlipRL[j] = Math.Max(-500.0, Math.Min(500.0, double.Parse(sp[36], System.Globalization.CultureInfo.InvariantCulture)));
                            mC_wheelSlipRR[j] = Math.Max(-500.0, Math.Min(500.0, double.Parse(sp[37], System.Globalization.CultureInfo.InvariantCulture)));
                            mC_wheelSlipFL[j] = Math.Max(-500.0, Math.Min(500.0, double.Parse(sp[38], System.Globalization.CultureInfo.InvariantCulture)));
                            mC_wheelSlipFR[j] = Math.Max(-500.0, Math.Min(500.0, double.Parse(sp[39], System.Globalization.CultureInfo.InvariantCulture)));
                            mC_wheelSpeedRL[j] = double.Parse(sp[42], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSpeedRR[j] = double.Parse(sp[43], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSpeedFL[j] = double.Parse(sp[44], System.Globalization.CultureInfo.InvariantCulture);
                            mC_wheelSpeedFR[j] = double.Parse(sp[45], System.Globalization.CultureInfo.InvariantCulture);
                            // Columns 46 to 49 hold the tyre pressures in the order RL, RR, FL,
                            // FR, column 50 holds ERS deployment, and any later columns are
                            // ignored.
                            mC_tyrePressureRL[j] = double.Parse(sp[46], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tyrePressureRR[j] = double.Parse(sp[47], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tyrePressureFL[j] = double.Parse(sp[48], System.Globalization.CultureInfo.InvariantCulture);
                            mC_tyrePressureFR[j] = double.Parse(sp[49], System.Globalization.CultureInfo.InvariantCulture);
                            mC_ersDeployed[j] = double.Parse(sp[50], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // j advances only after a row has been fully parsed, so a failing row is
                        // never counted.
                        j++;
                    }
                    // The row count is stored before the PrepareOptimizer calls, because each of
                    // them receives it as the number of valid entries.
                    laengeMessungC1 = j;
                    // Closing the reader before the delete below releases the file.
                    sr.Close();


                    // The top speed label is reached through the static MainWindow.windowTab
                    // reference. The format "0.0" rounds to one decimal, so 312.46 is shown as
                    // "312.5".
                    MainWindow.windowTab.lb_topSpeedMeasC.Content = v_Max_Measurement.ToString("0.0");
                    if (bZipped)
                        File.Delete(file);

                    // Each channel array is replaced by the array PrepareOptimizer returns, with
                    // mC_lapDistance as the reference and laengeMessungC1 as the length.
                    // mC_lapDistance itself is never reassigned here, so every call sees the same
                    // raw distances.
                    mC_Lap_t = PrepareOptimizer(mC_Lap_t, mC_lapDistance, laengeMessungC1);
                    mC_engine = PrepareOptimizer(mC_engine, mC_lapDistance, laengeMessungC1);
                    mC_gear = PrepareOptimizer(mC_gear, mC_lapDistance, laengeMessungC1);
                    mC_veh = PrepareOptimizer(mC_veh, mC_lapDistance, laengeMessungC1);
                    mC_app = PrepareOptimizer(mC_app, mC_lapDistance, laengeMessungC1);
                    mC_brk = PrepareOptimizer(mC_brk, mC_lapDistance, laengeMessungC1);
                    mC_world_x = PrepareOptimizer(mC_world_x, mC_lapDistance, laengeMessungC1);
                    mC_world_z = PrepareOptimizer(mC_world_z, mC_lapDistance, laengeMessungC1);
                    mC_sector = PrepareOptimizer(mC_sector, mC_lapDistance, laengeMessungC1);
                    mC_susRL = PrepareOptimizer(mC_susRL, mC_lapDistance, laengeMessungC1);
                    mC_susRR = PrepareOptimizer(mC_susRR, mC_lapDistance, laengeMessungC1);
                    mC_susFL = PrepareOptimizer(mC_susFL, mC_lapDistance, laengeMessungC1);
                    mC_susFR = PrepareOptimizer(mC_susFR, mC_lapDistance, laengeMessungC1);
                    mC_susVelRL = PrepareOptimizer(mC_susVelRL, mC_lapDistance, laengeMessungC1);
                    mC_susVelRR = PrepareOptimizer(mC_susVelRR, mC_lapDistance, laengeMessungC1);
                    mC_susVelFL = PrepareOptimizer(mC_susVelFL, mC_lapDistance, laengeMessungC1);
                    mC_susVelFR = PrepareOptimizer(mC_susVelFR, mC_lapDistance, laengeMessungC1);
                    mC_gLat = PrepareOptimizer(mC_gLat, mC_lapDistance, laengeMessungC1);
                    mC_gLon = PrepareOptimizer(mC_gLon, mC_lapDistance, laengeMessungC1);
                    mC_gVer = PrepareOptimizer(mC_gVer, mC_lapDistance, laengeMessungC1);
                    mC_gGes = PrepareOptimizer(mC_gGes, mC_lapDistance, laengeMessungC1);
                    mC_yaw = PrepareOptimizer(mC_yaw, mC_lapDistance, laengeMessungC1);
                    mC_pitch = PrepareOptimizer(mC_pitch, mC_lapDistance, laengeMessungC1);
                    mC_roll = PrepareOptimizer(mC_roll, mC_lapDistance, laengeMessungC1);
                    mC_rakeAngle = PrepareOptimizer(mC_rakeAngle, mC_lapDistance, laengeMessungC1);
                    mC_tempSurfaceRL = PrepareOptimizer(mC_tempSurfaceRL, mC_lapDistance, laengeMessungC1);
                    mC_tempSurfaceRR = PrepareOptimizer(mC_tempSurfaceRR, mC_lapDistance, laengeMessungC1);
                    mC_tempSurfaceFL = PrepareOptimizer(mC_tempSurfaceFL, mC_lapDistance, laengeMessungC1);
                    mC_tempSurfaceFR = PrepareOptimizer(mC_tempSurfaceFR, mC_lapDistance, laengeMessungC1);
                    mC_tempInnerRL = PrepareOptimizer(mC_tempInnerRL, mC_lapDistance, laengeMessungC1);
                    mC_tempInnerRR = PrepareOptimizer(mC_tempInnerRR, mC_lapDistance, laengeMessungC1);
                    mC_tempInnerFL = PrepareOptimizer(mC_tempInnerFL, mC_lapDistance, laengeMessungC1);
                    mC_tempInnerFR = PrepareOptimizer(mC_tempInnerFR, mC_lapDistance, laengeMessungC1);
                    mC_brakeRL = PrepareOptimizer(mC_brakeRL, mC_lapDistance, laengeMessungC1);
                    mC_brakeRR = PrepareOptimizer(mC_brakeRR, mC_lapDistance, laengeMessungC1);
                    mC_brakeFL = PrepareOptimizer(mC_brakeFL, mC_lapDistance, laengeMessungC1);
                    mC_brakeFR = PrepareOptimizer(mC_brakeFR, mC_lapDistance, laengeMessungC1);
                    mC_wheelSlipRL = PrepareOptimizer(mC_wheelSlipRL, mC_lapDistance, laengeMessungC1);
                    mC_wheelSlipRR = PrepareOptimizer(mC_wheelSlipRR, mC_lapDistance, laengeMessungC1);
                    mC_wheelSlipFL = PrepareOptimizer(mC_wheelSlipFL, mC_lapDistance, laengeMessungC1);
                    mC_wheelSlipFR = PrepareOptimizer(mC_wheelSlipFR, mC_lapDistance, laengeMessungC1);
                    mC_wheelSpeedRL = PrepareOptimizer(mC_wheelSpeedRL, mC_lapDistance, laengeMessungC1);
                    mC_wheelSpeedRR = PrepareOptimizer(mC_wheelSpeedRR, mC_lapDistance, laengeMessungC1);
                    mC_wheelSpeedFL = PrepareOptimizer(mC_wheelSpeedFL, mC_lapDistance, laengeMessungC1);
                    mC_wheelSpeedFR = PrepareOptimizer(mC_wheelSpeedFR, mC_lapDistance, laengeMessungC1);
                    // For files with 46-column rows these pressure and ERS arrays still hold
                    // values from before this load, and they are processed like the rest.
                    mC_tyrePressureRL = PrepareOptimizer(mC_tyrePressureRL, mC_lapDistance, laengeMessungC1);
                    mC_tyrePressureRR = PrepareOptimizer(mC_tyrePressureRR, mC_lapDistance, laengeMessungC1);
                    mC_tyrePressureFL = PrepareOptimizer(mC_tyrePressureFL, mC_lapDistance, laengeMessungC1);
                    mC_tyrePressureFR = PrepareOptimizer(mC_tyrePressureFR, mC_lapDistance, laengeMessungC1);
                    mC_ersDeployed = PrepareOptimizer(mC_ersDeployed, mC_lapDistance, laengeMessungC1);
                }
            }
            catch (Exception ex)
            {
                // The message shows the stripped file name and the exception text. Any labels
                // already filled before the failure keep their new values.
                MessageBox.Show("Can't read measurement file: " + file + " / Reason: " + ex.Message, "TeamTelemetry Warning");
            }
        }
    }
}
