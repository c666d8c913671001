/*
 * Runs one import from the command line. It takes the delivery file and an optional schema, and
 * reads the connection string, user id and key path from the environment, each with a built-in
 * fallback. A Logger writes to a .log file next to the delivery. The ISOSOracleImport behavior is
 * handed to Importer, which runs PerformImport first and ExecuteProcessAllImportlauf only when
 * that returns true. The exit code is 0 on success, 1 on failure and 2 when no file is named.
 */
using System;
using System.IO;
using PlausexCentralInfrastructure;
using SolleFen.ImportBehavior;

namespace SolleFen.Example
{
    /// <summary>
    /// Importiert eine Lieferung wie ein Aufrufer der Bibliothek:
    /// dotnet run --project example -- LIEFERUNG.xml [SCHEMA.xsd]
    /// Einstellungen: SOLLEFEN_CONNECTION, SOLLEFEN_USER_ID, SOLLEFEN_AES_KEY
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Aufruf: Example LIEFERUNG.xml [SCHEMA.xsd]");
                return 2;
            }

            string sXmlFile = Path.GetFullPath(args[0]);
            string sSchemaFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "Schema", "dossiers.xsd");
            string sConnectionString = Environment.GetEnvironmentVariable("SOLLEFEN_CONNECTION") ?? "Server=127.0.0.1;Port=3307;User ID=sollefen;Database=sollefen";
            // Only an unset SOLLEFEN_USER_ID falls back to 2; a value that is set but is not a
            // whole number makes int.Parse throw a FormatException before anything is imported.
            int nUserId = int.Parse(Environment.GetEnvironmentVariable("SOLLEFEN_USER_ID") ?? "2");
            string sAESKeyPath = Environment.GetEnvironmentVariable("SOLLEFEN_AES_KEY") ?? "aes.key";
            // ChangeExtension replaces the delivery's extension, so C:\in\LIEFERUNG.xml logs to
            // C:\in\LIEFERUNG.log.
            string sProtocol = Path.ChangeExtension(sXmlFile, ".log");

            Logger logger = new Logger(sProtocol);
            ISOSOracleImport importBehavior = new ISOSOracleImport(sConnectionString, logger, nUserId, sAESKeyPath);
            Importer importer = new Importer(importBehavior, sConnectionString);

            bool bResult = importer.PerformImport(sXmlFile, sSchemaFile);
            if (bResult)
            {
                bResult = importer.ExecuteProcessAllImportlauf(null, 1);
            }

            Console.WriteLine("Import: " + (bResult ? "erfolgreich" : "fehlgeschlagen"));
            if (!string.IsNullOrEmpty(importer.LastErrorMessage))
            {
                Console.WriteLine("Meldung: " + importer.LastErrorMessage);
            }
            Console.WriteLine("Protokoll: " + sProtocol);
            return bResult ? 0 : 1;
        }
    }
}
