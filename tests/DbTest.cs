/*
 * Gives every database test the same starting point and shared helpers. The constructor empties
 * the import tables and deletes providers from id 400 up. Tests then build an importer through
 * CreateImporter or Behavior, feed it the sample file or XML built by Delivery and Dossier, and
 * check the tables with Count and Scalar. Each instance has its own temporary folder holding a
 * fresh key file and the protocol file, so the file paths a test passes in belong to that test
 * alone.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Oracle.ManagedDataAccess.Client;
using PlausexCentralInfrastructure;
using SolleFen.ImportBehavior;
using SolleFen.ImportModel2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolleFen.Tests
{
    /// <summary>
    /// Base of the tests on the database (db/start.sh): each test starts without import data and
    /// without the providers a test adds (ids from 400).
    /// </summary>
    public abstract class DbTest
    {
        /// <summary>
        /// If SOLLEFEN_CONNECTION is not set, the local default database is used.
        /// </summary>
        protected static readonly string ConnectionString = Environment.GetEnvironmentVariable("SOLLEFEN_CONNECTION") ?? "Server=127.0.0.1;Port=3307;User ID=sollefen;Database=sollefen";
        protected static readonly string Sample = Path.Combine(AppContext.BaseDirectory, "dossiers_2024.xml");
        protected static readonly string Schema = Path.Combine(AppContext.BaseDirectory, "Schema", "dossiers.xsd");
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a new folder.
        /// </summary>
        protected readonly string Folder = Directory.CreateTempSubdirectory("sollefen").FullName;
        protected readonly string KeyPath;

        private static readonly string[] m_sImportTables =
        {
            "import_laeufe", "soz_leistungstraeger_lieferung", "soz_leistungstraeger_registration", "soz_leistungstraeger_datenimport",
            "roh_sh_dossier", "roh_antragsteller", "roh_antragsteller_albv", "roh_antragsteller_bedarf", "roh_antragsteller_einkommen",
            "roh_antragsteller_erwerbsit", "roh_sh_ausgabe", "roh_sh_bedarf", "roh_sh_massnahme", "roh_sh_merkmal", "roh_sh_auszahlung_monat",
            "roh_sh_zusatzeinkommen", "roh_sh_wbsl_einkommen", "roh_ue_person", "roh_ue_person_albv", "roh_ue_person_bedarf",
            "roh_ue_person_erwerbsit", "roh_ue_person_einkommen", "roh_hh_person", "sh_dossier", "sec_sh_dossier", "soz_traeger_nicht_exp_dossiers"
        };

        protected DbTest()
        {
            KeyPath = Path.Combine(Folder, "aes.key");
            // The 32 random bytes are written as Base64, so each test encrypts with its own key.
            // Any expected encrypted value has to be computed with this same KeyPath.
            File.WriteAllText(KeyPath, Convert.ToBase64String(System.Security.Cryptography.RandomNumberGenerator.GetBytes(32)));
            // Tests run one at a time (assembly attribute above) because every test wipes these
            // shared tables.
            foreach (string sTable in m_sImportTables)
            {
                Execute("DELETE FROM " + sTable);
            }
            // Providers from id 400 up are ones a test inserted itself, such as 401 in the
            // Failures setup.
            Execute("DELETE FROM sozialleistungstraeger WHERE sozialleistungstraeger_id >= 400");
        }

        protected ISOSOracleImport Behavior(int nUserId = 2)
        {
            // The protocol goes into the test's folder, and Protocol reads it back from there.
            return new ISOSOracleImport(ConnectionString, new Logger(Path.Combine(Folder, "protokoll.log")), nUserId, KeyPath);
        }

        protected Importer CreateImporter(int nUserId = 2)
        {
            return new Importer(Behavior(nUserId), ConnectionString);
        }

        protected string Protocol()
        {
            return File.ReadAllText(Path.Combine(Folder, "protokoll.log"));
        }

        /// <summary> A delivery for the year 2024 with the given dossier elements </summary>
        protected static string Delivery(params string[] dossiers)
        {
            // The info block is fixed: survey year 2024 and feedbackSprache 2, which is the
            // language PerformImportXmlString is expected to return. Dossier elements follow it
            // unchanged.
            return "<dossiers xmlns=\"http://xmlns.sasta.ch/dossiers/15\"><infos><ffsInfos><ffsId>T</ffsId><ffsVersion>1</ffsVersion></ffsInfos>"
                + "<expInfos><exportId>E</exportId><sedexId>S</sedexId><feedbackSprache>2</feedbackSprache><erhebungsjahr>2024</erhebungsjahr>"
                + "<exportDatum>2025-01-31</exportDatum><istProd>false</istProd><vollLieferung>true</vollLieferung></expInfos>"
                + "<dossiersInfos><totDossiers>1</totDossiers></dossiersInfos></infos>" + string.Concat(dossiers) + "</dossiers>";
        }

        /// <summary> A kept dossier of provider nSozId with the given inner XML and applicant attributes </summary>
        protected static string Dossier(int nSozId, int nNummer, string sAntragsteller = "", string sInner = "", int nJahr = 2024)
        {
            // The arguments fill the placeholders: {0} provider, {1} dossier number, {2} raw
            // attribute text inside antragsteller, {3} year, {4} inner XML after antragsteller.
            // For example, Dossier(101, 7, "x=\"1\"") gives <antragsteller x="1"/>.
            return string.Format("<dossier gemeinde_id=\"230\" sozialleistungstraeger_id=\"{0}\" sh_leistungstyp_id=\"1\" jahr=\"{3}\" b_neubezuegerrecord=\"1\" dossiernummer=\"{1}\""
                + " sh_leistungsart_id=\"1\" anz_personen_ue=\"1\" b_bezug_stichtag=\"1\"><antragsteller {2}/>{4}</dossier>", nSozId, nNummer, sAntragsteller, nJahr, sInner);
        }

        protected string WriteFile(string sName, string sXml)
        {
            string sPath = Path.Combine(Folder, sName);
            File.WriteAllText(sPath, sXml);
            return sPath;
        }

        protected static XmlDossiers ReadSample()
        {
            // The root override tells XmlSerializer to match the dossiers element in the namespace
            // the sample uses.
            XmlRootAttribute root = new XmlRootAttribute("dossiers") { Namespace = "http://xmlns.sasta.ch/dossiers/15" };
            using (FileStream stream = File.OpenRead(Sample))
            {
                return (XmlDossiers)new XmlSerializer(typeof(XmlDossiers), root).Deserialize(stream);
            }
        }

        protected static object Scalar(string sSql, IDbTransaction dbTransaction = null)
        {
            // When a transaction is given, its own connection is used, so rows it has not yet
            // committed are visible. The casts mean only OracleConnection and OracleTransaction
            // are accepted.
            OracleConnection con = dbTransaction == null ? new OracleConnection(ConnectionString) : (OracleConnection)dbTransaction.Connection;
            try
            {
                if (dbTransaction == null)
                {
                    con.Open();
                }
                using (OracleCommand command = new OracleCommand(sSql, con))
                {
                    command.Transaction = (OracleTransaction)dbTransaction;
                    object o = command.ExecuteScalar();
                    // A database NULL comes back as null, not DBNull.Value.
                    return o is DBNull ? null : o;
                }
            }
            finally
            {
                if (dbTransaction == null)
                {
                    con.Dispose();
                }
            }
        }

        protected static int Count(string sWhat, IDbTransaction dbTransaction = null)
        {
            // sWhat goes straight after FROM, so callers may add a WHERE clause, as in
            // Count("sh_dossier WHERE dossiernummer = 7").
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + sWhat, dbTransaction));
        }

        protected static void Execute(string sSql)
        {
            // Runs on its own short-lived connection with no transaction, so the change is already
            // in place when the importer opens its connection.
            using (OracleConnection con = new OracleConnection(ConnectionString))
            {
                con.Open();
                using (OracleCommand command = new OracleCommand(sSql, con))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
