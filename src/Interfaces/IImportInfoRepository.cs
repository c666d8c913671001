/*
 * Declares the database operations of an import run: creating and deleting the run, delivery,
 * registration and data-import records, removing raw dossiers, and lookups for carriers, cantons,
 * sites, delivery deadlines and user import rights. None of its methods take a connection or
 * transaction parameter, so these are given only through the Connection and Transaction
 * properties.
 */
using SolleFen.ImportModel;
using System.Data;

namespace SolleFen.Interfaces
{
    /// <summary>
    /// Informationen über den SrS-Import
    /// </summary>
    public interface IImportInfoRepository
    {
        IDbConnection Connection { get; set; }
        IDbTransaction Transaction { get; set; }

        bool InsertImportlauf(Importlauf rec);
        bool DeleteImportlauf(int importlauf_id);
        bool InsertSozTraegerLieferung(SozTraegerLieferung rec);
        bool UpdateSozTraegerLieferung(SozTraegerLieferung rec);
        bool UpdateSozTraegerImport(int nDatenimport_id, int nStandortId, int nAnzahlImport);
        bool DeleteSozTraegerLieferung(int lieferung_id);
        /// <summary>
        /// This overload selects the delivery by carrier, site and year rather than by its id.
        /// </summary>
        bool DeleteSozTraegerLieferung(int soz_traeger_id, int standort_id, int jahr);
        bool InsertSozTraegerRegistration(SozTraegerRegistration rec);
        bool DeleteSozTraegerRegistration(int registration_id);
        bool InsertSozTraegerDatenimport(SozTraegerDatenimport rec);
        bool DeleteSozTraegerDatenimport(int datenimport_id);
        bool DeleteRohdatenDossiers(int datenimport_id);
        int GetDossierCountForDatenimport(int datenimport_id, int standort_id);

        /// <summary>
        /// Gives a second result through the ref parameter bExists besides the returned flag.
        /// </summary>
        int GetActiveFlagFromSozialleistungstraeger(int soz_traeger_id, ref bool bExists);
        int GetKantonIdFromSozialleistungstraeger(int soz_traeger_id);
        int GetStandortIdFromKantonId(int kanton_id);
        int GetDossierCountForSozTraegerLieferung(int soz_traeger_lieferung_id);
        string GetDefaultLieferFrist(int kanton_id);

        bool HasImportPrivilege(int user_id);
        bool CanDoImport(int soz_traeger_id, int standort_id, int jahr);
        int GetStandortId(int user_id);

        SozTraegerLieferung FindSozTraegerLieferung(int soz_traeger_id, int jahr);
        /// <summary>
        /// Unlike the SubmitSuccess of IImportBehavior, this one takes no connection or transaction
        /// arguments.
        /// </summary>
        void SubmitSuccess(int nImportlaufId);
    }
}
