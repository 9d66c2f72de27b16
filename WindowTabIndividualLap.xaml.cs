/*
 * Looks up a lap recording's stored row in the SQLite database by file name and copies its
 * weekend, session and track identifiers into MainWindow's shared static fields. The name is first
 * reduced to its form without the compressed extension. After the lookup, setup data is prepared
 * whether or not the query succeeded.
 */
using System;
using System.Data;
using System.Windows;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using System.Windows.Controls;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using MathNet.Numerics;
using System.Security.Permissions;
using MySqlConnector;

namespace TeamTelemetry_F1_2023
{
    public partial class TabWindow : System.Windows.Window
    {


        public void prepareLapDataFilename(String fileName)
        {
            
            // When the name contains ".gz", the last three characters are removed, so "lap12.gz"
            // becomes "lap12" and matches the file column.
            if (fileName.Contains(".gz"))
            {
                fileName = fileName.Substring(0, fileName.Length - 3);
            }
            

            // Nothing is looked up or prepared unless MainWindow.pDatabase is set.
            if (MainWindow.pDatabase)
            {
                try
                {
                    MainWindow.sqlite_conn = new SQLiteConnection("Data Source =" + MainWindow.pathDatabaseFile + ";Version=3;New=True;Compress=True;");
                    MainWindow.sqlite_conn.Open();
                    MainWindow.sqlite_cmd = MainWindow.sqlite_conn.CreateCommand();
                    MainWindow.sqlite_cmd.CommandText = "SELECT * FROM database WHERE file=@file;";
                    MainWindow.sqlite_cmd.Parameters.AddWithValue("@file", fileName);
                    MainWindow.sqlite_cmd.ExecuteNonQuery();
                    MainWindow.sqlite_datareader = MainWindow.sqlite_cmd.ExecuteReader();
                    while (MainWindow.sqlite_datareader.Read())
                    {

                        // Columns are read by position, so these indexes depend on the database
                        // table's column order.
                        Int64 tmpDataWeekendId = MainWindow.sqlite_datareader.GetInt64(32);
                        Int64 tmpDataSessionId = MainWindow.sqlite_datareader.GetInt64(33);
                        Int16 tmpDataSessionType = MainWindow.sqlite_datareader.GetInt16(47);
                        Int16 tmpDataSessionNumberByType = MainWindow.sqlite_datareader.GetInt16(5);
                        String tmpDataWeekendTrack = MainWindow.sqlite_datareader.GetString(03);
                        infoLapTimeLapString = MainWindow.sqlite_datareader.GetString(10);
                        

                        // Each matching row overwrites these shared fields and calls resetLapComp,
                        // so the last row read is the one that remains.
                        MainWindow.dataWeekendId = tmpDataWeekendId;
                        MainWindow.dataSessionId = tmpDataSessionId;
                        MainWindow.dataWeekendTrack = tmpDataWeekendTrack;

                        MainWindow.m_sessionLinkIdentifier = tmpDataSessionId;

                        resetLapComp();
                        
                    }

                }
                catch (Exception e)
                {
                    // Any failure while opening, querying or reading is logged with a timestamp
                    // and not rethrown.
                    MainWindow.SimpleDebugText(DateTime.Now.ToString() + ": Load Measurement / lap assignment problem: " + e.Message); 
                }

                // Runs after the try block, so it also runs when the lookup failed.
                prepareSetupData(1);
            }

        }

    }
}
