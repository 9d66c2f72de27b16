using System.Windows;

namespace TeamTelemetry_F1_2023
{
    public partial class Preferences : Window, System.Windows.Markup.IComponentConnector
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "8.0.8.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:

                this.Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);

                this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.Window_PreviewKeyDown);

                this.Closed += new System.EventHandler(this.windowPreferences_Closed);

                this.Closing += new System.ComponentModel.CancelEventHandler(this.windowPreferences_Closing);

                break;
                case 2:
                this.lb_UserDirectory = ((System.Windows.Controls.Label)(target));

                this.lb_UserDirectory.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.lb_UserDirectory_MouseLeftButtonUp);

                break;
                case 3:
                this.Btn_SaveExit = ((System.Windows.Controls.Button)(target));

                this.Btn_SaveExit.Click += new System.Windows.RoutedEventHandler(this.Button_SaveExit);

                break;
                case 4:
                this.Btn_Cancel = ((System.Windows.Controls.Button)(target));

                this.Btn_Cancel.Click += new System.Windows.RoutedEventHandler(this.Button_Cancel);

                break;
                case 5:
                this.Btn_SaveSettings = ((System.Windows.Controls.Button)(target));

                this.Btn_SaveSettings.Click += new System.Windows.RoutedEventHandler(this.Button_SaveSettings);

                break;
                case 6:
                this.Btn_LoadSettings = ((System.Windows.Controls.Button)(target));

                this.Btn_LoadSettings.Click += new System.Windows.RoutedEventHandler(this.Button_LoadSettings);

                break;
                case 7:
                this.tab_pref = ((System.Windows.Controls.TabControl)(target));

                break;
                case 8:
                this.BtnOptionsGameOverlay = ((System.Windows.Controls.TabItem)(target));

                break;
                case 9:
                this.lb_Size = ((System.Windows.Controls.Label)(target));

                break;
                case 10:
                this.pChk_GIW = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_GIW.Checked += new System.Windows.RoutedEventHandler(this.pChk_GIW_Checked);

                this.pChk_GIW.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_GIW_Unchecked);

                break;
                case 11:
                this.cmb_ToggleGIW = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_ToggleGIW.Loaded += new System.Windows.RoutedEventHandler(this.Cmb_CycleInfoButton_Loaded);

                this.cmb_ToggleGIW.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmb_ToggleGIW_SelectionChanged);

                break;
                case 12:
                this.tb_pToggleGIW = ((System.Windows.Controls.TextBox)(target));

                this.tb_pToggleGIW.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pToggleGIW.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pButtonGIW_TextChanged);

                this.tb_pToggleGIW.Loaded += new System.Windows.RoutedEventHandler(this.Tb_pButtonGIW_Loaded);

                break;
                case 13:
                this.tb_pGameInX0 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInX0.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInX0.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInX0_TextChanged);

                break;
                case 14:
                this.tb_pGameInY0 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInY0.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInY0.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInY0_TextChanged);

                break;
                case 15:
                this.Sld_SizeWidget0 = ((System.Windows.Controls.Slider)(target));

                this.Sld_SizeWidget0.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Sld_SizeWidget0_ValueChanged);

                break;
                case 16:
                this.pChk_Widget0 = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Widget0.Checked += new System.Windows.RoutedEventHandler(this.pChk_Widget0_Checked);

                this.pChk_Widget0.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_Widget0_Unchecked);

                break;
                case 17:
                this.lb_sizeWidget0 = ((System.Windows.Controls.Label)(target));

                break;
                case 18:
                this.tb_pGameInX = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInX.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInX.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInX_TextChanged);

                break;
                case 19:
                this.tb_pGameInY = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInY.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInY.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInY_TextChanged);

                break;
                case 20:
                this.Sld_SizeWidget1 = ((System.Windows.Controls.Slider)(target));

                this.Sld_SizeWidget1.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Sld_SizeWidget1_ValueChanged);

                break;
                case 21:
                this.pChk_Widget1 = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Widget1.Checked += new System.Windows.RoutedEventHandler(this.pChk_Widget1_Checked);

                this.pChk_Widget1.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_Widget1_Unchecked);

                break;
                case 22:
                this.lb_sizeWidget1 = ((System.Windows.Controls.Label)(target));

                break;
                case 23:
                this.tb_pGameInX2 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInX2.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInX2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInX2_TextChanged);

                break;
                case 24:
                this.tb_pGameInY2 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInY2.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInY2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInY2_TextChanged);

                break;
                case 25:
                this.Sld_SizeWidget2 = ((System.Windows.Controls.Slider)(target));

                this.Sld_SizeWidget2.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Slider_ValueChanged);

                break;
                case 26:
                this.pChk_Widget2 = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Widget2.Checked += new System.Windows.RoutedEventHandler(this.pChk_Widget2_Checked);

                this.pChk_Widget2.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_Widget2_Unchecked);

                break;
                case 27:
                this.lb_sizeWidget2 = ((System.Windows.Controls.Label)(target));

                break;
                case 28:
                this.tb_pGameInX3 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInX3.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInX3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInX3_TextChanged);

                break;
                case 29:
                this.tb_pGameInY3 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInY3.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInY3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInY3_TextChanged);

                break;
                case 30:
                this.Sld_SizeWidget3 = ((System.Windows.Controls.Slider)(target));

                this.Sld_SizeWidget3.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Sld_SizeWidget3_ValueChanged);

                break;
                case 31:
                this.pChk_Widget3 = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Widget3.Checked += new System.Windows.RoutedEventHandler(this.pChk_Widget3_Checked);

                this.pChk_Widget3.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_Widget3_Unchecked);

                break;
                case 32:
                this.lb_sizeWidget3 = ((System.Windows.Controls.Label)(target));

                break;
                case 33:
                this.tb_pGameInY4 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInY4.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInY4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInY4_TextChanged);

                break;
                case 34:
                this.tb_pGameInX4 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInX4.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInX4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInX4_TextChanged);

                break;
                case 35:
                this.Sld_SizeWidget4 = ((System.Windows.Controls.Slider)(target));

                this.Sld_SizeWidget4.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Sld_SizeWidget4_ValueChanged);

                break;
                case 36:
                this.pChk_Widget4 = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Widget4.Checked += new System.Windows.RoutedEventHandler(this.pChk_Widget4_Checked);

                this.pChk_Widget4.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_Widget4_Unchecked);

                break;
                case 37:
                this.lb_sizeWidget4 = ((System.Windows.Controls.Label)(target));

                break;
                case 38:
                this.tb_pGameInY5 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInY5.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInY5.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInY5_TextChanged);

                break;
                case 39:
                this.tb_pGameInX5 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pGameInX5.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pGameInX5.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pGameInX5_TextChanged);

                break;
                case 40:
                this.Sld_SizeWidget5 = ((System.Windows.Controls.Slider)(target));

                this.Sld_SizeWidget5.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Sld_SizeWidget5_ValueChanged);

                break;
                case 41:
                this.pChk_Widget5 = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Widget5.Checked += new System.Windows.RoutedEventHandler(this.pChk_Widget5_Checked);

                this.pChk_Widget5.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_Widget5_Unchecked);

                break;
                case 42:
                this.lb_sizeWidget5 = ((System.Windows.Controls.Label)(target));

                break;
                case 43:
                this.Lb_W2CycleButton = ((System.Windows.Controls.Label)(target));

                break;
                case 44:
                this.Lb_W2CycleButtonDriver = ((System.Windows.Controls.Label)(target));

                break;
                case 45:
                this.tb_pButton1 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pButton1.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pButton1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pButton1_TextChanged);

                this.tb_pButton1.Loaded += new System.Windows.RoutedEventHandler(this.Tb_pButton1_Loaded);

                break;
                case 46:
                this.pChk_W2_Interval = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 47:
                this.pChk_W2_TyreWear = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 48:
                this.rb_tyreWearPerc = ((System.Windows.Controls.RadioButton)(target));

                this.rb_tyreWearPerc.Checked += new System.Windows.RoutedEventHandler(this.RadioButton_TyreWearSelPerc_Checked);

                break;
                case 49:
                this.rb_tyreWearPercEst = ((System.Windows.Controls.RadioButton)(target));

                this.rb_tyreWearPercEst.Checked += new System.Windows.RoutedEventHandler(this.RadioButton_TyreWearSelPercEst_Checked);

                break;
                case 50:
                this.rb_tyreWearLaps = ((System.Windows.Controls.RadioButton)(target));

                this.rb_tyreWearLaps.Checked += new System.Windows.RoutedEventHandler(this.RadioButton_TyreWearSelLaps_Checked);

                break;
                case 51:
                this.pChk_W2_Penalty = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 52:
                this.pChk_W2_Stops = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 53:
                this.pChk_W2_LastLapTimes = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 54:
                this.pChk_W2_PositionOnly = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 55:
                this.pChk_W2_PositionChange = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 56:
                this.pChk_W2_Logo = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_W2_Logo.Checked += new System.Windows.RoutedEventHandler(this.pChk_W2_Logo_Checked);

                this.pChk_W2_Logo.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_W2_Logo_Unchecked);

                break;
                case 57:
                this.pChk_W1Race = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_W1Race.Checked += new System.Windows.RoutedEventHandler(this.pChk_W1Race_Checked);

                this.pChk_W1Race.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_W1Race_Unchecked);

                break;
                case 58:
                this.pChk_DebugInfo = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_DebugInfo.Checked += new System.Windows.RoutedEventHandler(this.pChk_DebugInfo_Checked);

                this.pChk_DebugInfo.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_DebugInfo_Unchecked);

                break;
                case 59:
                this.pChk_TimeRemain = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 60:
                this.pChk_ClockOn = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 61:
                this.rbClockOnTimeDay = ((System.Windows.Controls.RadioButton)(target));

                this.rbClockOnTimeDay.Checked += new System.Windows.RoutedEventHandler(this.RadioButton_ClockOnTimeDay_Checked);

                break;
                case 62:
                this.rbClockOnTimeReal = ((System.Windows.Controls.RadioButton)(target));

                this.rbClockOnTimeReal.Checked += new System.Windows.RoutedEventHandler(this.RadioButton_ClockOnTimeReal_Checked);

                break;
                case 63:
                this.cmb_CycleInfoButton = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_CycleInfoButton.Loaded += new System.Windows.RoutedEventHandler(this.Cmb_CycleInfoButton_Loaded);

                this.cmb_CycleInfoButton.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmb_CycleInfoButton_SelectionChanged);

                break;
                case 64:
                this.lb_UpdateFreq = ((System.Windows.Controls.Label)(target));

                break;
                case 65:
                this.sld_W2_UpdateFreq = ((System.Windows.Controls.Slider)(target));

                this.sld_W2_UpdateFreq.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Slider_W2_Opacity_ValueChanged);

                this.sld_W2_UpdateFreq.Loaded += new System.Windows.RoutedEventHandler(this.Sld_W2_Opacity_Loaded);

                break;
                case 66:
                this.lb_Widget4Layout = ((System.Windows.Controls.Label)(target));

                break;
                case 67:
                this.cmd_W4_layout = ((System.Windows.Controls.ComboBox)(target));

                this.cmd_W4_layout.Loaded += new System.Windows.RoutedEventHandler(this.Cmd_W4_layout_Loaded);

                this.cmd_W4_layout.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmd_W4_layout_SelectionChanged);

                break;
                case 68:
                this.lb_Opacity = ((System.Windows.Controls.Label)(target));

                break;
                case 69:
                this.sld_W4_Opacity = ((System.Windows.Controls.Slider)(target));

                this.sld_W4_Opacity.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.Slider_W4_Opacity_ValueChanged);

                this.sld_W4_Opacity.Loaded += new System.Windows.RoutedEventHandler(this.Sld_W4_Opacity_Loaded);

                break;
                case 70:
                this.Btn_Benchmark = ((System.Windows.Controls.Button)(target));

                this.Btn_Benchmark.Click += new System.Windows.RoutedEventHandler(this.Button_Benchmark);

                break;
                case 71:
                this.lb_EnaWidgetButton = ((System.Windows.Controls.Label)(target));

                break;
                case 72:
                this.Lb_W2CycleButtonEngineer = ((System.Windows.Controls.Label)(target));

                break;
                case 73:
                this.tb_pButton1Engineer = ((System.Windows.Controls.TextBox)(target));

                this.tb_pButton1Engineer.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pButton1_TextChanged);

                this.tb_pButton1Engineer.Loaded += new System.Windows.RoutedEventHandler(this.Tb_pButton1_Loaded);

                break;
                case 74:
                this.BtnOptionsTabWindow = ((System.Windows.Controls.TabItem)(target));

                break;
                case 75:
                this.lb_TabCycleButton = ((System.Windows.Controls.Label)(target));

                break;
                case 76:
                this.cmb_TabCycleInfoButton = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_TabCycleInfoButton.Loaded += new System.Windows.RoutedEventHandler(this.Cmb_TabCycleInfoButton_Loaded);

                this.cmb_TabCycleInfoButton.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmb_TabCycleInfoButton_SelectionChanged);

                break;
                case 77:
                this.Lb_TabCycleButtonEngineer = ((System.Windows.Controls.Label)(target));

                break;
                case 78:
                this.tb_pTabButton1Engineer = ((System.Windows.Controls.TextBox)(target));

                this.tb_pTabButton1Engineer.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pButton1_TextChanged);

                this.tb_pTabButton1Engineer.Loaded += new System.Windows.RoutedEventHandler(this.Tb_pButton1_Loaded);

                break;
                case 79:
                this.Lb_TabCycleButtonDriver = ((System.Windows.Controls.Label)(target));

                break;
                case 80:
                this.tb_pButton2 = ((System.Windows.Controls.TextBox)(target));

                this.tb_pButton2.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pButton2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pTabButton2_TextChanged);

                this.tb_pButton2.Loaded += new System.Windows.RoutedEventHandler(this.Tb_pTabButton2_Loaded);

                break;
                case 81:
                this.lb_AvailabeSessions = ((System.Windows.Controls.Label)(target));

                break;
                case 82:
                this.pChk_tabW_Strategy = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_Strategy.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Strategy_Checked);

                this.pChk_tabW_Strategy.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Strategy_Unchecked);

                break;
                case 83:
                this.pChk_tabW_track = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_track.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_track_Unchecked);

                this.pChk_tabW_track.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_track_Checked);

                break;
                case 84:
                this.pChk_tabW_Q = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_Q.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Q_Checked);

                this.pChk_tabW_Q.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Q_Unchecked);

                break;
                case 85:
                this.pChk_tabW_Race = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_Race.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Race_Unchecked);

                this.pChk_tabW_Race.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Race_Checked);

                break;
                case 86:
                this.pChk_tabW_Vehicle = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_Vehicle.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Vehicle_Checked);

                this.pChk_tabW_Vehicle.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Vehicle_Unchecked);

                break;
                case 87:
                this.pChk_tabW_Rival = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_Rival.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Rival_Checked);

                this.pChk_tabW_Rival.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Rival_Unchecked);

                break;
                case 88:
                this.pChk_tabW_Setup = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_Setup.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Setup_Checked);

                this.pChk_tabW_Setup.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Setup_Unchecked);

                break;
                case 89:
                this.pChk_tabW_Career = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_Career.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Career_Unchecked);

                this.pChk_tabW_Career.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_Career_Checked);

                break;
                case 90:
                this.pChk_tabW_statistics = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_statistics.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_statistics_Checked);

                this.pChk_tabW_statistics.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_statistics_Unchecked);

                break;
                case 91:
                this.pChk_tabW_RacePrep = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabW_RacePrep.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabW_RacePrep_Checked);

                this.pChk_tabW_RacePrep.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabW_RacePrep_Unchecked);

                break;
                case 92:
                this.pChk_tabR_Strategy = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_Strategy.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Strategy_Checked);

                this.pChk_tabR_Strategy.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Strategy_Unchecked);

                break;
                case 93:
                this.pChk_tabR_track = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_track.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_track_Unchecked);

                this.pChk_tabR_track.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_track_Checked);

                break;
                case 94:
                this.pChk_tabR_Q = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_Q.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Q_Checked);

                this.pChk_tabR_Q.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Q_Unchecked);

                break;
                case 95:
                this.pChk_tabR_Race = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_Race.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Race_Unchecked);

                this.pChk_tabR_Race.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Race_Checked);

                break;
                case 96:
                this.pChk_tabR_Vehicle = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_Vehicle.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Vehicle_Checked);

                this.pChk_tabR_Vehicle.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Vehicle_Unchecked);

                break;
                case 97:
                this.pChk_tabR_Rival = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_Rival.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Rival_Checked);

                this.pChk_tabR_Rival.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Rival_Unchecked);

                break;
                case 98:
                this.pChk_tabR_Career = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_Career.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Career_Unchecked);

                this.pChk_tabR_Career.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Career_Checked);

                break;
                case 99:
                this.pChk_tabR_Setup = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_Setup.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Setup_Checked);

                this.pChk_tabR_Setup.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_Setup_Unchecked);

                break;
                case 100:
                this.pChk_tabR_statistics = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_statistics.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_statistics_Checked);

                this.pChk_tabR_statistics.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_statistics_Unchecked);

                break;
                case 101:
                this.pChk_tabR_RacePrep = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_tabR_RacePrep.Checked += new System.Windows.RoutedEventHandler(this.pChk_tabR_RacePrep_Checked);

                this.pChk_tabR_RacePrep.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_tabR_RacePrep_Unchecked);

                break;
                case 102:
                this.lb_RivalCycleButton = ((System.Windows.Controls.Label)(target));

                break;
                case 103:
                this.lb_NextDriver = ((System.Windows.Controls.Label)(target));

                break;
                case 104:
                this.lb_PrevDriver = ((System.Windows.Controls.Label)(target));

                break;
                case 105:
                this.cmb_TabRivalNextButton = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_TabRivalNextButton.Loaded += new System.Windows.RoutedEventHandler(this.Cmb_TabCycleInfoButton_Loaded);

                this.cmb_TabRivalNextButton.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmb_TabRivalNextButton_SelectionChanged);

                break;
                case 106:
                this.tb_pRivalNextButton = ((System.Windows.Controls.TextBox)(target));

                this.tb_pRivalNextButton.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pRivalNextButton.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pRivalNextButton_TextChanged);

                break;
                case 107:
                this.cmb_TabRivalPrevButton = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_TabRivalPrevButton.Loaded += new System.Windows.RoutedEventHandler(this.Cmb_TabCycleInfoButton_Loaded);

                this.cmb_TabRivalPrevButton.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmb_TabRivalPrevButton_SelectionChanged);

                break;
                case 108:
                this.tb_pRivalPrevButton = ((System.Windows.Controls.TextBox)(target));

                this.tb_pRivalPrevButton.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_pRivalPrevButton.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pRivalPrevButton_TextChanged);

                break;
                case 109:
                this.BtnOptionsDetails = ((System.Windows.Controls.TabItem)(target));

                this.BtnOptionsDetails.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.BtnOptionsDetails_PreviewMouseDown);

                break;
                case 110:
                this.pChk_TakeOver = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_TakeOver.Click += new System.Windows.RoutedEventHandler(this.PChk_TakeOver_Click);

                this.pChk_TakeOver.Checked += new System.Windows.RoutedEventHandler(this.pChk_TakeOver_Checked);

                this.pChk_TakeOver.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_TakeOver_Unchecked);

                break;
                case 111:
                this.lb_DriversName = ((System.Windows.Controls.Label)(target));

                break;
                case 112:
                this.tb_pDriversName = ((System.Windows.Controls.TextBox)(target));

                this.tb_pDriversName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pDriversName_TextChanged);

                break;
                case 113:
                this.lb_DriversNameLong = ((System.Windows.Controls.Label)(target));

                break;
                case 114:
                this.tb_pDriversNameLong = ((System.Windows.Controls.TextBox)(target));

                break;
                case 115:
                this.tb_pDriversAbrName = ((System.Windows.Controls.TextBox)(target));

                break;
                case 116:
                this.lb_DriversNameShort = ((System.Windows.Controls.Label)(target));

                break;
                case 117:
                this.lb_TeamCarName = ((System.Windows.Controls.Label)(target));

                break;
                case 118:
                this.tb_pDriversCarName = ((System.Windows.Controls.TextBox)(target));

                break;
                case 119:
                this.lb_TeamName = ((System.Windows.Controls.Label)(target));

                break;
                case 120:
                this.tb_pDriversTeamName = ((System.Windows.Controls.TextBox)(target));

                this.tb_pDriversTeamName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pDriversTeamName_TextChanged);

                break;
                case 121:
                this.lb_TeamLogo = ((System.Windows.Controls.Label)(target));

                break;
                case 122:
                this.img_teamLogo = ((System.Windows.Controls.Image)(target));

                break;
                case 123:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.ButtonTeamLogo_Click);

                break;
                case 124:
                this.pChk_LastLapDelta = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_LastLapDelta.Checked += new System.Windows.RoutedEventHandler(this.pChk_LastLapDelta_Checked);

                this.pChk_LastLapDelta.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_LastLapDelta_Unchecked);

                break;
                case 125:
                this.pChk_TakeColor = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_TakeColor.Checked += new System.Windows.RoutedEventHandler(this.pChk_TakeColor_Checked);

                this.pChk_TakeColor.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_TakeColor_Unchecked);

                break;
                case 126:
                this.pChk_TakeColorTeammate = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_TakeColorTeammate.Unchecked += new System.Windows.RoutedEventHandler(this.pChk_TakeColorTeammate_Unchecked);

                this.pChk_TakeColorTeammate.Checked += new System.Windows.RoutedEventHandler(this.pChk_TakeColorTeammate_Checked_1);

                break;
                case 127:
                this.rec_teamColor = ((System.Windows.Shapes.Rectangle)(target));

                this.rec_teamColor.Loaded += new System.Windows.RoutedEventHandler(this.rec_teamColor_Loaded);

                break;
                case 128:
                this.lb_TeamColorHex = ((System.Windows.Controls.Label)(target));

                break;
                case 129:
                this.cp_teamColor = ((MaterialDesignThemes.Wpf.ColorPicker)(target));

                this.cp_teamColor.MouseMove += new System.Windows.Input.MouseEventHandler(this.cp_teamColor_MouseMove);

                break;
                case 130:
                this.tb_teamColor = ((System.Windows.Controls.TextBox)(target));

                this.tb_teamColor.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.tb_teamColor_PreviewTextInput);

                this.tb_teamColor.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_teamColor_TextChanged);

                break;
                case 131:
                this.pChk_OverwriteTeamColor = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 132:
                this.btn_SelectFont = ((System.Windows.Controls.Button)(target));

                this.btn_SelectFont.Click += new System.Windows.RoutedEventHandler(this.Button_Click_SelectFont);

                break;
                case 133:
                this.lb_FontDirectory = ((System.Windows.Controls.Label)(target));

                break;
                case 134:
                this.lb_FontSize = ((System.Windows.Controls.Label)(target));

                break;
                case 135:
                this.cmb_Font_size = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Font_size.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmb_Font_size_SelectionChanged);

                this.cmb_Font_size.Loaded += new System.Windows.RoutedEventHandler(this.Cmb_Font_size_Loaded);

                break;
                case 136:
                this.btn_ResetFont = ((System.Windows.Controls.Button)(target));

                this.btn_ResetFont.Click += new System.Windows.RoutedEventHandler(this.ResetFont_Button_Click);

                break;
                case 137:
                this.lb_Language = ((System.Windows.Controls.Label)(target));

                break;
                case 138:
                this.cmb_Language = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Language.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Cmb_Language_SelectionChanged);

                this.cmb_Language.Loaded += new System.Windows.RoutedEventHandler(this.Cmb_Language_Loaded);

                break;
                case 139:
                this.BtnOptionsDatabase = ((System.Windows.Controls.TabItem)(target));

                this.BtnOptionsDatabase.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.BtnOptionsDatabase_PreviewMouseDown);

                break;
                case 140:
                this.pChk_Database = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Database.Checked += new System.Windows.RoutedEventHandler(this.PChk_Database_Checked);

                this.pChk_Database.Unchecked += new System.Windows.RoutedEventHandler(this.PChk_Database_Unchecked);

                break;
                case 141:
                this.tb_databaseLocation = ((System.Windows.Controls.Label)(target));

                break;
                case 142:
                this.btn_NewDatabase = ((System.Windows.Controls.Button)(target));

                this.btn_NewDatabase.Click += new System.Windows.RoutedEventHandler(this.Button_Click_NewDatabase);

                break;
                case 143:
                this.btn_LoadDatabase = ((System.Windows.Controls.Button)(target));

                this.btn_LoadDatabase.Click += new System.Windows.RoutedEventHandler(this.Button_Click_LoadDatabase);

                break;
                case 144:
                this.pChk_Measurement = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Measurement.Checked += new System.Windows.RoutedEventHandler(this.PChk_Measurement_Checked);

                this.pChk_Measurement.Unchecked += new System.Windows.RoutedEventHandler(this.PChk_Measurement_Unchecked);

                break;
                case 145:
                this.pChk_ZipMeasurement = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_ZipMeasurement.Checked += new System.Windows.RoutedEventHandler(this.PChk_ZipMeasurement_Checked);

                this.pChk_ZipMeasurement.Unchecked += new System.Windows.RoutedEventHandler(this.PChk_ZipMeasurement_Unchecked);

                break;
                case 146:
                this.tb_measurementDiskUsage = ((System.Windows.Controls.Label)(target));

                break;
                case 147:
                this.tb_measurementLocation = ((System.Windows.Controls.Label)(target));

                this.tb_measurementLocation.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.lb_Measurement_MouseLeftButtonUp);

                break;
                case 148:
                this.lb_OnlineDatabaseHall = ((System.Windows.Controls.Label)(target));

                break;
                case 149:
                this.btn_UpdateNameId = ((System.Windows.Controls.Button)(target));

                this.btn_UpdateNameId.Click += new System.Windows.RoutedEventHandler(this.Button_Click_UpdateNameID);

                break;
                case 150:
                this.btn_CreateId = ((System.Windows.Controls.Button)(target));

                this.btn_CreateId.Click += new System.Windows.RoutedEventHandler(this.Button_Click_CreateID);

                break;
                case 151:
                this.btn_CreateFriends = ((System.Windows.Controls.Button)(target));

                this.btn_CreateFriends.Click += new System.Windows.RoutedEventHandler(this.Button_Click_Friends);

                break;
                case 152:
                this.lb_yourID = ((System.Windows.Controls.Label)(target));

                this.lb_yourID.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.lb_yourID_MouseDoubleClick);

                break;
                case 153:
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_UserId_Copy_Click);

                break;
                case 154:
                this.pChk_HallUpload = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_HallUpload.Checked += new System.Windows.RoutedEventHandler(this.PChk_HallUpload_Checked);

                this.pChk_HallUpload.Unchecked += new System.Windows.RoutedEventHandler(this.PChk_HallUpload_Unchecked);

                break;
                case 155:
                this.pChk_OnlineDatabase = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_OnlineDatabase.Checked += new System.Windows.RoutedEventHandler(this.PChk_OnlineDatabase_Checked);

                this.pChk_OnlineDatabase.Unchecked += new System.Windows.RoutedEventHandler(this.PChk_OnlineDatabase_Unchecked);

                break;
                case 156:
                this.lb_UpdateTimePeriod = ((System.Windows.Controls.Label)(target));

                break;
                case 157:
                this.txtFrequence = ((System.Windows.Controls.TextBox)(target));

                this.txtFrequence.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.txtFrequence.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtFrequence_TextChanged);

                break;
                case 158:
                this.lb_Server = ((System.Windows.Controls.Label)(target));

                break;
                case 159:
                this.lb_Port = ((System.Windows.Controls.Label)(target));

                break;
                case 160:
                this.lb_Login = ((System.Windows.Controls.Label)(target));

                break;
                case 161:
                this.lb_Password = ((System.Windows.Controls.Label)(target));

                break;
                case 162:
                this.lb_Database = ((System.Windows.Controls.Label)(target));

                break;
                case 163:
                this.btn_TestConnection = ((System.Windows.Controls.Button)(target));

                this.btn_TestConnection.Click += new System.Windows.RoutedEventHandler(this.Button_Click_TestConnection);

                break;
                case 164:
                this.txtServerName = ((System.Windows.Controls.TextBox)(target));

                this.txtServerName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtServerName_TextChanged);

                this.txtServerName.Loaded += new System.Windows.RoutedEventHandler(this.txtServerName_Loaded);

                break;
                case 165:
                this.txtPortName = ((System.Windows.Controls.TextBox)(target));

                this.txtPortName.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.txtPortName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtPortName_TextChanged);

                break;
                case 166:
                this.txtDatabaseName = ((System.Windows.Controls.TextBox)(target));

                this.txtDatabaseName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtDatabaseName_TextChanged);

                break;
                case 167:
                this.txtUserName = ((System.Windows.Controls.TextBox)(target));

                this.txtUserName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txtUserName_TextChanged);

                break;
                case 168:
                this.txtPassword = ((System.Windows.Controls.PasswordBox)(target));
                this.txtPassword.PasswordChanged += new System.Windows.RoutedEventHandler(this.txtPassword_PasswordChanged);

                break;
                case 169:
                this.lb_database = ((System.Windows.Controls.ListBox)(target));

                break;
                case 170:
                this.BtnOptionsUDP = ((System.Windows.Controls.TabItem)(target));

                this.BtnOptionsUDP.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.BtnOptionsUDP_PreviewMouseDown);

                break;
                case 171:
                this.thisIP = ((System.Windows.Controls.Label)(target));

                break;
                case 172:
                this.ckb_copyUDP1 = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 173:
                this.tb_copyUDPAdress1 = ((System.Windows.Controls.TextBox)(target));

                break;
                case 174:
                this.ckb_copyUDP2 = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 175:
                this.tb_copyUDPAdress2 = ((System.Windows.Controls.TextBox)(target));

                break;
                case 176:
                this.lb_DataReductionFactor = ((System.Windows.Controls.Label)(target));

                break;
                case 177:
                this.tb_DrFactor1 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrFactor1.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_DrFactor1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrFactor1_TextChanged);

                break;
                case 178:
                this.lb_UDPport1 = ((System.Windows.Controls.Label)(target));

                break;
                case 179:
                this.tb_copyUDPPort1 = ((System.Windows.Controls.TextBox)(target));

                this.tb_copyUDPPort1.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                break;
                case 180:
                this.lb_UDPport2 = ((System.Windows.Controls.Label)(target));

                break;
                case 181:
                this.tb_copyUDPPort2 = ((System.Windows.Controls.TextBox)(target));

                this.tb_copyUDPPort2.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                break;
                case 182:
                this.ckb_copyUDP2Fanalab = ((System.Windows.Controls.CheckBox)(target));

                break;
                case 183:
                this.tb_copyUDPAdress2Fanalab = ((System.Windows.Controls.TextBox)(target));

                break;
                case 184:
                this.tb_copyUDPPortFanalab = ((System.Windows.Controls.Label)(target));

                break;
                case 185:
                this.tb_copyUDPPort2Fanalab = ((System.Windows.Controls.TextBox)(target));

                this.tb_copyUDPPort2Fanalab.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                break;
                case 186:
                this.ckb_streamLabs = ((System.Windows.Controls.CheckBox)(target));

                this.ckb_streamLabs.Checked += new System.Windows.RoutedEventHandler(this.ckb_streamLabs_Checked);

                this.ckb_streamLabs.Unchecked += new System.Windows.RoutedEventHandler(this.ckb_streamLabs_Unchecked);

                break;
                case 187:
                this.ckb_jsonExport = ((System.Windows.Controls.CheckBox)(target));

                this.ckb_jsonExport.Checked += new System.Windows.RoutedEventHandler(this.ckb_jsonExport_Checked);

                this.ckb_jsonExport.Unchecked += new System.Windows.RoutedEventHandler(this.ckb_jsonExport_Unchecked);

                break;
                case 188:
                this.lb_StreamLabCycles = ((System.Windows.Controls.Label)(target));

                break;
                case 189:
                this.tb_streamLabsCycle = ((System.Windows.Controls.TextBox)(target));

                this.tb_streamLabsCycle.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.NumberValidationTextBox);

                this.tb_streamLabsCycle.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_streamLabsCycle_TextChanged);

                break;
                case 190:
                this.ckb_racingHub = ((System.Windows.Controls.CheckBox)(target));

                this.ckb_racingHub.Checked += new System.Windows.RoutedEventHandler(this.ckb_racingHub_Checked);

                this.ckb_racingHub.Unchecked += new System.Windows.RoutedEventHandler(this.ckb_racingHub_Unchecked);

                this.ckb_racingHub.Loaded += new System.Windows.RoutedEventHandler(this.ckb_racingHub_Loaded);

                break;
                case 191:
                this.tb_racingHubKey = ((System.Windows.Controls.TextBox)(target));

                this.tb_racingHubKey.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.OnPreviewTextInput);

                break;
                case 192:
                this.btn_racingHubKey = ((System.Windows.Controls.Button)(target));

                this.btn_racingHubKey.Click += new System.Windows.RoutedEventHandler(this.Button_RacingHubUpdate);

                break;
                case 193:
                this.btn_racingHubSendResults = ((System.Windows.Controls.Button)(target));

                this.btn_racingHubSendResults.Click += new System.Windows.RoutedEventHandler(this.btn_racingHubSendResults_Click);

                break;
                case 194:
                this.ckb_autoSaveResult = ((System.Windows.Controls.CheckBox)(target));

                this.ckb_autoSaveResult.Checked += new System.Windows.RoutedEventHandler(this.ckb_autoSave_Checked);

                this.ckb_autoSaveResult.Unchecked += new System.Windows.RoutedEventHandler(this.ckb_autoSave_Unchecked);

                this.ckb_autoSaveResult.Loaded += new System.Windows.RoutedEventHandler(this.ckb_racingHub_Loaded);

                break;
                case 195:
                this.lb_UserDirectory2 = ((System.Windows.Controls.Label)(target));

                this.lb_UserDirectory2.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.lb_UserDirectory_MouseLeftButtonUp);

                break;
                case 196:
                this.BtnOptionsMultiplayer = ((System.Windows.Controls.TabItem)(target));

                break;
                case 197:
                this.btn_LobbyUpdate = ((System.Windows.Controls.Button)(target));

                this.btn_LobbyUpdate.Click += new System.Windows.RoutedEventHandler(this.Button_UpdateLobby);

                break;
                case 198:
                this.btn_MultiUpdate = ((System.Windows.Controls.Button)(target));

                this.btn_MultiUpdate.Click += new System.Windows.RoutedEventHandler(this.Button_UpdateMulti);

                break;
                case 199:
                this.btn_MultiRename = ((System.Windows.Controls.Button)(target));

                this.btn_MultiRename.Click += new System.Windows.RoutedEventHandler(this.Button_RenameMulti);

                break;
                case 200:
                this.btn_MultiReset = ((System.Windows.Controls.Button)(target));

                this.btn_MultiReset.Click += new System.Windows.RoutedEventHandler(this.Button_ResetMulti);

                break;
                case 201:
                this.btn_MultiLoad = ((System.Windows.Controls.Button)(target));

                this.btn_MultiLoad.Click += new System.Windows.RoutedEventHandler(this.Button_LoadMulti);

                break;
                case 202:
                this.btn_MultiSave = ((System.Windows.Controls.Button)(target));

                this.btn_MultiSave.Click += new System.Windows.RoutedEventHandler(this.Button_SaveMulti);

                break;
                case 203:
                this.lb_DrvNam1 = ((System.Windows.Controls.Label)(target));

                break;
                case 204:
                this.lb_DrvNam2 = ((System.Windows.Controls.Label)(target));

                break;
                case 205:
                this.lb_DrvNam3 = ((System.Windows.Controls.Label)(target));

                break;
                case 206:
                this.lb_DrvNam4 = ((System.Windows.Controls.Label)(target));

                break;
                case 207:
                this.lb_DrvNam5 = ((System.Windows.Controls.Label)(target));

                break;
                case 208:
                this.lb_DrvNam6 = ((System.Windows.Controls.Label)(target));

                break;
                case 209:
                this.lb_DrvNam7 = ((System.Windows.Controls.Label)(target));

                break;
                case 210:
                this.lb_DrvNam8 = ((System.Windows.Controls.Label)(target));

                break;
                case 211:
                this.lb_DrvNam9 = ((System.Windows.Controls.Label)(target));

                break;
                case 212:
                this.lb_DrvNam10 = ((System.Windows.Controls.Label)(target));

                break;
                case 213:
                this.lb_DrvNam11 = ((System.Windows.Controls.Label)(target));

                break;
                case 214:
                this.lb_DrvNam12 = ((System.Windows.Controls.Label)(target));

                break;
                case 215:
                this.lb_DrvNam13 = ((System.Windows.Controls.Label)(target));

                break;
                case 216:
                this.lb_DrvNam14 = ((System.Windows.Controls.Label)(target));

                break;
                case 217:
                this.lb_DrvNam15 = ((System.Windows.Controls.Label)(target));

                break;
                case 218:
                this.lb_DrvNam16 = ((System.Windows.Controls.Label)(target));

                break;
                case 219:
                this.lb_DrvNam17 = ((System.Windows.Controls.Label)(target));

                break;
                case 220:
                this.lb_DrvNam18 = ((System.Windows.Controls.Label)(target));

                break;
                case 221:
                this.lb_DrvNam19 = ((System.Windows.Controls.Label)(target));

                break;
                case 222:
                this.lb_DrvNam20 = ((System.Windows.Controls.Label)(target));

                break;
                case 223:
                this.lb_DrvNam21 = ((System.Windows.Controls.Label)(target));

                break;
                case 224:
                this.lb_DrvNam22 = ((System.Windows.Controls.Label)(target));

                break;
                case 225:
                this.img_DrvNat1 = ((System.Windows.Controls.Image)(target));

                break;
                case 226:
                this.img_DrvNat2 = ((System.Windows.Controls.Image)(target));

                break;
                case 227:
                this.img_DrvNat3 = ((System.Windows.Controls.Image)(target));

                break;
                case 228:
                this.img_DrvNat4 = ((System.Windows.Controls.Image)(target));

                break;
                case 229:
                this.img_DrvNat5 = ((System.Windows.Controls.Image)(target));

                break;
                case 230:
                this.img_DrvNat6 = ((System.Windows.Controls.Image)(target));

                break;
                case 231:
                this.img_DrvNat7 = ((System.Windows.Controls.Image)(target));

                break;
                case 232:
                this.img_DrvNat8 = ((System.Windows.Controls.Image)(target));

                break;
                case 233:
                this.img_DrvNat9 = ((System.Windows.Controls.Image)(target));

                break;
                case 234:
                this.img_DrvNat10 = ((System.Windows.Controls.Image)(target));

                break;
                case 235:
                this.img_DrvNat11 = ((System.Windows.Controls.Image)(target));

                break;
                case 236:
                this.img_DrvNat12 = ((System.Windows.Controls.Image)(target));

                break;
                case 237:
                this.img_DrvNat13 = ((System.Windows.Controls.Image)(target));

                break;
                case 238:
                this.img_DrvNat14 = ((System.Windows.Controls.Image)(target));

                break;
                case 239:
                this.img_DrvNat15 = ((System.Windows.Controls.Image)(target));

                break;
                case 240:
                this.img_DrvNat16 = ((System.Windows.Controls.Image)(target));

                break;
                case 241:
                this.img_DrvNat17 = ((System.Windows.Controls.Image)(target));

                break;
                case 242:
                this.img_DrvNat18 = ((System.Windows.Controls.Image)(target));

                break;
                case 243:
                this.img_DrvNat19 = ((System.Windows.Controls.Image)(target));

                break;
                case 244:
                this.img_DrvNat20 = ((System.Windows.Controls.Image)(target));

                break;
                case 245:
                this.img_DrvNat21 = ((System.Windows.Controls.Image)(target));

                break;
                case 246:
                this.img_DrvNat22 = ((System.Windows.Controls.Image)(target));

                break;
                case 247:
                this.rec_Drv1 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 248:
                this.rec_Drv2 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 249:
                this.rec_Drv3 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 250:
                this.rec_Drv4 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 251:
                this.rec_Drv5 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 252:
                this.rec_Drv6 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 253:
                this.rec_Drv7 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 254:
                this.rec_Drv8 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 255:
                this.rec_Drv9 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 256:
                this.rec_Drv10 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 257:
                this.rec_Drv11 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 258:
                this.rec_Drv12 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 259:
                this.rec_Drv13 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 260:
                this.rec_Drv14 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 261:
                this.rec_Drv15 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 262:
                this.rec_Drv16 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 263:
                this.rec_Drv17 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 264:
                this.rec_Drv18 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 265:
                this.rec_Drv19 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 266:
                this.rec_Drv20 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 267:
                this.rec_Drv21 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 268:
                this.rec_Drv22 = ((System.Windows.Shapes.Rectangle)(target));

                break;
                case 269:
                this.tb_DrvNam1 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam1.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 270:
                this.tb_DrvNamLong1 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong1.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 271:
                this.cmb_Drv1 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv1.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb1_racingHubUser_SelectionChanged);

                break;
                case 272:
                this.tb_DrvNam2 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam2.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 273:
                this.tb_DrvNamLong2 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong2.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 274:
                this.cmb_Drv2 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv2.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb2_racingHubUser_SelectionChanged);

                break;
                case 275:
                this.tb_DrvNam3 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam3.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 276:
                this.tb_DrvNamLong3 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong3.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 277:
                this.cmb_Drv3 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv3.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb3_racingHubUser_SelectionChanged);

                break;
                case 278:
                this.tb_DrvNam4 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam4.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 279:
                this.tb_DrvNamLong4 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong4.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 280:
                this.cmb_Drv4 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv4.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb4_racingHubUser_SelectionChanged);

                break;
                case 281:
                this.tb_DrvNam5 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam5.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 282:
                this.tb_DrvNamLong5 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong5.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong5.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 283:
                this.cmb_Drv5 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv5.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb5_racingHubUser_SelectionChanged);

                break;
                case 284:
                this.tb_DrvNam6 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam6.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 285:
                this.tb_DrvNamLong6 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong6.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong6.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 286:
                this.cmb_Drv6 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv6.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb6_racingHubUser_SelectionChanged);

                break;
                case 287:
                this.tb_DrvNam7 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam7.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 288:
                this.tb_DrvNamLong7 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong7.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong7.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 289:
                this.cmb_Drv7 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv7.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb7_racingHubUser_SelectionChanged);

                break;
                case 290:
                this.tb_DrvNam8 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam8.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 291:
                this.tb_DrvNamLong8 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong8.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong8.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 292:
                this.cmb_Drv8 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv8.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb8_racingHubUser_SelectionChanged);

                break;
                case 293:
                this.tb_DrvNam9 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam9.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 294:
                this.tb_DrvNamLong9 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong9.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong9.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 295:
                this.cmb_Drv9 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv9.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb9_racingHubUser_SelectionChanged);

                break;
                case 296:
                this.tb_DrvNam10 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam10.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 297:
                this.tb_DrvNamLong10 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong10.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong10.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 298:
                this.cmb_Drv10 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv10.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb10_racingHubUser_SelectionChanged);

                break;
                case 299:
                this.tb_DrvNam11 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam11.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 300:
                this.tb_DrvNamLong11 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong11.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong11.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 301:
                this.cmb_Drv11 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv11.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb11_racingHubUser_SelectionChanged);

                break;
                case 302:
                this.tb_DrvNam12 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam12.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 303:
                this.tb_DrvNamLong12 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong12.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong12.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 304:
                this.cmb_Drv12 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv12.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb12_racingHubUser_SelectionChanged);

                break;
                case 305:
                this.tb_DrvNam13 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam13.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 306:
                this.tb_DrvNamLong13 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong13.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong13.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 307:
                this.cmb_Drv13 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv13.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb13_racingHubUser_SelectionChanged);

                break;
                case 308:
                this.tb_DrvNam14 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam14.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 309:
                this.tb_DrvNamLong14 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong14.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong14.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 310:
                this.cmb_Drv14 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv14.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb14_racingHubUser_SelectionChanged);

                break;
                case 311:
                this.tb_DrvNam15 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam15.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 312:
                this.tb_DrvNamLong15 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong15.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong15.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 313:
                this.cmb_Drv15 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv15.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb15_racingHubUser_SelectionChanged);

                break;
                case 314:
                this.tb_DrvNam16 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam16.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 315:
                this.tb_DrvNamLong16 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong16.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong16.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 316:
                this.cmb_Drv16 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv16.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb16_racingHubUser_SelectionChanged);

                break;
                case 317:
                this.tb_DrvNam17 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam17.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 318:
                this.tb_DrvNamLong17 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong17.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong17.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 319:
                this.cmb_Drv17 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv17.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb17_racingHubUser_SelectionChanged);

                break;
                case 320:
                this.tb_DrvNam18 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam18.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 321:
                this.tb_DrvNamLong18 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong18.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong18.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 322:
                this.cmb_Drv18 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv18.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb18_racingHubUser_SelectionChanged);

                break;
                case 323:
                this.tb_DrvNam19 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam19.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 324:
                this.tb_DrvNamLong19 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong19.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong19.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 325:
                this.cmb_Drv19 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv19.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb19_racingHubUser_SelectionChanged);

                break;
                case 326:
                this.tb_DrvNam20 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam20.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 327:
                this.tb_DrvNamLong20 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong20.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong20.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 328:
                this.cmb_Drv20 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv20.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb20_racingHubUser_SelectionChanged);

                break;
                case 329:
                this.tb_DrvNam21 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam21.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 330:
                this.tb_DrvNamLong21 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong21.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong21.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 331:
                this.cmb_Drv21 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv21.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb21_racingHubUser_SelectionChanged);

                break;
                case 332:
                this.tb_DrvNam22 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNam22.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 333:
                this.tb_DrvNamLong22 = ((System.Windows.Controls.TextBox)(target));

                this.tb_DrvNamLong22.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_DrvNamLong_TextChanged);

                this.tb_DrvNamLong22.GotFocus += new System.Windows.RoutedEventHandler(this.tb_DrvNam_GotFocus);

                break;
                case 334:
                this.cmb_Drv22 = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_Drv22.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb22_racingHubUser_SelectionChanged);

                break;
                case 335:
                this.pChk_Rename = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_Rename.Unchecked += new System.Windows.RoutedEventHandler(this.PChk_Rename_Unchecked);

                this.pChk_Rename.Checked += new System.Windows.RoutedEventHandler(this.PChk_Rename_Checked);

                break;
                case 336:
                this.lb_MultiNameFilter = ((System.Windows.Controls.Label)(target));

                break;
                case 337:
                this.lb_MultiNameCreator = ((System.Windows.Controls.Label)(target));

                break;
                case 338:
                this.lb_duplicateDrivers = ((System.Windows.Controls.Label)(target));

                break;
                case 339:
                this.tb_pMultiPlayerNameFilter = ((System.Windows.Controls.TextBox)(target));

                this.tb_pMultiPlayerNameFilter.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pMultiPlayerNameFilter_TextChanged);

                break;
                case 340:
                this.tb_pMultiPlayerCreator = ((System.Windows.Controls.TextBox)(target));

                this.tb_pMultiPlayerCreator.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.tb_pMultiPlayerNameCreator_TextChanged);

                break;
                case 341:
                this.btn_MultiExample = ((System.Windows.Controls.Button)(target));

                this.btn_MultiExample.Click += new System.Windows.RoutedEventHandler(this.Button_ExampleClick);

                break;
                case 342:
                this.btn_MultiUploadCSV = ((System.Windows.Controls.Button)(target));

                this.btn_MultiUploadCSV.Click += new System.Windows.RoutedEventHandler(this.Button_UploadMultiCSV);

                break;
                case 343:
                this.btn_MultiUpload = ((System.Windows.Controls.Button)(target));

                this.btn_MultiUpload.Click += new System.Windows.RoutedEventHandler(this.Button_UploadMulti);

                break;
                case 344:
                this.pChk_FetchAutomatic = ((System.Windows.Controls.CheckBox)(target));

                this.pChk_FetchAutomatic.Unchecked += new System.Windows.RoutedEventHandler(this.PChk_AutoRename_Unchecked);

                this.pChk_FetchAutomatic.Checked += new System.Windows.RoutedEventHandler(this.PChk_AutoRename_Checked);

                break;
                case 345:
                this.tb_sessionID = ((System.Windows.Controls.TextBox)(target));

                this.tb_sessionID.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.Tb_sessionID_TextChanged);

                this.tb_sessionID.PreviewTextInput += new System.Windows.Input.TextCompositionEventHandler(this.tb_sessionID_PreviewTextInput);

                break;
                case 346:
                this.lb_OwnSessionId = ((System.Windows.Controls.Label)(target));

                break;
                case 347:
                this.bt_SaveSessionId = ((System.Windows.Controls.Button)(target));

                this.bt_SaveSessionId.Click += new System.Windows.RoutedEventHandler(this.bt_SaveSessionId_Click);

                break;
                case 348:
                this.LED_SERVER = ((System.Windows.Shapes.Ellipse)(target));

                break;
                case 349:
                this.cmb_MultiPlayerSessionID = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_MultiPlayerSessionID.Loaded += new System.Windows.RoutedEventHandler(this.cmb_MultiPlayerSessionID_Loaded);

                this.cmb_MultiPlayerSessionID.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmb_MultiPlayerSessionID_SelectionChanged);

                break;
                case 350:
                this.BtnOptionsUpdate = ((System.Windows.Controls.TabItem)(target));

                this.BtnOptionsUpdate.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.BtnOptionsUpdate_PreviewMouseDown);

                break;
                case 351:
                this.btn_Update = ((System.Windows.Controls.Button)(target));

                this.btn_Update.Click += new System.Windows.RoutedEventHandler(this.BtnUpdateClick);

                break;
                case 352:
                this.lb_version = ((System.Windows.Controls.Label)(target));

                break;
                case 353:
                this.lb_versionWeb = ((System.Windows.Controls.Label)(target));

                break;
                case 354:
                this.LbUpdataProgress = ((System.Windows.Controls.Label)(target));

                break;
                case 355:
                this.prg_update = ((System.Windows.Controls.ProgressBar)(target));

                break;
                case 356:
                this.lb_changelog = ((System.Windows.Controls.ListBox)(target));

                break;
                case 357:
                this.cmb_teamTelemetryVersion = ((System.Windows.Controls.ComboBox)(target));

                this.cmb_teamTelemetryVersion.Loaded += new System.Windows.RoutedEventHandler(this.cmb_teamTelemetryVersion_Loaded);

                break;
                case 358:
                this.BtnOptionsAbout = ((System.Windows.Controls.TabItem)(target));

                break;
                case 359:
                this.bt_bug = ((System.Windows.Controls.Button)(target));

                this.bt_bug.Click += new System.Windows.RoutedEventHandler(this.Bt_bug_Click);

                break;
                case 360:
                this.lb_about = ((System.Windows.Controls.ListBox)(target));

                break;
                case 361:
                this.BtnOptionsDebug = ((System.Windows.Controls.TabItem)(target));

                break;
                case 362:
                this.lb_MemUsage = ((System.Windows.Controls.Label)(target));

                break;
                case 363:
                this.lb_pDatabase = ((System.Windows.Controls.Label)(target));

                break;
                case 364:
                this.lb_sessionIdName = ((System.Windows.Controls.Label)(target));

                break;
                case 365:
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItem_SessionId_Copy_Click);

                break;
                case 366:
                this.lb_debugLog = ((System.Windows.Controls.ListBox)(target));

                this.lb_debugLog.Loaded += new System.Windows.RoutedEventHandler(this.lb_debugLog_Loaded);

                break;
                case 367:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Button_Refresh_Click);

                break;
                case 368:
                this.txtSessionIdName = ((System.Windows.Controls.TextBox)(target));

                this.txtSessionIdName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.TextBox_TextChanged);

                break;
                default:
                this._contentLoaded = true;
                break;
            }
        }
    }
}
