/*
 * Drives the widget part of the preferences window: an in-app update download, size sliders and
 * visibility checkboxes for the race widget windows on MainWindow, and saving or loading settings
 * files. The update button picks a URL, clears old installers from the telemetry directory and
 * starts an asynchronous download into the shared filename field. Progress and completion handlers
 * then update the progress bar, check the file and offer to run an update script before the
 * application exits. Sliders and checkboxes write straight into MainWindow's static windows and
 * pWidget flags. Saving first copies the form into the settings with TakeOverSettings, and loading
 * refreshes the form afterwards with UpdateSettings.
 */
#region Using Directives


using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Diagnostics;
using static TeamTelemetry_F1_2023.MainWindow;

#endregion

namespace TeamTelemetry_F1_2023
{
    public partial class Preferences : Window
    {

        /// <summary>
        /// Stores the target path in the filename field, not a local, because
        /// wc_DownloadFileCompleted later reads that field to measure the downloaded file.
        /// </summary>
        private void BtnUpdateClick(object sender, RoutedEventArgs e)
        {

            Uri url = new Uri("http://downloads.example/wp-content/uploads/2021/05/Tt2020_0_3_2_54_Setup.exe");

            filename = Path.Combine(MainWindow.telemetryDirectory, "Tt2024_Update_Setup.exe");
            string filenameold = Path.Combine(MainWindow.telemetryDirectory, "Tt2021_Update_Setup.exe");

            // SelectedIndex is -1 when nothing is chosen, so the default URL is kept. Otherwise
            // entry n maps to listTtVersions[n], so the combo box items and that list must stay in
            // the same order.
            if (cmb_teamTelemetryVersion.SelectedIndex >= 0) url = listTtVersions[cmb_teamTelemetryVersion.SelectedIndex];

            try
            {

                // Deletes the installer from any earlier run so that the later size check measures
                // only the new download. The older installer name is cleared as well.
                if (File.Exists(filename))
                    File.Delete(filename);

                if (File.Exists(filenameold))
                    File.Delete(filenameold);

                HttpClient client = new HttpClient();
                WebClient NotBrowser = new WebClient();
                // DownloadFileAsync returns at once. Failures during the transfer reach
                // wc_DownloadFileCompleted through e.Error, not the catch below, which only sees
                // exceptions raised before or while the download starts, such as a locked file
                // that can't be deleted.
                NotBrowser.DownloadFileAsync(url, filename);
                Console.WriteLine("Downloading.." + url);
                NotBrowser.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
                NotBrowser.DownloadFileCompleted += new AsyncCompletedEventHandler(wc_DownloadFileCompleted);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }

        }

        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            LbUpdataProgress.Visibility = Visibility.Visible;
            // ProgressPercentage runs from 0 to 100, so with a Maximum of 100 a value of 40 fills
            // the bar to 40 percent.
            prg_update.Value = e.ProgressPercentage;


            if (prg_update.Value == prg_update.Maximum)
            {
                prg_update.Value = prg_update.Maximum;
            }
        }

        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null)           // no error happened durring download, this avoids to proceed if no valid version-checkup is available
            {
                FileInfo fileInfo = new FileInfo(filename);
                // Any file of 100000 bytes or less is treated as a failed download and gets the
                // same message as a transfer error. For example, a 5000-byte file falls to the
                // else branch.
                if (fileInfo.Length > 100000)           // just to be shure the exe file is valid
                {
                    string text = "Download complete! Press Yes to install. TeamTelemetry will be closed automatically";

                    LbUpdataProgress.Visibility = Visibility.Hidden;

                    // Answering No leaves the downloaded installer in place and the application
                    // running, with the progress label already hidden.
                    if (MessageBox.Show(text,
                                       "Decision",
                                       MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Update.vbs is looked up in the application's base directory, not the
                        // telemetry directory. It is started through the shell (UseShellExecute)
                        // so Windows chooses the program for the .vbs extension.
                        string filenameVB = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update.vbs");

                        Process cmd = new Process();
                        cmd.StartInfo = new ProcessStartInfo(filenameVB) { UseShellExecute = true };
                        cmd.Start();

                        // Settings are written before Environment.Exit, which ends the process at
                        // once, so anything not saved by this point would be lost.
                        MainWindow.WriteIniFile();


                        Environment.Exit(0);
                    }
                }
                else
                    MessageBox.Show("Unable to download exe, please check your connection", "Download failed!");
            }
            else
                MessageBox.Show("Unable to download exe, please check your connection", "Download failed!");
        }

        private void Sld_SizeWidget3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is used directly as the window width in WPF units. The height is
            // left unchanged.
            MainWindow.windowRace3.Width = Sld_SizeWidget3.Value;
        }

        private void Sld_SizeWidget4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // Widget 4 has two window variants chosen by pW4Selection. Any value other than
            // "Legacy" or "Speedo_V1" makes the slider do nothing.
            if (MainWindow.pW4Selection == "Legacy")
            {
                MainWindow.windowRace4.Width = Sld_SizeWidget4.Value;
            }
            else if (MainWindow.pW4Selection == "Speedo_V1")
            {
                MainWindow.windowRaceSpeedo_V1.Width = Sld_SizeWidget4.Value;

            }
        }

        private void Sld_SizeWidget5_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MainWindow.windowRace5.Width = Sld_SizeWidget5.Value;
        }

        /// <summary>
        /// Despite its generic name, this handler sizes widget 2 from Sld_SizeWidget2.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MainWindow.windowRace2.Width = Sld_SizeWidget2.Value;
        }

        private void Sld_SizeWidget1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MainWindow.windowRace1.Width = Sld_SizeWidget1.Value;
        }

        private void Sld_SizeWidget0_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MainWindow.windowRace0.Width = Sld_SizeWidget0.Value;
        }

        private void pChk_Widget0_Checked(object sender, RoutedEventArgs e)
        {
            // A widget is shown only while pChk_GIW is checked. Otherwise checking the box changes
            // nothing, and pWidget0 keeps its previous value.
            if (pChk_GIW.IsChecked == true)
            {
                MainWindow.windowRace0.Show();
                MainWindow.pWidget0 = true;
            }
        }

        private void pChk_Widget0_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking always hides the window and clears the flag, whatever the state of
            // pChk_GIW.
            MainWindow.windowRace0.Hide();
            MainWindow.pWidget0 = false;
        }

        private void pChk_Widget1_Checked(object sender, RoutedEventArgs e)
        {
            if (pChk_GIW.IsChecked == true)
            {
                MainWindow.windowRace1.Show();
                MainWindow.pWidget1 = true;
            }
        }

        private void pChk_Widget1_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowRace1.Hide();
            MainWindow.pWidget1 = false;
        }

        private void pChk_Widget2_Checked(object sender, RoutedEventArgs e)
        {
            if (pChk_GIW.IsChecked == true)
            {
                MainWindow.windowRace2.Show();
                MainWindow.pWidget2 = true;
            }
        }

        private void pChk_Widget2_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowRace2.Hide();
            MainWindow.pWidget2 = false;
        }

        private void pChk_Widget3_Checked(object sender, RoutedEventArgs e)
        {
            if (pChk_GIW.IsChecked == true)
            {
                MainWindow.windowRace3.Show();
                MainWindow.pWidget3 = true;
            }
        }

        private void pChk_Widget3_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowRace3.Hide();
            MainWindow.pWidget3 = false;
        }

        private void pChk_Widget5_Checked(object sender, RoutedEventArgs e)
        {
            if (pChk_GIW.IsChecked == true)
            {
                MainWindow.windowRace5.Show();
                MainWindow.pWidget5 = true;
            }
        }

        private void pChk_Widget5_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.windowRace5.Hide();
            MainWindow.pWidget5 = false;
        }

        private void pChk_Widget4_Checked(object sender, RoutedEventArgs e)
        {
            if (pChk_GIW.IsChecked == true)
            {
                // Only the variant named by pW4Selection is shown, but both variants set the same
                // pWidget4 flag.
                if (MainWindow.pW4Selection == "Legacy")
                {
                    MainWindow.windowRace4.Show();
                    MainWindow.pWidget4 = true;
                }
                else if (MainWindow.pW4Selection == "Speedo_V1") // speedometer RPM windows
                {
                    MainWindow.windowRaceSpeedo_V1.Show();
                    MainWindow.pWidget4 = true;
                }
            }
        }

        private void pChk_Widget4_Unchecked(object sender, RoutedEventArgs e)
        {
            // Both variants are hidden because either one may be open, for example if pW4Selection
            // changed after it was shown.
            MainWindow.windowRace4.Hide();
            MainWindow.windowRaceSpeedo_V1.Hide();
            MainWindow.pWidget4 = false;
        }

        private void Button_SaveSettings(object sender, RoutedEventArgs e)
        {
            // Copies the current form values into the settings so the saved file matches what the
            // user sees.
            TakeOverSettings();

            string filename = "";

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "*.ttSettings|*.ttSettings";

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = MainWindow.telemetryDirectory;
            dlg.Filter = "*.ttSettings|*.ttSettings";
            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;

                // dlg.FileName is a full path, so Path.Combine returns it unchanged and the file
                // goes where the user chose, even outside the telemetry directory.
                string fullname = Path.Combine(MainWindow.telemetryDirectory, filename);


                Console.WriteLine("Path to my rename-file: " + fullname);

                MainWindow.SaveSettingsToFile(fullname, false);
         

            }
        }

        /// <summary>
        /// Closing takes the form over into the settings and hides the window; the settings are
        /// then written to the general settings file.
        /// </summary>
        private void Button_SaveExit(object sender, RoutedEventArgs e)
        {
            Close();
            MainWindow.SaveSettingsToFile(MainWindow.pathSettings, true);
        }

        private void Button_LoadSettings(object sender, RoutedEventArgs e)
        {
            string filename = "";

            OpenFileDialog sfd = new OpenFileDialog();
            sfd.Filter = "*.ttSettings|*.ttSettings";

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = MainWindow.telemetryDirectory;
            dlg.Filter = "*.ttSettings|*.ttSettings";
            if (dlg.ShowDialog() == true)
            {
                filename = dlg.FileName;


                // As when saving, combining with the dialog's full path leaves that path
                // unchanged.
                MainWindow.LoadSettingsFromFile(Path.Combine(MainWindow.telemetryDirectory, filename), false);

            }
            // Runs even if the dialog was cancelled, so the form is refreshed from whatever
            // settings are current.
            UpdateSettings();
        }

    }
}
