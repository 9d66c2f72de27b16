/*
 * Dialog that names the selected career session. It rejects a session id already in
 * MainWindow.CareerSessionIdTable and appends "sessionId;name" to CareerSeasonIDTable.csv in the
 * telemetry directory. It then adds the pair to the in-memory table and rebinds the session combo
 * box to the table's names. Both buttons collapse the window rather than closing it.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    public partial class FinishSeasonDialog : Window
    {

        public FinishSeasonDialog()
        {
            InitializeComponent();
            Closing += MainWindow.HideOnClosing;
        }

        private void btnDialogOk_Click(object sender, RoutedEventArgs e)
        {

            string m_seasonFile = Path.Combine(MainWindow.telemetryDirectory, "CareerSeasonIDTable.csv");

            // Does SessionId already exist?
            if (MainWindow.CareerSessionIdTable.ContainsKey(MainWindow.windowTab.sessionIdSelected))
            {
                MessageBox.Show("Session Id " + MainWindow.windowTab.sessionIdSelected + " is already existing!");
                return;
            }

            // Write to save-file
            try
            {

                // AppendText creates the file if it does not exist and otherwise adds to its end.
                using (StreamWriter seasonFile = File.AppendText(m_seasonFile))
                {
                    string writeLine = "";
                    // For example, session id "123" and season name "Season 1" give the line
                    // "123;Season 1".
                    writeLine = MainWindow.windowTab.sessionIdSelected;
                    writeLine += ";";
                    writeLine += TbSaveSeasonId.Text;
                    seasonFile.WriteLine(writeLine);
                    seasonFile.Close();
                }
            }
            catch 
            { 
                MessageBox.Show("Can't write save-file. Is it open somewhere?");
            }


            // This runs even after a failed write, so the pair is in memory but not in the file.
            MainWindow.CareerSessionIdTable.Add(MainWindow.windowTab.sessionIdSelected, TbSaveSeasonId.Text);

            // Load this date into our ComboBox for SessionIds
            List<string> tempList = MainWindow.CareerSessionIdTable.Values.ToList();
            // The combo box lists season names, not ids; assigning a new list makes it show the
            // added entry.
            MainWindow.windowTab.cmb_CareerSessionId.ItemsSource = tempList;

            // Hide Dialog
            Visibility = Visibility.Collapsed;

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }
    }


}
