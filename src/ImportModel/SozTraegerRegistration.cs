/*
 * Holds one registered delivery file as settable properties: keys to delivery, location and
 * provider, the file name, registration date and export format, and counts of dossiers, errors,
 * initial states and reporting-date states. No member computes or checks anything.
 */
namespace SolleFen.ImportModel
{
    public class SozTraegerRegistration
    {
        public int LieferungId { get; set; }
        public int RegistrationId { get; set; }
        public int StandortId { get; set; }
        public int SozialleistungstraegerId { get; set; }
        public string Datei { get; set; }
        public System.DateTime RegistrationsDatum { get; set; }
        public int ExportFormat { get; set; }
        public int AnzahlDossiers { get; set; }
        public int AnzahlFehler { get; set; }
        public int AnzahlAnfangszustand { get; set; }
        public int AnzahlStichtagszustand { get; set; }
    }
}
