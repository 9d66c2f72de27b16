using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace TeamTelemetry_F1_2023;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
    /// <summary>
    /// Counts the crash in the ini file; the exception is left unhandled, so the program still ends.
    /// </summary>
    private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        if (File.Exists(TeamTelemetry_F1_2023.MainWindow.telemetryIni))
        {
            TeamTelemetry_F1_2023.MainWindow.TT_Crashes++;
            TeamTelemetry_F1_2023.MainWindow.WriteIniFile();
        }
    }
}
