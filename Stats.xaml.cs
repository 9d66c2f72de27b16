/*
 * Shows statistics for one driver in a window that is hidden instead of closed, and exports the
 * whole field's lap data as a semicolon-separated file. All data comes from static members of
 * MainWindow. m_Platz turns a position into a car index and m_position turns it back. The
 * two-dimensional data_ arrays are indexed by car and then lap. The forward and back handlers step
 * drvIndex through the order that modeCall selects and redraw through UpdateStats with the
 * matching mode number. pStats tracks whether the window is shown, and pStatFontSize is set from a
 * digits-only text box.
 */
using MaterialDesignThemes.Wpf;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Text.RegularExpressions;

using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// Interaction logic for Stats.xaml
    /// </summary>
    public partial class Stats : Window
    {
        /// <summary>
        /// Selects the order the arrows step through: 3 is the finish classification, 2 is the
        /// grid, and any other value is race or qualifying positions.
        /// </summary>
        public int modeCall;

        public Stats()
        {
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;            
        }

        /// <summary>
        /// Closing is cancelled and the window only hidden, so this instance and its state can be
        /// shown again; clearing pStats marks it as not shown.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MainWindow.pStats = false;
            e.Cancel = true;            
            Visibility = Visibility.Hidden;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow.pStats = true;            
        }

        /// <summary>
        /// Writes the CSV in three blocks: a grid list in m_Platz order, a header row of driver
        /// names, then one row per lap with twelve columns per driver. The file name joins the
        /// date, the time as HHmm (14:05 gives "1405"), the lap count of statsDriverIdx, and the
        /// session and track names.
        /// </summary>
        private void btn_Export_Click(object sender, RoutedEventArgs e)
        {            
            string time = DateTime.Now.ToString("yyyyMMdd");
            string dtime = DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00");
            string line = "";
            string filename = time + "_" + dtime + "__Stats_" + data_lap[statsDriverIdx] + "_" + mSession2[m_sessionType] + "_" + mTrack[m_trackId] + ".csv";
            string pathString = System.IO.Path.Combine(pathMeasString, filename);
            if (System.IO.Directory.Exists(pathMeasString))
            {
                Console.WriteLine("That path exists already.");
            }
            else
            {
                // The directory is created on demand so the StreamWriter below can open a file
                // inside it.
                System.IO.Directory.CreateDirectory(pathMeasString);
            }
            StreamWriter outputFile = new StreamWriter(pathString);

            line = mTrack[m_trackId] + " GRID";
            outputFile.WriteLine(line);
            line = "No.;Racenumber;Driver;Team;Car";
            outputFile.WriteLine(line);
            for (int i = 1; i <= m_num_cars_calc; i++)
            {
                int pos = m_Platz[i];
                // No. is the grid slot i, while the other cells come from the car at that slot
                // through m_driverIdAbr and TeamOf.
                line = i.ToString() + ";" + m_racenumber[m_driverIdAbr[pos]].ToString() + ";" + driverName[m_driverIdAbr[pos]].ToString() + ";" + TeamOf(pos).Name + ";" + TeamOf(pos).Car;
                outputFile.WriteLine(line);
            }

            line = "";
            outputFile.WriteLine(line);
            // The leading empty cell lines up with the lap-number column, and each name is
            // followed by twelve separators so it spans its driver's twelve statistic columns.
            line = ";";
            for (int i = 1; i <= m_num_cars_calc; i++)
            {
                int pos = m_Platz[i];
                line = line + driverName[m_driverIdAbr[pos]].ToString() + " Drivers lap statistics;;;;;;;;;;;;";
            }
            outputFile.WriteLine(line);
            line = "";
            int maxLaps = 0;
            // maxLaps becomes the highest lap count of any driver. Every driver is then written
            // for that many rows, so drivers with fewer laps still get a cell in every row.
            for (int i = 1; i <= m_num_cars_calc; i++)
            {
                int pos = m_Platz[i];
                // There are twelve column names per driver, matching the twelve values written per
                // driver in each lap row below.
                line += ";S1;S2;S3;Laptime;Tyre;Wear;Fuel;ERS deployed;FL;C;KPIs;Top Speed";
                if (data_lap[pos] > maxLaps)
                {
                    maxLaps = data_lap[pos];
                }
            }
            outputFile.WriteLine(line);
            // Laps start at 1, so index 0 of the lap dimension is never exported. Rows beyond a
            // driver's own lap count print the stored values at those lap indices.
            for (int l = 1; l <= maxLaps; l++)
            {
                line = l.ToString() + ";";
                for (int i = 1; i <= m_num_cars_calc; i++)
                {
                    int pos = m_Platz[i];
                    string topspeed = "";
                    // The "###" format writes nothing for a zero speed, so that cell stays empty.
                    topspeed = data_topSpeed[pos, l].ToString("###");
                    // ERS is divided by 1000 and shown as a whole number. The tyre index is looked
                    // up in mTyre, so it must lie inside that table.
                    line = line + data_s1[pos, l].ToString() + ";" + data_s2[pos, l].ToString() + ";" + data_s3[pos, l].ToString() + ";"
                        + data_lapTime[pos, l].ToString() + ";" + mTyre[data_tyres[pos, l]] + ";" + data_tyresWear[pos, l].ToString("#0") + ";" + data_fuel[pos, l].ToString("#.#") + ";"
                        + ((float)data_ersDeployed[pos, l] / 1000).ToString("###0") + ";" + data_fullLoad[pos, l].ToString("0.00") + ";" + data_coasting[pos, l].ToString("0.00") + ";" + data_KPIsteer[pos, l].ToString("0") + ";" + topspeed + ";";
                }
                outputFile.WriteLine(line);
            }
            Console.WriteLine("Messung hat " + data_lap[statsDriverIdx].ToString() + " Rundenwerte.");
            filename = pathString;
            outputFile.Close();

            // Answering Yes opens Explorer on the folder, but only after checking that it still
            // exists.
            MessageBoxResult result = MessageBox.Show("Statistics saved to " + pathString + ".\nDo you want to open specific folder?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                if (System.IO.Directory.Exists(pathMeasString))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = "explorer.exe", Arguments = pathMeasString });
                }
                else
                {
                    MessageBox.Show(pathMeasString + " Directory does not exist!");
                }
            }
        }

        /// <summary>
        /// Moves to the next driver in the order chosen by modeCall and wraps from last place to
        /// first; with 20 cars, position 20 goes to 1.
        /// </summary>
        private void button_forward_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int nextDriver = 0;

            // drivers finish classification
            if(modeCall == 3)
            {
                // In this mode the position read from finalDriverPos is advanced and stored in
                // drvIndex directly, without going through m_Platz, and it wraps at
                // finishNumDrivers.
                nextDriver = finalDriverPos[drvIndex];
                if (nextDriver < finishNumDrivers)
                {
                    nextDriver++;
                }
                else
                {
                    nextDriver = 1;
                }
                drvIndex = nextDriver;
                UpdateStats(drvIndex, 3);
            }

            // grid
            else if (modeCall == 2) 
            {
                // The current position comes from m_position, is advanced, and is then turned back
                // into a car index through m_Platz.
                nextDriver = m_position[drvIndex];
                if (nextDriver < m_num_cars_calc)
                {
                    nextDriver++;
                }
                else
                {
                    nextDriver = 1;
                }
                drvIndex = m_Platz[nextDriver];
                UpdateStats(drvIndex, 2);

            }

            // race or qualifying statistics
            else
            {
                nextDriver = m_position[drvIndex];
                if (nextDriver < m_num_cars_calc)
                {
                    nextDriver++;
                }
                else
                {
                    nextDriver = 1;
                }
                drvIndex = m_Platz[nextDriver];
                UpdateStats(drvIndex, 1);
            }            
        }

        /// <summary>
        /// Mirrors the forward handler: steps one place up the order and wraps from first to last,
        /// so position 1 with 20 cars goes to 20.
        /// </summary>
        private void button_back_MouseDown(object sender, MouseButtonEventArgs e)
        {
            int backDriver = 0;

            // drivers finish classification
            if (modeCall == 3)
            {
                backDriver = finalDriverPos[drvIndex];
                if (backDriver == 1)
                {
                    backDriver = finishNumDrivers;
                }
                else
                {
                    backDriver--;
                }
                drvIndex = backDriver;                
                UpdateStats(drvIndex, 3);
            }

            // grid
            else if (modeCall == 2)
            {
                backDriver = m_position[drvIndex];
                if (backDriver == 1)
                {
                    backDriver = m_num_cars_calc;
                }
                else
                {
                    backDriver--;
                }
                drvIndex = m_Platz[backDriver];
                UpdateStats(drvIndex, 2);

            }
            else // race or qualifying
            {
                // Position 0 (no lap data yet) wraps like position 1.
                backDriver = m_position[drvIndex];
                if (backDriver <= 1)
                {
                    backDriver = m_num_cars_calc;
                }
                else
                {
                    backDriver--;
                }
                drvIndex = m_Platz[backDriver];
                UpdateStats(drvIndex, 1);
            }
           
        }
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any non-digit, and marking such input handled drops it, so only
            // the digits 0 to 9 can be typed.
            Regex regex = new Regex("[^0-9]+");            
            e.Handled = regex.IsMatch(e.Text);            
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {                                    
            // An empty or non-numeric box fails TryParse and leaves pStatFontSize unchanged. A
            // digit string too long for Int32 fails the same way.
            if (Int32.TryParse(((TextBox)sender).Text, out int fontSize))
            {
                pStatFontSize = fontSize;
            }                        
        }
    }
}
