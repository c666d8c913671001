using Concevis.Data.Common;
using PlausexCentralInfrastructure;
using PlausexCentralInfrastructure.Interfaces;
using SolleFen.ImportModel;
using System;
using System.Data;

namespace SolleFen.Interfaces
{
    /// <summary>
    /// Each step of an import runs on the connection and transaction handed in, so a failure
    /// anywhere can roll back the whole run.
    /// </summary>
    public interface IImportBehavior
    {
        /// <summary>
        /// Logger zum Aufzeichnen der Protokollierung während des Imports
        /// </summary>
        ILogger Logger { get; set; }

        /// <summary>
        /// ID-Generierung für (PL -> WG) Importlauf
        /// </summary>
        Importlauf Importlauf { get; set; }

        /// <summary>
        /// Zeitpunkt Start Import
        /// </summary>
        DateTime StartTime { get; set; }

        /// <summary>
        /// Zeitpunkt Ende Import
        /// </summary>
        DateTime EndTime { get; set; }

        /// <summary>
        /// Prüfung der Voraussetzungen, bevor der Import durchgeführt wird. 
        /// Fehlt z.B. die Einstellung der Lieferfrist im Kanton wird False returned.
        /// Es wird keine Exception geworfen!
        /// </summary>
        /// <returns>true, wenn der Import durchgeführt werden kann, ansonsten false</returns>
        bool Prerequisites(ImportModel2.XmlDossiers xml, string sXmlFile, IDbConnection dbConnection, IDbTransaction dbTransaction);

        /// <summary>
        /// Liefert neue Db-Sequence
        /// </summary>
        /// <param name="dbObjectFactory"></param>
        /// <param name="sSequenceName"></param>
        /// <returns></returns>
        int GetNextID(CDbObjectFactory dbObjectFactory, string sSequenceName);

        /// <summary>
        /// Overload without a factory argument, for callers that hold no own object factory.
        /// </summary>
        int GetNextID(string sSequenceName);

        /// <summary>
        /// By default the raw-data table is opened; pass false to get the productive table of the
        /// same name.
        /// </summary>
        DataTable OpenTable(string sTableName, bool bRohdaten = true);

        /// <summary>
        /// Steuerung, wenn fertig geschrieben wurde.
        /// </summary>
        void InsertTable(DataTable dt, IDbConnection dbConnection, IDbTransaction dbTransaction, bool bOverwrite = false);

        /// <summary>
        /// bereinigt Daten aus Rohdatentabellen, die aufgrund einiger Kriterien aus den Datentabellen entfernt werden können.
        /// z.B. keine gültige Berechtigung oder Unterbrüche in der Leistung
        /// </summary>
        /// <returns></returns>
        bool CleanData(IDbConnection dbConnection, IDbTransaction dbTransaction);

        /// <summary>
        /// Zur Elementeliminierung gemäss den Import-Parametern die im Schema spezifiziert sind.
        /// z.B. zu alte Dossierinformationen (MData.save_dt .vs. Limit), was einer zwangsläufigen Sperrung der 
        /// gelieferten Stammdaten für die weitere Verarbeitung entspricht.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        void Exclude<T>(T list, string sTableName, IDbConnection dbConnection, IDbTransaction dbTransaction);

        /// <summary>
        /// setzt einen default Wert für den Db-Insert, falls nicht zwingend notwendige Felder im XML-File fehlen.
        /// </summary>
        /// <param name="datatype"></param>
        /// <returns></returns>
        object SetDefaultValueForDbField(Type datatype);

        /// <summary>
        /// Fields are encrypted before they reach the database, so later lookups on such a field
        /// have to compare encrypted values.
        /// </summary>
        string EncryptString(string sSource);

        /// <summary>
        /// Testet ob die übergebene Sozialversicherungsnummer gültig ist.
        /// </summary>
        /// <param name="sVersichertennummer">VSnr</param>
        /// <returns>true wenn gültiges Format</returns>
        bool TestVersichertennummer(string sVersichertennummer);

        /// <summary>
        /// verschiebt die Rohdatensätze vom aktuellen Import in produktiven Bereich
        /// </summary>
        /// <param name="nImportlaufId">komplette importierte Datensätze vom Importlauf</param>
        void SubmitSuccess(int nImportlaufId, IDbConnection dbConnection, IDbTransaction dbTransaction);

        /// <summary>
        /// Run before any records are processed, so that the protocol opens with the file name.
        /// </summary>
        void WriteLoggerHeader(string sXmlFile);
        /// <summary>
        /// Takes the open transaction, so counts include rows written by this run that are not yet
        /// committed.
        /// </summary>
        void WriteLoggerStatistics(ImportModel2.XmlDossiers xml, IDbConnection dbConnection, IDbTransaction dbTransaction);
    }
}
