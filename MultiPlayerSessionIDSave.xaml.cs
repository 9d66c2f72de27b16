/*
 * Saves the session id shown in lb_SessionId under the name typed into tb_SessionName by appending
 * an "id;name" line to MultiplayerSessionID.csv in the telemetry directory. Ids already in
 * MainWindow.dirSessionId are refused. After a save, the dictionary is reloaded and the
 * preferences combo box is rebound to its values, so the new name appears there.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace TeamTelemetry_F1_2023
{
    public partial class MultiPlayerSessionIDSave : Window
    {
        public MultiPlayerSessionIDSave()
        {
            InitializeComponent();
        }

        private void Bt_SaveMultiPlayerSessionId_Click(object sender, RoutedEventArgs e)
        {
            
            string filename = Path.Combine(MainWindow.telemetryDirectory, "MultiplayerSessionID.csv");
            // The duplicate check uses the in-memory dictionary and not the file, so dirSessionId
            // has to be loaded already.
            if (MainWindow.dirSessionId.ContainsKey(lb_SessionId.Content.ToString()))
            {
                MessageBox.Show("Session Id " + lb_SessionId.Content.ToString() + " is already existing!");
                return;
            }

            try
            {
                using (StreamWriter sw = File.AppendText(filename))
                {
                    // The semicolon separates the id from the name in each line of the file.
                    string line = lb_SessionId.Content.ToString() + ";" + tb_SessionName.Text;
                    sw.WriteLine(line);
                    sw.Close();
                }
            }
            catch
            {
                MessageBox.Show("Can't write save-file. Is it open somewhere?");
            }
            // The reload, rebind and hide also run when writing the file failed.
            MainWindow.getDirectorySessionId();
            MainWindow.windowPreferences.cmb_MultiPlayerSessionID.ItemsSource = MainWindow.dirSessionId.Values.ToList();
            Visibility = System.Windows.Visibility.Collapsed;
        }

        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            // block closing window to keep instance
            e.Cancel = true;
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        private void Window_Closed(object? sender, EventArgs e)
        {
            // allow closing window to dispose instance
            this.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
