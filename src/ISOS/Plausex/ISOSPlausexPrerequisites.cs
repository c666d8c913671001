/*
 * Records import bookkeeping for an XML dossier delivery imported without a user, with fewer
 * checks than the user-driven ISOS import. CreateImportInfos inserts an Importlauf with no user,
 * then for each distinct Sozialleistungstraeger verifies existence and activity, inserts a new
 * Lieferung, a Registration and a Datenimport, and writes their IDs onto that Traeger's rows. The
 * site is fixed at 1 throughout. CreateLieferung reads the Importlauf property, which
 * CreateImportInfos sets first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolleFen.Interfaces;
using PlausexCentralInfrastructure.Extensions;
using SolleFen.ImportModel;
using SolleFen.ImportModel2;
using PlausexCentralInfrastructure.Interfaces;
using SolleFen.Repository;
using IO = System.IO;



namespace SolleFen.ISOS.Plausex
{
    public class ISOSPlausexPrerequisites
    {
        /// <summary>
        /// Repository for all inserts; its Transaction is also handed to the canton lookup in
        /// CreateLieferung.
        /// </summary>
        IImportInfoRepository m_repository;
        ILogger m_logger;

        public ISOSPlausexPrerequisites(IImportInfoRepository repository, ILogger logger)
        {
            m_repository = repository;
            m_logger = logger;
        }

        public Importlauf Importlauf { get; set; }

        /// <summary>
        /// Applies the same jahr check as the user import but not the duplicate key test; it
        /// returns true when the check passes and throws otherwise, so it never returns false. With
        /// no rows, ElementAt(0) throws.
        /// </summary>
        public bool TestDossierJahr(int erhebungsjahr, List<dossiersDossier> rows)
        {
            if (rows.Select(d => d.jahr).Distinct().Count() > 1 || rows.Select(d => d.jahr).Distinct().ElementAt(0) != erhebungsjahr)
            {
                throw new Exception(Properties.Resources.IDS_TEST_DOSSIER_JAHR_ERHEBUNGSJAHR_FEHLER);
            }

            return true;
        }


        /// <summary>
        /// Site is fixed at 1, and no user or deadline is set; the canton comes from
        /// DbHelperRepository, which is passed the repository's Transaction.
        /// </summary>
        private SozTraegerLieferung CreateLieferung(int soz_traeger_id, int jahr)
        {
            SozTraegerLieferung li = new SozTraegerLieferung();

            li.SozialleistungstraegerId = soz_traeger_id;
            li.ImportlaufId = Importlauf.ImportlaufId;
            li.Jahr = jahr;
            li.StandortId = 1;
            li.KantonId = DbHelperRepository.GetKantonIdFromSozialleistungstraeger(m_repository.Transaction, soz_traeger_id);
            li.LieferStatusId = (int)eLieferstatus.Erhebung;

            m_repository.InsertSozTraegerLieferung(li);

            return li;
        }

        /// <summary>
        /// No site, permission or CanDoImport check is made, and no existing Lieferung is looked
        /// up, so each call inserts a new Lieferung per Traeger. ret_importlauf is filled right
        /// after the run is inserted.
        /// </summary>
        public void CreateImportInfos(XmlDossiers xml, string sXmlFile, ref Importlauf ret_importlauf)
        {
            if (m_repository == null)
            {
                throw new Exception("IImportInfoRepository object reference is null");
            }

            Importlauf importlauf = new Importlauf();
            // No user is recorded, which is why Importlauf.UserId is nullable.
            importlauf.UserId = null;
            importlauf.ImportFile = sXmlFile;
            m_repository.InsertImportlauf(importlauf);
            
            Importlauf = importlauf;
            ret_importlauf = importlauf;

            var soz_trager_ids = xml.dossier.Select(s => s.sozialleistungstraeger_id).Distinct();

            foreach (int soz_traeger_id in soz_trager_ids)
            {
                bool bExists = true;
                // A missing Traeger or an active flag other than 1 throws and ends the loop.
                int nActiveFlag = m_repository.GetActiveFlagFromSozialleistungstraeger(soz_traeger_id, ref bExists);
                if (!bExists)
                {
                    throw new Exception(string.Format(Properties.Resources.IDS_SOZIALLEISTUNGSTRAEGER_NICHT_VORHANDEN, soz_traeger_id));
                }
                if (nActiveFlag != 1)
                {
                    throw new Exception(string.Format(Properties.Resources.IDS_SOZIALLEISTUNGSTRAEGER_INAKTIV, soz_traeger_id));
                }

                SozTraegerLieferung li = CreateLieferung( soz_traeger_id, xml.infos.expInfos.erhebungsjahr.YearWithLocalTimeToInt() );

                List<dossiersDossier> rows = xml.dossier.Where(d => d.sozialleistungstraeger_id == soz_traeger_id).ToList();
                SozTraegerRegistration rec = CreateRegistration( li, sXmlFile, rows);

                // The log file sits beside the XML with the same name and a .log extension, e.g.
                // C:\in\daten.xml gives C:\in\daten.log; the separator is always a backslash.
                SozTraegerDatenimport dat = CreateDatenImport(li.SozTraegerLieferungId, rec.RegistrationId, soz_traeger_id, sXmlFile, IO.Path.GetDirectoryName(sXmlFile) + "\\" + IO.Path.GetFileNameWithoutExtension(sXmlFile) + ".log", xml);

                // ToList forces the lazy Select so the lambda actually writes the IDs onto each
                // row; standort_id becomes 1, taken from the Datenimport.
                rows.Select(d =>
                {
                    d.soz_traeger_lieferung_id = li.SozTraegerLieferungId;
                    d.soz_traeger_registration_id = rec.RegistrationId;
                    d.soz_traeger_datenimport_id = dat.DatenImportId;
                    d.standort_id = dat.StandortId;
                    return d;
                }).ToList();
            }
        }


        /// <summary>
        /// Counts rows by b_neubezuegerrecord as the user variant does, but the site is fixed at 1
        /// instead of being taken from the Lieferung.
        /// </summary>
        private SozTraegerRegistration CreateRegistration(SozTraegerLieferung lieferung, string sXmlFile, List<dossiersDossier> rows)
        {
            SozTraegerRegistration ret = new SozTraegerRegistration();

            ret.LieferungId = lieferung.SozTraegerLieferungId;
            ret.SozialleistungstraegerId = lieferung.SozialleistungstraegerId;
            ret.RegistrationsDatum = System.DateTime.Now;
            ret.Datei = sXmlFile;
            ret.ExportFormat = (int)eExportFormat.Undefined;
            ret.StandortId = 1;
            ret.AnzahlDossiers = rows.Count;
            ret.AnzahlFehler = 0;
            ret.AnzahlAnfangszustand = rows.Where(d => d.b_neubezuegerrecord == (int)eIsZBesRecord.IsAZustand).Count();
            ret.AnzahlStichtagszustand = rows.Where(d => d.b_neubezuegerrecord == (int)eIsZBesRecord.IsZZustand).Count();

            m_repository.InsertSozTraegerRegistration(ret);

            return ret;
        }

        /// <summary>
        /// Copies header fields from the XML with site 1; read and imported counts are both this
        /// Traeger's dossier count.
        /// </summary>
        private SozTraegerDatenimport CreateDatenImport(int soz_traeger_lieferung_id, int soz_traeger_registration_id, int soz_traeger_id, string sXmlFile, string sLogFile, XmlDossiers xml)
        {
            SozTraegerDatenimport ret = new SozTraegerDatenimport();

            ret.LieferungId = soz_traeger_lieferung_id;
            ret.RegistrationId = soz_traeger_registration_id;
            ret.StandortId = 1;
            ret.ImportDatei = sXmlFile;
            ret.LogDatei = sLogFile;
            ret.AnzahlDossiersGelesen = xml.dossier.Where(d => d.sozialleistungstraeger_id == soz_traeger_id).Count();
            ret.AnzahlDossiersImportiert = ret.AnzahlDossiersGelesen;
            ret.FFSId = xml.infos.ffsInfos.ffsId;
            ret.FFSVersion = xml.infos.ffsInfos.ffsVersion.ToString();
            ret.ExportId = xml.infos.expInfos.exportId;
            ret.SedexId = xml.infos.expInfos.sedexId;
            ret.ExportDatum = xml.infos.expInfos.exportDatum;
            ret.FeedbackSprache = xml.infos.expInfos.feedbackSprache.ConvertToNullableInt() ;
            ret.Erhebungsjahr = xml.infos.expInfos.erhebungsjahr.YearWithLocalTimeToInt();
            ret.IstProd = xml.infos.expInfos.istProd.ToString().BooleanToInt();
            ret.VollLieferung = xml.infos.expInfos.vollLieferung.ToString().BooleanToInt();
            ret.TotalDossiers = xml.infos.dossiersInfos1.totDossiers.ConvertToNullableInt() ;
            ret.TotalAnfangszustaende = xml.infos.dossiersInfos1.totAnfangszustaende.ConvertToNullableInt() ;
            ret.TotalStichtagszustaende = xml.infos.dossiersInfos1.totStichtagszustaende.ConvertToNullableInt() ;

            m_repository.InsertSozTraegerDatenimport(ret);

            return ret;
        }
    }
}
