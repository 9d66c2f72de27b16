/*
 * Keeps the Preferences window and MainWindow's static preference fields in step, in both
 * directions. UpdateSettings copies each stored preference into the form's controls and ends by
 * calling MainWindow.UpdateWidgets, so the widgets match what the form shows. Button_Cancel
 * reloads the defaults file, reapplies the font and team logo that file names, calls
 * UpdateSettings and hides the window. The other handlers write user edits straight into
 * MainWindow's shared fields, such as the language, font family and size, multiplayer filter and
 * reset flags. The combo boxes get their item lists when they load.
 */
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
using Orientation = System.Windows.Controls.Orientation;
using MessageBoxButton = System.Windows.MessageBoxButton;
using Path = System.IO.Path;
using TabItem = System.Windows.Controls.TabItem;
using TextBox = System.Windows.Controls.TextBox;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023;

/// <summary>
///     Preferences.xaml 的互動邏輯
/// </summary>
public partial class Preferences : Window
{
    /// <summary>
    /// Reads only MainWindow's static fields and writes only controls, apart from
    /// MainWindow.family, myTeamBrush and the race-track window's pit-stop checkbox. Because it
    /// ends with UpdateWidgets, calling it after any bulk change of the fields brings the form and
    /// the widgets up to date together.
    /// </summary>
    private void UpdateSettings()
    {
        //General
        cmb_Language.SelectedIndex = MainWindow.pLanguage;
        UpdateMainWindowText?.Invoke(this, MainWindow.pLanguage);

        //HallOfFame
        txtPassword.Password = MainWindow.pOnlinePassword;
        txtUserName.Text = MainWindow.pOnlineUsername;
        txtPortName.Text = MainWindow.pOnlinePort;
        txtServerName.Text = MainWindow.pOnlineDatabaseHost;
        txtFrequence.Text = MainWindow.pOnlineFreq.ToString();
        txtDatabaseName.Text = MainWindow.pOnlineDatabaseDatabase;
        pChk_OnlineDatabase.IsChecked = MainWindow.pOnlineDatabase;

        //Font
        var currentFontSizeInPref = MainWindow.pSideTableFontSize;
        lb_FontDirectory.FontSize = currentFontSizeInPref;
        lb_FontDirectory.Content = MainWindow.pSideTableFontPath;
        // If applying the shared family throws, MainWindow.family itself is replaced by Arial
        // Rounded MT Bold. The fallback therefore reaches every later user of that field, not just
        // this label.
        try
        {
            lb_FontDirectory.FontFamily = MainWindow.family;
        }
        catch
        {
            MainWindow.family = new FontFamily("Arial Rounded MT Bold");
            lb_FontDirectory.FontFamily = MainWindow.family;
        }

        // The null check skips this while the combo box does not exist yet. FindIndex matches the
        // size's default text form, so 14.0 matches "14" and 14.5 matches "14.5". A size not in
        // the list gives -1, which clears the selection. Only an exception, such as a null list,
        // falls back to index 0.
        if (cmb_Font_size != null)
            try
            {
                var currentFontIndex = fontSizeList.FindIndex(x => x == currentFontSizeInPref.ToString());
                cmb_Font_size.SelectedIndex = currentFontIndex;
            }
            catch
            {
                cmb_Font_size.SelectedIndex = 0;
            }

        //Team
        tb_pDriversAbrName.Text = MainWindow.pDriversAbrName;
        tb_pDriversName.Text = MainWindow.pDriversName;
        tb_pDriversNameLong.Text = MainWindow.pDriversNameLong;
        tb_pDriversCarName.Text = MainWindow.pTeamCarName;
        tb_pDriversTeamName.Text = MainWindow.pTeamName;
        // Slot 255 of mTeamLogo is the one Button_Cancel refills from pTeamLogoUri. A new
        // BitmapImage is built from that URI on every call.
        img_teamLogo.Source = new BitmapImage(MainWindow.mTeamLogo[255]);

        //Adjust MultiPlayer
        tb_pMultiPlayerNameFilter.Text = MainWindow.pMultiFilter.ToString();
        tb_pMultiPlayerCreator.Text = MainWindow.pMultiPlayerCreator.ToString();

        //Behavior
        pChk_GIW.IsChecked = MainWindow.pDisplayInGameWindow;
        pChk_Widget0.IsChecked = MainWindow.pWidget0;
        pChk_Widget1.IsChecked = MainWindow.pWidget1;
        pChk_Widget2.IsChecked = MainWindow.pWidget2;
        pChk_Widget3.IsChecked = MainWindow.pWidget3;
        pChk_Widget4.IsChecked = MainWindow.pWidget4;
        pChk_Widget5.IsChecked = MainWindow.pWidget5;

        pChk_ClockOn.IsChecked = MainWindow.pClockOn;

        pChk_TimeRemain.IsChecked = MainWindow.pTimeRemain;
        pChk_W1Race.IsChecked = MainWindow.pW1RaceDisabled;
        pChk_HallUpload.IsChecked = MainWindow.pHallUpload;
        pChk_W2_Interval.IsChecked = MainWindow.pW2Interval;
        pChk_W2_LastLapTimes.IsChecked = MainWindow.pW2LastLapTimes;
        pChk_W2_Penalty.IsChecked = MainWindow.pW2Penalty;
        pChk_W2_TyreWear.IsChecked = MainWindow.pW2TyreWear;
        pChk_W2_Stops.IsChecked = MainWindow.pW2Stops;
        pChk_W2_PositionChange.IsChecked = MainWindow.pW2PositionChange;
        pChk_W2_PositionOnly.IsChecked = MainWindow.pW2PositionOnly;
        pChk_W2_Logo.IsChecked = MainWindow.pTeamLogo;

        pChk_tabW_statistics.IsChecked = MainWindow.pTabStatistics;
        pChk_tabW_track.IsChecked = MainWindow.pTabRaceTrack;
        pChk_tabW_Strategy.IsChecked = MainWindow.pTabStrategy;
        pChk_tabW_Setup.IsChecked = MainWindow.pTabSetup;
        pChk_tabW_Q.IsChecked = MainWindow.pTabQBest;
        pChk_tabW_Race.IsChecked = MainWindow.pTabRaceLive;
        pChk_tabW_Vehicle.IsChecked = MainWindow.pTabVehicleStatus;
        pChk_tabW_Rival.IsChecked = MainWindow.pTabRival;
        pChk_tabW_Career.IsChecked = MainWindow.pTabCareer;
        pChk_tabW_RacePrep.IsChecked = MainWindow.pTabRacePrep;
        pChk_tabR_statistics.IsChecked = MainWindow.pTabRStatistics;
        pChk_tabR_track.IsChecked = MainWindow.pTabRRaceTrack;
        pChk_tabR_Strategy.IsChecked = MainWindow.pTabRStrategy;
        pChk_tabR_Setup.IsChecked = MainWindow.pTabRSetup;
        pChk_tabR_Q.IsChecked = MainWindow.pTabRQBest;
        pChk_tabR_Race.IsChecked = MainWindow.pTabRRaceLive;
        pChk_tabR_Vehicle.IsChecked = MainWindow.pTabRVehicleStatus;
        pChk_tabR_Rival.IsChecked = MainWindow.pTabRRival;
        pChk_tabR_Career.IsChecked = MainWindow.pTabRCareer;
        pChk_tabR_RacePrep.IsChecked = MainWindow.pTabRRacePrep;

        // new section

        pChk_LastLapDelta.IsChecked = MainWindow.pLastLapDelta;
        pChk_TakeOver.IsChecked = MainWindow.pTakeOver;
        pChk_TakeColor.IsChecked = MainWindow.pTakeColor;
        pChk_TakeColorTeammate.IsChecked = MainWindow.pTakeColorTeammate;
        pChk_OverwriteTeamColor.IsChecked = MainWindow.pTeamColorOverwrite;
        tb_teamColor.Text = MainWindow.pTeamColorHEX.ToString("X");

        //Widget
        tb_pGameInX0.Text = MainWindow.pWidget0X.ToString();
        tb_pGameInY0.Text = MainWindow.pWidget0Y.ToString();


        tb_pGameInX.Text = MainWindow.pWidget1X.ToString();
        tb_pGameInY.Text = MainWindow.pWidget1Y.ToString();

        tb_pGameInX2.Text = MainWindow.pWidget2X.ToString();
        tb_pGameInY2.Text = MainWindow.pWidget2Y.ToString();

        tb_pGameInX3.Text = MainWindow.pWidget3X.ToString();
        tb_pGameInY3.Text = MainWindow.pWidget3Y.ToString();

        tb_pGameInX4.Text = MainWindow.pWidget4X.ToString();
        tb_pGameInY4.Text = MainWindow.pWidget4Y.ToString();

        tb_pGameInX5.Text = MainWindow.pWidget5X.ToString();
        tb_pGameInY5.Text = MainWindow.pWidget5Y.ToString();

        //UDP copy
        tb_copyUDPAdress1.Text = MainWindow.udp_copy_address1.ToString();
        ckb_copyUDP1.IsChecked = MainWindow.udp_copy_active1;
        tb_copyUDPAdress2.Text = MainWindow.udp_copy_address2.ToString();
        tb_copyUDPAdress2Fanalab.Text = MainWindow.udp_copy_address2Fanalab.ToString();
        tb_copyUDPPort1.Text = MainWindow.udp_copy_port1.ToString();
        tb_copyUDPPort2.Text = MainWindow.udp_copy_port2.ToString();
        tb_copyUDPPort2Fanalab.Text = MainWindow.udp_copy_port2Fanalab.ToString();
        ckb_copyUDP2.IsChecked = MainWindow.udp_copy_active2;
        ckb_copyUDP2Fanalab.IsChecked = MainWindow.udp_copy_active2Fanalab;

        // DRfactor
        tb_DrFactor1.Text = MainWindow.pDrFactor1.ToString();

        // The slider values are set here, before snapping to ticks is switched on near the end of
        // the method.
        Sld_SizeWidget1.Value = MainWindow.pWidget1Size;
        Sld_SizeWidget2.Value = MainWindow.pWidget2Size;
        Sld_SizeWidget3.Value = MainWindow.pWidget3Size;
        Sld_SizeWidget4.Value = MainWindow.pWidget4Size;
        Sld_SizeWidget5.Value = MainWindow.pWidget5Size;
        Sld_SizeWidget0.Value = MainWindow.pWidget0Size;
        // Widget 4's layout and opacity: their handlers put the widget back as they do on a change.
        cmd_W4_layout.SelectedIndex = MainWindow.W4_Layouts.IndexOf(MainWindow.pW4Selection);
        sld_W4_Opacity.Value = MainWindow.pW4Opacity;


        //Data base
        pChk_Rename.IsChecked = MainWindow.pMultiSQL;
        pChk_Database.IsChecked = MainWindow.pDatabase;
        pChk_Measurement.IsChecked = MainWindow.pMeasurement;
        pChk_ZipMeasurement.IsChecked = MainWindow.pZipMeasurement;
        tb_databaseLocation.Content = "Path to Database: " + MainWindow.pathDatabaseFile;
        tb_measurementLocation.Content = "Path to Measurement: " + MainWindow.pathMeasString;
        // MaxLength only limits what the user can type. It is set after this assignment, and in
        // WPF it does not cut text set from code.
        tb_sessionID.Text = MainWindow.m_sessionUID_private.ToString();
        tb_sessionID.MaxLength = 19;
        pChk_DebugInfo.IsChecked = MainWindow.pDebugInfo;

        // Shortcuts
        tb_pButton1.Text = MainWindow.pButton1.ToString();
        tb_pButton2.Text = MainWindow.pButton2.ToString();
        tb_pRivalNextButton.Text = MainWindow.pButtonRivalNext.ToString();
        tb_pRivalPrevButton.Text = MainWindow.pButtonRivalPrev.ToString();
        tb_pToggleGIW.Text = MainWindow.pButtonGIW.ToString();
        ckb_streamLabs.IsChecked = MainWindow.pStreamLabs;
        tb_streamLabsCycle.Text = MainWindow.pStreamLabsCycle.ToString();
        // The slider shows pW2Update doubled and divided by 31, rounded, so 62 gives 4 and 47
        // gives 3: the inverse of the slider's own ValueChanged.
        sld_W2_UpdateFreq.Value = Math.Round(MainWindow.pW2Update * 2 / 31.0);

        ckb_jsonExport.IsChecked = MainWindow.pJsonExport;

        // Hidden keeps the button's layout space, whereas Collapsed would remove it.
        if (MainWindow.pDebugInfo)
            BtnOptionsDebug.Visibility = Visibility.Visible;
        else
            BtnOptionsDebug.Visibility = Visibility.Hidden;

        // Only values 0 and 1 are handled. Any other clock type leaves both radio buttons as they
        // were.
        if (MainWindow.pClockOnType == 0)
            rbClockOnTimeDay.IsChecked = true;
        else if (MainWindow.pClockOnType == 1)
            rbClockOnTimeReal.IsChecked = true;

        // 1 selects percent and 3 selects estimated percent. Any other value, including 0 and 2,
        // falls through to laps.
        if (MainWindow.pW2TyreWearSelect == 1)
            rb_tyreWearPerc.IsChecked = true;
        else if (MainWindow.pW2TyreWearSelect == 3)
            rb_tyreWearPercEst.IsChecked = true;
        else
            rb_tyreWearLaps.IsChecked = true;

        // snap the sliders
        Sld_SizeWidget0.IsSnapToTickEnabled = true;
        Sld_SizeWidget1.IsSnapToTickEnabled = true;
        Sld_SizeWidget2.IsSnapToTickEnabled = true;
        Sld_SizeWidget3.IsSnapToTickEnabled = true;
        Sld_SizeWidget4.IsSnapToTickEnabled = true;
        Sld_SizeWidget5.IsSnapToTickEnabled = true;


        // From here on, many controls are set again from the same fields, so each gets the value
        // it already received above. What this pass adds is the pit-stop box, the auto-save box
        // and the team colour brush.
        if (MainWindow.pOnlineDatabase)
            pChk_OnlineDatabase.IsChecked = true;
        else
            pChk_OnlineDatabase.IsChecked = false;

        txtServerName.Text = MainWindow.pOnlineDatabaseHost;
        txtPassword.Password = MainWindow.pOnlinePassword;
        txtPortName.Text = MainWindow.pOnlinePort;
        txtUserName.Text = MainWindow.pOnlineUsername;
        txtDatabaseName.Text = MainWindow.pOnlineDatabaseDatabase;
        txtFrequence.Text = MainWindow.pOnlineFreq.ToString();

        if (MainWindow.pDebugInfo)
            BtnOptionsDebug.Visibility = Visibility.Visible;
        else
            BtnOptionsDebug.Visibility = Visibility.Hidden;

        if (MainWindow.pTeamLogo)
            pChk_W2_Logo.IsChecked = true;
        else
            pChk_W2_Logo.IsChecked = false;

        // This writes into another window's checkbox, so windowRaceTrack must already exist when
        // UpdateSettings runs.
        if (MainWindow.pPitStopSim)
            MainWindow.windowRaceTrack.chk_pitStop.IsChecked = true;
        else
            MainWindow.windowRaceTrack.chk_pitStop.IsChecked = false;

        if (MainWindow.pTakeColorTeammate)
            pChk_TakeColorTeammate.IsChecked = true;
        else
            pChk_TakeColorTeammate.IsChecked = false;

        if (MainWindow.pTeamColorOverwrite)
            pChk_OverwriteTeamColor.IsChecked = true;
        else
            pChk_OverwriteTeamColor.IsChecked = false;

        if (MainWindow.pStreamLabs)
            ckb_streamLabs.IsChecked = true;
        else
            ckb_streamLabs.IsChecked = false;

        if (MainWindow.pAutoSaveResult)
            ckb_autoSaveResult.IsChecked = true;
        else
            ckb_autoSaveResult.IsChecked = false;


        pChk_TakeColorTeammate.IsChecked = MainWindow.pTakeColorTeammate;

        // Six padded lowercase digits: 0x1E41FF becomes "1e41ff".
        tb_teamColor.Text = MainWindow.pTeamColorHEX.ToString("x6");
        // Prefixing "#FF" makes an opaque #AARRGGBB string, such as "#FF1e41ff". This holds only
        // while the value fits in six hex digits.
        var colorHex = "#FF" + MainWindow.pTeamColorHEX.ToString("x6");
        // The converted brush is stored in MainWindow.myTeamBrush. The swatch and the colour
        // picker below both take it from there, so all three show one colour.
        MainWindow.myTeamBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(colorHex);
        rec_teamColor.Fill = MainWindow.myTeamBrush;
        cp_teamColor.Color = MainWindow.myTeamBrush.Color;

        tb_pMultiPlayerCreator.Text = MainWindow.pMultiPlayerCreator;
        tb_streamLabsCycle.Text = MainWindow.pStreamLabsCycle.ToString();
        sld_W2_UpdateFreq.Value = Math.Round(MainWindow.pW2Update * 2 / 31.0);

        pChk_Database.IsChecked = MainWindow.pDatabase;
        pChk_Measurement.IsChecked = MainWindow.pMeasurement;
        pChk_ZipMeasurement.IsChecked = MainWindow.pZipMeasurement;
        ckb_streamLabs.IsChecked = MainWindow.pStreamLabs;
        tb_streamLabsCycle.Text = MainWindow.pStreamLabsCycle.ToString();

        if (MainWindow.pW2TyreWearSelect == 1)
            rb_tyreWearPerc.IsChecked = true;
        else if (MainWindow.pW2TyreWearSelect == 3)
            rb_tyreWearPercEst.IsChecked = true;
        else
            rb_tyreWearLaps.IsChecked = true;

        if (MainWindow.pTabStatistics)
            pChk_tabW_statistics.IsChecked = true;
        else
            pChk_tabW_statistics.IsChecked = false;

        if (MainWindow.pTabRaceTrack)
            pChk_tabW_track.IsChecked = true;
        else
            pChk_tabW_track.IsChecked = false;

        if (MainWindow.pTabQBest)
            pChk_tabW_Q.IsChecked = true;
        else
            pChk_tabW_Q.IsChecked = false;

        if (MainWindow.pTabRaceLive)
            pChk_tabW_Race.IsChecked = true;
        else
            pChk_tabW_Race.IsChecked = false;

        if (MainWindow.pTabVehicleStatus)
            pChk_tabW_Vehicle.IsChecked = true;
        else
            pChk_tabW_Vehicle.IsChecked = false;

        // Runs last so the widgets are laid out from the values just loaded, not from the state
        // before this call.
        MainWindow.UpdateWidgets();
    }

    /// <summary>
    /// The path is wrapped in quotes so Explorer gets it as one argument even when it contains
    /// spaces. If the directory is missing, only a message is shown.
    /// </summary>
    private void lb_UserDirectory_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (Directory.Exists(MainWindow.pathResultString))
        {
            var info = new ProcessStartInfo
            {
                FileName = "explorer.exe",
                Arguments = "\"" + MainWindow.pathResultString + "\""
            };
            Process.Start(info);
        }
        else
        {
            MessageBox.Show(string.Format("{0} Directory does not exist!", MainWindow.pathResultString));
        }
    }

    private void Button_Cancel(object sender, RoutedEventArgs e)
    {
        // Reloads the defaults file from telemetryDirectory in place of the current preferences,
        // then reapplies the font and logo that file names and refreshes the form and the widgets.
        MainWindow.LoadSettingsFromFile(Path.Combine(MainWindow.telemetryDirectory, @"Default_TT2024.ttSettings"),
            true);
        // The size is saved before the branch below. In the built-in-font case it is written back
        // unchanged after the family is reset.
        var fontPath = MainWindow.pSideTableFontPath;
        var CurrentFontSize = MainWindow.pSideTableFontSize;
        // pSideTableFontPath holds either a font file path or this built-in family name. The name
        // means no file needs loading.
        if (fontPath != "Arial Rounded MT Bold")
        {
            try
            {
                // PrivateFontCollection reads the family name stored in the font file. Only the
                // part before the first hyphen is kept, so "Roboto-Bold" becomes "Roboto". A
                // leading hyphen (index 0) is left alone.
                var fontCollection = new System.Drawing.Text.PrivateFontCollection();
                fontCollection.AddFontFile(fontPath);
                var fontName = fontCollection.Families[0].Name;
                int index = fontName.IndexOf("-");
                if (index > 0) fontName = fontName.Remove(index, fontName.Length - index);

                MainWindow.family = new FontFamily($"file:///{fontPath}" + "#" + $"{fontName}");
                var families = MainWindow.family.FamilyNames.Values.ToList();
                MainWindow.pSideTableFontPath = fontPath;
                MainWindow.windowRace1.FontFamily = MainWindow.family;
                MainWindow.windowRace2.FontFamily = MainWindow.family;
            }
            catch
            {
                MessageBox.Show(string.Format("Can't open font: {0}!", fontPath));
                // On failure the path becomes "Default", and MainWindow.family keeps whatever it
                // held before.
                MainWindow.pSideTableFontPath = "Default";
            }
        }
        else
        {
            MainWindow.family = new FontFamily("Arial Rounded MT Bold");
            MainWindow.pSideTableFontSize = CurrentFontSize;
        }
        // This restores the logo slot from the reloaded settings before UpdateSettings builds the
        // image from it.
        MainWindow.mTeamLogo[255] = MainWindow.pTeamLogoUri;
        UpdateSettings();

        // The window ends Collapsed. It is hidden, not closed, so the same instance can be shown
        // again.
        Visibility = Visibility.Hidden;
        Visibility = Visibility.Collapsed;
    }

    //GENERAL
    private void tb_pMultiPlayerNameFilter_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Each edit sets reset_btn and rebuilds multiFilter. StringSplitOptions.None keeps empty
        // entries, so "Max,,Lewis" gives three items with an empty middle one, and an empty box
        // gives one empty string. If splitting throws, the previous filter stays and only a
        // console line is written.
        var filterText = tb_pMultiPlayerNameFilter.Text;
        MainWindow.reset_btn = true;
        try
        {
            MainWindow.multiFilter = filterText.Split(',', StringSplitOptions.None);
        }
        catch
        {
            Console.WriteLine("Can't setup MultiPlayerFilter.");
        }
    }


    /// <summary>
    /// Nothing else happens here. The click only clears the two name-ready flags and sets
    /// reset_btn.
    /// </summary>
    private void PChk_TakeOver_Click(object sender, RoutedEventArgs e)
    {
        MainWindow.getNamesReady = false;
        MainWindow.getNamesReadyRead = false;
        MainWindow.reset_btn = true;
    }

    private void Button_Click_SelectFont(object sender, RoutedEventArgs e)
    {
        var fd = new Microsoft.Win32.OpenFileDialog
        {
            Filter = "*.ttf;*.otf|*.ttf;*.otf"
        };


        var fda = new Microsoft.Win32.OpenFileDialog
        {
            Filter = "*.ttf;*.otf|*.ttf;*.otf"
        };
        // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false or null)
        // skips everything. The font is loaded the same way as in Button_Cancel, but here it is
        // also applied to the label.
        if (fda.ShowDialog() == true)
            try
            {
                // The label shows the chosen file before loading is tried. If loading fails, the
                // label keeps that path while pSideTableFontPath becomes "Default".
                lb_FontDirectory.Content = fda.FileName;
                var fontCollection = new System.Drawing.Text.PrivateFontCollection();
                fontCollection.AddFontFile(fda.FileName);
                var fontName = fontCollection.Families[0].Name;
                int index = fontName.IndexOf("-");
                if (index > 0) fontName = fontName.Remove(index, fontName.Length - index);

                MainWindow.family = new FontFamily($"file:///{fda.FileName}" + "#" + $"{fontName}");

                var families = MainWindow.family.FamilyNames.Values.ToList();
                lb_FontDirectory.FontFamily = MainWindow.family;
                MainWindow.pSideTableFontPath = fda.FileName;
                MainWindow.windowRace1.FontFamily = MainWindow.family;
                MainWindow.windowRace2.FontFamily = MainWindow.family;
            }
            catch
            {
                MessageBox.Show(string.Format("Can't open font: {0}!", fda.FileName));
                MainWindow.pSideTableFontPath = "Default";
            }
    }

    /// <summary>
    /// Loaded can fire again when the control re-enters the visual tree. Reassigning the same list
    /// is harmless then.
    /// </summary>
    private void Cmb_Language_Loaded(object sender, RoutedEventArgs e)
    {
        (sender as ComboBox).ItemsSource = languageList;
    }

    private void Cmb_Language_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // When nothing is selected, SelectedIndex is -1, and that value is stored and sent to
        // subscribers as is.
        MainWindow.pLanguage = cmb_Language.SelectedIndex;

        UpdateMainWindowText?.Invoke(this, MainWindow.pLanguage);
    }

    /// <summary>
    /// The payload is the language index that was just stored in MainWindow.pLanguage.
    /// </summary>
    public event EventHandler<int> UpdateMainWindowText;

    private void Cmb_Font_size_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var FontSize = Convert.ToDouble(cmb_Font_size.SelectedItem as string);
        lb_FontDirectory.FontSize = FontSize;
        MainWindow.UpdateFonts(FontSize);
    }

    private void Cmb_Font_size_Loaded(object sender, RoutedEventArgs e)
    {
        (sender as ComboBox).ItemsSource = fontSizeList;
    }

    /// <summary>
    /// This combo box and the tab one below share the same cycleInfoButtonList as their item
    /// source.
    /// </summary>
    private void Cmb_CycleInfoButton_Loaded(object sender, RoutedEventArgs e)
    {
        (sender as ComboBox).ItemsSource = cycleInfoButtonList;
    }

    private void Cmb_TabCycleInfoButton_Loaded(object sender, RoutedEventArgs e)
    {
        (sender as ComboBox).ItemsSource = cycleInfoButtonList;
    }
}
