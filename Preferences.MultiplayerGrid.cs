/*
 * Refreshes the multiplayer grid in the Preferences window from per-driver arrays. Each grid row 1
 * to 22 reads its slot in m_Platz_ID to get a driver index, and that one index then selects
 * everything shown for the row: abbreviation, full name, telemetry and online-name text, team,
 * team colour and nationality flag. The method fills each kind of control in its own block, row by
 * row, and then copies the slot table into m_Platz_ID_Rename. It finishes by showing the
 * duplicate-driver count and text. It only reads these arrays and counters, so they must already
 * hold current values when it is called, and like any WPF control update it must run on the UI
 * thread.
 */
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MySqlConnector;
using Newtonsoft.Json;
using RestSharp;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using static System.Xml.Schema.XmlSchemaInference;
using static TeamTelemetry_F1_2023.MainWindow;
using static TeamTelemetry_F1_2023.Preferences;
using System.Diagnostics.Eventing.Reader;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences : Window
    {


        /// <summary>
        /// Rebuilds every row of the grid in one pass from m_Platz_ID and the driver lookup arrays,
        /// then copies the slot table into m_Platz_ID_Rename and updates the duplicate-driver
        /// label. Nothing is returned; all results go straight into the named controls.
        /// </summary>
        private void UpdateMultiplayer()
        {
			// Row n's controls always use m_Platz_ID[n], so slots run from 1 to 22 and index 0 of
			// m_Platz_ID is never read. Each value is used directly as an index into driverAbr and
			// the other driver arrays, so every array must be long enough for any value a slot can
			// hold.
			tb_DrvNam1.Text = driverAbr[m_Platz_ID[1]];
            tb_DrvNam2.Text = driverAbr[m_Platz_ID[2]];
            tb_DrvNam3.Text = driverAbr[m_Platz_ID[3]];
            tb_DrvNam4.Text = driverAbr[m_Platz_ID[4]];
            tb_DrvNam5.Text = driverAbr[m_Platz_ID[5]];
            tb_DrvNam6.Text = driverAbr[m_Platz_ID[6]];
            tb_DrvNam7.Text = driverAbr[m_Platz_ID[7]];
            tb_DrvNam8.Text = driverAbr[m_Platz_ID[8]];
            tb_DrvNam9.Text = driverAbr[m_Platz_ID[9]];
            tb_DrvNam10.Text = driverAbr[m_Platz_ID[10]];
            tb_DrvNam11.Text = driverAbr[m_Platz_ID[11]];
            tb_DrvNam12.Text = driverAbr[m_Platz_ID[12]];
            tb_DrvNam13.Text = driverAbr[m_Platz_ID[13]];
            tb_DrvNam14.Text = driverAbr[m_Platz_ID[14]];
            tb_DrvNam15.Text = driverAbr[m_Platz_ID[15]];
            tb_DrvNam16.Text = driverAbr[m_Platz_ID[16]];
            tb_DrvNam17.Text = driverAbr[m_Platz_ID[17]];
            tb_DrvNam18.Text = driverAbr[m_Platz_ID[18]];
            tb_DrvNam19.Text = driverAbr[m_Platz_ID[19]];
            tb_DrvNam20.Text = driverAbr[m_Platz_ID[20]];
            tb_DrvNam21.Text = driverAbr[m_Platz_ID[21]];
            tb_DrvNam22.Text = driverAbr[m_Platz_ID[22]];


            // The tooltip is built by two-level lookups. For example, if m_Platz_ID[1] is 5, the
            // tooltip becomes driverName[5] + " " + mYourTelemetry[driverTelemetry[5]] +
            // mOnlineNames[driverOnlineNames[5]]. No separator is inserted between the telemetry
            // text and the online-name text, so any spacing must come from the strings themselves.
            tb_DrvNam1.ToolTip = driverName[m_Platz_ID[1]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[1]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[1]]];
            tb_DrvNam2.ToolTip = driverName[m_Platz_ID[2]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[2]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[2]]];
            tb_DrvNam3.ToolTip = driverName[m_Platz_ID[3]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[3]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[3]]];
            tb_DrvNam4.ToolTip = driverName[m_Platz_ID[4]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[4]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[4]]];
            tb_DrvNam5.ToolTip = driverName[m_Platz_ID[5]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[5]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[5]]];
            tb_DrvNam6.ToolTip = driverName[m_Platz_ID[6]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[6]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[6]]];
            tb_DrvNam7.ToolTip = driverName[m_Platz_ID[7]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[7]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[7]]];
            tb_DrvNam8.ToolTip = driverName[m_Platz_ID[8]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[8]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[8]]];
            tb_DrvNam9.ToolTip = driverName[m_Platz_ID[9]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[9]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[9]]];
            tb_DrvNam10.ToolTip = driverName[m_Platz_ID[10]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[10]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[10]]];
            tb_DrvNam11.ToolTip = driverName[m_Platz_ID[11]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[11]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[11]]];
            tb_DrvNam12.ToolTip = driverName[m_Platz_ID[12]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[12]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[12]]];
            tb_DrvNam13.ToolTip = driverName[m_Platz_ID[13]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[13]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[13]]];
            tb_DrvNam14.ToolTip = driverName[m_Platz_ID[14]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[14]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[14]]];
            tb_DrvNam15.ToolTip = driverName[m_Platz_ID[15]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[15]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[15]]];
            tb_DrvNam16.ToolTip = driverName[m_Platz_ID[16]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[16]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[16]]];
            tb_DrvNam17.ToolTip = driverName[m_Platz_ID[17]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[17]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[17]]];
            tb_DrvNam18.ToolTip = driverName[m_Platz_ID[18]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[18]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[18]]];
            tb_DrvNam19.ToolTip = driverName[m_Platz_ID[19]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[19]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[19]]];
            tb_DrvNam20.ToolTip = driverName[m_Platz_ID[20]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[20]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[20]]];
            tb_DrvNam21.ToolTip = driverName[m_Platz_ID[21]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[21]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[21]]];
            tb_DrvNam22.ToolTip = driverName[m_Platz_ID[22]] + " " + mYourTelemetry[driverTelemetry[m_Platz_ID[22]]] + mOnlineNames[driverOnlineNames[m_Platz_ID[22]]];

            // The long-name boxes show the full driverName for the same driver index as the short
            // abbreviation boxes, so both columns stay in step row for row.
            tb_DrvNamLong1.Text = driverName[m_Platz_ID[1]];
            tb_DrvNamLong2.Text = driverName[m_Platz_ID[2]];
            tb_DrvNamLong3.Text = driverName[m_Platz_ID[3]];
            tb_DrvNamLong4.Text = driverName[m_Platz_ID[4]];
            tb_DrvNamLong5.Text = driverName[m_Platz_ID[5]];
            tb_DrvNamLong6.Text = driverName[m_Platz_ID[6]];
            tb_DrvNamLong7.Text = driverName[m_Platz_ID[7]];
            tb_DrvNamLong8.Text = driverName[m_Platz_ID[8]];
            tb_DrvNamLong9.Text = driverName[m_Platz_ID[9]];
            tb_DrvNamLong10.Text = driverName[m_Platz_ID[10]];
            tb_DrvNamLong11.Text = driverName[m_Platz_ID[11]];
            tb_DrvNamLong12.Text = driverName[m_Platz_ID[12]];
            tb_DrvNamLong13.Text = driverName[m_Platz_ID[13]];
            tb_DrvNamLong14.Text = driverName[m_Platz_ID[14]];
            tb_DrvNamLong15.Text = driverName[m_Platz_ID[15]];
            tb_DrvNamLong16.Text = driverName[m_Platz_ID[16]];
            tb_DrvNamLong17.Text = driverName[m_Platz_ID[17]];
            tb_DrvNamLong18.Text = driverName[m_Platz_ID[18]];
            tb_DrvNamLong19.Text = driverName[m_Platz_ID[19]];
            tb_DrvNamLong20.Text = driverName[m_Platz_ID[20]];
            tb_DrvNamLong21.Text = driverName[m_Platz_ID[21]];
            tb_DrvNamLong22.Text = driverName[m_Platz_ID[22]];

            // The position prefix is fixed per label ("01: " to "22: ") rather than taken from the
            // data. A label therefore always shows its row number, even when its slot points to a
            // different driver.
            lb_DrvNam1.Content = "01: " + driverAbr[m_Platz_ID[1]];
            // Each label is handed to SwitchLbColor together with the same driver index used for
            // its text, right after its content is set.
            SwitchLbColor(lb_DrvNam1, m_Platz_ID[1]);
			lb_DrvNam2.Content = "02: " + driverAbr[m_Platz_ID[2]];
            SwitchLbColor(lb_DrvNam2, m_Platz_ID[2]);
            lb_DrvNam3.Content = "03: " + driverAbr[m_Platz_ID[3]];
            SwitchLbColor(lb_DrvNam3, m_Platz_ID[3]);
            lb_DrvNam4.Content = "04: " + driverAbr[m_Platz_ID[4]];
            SwitchLbColor(lb_DrvNam4, m_Platz_ID[4]);
            lb_DrvNam5.Content = "05: " + driverAbr[m_Platz_ID[5]];
            SwitchLbColor(lb_DrvNam5, m_Platz_ID[5]);
            lb_DrvNam6.Content = "06: " + driverAbr[m_Platz_ID[6]];
            SwitchLbColor(lb_DrvNam6, m_Platz_ID[6]);
            lb_DrvNam7.Content = "07: " + driverAbr[m_Platz_ID[7]];
            SwitchLbColor(lb_DrvNam7, m_Platz_ID[7]);
            lb_DrvNam8.Content = "08: " + driverAbr[m_Platz_ID[8]];
            SwitchLbColor(lb_DrvNam8, m_Platz_ID[8]);
            lb_DrvNam9.Content = "09: " + driverAbr[m_Platz_ID[9]];
            SwitchLbColor(lb_DrvNam9, m_Platz_ID[9]);
            lb_DrvNam10.Content = "10: " + driverAbr[m_Platz_ID[10]];
            SwitchLbColor(lb_DrvNam10, m_Platz_ID[10]);
            lb_DrvNam11.Content = "11: " + driverAbr[m_Platz_ID[11]];
            SwitchLbColor(lb_DrvNam11, m_Platz_ID[11]);
            lb_DrvNam12.Content = "12: " + driverAbr[m_Platz_ID[12]];
            SwitchLbColor(lb_DrvNam12, m_Platz_ID[12]);
            lb_DrvNam13.Content = "13: " + driverAbr[m_Platz_ID[13]];
            SwitchLbColor(lb_DrvNam13, m_Platz_ID[13]);
            lb_DrvNam14.Content = "14: " + driverAbr[m_Platz_ID[14]];
            SwitchLbColor(lb_DrvNam14, m_Platz_ID[14]);
            lb_DrvNam15.Content = "15: " + driverAbr[m_Platz_ID[15]];
            SwitchLbColor(lb_DrvNam15, m_Platz_ID[15]);
            lb_DrvNam16.Content = "16: " + driverAbr[m_Platz_ID[16]];
            SwitchLbColor(lb_DrvNam16, m_Platz_ID[16]);
            lb_DrvNam17.Content = "17: " + driverAbr[m_Platz_ID[17]];
            SwitchLbColor(lb_DrvNam17, m_Platz_ID[17]);
            lb_DrvNam18.Content = "18: " + driverAbr[m_Platz_ID[18]];
            SwitchLbColor(lb_DrvNam18, m_Platz_ID[18]);
            lb_DrvNam19.Content = "19: " + driverAbr[m_Platz_ID[19]];
            SwitchLbColor(lb_DrvNam19, m_Platz_ID[19]);
            lb_DrvNam20.Content = "20: " + driverAbr[m_Platz_ID[20]];
            SwitchLbColor(lb_DrvNam20, m_Platz_ID[20]);
            lb_DrvNam21.Content = "21: " + driverAbr[m_Platz_ID[21]];
            SwitchLbColor(lb_DrvNam21, m_Platz_ID[21]);
            lb_DrvNam22.Content = "22: " + driverAbr[m_Platz_ID[22]];
            SwitchLbColor(lb_DrvNam22, m_Platz_ID[22]);
            

            // A slot holding 299 skips the colour lookup, so that rectangle keeps whatever Fill it
            // already had. Any other value is first mapped through m_teamID to a team index, which
            // then picks the brush from teamColorsArray.
            if (m_Platz_ID[1] != 299)
            {
                // Two lookups here: slot to driver index through m_Platz_ID, then driver index to
                // team index through m_teamID, then team index to brush.
                rec_Drv1.Fill = teamColorsArray[m_teamID[m_Platz_ID[1]]];
}
			if (m_Platz_ID[2] != 299)
			{
				rec_Drv2.Fill = teamColorsArray[m_teamID[m_Platz_ID[2]]];
			}
			if (m_Platz_ID[3] != 299)
			{
				rec_Drv3.Fill = teamColorsArray[m_teamID[m_Platz_ID[3]]];
			}
			if (m_Platz_ID[4] != 299)
			{
				rec_Drv4.Fill = teamColorsArray[m_teamID[m_Platz_ID[4]]];
			}
			if (m_Platz_ID[5] != 299)
			{
				rec_Drv5.Fill = teamColorsArray[m_teamID[m_Platz_ID[5]]];
			}
			if (m_Platz_ID[6] != 299)
			{
				rec_Drv6.Fill = teamColorsArray[m_teamID[m_Platz_ID[6]]];
			}
			if (m_Platz_ID[7] != 299)
			{
				rec_Drv7.Fill = teamColorsArray[m_teamID[m_Platz_ID[7]]];
			}
			if (m_Platz_ID[8] != 299)
			{
				rec_Drv8.Fill = teamColorsArray[m_teamID[m_Platz_ID[8]]];
			}
			if (m_Platz_ID[9] != 299)
			{
				rec_Drv9.Fill = teamColorsArray[m_teamID[m_Platz_ID[9]]];
			}
			if (m_Platz_ID[10] != 299)
			{
				rec_Drv10.Fill = teamColorsArray[m_teamID[m_Platz_ID[10]]];
			}
			if (m_Platz_ID[11] != 299)
			{
				rec_Drv11.Fill = teamColorsArray[m_teamID[m_Platz_ID[11]]];
			}
			if (m_Platz_ID[12] != 299)
			{
				rec_Drv12.Fill = teamColorsArray[m_teamID[m_Platz_ID[12]]];
			}
			if (m_Platz_ID[13] != 299)
			{
				rec_Drv13.Fill = teamColorsArray[m_teamID[m_Platz_ID[13]]];
			}
			if (m_Platz_ID[14] != 299)
			{
				rec_Drv14.Fill = teamColorsArray[m_teamID[m_Platz_ID[14]]];
			}
			if (m_Platz_ID[15] != 299)
			{
				rec_Drv15.Fill = teamColorsArray[m_teamID[m_Platz_ID[15]]];
			}
			if (m_Platz_ID[16] != 299)
			{
				rec_Drv16.Fill = teamColorsArray[m_teamID[m_Platz_ID[16]]];
			}
			if (m_Platz_ID[17] != 299)
			{
				rec_Drv17.Fill = teamColorsArray[m_teamID[m_Platz_ID[17]]];
			}
			if (m_Platz_ID[18] != 299)
			{
				rec_Drv18.Fill = teamColorsArray[m_teamID[m_Platz_ID[18]]];
			}
			if (m_Platz_ID[19] != 299)
			{
				rec_Drv19.Fill = teamColorsArray[m_teamID[m_Platz_ID[19]]];
			}
			if (m_Platz_ID[20] != 299)
			{
				rec_Drv20.Fill = teamColorsArray[m_teamID[m_Platz_ID[20]]];
			}
			if (m_Platz_ID[21] != 299)
			{
				rec_Drv21.Fill = teamColorsArray[m_teamID[m_Platz_ID[21]]];
			}
			if (m_Platz_ID[22] != 299)
			{
				rec_Drv22.Fill = teamColorsArray[m_teamID[m_Platz_ID[22]]];
			}

			// Unlike the fills above, the tooltips are not guarded by the 299 test. m_teamID and
			// mTeam are indexed for every slot value, so both must accept whatever m_Platz_ID
			// holds.
			rec_Drv1.ToolTip = mTeam[m_teamID[m_Platz_ID[1]]];
            rec_Drv2.ToolTip = mTeam[m_teamID[m_Platz_ID[2]]];
            rec_Drv3.ToolTip = mTeam[m_teamID[m_Platz_ID[3]]];
            rec_Drv4.ToolTip = mTeam[m_teamID[m_Platz_ID[4]]];
            rec_Drv5.ToolTip = mTeam[m_teamID[m_Platz_ID[5]]];
            rec_Drv6.ToolTip = mTeam[m_teamID[m_Platz_ID[6]]];
            rec_Drv7.ToolTip = mTeam[m_teamID[m_Platz_ID[7]]];
            rec_Drv8.ToolTip = mTeam[m_teamID[m_Platz_ID[8]]];
            rec_Drv9.ToolTip = mTeam[m_teamID[m_Platz_ID[9]]];
            rec_Drv10.ToolTip = mTeam[m_teamID[m_Platz_ID[10]]];
            rec_Drv11.ToolTip = mTeam[m_teamID[m_Platz_ID[11]]];
            rec_Drv12.ToolTip = mTeam[m_teamID[m_Platz_ID[12]]];
            rec_Drv13.ToolTip = mTeam[m_teamID[m_Platz_ID[13]]];
            rec_Drv14.ToolTip = mTeam[m_teamID[m_Platz_ID[14]]];
            rec_Drv15.ToolTip = mTeam[m_teamID[m_Platz_ID[15]]];
            rec_Drv16.ToolTip = mTeam[m_teamID[m_Platz_ID[16]]];
            rec_Drv17.ToolTip = mTeam[m_teamID[m_Platz_ID[17]]];
            rec_Drv18.ToolTip = mTeam[m_teamID[m_Platz_ID[18]]];
            rec_Drv19.ToolTip = mTeam[m_teamID[m_Platz_ID[19]]];
            rec_Drv20.ToolTip = mTeam[m_teamID[m_Platz_ID[20]]];
            rec_Drv21.ToolTip = mTeam[m_teamID[m_Platz_ID[21]]];
            rec_Drv22.ToolTip = mTeam[m_teamID[m_Platz_ID[22]]];
            // The flag images get the same team-name tooltip from mTeam as the colour rectangles,
            // not a nationality text.
            img_DrvNat1.ToolTip = mTeam[m_teamID[m_Platz_ID[1]]];
            img_DrvNat2.ToolTip = mTeam[m_teamID[m_Platz_ID[2]]];
            img_DrvNat3.ToolTip = mTeam[m_teamID[m_Platz_ID[3]]];
            img_DrvNat4.ToolTip = mTeam[m_teamID[m_Platz_ID[4]]];
            img_DrvNat5.ToolTip = mTeam[m_teamID[m_Platz_ID[5]]];
            img_DrvNat6.ToolTip = mTeam[m_teamID[m_Platz_ID[6]]];
            img_DrvNat7.ToolTip = mTeam[m_teamID[m_Platz_ID[7]]];
            img_DrvNat8.ToolTip = mTeam[m_teamID[m_Platz_ID[8]]];
            img_DrvNat9.ToolTip = mTeam[m_teamID[m_Platz_ID[9]]];
            img_DrvNat10.ToolTip = mTeam[m_teamID[m_Platz_ID[10]]];
            img_DrvNat11.ToolTip = mTeam[m_teamID[m_Platz_ID[11]]];
            img_DrvNat12.ToolTip = mTeam[m_teamID[m_Platz_ID[12]]];
            img_DrvNat13.ToolTip = mTeam[m_teamID[m_Platz_ID[13]]];
            img_DrvNat14.ToolTip = mTeam[m_teamID[m_Platz_ID[14]]];
            img_DrvNat15.ToolTip = mTeam[m_teamID[m_Platz_ID[15]]];
            img_DrvNat16.ToolTip = mTeam[m_teamID[m_Platz_ID[16]]];
            img_DrvNat17.ToolTip = mTeam[m_teamID[m_Platz_ID[17]]];
            img_DrvNat18.ToolTip = mTeam[m_teamID[m_Platz_ID[18]]];
            img_DrvNat19.ToolTip = mTeam[m_teamID[m_Platz_ID[19]]];
            img_DrvNat20.ToolTip = mTeam[m_teamID[m_Platz_ID[20]]];
            img_DrvNat21.ToolTip = mTeam[m_teamID[m_Platz_ID[21]]];
            img_DrvNat22.ToolTip = mTeam[m_teamID[m_Platz_ID[22]]];

			// A new BitmapImage is created for every row on each call, from the mFlag entry
			// selected by the driver's m_driverNation value. Two drivers with the same nation
			// index therefore get separate image objects built from the same mFlag entry.
			img_DrvNat1.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[1]]]);
			img_DrvNat2.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[2]]]);
			img_DrvNat3.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[3]]]);
			img_DrvNat4.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[4]]]);
			img_DrvNat5.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[5]]]);
			img_DrvNat6.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[6]]]);
			img_DrvNat7.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[7]]]);
			img_DrvNat8.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[8]]]);
			img_DrvNat9.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[9]]]);
			img_DrvNat10.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[10]]]);
			img_DrvNat11.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[11]]]);
			img_DrvNat12.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[12]]]);
			img_DrvNat13.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[13]]]);
			img_DrvNat14.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[14]]]);
			img_DrvNat15.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[15]]]);
			img_DrvNat16.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[16]]]);
			img_DrvNat17.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[17]]]);
			img_DrvNat18.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[18]]]);
			img_DrvNat19.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[19]]]);
			img_DrvNat20.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[20]]]);
			img_DrvNat21.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[21]]]);
			img_DrvNat22.Source = new BitmapImage(mFlag[m_driverNation[m_Platz_ID[22]]]);

			// The loop covers indices 1 to 22, matching the grid rows. Index 0 of
			// m_Platz_ID_Rename is left untouched.
			for (int i = 1; i < 23;i++)
			{
				// The copy runs after all controls are filled, so m_Platz_ID_Rename holds exactly
				// the slot table the grid is currently showing.
				m_Platz_ID_Rename[i] = m_Platz_ID[i];
			}

            

            // The caption is built from row 8 of langOptionsMultiplayer in the column for
            // pLanguage, followed by two spaces and the count. For example, a count of 2 is shown
            // as the caption followed by "  2".
            lb_duplicateDrivers.Content = langOptionsMultiplayer[8, pLanguage] + 
			"  " + counterDouplicates;
            // The tooltip shows douplicatesString as it stands, so the detail text and the count
            // are only consistent if both were updated together.
            lb_duplicateDrivers.ToolTip = douplicatesString;
			// Only a count of exactly 0 shows dark green. Any other value, including a negative
			// one, falls to the else branch.
			if (counterDouplicates == 0)
            {
                lb_duplicateDrivers.Foreground = System.Windows.Media.Brushes.DarkGreen;
            }
            else
            {
                // Red marks a non-zero duplicate count, so it stays visible next to the grid until
                // the count returns to 0 on a later refresh.
                lb_duplicateDrivers.Foreground = System.Windows.Media.Brushes.Red;
            }
        }


    }
}
