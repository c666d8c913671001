namespace SolleFen.ImportModel
{
    /// <summary>
    /// Describes one import run of a delivery file. The ID fields link rows in
    /// "soz_leistungstraeger_lieferung", "soz_leistungstraeger_registration",
    /// "soz_leistungstraeger_datenimport" and "import_laeufe". The fields in the region below come
    /// from the statistics file. They are nullable so that a value missing from that file stays
    /// distinguishable from zero.
    /// </summary>
    public class SozTraegerDatenimport
    {
        /// <summary>
        /// <para>Die ID der zugehörigen Lieferung aus Tabelle "soz_leistungstraeger_lieferung"</para>
        /// </summary>
        public int LieferungId { get; set; }
        /// <summary>
        /// <para>ID der Zeile aus der Ttabelle "soz_leistungstraeger_registration", zu der dieser Import gehört</para>
        /// </summary>
        public int RegistrationId { get; set; }
        /// <summary>
        /// <para>Die ID des Imports so wie sie in der Tabelle "soz_leistungstraeger_datenimport" gespeichert ist</para>
        /// </summary>
        public int DatenImportId { get; set; }
        /// <summary>
        /// <para>ID des Standorts</para>
        /// </summary>
        public int StandortId { get; set; }
        /// <summary>
        /// <para>Die ID des zugehörigen Importlaufes auf Tabelle "import_laeufe"</para>
        /// </summary>
        public int ImportlaufId { get; set; }
        /// <summary>
        /// <para>Falls dieser Import einer spezifischen Aufbereitungsphase zugeordnet ist wird hier die ID der Phase angeführt</para>
        /// </summary>
        public int AufbereitungsphaseId { get; set; }
        /// <summary>
        /// <para>Der vollständige Name der Import-Datei eingeschlossen Pfad bzw. Unterverzeichnis</para>
        /// </summary>
        public string ImportDatei { get; set; }
        /// <summary>
        /// <para>Der vollstädnige Name des zugehörigen Log-Files</para>
        /// </summary>
        public string LogDatei { get; set; }
        /// <summary>
        /// <para>Anzahl Dossiers, gemäss Lieferung gelesen/extrahiert</para>
        /// </summary>
        public int AnzahlDossiersGelesen { get; set; }
        /// <summary>
        /// <para>Anzanhl Dossiers, erfolgreich importiert</para>
        /// </summary>
        public int AnzahlDossiersImportiert { get; set; }

        #region Felder aus Statistikfile

        /// <summary>
        /// <para>Die Id des FFS, mit dem die Datei erstellt wurde</para>
        /// </summary>
        public string FFSId { get; set; }

        /// <summary>
        /// <para>Die Version des FFS, mit der die Datei erstellt wurde</para>
        /// </summary>
        public string FFSVersion { get; set; }

        /// <summary>
        /// <para>Eindeutige Id der Lieferdatei</para>
        /// </summary>
        public string ExportId { get; set; }
        /// <summary>
        /// <para>Eindeutige Id der Lieferdatei</para>
        /// </summary>
        public string SedexId { get; set; }
        /// <summary>
        /// <para>Sprache des Datenübermittlungsfeedbacks; 1 - D, 2 - F, 3 – I, Default=1</para>
        /// </summary>
        public int? FeedbackSprache { get; set; }
        /// <summary>
        /// <para>Jahr der Belieferung</para>
        /// </summary>
        public int Erhebungsjahr { get; set; }
        /// <summary>
        /// <para>Datum der Datenlieferung.</para>
        /// </summary>
        public System.DateTime? ExportDatum { get; set; }
        /// <summary>
        /// <para>Ist diese Lieferung die Messlieferung (Produktion) oder eine Testlieferung (0= Test; 1=Prod)</para>
        /// </summary>
        public int? IstProd { get; set; }
        /// <summary>
        /// <para>OBSOLETE/VERALTET - VOLLLIEFERUNG wurde im Rahmen des FFS-Release 1510 mit Bemerkung "nicht mehr verwendet" obsolet gestellt und VOLLLIEFERUNG nicht mehr verwendet.</para>
        /// <para>Gibt an, ob es sich um eine Vollerfassung (=1) oder Teilbelieferung (=2) handelt.</para>
        /// </summary>
        public int? VollLieferung { get; set; }
        /// <summary>
        /// <para>Anzahl der zu liefernden Dossiers. Beinhaltet auch noch nicht abgeschlossene Dossiers</para>
        /// </summary>
        public int? TotalDossiers { get; set; }
        /// <summary>
        /// <para>Anzahl der in der Datenlieferung enthaltenen Anfangszustände.</para>
        /// </summary>
        public int? TotalAnfangszustaende { get; set; }
        /// <summary>
        /// <para>Anzahl der in der Datenlieferung enthaltenen Stichtagzustände.</para>
        /// </summary>
        public int? TotalStichtagszustaende { get; set; }
        #endregion
    }
}
