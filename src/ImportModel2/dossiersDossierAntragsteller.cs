/*
 * Holds one antragsteller record as bound by XmlSerializer: scalar data arrives as XML attributes
 * kept as unparsed strings, and einkommen, erwerbsituation and bedarf entries arrive as wrapped
 * child lists beside one antragsteller_albv child. Once the graph is filled, SetDossierKey stamps
 * a dossier id and version onto this object and every child present at that moment; children
 * attached later stay unkeyed. Three date getters convert their raw value on each read, two "seit"
 * dates are assembled from separate day-month and year attributes, and the ahv_nr setter splits
 * the number into 8- and 3-character parts. XmlIgnore members, TableName among them, stay out of
 * the XML.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using PlausexCentralInfrastructure.Extensions;

namespace SolleFen.ImportModel2
{
    /// <summary>
    /// AnonymousType=true binds this class to an unnamed schema type, so its element name comes
    /// from the parent's property, not from the class name; child elements are read in the given
    /// namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierAntragsteller
    {
        //Kennzeichnung als "Plausiproblem" absichtlich nicht an das DBMS gegeben, da mit der Übertragung der
        //DORVINIX-Eingabe ein neuer Record im DBMS geschrieben wird, und damit die Suche benachbarter Records ausgelöst würde.
        //Die Berechnung des Protokollstatus ist ermöglicht sip_antragsteller automatisch mit dem Datenbank-Trigger
        //welcher mit Insert/Update der SH-Tables ausgelöst wird, und auf protokoll_errors schreibt.
        private int _b_plausiproblem;

        /// <summary>
        /// The four child fields start as empty arrays and a fresh albv object in the constructor,
        /// and the serializer or a caller may replace them through the properties.
        /// </summary>
        private dossiersDossierAntragstellerEinkommen[] antragsteller_einkommenField;
        private dossiersDossierAntragstellerErwerbsituation[] antragsteller_erwerbsituationField;
        private dossiersDossierAntragstellerBedarf[] antragsteller_bedarfField;
        private dossiersDossierAntragstellerAntragsteller_albv antragsteller_albvField;
        /// <summary>
        /// These fields keep attribute text exactly as read, so numbers, flags and dates are never
        /// parsed here; a missing attribute leaves its field null.
        /// </summary>
        private string aufenthaltsstatus_idField;
        private string dat_ausgesteuertField;
        private string dat_in_gemeinde_seit_tag_monatField;
        private string b_kk_praemienzuschussField;
        private string auf_gemeinde_idField;
        private string in_ch_seit_jahrField;
        private string invaliditaetsgrad_idField;
        private string ust_gemeinde_idField;
        private string ust_ortField;
        private string b_kk_zusatzversicherungField;
        private string dat_geburtField;
        private string zuzug_gem_land_idField;
        private string dat_stempelbeginnField;
        private string teilzeit_grund1_idField;
        private string person_fremd_idField;
        private string auf_ortField;
        private string dat_im_kanton_seit_tag_monatField;
        private string abgebr_ausbildung_idField;
        private string teilzeit_grund2_idField;
        private string ausbildung_idField;
        private string kk_nameField;
        private string ust_plzField;
        private string nachnameField;
        private string b_iv_eingliederungField;
        private string geschlecht_idField;
        private string aktueller_beruf_idField;
        private string nationalitaet_land_idField;
        private string buerger_gemeinde_idField;
        private string branche_alpha_code_2008Field;
        private string anz_arbeitslos_3jField;
        private string b_kk_grundversicherungField;
        private string beschaeftigungsgrad_idField;
        private string auf_plzField;
        private string b_ausgesteuertField;
        private string arbeitszeit_wocheField;
        private string zvr_ortField;
        private string zuzug_gem_gemeinde_idField;
        private string dat_in_gemeinde_seit_jahrField;
        private string betrag_mietanteilField;
        private string erlernter_beruf_idField;
        private string kk_praemie_mtField;
        private string zivilstand_idField;
        private string vornameField;
        private string b_allein_im_hhField;
        private string kk_zuschuss_betragField;
        private string dat_im_kanton_seit_jahrField;
        private string hilflosigkeitsgrad_idField;
        private string zuzug_kant_land_idField;
        private string versichertennummerField;
        private string ahv_nrField;
        private string zvr_gemeinde_idField;
        private string b_ausb_abgebrochenField;
        private string b_arbeit_unregelmaessigField;
        private string zvr_plzField;

        /// <summary>
        /// Both key fields stay 0 until SetDossierKey runs, which also pushes the same pair down to
        /// every child object.
        /// </summary>
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        /// <summary>
        /// Plain pass-through to _b_plausiproblem, which defaults to 0; nothing in this class sets
        /// it apart from this setter.
        /// </summary>
        [XmlIgnore]
        public int b_plausiproblem { get { return _b_plausiproblem; } set { _b_plausiproblem = value; } }
        /// <summary>
        /// Computed from the clock on every read, so two reads of the same object can differ; it is
        /// not a stored timestamp.
        /// </summary>
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        /// <summary>
        /// Static, so it is read from the type without an instance; the value is fixed.
        /// </summary>
        [XmlIgnore]
        public static string TableName => "antragsteller";

        /// <summary>
        /// Set only as a side effect of the ahv_nr setter, and only when the number has at least 8
        /// characters.
        /// </summary>
        [XmlIgnore]
        public string ahv_nr8 { get; set; }
        /// <summary>
        /// Set only as a side effect of the ahv_nr setter, and only when the number has exactly 11
        /// characters.
        /// </summary>
        [XmlIgnore]
        public string ahv_nr3 { get; set; }

        /// <summary>
        /// Rebuilt on every read from the raw day-month and year attributes through
        /// TagMonatJahrToDate, called on the current time, then formatted with ToShortDateString,
        /// so the text follows the current culture's short date pattern.
        /// </summary>
        [XmlIgnore]
        public string dat_in_gemeinde_seit => DateTime.Now.TagMonatJahrToDate(dat_in_gemeinde_seit_tag_monat, dat_in_gemeinde_seit_jahr).ToShortDateString();
        /// <summary>
        /// Same construction as dat_in_gemeinde_seit, using the two dat_im_kanton_seit attributes.
        /// </summary>
        [XmlIgnore]
        public string dat_im_kanton_seit => DateTime.Now.TagMonatJahrToDate(dat_im_kanton_seit_tag_monat, dat_im_kanton_seit_jahr).ToShortDateString();
        /// <summary>
        /// Kept out of the XML; no member of this class assigns it, so it holds only what a caller
        /// stores.
        /// </summary>
        [XmlIgnore]
        public string branche_id { get; set; }
        [XmlIgnore]
        public string zuzug_kant_kanton_id { get; set; }

        /// <summary>
        /// Stores the key pair on this object first, then copies the stored values onto each child,
        /// so parent and children always end up with the same sh_dossier_id and version. Example:
        /// SetDossierKey(42, 3) with two einkommen items leaves all three objects at 42 and 3. Call
        /// it after the child arrays are final, because later additions or replaced arrays are not
        /// touched.
        /// </summary>
        public void SetDossierKey(int iShDossierId, int iVersion)
        {
            sh_dossier_id = iShDossierId;
            version = iVersion;

            // The constructor supplies an empty array, but the setter accepts null; this check
            // keeps a null list from throwing inside Select.
            if (antragsteller_einkommen != null)
            {
                // Select is lazy, so the lambda's assignments run only because ToList forces the
                // enumeration; dropping ToList would leave every child unkeyed. The resulting list
                // is discarded, since the elements are changed in place.
                antragsteller_einkommen.Select(o =>
                {
                    o.sh_dossier_id = sh_dossier_id;
                    o.version = version;
                    return o;
                }).ToList();
            }
            if (antragsteller_erwerbsituation != null)
            {
                antragsteller_erwerbsituation.Select(o =>
                {
                    o.sh_dossier_id = sh_dossier_id;
                    o.version = version;
                    return o;
                }).ToList();
            }
            if (antragsteller_bedarf != null)
            {
                antragsteller_bedarf.Select(o =>
                {
                    o.sh_dossier_id = sh_dossier_id;
                    o.version = version;
                    return o;
                }).ToList();
            }
            // antragsteller_albv is a single object rather than a list, so it is keyed directly; a
            // null albv is skipped.
            if (antragsteller_albv != null)
            {
                antragsteller_albv.sh_dossier_id = sh_dossier_id;
                antragsteller_albv.version = version;
            }

        }

        /// <summary>
        /// Empty arrays instead of null let SetDossierKey and other readers of a freshly created
        /// instance iterate without null checks.
        /// </summary>
        public dossiersDossierAntragsteller()
        {
            antragsteller_einkommenField = new dossiersDossierAntragstellerEinkommen[0];
            antragsteller_erwerbsituationField = new dossiersDossierAntragstellerErwerbsituation[0];
            antragsteller_bedarfField = new dossiersDossierAntragstellerBedarf[0];
            antragsteller_albvField = new dossiersDossierAntragstellerAntragsteller_albv();
        }

        /// <summary>
        /// The property becomes a wrapper element named antragsteller_einkommen whose items are
        /// "einkommen" elements; IsNullable=false means a null item gets no nil-marked element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("einkommen", IsNullable = false)]
        public dossiersDossierAntragstellerEinkommen[] antragsteller_einkommen
        {
            get { return antragsteller_einkommenField; }
            set { antragsteller_einkommenField = value; }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("erwerbsituation", IsNullable = false)]
        public dossiersDossierAntragstellerErwerbsituation[] antragsteller_erwerbsituation
        {
            get { return antragsteller_erwerbsituationField; }
            set { antragsteller_erwerbsituationField = value; }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("bedarf", IsNullable = false)]
        public dossiersDossierAntragstellerBedarf[] antragsteller_bedarf
        {
            get { return antragsteller_bedarfField; }
            set { antragsteller_bedarfField = value; }
        }

        /// <summary>
        /// No attribute, so the serializer maps it as a child element named after the property.
        /// </summary>
        public dossiersDossierAntragstellerAntragsteller_albv antragsteller_albv
        {
            get { return antragsteller_albvField; }
            set { antragsteller_albvField = value; }
        }

        /// <summary>
        /// Each XmlAttribute property maps to an attribute of the same name, and its text is stored
        /// unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string aufenthaltsstatus_id
        {
            get { return aufenthaltsstatus_idField; }
            set { aufenthaltsstatus_idField = value; }
        }

        /// <summary>
        /// The raw DORVINIX value is stored as received and converted on every read. XML round-trips
        /// therefore emit the converted form.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_ausgesteuert
        {
            get { return dat_ausgesteuertField.ConvertDORVINIXDateToDateString(); }
            set { dat_ausgesteuertField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_in_gemeinde_seit_tag_monat
        {
            get { return dat_in_gemeinde_seit_tag_monatField; }
            set { dat_in_gemeinde_seit_tag_monatField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_kk_praemienzuschuss
        {
            get { return b_kk_praemienzuschussField; }
            set { b_kk_praemienzuschussField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string auf_gemeinde_id
        {
            get { return auf_gemeinde_idField; }
            set { auf_gemeinde_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string in_ch_seit_jahr
        {
            get { return in_ch_seit_jahrField; }
            set { in_ch_seit_jahrField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string invaliditaetsgrad_id
        {
            get { return invaliditaetsgrad_idField; }
            set { invaliditaetsgrad_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ust_gemeinde_id
        {
            get { return ust_gemeinde_idField; }
            set { ust_gemeinde_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ust_ort
        {
            get { return ust_ortField; }
            set { ust_ortField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_kk_zusatzversicherung
        {
            get { return b_kk_zusatzversicherungField; }
            set { b_kk_zusatzversicherungField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_geburt
        {
            // Converted on read in the same way as dat_ausgesteuert, so serializing this object
            // writes the converted text, not the received one.
            get { return dat_geburtField.ConvertDORVINIXDateToDateString(); }
            set { dat_geburtField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zuzug_gem_land_id
        {
            get { return zuzug_gem_land_idField; }
            set { zuzug_gem_land_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_stempelbeginn
        {
            // Same read-time conversion as dat_ausgesteuert and dat_geburt.
            get { return dat_stempelbeginnField.ConvertDORVINIXDateToDateString(); }
            set { dat_stempelbeginnField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string teilzeit_grund1_id
        {
            get { return teilzeit_grund1_idField; }
            set { teilzeit_grund1_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string person_fremd_id
        {
            get { return person_fremd_idField; }
            set { person_fremd_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string auf_ort
        {
            get { return auf_ortField; }
            set { auf_ortField = value; }
        }

        /// <summary>
        /// Raw day-month part that dat_im_kanton_seit combines with dat_im_kanton_seit_jahr.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_im_kanton_seit_tag_monat
        {
            get { return dat_im_kanton_seit_tag_monatField; }
            set { dat_im_kanton_seit_tag_monatField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string abgebr_ausbildung_id
        {
            get { return abgebr_ausbildung_idField; }
            set { abgebr_ausbildung_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string teilzeit_grund2_id
        {
            get { return teilzeit_grund2_idField; }
            set { teilzeit_grund2_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ausbildung_id
        {
            get { return ausbildung_idField; }
            set { ausbildung_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kk_name
        {
            get { return kk_nameField; }
            set { kk_nameField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ust_plz
        {
            get { return ust_plzField; }
            set { ust_plzField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nachname
        {
            get { return nachnameField; }
            set { nachnameField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_iv_eingliederung
        {
            get { return b_iv_eingliederungField; }
            set { b_iv_eingliederungField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string geschlecht_id
        {
            get { return geschlecht_idField; }
            set { geschlecht_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string aktueller_beruf_id
        {
            get { return aktueller_beruf_idField; }
            set { aktueller_beruf_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nationalitaet_land_id
        {
            get { return nationalitaet_land_idField; }
            set { nationalitaet_land_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string buerger_gemeinde_id
        {
            get { return buerger_gemeinde_idField; }
            set { buerger_gemeinde_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string branche_alpha_code_2008
        {
            get { return branche_alpha_code_2008Field; }
            set { branche_alpha_code_2008Field = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string anz_arbeitslos_3j
        {
            get { return anz_arbeitslos_3jField; }
            set { anz_arbeitslos_3jField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_kk_grundversicherung
        {
            get { return b_kk_grundversicherungField; }
            set { b_kk_grundversicherungField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string beschaeftigungsgrad_id
        {
            get { return beschaeftigungsgrad_idField; }
            set { beschaeftigungsgrad_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string auf_plz
        {
            get { return auf_plzField; }
            set { auf_plzField = value; }
        }

        /// <summary>
        /// Stored independently of dat_ausgesteuert; nothing here checks the flag against the date.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_ausgesteuert
        {
            get { return b_ausgesteuertField; }
            set { b_ausgesteuertField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string arbeitszeit_woche
        {
            get { return arbeitszeit_wocheField; }
            set { arbeitszeit_wocheField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zvr_ort
        {
            get { return zvr_ortField; }
            set { zvr_ortField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zuzug_gem_gemeinde_id
        {
            get { return zuzug_gem_gemeinde_idField; }
            set { zuzug_gem_gemeinde_idField = value; }
        }

        /// <summary>
        /// Year part paired with dat_in_gemeinde_seit_tag_monat when dat_in_gemeinde_seit is read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_in_gemeinde_seit_jahr
        {
            get { return dat_in_gemeinde_seit_jahrField; }
            set { dat_in_gemeinde_seit_jahrField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_mietanteil
        {
            get { return betrag_mietanteilField; }
            set { betrag_mietanteilField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string erlernter_beruf_id
        {
            get { return erlernter_beruf_idField; }
            set { erlernter_beruf_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kk_praemie_mt
        {
            get { return kk_praemie_mtField; }
            set { kk_praemie_mtField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zivilstand_id
        {
            get { return zivilstand_idField; }
            set { zivilstand_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string vorname
        {
            get { return vornameField; }
            set { vornameField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_allein_im_hh
        {
            get { return b_allein_im_hhField; }
            set { b_allein_im_hhField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kk_zuschuss_betrag
        {
            get { return kk_zuschuss_betragField; }
            set { kk_zuschuss_betragField = value; }
        }

        /// <summary>
        /// Year part paired with dat_im_kanton_seit_tag_monat when dat_im_kanton_seit is read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_im_kanton_seit_jahr
        {
            get { return dat_im_kanton_seit_jahrField; }
            set { dat_im_kanton_seit_jahrField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hilflosigkeitsgrad_id
        {
            get { return hilflosigkeitsgrad_idField; }
            set { hilflosigkeitsgrad_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zuzug_kant_land_id
        {
            get { return zuzug_kant_land_idField; }
            set { zuzug_kant_land_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string versichertennummer
        {
            get { return versichertennummerField; }
            set { versichertennummerField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ahv_nr
        {
            get { return ahv_nrField; }
            // Besides storing the value, the setter derives ahv_nr8 and ahv_nr3. Example:
            // "12345678901" has 11 characters, giving ahv_nr8 "12345678" and ahv_nr3 "901".
            set
            {
                ahv_nrField = value;
                // With 8 to 10 characters only ahv_nr8 is filled; with fewer than 8 neither part
                // is assigned.
                if (ahv_nrField.Length >= 8)
                {
                    ahv_nr8 = ahv_nrField.Substring(0, 8);
                }
                // Only the exact length of 11 fills ahv_nr3, so a 12-character value sets ahv_nr8
                // but no ahv_nr3, and Substring(8, 3) cannot run past the end.
                if (ahv_nrField.Length == 11)
                {
                    ahv_nr3 = ahv_nrField.Substring(8, 3);
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zvr_gemeinde_id
        {
            get { return zvr_gemeinde_idField; }
            set { zvr_gemeinde_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_ausb_abgebrochen
        {
            get { return b_ausb_abgebrochenField; }
            set { b_ausb_abgebrochenField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_arbeit_unregelmaessig
        {
            get { return b_arbeit_unregelmaessigField; }
            set { b_arbeit_unregelmaessigField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zvr_plz
        {
            get { return zvr_plzField; }
            set { zvr_plzField = value; }
        }
    }
}
