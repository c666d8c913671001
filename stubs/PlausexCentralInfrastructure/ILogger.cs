// Stand-in for the logger interface of PlausexCentralInfrastructure, an outside library that
// cannot be had here: only the members the project calls.
namespace PlausexCentralInfrastructure.Interfaces
{
    /// <summary> Protokoll eines Imports </summary>
    public interface ILogger
    {
        /// <summary> Datei, an die das Protokoll angehängt wird </summary>
        string LogFilePath { get; set; }

        void WriteErrorLog(string sMessage);

        void WriteMessage(string sMessage);
    }
}
