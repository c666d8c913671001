/*
 * Validates an XML dossier delivery and records its import bookkeeping for an import done by a
 * user. TestDossierJahr checks that every dossier carries the erhebungsjahr and that no dossier
 * key repeats. CreateImportInfos inserts an Importlauf, then handles each distinct
 * Sozialleistungstraeger: it checks existence, activity, site and permission, finds or creates the
 * Lieferung, inserts a Registration and a Datenimport, and stamps the resulting IDs onto that
 * Traeger's dossier rows. CreateLieferung reads the Importlauf property, which CreateImportInfos
 * sets before its loop. The first failing check throws and ends the loop.
 */
using System.Collections.Generic;
using System.Linq;
using SolleFen.Interfaces;
using PlausexCentralInfrastructure.Extensions;
using SolleFen.ImportModel;
using SolleFen.ImportModel2;
using PlausexCentralInfrastructure.Interfaces;
using SolleFen.Repository;
using IO = System.IO;
using System;



namespace SolleFen.ISOS.ISOS
{
    public class ISOSPrerequisites
    {
        /// <summary>
        /// Repository behind every read and insert here; only CreateImportInfos checks it for null
        /// before use.
        /// </summary>
        IImportInfoRepository m_repository;
        ILogger m_logger;
        private int m_UserId;

        public ISOSPrerequisites(IImportInfoRepository repository, ILogger logger, int user_id)
        {
            m_repository = repository;
            m_logger = logger;
            m_UserId = user_id;
        }

        /// <summary>
        /// Set by CreateImportInfos to the run it just inserted; CreateLieferung reads its
        /// ImportlaufId, so this must be set before any Lieferung is created.
        /// </summary>
        public Importlauf Importlauf { get; set; }

        /// <summary>
        /// Throws unless all rows share one jahr equal to erhebungsjahr and no two rows share the
        /// full key of gemeinde, Traeger, Leistungstyp, dossiernummer, b_neubezuegerrecord and
        /// jahr; returns normally when both hold.
        /// </summary>
        public void TestDossierJahr(int erhebungsjahr, List<dossiersDossier> rows)
        {
            // More than one distinct jahr fails at once, otherwise the single value must equal
            // erhebungsjahr; with no rows at all, ElementAt(0) throws ArgumentOutOfRangeException
            // instead of the resource message.
            if (rows.Select(d => d.jahr).Distinct().Count() > 1 || rows.Select(d => d.jahr).Distinct().ElementAt(0) != erhebungsjahr)
            {
                throw new Exception(Properties.Resources.IDS_TEST_DOSSIER_JAHR_ERHEBUNGSJAHR_FEHLER);
            }

            // Groups on the six-field key and keeps only keys seen more than once, e.g. three rows
            // equal in all six fields yield one key, listed once in the message.
            var nonUniqueFBNRs = rows.GroupBy(fbnr => new { fbnr.gemeinde_id, fbnr.sozialleistungstraeger_id, fbnr.sh_leistungstyp_id, fbnr.dossiernummer, fbnr.b_neubezuegerrecord, fbnr.jahr }).Where(group => group.Count() > 1).Select(group => group.Key).ToList();

            if( nonUniqueFBNRs.Count() > 0)
            {
                string duplicates = string.Empty;

                // Each repeated key becomes one line of space-separated field values appended to
                // the exception text.
                foreach (var fbnr in nonUniqueFBNRs)
                {
                    duplicates += fbnr.gemeinde_id.ToString() + " "
                               + fbnr.sozialleistungstraeger_id.ToString() + " "
                               + fbnr.sh_leistungstyp_id.ToString() + " "
                               + fbnr.dossiernummer.ToString() + " "
                               + fbnr.b_neubezuegerrecord.ToString() + " "
                               + fbnr.jahr.ToString()
                               + Environment.NewLine;
                }

                throw new Exception(Properties.Resources.IDS_NICHT_EINDEUTIGE_FALLBEARBEITUNGSNUMMERN + Environment.NewLine + duplicates);
            }
        }

        /// <summary>
        /// Overwrites standort_id with the repository's site for the user and throws when that is
        /// -1, which this code treats as not found; the ref value is already -1 when the exception
        /// leaves.
        /// </summary>
        public void GetStandortIdForUser(int user_id, ref int standort_id)
        {
            standort_id = m_repository.GetStandortId(user_id);
            if (standort_id == -1)
            {
                throw new Exception(string.Format(Properties.Resources.IDS_STANDORT_USER_NICHT_GEFUNDEN, user_id));
            }
        }

        public bool HasImportPrivilege(int user_id)
        {
            return m_repository.HasImportPrivilege(user_id);
        }
        /// <summary>
        /// Passes the repository value through as is, including -1, without the check
        /// GetStandortIdForUser makes.
        /// </summary>
        public int GetStandortId(int user_id)
        {
            return m_repository.GetStandortId(user_id);
        }


        /// <summary>
        /// Inserts a new Lieferung in status Erhebung, tied to the current Importlauf and marked as
        /// in work by the user from today.
        /// </summary>
        private SozTraegerLieferung CreateLieferung(int soz_traeger_id, int standort_id, int kanton_id, int jahr, int user_id)
        {
            SozTraegerLieferung li = new SozTraegerLieferung();

            li.SozialleistungstraegerId = soz_traeger_id;
            li.ImportlaufId = Importlauf.ImportlaufId;
            li.Jahr = jahr;
            li.LieferStatusId = (int)eLieferstatus.Erhebung;
            li.KantonId = kanton_id;
            li.StandortId = standort_id;
            li.InArbeitUserId = user_id;
            li.InArbeitDatum = System.DateTime.Today;
            // The deadline is built as text, the canton's default deadline string followed by the
            // year after the current one, then parsed by DateTime.Parse under the current culture;
            // text it cannot parse throws FormatException.
            li.DatumLieferfrist = DateTime.Parse( m_repository.GetDefaultLieferFrist(li.KantonId) + (System.DateTime.Today.Year + 1).ToString() );

            m_repository.InsertSozTraegerLieferung(li);

            return li;
        }

        /// <summary>
        /// ret_importlauf is filled as soon as the run is inserted, so the caller holds it even
        /// when a later check in the loop throws.
        /// </summary>
        public void CreateImportInfos(XmlDossiers xml, string sXmlFile, int user_id, bool bHasImportPrivilege, int user_standort_id, ref Importlauf ret_importlauf)
        {
            if (m_repository == null)
            {
                throw new Exception("IImportInfoRepository object reference is null");
            }

            Importlauf importlauf = new Importlauf();
            importlauf.UserId = user_id;
            importlauf.ImportFile = sXmlFile;
            m_repository.InsertImportlauf(importlauf);

            Importlauf = importlauf;
            ret_importlauf = Importlauf;



            // One loop pass per distinct Sozialleistungstraeger id among the dossiers.
            var soz_trager_ids = xml.dossier.Select(s => s.sozialleistungstraeger_id).Distinct();

            foreach (int soz_traeger_id in soz_trager_ids)
            {
                bool bExists = true;
                // bExists starts true for each id and the repository sets it; a missing id throws,
                // and any active flag other than 1 throws as inactive.
                int nActiveFlag = m_repository.GetActiveFlagFromSozialleistungstraeger(soz_traeger_id, ref bExists);
                if(!bExists)
                {
                    throw new Exception(string.Format( Properties.Resources.IDS_SOZIALLEISTUNGSTRAEGER_NICHT_VORHANDEN, soz_traeger_id));
                }
                if(nActiveFlag != 1 )
                {
                    throw new Exception(string.Format(Properties.Resources.IDS_SOZIALLEISTUNGSTRAEGER_INAKTIV, soz_traeger_id));
                }

                int kanton_id = m_repository.GetKantonIdFromSozialleistungstraeger(soz_traeger_id);
                // The site comes from the Traeger's canton, not from the user; -1 means none was
                // found.
                int standort_id = m_repository.GetStandortIdFromKantonId(kanton_id);
                if (standort_id == -1)
                {
                    throw new Exception( string.Format(Properties.Resources.IDS_STANDORT_KANTON_KONNTE_NICHT_ERMITTELT_WERDEN, kanton_id) );
                }

                // prüfung, std info
                if (!bHasImportPrivilege && standort_id != user_standort_id)
                {
                    // Users without import privilege may only load Traeger whose canton site
                    // equals their own site.
                    throw new Exception(string.Format(Properties.Resources.IDS_STANDORT_USER_AUFFORDERUNGEN_UNTERSCHIEDLICH, kanton_id));
                }

                // The year comes from the XML header, not from the rows, so it is the same for
                // every Traeger in the file.
                int jahr = xml.infos.expInfos.erhebungsjahr.YearWithLocalTimeToInt();
                if (!m_repository.CanDoImport(soz_traeger_id, standort_id, jahr))
                {
                    throw new Exception(string.Format(Properties.Resources.IDS_LIEFERUNG_KANN_NICHT_IMPORTIERT_WERDEN, soz_traeger_id));
                }


                // An existing Lieferung for this Traeger and year is reused and re-pointed at the
                // new run; otherwise a new one is inserted.
                SozTraegerLieferung li = m_repository.FindSozTraegerLieferung(soz_traeger_id, jahr);
                if (li == null)
                {
                    li = CreateLieferung(soz_traeger_id, standort_id, kanton_id, jahr, user_id);
                }
                else
                {
                    li.ImportlaufId = Importlauf.ImportlaufId;
                    m_repository.UpdateSozTraegerLieferung(li);
                }

                List<dossiersDossier> rows = xml.dossier.Where(d => d.sozialleistungstraeger_id == soz_traeger_id).ToList();
                SozTraegerRegistration rec = CreateRegistration(li, sXmlFile, rows);

                SozTraegerDatenimport dat = CreateDatenImport(li.SozTraegerLieferungId, rec.RegistrationId, li.StandortId, this.Importlauf.ImportlaufId, soz_traeger_id, sXmlFile, m_logger.LogFilePath, xml);

                // ToList forces the lazy Select to run; without it the lambda that writes the
                // Lieferung, Registration, Datenimport and site IDs onto each row would never
                // execute. The resulting list is discarded.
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
        /// Counts rows by b_neubezuegerrecord: three rows marked IsAZustand and two marked
        /// IsZZustand give 3 and 2, while rows with any other value count only in AnzahlDossiers.
        /// </summary>
        private SozTraegerRegistration CreateRegistration(SozTraegerLieferung lieferung, string sXmlFile, List<dossiersDossier> rows)
        {
            SozTraegerRegistration ret = new SozTraegerRegistration();

            ret.LieferungId = lieferung.SozTraegerLieferungId;
            ret.StandortId = lieferung.StandortId;
            ret.SozialleistungstraegerId = lieferung.SozialleistungstraegerId;
            ret.RegistrationsDatum = System.DateTime.Now;
            ret.Datei = sXmlFile;
            ret.ExportFormat = (int)eExportFormat.Undefined;
            ret.AnzahlDossiers = rows.Count;
            ret.AnzahlFehler = 0;
            ret.AnzahlAnfangszustand = rows.Where(d => d.b_neubezuegerrecord == (int)eIsZBesRecord.IsAZustand).Count();
            ret.AnzahlStichtagszustand = rows.Where(d => d.b_neubezuegerrecord == (int)eIsZBesRecord.IsZZustand).Count();

            m_repository.InsertSozTraegerRegistration(ret);

            return ret;
        }

        /// <summary>
        /// Inserts a Datenimport in phase ImportAbgeschlossen, copying header fields from the XML;
        /// read and imported counts are both this Traeger's dossier count, so none is counted as
        /// rejected here.
        /// </summary>
        private SozTraegerDatenimport CreateDatenImport(int soz_traeger_lieferung_id, int soz_traeger_registration_id, int standort_id, int importlauf_id, int soz_traeger_id, string sXmlFile, string sLogFile, XmlDossiers xml)
        {
            SozTraegerDatenimport ret = new SozTraegerDatenimport();

            ret.LieferungId = soz_traeger_lieferung_id;
            ret.RegistrationId = soz_traeger_registration_id;
            ret.StandortId = standort_id;
            ret.ImportlaufId = importlauf_id;
            ret.ImportDatei = sXmlFile;
            ret.LogDatei = sLogFile;
            ret.AnzahlDossiersGelesen = xml.dossier.Where(d => d.sozialleistungstraeger_id == soz_traeger_id).Count();
            ret.AnzahlDossiersImportiert = ret.AnzahlDossiersGelesen;
            ret.FFSId = xml.infos.ffsInfos.ffsId;
            ret.FFSVersion = xml.infos.ffsInfos.ffsVersion.ToString();
            ret.ExportId = xml.infos.expInfos.exportId;
            ret.SedexId = xml.infos.expInfos.sedexId;
            ret.ExportDatum = xml.infos.expInfos.exportDatum;
            ret.FeedbackSprache = xml.infos.expInfos.feedbackSprache.ConvertToNullableInt();
            ret.Erhebungsjahr = xml.infos.expInfos.erhebungsjahr.YearWithLocalTimeToInt();
            ret.IstProd = xml.infos.expInfos.istProd.ToString().BooleanToInt();
            ret.VollLieferung = xml.infos.expInfos.vollLieferung.ToString().BooleanToInt();
            ret.TotalDossiers = xml.infos.dossiersInfos1.totDossiers.ConvertToNullableInt();
            ret.TotalAnfangszustaende = xml.infos.dossiersInfos1.totAnfangszustaende.ConvertToNullableInt();
            ret.TotalStichtagszustaende = xml.infos.dossiersInfos1.totStichtagszustaende.ConvertToNullableInt();

            ret.AufbereitungsphaseId = (int)eAufbereitungsphasen.ImportAbgeschlossen;

            m_repository.InsertSozTraegerDatenimport(ret);

            return ret;
        }

    }
}
