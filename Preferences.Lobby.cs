/*
 * Refreshes the Preferences window's lobby panel from static arrays on MainWindow.
 * MyPeriodicFunction walks the fixed slots 1 to 22 and, for each slot, fills a summary label, a
 * long-name text box, a team tooltip, a team colour rectangle and a nationality flag. Most
 * displayed values are found with a two-step lookup: a per-slot number read from one MainWindow
 * array picks the entry in a second table. It also shows the duplicate-driver count and stops
 * dispatcherTimer once MainWindow.getNamesReady is set. A separate text-changed handler copies the
 * creator name box into MainWindow.pMultiPlayerCreator as the user types.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{ 
    public partial class Preferences : Window
    {


        /// <summary>
        /// Rebuilds every lobby control from MainWindow's static state on each call; it keeps no
        /// state of its own. Only indices 1 to 22 of the lobby arrays are read, so index 0 is never
        /// shown here. Each part of a row is a double lookup, such as
        /// mOnlineNames[driverOnlineNamesLobby[n]]. A per-slot value larger than its table raises
        /// IndexOutOfRangeException at that line. When that happens, the controls after it keep
        /// their values from the previous call.
        /// </summary>
        private void MyPeriodicFunction()
        {

            // The ready check does not return early. In the call that finds getNamesReady true,
            // the whole refresh below still runs once more.
            if (MainWindow.getNamesReady == true)
            {
                // Stops dispatcherTimer and leaves it stopped; nothing in this method starts it
                // again.
                dispatcherTimer.Stop();
                // The grey background marks the lobby update button once the names are ready. No
                // branch here resets it to another colour.
                btn_LobbyUpdate.Background = Brushes.LightGray;
            }




            // Builds slot 1's summary from its fixed slot prefix, its car number and four marker
            // texts taken from lookup tables. For example, carNumberLobby[1] = 7 becomes "07"
            // through the "00" format. A three-digit number such as 123 is printed in full as
            // "123". The later rows repeat this pattern with only the index changed, so the prefix
            // string and every index in a row must match.
            lb_DrvNam1.Content = ("01: " + MainWindow.carNumberLobby[1].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[1]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[1]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[1]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[1]]);
            // Each label assignment is paired with a SwitchLbColor call that gets the same slot's
            // m_Platz_ID entry. Adding or moving a row means changing both lines together.
            SwitchLbColor(lb_DrvNam1, MainWindow.m_Platz_ID[1]);
            lb_DrvNam2.Content = ("02: " + MainWindow.carNumberLobby[2].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[2]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[2]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[2]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[2]]);
            SwitchLbColor(lb_DrvNam2, MainWindow.m_Platz_ID[2]);
            lb_DrvNam3.Content = ("03: " + MainWindow.carNumberLobby[3].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[3]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[3]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[3]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[3]]);
            SwitchLbColor(lb_DrvNam3, MainWindow.m_Platz_ID[3]);
            lb_DrvNam4.Content = ("04: " + MainWindow.carNumberLobby[4].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[4]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[4]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[4]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[4]]);
            SwitchLbColor(lb_DrvNam4, MainWindow.m_Platz_ID[4]);
            lb_DrvNam5.Content = ("05: " + MainWindow.carNumberLobby[5].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[5]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[5]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[5]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[5]]);
            SwitchLbColor(lb_DrvNam5, MainWindow.m_Platz_ID[5]);
            lb_DrvNam6.Content = ("06: " + MainWindow.carNumberLobby[6].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[6]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[6]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[6]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[6]]);
            SwitchLbColor(lb_DrvNam6, MainWindow.m_Platz_ID[6]);
            lb_DrvNam7.Content = ("07: " + MainWindow.carNumberLobby[7].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[7]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[7]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[7]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[7]]);
            SwitchLbColor(lb_DrvNam7, MainWindow.m_Platz_ID[7]);
            lb_DrvNam8.Content = ("08: " + MainWindow.carNumberLobby[8].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[8]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[8]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[8]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[8]]);
            SwitchLbColor(lb_DrvNam8, MainWindow.m_Platz_ID[8]);
            lb_DrvNam9.Content = ("09: " + MainWindow.carNumberLobby[9].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[9]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[9]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[9]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[9]]);
            SwitchLbColor(lb_DrvNam9, MainWindow.m_Platz_ID[9]);
            lb_DrvNam10.Content = ("10: " + MainWindow.carNumberLobby[10].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[10]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[10]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[10]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[10]]);
            SwitchLbColor(lb_DrvNam10, MainWindow.m_Platz_ID[10]);
            lb_DrvNam11.Content = ("11: " + MainWindow.carNumberLobby[11].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[11]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[11]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[11]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[11]]);
            SwitchLbColor(lb_DrvNam11, MainWindow.m_Platz_ID[11]);
            lb_DrvNam12.Content = ("12: " + MainWindow.carNumberLobby[12].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[12]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[12]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[12]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[12]]);
            SwitchLbColor(lb_DrvNam12, MainWindow.m_Platz_ID[12]);
            lb_DrvNam13.Content = ("13: " + MainWindow.carNumberLobby[13].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[13]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[13]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[13]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[13]]);
            SwitchLbColor(lb_DrvNam13, MainWindow.m_Platz_ID[13]);
            lb_DrvNam14.Content = ("14: " + MainWindow.carNumberLobby[14].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[14]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[14]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[14]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[14]]);
            SwitchLbColor(lb_DrvNam14, MainWindow.m_Platz_ID[14]);
            lb_DrvNam15.Content = ("15: " + MainWindow.carNumberLobby[15].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[15]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[15]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[15]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[15]]);
            SwitchLbColor(lb_DrvNam15, MainWindow.m_Platz_ID[15]);
            lb_DrvNam16.Content = ("16: " + MainWindow.carNumberLobby[16].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[16]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[16]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[16]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[16]]);
            SwitchLbColor(lb_DrvNam16, MainWindow.m_Platz_ID[16]);
            lb_DrvNam17.Content = ("17: " + MainWindow.carNumberLobby[17].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[17]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[17]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[17]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[17]]);
            SwitchLbColor(lb_DrvNam17, MainWindow.m_Platz_ID[17]);
            lb_DrvNam18.Content = ("18: " + MainWindow.carNumberLobby[18].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[18]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[18]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[18]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[18]]);
            SwitchLbColor(lb_DrvNam18, MainWindow.m_Platz_ID[18]);
            lb_DrvNam19.Content = ("19: " + MainWindow.carNumberLobby[19].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[19]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[19]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[19]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[19]]);
            SwitchLbColor(lb_DrvNam19, MainWindow.m_Platz_ID[19]);
            lb_DrvNam20.Content = ("20: " + MainWindow.carNumberLobby[20].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[20]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[20]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[20]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[20]]);
            SwitchLbColor(lb_DrvNam20, MainWindow.m_Platz_ID[20]);
            lb_DrvNam21.Content = ("21: " + MainWindow.carNumberLobby[21].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[21]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[21]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[21]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[21]]);
            SwitchLbColor(lb_DrvNam21, MainWindow.m_Platz_ID[21]);
            lb_DrvNam22.Content = ("22: " + MainWindow.carNumberLobby[22].ToString("00") + " " + MainWindow.mAIcontrolled[MainWindow.driverAILobby[22]] + " " + MainWindow.mYourTelemetry[MainWindow.driverTelemetryLobby[22]] + " " + MainWindow.mOnlineNames[MainWindow.driverOnlineNamesLobby[22]] + " " + MainWindow.mStatusReady[MainWindow.driverReadyStatus[22]]);
            SwitchLbColor(lb_DrvNam22, MainWindow.m_Platz_ID[22]);

            // Fixed English legend for the T, N and AI markers in the summary labels. The
            // duplicate label below instead takes its text from the language table. This string is
            // rebuilt on every call and assigned to all 22 labels after the duplicate check.
            string tb_DrvNam1_toolTip = "T: The player's UDP setting is public" + "\nN: The player's show online names setting is on" + "\nAI: AI driven player";


            // langOptionsMultiplayer is indexed as [row, language]. Row 8 supplies the caption and
            // pLanguage picks the column, so pLanguage must be within that table's second
            // dimension. With counterDouplicates = 2 the label reads as the caption, two spaces,
            // then "2".
            lb_duplicateDrivers.Content = MainWindow.langOptionsMultiplayer[8, MainWindow.pLanguage] + "  " + MainWindow.counterDouplicates.ToString();
            // Shows douplicatesString unchanged as the tooltip, so any details of the duplicate
            // drivers come entirely from MainWindow.
            lb_duplicateDrivers.ToolTip = MainWindow.douplicatesString;
            // Only an exact zero turns the count green. Any other value, including a negative one,
            // takes the red branch.
            if (MainWindow.counterDouplicates == 0)
            {
                // A zero count shows in dark green.
                lb_duplicateDrivers.Foreground = Brushes.DarkGreen;
            }
            else
            {
                // A non-zero count shows in red.
                lb_duplicateDrivers.Foreground = Brushes.Red;
            }
            // All 22 labels get the same string instance as their tooltip. Changing the legend
            // text above changes every row at once.
            lb_DrvNam1.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam2.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam3.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam4.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam5.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam6.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam7.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam8.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam9.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam10.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam11.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam12.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam13.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam14.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam15.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam16.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam17.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam18.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam19.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam20.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam21.ToolTip = tb_DrvNam1_toolTip;
            lb_DrvNam22.ToolTip = tb_DrvNam1_toolTip;



            //   NAMES


            tb_DrvNamLong1.Text = MainWindow.driverNameLobby[1];
            // Slots 2 to 22 follow slot 1: each long-name box shows driverNameLobby at its own
            // slot index, overwriting whatever the box held before. A null entry leaves the box
            // empty, because WPF's TextBox treats a null Text as an empty string.
            tb_DrvNamLong2.Text = MainWindow.driverNameLobby[2];
            tb_DrvNamLong3.Text = MainWindow.driverNameLobby[3];
            tb_DrvNamLong4.Text = MainWindow.driverNameLobby[4];
            tb_DrvNamLong5.Text = MainWindow.driverNameLobby[5];
            tb_DrvNamLong6.Text = MainWindow.driverNameLobby[6];
            tb_DrvNamLong7.Text = MainWindow.driverNameLobby[7];
            tb_DrvNamLong8.Text = MainWindow.driverNameLobby[8];
            tb_DrvNamLong9.Text = MainWindow.driverNameLobby[9];
            tb_DrvNamLong10.Text = MainWindow.driverNameLobby[10];
            tb_DrvNamLong11.Text = MainWindow.driverNameLobby[11];
            tb_DrvNamLong12.Text = MainWindow.driverNameLobby[12];
            tb_DrvNamLong13.Text = MainWindow.driverNameLobby[13];
            tb_DrvNamLong14.Text = MainWindow.driverNameLobby[14];
            tb_DrvNamLong15.Text = MainWindow.driverNameLobby[15];
            tb_DrvNamLong16.Text = MainWindow.driverNameLobby[16];
            tb_DrvNamLong17.Text = MainWindow.driverNameLobby[17];
            tb_DrvNamLong18.Text = MainWindow.driverNameLobby[18];
            tb_DrvNamLong19.Text = MainWindow.driverNameLobby[19];
            tb_DrvNamLong20.Text = MainWindow.driverNameLobby[20];
            tb_DrvNamLong21.Text = MainWindow.driverNameLobby[21];
            tb_DrvNamLong22.Text = MainWindow.driverNameLobby[22];


            // empty names

            tb_DrvNam1.Text = "";
            // The short-name boxes are set to empty on every call. Any text typed into them is
            // replaced at the next refresh while this method keeps being called.
            tb_DrvNam2.Text = "";
            tb_DrvNam3.Text = "";
            tb_DrvNam4.Text = "";
            tb_DrvNam5.Text = "";
            tb_DrvNam6.Text = "";
            tb_DrvNam7.Text = "";
            tb_DrvNam8.Text = "";
            tb_DrvNam9.Text = "";
            tb_DrvNam10.Text = "";
            tb_DrvNam11.Text = "";
            tb_DrvNam12.Text = "";
            tb_DrvNam13.Text = "";
            tb_DrvNam14.Text = "";
            tb_DrvNam15.Text = "";
            tb_DrvNam16.Text = "";
            tb_DrvNam17.Text = "";
            tb_DrvNam18.Text = "";
            tb_DrvNam19.Text = "";
            tb_DrvNam20.Text = "";
            tb_DrvNam21.Text = "";
            tb_DrvNam22.Text = "";

            //   TEAMS


            img_DrvNat1.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[1]];
            // teamLobby[n] picks the team name that becomes the flag image's tooltip. The same
            // teamLobby value also picks the rectangle colour below, so mTeam and teamColorsArray
            // must both have an entry for every team id that can appear.
            img_DrvNat2.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[2]];
            img_DrvNat3.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[3]];
            img_DrvNat4.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[4]];
            img_DrvNat5.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[5]];
            img_DrvNat6.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[6]];
            img_DrvNat7.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[7]];
            img_DrvNat8.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[8]];
            img_DrvNat9.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[9]];
            img_DrvNat10.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[10]];
            img_DrvNat11.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[11]];
            img_DrvNat12.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[12]];
            img_DrvNat13.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[13]];
            img_DrvNat14.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[14]];
            img_DrvNat15.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[15]];
            img_DrvNat16.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[16]];
            img_DrvNat17.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[17]];
            img_DrvNat18.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[18]];
            img_DrvNat19.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[19]];
            img_DrvNat20.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[20]];
            img_DrvNat21.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[21]];
            img_DrvNat22.ToolTip = MainWindow.mTeam[MainWindow.teamLobby[22]];

            // Each rectangle's Fill is set straight from teamColorsArray. Slots on the same team
            // therefore share one brush object rather than getting copies.
            rec_Drv1.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[1]];
            rec_Drv2.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[2]];
            rec_Drv3.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[3]];
            rec_Drv4.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[4]];
            rec_Drv5.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[5]];
            rec_Drv6.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[6]];
            rec_Drv7.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[7]];
            rec_Drv8.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[8]];
            rec_Drv9.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[9]];
            rec_Drv10.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[10]];
            rec_Drv11.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[11]];
            rec_Drv12.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[12]];
            rec_Drv13.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[13]];
            rec_Drv14.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[14]];
            rec_Drv15.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[15]];
            rec_Drv16.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[16]];
            rec_Drv17.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[17]];
            rec_Drv18.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[18]];
            rec_Drv19.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[19]];
            rec_Drv20.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[20]];
            rec_Drv21.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[21]];
            rec_Drv22.Fill = MainWindow.teamColorsArray[MainWindow.teamLobby[22]];


            // FLAGS






            img_DrvNat1.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[1]]);
            // Every call creates a new BitmapImage from the Uri stored in mFlag for each of the 22
            // slots, even when a driver's nation has not changed. driverNationLobby[n] must be a
            // valid index into mFlag. A Uri that fails to resolve surfaces through WPF's image
            // loading, not through a check in this method.
            img_DrvNat2.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[2]]);
            img_DrvNat3.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[3]]);
            img_DrvNat4.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[4]]);
            img_DrvNat5.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[5]]);
            img_DrvNat6.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[6]]);
            img_DrvNat7.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[7]]);
            img_DrvNat8.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[8]]);
            img_DrvNat9.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[9]]);
            img_DrvNat10.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[10]]);
            img_DrvNat11.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[11]]);
            img_DrvNat12.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[12]]);
            img_DrvNat13.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[13]]);
            img_DrvNat14.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[14]]);
            img_DrvNat15.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[15]]);
            img_DrvNat16.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[16]]);
            img_DrvNat17.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[17]]);
            img_DrvNat18.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[18]]);
            img_DrvNat19.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[19]]);
            img_DrvNat20.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[20]]);
            img_DrvNat21.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[21]]);
            img_DrvNat22.Source = new BitmapImage(MainWindow.mFlag[MainWindow.driverNationLobby[22]]);
        }

        /// <summary>
        /// Runs on every text change of the creator box, so MainWindow.pMultiPlayerCreator follows
        /// each keystroke rather than waiting for a confirm step.
        /// </summary>
        private void tb_pMultiPlayerNameCreator_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Copies the text as typed, with no trimming or length check. An empty box stores an
            // empty string.
            MainWindow.pMultiPlayerCreator = tb_pMultiPlayerCreator.Text;
        }
    }
}
