/*
 * A WPF window whose checkboxes and combo boxes drive the columns and the query of the grid window
 * reachable as MainWindow.windowDatabase. Each checkbox pair shows or collapses one fixed column
 * index of lst_database. Each combo box is filled on Loaded with "All" first and index 0 selected.
 * On a new choice the handler writes a SearchX flag and a SearchXValue on windowDatabase, then
 * calls BuildSql and SQL_Abfrage in that order, so the new filter state is in place before the
 * rebuild. Closing is cancelled and the window is hidden instead, so the same instance and its
 * filter choices stay alive.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for database_select.xaml
    /// </summary>
    public partial class Database_Select : Window
    {
        /// <summary>
        /// Maps a row index of MainWindow.trackInformation to that row's column 6 text, only for
        /// rows whose column 5 is "1"; filled by ComboBox_Loaded and used to turn a chosen name
        /// back into its row index.
        /// </summary>
        Dictionary<int, string> trackDict = new Dictionary<int, string>();
        /// <summary>
        /// Holds the same row indices as trackDict, but paired with MainWindow.mTrack[i] for that
        /// row.
        /// </summary>
        Dictionary<int, string> trackDictOld = new Dictionary<int, string>();

        /// <summary>
        /// Keeps the window above others and at a fixed size.
        /// </summary>
        public Database_Select()
        {
            InitializeComponent();
            Topmost = true;
            ResizeMode = ResizeMode.NoResize;
        }

        /// <summary>
        /// Each Checked/Unchecked pair writes to a hard-coded column index of lst_database: Date 0,
        /// Time 1, Track 2, Weather 4, Session 5, LapTime 6, Valid 10, Favorite 11, Tyre 12, Car
        /// 14, FuelMix 18, File 27. If the grid's columns are reordered, these indices must move
        /// with them, and an index past the column count throws.
        /// </summary>
        private void CheckBox_Date_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[0].Visibility = Visibility.Visible;
        }

        private void CheckBox_Date_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[0].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_Time_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[1].Visibility = Visibility.Visible;
        }

        private void CheckBox_Time_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[1].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_Track_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[2].Visibility = Visibility.Visible;
        }

        private void CheckBox_Track_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[2].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_Session_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[5].Visibility = Visibility.Visible;
        }

        private void CheckBox_Session_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[5].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_LapTime_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[6].Visibility = Visibility.Visible;
        }

        private void CheckBox_LapTime_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[6].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_File_Checked(object sender, RoutedEventArgs e)
        {
            // Column 27 is the highest index any handler here touches, so the grid needs at least
            // 28 columns.
            MainWindow.windowDatabase.lst_database.Columns[27].Visibility = Visibility.Visible;
        }

        private void CheckBox_File_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[27].Visibility = Visibility.Collapsed;
        }
        private void CheckBox_Valid_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[10].Visibility = Visibility.Visible;
        }

        private void CheckBox_Valid_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[10].Visibility = Visibility.Collapsed;
        }


        private void CheckBox_Favorite_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[11].Visibility = Visibility.Visible;
        }

        private void CheckBox_Favorite_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[11].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_Car_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[14].Visibility = Visibility.Visible;
        }

        private void CheckBox_Car_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[14].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_Tyre_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[12].Visibility = Visibility.Visible;
        }

        private void CheckBox_Tyre_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[12].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_FuelMix_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[18].Visibility = Visibility.Visible;
        }

        private void CheckBox_FuelMix_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[18].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_Weather_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[4].Visibility = Visibility.Visible;
        }

        private void CheckBox_Weather_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.lst_database.Columns[4].Visibility = Visibility.Collapsed;
        }

        private void CheckBox_BestQR_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void CheckBox_BestQR_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds the track list in two passes: first it records every enabled row, then it
        /// collects their names, sorts them alphabetically and puts "All" in front. For example,
        /// enabled rows 4 "B" and 1 "A" give ["All", "A", "B"]. Dictionary.Add throws on a key that
        /// is already present, so this expects both dictionaries to be empty on entry.
        /// </summary>
        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            int count = MainWindow.trackInformation.GetLength(0);

            for (int i = 0; i < count; i++)
            {
                if (MainWindow.trackInformation[i, 5] == "1")
                {
                    trackDict.Add(i, MainWindow.trackInformation[i, 6]);
                    trackDictOld.Add(i, MainWindow.mTrack[i]);
                }
            }

            // Walking 0..count-1 and checking ContainsKey keeps only the enabled rows; the order
            // is then discarded by Sort.
            List<string> tracks = new List<string>();
            for (int i = 0; i < count; i++)
            {
                if (trackDict.ContainsKey(i))
                {
                    tracks.Add(trackDict[i]);
                }
            }
            tracks.Sort();
            tracks.Insert(0, "All");

            if (sender is ComboBox comboBox)
            {
                comboBox.ItemsSource = tracks;
                // Setting SelectedIndex raises SelectionChanged when a handler is attached, so
                // loading the list can also trigger a query rebuild.
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// "All" turns the track filter off. Any other name is looked up in trackDict by value to
        /// recover its row index, and column 6 of that row becomes the filter value. If two rows
        /// share a name, the first matching entry is used.
        /// </summary>
        private void ComboBoxTrack_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                string selectedItem = comboBox.SelectedItem as string;

                if (selectedItem == "All")
                {
                    MainWindow.windowDatabase.SearchTrack = false;
                }
                else
                {
                    var matchingTrack = trackDict.FirstOrDefault(x => x.Value == selectedItem);

                    MainWindow.windowDatabase.SearchTrack = true;
                    // trackDict values come from this same column 6, so for a selected name "X"
                    // stored under key 3 this yields trackInformation[3,6], which is "X" again.
                    MainWindow.windowDatabase.SearchTrackValue = MainWindow.trackInformation[matchingTrack.Key,6];
                }


            }
            // The rebuild and query run even when sender is not a ComboBox, using whatever filter
            // state is already set.
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }
        /// <summary>
        /// These labels must match the strings compared in cmb_Tyre_SelectionChanged exactly; "All"
        /// at index 0 is the one that clears the filter.
        /// </summary>
        public static string[] mDatabaseTyre = { "All", "Soft", "Medium", "Hard", "Inter", "Wet" , "SuperSoft"};
               
        /// <summary>
        /// Maps each tyre label to a ready-made condition string on TyreType, some matching one
        /// value and some several joined by OR. A label that matches no branch still sets
        /// SearchTyre to true but leaves SearchTyreValue as it was.
        /// </summary>
        private void cmb_Tyre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                string selectedItem = comboBox.SelectedItem as string;

                if (selectedItem == "All")
                {
                    MainWindow.windowDatabase.SearchTyre = false;
                }
                else
                {
                    MainWindow.windowDatabase.SearchTyre = true;

                    if (selectedItem == "Soft")
                    {
                        MainWindow.windowDatabase.SearchTyreValue = "TyreType = '16' OR TyreType = '20'";
                    }
                    else if (selectedItem == "Medium")
                    {
                        MainWindow.windowDatabase.SearchTyreValue = "TyreType = '17' OR TyreType = '21'";
                    }
                    else if (selectedItem == "Hard")
                    {
                        MainWindow.windowDatabase.SearchTyreValue = "TyreType = '18' OR TyreType = '22'";
                    }
                    else if (selectedItem == "Inter")
                    {
                        MainWindow.windowDatabase.SearchTyreValue = "TyreType = '7'";
                    }
                    else if (selectedItem == "Wet")
                    {
                        MainWindow.windowDatabase.SearchTyreValue = "TyreType = '8' OR TyreType = '15'";
                    }
                    else if (selectedItem == "SuperSoft")
                    {
                        MainWindow.windowDatabase.SearchTyreValue = "TyreType = '19'";
                    }
                    
                }
            }
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }

        private void cmb_Tyre_Loaded(object sender, RoutedEventArgs e)
        {
            // A fresh list is built from the static array, so the combo box never holds the array
            // itself.
            List<string> track = new List<string>(mDatabaseTyre);

            if (sender is ComboBox comboBox)
            {
                comboBox.ItemsSource = track;
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Session labels must match the strings tested in cmb_Session_SelectionChanged. "Practice"
        /// and "Qualifying" are group entries that cover the individual sessions listed after each
        /// of them.
        /// </summary>
        public static string[] mDatabaseSession = { "All", "Practice", "P1", "P2", "P3", "Short P" , "Qualifying", "Q1", "Q2", "Q3", "Short Q", "OSQ", "Race", "Time Trial" };

        private void cmb_Session_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> track = new List<string>(mDatabaseSession);

            if (sender is ComboBox comboBox)
            {
                comboBox.ItemsSource = track;
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Each label sets SearchSessionValue to a condition on SessionType. The tests are separate
        /// ifs rather than else-if, so at most one matches because the labels are distinct. Group
        /// labels produce parenthesised OR lists, for example "Practice" covers '1' to '4', and
        /// "Race" produces a range from '10' to '17'.
        /// </summary>
        private void cmb_Session_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                string selectedItem = comboBox.SelectedItem as string;

                if (selectedItem == "All")
                {
                    MainWindow.windowDatabase.SearchSession = false;
                }
                else
                {
                    MainWindow.windowDatabase.SearchSession = true;

                    if (selectedItem == "Practice")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "(SessionType = '1' OR SessionType = '2' OR SessionType = '3' OR SessionType = '4')";
                    }
                    if (selectedItem == "P1")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '1'";
                    }
                    if (selectedItem == "P2")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '2'";
                    }
                    if (selectedItem == "P3")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '3'";
                    }
                    if (selectedItem == "Short P")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '4'";
                    }
                    if (selectedItem == "Qualifying")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "(SessionType = '5' OR SessionType = '6' OR SessionType = '7' OR SessionType = '8' OR SessionType = '9')";
                    }
                    if (selectedItem == "Q1")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '5'";
                    }
                    if (selectedItem == "Q2")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '6'";
                    }
                    if (selectedItem == "Q3")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '7'";
                    }
                    if (selectedItem == "Short Q")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '8'";
                    }


                    if (selectedItem == "OSQ")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '9'";
                    }
                    if (selectedItem == "Race")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType >= '10' AND SessionType <= '17'";
                    }
                    if (selectedItem == "Time Trial")
                    {
                        MainWindow.windowDatabase.SearchSessionValue = "SessionType = '18'";
                    }
                }
            }
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();

        }

        /// <summary>
        /// Produces the list ["All", "False", "True"]: the two values are added first and "All" is
        /// inserted in front.
        /// </summary>
        private void cmb_Valid_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> track = new List<string>();
            track.Add("False");
            track.Add("True");
            track.Insert(0, "All");


            if (sender is ComboBox comboBox)
            {
                comboBox.ItemsSource = track;
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// "False" stores "1" and "True" stores "0" in SearchValidValue, and SearchValid tells
        /// BuildSql whether to use it at all.
        /// </summary>
        private void cmb_Valid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                string selectedItem = comboBox.SelectedItem as string;

                if (selectedItem == "All")
                {
                    MainWindow.windowDatabase.SearchValid = false;
                }
                else
                {
                    MainWindow.windowDatabase.SearchValid = true;

                    if (selectedItem == "False")
                    {
                        MainWindow.windowDatabase.SearchValidValue = "1";
                    }
                    if (selectedItem == "True")
                    {
                        MainWindow.windowDatabase.SearchValidValue = "0";
                    }
                }
            }

            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }

        /// <summary>
        /// The selected text is passed on unchanged as the filter value.
        /// </summary>
        private void cmb_Favorite_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                string selectedItem = comboBox.SelectedItem as string;

                if (selectedItem == "All")
                {
                    MainWindow.windowDatabase.SearchFavorite = false;
                }
                else
                {
                    MainWindow.windowDatabase.SearchFavorite = true;
                    MainWindow.windowDatabase.SearchFavoriteValue = selectedItem;
                }

            }
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }

        /// <summary>
        /// Offers every entry of MainWindow.mF1Car, copied into a new list with "All" in front, so
        /// the source array is left unchanged.
        /// </summary>
        private void cmb_Car_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> track = new List<string>(MainWindow.mF1Car);
            track.Insert(0, "All");

            if (sender is ComboBox comboBox)
            {
                comboBox.ItemsSource = track;
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// As with favourites, the chosen display string itself becomes SearchCarValue.
        /// </summary>
        private void cmb_Car_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                string selectedItem = comboBox.SelectedItem as string;

                if (selectedItem == "All")
                {
                    MainWindow.windowDatabase.SearchCar = false;
                }
                else
                {
                    MainWindow.windowDatabase.SearchCar = true;
                    MainWindow.windowDatabase.SearchCarValue = selectedItem;
                }
            }
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }

        /// <summary>
        /// Same pattern as the car list, built from MainWindow.mFuelMix.
        /// </summary>
        private void cmb_FuelMix_Loaded(object sender, RoutedEventArgs e)
        {
            List<string> track = new List<string>(MainWindow.mFuelMix);
            track.Insert(0, "All");

            if (sender is ComboBox comboBox)
            {
                comboBox.ItemsSource = track;
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The chosen fuel mix label is stored as-is in SearchFuelMixValue.
        /// </summary>
        private void cmb_FuelMix_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                string selectedItem = comboBox.SelectedItem as string;

                if (selectedItem == "All")
                {
                    MainWindow.windowDatabase.SearchFuelMix = false;
                }
                else
                {
                    MainWindow.windowDatabase.SearchFuelMix = true;
                    MainWindow.windowDatabase.SearchFuelMixValue = selectedItem;
                }
            }
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }

        /// <summary>
        /// Checking each box raises its Checked handler when one is wired, so every listed column
        /// starts visible. BestQR is not set here, and its handlers change nothing.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ChkbDate.IsChecked = true;
            ChkbTime.IsChecked = true;
            ChkbSession.IsChecked = true;
            ChkbFavorite.IsChecked = true;
            ChkbFile.IsChecked = true;
            ChkbFuelMix.IsChecked = true;
            ChkbLapTime.IsChecked = true;
            ChkbTrack.IsChecked = true;
            ChkbTyre.IsChecked = true;
            ChkbValid.IsChecked = true;
            ChkbCar.IsChecked = true;
            ChkbWeather.IsChecked = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
        }       

        /// <summary>
        /// Cancelling the close keeps this instance and its selections alive, so it can be shown
        /// again later.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel the event to prevent the window from being closed
            e.Cancel = true;
            // Instead of closing, we'll just hide the window
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Turns the chosen date into a "yyyyMMdd" string and appends "0000", giving a
        /// twelve-character lower bound at the start of that day. Clearing the date only changes
        /// the text: SearchDateMin and its value stay as they were and no query runs.
        /// </summary>
        private void DatePickerMin_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DatePickerMin.SelectedDate != null)
            {
                // Text is overwritten with a label showing the short date form.
                DatePickerMin.Text = $"Selected Date: {DatePickerMin.SelectedDate.Value.ToShortDateString()}";
                string MinDate = DatePickerMin.SelectedDate.Value.ToString("yyyyMMdd");
                MainWindow.windowDatabase.SearchDateMin = true;
                MainWindow.windowDatabase.SearchDateMinValue = MinDate + "0000";
                MainWindow.windowDatabase.BuildSql();
                MainWindow.windowDatabase.SQL_Abfrage();
            }
            else
            {
                DatePickerMin.Text = "Please select a date.";
            }
        }

        /// <summary>
        /// Mirrors the minimum picker, but appends "2359" so the upper bound covers the whole
        /// chosen day. Clearing the picker likewise leaves the previous maximum in force.
        /// </summary>
        private void DatePickerMax_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DatePickerMax.SelectedDate != null)
            {
                DatePickerMax.Text = $"Selected Date: {DatePickerMax.SelectedDate.Value.ToShortDateString()}";
                string MinDate = DatePickerMax.SelectedDate.Value.ToString("yyyyMMdd");
                MainWindow.windowDatabase.SearchDateMax = true;
                MainWindow.windowDatabase.SearchDateMaxValue = MinDate + "2359";
                MainWindow.windowDatabase.BuildSql();
                MainWindow.windowDatabase.SQL_Abfrage();
            }
            else
            {
                DatePickerMax.Text = "Please select a date.";
            }
        }
    }
}
