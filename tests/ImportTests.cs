/*
 * Drives the import jobs end to end against the database and reads the results back through DbTest
 * helpers. The tests cover a full import of the sample file, repeat and forced imports, imports
 * from an XML string, schema validation, the processing step after an import, and clean-up of a
 * run. A theory checks that each failing prerequisite returns false with its message and writes
 * nothing. A second theory checks how applicant codes are translated.
 */
using System;
using System.Data;
using System.IO;
using Oracle.ManagedDataAccess.Client;
using SolleFen.ImportBehavior;
using Xunit;

namespace SolleFen.Tests
{
    /// <summary> The import jobs through Importer and ISOSOracleImport, as a caller joins them </summary>
    public class ImportTests : DbTest
    {
        /// <summary>
        /// These tables sit below the dossier level. They are checked for rows after the sample
        /// import and for orphans after a forced import.
        /// </summary>
        private static readonly string[] m_sChildTables =
        {
            "roh_antragsteller", "roh_antragsteller_albv", "roh_antragsteller_bedarf", "roh_antragsteller_einkommen", "roh_antragsteller_erwerbsit",
            "roh_sh_ausgabe", "roh_sh_bedarf", "roh_sh_massnahme", "roh_sh_merkmal", "roh_sh_auszahlung_monat", "roh_sh_zusatzeinkommen",
            "roh_sh_wbsl_einkommen", "roh_ue_person", "roh_ue_person_albv", "roh_ue_person_bedarf", "roh_ue_person_erwerbsit",
            "roh_ue_person_einkommen", "roh_hh_person"
        };

        [Fact]
        public void PerformImport_WritesSampleWithImportRecordsAndSetAsideDossiers()
        {
            Importer importer = CreateImporter();

            Assert.True(importer.PerformImport(Sample, Schema), importer.LastErrorMessage);

            // Two sample dossiers, 1003 and 2001, are not in this set. The asserts that follow
            // expect them to be set aside with a reason instead.
            Assert.Equal(3, Count("roh_sh_dossier WHERE dossiernummer IN (1001, 1002, 2002)"));
            Assert.Equal(3, Count("sh_dossier"));
            Assert.All(m_sChildTables, t => Assert.True(Count(t) > 0, t));
            Assert.Equal("Keine erste Auszahlung im Erhebungsjahr", Scalar("SELECT grund FROM soz_traeger_nicht_exp_dossiers WHERE dossiernummer = 1003 AND grund_id = 2"));
            Assert.Equal("Letzte Zahlung vor dem 1. Juli des Vorjahres", Scalar("SELECT grund FROM soz_traeger_nicht_exp_dossiers WHERE dossiernummer = 2001 AND grund_id = 1"));
            Assert.Equal(1, Count("import_laeufe WHERE user_id = 2"));
            Assert.Equal(1, Count("soz_leistungstraeger_lieferung WHERE sozialleistungstraeger_id = 201 AND standort_id = 2 AND kanton_id = 2"));
            Assert.Equal(1, Count("soz_leistungstraeger_registration WHERE sozialleistungstraeger_id = 101 AND anzahl_dossiers = 3 AND anzahl_anfangszustand = 1"));
            Assert.Equal(1, Count("soz_leistungstraeger_datenimport WHERE standort_id = 1 AND anzahl_dossiers_gelesen = 3 AND anzahl_dossiers_importiert = 2"));
            // The column holds the encrypted number, so the expected value is encrypted with the
            // same key. The check can only match if the same input and key always give the same
            // text.
            Assert.Equal(1, Count("roh_antragsteller WHERE nationalitaet_land_id = 8100 AND branche_id = '7' AND versichertennummer = '"
                + AESHelper.EncryptISOSAHVNummer("7569217076985", KeyPath) + "'"));
            // "Dossiers gelesen" and "Dossiers importiert" must be on consecutive protocol lines.
            Assert.Contains("3 Dossiers gelesen" + Environment.NewLine + "2 Dossiers importiert", Protocol());
        }

        [Fact]
        public void PerformImport_AgainDropsPresentDossiers_WithForceReplacesThem()
        {
            Assert.True(CreateImporter().PerformImport(Sample, Schema));
            object first = Scalar("SELECT sh_dossier_id FROM roh_sh_dossier WHERE dossiernummer = 1001");

            // Importing the same file again keeps the three dossiers already present and imports
            // none.
            Assert.True(CreateImporter().PerformImport(Sample, Schema));
            Assert.Equal(3, Count("roh_sh_dossier"));
            Assert.Contains("0 Dossiers importiert", Protocol());

            // The content is an unchanged copy, so only the file name dossiers_force.xml can be
            // what makes this import replace the dossiers.
            string sForce = Path.Combine(Folder, "dossiers_force.xml");
            File.Copy(Sample, sForce);
            Assert.True(CreateImporter().PerformImport(sForce, Schema));
            Assert.Equal(3, Count("roh_sh_dossier"));
            Assert.Equal(3, Count("sh_dossier"));
            // Replaced dossiers get new ids, so the id from the first import must be gone.
            Assert.Equal(0, Count("sh_dossier WHERE sh_dossier_id = " + first));
            // Every child row must point to a dossier that still exists after the replacement.
            Assert.All(m_sChildTables, t => Assert.Equal(0, Count(t + " WHERE sh_dossier_id NOT IN (SELECT sh_dossier_id FROM roh_sh_dossier)")));
        }

        [Fact]
        public void Exclude_WritesChildRowsOnlyForKeptDossiers()
        {
            string sBedarf = "<sh_bedarf><bedarf bedarfsart_id=\"1\" betrag=\"10.50\" /></sh_bedarf>";
            Assert.True(CreateImporter().PerformImport(WriteFile("a.xml", Delivery(Dossier(101, 1, "", sBedarf))), Schema));

            // Dossier 1 is already present, so only dossier 2 is kept. If the child rows of the
            // excluded dossier were written, there would be three applicants and three needs rows.
            Assert.True(CreateImporter().PerformImport(WriteFile("b.xml", Delivery(Dossier(101, 1, "", sBedarf), Dossier(101, 2, "", sBedarf))), Schema));

            Assert.Equal(2, Count("roh_sh_dossier"));
            Assert.Equal(2, Count("roh_antragsteller"));
            // The XML sends 10.50; the test expects the stored amount to equal 10.5.
            Assert.Equal(2, Count("roh_sh_bedarf WHERE betrag = 10.5"));
        }

        [Fact]
        public void PerformImportXmlString_ReturnsTransactionIdAndLanguage()
        {
            Importer importer = CreateImporter();
            string sTransactionId = null;
            int nSprache = 0;

            // The dotted insured number is expected to be stored exactly like the plain form
            // 7569217076985, and code DE as 8207.
            string sXml = Delivery(Dossier(101, 7, "nationalitaet_land_id=\"DE\" versichertennummer=\"756.9217.0769.85\"", "<sh_bedarf><bedarf bedarfsart_id=\"1\" betrag=\"5\" /></sh_bedarf>"));

            // The transaction id and language are passed by ref and filled by the call.
            Assert.True(importer.PerformImportXmlString(sXml, ref sTransactionId, ref nSprache), importer.LastErrorMessage);

            Assert.True(Guid.TryParse(sTransactionId, out _));
            Assert.Equal(2, nSprache);
            // The stored file name is built from the returned transaction id.
            Assert.Equal(1, Count("import_laeufe WHERE import_file = 'udidpcs_" + sTransactionId + ".xml'"));
            Assert.Equal(1, Count("soz_leistungstraeger_datenimport WHERE anzahl_dossiers_importiert = 1"));
            Assert.Equal(1, Count("sh_dossier WHERE dossiernummer = 7"));
            Assert.Equal(1, Count("roh_sh_bedarf"));
            Assert.Equal(1, Count("roh_antragsteller WHERE nationalitaet_land_id = 8207 AND versichertennummer = '" + AESHelper.EncryptISOSAHVNummer("7569217076985", KeyPath) + "'"));
        }

        [Fact]
        public void PerformImportXmlString_WithoutDossiers_ReturnsFalse()
        {
            Importer importer = CreateImporter();
            string sTransactionId = null;
            int nSprache = 0;

            // Delivery() with no arguments gives a valid info block and no dossier at all.
            Assert.False(importer.PerformImportXmlString(Delivery(), ref sTransactionId, ref nSprache));
            Assert.Equal("XML-File contains zero dossiers", importer.LastErrorMessage);
        }

        [Fact]
        public void Validate_ListsErrorsWithLineAndColumn_AndPerformImportWritesNothing()
        {
            Importer importer = CreateImporter();
            // Dossier number 1002 gets a non-numeric value, which the schema rejects.
            string sBroken = WriteFile("broken.xml", File.ReadAllText(Sample).Replace("dossiernummer=\"1002\"", "dossiernummer=\"x\""));

            Assert.True(importer.Validate(Sample, Schema));
            // After a successful check, LastErrorMessage must be empty, not null.
            Assert.Equal("", importer.LastErrorMessage);
            Assert.False(importer.Validate(sBroken, Schema));
            // The message has to start with the line and column of the error in the file.
            Assert.Matches(@"^Line: 76 Column: \d+ The 'dossiernummer' attribute is invalid", importer.LastErrorMessage);

            Assert.False(importer.PerformImport(sBroken, Schema));
            // No import run is recorded, so validation fails before anything is written.
            Assert.Equal(0, Count("import_laeufe"));
        }

        [Fact]
        public void ValidateXmlString_ChecksTextAgainstSchema()
        {
            // The constructor without arguments is enough for validation, which needs no database.
            Importer importer = new Importer();

            Assert.True(importer.ValidateXmlString(Delivery(Dossier(101, 1)), Schema, null), importer.LastErrorMessage);
            // The last argument of Dossier sets jahr to -1, which the schema rejects.
            Assert.False(importer.ValidateXmlString(Delivery(Dossier(101, 1, "", "", -1)), Schema, null));
            Assert.Contains("'jahr' attribute is invalid", importer.LastErrorMessage);
        }

        [Fact]
        public void ExecuteProcessAllImportlauf_MovesTheRunsDataImportsOn()
        {
            Importer importer = CreateImporter();
            Assert.True(importer.PerformImport(Sample, Schema));

            // The assertion below expects the arguments 3 and 1 to end up in plausi_version and
            // sprache_id.
            Assert.True(importer.ExecuteProcessAllImportlauf(3, 1), importer.LastErrorMessage);

            // Both data imports of the sample run move to processing phase 2.
            Assert.Equal(2, Count("soz_leistungstraeger_datenimport WHERE aufbereitungsphase_id = 2 AND plausi_version = 3 AND sprache_id = 1"));
        }

        [Fact]
        public void CleanData_RemovesTheImportRunRecord()
        {
            ISOSOracleImport behavior = Behavior();
            using (OracleConnection con = new OracleConnection(ConnectionString))
            {
                con.Open();
                // Everything runs in one transaction that is rolled back at the end, so nothing
                // stays in the tables.
                IDbTransaction tx = con.BeginTransaction();
                Assert.True(behavior.Prerequisites(ReadSample(), Sample, con, tx));
                // The new run is not committed yet, so it can only be counted through tx.
                Assert.Equal(1, Count("import_laeufe WHERE importlauf_id = " + behavior.Importlauf.ImportlaufId, tx));

                Assert.True(behavior.CleanData(con, tx));

                Assert.Equal(0, Count("import_laeufe", tx));
                tx.Rollback();
            }
        }

        /// <summary>
        /// Each row gives the user id, the delivery, an optional SQL setup run beforehand, and a
        /// fragment of the expected error. Provider 401 is inserted with canton 4, for which no
        /// site is found. The delivery row with lieferstatus_id 2 blocks a new import for 101 in
        /// 2024. The constructor removes both setup rows before the next test.
        /// </summary>
        public static TheoryData<int, string, string, string> Failures()
        {
            return new TheoryData<int, string, string, string>
            {
                { 2, Delivery(Dossier(999, 1)), null, "Der Sozialleistungsträger 999 ist nicht vorhanden." },
                { 2, Delivery(Dossier(102, 1)), null, "Der Sozialleistungsträger 102 ist nicht aktiv." },
                { 2, Delivery(Dossier(401, 1)), "INSERT INTO sozialleistungstraeger (sozialleistungstraeger_id, kanton_id, b_aktiv) VALUES (401, 4, 1)",
                    "Der Standort des Kantons 4 konnte nicht ermittelt werden." },
                { 1, Delivery(Dossier(201, 1)), null, "Der Standort des Benutzers und der Standort des Kantons 2 sind unterschiedlich." },
                { 3, Delivery(Dossier(101, 1)), null, "Für den Benutzer 3 wurde kein Standort gefunden." },
                { 1, Delivery(Dossier(101, 1)), "INSERT INTO soz_leistungstraeger_lieferung (soz_traeger_lieferung_id, standort_id, sozialleistungstraeger_id, jahr, lieferstatus_id) VALUES (1, 1, 101, 2024, 2)",
                    "Die Lieferung des Sozialleistungsträgers 101 kann nicht importiert werden" },
                { 2, Delivery(Dossier(101, 1), Dossier(201, 2, "", "", 2023)), null, "Die Dossiers enthalten nicht nur das Erhebungsjahr der Lieferung." },
                { 2, Delivery(Dossier(101, 1), Dossier(101, 1)), null, "nicht eindeutige Fallbearbeitungsnummern" }
            };
        }

        [Theory]
        [MemberData(nameof(Failures))]
        public void PerformImport_FailingPrerequisite_ReturnsFalseAndWritesNothing(int nUserId, string sXml, string sSetup, string sMessage)
        {
            if (sSetup != null)
            {
                // The setup is committed before the importer opens its own connection.
                Execute(sSetup);
            }
            Importer importer = CreateImporter(nUserId);

            Assert.False(importer.PerformImport(WriteFile("dossiers.xml", sXml), Schema));

            Assert.Contains(sMessage, importer.LastErrorMessage);
            Assert.Equal(0, Count("import_laeufe"));
            // The setup row has no importlauf_id, so this counts only deliveries the failed import
            // may have written.
            Assert.Equal(0, Count("soz_leistungstraeger_lieferung WHERE importlauf_id IS NOT NULL"));
            Assert.Equal(0, Count("roh_sh_dossier"));
        }

        /// <summary>
        /// BE is expected to give land 131 and canton 2, DE gives 8207 and 99, and the unknown XX
        /// gives -9 for both. An empty branch code gives -9, while B stays B. An insured number
        /// with a wrong check digit is left empty.
        /// </summary>
        [Theory]
        [InlineData("zuzug_kant_land_id=\"BE\"", "zuzug_kant_land_id || ' ' || zuzug_kant_kanton_id", "131 2")]
        [InlineData("zuzug_kant_land_id=\"DE\"", "zuzug_kant_land_id || ' ' || zuzug_kant_kanton_id", "8207 99")]
        [InlineData("zuzug_kant_land_id=\"XX\"", "zuzug_kant_land_id || ' ' || zuzug_kant_kanton_id", "-9 -9")]
        [InlineData("branche_alpha_code_2008=\"\"", "branche_id", "-9")]
        [InlineData("branche_alpha_code_2008=\"B\"", "branche_id", "B")]
        [InlineData("versichertennummer=\"756.9217.0769.84\"", "versichertennummer", "")]
        public void TransformValues_TranslatesCodesOfTheApplicant(string sAttribute, string sColumns, string sExpected)
        {
            Importer importer = CreateImporter();

            Assert.True(importer.PerformImport(WriteFile("dossiers.xml", Delivery(Dossier(101, 1, sAttribute))), Schema), importer.LastErrorMessage);

            // || joins the columns because the session runs in sql_mode ORACLE. A NULL column
            // comes back from Scalar as null, and Convert.ToString turns that into "".
            Assert.Equal(sExpected, Convert.ToString(Scalar("SELECT " + sColumns + " FROM roh_antragsteller")));
        }
    }
}
