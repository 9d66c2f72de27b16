using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


namespace TeamTelemetry_F1_2023 {
    
    
    /// <summary>
    /// VehicleStatus
    /// </summary>
    public partial class VehicleStatus : System.Windows.Window {
        
        private SeriesCollection AllSeriesGroupByName;
        
        /// <summary>
        /// SeriesCollection
        /// </summary>
        public SeriesCollection SeriesCollection1 { get; set; }
        
        /// <summary>
        /// SeriesCollection
        /// </summary>
        public SeriesCollection SeriesCollection2 { get; set; }


        public SeriesCollection SeriesCollection3 { get; set; }
        public SeriesCollection SeriesCollection4 { get; set; }
        public SeriesCollection SeriesCollection { get; set; }
        public string[] Labels { get; set; }
        public Func<double, string> Formatter { get; set; }


        public VehicleStatus()
        {
            InitializeComponent();

            TbAnalysis.IsEnabled = false;

            SeriesCollection1 = new SeriesCollection
            {
                new LineSeries
                {
                    Title = "Rear Left",
                    Values = new ChartValues<double> { 4, 48, 45, 22, 12 },
                    Stroke = Brushes.Green,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 2
                },
                new LineSeries
                {
                    Title = "Rear Right",
                    Values = new ChartValues<double> { 6, 57, 13, 24, 26 },
                    Stroke = new SolidColorBrush(Color.FromRgb(251, 202, 20)),//yellow
                    Fill = Brushes.Transparent,
                    StrokeThickness = 3
                },
                new LineSeries
                {
                    Title = "Front Left",
                    Values = new ChartValues<double> { 6, 10, 43, 44, 26 },
                    Stroke = new SolidColorBrush(Color.FromRgb(86, 185, 208)),//blue
                    Fill = Brushes.Transparent,
                },
                new LineSeries
                {
                    Title = "Front Right",
                    Values = new ChartValues<double> { 6, 77, 33, 14, 6 },
                    Stroke = new SolidColorBrush(Color.FromRgb(242, 48, 28)),//red
                    Fill = Brushes.Transparent
                },

                
            };

            SeriesCollection2 = new SeriesCollection
            {
                new LineSeries
                {
                    Title = "Engine Temperature",
                    Values = new ChartValues<double> { 80, 84, 88, 120, 140, 160, 125 },
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0
                },
                new LineSeries
                {
                    Title = "Wheel Slip RL",
                    ScalesYAt = 1,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 },
                    Stroke = Brushes.Red,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0
                },
                new LineSeries
                {
                    Title = "Wheel Slip RR",
                    ScalesYAt = 1,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 },
                    Stroke = Brushes.Green,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0
                },
                new LineSeries
                {
                    Title = "Wheel Slip FL",
                    ScalesYAt = 1,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 },
                    Stroke = Brushes.Blue,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0
                },
                new LineSeries
                {
                    Title = "Wheel Slip FR",
                    ScalesYAt = 1,
                    Values = new ChartValues<double> { 0.04, 0.04, 0.04, -0.04, 0.1, -0.1, 0.02 },
                    Stroke = Brushes.Cyan,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0
                },
                
            };


            MyChart1.DisableAnimations = true;
            MyChart2.DisableAnimations = true;

            DataContext = this;

            //Tyre Wear Colors
            var groupes = from g in SeriesCollection1
                          group g by ((LineSeries)g).Stroke into p
                          select p.First();

            //Ajouter la collection Chart
            AllSeriesGroupByName = new SeriesCollection();


            foreach (var l in groupes)
            {
                AllSeriesGroupByName.Add(l);
            }



            SeriesCollection = new SeriesCollection
            {

                new ColumnSeries
                {
                    Title = "FL",
                    Values = new ChartValues<double> { 10,20,50,39,150,70,40, 8,5}

                }
            };


            Labels = new[] { "-100", "-50", "-25", "-10", "0", "10", "25", "50", "100" };
            Formatter = value => value.ToString("N");

            SeriesCollection3 = new SeriesCollection
            {
                new LineSeries
                {
                    Title = "Damper Velocity",
                    Values = new ChartValues<double> { 80, 84, 88, 0,0,0, 120, 140, 160, 125 },
                    Stroke = Brushes.Yellow,
                    Fill = Brushes.Transparent,
                    StrokeThickness = 1,
                    PointGeometry = DefaultGeometries.None,
                    PointGeometrySize = 0,
                    LineSmoothness = 0
                },
            };
            MyChart3.DisableAnimations = true;
            DataContext = this;

            SeriesCollection4 = new SeriesCollection()
            {
                new ScatterSeries(){
                Title = "RL",
                Values = new ChartValues<ObservablePoint>(),
                Fill = System.Windows.Media.Brushes.Red

                },
                new ScatterSeries(){
                Title = "RR",
                Values = new ChartValues<ObservablePoint>(),
                Fill = System.Windows.Media.Brushes.Blue},

                new ScatterSeries(){
                Title = "FL",
                Values = new ChartValues<ObservablePoint>(),
                Fill = System.Windows.Media.Brushes.Yellow},

                new ScatterSeries(){
                Title = "FR",
                Values = new ChartValues<ObservablePoint>(),
                Fill = System.Windows.Media.Brushes.Green},
            };

            if (SeriesCollection4[0].Values.Count > 0)
            {
                SeriesCollection4[0].Values.Clear();
            }
            if (SeriesCollection4[1].Values.Count > 0)
            {
                SeriesCollection4[1].Values.Clear();
            }
            if (SeriesCollection4[2].Values.Count > 0)
            {
                SeriesCollection4[2].Values.Clear();
            }
            if (SeriesCollection4[3].Values.Count > 0)
            {
                SeriesCollection4[3].Values.Clear();
            }

            MyTyreChart.DisableAnimations = true;
            MyTyreChart.Series = SeriesCollection4;

        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow.pVehicleStatus = true;
            LbSetupPath.Content = MainWindow.pathSetupString.ToString();
            
            LbVehicleStatusTask.Content = MainWindow.pVehicleStatusTask.ToString();
            this.SldVehicleStatusTask.Value = System.Convert.ToDouble((MainWindow.pVehicleStatusTask / 11));
            Console.WriteLine("VehicleStatus Window loaded");
        }

        /*Muss man einstellen um MW weiter normal bedienen zu können*/
        private void Window_Closed(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            
        }

        /*Muss man einstellen um MW weiter normal bedienen zu können*/
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (SeriesCollection4[0].Values.Count > 0)
            {
                SeriesCollection4[0].Values.Clear();
            }
            if (SeriesCollection4[1].Values.Count > 0)
            {
                SeriesCollection4[1].Values.Clear();
            }
            if (SeriesCollection4[2].Values.Count > 0)
            {
                SeriesCollection4[2].Values.Clear();
            }
            if (SeriesCollection4[3].Values.Count > 0)
            {
                SeriesCollection4[3].Values.Clear();
            }

            MainWindow.pVehicleStatus = false;
            e.Cancel = true;
            this.Visibility = Visibility.Hidden;
            
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void tb_TyreWearThres1_TextChanged(object sender, TextChangedEventArgs e)
        {
            int result = 0;

            if (int.TryParse(TbTyreWearThres1.Text, out result))
            {
                MainWindow.tyreThres1 = result;
            }
        }

        private void ButtonExportSetupClick(object sender, RoutedEventArgs e)
        {
            string fileName = MainWindow.mTrack[MainWindow.m_trackId] +".csv";
            string path2 = System.IO.Path.Combine(MainWindow.pathSetupString, fileName);

            bool Exists = System.IO.Directory.Exists(MainWindow.pathSetupString);
            if (Exists == true)
            {
                Console.WriteLine("That path exists already.");
            }
            else
            {
                System.IO.Directory.CreateDirectory(MainWindow.pathSetupString);
            }
            try
            {

                int nSetup = 0;
                //Arrays for already measured setups
                String[] setupDateArray = new String[500];
                String[] frontWingArray = new String[500];
                String[] rearWingArray = new String[500];
                String[] onThrottleArray = new String[500];
                String[] offThrottleArray = new String[500];
                String[] frontCamberArray = new String[500];
                String[] rearCamberArray = new String[500];
                String[] frontToeArray = new String[500];
                String[] rearToeArray = new String[500];
                String[] frontSusArray = new String[500];
                String[] rearSusArray = new String[500];
                String[] frontBarArray = new String[500];
                String[] rearBarArray = new String[500];
                String[] frontRideHArray = new String[500];
                String[] rearRideHArray = new String[500];
                String[] brakePressArray = new String[500];
                String[] brakeBiasArray = new String[500];
                String[] frontRightTyreArray = new String[500];
                String[] frontLeftTyreArray = new String[500];
                String[] rearRightTyreArray = new String[500];
                String[] rearLeftTyreArray = new String[500];
                String[] ballastArray = new String[500];
                String[] fuelLoadArray = new String[500];
                String[] setupNameArray = new String[500];
                String[] setupCommentArray = new String[500];

                Console.WriteLine("Everything is prepared to write file:");
                if (File.Exists(path2))
                {
                    System.Windows.MessageBox.Show("Setup already exists. Data will be added.");
                    try
                    {
                        FileStream fs = new FileStream(path2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                        {
                            string headerLine = sr.ReadLine();
                            Console.WriteLine(headerLine);
                            nSetup = sr.ReadLine().Split(';').Length - 1;
                            Console.WriteLine("Number of Setups: " + nSetup.ToString());
                            setupNameArray = sr.ReadLine()?.Split(';');

                            if (sr != null)
                            {
                                setupDateArray = sr.ReadLine().Split(';');
                                sr.ReadLine();
                                frontWingArray = sr.ReadLine().Split(';');
                                rearWingArray = sr.ReadLine().Split(';');
                                onThrottleArray = sr.ReadLine().Split(';');
                                offThrottleArray = sr.ReadLine().Split(';');
                                frontCamberArray = sr.ReadLine().Split(';');
                                rearCamberArray = sr.ReadLine().Split(';');
                                frontToeArray = sr.ReadLine().Split(';');
                                rearToeArray = sr.ReadLine().Split(';');
                                frontSusArray = sr.ReadLine().Split(';');
                                rearSusArray = sr.ReadLine().Split(';');
                                frontBarArray = sr.ReadLine().Split(';');
                                rearBarArray = sr.ReadLine().Split(';');
                                frontRideHArray = sr.ReadLine().Split(';');
                                rearRideHArray = sr.ReadLine().Split(';');
                                brakePressArray = sr.ReadLine().Split(';');
                                brakeBiasArray = sr.ReadLine().Split(';');

                                frontRightTyreArray = sr.ReadLine().Split(';');
                                frontLeftTyreArray = sr.ReadLine().Split(';');
                                rearRightTyreArray = sr.ReadLine().Split(';');
                                rearLeftTyreArray = sr.ReadLine().Split(';');
                                ballastArray = sr.ReadLine().Split(';');
                                fuelLoadArray = sr.ReadLine().Split(';');

                                int fuelLoadSum;
                                if (int.TryParse((fuelLoadArray[1]), out fuelLoadSum))
                                {
                                    setupCommentArray = sr.ReadLine().Split(';');
                                }
                                else
                                {
                                    setupCommentArray = (String[])fuelLoadArray.Clone();
                                    for (int i = 0; i < ballastArray.Length; i++)
                                    {
                                        fuelLoadArray[i] = "0";
                                    }


                                }

                            }
                        }


                        fs.Close();
                        Console.WriteLine("File closed");
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show("Can't read file. " + path2 + " Is it corrupt? Please delete it and try again");
                        return;
                    }
                }

                StreamWriter sw = new StreamWriter(path2);
                String csvRow;

                //header1
                String dateString = DateTime.Now.ToString("dd.MM.yyyy") + DateTime.Now.Hour.ToString(" 00:") + DateTime.Now.Minute.ToString("00");
                String trackString = MainWindow.mTrack[MainWindow.m_trackId];
                csvRow = trackString;
                sw.WriteLine(csvRow);

                //header2
                //Actual measured setup only
                String sep = ";";
                String setupNumberString="";
                String setupNameString = "";
                String setupDateString = "";
                String frontWingString = "";
                String rearWingString = "";
                String onThrottleString = "";
                String offThrottleString = "";
                String frontCamberString = "";
                String rearCamberString = "";
                String frontToeString = "";
                String rearToeString = "";
                String frontSusString = "";
                String rearSusString = "";
                String frontBarString = "";
                String rearBarString = "";
                String frontRideHString = "";
                String rearRideHString = "";
                String brakePressString = "";
                String brakeBiasString = "";
                String frontRightTyreString = "";
                String frontLeftTyreString = "";
                String rearRightTyreString = "";
                String rearLeftTyreString = "";
                String ballastString = "";
                String fuelLoadString = "";
                String setupCommentString1 = "";
                for (int i = 0; i < nSetup; i++)
                {
                    setupNumberString = setupNumberString + (i + 1).ToString()+ sep;
                    setupNameString = setupNameString +setupNameArray[i + 1] + sep;
                    setupDateString = setupDateString + setupDateArray[i + 1] + sep;
                    frontWingString = frontWingString + frontWingArray[i + 1]+sep;
                    rearWingString = rearWingString + rearWingArray[i + 1] + sep;
                    onThrottleString = onThrottleString + onThrottleArray[i + 1] + sep;
                    offThrottleString = offThrottleString + offThrottleArray[i + 1] + sep;
                    frontCamberString = frontCamberString + frontCamberArray[i + 1] + sep;
                    rearCamberString = rearCamberString + rearCamberArray[i + 1] + sep;
                    frontToeString = frontToeString + frontToeArray[i + 1] + sep;
                    rearToeString = rearToeString + rearToeArray[i + 1] + sep;
                    frontSusString = frontSusString + frontSusArray[i + 1] + sep;
                    rearSusString = rearSusString + rearSusArray[i + 1] + sep;
                    frontBarString = frontBarString + frontBarArray[i + 1] + sep;
                    rearBarString = rearBarString + rearBarArray[i + 1] + sep;
                    frontRideHString = frontRideHString + frontRideHArray[i + 1] + sep;
                    rearRideHString = rearRideHString + rearRideHArray[i + 1] + sep;
                    brakePressString = brakePressString + brakePressArray[i + 1] + sep;
                    brakeBiasString = brakeBiasString + brakeBiasArray[i + 1] + sep;
                    frontRightTyreString = frontRightTyreString + frontRightTyreArray[i + 1] + sep;
                    frontLeftTyreString = frontLeftTyreString + frontLeftTyreArray[i + 1] + sep;
                    rearRightTyreString = rearRightTyreString + rearRightTyreArray[i + 1] + sep;
                    rearLeftTyreString = rearLeftTyreString + rearLeftTyreArray[i + 1] + sep;
                    ballastString = ballastString + ballastArray[i + 1] + sep;
                    fuelLoadString = fuelLoadString + fuelLoadArray[i + 1] + sep;
                    setupCommentString1 = setupCommentString1 + setupCommentArray[i + 1] + sep;
                }

                csvRow = "Setup No" + sep + setupNumberString +(nSetup+1).ToString();
                sw.WriteLine(csvRow);
                csvRow = "Setup Name" + sep + setupNameString + MainWindow.setupName;
                sw.WriteLine(csvRow);
                csvRow = "Date; " + setupDateString + dateString;
                sw.WriteLine(csvRow);
                csvRow = ";" ;
                sw.WriteLine(csvRow);
                csvRow = "Front Wing Aero" + sep + frontWingString + MainWindow.frontWing[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Rear Wing Aero" + sep + rearWingString + MainWindow.rearWing[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Differential Adjustment On Throttle" + sep + onThrottleString + MainWindow.onThrottle[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Differential Adjustment Off Throttle" + sep + offThrottleString + MainWindow.offThrottle[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Front Camber" + sep + frontCamberString + MainWindow.frontCamber[MainWindow.m_playerCarIndex].ToString("##.00");
                sw.WriteLine(csvRow);
                csvRow = "Rear Camber" + sep + rearCamberString + MainWindow.rearCamber[MainWindow.m_playerCarIndex].ToString("##.00");
                sw.WriteLine(csvRow);
                csvRow = "Front Toe" + sep + frontToeString + MainWindow.frontToe[MainWindow.m_playerCarIndex].ToString("##.00");
                sw.WriteLine(csvRow);
                csvRow = "Rear Toe" + sep + rearToeString + MainWindow.rearToe[MainWindow.m_playerCarIndex].ToString("##.00");
                sw.WriteLine(csvRow);
                csvRow = "Front Suspension" + sep + frontSusString + MainWindow.frontSuspension[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Rear Suspension" + sep + rearSusString + MainWindow.rearSuspension[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Front Anti-Roll Bar" + sep + frontBarString + MainWindow.frontAntiRollBar[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Rear Anti-Roll Bar" + sep + rearBarString + MainWindow.rearAntiRollBar[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Front Ride Height" + sep + frontRideHString + MainWindow.frontSuspensionHeight[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Rear Ride Height" + sep + rearRideHString + MainWindow.rearSuspensionHeight[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Brake Pressure" + sep + brakePressString + MainWindow.brakePressure[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Front Brake Bias" + sep + brakeBiasString + MainWindow.brakeBias[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Front Right Tyre Pressure" + sep + frontRightTyreString + MainWindow.frontRightTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                sw.WriteLine(csvRow);
                csvRow = "Front Left Tyre Pressure" + sep + frontLeftTyreString + MainWindow.frontLeftTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                sw.WriteLine(csvRow);
                csvRow = "Rear Right Tyre Pressure" + sep + rearRightTyreString + MainWindow.rearRightTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                sw.WriteLine(csvRow);
                csvRow = "Rear Left Tyre Pressure" + sep + rearLeftTyreString + MainWindow.rearLeftTyrePressure[MainWindow.m_playerCarIndex].ToString("##.0");
                sw.WriteLine(csvRow);
                csvRow = "Ballast" + sep + ballastString + MainWindow.ballast[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = "Fuel Load" + sep + fuelLoadString + MainWindow.fuelLoad[MainWindow.m_playerCarIndex].ToString();
                sw.WriteLine(csvRow);
                csvRow = sep + setupCommentString1+ Regex.Replace(TbSetupComment.Text, @"\t|\n|\r", "");
                sw.WriteLine(csvRow);
                sw.Close();
                System.Windows.MessageBox.Show("Export to " + path2 + ".");
            }
            catch
            {
                System.Windows.MessageBox.Show($"Can't write file. {path2} Is it open somewhere?");
            }
        }
        private void lb_SetupPath_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            bool Exists = System.IO.Directory.Exists(MainWindow.pathSetupString);
            if (Exists == true)
            {
                Process.Start(new ProcessStartInfo() { FileName = "explorer.exe", Arguments = MainWindow.pathSetupString });
            }
            else
            {
                System.Windows.MessageBox.Show(MainWindow.pathSetupString + " Directory does not exist!");
            }
        }


        private void Eval_Click(object sender, RoutedEventArgs e)
        {
            int lap = 0;
            int result = 0;

            if (int.TryParse(TbSamplesLap.Text, out result))
            {
                lap = Convert.ToInt16(result);
            }

            int d = 0, g = 0, i = 0, p = 0, s = 0, x = 0, xx = 0, xxx = 0, xxxx = 0;

            if (SeriesCollection3[0].Values.Count > 0)
            {
                SeriesCollection3[0].Values.Clear();
            }
            for (var ii = 0; ii < MainWindow.m_s_TeleCntMax; ii++)
            {
                SeriesCollection3[0].Values.Add((double)MainWindow.m_s_suspension3Velocity[lap, ii]);
                //Range
                if (MainWindow.m_s_suspension3Velocity[lap, ii] < -100)
                    d++;
                else if (MainWindow.m_s_suspension3Velocity[lap, ii] < -50)
                    g++;
                else if (MainWindow.m_s_suspension3Velocity[lap, ii] < -25)
                    i++;
                else if (MainWindow.m_s_suspension3Velocity[lap, ii] < -10)
                    p++;
                else if (MainWindow.m_s_suspension3Velocity[lap, ii] < 10)
                    s++;
                else if (MainWindow.m_s_suspension3Velocity[lap, ii] < 25)
                    x++;
                else if (MainWindow.m_s_suspension3Velocity[lap, ii] < 50)
                    xx++;
                else if (MainWindow.m_s_suspension3Velocity[lap, ii] < 100)
                    xxx++;
                else
                    xxxx++;
            }

            MyChart3.Update(false, true);

            Labels = new[] { "-100", "-50", "-25", "-10", "0", "10", "25", "50", "100" };
            Formatter = value => value.ToString("N");

            if (MyHistogramm.Series.Count > 0)
            {
                MyHistogramm.Series.Clear();
            }

            SeriesCollection.Add(new ColumnSeries

            {
                Title = "FL",

                Values = new ChartValues<double> { d, g, i, p, s, x, xx, xxx, xxxx }

            }

            );
        }

        private void Load_Click(object sender, RoutedEventArgs e)
        {
            int j = 0;

            if (SeriesCollection4[0].Values.Count > 0)
            {
                SeriesCollection4[0].Values.Clear();
            }

            if (SeriesCollection4[1].Values.Count > 0)
            {
                SeriesCollection4[1].Values.Clear();
            }

            if (SeriesCollection4[2].Values.Count > 0)
            {
                SeriesCollection4[2].Values.Clear();
            }

            if (SeriesCollection4[3].Values.Count > 0)
            {
                SeriesCollection4[3].Values.Clear();
            }
            OpenFileDialog fileOpenDialog = new OpenFileDialog();
            fileOpenDialog.Filter = "*.csv|*.csv";

            fileOpenDialog = new OpenFileDialog()
            {
                InitialDirectory = MainWindow.telemetryDirectory,
                Filter = "*.csv|*.csv"
            };

            var result = fileOpenDialog.ShowDialog();
            if (result == true)
            {
                //Get the path of specified file
                var fileName = fileOpenDialog.FileName;
                string path2 = System.IO.Path.Combine(MainWindow.telemetryDirectory, fileName);
                Console.WriteLine("Load measurement file: " + path2);
                try
                {
                    FileStream fs = new FileStream(path2, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                    {
                        //Read Header Line - Useless
                        sr.ReadLine();
                        sr.ReadLine();
                        while (true)
                        {
                            var line3 = sr.ReadLine();
                            if (line3 == null)
                                break;
                            var line2 = line3.Split(';');

                            if (j % 30 == 0)
                            {
                                SeriesCollection4[0].Values.Add(new ObservablePoint((Convert.ToDouble(line2[11])), (Math.Abs(Convert.ToDouble(line2[10])))));
                                SeriesCollection4[1].Values.Add(new ObservablePoint((Convert.ToDouble(line2[12])), (Math.Abs(Convert.ToDouble(line2[10])))));
                                SeriesCollection4[2].Values.Add(new ObservablePoint((Convert.ToDouble(line2[13])), (Math.Abs(Convert.ToDouble(line2[10])))));
                                SeriesCollection4[3].Values.Add(new ObservablePoint((Convert.ToDouble(line2[14])), (Math.Abs(Convert.ToDouble(line2[10])))));
                            }

                            j++;

                        }
                        fs.Close();

                    }
                }
                catch
                {
                    System.Windows.MessageBox.Show($"Can't open measurement-file.");
                }



            }

        }

        private void Sld_VehicleStatusTask_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (LbVehicleStatusTask == null)
                return;


            {
                MainWindow.pVehicleStatusTask = 11 * (int)this.SldVehicleStatusTask.Value;
                LbVehicleStatusTask.Content = MainWindow.pVehicleStatusTask.ToString("#");
                
                
            }
            
        }

        private void Sld_VehicleStatusTask_Loaded(object sender, RoutedEventArgs e)
        {
            this.SldVehicleStatusTask.Value = System.Convert.ToDouble((MainWindow.pVehicleStatusTask / 11));
        }

        private void tb_setupComment_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainWindow.setupName = TbSetupName.Text.ToString() +"_"+ LbSetupNumber.Content;
            Console.WriteLine(MainWindow.setupName);
        }
        private void tb_setupComment_Loaded(object sender, RoutedEventArgs e)
        {
            this.TbSetupComment.Text = MainWindow.setupComment;
        }

        private void tb_setupComment_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            MainWindow.setupComment = TbSetupComment.Text;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            MainWindow.keyEngineer(e);
        }
    }
}
