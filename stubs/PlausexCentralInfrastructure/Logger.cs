// Stand-in for the file logger of PlausexCentralInfrastructure, an outside library that cannot be
// had here: it appends each message as a line to the file at LogFilePath.
using System;
using System.IO;
using PlausexCentralInfrastructure.Interfaces;

namespace PlausexCentralInfrastructure
{
    /// <summary> Schreibt Protokollzeilen in eine Datei </summary>
    public class Logger : ILogger
    {
        public Logger(string logFilePath)
        {
            LogFilePath = logFilePath;
        }

        public string LogFilePath { get; set; }

        /// <summary> Fehlerzeilen tragen Datum und Zeit </summary>
        public void WriteErrorLog(string sMessage)
        {
            File.AppendAllText(LogFilePath, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " " + sMessage + Environment.NewLine);
        }

        public void WriteMessage(string sMessage)
        {
            File.AppendAllText(LogFilePath, sMessage + Environment.NewLine);
        }
    }
}
