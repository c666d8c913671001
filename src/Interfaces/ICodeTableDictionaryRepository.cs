using System.Collections.Generic;
using System.Data;

namespace SolleFen.Interfaces
{
    /// <summary>
    /// Zur Bestimmung von foreign keys (Code -> Id)
    /// </summary>
    public interface ICodeTableDictionaryRepository
    {
        /// <summary>
        /// Baut eine "cache-table" zur Übersetzung von alphanum. Code nach foreign k
        /// </summary>
        /// <param name="sTableName">auf welche table werden die FIDs verwiesen</param>
        /// <param name="sIdColumn">Name der Spalte in der Referenz-Tabelle</param>
        /// <param name="sAlphCodeColumn">Name der Spalte in der Referenz-Tabelle</param>
        /// <param name="bActiveOnly">spezifiziert das Filtern von "deactivierten Codes" aus der Refernztabelle, die nicht mehr aktiv sind</param>
        /// <returns></returns>
        Dictionary<int, string> GetCodeTableDictionary(string sTableName, string sIdColumn, string sAlphCodeColumn, bool bActiveOnly = false);
        /// <summary>
        /// Returns the name of the reason a record was not imported. It reads inside the caller's
        /// transaction so that reasons written earlier in the same, not yet committed, import are
        /// visible.
        /// </summary>
        string GetGrundNichtImportiertBez(IDbTransaction dbTransaction, int grund_id, int nLieferungId, int nStandortId);
    }
}
