/*
 * Browses and manages the local lap database in a WPF window. SQL_Abfrage runs the SELECT text in
 * TbSqlQuery on the SQLite connection and command held as static members of MainWindow, turns each
 * row into a DataBaseCollection with formatted times and looked-up labels, and binds the results
 * to lst_database. BuildSql writes that SELECT from the public Search flag and value pairs, which
 * callers such as the BestQR checkbox handlers set before calling BuildSql and then SQL_Abfrage.
 * Selecting rows mirrors them into lstbox_database, and the context-menu and double-click handlers
 * act on those items: they delete rows and compressed files, toggle Favorite, or load a
 * measurement into MainWindow.windowTab. The upload button takes each track's fastest lap with
 * Valid equal to 0 in three SessionType ranges, rewrites the user's rows in the remote MySQL
 * Laptimes table through InsertLaptime, and sets BestQR on those laps locally.
 */
using MahApps.Metro.IconPacks;
using MaterialDesignThemes.Wpf;
using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TeamTelemetry_F1_2023;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections.ObjectModel;
using MathNet.Numerics.Statistics;
using System.Globalization;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaktionslogik für Database.xaml
    /// </summary>
    public partial class Database : Window
    {

        /// <summary>
        /// File names of every item shown or double-clicked are appended here, so entries pile up
        /// across calls within this class. Being static, the list is shared by all instances.
        /// </summary>
        public static List<string> ListOfFiles = new List<string>();
        /// <summary>
        /// Rebuilt on every SQL_Abfrage call and bound to lst_database. It is static, so the newest
        /// query's rows are what any instance sees.
        /// </summary>
        public static ObservableCollection<DataBaseCollection> DatabaseData;
        /// <summary>
        /// Created once when the type is initialized, so there is a single selection window per
        /// process. It is shown by Button_Click_2 and closed whenever this window closes or hides.
        /// </summary>
        public static Database_Select DatabaseSelect = new Database_Select();

        /// <summary>
        /// Assigned en-US in SQL_Abfrage. The upload handler formats with it too; if SQL_Abfrage
        /// has not run yet the field is null, and ToString then uses the current culture.
        /// </summary>
        System.Globalization.CultureInfo _culture;

        /// <summary>
        /// No-op delegate. Invoking it synchronously at Background priority makes the dispatcher
        /// first process queued work of higher priority, such as rendering, so the progress bar
        /// repaints while the upload loop blocks the UI thread.
        /// </summary>
        private Action _emptyDelegate = () => { };

        // SQL-Query
        public int Search;
        /// <summary>
        /// Each filter below is a bool flag plus a value string. BuildSql reads a value only when
        /// its flag is true; Tyre and Session values are inserted as ready-made SQL conditions,
        /// while the others are quoted and compared to one column.
        /// </summary>
        public string SearchTrackValue = "";
        /// <summary>
        /// Min and max date filters add Date &gt;= and Date &lt;= clauses with the quoted value
        /// strings SearchDateMinValue and SearchDateMaxValue.
        /// </summary>
        public bool SearchDateMin;
        public bool SearchDateMax;
        public bool SearchTrack;
        public string SearchTyreValue = "";
        public bool SearchTyre;
        public string SearchSessionValue = "";
        public bool SearchSession;
        public string SearchValidValue = "";
        public bool SearchValid;
        public string SearchFavoriteValue = "";
        public bool SearchFavorite;
        public string SearchCarValue = "";
        public bool SearchCar;
        public string SearchFuelMixValue = "";
        public bool SearchFuelMix;
        public string SearchBestQrValue = "";
        public bool SearchBestQr;
        public string SearchDateMinValue = "";
        public string SearchDateMaxValue = "";


        public Database()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Runs whatever SQL is in TbSqlQuery and replaces DatabaseData with the rows it returns.
        /// Column indices are read by position: 0 is never read, 1–28 feed the grid, 30 selects the
        /// era label, 32 and 33 the weekend and season ids, and 47 the lap number. The query must
        /// therefore return full rows (SELECT *); a narrower column list throws and ends up in the
        /// catch. The shared connection is closed in finally on every path.
        /// </summary>
        public void SQL_Abfrage()
        {
            // en-US keeps a dot as the decimal separator whatever the system locale is. For
            // example, 1.5 stays "1.5" rather than "1,5".
            _culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");

            // Declared outside the try so the catch can put the last date string it read into the
            // debug text.
            var myDate = "";

            try
            {
                // Opens the shared connection and replaces MainWindow.sqlite_cmd and
                // sqlite_datareader. Any other code holding those static members now works with
                // this window's command and reader.
                MainWindow.Datenbank_Laden();

                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                // The text box is the single source of the query. It holds either what BuildSql
                // wrote or whatever the user typed.
                MainWindow.sqlite_cmd.CommandText = TbSqlQuery.Text;
                Console.WriteLine(MainWindow.sqlite_cmd.CommandText);

                MainWindow.sqlite_cmd.ExecuteNonQuery();

                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                Console.WriteLine("Database contains {0} fields.", MainWindow.sqlite_datareader.FieldCount);

                

                // The collection is bound to the grid before it is cleared and filled, so rows
                // appear as they are added. If a row fails midway, the rows read before it stay
                // visible while the count label keeps its old text.
                DatabaseData = new ObservableCollection<DataBaseCollection>()
                    {
                        new DataBaseCollection() { Date = "25.12.2018", Time = "20:15:12",  Track = "Melbourne"},                    
                    };
                lst_database.ItemsSource = DatabaseData;
                DatabaseData.Clear();
                
                while (MainWindow.sqlite_datareader.Read())
                {
                    // Date and time come from columns 1 and 2 as raw strings and are reshaped into
                    // display text further down.
                    myDate = MainWindow.sqlite_datareader.GetString(1);
                    var t = MainWindow.sqlite_datareader.GetString(2);
                    string track1 = MainWindow.sqlite_datareader.GetString(3);
                    Int16 weather = MainWindow.sqlite_datareader.GetInt16(4);
                    Int16 sessionValue = MainWindow.sqlite_datareader.GetInt16(5);

                    var lTime = MainWindow.sqlite_datareader.GetDouble(6);
                    
                    // The culture strings for the lap and sector times are replaced by the
                    // timeFormat results below, so only the raw doubles lTime and time1–3 matter
                    // here.
                    var lapTime = lTime.ToString(_culture);
                    var time1 = MainWindow.sqlite_datareader.GetDouble(7);
                    var s1 = time1.ToString(_culture);
                    var time2 = MainWindow.sqlite_datareader.GetDouble(8);
                    var s2 = time2.ToString(_culture);
                    var time3 = MainWindow.sqlite_datareader.GetDouble(9);
                    var s3 = time3.ToString(_culture);
                    var file = MainWindow.sqlite_datareader.GetString(10);
            
                    string valid = MainWindow.sqlite_datareader.GetString(11);
                    string fav = MainWindow.sqlite_datareader.GetString(12);

                    var starColor = new SolidColorBrush();
                    
                    // Only the exact text "True" counts as favorite. Any other value gets the
                    // "WeatherSunny" text with a transparent brush, so its icon draws invisibly
                    // rather than being removed.
                    if (fav == "True") { fav = "Star"; starColor = Brushes.Black; }
                    else { fav = "WeatherSunny"; starColor = Brushes.Transparent; }
                    
                    var tyre = MainWindow.sqlite_datareader.GetInt16(13);

                    // Column 30 indexes MainWindow.mSessionEra. An out-of-range value throws and
                    // stops the load at this row.
                    int era = MainWindow.sqlite_datareader.GetInt16(30);


                    double fuel1 = MainWindow.sqlite_datareader.GetDouble(14);
                    // With "##.##" both digits before the point are optional. 12.345 becomes
                    // "12.35", but 0 becomes an empty string.
                    var fuel = fuel1.ToString("##.##", _culture);
                    var car = MainWindow.sqlite_datareader.GetString(15);

                    var DRS1_d = MainWindow.sqlite_datareader.GetDouble(16);
                    var DRS2_d = MainWindow.sqlite_datareader.GetDouble(17);
                    var DRS3_d = MainWindow.sqlite_datareader.GetDouble(18);

                    // With "0.##" one integer digit is kept. 3.456 becomes "3.46" and 0 becomes
                    // "0".
                    var DRS1 = DRS1_d.ToString("0.##",_culture);
                    var DRS2 = DRS2_d.ToString("0.##", _culture);
                    var DRS3 = DRS3_d.ToString("0.##", _culture);
                    var FuelMix = MainWindow.sqlite_datareader.GetString(19);
                    var Engine = MainWindow.sqlite_datareader.GetString(20);
                    // Empty Engine text is shown as "0", and top speed below gets the same
                    // treatment.
                    if (Engine == "") { Engine = "0"; }
                    var SetupName = MainWindow.sqlite_datareader.GetString(21);
                    var KPI_FL = MainWindow.sqlite_datareader.GetDouble(22).ToString("0.##", _culture);
                    var KPI_C = MainWindow.sqlite_datareader.GetDouble(23).ToString("0.##", _culture);
                    var KPI_S = MainWindow.sqlite_datareader.GetDouble(24).ToString("0.##", _culture);
                    var topSpeed = MainWindow.sqlite_datareader.GetString(25);
                    if (topSpeed == "") { topSpeed = "0"; }
                    var FuelCons = MainWindow.sqlite_datareader.GetDouble(26).ToString("0.##", _culture);
                    var TyreCons = MainWindow.sqlite_datareader.GetDouble(27).ToString("0.##", _culture);
                    var BestQR = MainWindow.sqlite_datareader.GetString(28);

                    // The lap number is read from column 47, well after the other fields. Weekend
                    // and season ids come from columns 32 and 33.
                    var lap = MainWindow.sqlite_datareader.GetInt64(47);
                    var weekendId = MainWindow.sqlite_datareader.GetInt64(32);
                    var seasonId = MainWindow.sqlite_datareader.GetInt64(33);

                    // Lap time uses timeFormat and the sectors use timeFormatS. These overwrite
                    // the culture-formatted strings built above.
                    lapTime = MainWindow.timeFormat(lTime);
                    s1 = MainWindow.timeFormatS(time1);
                    s2 = MainWindow.timeFormatS(time2);
                    s3 = MainWindow.timeFormatS(time3);

                
                    // The full stored path is kept as LongFile, and only the part after the last
                    // backslash is shown as File. For example, a\b\lap.csv displays as lap.csv.
                    // Split always returns at least one element.
                    var myFile = file;
                    var files = file.Split('\\');
                    if (files != null && files.Length > 0)
                        file = files[files.Length - 1];

                    var myDay = "";

                    // myDay keeps characters 0–3. At length 12, Remove(4, 8) drops everything
                    // after them. Otherwise Remove(4, 4) drops only characters 4–7, so a string
                    // longer than 8 keeps its tail in myDay. A string shorter than 8 makes Remove
                    // throw, and the catch reports it.
                    if (myDate.Length == 12)
                    {
                        myDay = myDate.Remove(4, 8);
                    }
                    else
                    { 
                        myDay = myDate.Remove(4, 4);
                    }
                    
                    // Characters 4–5 and 6–7 become the next two hyphen-separated parts.
                    var myMonth = myDate.Substring(4, 2);
                    var myYear = myDate.Substring(6, 2);
                    // The time string's first four characters become HH:MM; for example, "1405"
                    // becomes "14:05". The final Date reads first-part-month-year-time.
                    var myTime1 = t.Substring(0, 2);
                    var myTime2 = t.Substring(2, 2);
                    t = myTime1 + ":" + myTime2;
                    myDate = myDay + "-" + myMonth + "-" + myYear + "-" + t;
                    
                    // Weather is looked up in a two-dimensional table by weather code and the
                    // language setting MainWindow.pLanguage. Session, era and tyre are looked up
                    // by code in one-dimensional tables. Any code outside a table's range throws
                    // and aborts the rest of the load.
                    DatabaseData.Add(new DataBaseCollection()
                    { Date = myDate, 
                        Time = t, 
                        Track = track1, 
                        Weather = MainWindow.langOptionsGeneralmWeather[weather, MainWindow.pLanguage],
                        Session = MainWindow.mSession3[sessionValue],
                        Formula = MainWindow.mSessionEra[era],
                        LapTime = lapTime, 
                        S1 = s1, 
                        S2 = s2, 
                        S3 = s3, 
                        File = file,
                        LongFile = myFile,
                        Valid = valid, 
                        Favorite = fav,
                        FavColor = starColor,
                        Tyre = MainWindow.mTyre[tyre],
                        Fuel = fuel,
                        Car = car,
                        DRS1 = DRS1,
                        DRS2 = DRS2,
                        DRS3 = DRS3,
                        FuelMix = FuelMix,
                        Engine = Engine,
                        SetupName = SetupName,
                        KPI_FL = KPI_FL,
                        KPI_C = KPI_C,
                        KPI_S = KPI_S,
                        TopSpeed = topSpeed,
                        FuelCons = FuelCons,
                        TyreCons = TyreCons,
                        BestQR = BestQR,
                        Lap = lap.ToString(),
                        SeasonId = seasonId,
                        WeekendId = weekendId
                });

                }

                // The count label is only updated when every row was read without an exception.
                MainWindow.sqlite_datareader.Close();

                LbNumData.Content = DatabaseData.Count.ToString() + " datasets found.";

            }
            catch (Exception exp)
            {
                // Any failure, from opening to parsing, is reported in a dialog and in the debug
                // log. The log entry includes the last raw date string, which helps to find the
                // row that broke.
                MessageBox.Show("No data or database found here. Reason: " + exp.Message, "TeamTelemetry");
                MainWindow.SimpleDebugText("No data or database found here. Reason: " + exp.Message + "(" + myDate +")");
            }
             finally
            {
                    // Runs on success and failure alike. Callers that issue commands after
                    // SQL_Abfrage must open the connection again, which Mark and Unmark check for.
                    MainWindow.sqlite_conn.Close();

            }
        }



        /// <summary>
        /// Collapses the window instead of closing it, so the static data and this instance stay
        /// alive for reuse.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the window and also closes the shared selection window.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;

            if (DatabaseSelect != null)
            {
                DatabaseSelect.Close();
            }


        }
        /// <summary>
        /// Cancelling the close keeps the window object alive so it can be shown again. Hidden
        /// still reserves layout space, unlike the Collapsed used elsewhere. The selection window
        /// is closed each time.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Visibility = Visibility.Hidden;

            if (DatabaseSelect != null)
            {
                DatabaseSelect.Close();
            }
        }

        /// <summary>
        /// Runs the text box query as it stands, without rebuilding it from the search fields.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            SQL_Abfrage();
        }

        /// <summary>
        /// Works on the rows mirrored into lstbox_database, which are the current grid selection.
        /// One try wraps the whole loop, so a failure stops at that item and the items before it
        /// stay deleted. The list is refreshed afterwards even if the user answered No.
        /// </summary>
        private void MenuItem_Delete(object sender, RoutedEventArgs e)
        {
            string path = "";

            if (MessageBox.Show("Do you really want to delete these items?",
                "Question",
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                try
                {
                    MainWindow.Datenbank_Laden();

                    foreach (DataBaseCollection item in lstbox_database.Items)
                    {
                        // The path is built from the measurement folder and the displayed file
                        // name, and it is used only for the file deletion below.
                        path = System.IO.Path.Combine(MainWindow.pathMeasString, item.File);

                        MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                        Console.WriteLine("delete from Database where File like '%" + item.File + "'");
                        // LIKE with a leading % matches every stored File value that ends with the
                        // short name. This covers the full paths kept in the column, but it also
                        // removes other rows whose path ends with the same text.
                        MainWindow.sqlite_cmd.CommandText = "delete from Database where File like @file";
                        MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", "%" + item.File);

                        MainWindow.sqlite_cmd.ExecuteNonQuery();

                        // Stored measurements are the gzip versions, so lap.csv maps to lap.csv.gz
                        // on disk. A missing file is skipped without an error.
                        path = path.Replace(".csv", ".csv.gz");

                        if (System.IO.File.Exists(path) == true)
                        {
                            System.IO.File.Delete(path);
                        }


                    }

                }

                catch (Exception exp)
                {
                    MessageBox.Show("Can't delete item. Reason: " + exp.Message, "Team Telemetry");
                }
            }
            // Rebuilds the grid, which drops the removed rows and clears the selection that drove
            // the loop.
            SQL_Abfrage();

        }

        /// <summary>
        /// Every selected item sets the shared session and weekend ids and adds its name to
        /// ListOfFiles, so the last selected item determines which file is loaded. Note that the
        /// ids are assigned crosswise by name: dataSessionId receives the item's SeasonId.
        /// </summary>
        private void MenuItem_Show(object sender, RoutedEventArgs e)
        {
            string myPath = "";

            foreach (DataBaseCollection item in lstbox_database.Items)
            {
                Console.WriteLine(item.File);
                myPath = System.IO.Path.Combine(MainWindow.pathMeasString, item.File);

                MainWindow.dataSessionId = item.SeasonId;

                MainWindow.dataWeekendId = item.WeekendId;

                ListOfFiles.Add(item.File);



            }

            // The selected .csv name gets .gz appended to match the file on disk. With nothing
            // selected, myPath is empty and just ".gz" is passed on.
            myPath = myPath + ".gz";
            // The measurement must be loaded before the diagram updates, which draw from it. The
            // two ranged updates are called with 0 and 99999 here, and the double-click path uses
            // 1 instead.
            MainWindow.windowTab.LoadMeasurement(myPath);


            MainWindow.windowTab.updateDiagram();
            MainWindow.windowTab.updateDiagram1(0,99999);
            MainWindow.windowTab.updateDiagram2();
            MainWindow.windowTab.updateDiagram3(0, 99999);

            // Puts the scenario combo back to the selection stored in
            // telemetryScenariosSelection1, since loading and redrawing can change it.
            MainWindow.windowTab.cmd_TelemetryScenario1.SelectedIndex = MainWindow.windowTab.telemetryScenariosSelection1;

        }

        /// <summary>
        /// Same loading sequence as MenuItem_Show, then brings the telemetry window forward on tab
        /// index 6. It also prepares lap and setup data and runs the setup-against-measurement
        /// check. The order matters: the file is loaded first, then the diagrams drawn, then the
        /// window shown.
        /// </summary>
        private void Row_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            string myPath = "";

            foreach (DataBaseCollection item in lstbox_database.Items)
            {                
                myPath = System.IO.Path.Combine(MainWindow.pathMeasString, item.File);

                MainWindow.dataSessionId = item.SeasonId;

                MainWindow.dataWeekendId = item.WeekendId;

                ListOfFiles.Add(item.File);
            }

            myPath = myPath + ".gz";
            MainWindow.windowTab.LoadMeasurement(myPath);


            //Diagramm zeichnen

            MainWindow.windowTab.updateDiagram();
            MainWindow.windowTab.updateDiagram1(1, 99999);
            MainWindow.windowTab.updateDiagram2();
            MainWindow.windowTab.updateDiagram3(1, 99999);


            MainWindow.windowTab.Show();
            MainWindow.windowTab.tab_info.SelectedIndex = 6;
            MainWindow.windowTab.Focus();

            // Overrides the session id taken from the selected items with 1 before the lap and
            // setup data are prepared.
            MainWindow.dataSessionId = 1;

            // Receives the .gz path, the same one that was passed to LoadMeasurement.
            MainWindow.windowTab.prepareLapDataFilename(myPath);

            MainWindow.windowTab.prepareSetupData(1);


            MainWindow.CheckSetupVSMeas();

            MainWindow.windowTab.cmd_TelemetryScenario1.SelectedIndex = MainWindow.windowTab.telemetryScenariosSelection1;


        }

        /// <summary>
        /// Each selected item gets its own try, so one failed update doesn't stop the others. The
        /// connection is reopened only when it isn't open and the database option
        /// MainWindow.pDatabase is on. With the option off, the command runs on whatever state the
        /// connection has, and any error is shown per item.
        /// </summary>
        private void MenuItem_Mark(object sender, RoutedEventArgs e)
        {
            string path = "";

            foreach (DataBaseCollection item in lstbox_database.Items)
            {
                Console.WriteLine(item.File);
                path = System.IO.Path.Combine(MainWindow.pathMeasString, item.File);

                try
                {
                    if (MainWindow.sqlite_conn.State != ConnectionState.Open && MainWindow.pDatabase == true)
                    {
                        MainWindow.Datenbank_Laden();
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Local Database reopened! (Mark-Operation)");
                    }


                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                    // Unlike Delete, the pattern here is % followed by the measurement folder
                    // combined with the short name, so it matches stored paths that end with that
                    // full folder path.
                    MainWindow.sqlite_cmd.CommandText = "UPDATE Database SET Favorite = 'True' where File like @file";
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", "%" + path);
                    Console.WriteLine("UPDATE Database SET Favorite = 'True' where File like '%" + path + "'");
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                }
                catch (Exception exp)
                {
                    MessageBox.Show("Can't provide changes to database. (Reason: " + exp.Message.ToString() + ")");
                }

            }

            // Reloads so the star icons reflect the new Favorite values. This also closes the
            // connection again.
            SQL_Abfrage();


        }

        /// <summary>
        /// Mirror image of MenuItem_Mark: it writes 'False', with the same per-item error handling,
        /// the same path pattern and the same reload at the end.
        /// </summary>
        private void MenuItem_Unmark(object sender, RoutedEventArgs e)
        {
            string path = "";


            foreach (DataBaseCollection item in lstbox_database.Items)
            {
                Console.WriteLine(item.File);
                path = System.IO.Path.Combine(MainWindow.pathMeasString, item.File);

                try
                {
                    if (MainWindow.sqlite_conn.State != ConnectionState.Open && MainWindow.pDatabase == true)
                    {
                        MainWindow.Datenbank_Laden();
                        MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Local Database reopened! (UnMark-Operation)");
                    }
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                    MainWindow.sqlite_cmd.CommandText = "UPDATE Database SET Favorite = 'False' where File like @file";
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", "%" + path);
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                }
                catch (Exception exp)
                {
                    MessageBox.Show("Can't provide changes to database. (Reason: " + exp.Message.ToString() + ")");
                }


            }

            SQL_Abfrage();


        }

        /// <summary>
        /// lstbox_database is bound to the live SelectedItems collection. The menu and double-click
        /// handlers loop over lstbox_database.Items, so they always act on the current grid
        /// selection.
        /// </summary>
        private void lst_database_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lstbox_database.ItemsSource = lst_database.SelectedItems;
        }

        /// <summary>
        /// Shows the database file path. It loads rows only when the database option is on;
        /// otherwise it puts a hint in the count label and runs no query.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lb_DataPath.Content = "Dataset path:" + MainWindow.pathDatabaseFile;

            if (MainWindow.pDatabase == true)
            {
                MainWindow.Datenbank_Laden();

                SQL_Abfrage();
            }
            else
            {
                LbNumData.Content = "Database function is not activated (Go to Options / Database)";
            }

           
        }

        /// <summary>
        /// Enter in the query box runs the text as typed. BuildSql is not involved.
        /// </summary>
        private void tb_sqlAbfrage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SQL_Abfrage();
            }
        }

        

        /// <summary>
        /// Overwrites TbSqlQuery with a fresh SELECT each time. Active filters are appended in a
        /// fixed order: Track, Tyre, Session, Car, FuelMix, Valid, Favorite, BestQR, DateMin,
        /// DateMax. The first active one starts the WHERE clause and later ones add AND. For
        /// example, Track "X" with Car "Y" gives SELECT * FROM Database WHERE Track = 'X' AND Car =
        /// 'Y'. The query only runs when SQL_Abfrage is called afterwards.
        /// </summary>
        public void BuildSql()
        {
            TbSqlQuery.Text = "SELECT * FROM Database";

            // Search works as a flag: 0 means no WHERE has been written yet, and 1 means one has.
            Search = 0;

            // Track is checked first, so when it is active it always opens the WHERE clause.
            if (SearchTrack == true)
            {
                TbSqlQuery.Text = TbSqlQuery.Text + " WHERE Track = '" + SearchTrackValue + "'";
                Search = 1;
            }

            if (SearchTyre == true)
            {
                if (Search == 0)
                {
                    // The tyre value is a complete condition. After another clause it is wrapped
                    // in parentheses, so a value containing OR stays grouped under AND.
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE " + SearchTyreValue;
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND (" + SearchTyreValue + ")";
                }
                    
            }

            if (SearchSession == true)
            {
                if (Search == 0)
                {
                    // The session value is also a complete condition, but after another clause it
                    // is appended without parentheses.
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE " + SearchSessionValue;
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND " + SearchSessionValue;
                }

            }

            if (SearchCar == true)
            {
                if (Search == 0)
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE Car = '" + SearchCarValue + "'";
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND Car = '" + SearchCarValue + "'";
                }
            }

            if (SearchFuelMix == true)
            {
                if (Search == 0)
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE FuelMix = '" + SearchFuelMixValue + "'";
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND FuelMix = '" + SearchFuelMixValue + "'";
                }
            }

            if (SearchValid == true)
            {
                if (Search == 0)
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE Valid = '" + SearchValidValue + "'";
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND Valid = '" + SearchValidValue + "'";
                }
            }
            
            if (SearchFavorite == true)
            {
                if (Search == 0)
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE Favorite = '" + SearchFavoriteValue + "'";
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND Favorite = '" + SearchFavoriteValue + "'";
                }
            }

            if (SearchBestQr == true)
            {
                if (Search == 0)
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE BestQR = '" + SearchBestQrValue + "'";
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND BestQR = '" + SearchBestQrValue + "'";
                }
            }
            // Both date bounds compare the Date column with the quoted value strings as given.
            // Setting both flags produces a range with inclusive ends.
            if (SearchDateMin == true)
            {
                if (Search == 0)
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE Date >= '" + SearchDateMinValue + "'";
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND Date >= '" + SearchDateMinValue + "'";
                }
            }

            if (SearchDateMax == true)
            {
                if (Search == 0)
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " WHERE Date <= '" + SearchDateMaxValue + "'";
                    Search = 1;
                }
                else
                {
                    TbSqlQuery.Text = TbSqlQuery.Text + " AND Date <= '" + SearchDateMaxValue + "'";
                }
            }
        }

        /// <summary>
        /// The button only shows a notice and does nothing else.
        /// </summary>
        private void Button_Show(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Feature TDA is coming soon..");
        }

        /// <summary>
        /// Shows the single shared selection window.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            DatabaseSelect.Show();
        }

        /// <summary>
        /// The whole upload runs on the UI thread. It refuses in offline mode, asks for consent,
        /// and needs checkUserPW to return 1 for the stored id and key; otherwise it does nothing.
        /// Errors only reach the console, and the reader is closed in finally.
        /// </summary>
        private void Button_Click_Upload(object sender, RoutedEventArgs e)
        {
            List<string> tracks = new List<string>();
            // Column 6 of each row in MainWindow.trackInformation supplies the track names used in
            // the three passes below.
            int tmax = MainWindow.trackInformation.GetLength(0);

            for (int t = 0; t < tmax; t++)
            {
                tracks.Add(MainWindow.trackInformation[t, 6]);
            }

            if (MainWindow.pOffline == true)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            if (MessageBox.Show("Your unique id and fastest lap times are send to TeamTelemetry-Server. Do you agree?",
                "TeamTelemetry Decision",
                MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey) == 1)
                {
                    try
                    {


                        using (MySqlConnection conn = new MySqlConnection(MainWindow.connString))
                        {
                            conn.Open();

                            // Creates the remote table on first use. The lap time and sectors are
                            // stored with three decimals, which matches the "#0.###" strings sent
                            // later.
                            string sql = @"
                                                CREATE TABLE IF NOT EXISTS `Laptimes` 
                                                (id BIGINT NOT NULL AUTO_INCREMENT,
                                                date VARCHAR(50),
                                                userId BIGINT UNSIGNED NOT NULL,
                                                userName VARCHAR(50),
                                                track VARCHAR(50),
                                                session VARCHAR(50),
                                                car VARCHAR(50),
                                                lapTime DOUBLE(10,3),
                                                S1 DOUBLE(10,3),
                                                S2 DOUBLE(10,3),
                                                S3 DOUBLE(10,3),
                                                formula VARCHAR(20),
                                                gameYear INT UNSIGNED,
                                                PRIMARY KEY (id)) ENGINE=InnoDB;";
                            var cmd = new MySqlCommand(sql, conn);
                            cmd.ExecuteNonQuery();

                            // Removes all of this user's earlier uploads first, so the server ends
                            // up holding only this run's laps.
                            sql = "DELETE FROM Laptimes WHERE userId = @userId;";
                            cmd = new MySqlCommand(sql, conn);
                            cmd.Parameters.AddWithValue("@userId", MainWindow.ttId.ToString());
                            cmd.ExecuteNonQuery();

                            int i = 0;
                            pgr_UploadFastestLaps.Value = 0;

                            MainWindow.Datenbank_Laden();

                            

                            // Clears the local BestQR flag for every known track before the passes
                            // set it again on the chosen laps.
                            foreach (string track in tracks)
                            {
                                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                                sql = @"UPDATE Database SET BestQR = 'false' WHERE Track=@track;";

                                MainWindow.sqlite_cmd.CommandText = sql;
                                MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", track);
                                MainWindow.sqlite_cmd.ExecuteNonQuery();
                            }
                            
                            // The first pass covers SessionType 10 through 17, the second 5
                            // through 9, and the third 18. Each pass advances the progress bar
                            // once per track, so a full run adds three times the track count. Each
                            // pass uploads at most one lap per track.
                            foreach (string track in tracks)
                            {
                                pgr_UploadFastestLaps.Value = pgr_UploadFastestLaps.Value + 1;
                                Dispatcher.Invoke(_emptyDelegate, DispatcherPriority.Background);
                                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                                MainWindow.sqlite_cmd.CommandText = @"SELECT * FROM Database WHERE 
                                        Track=@track AND (SessionType >= '10' AND SessionType <= '17');";
                                MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", track);
                                MainWindow.sqlite_cmd.ExecuteNonQuery();

                                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                                // 999.9 is the starting best time: only laps below it can win. If
                                // the value is unchanged after the loop, nothing is uploaded for
                                // this track and pass.
                                double lapTime = 999.9;
                                var myDate = "31.12.2020";
                                var s1 = "";
                                var s2 = "";
                                var s3 = "";
                                var car = "";

                                var rowFile = "";
                                var mSessionValue = "";
                                var mS1 = "";
                                var mS2 = "";
                                var mS3 = "";

                                var gameYear = "";
                                var mSessionEra = "";

                                var bestLapFile = "";
                                
                                // Keeps the row with the smallest lap time whose Valid column
                                // parses to 0. For times 92.4 (Valid 0), 91.8 (Valid 1) and 93.0
                                // (Valid 0), 92.4 wins. A Valid text that isn't an integer makes
                                // int.Parse throw and ends the whole upload.
                                while (MainWindow.sqlite_datareader.Read())
                                {


                                    var lTime = MainWindow.sqlite_datareader.GetDouble(6);

                                    // The sectors are formatted for every row, but they are copied
                                    // to s1–s3 only when the row becomes the new best.
                                    mS1 = MainWindow.sqlite_datareader.GetDouble(7).ToString("#0.###", _culture);
                                    mS2 = MainWindow.sqlite_datareader.GetDouble(8).ToString("#0.###", _culture);
                                    mS3 = MainWindow.sqlite_datareader.GetDouble(9).ToString("#0.###", _culture);
                                    rowFile = MainWindow.sqlite_datareader.GetString(10);
                                    var validText = MainWindow.sqlite_datareader.GetString(11);
                                    var gameYearInt = MainWindow.sqlite_datareader.GetInt16(29); 
                                    gameYear = gameYearInt.ToString();

                                    var sessionEra = MainWindow.sqlite_datareader.GetInt16(30);
                                    mSessionEra = MainWindow.mSessionEra[sessionEra];

                                    int valid = int.Parse(validText);
                                    if (lTime < lapTime && valid == 0)
                                    {
                                        Console.WriteLine(track);
                                        lapTime = lTime;
                                        car = MainWindow.sqlite_datareader.GetString(15);
                                        myDate = MainWindow.sqlite_datareader.GetString(1);
                                        s1 = mS1;
                                        s2 = mS2;
                                        s3 = mS3;
                                        mSessionValue = MainWindow.mSession3[MainWindow.sqlite_datareader.GetInt16(5)];

                                        bestLapFile = rowFile;

                                    }

                                }

                                if (lapTime != 999.9)
                                {
                                    // i counts the inserted laps over all three passes and is
                                    // shown at the end.
                                    i++;

                                    // The lap time is sent with at most three decimals, so
                                    // 92.41234 becomes "92.412" and 92.4 stays "92.4".
                                    InsertLaptime(conn, myDate, track, mSessionValue, car, lapTime.ToString("#0.###", _culture), s1, s2, s3, mSessionEra, gameYear);

                                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                                    // The winning lap is flagged locally by a suffix match on its
                                    // stored file path. Every row whose path ends with the same
                                    // text is flagged along with it.
                                    sql = @"UPDATE Database SET BestQR = 'True' where File like @file";

                                    MainWindow.sqlite_cmd.CommandText = sql;
                                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", "%" + bestLapFile);
                                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                                }

                            }
                            // The second pass is identical to the first except for the SessionType
                            // range 5 to 9.
                            foreach (string track in tracks)
                            {
                                pgr_UploadFastestLaps.Value = pgr_UploadFastestLaps.Value + 1;
                                Dispatcher.Invoke(_emptyDelegate, DispatcherPriority.Background);

                                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                                MainWindow.sqlite_cmd.CommandText = @"SELECT * FROM Database WHERE 
                                        Track=@track AND (SessionType >= '5' AND SessionType <= '9');";
                                MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", track);
                                MainWindow.sqlite_cmd.ExecuteNonQuery();

                                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                                double lapTime = 999.9;
                                var myDate = "31.12.2020";
                                var s1 = "";
                                var s2 = "";
                                var s3 = "";
                                var car = "";
                                var rowFile = "";
                                var mSessionValue = "";

                                var mS1 = "";
                                var mS2 = "";
                                var mS3 = "";

                                var gameYear = "";
                                var mSessionEra = "";

                                var bestLapFile = "";

                                while (MainWindow.sqlite_datareader.Read())
                                {
                                    var lTime = MainWindow.sqlite_datareader.GetDouble(6);
                                    Console.WriteLine(track + ":" + MainWindow.timeFormat(lTime));

                                    mS1 = MainWindow.sqlite_datareader.GetDouble(7).ToString("#0.###", _culture);
                                    mS2 = MainWindow.sqlite_datareader.GetDouble(8).ToString("#0.###", _culture);
                                    mS3 = MainWindow.sqlite_datareader.GetDouble(9).ToString("#0.###", _culture);
                                    rowFile = MainWindow.sqlite_datareader.GetString(10);
                                    var validText = MainWindow.sqlite_datareader.GetString(11);
                                    var gameYearInt = MainWindow.sqlite_datareader.GetInt16(29);
                                    gameYear = gameYearInt.ToString();

                                    var sessionEra = MainWindow.sqlite_datareader.GetInt16(30);
                                    mSessionEra = MainWindow.mSessionEra[sessionEra];

                                    int valid = int.Parse(validText);
                                    if (lTime < lapTime && valid == 0)
                                    {
                                        lapTime = lTime;
                                        car = MainWindow.sqlite_datareader.GetString(15);
                                        myDate = MainWindow.sqlite_datareader.GetString(1);
                                        s1 = mS1;
                                        s2 = mS2;
                                        s3 = mS3;
                                        mSessionValue = MainWindow.mSession3[MainWindow.sqlite_datareader.GetInt16(5)];
                                        
                                        bestLapFile = MainWindow.sqlite_datareader.GetString(10);
                                    }

                                }

                                if (lapTime != 999.9)
                                {
                                    i++;
                                    InsertLaptime(conn, myDate, track, mSessionValue, car, lapTime.ToString("#0.###", _culture), s1, s2, s3, mSessionEra, gameYear);

                                    Console.WriteLine("Messung: " + bestLapFile);
                                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                                    sql = @"UPDATE Database SET BestQR = 'True' where File like @file";

                                    MainWindow.sqlite_cmd.CommandText = sql;
                                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", "%" + bestLapFile);
                                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                                }
                            }


                            // The third pass uses the single SessionType value 18 and otherwise
                            // repeats the same selection.
                            foreach (string track in tracks)
                            {
                                pgr_UploadFastestLaps.Value = pgr_UploadFastestLaps.Value + 1;
                                Dispatcher.Invoke(_emptyDelegate, DispatcherPriority.Background);

                                MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                                MainWindow.sqlite_cmd.CommandText = @"SELECT * FROM Database WHERE 
                                        Track=@track AND (SessionType = '18');";
                                MainWindow.sqlite_cmd.Parameters.AddWithValue("@track", track);
                                MainWindow.sqlite_cmd.ExecuteNonQuery();

                                MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();

                                double lapTime = 999.9;
                                var myDate = "31.12.2020";
                                var s1 = "";
                                var s2 = "";
                                var s3 = "";
                                var car = "";
                                var rowFile = "";
                                var mSessionValue = "";

                                var mS1 = "";
                                var mS2 = "";
                                var mS3 = "";

                                var gameYear = "";
                                var mSessionEra = "";
                                var bestLapFile = "";

                                while (MainWindow.sqlite_datareader.Read())
                                {
                                    var lTime = MainWindow.sqlite_datareader.GetDouble(6);

                                    mS1 = MainWindow.sqlite_datareader.GetDouble(7).ToString("#0.###", _culture);
                                    mS2 = MainWindow.sqlite_datareader.GetDouble(8).ToString("#0.###", _culture);
                                    mS3 = MainWindow.sqlite_datareader.GetDouble(9).ToString("#0.###", _culture);
                                    rowFile = MainWindow.sqlite_datareader.GetString(10);
                                    var validText = MainWindow.sqlite_datareader.GetString(11);
                                    var gameYearInt = MainWindow.sqlite_datareader.GetInt16(29);
                                    gameYear = gameYearInt.ToString();

                                    var sessionEra = MainWindow.sqlite_datareader.GetInt16(30);
                                    mSessionEra = MainWindow.mSessionEra[sessionEra];

                                    int valid = int.Parse(validText);
                                    if (lTime < lapTime && valid == 0)
                                    {
                                        lapTime = lTime;
                                        car = MainWindow.sqlite_datareader.GetString(15);
                                        myDate = MainWindow.sqlite_datareader.GetString(1);
                                        s1 = mS1;
                                        s2 = mS2;
                                        s3 = mS3;
                                        mSessionValue = MainWindow.mSession3[MainWindow.sqlite_datareader.GetInt16(5)];
                                        
                                        bestLapFile = MainWindow.sqlite_datareader.GetString(10);
                                    }
                                }

                                if (lapTime != 999.9)
                                {
                                    i++;
                                    InsertLaptime(conn, myDate, track, mSessionValue, car, lapTime.ToString("#0.###", _culture), s1, s2, s3, mSessionEra, gameYear);

                                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();

                                    sql = @"UPDATE Database SET BestQR = 'True' where File like @file";

                                    MainWindow.sqlite_cmd.CommandText = sql;
                                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", "%" + bestLapFile);
                                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                                }

                            }




                            // Reports how many laps were inserted over all passes.
                            MessageBox.Show(i.ToString() + " laptimes uploaded.");




                            Console.WriteLine("Success");

                            MainWindow.sqlite_datareader.Close();
                            conn.Close();
                        }



                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(DateTime.Now.ToString()+ " Can't write lap times. Reason: " + exp.Message);

                    }
                    finally
                    {
                        MainWindow.sqlite_datareader.Close();
                    }

                }

            }
            
        }

        /// <summary>
        /// Writes one lap of the user into the hall of fame (Laptimes); the upload button sends
        /// the fastest lap of each track and session kind, the automatic upload the session's.
        /// </summary>
        public static void InsertLaptime(MySqlConnection conn, string date, string track, string session, string car, string lapTime, string s1, string s2, string s3, string formula, string gameYear)
        {
            // Every value goes in as a parameter. The caller must pass an already open connection;
            // the method neither opens nor closes it.
            string sql =
                        "INSERT INTO Laptimes (" +
                        "date, userId, userName, track, session, car, lapTime, S1, S2, S3, " +
                        "formula, gameYear) " +
                        "VALUES (@date, @userId, @userName, @track, @session, @car, @lapTime, @s1, @s2, @s3, @formula, @gameYear);";

            var cmd = new MySqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@date", date);
            cmd.Parameters.AddWithValue("@userId", MainWindow.ttId.ToString());
            // userName is looked up through MainWindow.getUserName for each inserted lap, so every
            // insert also calls that lookup.
            cmd.Parameters.AddWithValue("@userName", MainWindow.getUserName(MainWindow.ttId.ToString()));
            cmd.Parameters.AddWithValue("@track", track);
            cmd.Parameters.AddWithValue("@session", session);
            cmd.Parameters.AddWithValue("@car", car);
            cmd.Parameters.AddWithValue("@lapTime", lapTime);
            cmd.Parameters.AddWithValue("@s1", s1);
            cmd.Parameters.AddWithValue("@s2", s2);
            cmd.Parameters.AddWithValue("@s3", s3);
            cmd.Parameters.AddWithValue("@formula", formula);
            cmd.Parameters.AddWithValue("@gameYear", gameYear);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes every Laptimes row of the current user id, provided the mode is online and
        /// checkUserPW returns 1. A failure is only written to the console, with no dialog.
        /// </summary>
        private void Button_Click_DeleteOnline(object sender, RoutedEventArgs e)
        {
            if (MainWindow.pOffline == true)
            {
                MessageBox.Show("Your are in Offline-mode.", "TeamTelemetry Decision", MessageBoxButton.OK);
                return;
            }

            if (MainWindow.windowPreferences.checkUserPW(MainWindow.ttId, MainWindow.ttKey) == 1)
            {
                 try
                {
                    using (MySqlConnection conn = new MySqlConnection(MainWindow.connString))
                    {
                        conn.Open();
                        Console.WriteLine("Connected.");

                        string sql =
                                        "DELETE FROM Laptimes " +
                                        "WHERE userId = @userId;";
                        Console.WriteLine(sql);
                        var cmd = new MySqlCommand(sql, conn);
                        cmd.Parameters.AddWithValue("@userId", MainWindow.ttId.ToString());
                        cmd.ExecuteNonQuery();


                        MessageBox.Show("All laptimes deleted.");
                        Console.WriteLine("Success");

                        conn.Close();


                    }

                }
                catch
                {
                    Console.WriteLine(DateTime.Now.ToString() + "Can't connect Server. (Deleting lap times)");
                }
            }

        }

        /// <summary>
        /// Works on the instance held by MainWindow.windowDatabase rather than this. It sets the
        /// BestQR filter to "True", then rebuilds and runs the query, so only rows flagged as best
        /// laps remain.
        /// </summary>
        private void CheckBox_BestQR_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.SearchBestQr = true;
            MainWindow.windowDatabase.SearchBestQrValue = "True";
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }

        /// <summary>
        /// Turns the BestQR filter off and reruns the rebuilt query. Other active filters stay in
        /// effect.
        /// </summary>
        private void CheckBox_BestQR_UnChecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowDatabase.SearchBestQr = false;
            MainWindow.windowDatabase.SearchBestQrValue = "";
            MainWindow.windowDatabase.BuildSql();
            MainWindow.windowDatabase.SQL_Abfrage();
        }
    }
}
