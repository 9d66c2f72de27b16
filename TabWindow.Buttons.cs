/*
 * Handles TabWindow input for race preparation. A race length change recomputes the starting fuel
 * load and then refreshes pit values, pit wall text and the simulation, in that order. An order
 * change sets the regression order and redraws the pit stop scenario. A right-click exports the
 * strategy session to a chosen CSV, and a button appends the player's lap time to the setup
 * comment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static TeamTelemetry_F1_2023.MainWindow;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : Window
    {
        private void tb_PrepRaceLap_KeyDown(object sender, RoutedEventArgs e)
        {

            // avoid update when data is not yet ready
            if (MainWindow.mTyreImg == null)
                return;

            // Pit strategy race lap length
            if (int.TryParse(tb_PrepRaceLength.Text, out int result))
            {
                // Zero or negative lengths are clamped to one lap and written back to the box;
                // unparsable text keeps the old raceLapLength, but the fuel load below is still
                // recomputed.
                if (result <= 0)
                {
                    result = 1;
                    this.tb_PrepRaceLength.Text = "1";
                    raceLapLength = result;
                }
                else
                {
                    // race lap length
                    raceLapLength = result;

                }
            }

            // Starting fuel is laps times per-lap consumption, e.g. 50 laps at 1.80 gives 90.00,
            // formatted with invariant culture so the decimal separator is always a dot.
            pitstopStrategyFuelLoad = raceLapLength * stintFuelCons;
            tb_RaceFuelLoadStart.Text = pitstopStrategyFuelLoad.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);


            /// update all virtual pit values with new fuel usage value
            PitstopValueUpdate();

            /// update pit values on pit wall with new update values

            PitStopValueTextUpdate();

            /// update track temp prediction with new fuel usage value
            PitstopSimulation();

        }

        private void TabRacePrep_ExportSession_RightButtonClick(object sender, MouseButtonEventArgs e)
        {
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = "*.csv|*.csv"
            };

            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.InitialDirectory = MainWindow.pathStrategyString;
            dialog.Filter = "*.csv|*.csv";
            if (dialog.ShowDialog() == true)
            {
                string location = dialog.FileName;
                // The dialog returns a rooted path, so Path.Combine keeps the chosen file rather
                // than joining it under the strategy folder.
                string exportFilePath = System.IO.Path.Combine(MainWindow.pathStrategyString, location);
                StrategySaveSessionFile(exportFilePath);
            }
        }

        private void tb_PolyRegressionOrder_TextChanged(object sender, TextChangedEventArgs e)
        {
            /// parse change value and update plot

            if (int.TryParse(tb_PolyRegressionOrder.Text, out int result))
            {
                // Orders outside 1 to 10 reset to 3; the plot is redrawn only when the text parses
                // as an integer.
                if (result <= 0 || result > 10)
                {
                    result = 3;
                    this.tb_PolyRegressionOrder.Text = "3";
                    order = result;

                }
                else
                {
                    /// polyregression order
                    order = result;
                }

                /// update plot
                UpdatePitStopScenario();
            }


        }

        private void InsertLastLapTime_Click(object sender, RoutedEventArgs e)
        {
            int playerCarIndex = MainWindow.m_playerCarIndex;
            // The current lap count is used as the lap index into the player's lap time table.
            int laps = MainWindow.data_lap[playerCarIndex];
            double lapTime = MainWindow.data_lapTime[playerCarIndex, laps];

            // The placeholder text is replaced outright; any other comment gets the time appended
            // after a space.
            if (this.tb_setupComment.Text == "Enter your comment here")
            {
                this.tb_setupComment.Text = MainWindow.timeFormat(lapTime);
            }
            else
            {
                this.tb_setupComment.Text += " " + MainWindow.timeFormat(lapTime);
            }


        }

    }

}
