using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The StreamLabs files (Options, UDP: StreamLabs): text files in pathStreamLabs that a
    /// streaming program shows as text sources, rewritten every pStreamLabsCycle milliseconds on a
    /// background task while the option is on.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Starts the background task; called once when the main window opens.
        /// </summary>
        public static void StartStreamFiles()
        {
            Task.Run(async () =>
            {
                string lastError = "";
                while (true)
                {
                    await Task.Delay(Math.Max(100, pStreamLabsCycle));
                    if (!pStreamLabs)
                        continue;
                    try
                    {
                        WriteStreamFiles();
                        lastError = "";
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message != lastError)
                            BackgroundLog(DateTime.Now.ToString() + ": StreamLabs files not written: " + ex.Message);
                        lastError = ex.Message;
                    }
                }
            });
        }

        /// <summary>
        /// Writes each stream file of SessionRows.StreamFiles once the lap data and participants
        /// have come.
        /// </summary>
        private static void WriteStreamFiles()
        {
            PacketLapData lap = m_lastLapData;
            PacketParticipantsData pa = m_lastParticipants;
            if (lap == null || pa == null)
                return;
            Directory.CreateDirectory(pathStreamLabs);
            var history = (PacketSessionHistoryData[])m_lastSessionHistory.Clone();
            foreach (KeyValuePair<string, string> file in SessionRows.StreamFiles(m_lastSession, lap, pa, history, m_playerCarIndex, RowNames()))
                File.WriteAllText(Path.Combine(pathStreamLabs, file.Key), file.Value);
        }
    }
}
