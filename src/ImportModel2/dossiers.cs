/*
 * Defines the XmlSerializer classes for a dossier delivery, all bound to one XML namespace: export
 * metadata, dossier totals and a dossier record. A dossier's scalar values are XML attributes and
 * its child lists are wrapped element arrays. Most values stay raw strings, so any numeric parsing
 * of them happens elsewhere, while int, ushort, bool and date members are parsed by the serializer
 * and fail on bad text. Besides the XML data, dossiersDossier carries database keys marked
 * XmlIgnore. After deserialising, SetDossierKey copies the dossier id and version into the child
 * records and numbers the persons so they can be stored under that dossier.
 */
namespace SolleFen.ImportModel2 {
    using System.Linq;
    using PlausexCentralInfrastructure.Extensions;
    using System;

    /// <summary>
    /// Anonymous type: in the schema this is the inline type of an element, so the class name never
    /// appears in the XML and the serializer maps it through the element that uses it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersInfosExpInfos {
        /// <summary>
        /// Backing fields hold exactly what the serializer or code assigned; no property of this
        /// class converts or checks its value.
        /// </summary>
        private string exportIdField;
        
        private string sedexIdField;
        
        /// <summary>
        /// feedbackSprache and erhebungsjahr are kept as text, so a non-numeric value still
        /// deserialises and has to be checked by whoever converts it.
        /// </summary>
        private string feedbackSpracheField;
        
        private string erhebungsjahrField;
        
        /// <summary>
        /// A missing exportDatum element leaves the DateTime default, DateTime.MinValue, which
        /// cannot be told apart from an explicit value by this class.
        /// </summary>
        private System.DateTime exportDatumField;
        
        /// <summary>
        /// istProd and vollLieferung are bool, so the XML must carry true, false, 1 or 0; other
        /// text makes deserialisation fail, and a missing element leaves false.
        /// </summary>
        private bool istProdField;
        
        private bool vollLieferungField;
        
        public string exportId {
            get {
                return this.exportIdField;
            }
            set {
                this.exportIdField = value;
            }
        }
        
        public string sedexId {
            get {
                return this.sedexIdField;
            }
            set {
                this.sedexIdField = value;
            }
        }
        
        public string feedbackSprache {
            get {
                return this.feedbackSpracheField;
            }
            set {
                this.feedbackSpracheField = value;
            }
        }
        
        public string erhebungsjahr {
            get {
                return this.erhebungsjahrField;
            }
            set {
                this.erhebungsjahrField = value;
            }
        }
        
        /// <summary>
        /// DataType date maps the value to xs:date: only the date part is read and written, and any
        /// time of day on the DateTime is dropped when serialising.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime exportDatum {
            get {
                return this.exportDatumField;
            }
            set {
                this.exportDatumField = value;
            }
        }
        
        public bool istProd {
            get {
                return this.istProdField;
            }
            set {
                this.istProdField = value;
            }
        }
        
        public bool vollLieferung {
            get {
                return this.vollLieferungField;
            }
            set {
                this.vollLieferungField = value;
            }
        }
    }

    /// <summary>
    /// Totals block: all three counts are strings, so an empty or non-numeric total survives
    /// deserialisation and is only caught where it gets converted to a number.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersInfosDossiersInfos {
        private string totDossiersField;
        
        private string totAnfangszustaendeField;
        
        private string totStichtagszustaendeField;
        
        public string totDossiers {
            get {
                return this.totDossiersField;
            }
            set {
                this.totDossiersField = value;
            }
        }
        
        public string totAnfangszustaende {
            get {
                return this.totAnfangszustaendeField;
            }
            set {
                this.totAnfangszustaendeField = value;
            }
        }
        
        public string totStichtagszustaende {
            get {
                return this.totStichtagszustaendeField;
            }
            set {
                this.totStichtagszustaendeField = value;
            }
        }
    }

    /// <summary>
    /// One dossier: scalar values are XML attributes, child lists are element arrays, and the
    /// XmlIgnore members are keys filled in by code before storing.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossier {
        private dossiersDossierAntragsteller antragstellerField;
        
        /// <summary>
        /// Holds dossiersDossierMonat items because the sh_auszahlung wrapper element contains
        /// monat elements, as set by the XmlArrayItem on the property.
        /// </summary>
        private dossiersDossierMonat[] sh_auszahlungField;
        
        /// <summary>
        /// Unlike the other arrays, this one is not set in the constructor and stays null until the
        /// XML or code assigns it, which is why SetDossierKey checks it for null.
        /// </summary>
        private dossiersDossierAusgabe[] sh_ausgabeField;
        
        private dossiersDossierBedarf[] sh_bedarfField;
        
        private dossiersDossierSh_einkommen[] sh_zusatzeinkommenField;
        
        private dossiersDossierMassnahme[] sh_massnahmeField;
        
        /// <summary>
        /// A single element rather than an array, and null after construction.
        /// </summary>
        private dossiersDossierSh_merkmal sh_merkmalField;
        
        /// <summary>
        /// Typed with the second einkommen class although its XML items share the name sh_einkommen
        /// with sh_zusatzeinkommen; only the wrapper element decides which class is used.
        /// </summary>
        private dossiersDossierSh_einkommen1[] sh_wbsl_einkommenField;
        
        /// <summary>
        /// ue and hh persons get their numbers within the dossier from SetDossierKey, in array
        /// order.
        /// </summary>
        private dossiersDossierUe_person[] ueField;

        private dossiersDossierHh_person[] hhField;
        
        private string betrag_bruttobedarfField;
        
        private string dat_letzte_zahlungField;
        
        private string wohnkosten_inkl_nkField;
        
        private string sh_fremd_idField;
        
        private string betrag_nettobedarf_skosField;
        
        private string b_vermoegensfreibetragField;
        
        /// <summary>
        /// ushort, so the jahr attribute must parse as a whole number from 0 to 65535 or
        /// deserialisation fails.
        /// </summary>
        private ushort jahrField;
        
        private string b_zuschuss_gemeindeField;
        
        private string betrag_tot_ausz_krankheitField;
        
        private string b_bezug_stichtagField;
        
        private string b_ber_skos_2005Field;
        
        private string anz_pflegefaelle_hhField;
        
        private string b_ueberbrueckungField;
        
        private string betrag_zugesprochenField;
        
        private string ue_monatssozialversleistungenField;
        
        /// <summary>
        /// Int attributes such as this one, dossiernummer, anz_personen_ue, sh_leistungsart_id,
        /// gemeinde_id and sozialleistungstraeger_id are parsed by the serializer: a missing
        /// attribute leaves 0 and non-numeric text makes deserialisation fail.
        /// </summary>
        private int b_neubezuegerrecordField;
        
        private string ue_monatserwerbseinkommenField;
        
        private string b_ergaenzung_bundField;
        
        private string dat_erste_auszahlungField;
        
        private string b_weitere_ue_einkommenField;
        
        private string wohnungsgroesse_idField;
        
        /// <summary>
        /// dossiernummer is numeric, while sh_fremd_id beside it is free text.
        /// </summary>
        private int dossiernummerField;
        
        private string dat_beginn_anspruchField;
        
        private string sh_wohnsituation_idField;
        
        private int anz_personen_ueField;
        
        private string betrag_ausbez_beihilfe_kantonField;
        
        private string betrag_zugesprochen_el_bundField;
        
        private string b_wohneigentumField;
        
        private int sh_leistungsart_idField;
        
        private string dat_abgeschlossenField;
        
        private int gemeinde_idField;
        
        private int sozialleistungstraeger_idField;
        
        private string pfleger_idField;
        
        private string antragsart_idField;
        
        private string beendigungsgrund_idField;
        
        private string b_guthaben_pensionskasseField;
        
        private string b_beihilfe_kantonField;
        
        private string ue_monatsleistungen_bedarfField;
        
        private string ue_monatseinkommenField;
        
        private string betrag_ausbezahlt_el_bundField;
        
        private string betrag_zugespr_beihilfe_kantonField;
        
        private string dat_aufnahmeField;
        
        private string ue_monats_zusatzeinkommenField;
        
        private string b_frueher_unterstuetztField;
        
        private string anz_personen_hhField;
        
        private string sh_leistungstyp_idField;
        
        private string betrag_tot_auszahlungenField;
        
        private string dauer_unterstuetzung_mtField;
        
        private string betrag_zugespr_zuschuss_gemField;
        
        private string betrag_ausbez_zuschuss_gemField;

        /// <summary>
        /// SH Dossier ID aus Tabelle "sh_dossiers"
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int sh_dossier_id { get; set; }

        /// <summary> Ausbereitungsversion des Dossiers </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int version { get; set; }

        /// <summary>
        /// <para>Name der Tabelle in der Datenbank für die die Import-Services geschrieben werden.</para>
        /// <para>Muss mit der Tabellendeklaration / Dickinfo der DB konform sein.</para>
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public static string TableName { get { return "sh_dossier";} }

        /// <summary>
        /// <para>Einfügedatum des Dossiers</para>
        /// <para>Nicht Bestandteil des XML Schemas (XSD), deslab mit XML Ignore</para>
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public DateTime ins_dat { get { return DateTime.Now ; } }

        /// <summary>
        /// Lieferung in Tabelle "soz_traeger_lieferung"<para/>
        /// Nicht Bestandteil des XML Schemas (XSD), deslab mit XML Ignore
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int soz_traeger_lieferung_id { get; set; }

        /// <summary>
        /// Registation in Tabelle "soz_traeger_registration"<para/>
        /// Nicht Bestandteil des XML Schemas (XSD), deslab mit XML Ignore
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int soz_traeger_registration_id { get; set; }

        /// <summary>
        /// Importdatei-Id in Tabelle "soz_traeger_datenimport"<para/>
        /// Nicht Bestandteil des XML Schemas (XSD), deslab mit XML Ignore
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int soz_traeger_datenimport_id { get; set; }

        /// <summary>
        /// Standort zur Lieferung<para/>
        /// Nicht Bestandteil des XML Schemas (XSD), deslab mit XML Ignore
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int standort_id { get; set; }

        /// <summary>
        /// grund_id and grund are outside the XML like the keys above; no code in this class reads
        /// or sets them.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public int grund_id { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public string grund { get; set; }
        
        /// <summary>
        /// Stores the dossier key and version on this object and copies them into every child
        /// record present, so the children carry the same key when saved. Call it after the
        /// children are in place, because records added later keep their old values. Null arrays
        /// and a null sh_merkmal or antragsteller are skipped. A second call reapplies the same
        /// numbering, because both person counters restart at 1.
        /// </summary>
        public void SetDossierKey(int iShDossierId, int iVersion) {
            this.sh_dossier_id = iShDossierId;
            this.version = iVersion;

            // Select runs lazily, so ToList is what forces the lambda over each element; the list
            // itself is discarded. Without ToList the children would silently keep their old key
            // and version.
            if (this.sh_ausgabe != null) { this.sh_ausgabe.Select(o => { o.sh_dossier_id = this.sh_dossier_id; o.version = this.version; return o; }).ToList(); }
            if (this.sh_auszahlung != null) { this.sh_auszahlung.Select(o => { o.sh_dossier_id = this.sh_dossier_id; o.version = this.version; return o; }).ToList(); }
            if (this.sh_bedarf != null) { this.sh_bedarf.Select(o => { o.sh_dossier_id = this.sh_dossier_id; o.version = this.version; return o; }).ToList(); }
            if (this.sh_zusatzeinkommen != null) { this.sh_zusatzeinkommen.Select(o => { o.sh_dossier_id = this.sh_dossier_id; o.version = this.version; return o; }).ToList(); }
            // sh_merkmal is one object, so its key is set directly instead of through Select.
            if (this.sh_merkmal != null) { this.sh_merkmal.sh_dossier_id = this.sh_dossier_id; this.sh_merkmal.version = this.version; }
            if (this.sh_wbsl_einkommen != null) { this.sh_wbsl_einkommen.Select(o => { o.sh_dossier_id = this.sh_dossier_id; o.version = this.version; return o; }).ToList(); }
            if (this.sh_massnahme != null) { this.sh_massnahme.Select(o => { o.sh_dossier_id = this.sh_dossier_id; o.version = this.version; return o; }).ToList(); }
            // The applicant sets its key through its own SetDossierKey rather than by direct field
            // writes.
            if (this.antragsteller != null) { this.antragsteller.SetDossierKey(this.sh_dossier_id, this.version); }
            if (this.ue != null) {
                // Two passes over the same array: first each ue_person receives the key through
                // its own SetDossierKey, then the numbering below runs.
                this.ue.Select(o => { o.SetDossierKey(this.sh_dossier_id, this.version); return o; }).ToList();
                // The lambda captures the counter and increments it per element, so three ue
                // entries get 1, 2 and 3 in array order.
                int iUePersonId = 1;
                this.ue.Select(o => { o.SetUePersonId(iUePersonId++); return o; }).ToList();
            }
            if (this.hh != null) {
                // hh persons are numbered the same way but with the fields written directly. For
                // two entries, hh_person_id becomes 1 and 2, both with this dossier's id and
                // version.
                int iHHPersonId = 1;
                this.hh.Select(o => { o.sh_dossier_id = this.sh_dossier_id; o.version = this.version; o.hh_person_id = iHHPersonId++; return o; }).ToList();
            }
        }

        /// <summary>
        /// Starts with an empty antragsteller and empty arrays, so after construction these can be
        /// iterated without null checks. sh_ausgabe and sh_merkmal are left null.
        /// </summary>
        public dossiersDossier() {
            this.antragstellerField = new dossiersDossierAntragsteller();
            this.sh_auszahlungField = new dossiersDossierMonat[0];
            this.sh_bedarfField = new dossiersDossierBedarf[0];
            this.sh_zusatzeinkommenField = new dossiersDossierSh_einkommen[0];
            this.sh_massnahmeField = new dossiersDossierMassnahme[0];
            this.sh_wbsl_einkommenField = new dossiersDossierSh_einkommen1[0];
            this.ueField = new dossiersDossierUe_person[0];
            this.hhField = new dossiersDossierHh_person[0];
        }
        
        /// <summary>
        /// Serialised as the child element antragsteller; if it is set to null, SetDossierKey skips
        /// it.
        /// </summary>
        public dossiersDossierAntragsteller antragsteller {
            get {
                return this.antragstellerField;
            }
            set {
                this.antragstellerField = value;
            }
        }
        
        /// <summary>
        /// The property name becomes the wrapper element and each item is written as a monat
        /// element. IsNullable false means null items are not written as nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("monat", IsNullable=false)]
        public dossiersDossierMonat[] sh_auszahlung {
            get {
                return this.sh_auszahlungField;
            }
            set {
                this.sh_auszahlungField = value;
            }
        }
        
        /// <summary>
        /// Same wrapper pattern with ausgabe items, but this array may be null (see the field).
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("ausgabe", IsNullable=false)]
        public dossiersDossierAusgabe[] sh_ausgabe {
            get {
                return this.sh_ausgabeField;
            }
            set {
                this.sh_ausgabeField = value;
            }
        }
        
        /// <summary>
        /// Wrapper sh_bedarf with bedarf items; empty after construction.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("bedarf", IsNullable=false)]
        public dossiersDossierBedarf[] sh_bedarf {
            get {
                return this.sh_bedarfField;
            }
            set {
                this.sh_bedarfField = value;
            }
        }
        
        /// <summary>
        /// Wrapper sh_zusatzeinkommen with sh_einkommen items of the first einkommen class.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("sh_einkommen", IsNullable=false)]
        public dossiersDossierSh_einkommen[] sh_zusatzeinkommen {
            get {
                return this.sh_zusatzeinkommenField;
            }
            set {
                this.sh_zusatzeinkommenField = value;
            }
        }
        
        /// <summary>
        /// Wrapper sh_massnahme with massnahme items; empty after construction.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("massnahme", IsNullable=false)]
        public dossiersDossierMassnahme[] sh_massnahme {
            get {
                return this.sh_massnahmeField;
            }
            set {
                this.sh_massnahmeField = value;
            }
        }
        
        /// <summary>
        /// IsNullable true would write a null sh_merkmal as an element marked xsi:nil. The
        /// ShouldSerialize method below is checked first and leaves it out instead.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sh_merkmal", IsNullable=true)]
        public dossiersDossierSh_merkmal sh_merkmal {
            get {
                return this.sh_merkmalField;
            }
            set {
                this.sh_merkmalField = value;
            }
        }

        // Extension for conditional serialisation of Empty "sh_merkmal" Element
        public bool ShouldSerializesh_merkmal() {
            // XmlSerializer finds this method by its name and calls it before writing sh_merkmal.
            // It returns false for a null element and for one whose merkmal_id is null or empty,
            // so such an element is omitted from the output altogether.
            return this.sh_merkmalField != null
                && this.sh_merkmalField.merkmal_id != null
                && !this.sh_merkmalField.merkmal_id.Equals(string.Empty);
        }

        /// <summary>
        /// Items are named sh_einkommen as in sh_zusatzeinkommen, but are read into
        /// dossiersDossierSh_einkommen1 because they sit inside the sh_wbsl_einkommen wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("sh_einkommen", IsNullable=false)]
        public dossiersDossierSh_einkommen1[] sh_wbsl_einkommen {
            get {
                return this.sh_wbsl_einkommenField;
            }
            set {
                this.sh_wbsl_einkommenField = value;
            }
        }
        
        /// <summary>
        /// Wrapper ue with ue_person items; SetDossierKey numbers them from 1.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("ue_person", IsNullable=false)]
        public dossiersDossierUe_person[] ue {
            get {
                return this.ueField;
            }
            set {
                this.ueField = value;
            }
        }

        /// <summary>
        /// Wrapper hh with hh_person items; SetDossierKey writes hh_person_id from 1 upwards.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("hh_person", IsNullable=false)]
        public dossiersDossierHh_person[] hh {
            get {
                return this.hhField;
            }
            set {
                this.hhField = value;
            }
        }
        
        /// <summary>
        /// Amount attributes like this one are kept as the delivered text; no decimal parsing or
        /// rounding takes place in this class.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_bruttobedarf {
            get {
                return this.betrag_bruttobedarfField;
            }
            set {
                this.betrag_bruttobedarfField = value;
            }
        }
        
        /// <summary>
        /// The setter stores the raw text and the getter returns it converted by
        /// ConvertDORVINIXDateToDateString. Reading the property therefore can differ from what was
        /// assigned, and serialising writes the converted form. The same applies to the other dat_
        /// properties.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_letzte_zahlung {
            // The conversion runs on every read, not once when the value is set.
            get {
                return this.dat_letzte_zahlungField.ConvertDORVINIXDateToDateString();
            }
            set {
                this.dat_letzte_zahlungField = value;
            }
        }

        /// <summary>
        /// Kept as text like the other amounts, so an empty attribute arrives as an empty string
        /// and a missing one as null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wohnkosten_inkl_nk {
            get {
                return this.wohnkosten_inkl_nkField;
            }
            set {
                this.wohnkosten_inkl_nkField = value;
            }
        }
        
        /// <summary>
        /// Free text, so its value is not parsed or checked here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sh_fremd_id {
            get {
                return this.sh_fremd_idField;
            }
            set {
                this.sh_fremd_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_nettobedarf_skos {
            get {
                return this.betrag_nettobedarf_skosField;
            }
            set {
                this.betrag_nettobedarf_skosField = value;
            }
        }
        
        /// <summary>
        /// b_ attributes are strings, so any text is accepted, and its meaning is left to the code
        /// that reads it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_vermoegensfreibetrag {
            get {
                return this.b_vermoegensfreibetragField;
            }
            set {
                this.b_vermoegensfreibetragField = value;
            }
        }
        
        /// <summary>
        /// As a value type it is always written when serialising, as 0 if never set, so a missing
        /// year cannot be expressed.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_zuschuss_gemeinde {
            get {
                return this.b_zuschuss_gemeindeField;
            }
            set {
                this.b_zuschuss_gemeindeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_tot_ausz_krankheit {
            get {
                return this.betrag_tot_ausz_krankheitField;
            }
            set {
                this.betrag_tot_ausz_krankheitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_bezug_stichtag {
            get {
                return this.b_bezug_stichtagField;
            }
            set {
                this.b_bezug_stichtagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_ber_skos_2005 {
            get {
                return this.b_ber_skos_2005Field;
            }
            set {
                this.b_ber_skos_2005Field = value;
            }
        }
        
        /// <summary>
        /// This count is text while anz_personen_ue is int, so a blank value is accepted here but
        /// would make deserialisation fail there.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string anz_pflegefaelle_hh {
            get {
                return this.anz_pflegefaelle_hhField;
            }
            set {
                this.anz_pflegefaelle_hhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_ueberbrueckung {
            get {
                return this.b_ueberbrueckungField;
            }
            set {
                this.b_ueberbrueckungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_zugesprochen {
            get {
                return this.betrag_zugesprochenField;
            }
            set {
                this.betrag_zugesprochenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ue_monatssozialversleistungen {
            get {
                return this.ue_monatssozialversleistungenField;
            }
            set {
                this.ue_monatssozialversleistungenField = value;
            }
        }
        
        /// <summary>
        /// An int rather than text like the other b_ attributes, so this flag must be numeric in
        /// the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int b_neubezuegerrecord {
            get {
                return this.b_neubezuegerrecordField;
            }
            set {
                this.b_neubezuegerrecordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ue_monatserwerbseinkommen {
            get {
                return this.ue_monatserwerbseinkommenField;
            }
            set {
                this.ue_monatserwerbseinkommenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_ergaenzung_bund {
            get {
                return this.b_ergaenzung_bundField;
            }
            set {
                this.b_ergaenzung_bundField = value;
            }
        }
        
        /// <summary>
        /// The getter applies the same read-time conversion as dat_letzte_zahlung.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_erste_auszahlung {
            get {
                return this.dat_erste_auszahlungField.ConvertDORVINIXDateToDateString();
            }
            set {
                this.dat_erste_auszahlungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_weitere_ue_einkommen {
            get {
                return this.b_weitere_ue_einkommenField;
            }
            set {
                this.b_weitere_ue_einkommenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wohnungsgroesse_id {
            get {
                return this.wohnungsgroesse_idField;
            }
            set {
                this.wohnungsgroesse_idField = value;
            }
        }
        
        /// <summary>
        /// When the attribute is absent this stays 0, which cannot be told apart from an explicit
        /// 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int dossiernummer {
            get {
                return this.dossiernummerField;
            }
            set {
                this.dossiernummerField = value;
            }
        }
        
        /// <summary>
        /// The getter converts the raw value in the same way as the other dat_ properties.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_beginn_anspruch {
            get {
                return this.dat_beginn_anspruchField.ConvertDORVINIXDateToDateString();
            }
            set {
                this.dat_beginn_anspruchField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sh_wohnsituation_id {
            get {
                return this.sh_wohnsituation_idField;
            }
            set {
                this.sh_wohnsituation_idField = value;
            }
        }
        
        /// <summary>
        /// Parsed as int by the serializer; it is not compared with the length of the ue array
        /// anywhere in this class.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int anz_personen_ue {
            get {
                return this.anz_personen_ueField;
            }
            set {
                this.anz_personen_ueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_ausbez_beihilfe_kanton {
            get {
                return this.betrag_ausbez_beihilfe_kantonField;
            }
            set {
                this.betrag_ausbez_beihilfe_kantonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_zugesprochen_el_bund {
            get {
                return this.betrag_zugesprochen_el_bundField;
            }
            set {
                this.betrag_zugesprochen_el_bundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_wohneigentum {
            get {
                return this.b_wohneigentumField;
            }
            set {
                this.b_wohneigentumField = value;
            }
        }
        
        /// <summary>
        /// Parsed as int; a missing attribute yields 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int sh_leistungsart_id {
            get {
                return this.sh_leistungsart_idField;
            }
            set {
                this.sh_leistungsart_idField = value;
            }
        }
        
        /// <summary>
        /// The getter returns the converted form of the raw value, like the other dat_ properties.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_abgeschlossen {
            get {
                return this.dat_abgeschlossenField.ConvertDORVINIXDateToDateString();
            }
            set {
                this.dat_abgeschlossenField = value;
            }
        }
        
        /// <summary>
        /// gemeinde_id and sozialleistungstraeger_id are ints and are always written on
        /// serialisation, as 0 when unset.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int gemeinde_id {
            get {
                return this.gemeinde_idField;
            }
            set {
                this.gemeinde_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int sozialleistungstraeger_id {
            get {
                return this.sozialleistungstraeger_idField;
            }
            set {
                this.sozialleistungstraeger_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pfleger_id {
            get {
                return this.pfleger_idField;
            }
            set {
                this.pfleger_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string antragsart_id {
            get {
                return this.antragsart_idField;
            }
            set {
                this.antragsart_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string beendigungsgrund_id {
            get {
                return this.beendigungsgrund_idField;
            }
            set {
                this.beendigungsgrund_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_guthaben_pensionskasse {
            get {
                return this.b_guthaben_pensionskasseField;
            }
            set {
                this.b_guthaben_pensionskasseField = value;
            }
        }
        
        /// <summary>
        /// Marked XmlIgnore, unlike the attributes around it, so a b_beihilfe_kanton attribute in
        /// the XML is not read into this property and the value is never written. It holds only
        /// what code assigns.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string b_beihilfe_kanton {
            get {
                return this.b_beihilfe_kantonField;
            }
            set {
                this.b_beihilfe_kantonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ue_monatsleistungen_bedarf {
            get {
                return this.ue_monatsleistungen_bedarfField;
            }
            set {
                this.ue_monatsleistungen_bedarfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ue_monatseinkommen {
            get {
                return this.ue_monatseinkommenField;
            }
            set {
                this.ue_monatseinkommenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_ausbezahlt_el_bund {
            get {
                return this.betrag_ausbezahlt_el_bundField;
            }
            set {
                this.betrag_ausbezahlt_el_bundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_zugespr_beihilfe_kanton {
            get {
                return this.betrag_zugespr_beihilfe_kantonField;
            }
            set {
                this.betrag_zugespr_beihilfe_kantonField = value;
            }
        }
        
        /// <summary>
        /// The getter returns the converted form, like the other dat_ properties.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dat_aufnahme {
            get {
                return this.dat_aufnahmeField.ConvertDORVINIXDateToDateString();
            }
            set {
                this.dat_aufnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ue_monats_zusatzeinkommen {
            get {
                return this.ue_monats_zusatzeinkommenField;
            }
            set {
                this.ue_monats_zusatzeinkommenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_frueher_unterstuetzt {
            get {
                return this.b_frueher_unterstuetztField;
            }
            set {
                this.b_frueher_unterstuetztField = value;
            }
        }
        
        /// <summary>
        /// Kept as text, unlike anz_personen_ue, and not checked against the number of hh entries.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string anz_personen_hh {
            get {
                return this.anz_personen_hhField;
            }
            set {
                this.anz_personen_hhField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sh_leistungstyp_id {
            get {
                return this.sh_leistungstyp_idField;
            }
            set {
                this.sh_leistungstyp_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_tot_auszahlungen {
            get {
                return this.betrag_tot_auszahlungenField;
            }
            set {
                this.betrag_tot_auszahlungenField = value;
            }
        }
        
        /// <summary>
        /// The duration is stored as delivered text; no month arithmetic happens here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dauer_unterstuetzung_mt {
            get {
                return this.dauer_unterstuetzung_mtField;
            }
            set {
                this.dauer_unterstuetzung_mtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_zugespr_zuschuss_gem {
            get {
                return this.betrag_zugespr_zuschuss_gemField;
            }
            set {
                this.betrag_zugespr_zuschuss_gemField = value;
            }
        }
        
        /// <summary>
        /// A null string attribute is left out when serialising, so an unset amount produces no
        /// attribute rather than an empty one.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag_ausbez_zuschuss_gem {
            get {
                return this.betrag_ausbez_zuschuss_gemField;
            }
            set {
                this.betrag_ausbez_zuschuss_gemField = value;
            }
        }
    }
}
