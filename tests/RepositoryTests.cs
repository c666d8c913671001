/*
 * Uses ISOSImportInfoRepository, CodeTableDictionaryRepository and ISOSPlausexPrerequisites
 * directly instead of through the importer. Most checks run inside a transaction that is rolled
 * back, reading uncommitted rows by passing that transaction to Count and Scalar. The data in
 * committed tables comes from a sample import done first, or from the code tables of the test
 * database.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using PlausexCentralInfrastructure;
using SolleFen.ImportModel;
using SolleFen.ImportModel2;
using SolleFen.ISOS.Plausex;
using SolleFen.Repository;
using Xunit;

namespace SolleFen.Tests
{
    /// <summary> The import records and code tables, and the Plausex preparation on them </summary>
    public class RepositoryTests : DbTest
    {
        [Fact]
        public void ISOSImportInfoRepository_KeepsTheImportRecords()
        {
            // A committed sample import supplies a data import for site 1 with two dossiers, used
            // further down.
            Assert.True(CreateImporter().PerformImport(Sample, Schema));
            int nDatenimportId = Convert.ToInt32(Scalar("SELECT datenimport_id FROM soz_leistungstraeger_datenimport WHERE standort_id = 1"));

            using (OracleConnection con = new OracleConnection(ConnectionString))
            {
                con.Open();
                IDbTransaction tx = con.BeginTransaction();
                ISOSImportInfoRepository repository = new ISOSImportInfoRepository(con, tx);

                Importlauf importlauf = new Importlauf() { ImportFile = "f.xml" };
                // InsertImportlauf sets ImportlaufId on the object, and the delivery below needs
                // it. The later Insert calls fill their ids the same way.
                Assert.True(repository.InsertImportlauf(importlauf));
                SozTraegerLieferung li = new SozTraegerLieferung() { SozialleistungstraegerId = 101, StandortId = 1, KantonId = 1, Jahr = 2030, ImportlaufId = importlauf.ImportlaufId, LieferStatusId = 1 };
                Assert.True(repository.InsertSozTraegerLieferung(li));
                // A delivery with status 1 still allows an import; once the status is 2,
                // CanDoImport returns false.
                Assert.True(repository.CanDoImport(101, 1, 2030));
                li.LieferStatusId = 2;
                Assert.True(repository.UpdateSozTraegerLieferung(li));
                Assert.False(repository.CanDoImport(101, 1, 2030));
                Assert.Equal(li.SozTraegerLieferungId, repository.FindSozTraegerLieferung(101, 2030).SozTraegerLieferungId);
                // There is no delivery for provider 201 in 2030, so the result is null.
                Assert.Null(repository.FindSozTraegerLieferung(201, 2030));

                SozTraegerRegistration rec = new SozTraegerRegistration() { LieferungId = li.SozTraegerLieferungId };
                Assert.True(repository.InsertSozTraegerRegistration(rec));
                SozTraegerDatenimport dat = new SozTraegerDatenimport() { LieferungId = li.SozTraegerLieferungId, RegistrationId = rec.RegistrationId, StandortId = 1 };
                Assert.True(repository.InsertSozTraegerDatenimport(dat));
                Assert.True(repository.UpdateSozTraegerImport(dat.DatenImportId, 1, 4));
                // The updated row is not committed, so it is read through tx.
                Assert.Equal(4, Convert.ToInt32(Scalar("SELECT anzahl_dossiers_importiert FROM soz_leistungstraeger_datenimport WHERE datenimport_id = " + dat.DatenImportId, tx)));

                Assert.Equal(2, repository.GetDossierCountForDatenimport(nDatenimportId, 1));
                // No tx is passed because the sample data was committed.
                Assert.Equal(2, repository.GetDossierCountForSozTraegerLieferung(Convert.ToInt32(Scalar("SELECT lieferung_id FROM soz_leistungstraeger_datenimport WHERE datenimport_id = " + nDatenimportId))));
                Assert.True(repository.DeleteRohdatenDossiers(nDatenimportId));
                Assert.Equal(0, repository.GetDossierCountForDatenimport(nDatenimportId, 1));
                // Removing the two dossiers of that data import leaves one applicant, from the
                // sample's other dossier.
                Assert.Equal(1, Count("roh_antragsteller", tx));

                // bExists starts as true, so the false for 999 shows that the method sets it.
                bool bExists = true;
                Assert.Equal(0, repository.GetActiveFlagFromSozialleistungstraeger(102, ref bExists));
                Assert.True(bExists);
                repository.GetActiveFlagFromSozialleistungstraeger(999, ref bExists);
                Assert.False(bExists);
                Assert.Equal(2, repository.GetKantonIdFromSozialleistungstraeger(201));
                Assert.Equal(2, repository.GetStandortIdFromKantonId(2));
                // A canton without a site and a user without a site both give -1.
                Assert.Equal(-1, repository.GetStandortIdFromKantonId(4));
                Assert.Equal(1, repository.GetStandortId(1));
                Assert.Equal(-1, repository.GetStandortId(999));
                Assert.Equal("30.04.", repository.GetDefaultLieferFrist(2));
                Assert.True(repository.HasImportPrivilege(2));
                Assert.False(repository.HasImportPrivilege(1));

                Assert.True(repository.DeleteSozTraegerDatenimport(dat.DatenImportId));
                Assert.True(repository.DeleteSozTraegerRegistration(rec.RegistrationId));
                Assert.True(repository.DeleteSozTraegerLieferung(li.SozTraegerLieferungId));
                // The same delivery is inserted twice so that the delete by provider, site and
                // year must remove both rows.
                Assert.True(repository.InsertSozTraegerLieferung(li));
                Assert.True(repository.InsertSozTraegerLieferung(li));
                Assert.True(repository.DeleteSozTraegerLieferung(101, 1, 2030));
                Assert.True(repository.DeleteImportlauf(importlauf.ImportlaufId));
                // The four counts are added, so any single leftover row makes the sum non-zero.
                Assert.Equal(0, Count("soz_leistungstraeger_lieferung WHERE jahr = 2030", tx) + Count("soz_leistungstraeger_registration WHERE registration_id = " + rec.RegistrationId, tx)
                    + Count("soz_leistungstraeger_datenimport WHERE datenimport_id = " + dat.DatenImportId, tx) + Count("import_laeufe WHERE importlauf_id = " + importlauf.ImportlaufId, tx));
                tx.Rollback();
            }
        }

        [Fact]
        public void ISOSImportInfoRepository_ReturnsFalseWhenTheStatementFails()
        {
            // The connection is never opened, so the statement fails. The method is expected to
            // return false, not throw.
            Assert.False(new ISOSImportInfoRepository(new OracleConnection(ConnectionString), null).DeleteImportlauf(1));
        }

        [Fact]
        public void CodeTableDictionaryRepository_ReadsCodesActiveOnlyOnRequest()
        {
            CodeTableDictionaryRepository repository = new CodeTableDictionaryRepository(ConnectionString);

            Assert.Equal("B", repository.GetCodeTableDictionary("v_branche", "branche_id", "alpha_code_2008")[2]);
            // true keeps only active codes, and branch id 2 is expected to be missing then.
            Assert.False(repository.GetCodeTableDictionary("v_branche", "branche_id", "alpha_code_2008", true).ContainsKey(2));
            Assert.Equal("ZH", repository.GetCodeTableDictionary("v_kanton_land", "kanton_land_id", "alpha_code")[198]);
        }

        [Fact]
        public void ISOSPlausexPrerequisites_CreatesImportRecordsWithoutUserOnSite1()
        {
            XmlDossiers xml = ReadSample();
            using (OracleConnection con = new OracleConnection(ConnectionString))
            {
                con.Open();
                IDbTransaction tx = con.BeginTransaction();
                ISOSPlausexPrerequisites prerequisites = new ISOSPlausexPrerequisites(new ISOSImportInfoRepository(con, tx), new Logger(Path.Combine(Folder, "plausex.log")));
                Importlauf importlauf = null;

                Assert.True(prerequisites.TestDossierJahr(2024, xml.dossier.ToList()));
                // Assert.Throws needs exactly the type Exception here, not a subclass.
                Assert.Throws<Exception>(() => prerequisites.TestDossierJahr(2023, xml.dossier.ToList()));
                // The run is created through ref and is then read back by its id.
                prerequisites.CreateImportInfos(xml, Sample, ref importlauf);

                // These import records carry no user, so user_id is NULL and Scalar returns null.
                Assert.Null(Scalar("SELECT user_id FROM import_laeufe WHERE importlauf_id = " + importlauf.ImportlaufId, tx));
                Assert.Equal(2, Count("soz_leistungstraeger_lieferung WHERE standort_id = 1 AND importlauf_id = " + importlauf.ImportlaufId, tx));
                Assert.Equal(1, Count("soz_leistungstraeger_lieferung WHERE sozialleistungstraeger_id = 201 AND kanton_id = 2", tx));
                Assert.Equal(2, Count("soz_leistungstraeger_datenimport WHERE standort_id = 1", tx));
                // CreateImportInfos also sets site 1 on every dossier object of the parsed
                // document.
                Assert.All(xml.dossier, d => Assert.Equal(1, d.standort_id));
                tx.Rollback();
            }
        }
    }
}
