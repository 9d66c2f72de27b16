using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TeamTelemetry_F1_2023
{
    /// <summary>
    /// The recording: the receiver hands each decoded packet to the LapRecorder, and what it
    /// records is written here as the options allow: each lap of the player as a row of the local
    /// Database table (pDatabase) and as a measurement file under pathMeasString (pMeasurement,
    /// gzipped with pZipMeasurement); each finished session as a Career row (pDatabase), its
    /// results (pAutoSaveResult) and its JSON export (pJsonExport) under pathResultString; and
    /// the map of a track that has none (Tracks\Track_id.csv from a whole lap, Tracks\Box_id.csv
    /// from a drive through the pit lane, beside the program). Runs on the receiver thread; a
    /// failing write is noted in the debug file.
    /// </summary>
    public partial class MainWindow
    {
        private static LapRecorder recorder;

        private static void RecordPacket(PacketHeader p)
        {
            recorder ??= new LapRecorder
            {
                Tracks = mTrack, Cars = mF1Car, Teams = mTeam, TyreLong = mTyreLong, TyreCompound = mTyreCompound,
                FuelMix = mFuelMix, Sessions = mSession2, ResultStatus = mResultStatus,
                Weather = Enumerable.Range(0, 6).Select(w => langOptionsGeneralmWeather[w, pLanguage]).ToArray(),
                LapCompleted = WriteLap, PitLaneDriven = WriteBox, SessionFinished = WriteSession
            };
            recorder.Add(p);
        }

        private static void WriteLap(RecordedLap lap)
        {
            try
            {
                string file = Path.Combine(pathMeasString, lap.FileName);
                lap.KpiFullLoad = data_fullLoad[m_playerCarIndex, lap.Lap];
                lap.KpiCoasting = data_coasting[m_playerCarIndex, lap.Lap];
                lap.KpiSteer = data_KPIsteer[m_playerCarIndex, lap.Lap];
                if (pMeasurement)
                {
                    Directory.CreateDirectory(pathMeasString);
                    lap.SaveMeasurement(file, setupComment, pZipMeasurement);
                }
                if (pDatabase)
                    LapRecorder.Insert(pathDatabaseFile, "Database", lap.DatabaseRow(file, setupName));
                if (lap.Complete)
                    WriteTrackFile("Track_", lap.TrackId, lap.TrackLines());
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Lap " + lap.Lap + " not recorded: " + ex.Message);
            }
        }

        private static void WriteBox(int trackId, List<string> lines)
        {
            try
            {
                WriteTrackFile("Box_", trackId, lines);
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Pit lane of track " + trackId + " not recorded: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes Tracks\Track_id.csv or Tracks\Box_id.csv beside the program, where the track has none.
        /// </summary>
        private static void WriteTrackFile(string kind, int trackId, List<string> lines)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tracks\\" + kind + trackId + ".csv");
            if (File.Exists(path))
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// The finished session: names as the program keeps them for the drivers (the game's
        /// otherwise), then the Career row (none for a Time Trial, session type 18, which the
        /// Career tab would count as a race), the results and the JSON export.
        /// </summary>
        private static void WriteSession(RecordedSession s)
        {
            try
            {
                for (int i = 0; i < 22; i++)
                    if (driverName[m_driverIdAbr[i]] != "")
                        s.Names[i] = driverName[m_driverIdAbr[i]];
                if (pDatabase && s.SessionType != 18)
                    LapRecorder.Insert(pathDatabaseFile, "Career", s.CareerRow());
                if (pAutoSaveResult && s.Classification.Length > 0)
                    File.WriteAllText(Path.Combine(pathResultString, s.FileName("Result") + ".json"), s.ResultsJson());
                if (pJsonExport)
                    File.WriteAllText(Path.Combine(pathResultString, s.FileName("Export") + ".json"), s.ExportJson());
            }
            catch (Exception ex)
            {
                SimpleDebugText(DateTime.Now.ToString() + ": Session not recorded: " + ex.Message);
            }
        }
    }
}
