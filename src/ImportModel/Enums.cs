namespace SolleFen.ImportModel
{
    /// <summary>
    /// Status einer Lieferung in "soz_leistungstraeger_lieferung"
    /// </summary>
    public enum eLieferstatus
    {
        Erhebung = 1
    }

    /// <summary>
    /// Format der registrierten Lieferdatei
    /// </summary>
    public enum eExportFormat
    {
        Undefined = 0
    }

    /// <summary>
    /// Art des Dossier-Records (b_neubezuegerrecord)
    /// </summary>
    public enum eIsZBesRecord
    {
        /// <summary> Stichtagszustand </summary>
        IsZZustand = 0,
        /// <summary> Anfangszustand (Neubezüger-Record) </summary>
        IsAZustand = 1
    }

    /// <summary>
    /// Aufbereitungsphase eines Datenimports
    /// </summary>
    public enum eAufbereitungsphasen
    {
        ImportAbgeschlossen = 1
    }
}
