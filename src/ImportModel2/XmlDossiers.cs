/*
 * Maps the dossiers XML onto objects for XmlSerializer. XmlDossiers is the root element and holds
 * an infos block and a list of dossier elements, while the person, need, income and employment
 * classes hold their XML attributes as plain strings. Each row class also carries XmlIgnore
 * members that are never read from XML: sh_dossier_id, version and, on person child rows,
 * ue_person_id, plus a static TableName string and an ins_dat clock value. On
 * dossiersDossierUe_person, SetDossierKey and SetUePersonId push those keys down to its child
 * rows, so every row of one person ends up with the same keys. Payment dates go through the
 * ConvertDORVINIXDateToDateString extension each time they are read, not when they are set.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Data;
using System.Xml.Xsl;
using Oracle.ManagedDataAccess.Client;
using PlausexCentralInfrastructure.Extensions;

namespace SolleFen.ImportModel2
{
	/// <summary>
	/// Holds the same four string attributes as dossiersDossierUe_personBedarf but has no
	/// ue_person_id, so its rows are keyed only by sh_dossier_id and version. No method in this
	/// file assigns those two, so they stay 0 until a caller sets them.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersDossierAntragstellerBedarf
	{
		private string betragField;

		private string massnahme_grund_idField;

		private string b_in_abklaerungField;

		private string bedarfsart_idField;
		/// <summary>
		/// XmlIgnore keeps this key out of the XML in both directions. It is an int, so it defaults
		/// to 0 on a freshly deserialized object.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		/// <summary>
		/// Evaluated on every read with DateTime.Now, so two reads of the same object can return
		/// different times. It is not a stamp fixed when the object was created.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		/// <summary>
		/// Static, so it is read from the type rather than an instance, and XmlSerializer never
		/// maps it to XML.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "antragsteller_bedarf"; } }




		/// <summary>
		/// Kept as the raw attribute text with no numeric parsing, so an empty or malformed amount
		/// passes through this class unchanged.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string betrag
		{
			get
			{
				return this.betragField;
			}
			set
			{
				this.betragField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string massnahme_grund_id
		{
			get
			{
				return this.massnahme_grund_idField;
			}
			set
			{
				this.massnahme_grund_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string b_in_abklaerung
		{
			get
			{
				return this.b_in_abklaerungField;
			}
			set
			{
				this.b_in_abklaerungField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string bedarfsart_id
		{
			get
			{
				return this.bedarfsart_idField;
			}
			set
			{
				this.bedarfsart_idField = value;
			}
		}
	}



	/// <summary>
	/// Carries the same six attributes as dossiersDossierUe_personUe_person_albv, including the
	/// date conversion on read. It has no ue_person_id and is keyed only by dossier and version.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersDossierAntragstellerAntragsteller_albv
	{

		private string antragsart_idField;

		private string dat_erste_auszahlungField;

		private string betrag_tot_auszahlungenField;

		private string dat_letzte_zahlungField;

		private string b_bezug_stichtagField;

		private string betrag_zugesprochenField;
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "antragsteller_albv"; } }


		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string antragsart_id
		{
			get
			{
				return this.antragsart_idField;
			}
			set
			{
				this.antragsart_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string dat_erste_auszahlung
		{
			// The conversion runs in the getter, so the field keeps the text exactly as
			// deserialized. Serializing this object back out writes the converted form, not the
			// original attribute value.
			get
			{
				return this.dat_erste_auszahlungField.ConvertDORVINIXDateToDateString();
			}
			set
			{
				this.dat_erste_auszahlungField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string betrag_tot_auszahlungen
		{
			get
			{
				return this.betrag_tot_auszahlungenField;
			}
			set
			{
				this.betrag_tot_auszahlungenField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string dat_letzte_zahlung
		{
			// Same read-time conversion as dat_erste_auszahlung. Setting and then reading this
			// property does not return the assigned text unchanged.
			get
			{
				return this.dat_letzte_zahlungField.ConvertDORVINIXDateToDateString();
			}
			set
			{
				this.dat_letzte_zahlungField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string b_bezug_stichtag
		{
			get
			{
				return this.b_bezug_stichtagField;
			}
			set
			{
				this.b_bezug_stichtagField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string betrag_zugesprochen
		{
			get
			{
				return this.betrag_zugesprochenField;
			}
			set
			{
				this.betrag_zugesprochenField = value;
			}
		}
	}




	/// <summary>
	/// A person entry with its own attributes plus three child arrays (einkommen, erwerbsituation,
	/// bedarf) and one albv child. The two Set methods below keep the keys of the parent and all
	/// its children equal.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersDossierUe_person
	{

		private dossiersDossierUe_personEinkommen[] ue_person_einkommenField;

		private dossiersDossierUe_personErwerbsituation[] ue_person_erwerbsituationField;

		private dossiersDossierUe_personBedarf[] ue_person_bedarfField;

		private dossiersDossierUe_personUe_person_albv ue_person_albvField;

		private string ausbildung_idField;

		private string verwandtschaftsgrad_idField;

		private string hilflosigkeitsgrad_idField;

		private string person_fremd_idField;

		private string versichertennummerField;

		private string beschaeftigungsgrad_idField;

		private string nationalitaet_land_idField;

		private string aufenthaltsstatus_idField;

		private string geschlecht_idField;

		private string dat_geburtsjahrField;

		private string invaliditaetsgrad_idField;

		private string tagmonatField;

		private string in_ch_seit_jahrField;

		private string zivilstand_idField;
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		/// <summary>
		/// Unlike on the child rows, ue_person_id here is an XML attribute, so it is read from and
		/// written to the document as an int. Attribute text that does not parse as an int makes
		/// XmlSerializer fail the whole deserialization. SetUePersonId overwrites whatever the XML
		/// supplied.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute]
		public int ue_person_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "ue_person"; } }

		/// <summary>
		/// Read-only alias that returns dat_geburtsjahr unchanged. XmlIgnore stops it from
		/// appearing as a second attribute.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public string geburtsjahr { get { return dat_geburtsjahr; } }

		/// <summary>
		/// Nothing in this class assigns ahv_nr8 or ahv_nr3. In dossiersDossierHh_person, by
		/// contrast, the ahv_nr setter fills them.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public string ahv_nr8 { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public string ahv_nr3 { get; set; }

		/// <summary>
		/// Writes the dossier key into this object and into every element of the three arrays and
		/// the albv child. For example, SetDossierKey(42, 3) leaves the person and each of its
		/// einkommen, erwerbsituation and bedarf rows with sh_dossier_id 42 and version 3. The null
		/// checks matter because the array setters accept null even though the constructor starts
		/// them empty. ue_person_id is left untouched.
		/// </summary>
		public void SetDossierKey(int iShDossierId, int iVersion)
		{
			sh_dossier_id = iShDossierId;
			version = iVersion;
			if (ue_person_bedarf != null)
				ue_person_bedarf.Select(o => { o.sh_dossier_id = sh_dossier_id; o.version = version; return o; }).ToList();
			if (ue_person_einkommen != null)
				ue_person_einkommen.Select(o => { o.sh_dossier_id = sh_dossier_id; o.version = version; return o; }).ToList();
			if (ue_person_erwerbsituation != null)
				ue_person_erwerbsituation.Select(o => { o.sh_dossier_id = sh_dossier_id; o.version = version; return o; }).ToList();
			if (ue_person_albv != null)
			{
				ue_person_albv.sh_dossier_id = sh_dossier_id; ue_person_albv.version = version;
			}
		}
		/// <summary>
		/// Same traversal as SetDossierKey, but it writes only ue_person_id. The two methods touch
		/// different fields, so they can be called in either order.
		/// </summary>
		public void SetUePersonId(int iUePersonId)
		{
			ue_person_id = iUePersonId;
			if (ue_person_bedarf != null)
				ue_person_bedarf.Select(o => { o.ue_person_id = ue_person_id; return o; }).ToList();
			if (ue_person_einkommen != null)
				ue_person_einkommen.Select(o => { o.ue_person_id = ue_person_id; return o; }).ToList();
			if (ue_person_erwerbsituation != null)
				ue_person_erwerbsituation.Select(o => { o.ue_person_id = ue_person_id; return o; }).ToList();
			if (ue_person_albv != null)
				ue_person_albv.ue_person_id = ue_person_id;
		}
		/// <summary>
		/// Starts every array empty and albv as a fresh object, so the key methods and callers see
		/// non-null values even when the XML omits these elements. Elements present in the XML
		/// replace these defaults during deserialization.
		/// </summary>
		public dossiersDossierUe_person()
		{
			ue_person_einkommenField = new dossiersDossierUe_personEinkommen[0];
			ue_person_erwerbsituationField = new dossiersDossierUe_personErwerbsituation[0];
			ue_person_bedarfField = new dossiersDossierUe_personBedarf[0];
			ue_person_albvField = new dossiersDossierUe_personUe_person_albv();
		}

		/// <summary>
		/// Serialized as a wrapper element named after the property, containing one einkommen
		/// element per entry. IsNullable = false means a null entry is written without an xsi:nil
		/// marker.
		/// </summary>
		[System.Xml.Serialization.XmlArrayItemAttribute("einkommen", IsNullable = false)]
		public dossiersDossierUe_personEinkommen[] ue_person_einkommen
		{
			get
			{
				return this.ue_person_einkommenField;
			}
			set
			{
				this.ue_person_einkommenField = value;
			}
		}


		[System.Xml.Serialization.XmlArrayItemAttribute("erwerbsituation", IsNullable = false)]
		public dossiersDossierUe_personErwerbsituation[] ue_person_erwerbsituation
		{
			get
			{
				return this.ue_person_erwerbsituationField;
			}
			set
			{
				this.ue_person_erwerbsituationField = value;
			}
		}

		[System.Xml.Serialization.XmlArrayItemAttribute("bedarf", IsNullable = false)]
		public dossiersDossierUe_personBedarf[] ue_person_bedarf
		{
			get
			{
				return this.ue_person_bedarfField;
			}
			set
			{
				this.ue_person_bedarfField = value;
			}
		}

		/// <summary>
		/// Has no XML attribute, so it maps to a single child element rather than an array. The
		/// constructor default keeps it non-null when that element is absent.
		/// </summary>
		public dossiersDossierUe_personUe_person_albv ue_person_albv
		{
			get
			{
				return this.ue_person_albvField;
			}
			set
			{
				this.ue_person_albvField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ausbildung_id
		{
			get
			{
				return this.ausbildung_idField;
			}
			set
			{
				this.ausbildung_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string verwandtschaftsgrad_id
		{
			get
			{
				return this.verwandtschaftsgrad_idField;
			}
			set
			{
				this.verwandtschaftsgrad_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string hilflosigkeitsgrad_id
		{
			get
			{
				return this.hilflosigkeitsgrad_idField;
			}
			set
			{
				this.hilflosigkeitsgrad_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string person_fremd_id
		{
			get
			{
				return this.person_fremd_idField;
			}
			set
			{
				this.person_fremd_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string versichertennummer
		{
			get
			{
				return this.versichertennummerField;
			}
			set
			{
				this.versichertennummerField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string beschaeftigungsgrad_id
		{
			get
			{
				return this.beschaeftigungsgrad_idField;
			}
			set
			{
				this.beschaeftigungsgrad_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string nationalitaet_land_id
		{
			get
			{
				return this.nationalitaet_land_idField;
			}
			set
			{
				this.nationalitaet_land_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string aufenthaltsstatus_id
		{
			get
			{
				return this.aufenthaltsstatus_idField;
			}
			set
			{
				this.aufenthaltsstatus_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string geschlecht_id
		{
			get
			{
				return this.geschlecht_idField;
			}
			set
			{
				this.geschlecht_idField = value;
			}
		}

		/// <summary>
		/// Unlike the albv payment dates, this value is returned without any conversion.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string dat_geburtsjahr
		{
			get
			{
				return this.dat_geburtsjahrField;
			}
			set
			{
				this.dat_geburtsjahrField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string invaliditaetsgrad_id
		{
			get
			{
				return this.invaliditaetsgrad_idField;
			}
			set
			{
				this.invaliditaetsgrad_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string tagmonat
		{
			get
			{
				return this.tagmonatField;
			}
			set
			{
				this.tagmonatField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string in_ch_seit_jahr
		{
			get
			{
				return this.in_ch_seit_jahrField;
			}
			set
			{
				this.in_ch_seit_jahrField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string zivilstand_id
		{
			get
			{
				return this.zivilstand_idField;
			}
			set
			{
				this.zivilstand_idField = value;
			}
		}
	}



	/// <summary>
	/// An income row of a person. Its three key properties are not read from XML and are filled by
	/// the parent's SetDossierKey and SetUePersonId.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersDossierUe_personEinkommen
	{

		private string betragField;

		private string b_in_abklaerungField;

		private string einkommensart_idField;
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int ue_person_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "ue_person_einkommen"; } }


		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string betrag
		{
			get
			{
				return this.betragField;
			}
			set
			{
				this.betragField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string b_in_abklaerung
		{
			get
			{
				return this.b_in_abklaerungField;
			}
			set
			{
				this.b_in_abklaerungField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string einkommensart_id
		{
			get
			{
				return this.einkommensart_idField;
			}
			set
			{
				this.einkommensart_idField = value;
			}
		}
	}



	/// <summary>
	/// A need row of a person, with the same attributes as dossiersDossierAntragstellerBedarf plus
	/// ue_person_id, which the parent's SetUePersonId assigns.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersDossierUe_personBedarf
	{

		private string betragField;

		private string massnahme_grund_idField;

		private string b_in_abklaerungField;

		private string bedarfsart_idField;
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int ue_person_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "ue_person_bedarf"; } }



		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string betrag
		{
			get
			{
				return this.betragField;
			}
			set
			{
				this.betragField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string massnahme_grund_id
		{
			get
			{
				return this.massnahme_grund_idField;
			}
			set
			{
				this.massnahme_grund_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string b_in_abklaerung
		{
			get
			{
				return this.b_in_abklaerungField;
			}
			set
			{
				this.b_in_abklaerungField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string bedarfsart_id
		{
			get
			{
				return this.bedarfsart_idField;
			}
			set
			{
				this.bedarfsart_idField = value;
			}
		}
	}



    /// <summary>
    /// An employment-situation row. The indx attribute is kept as a string, and the parent's Set
    /// methods fill the keys.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierUe_personErwerbsituation
	{

		private string indxField;

		private string erwerbsituation_idField;
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int ue_person_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		/// <summary>
		/// The table name is not the property name ue_person_erwerbsituation, so a caller has to
		/// take it from here rather than derive it.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "ue_person_erwerbsit"; } }


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string indx
        {
            get
            {
                return this.indxField;
            }
            set
            {
                this.indxField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string erwerbsituation_id
        {
            get
            {
                return this.erwerbsituation_idField;
            }
            set
            {
                this.erwerbsituation_idField = value;
            }
        }
	}






	/// <summary>
	/// The albv block of a person. The parent propagates its keys, including ue_person_id.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersDossierUe_personUe_person_albv
	{

		private string antragsart_idField;

		private string dat_erste_auszahlungField;

		private string betrag_tot_auszahlungenField;

		private string dat_letzte_zahlungField;

		private string b_bezug_stichtagField;

		private string betrag_zugesprochenField;
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int ue_person_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "ue_person_albv"; } }



		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string antragsart_id
		{
			get
			{
				return this.antragsart_idField;
			}
			set
			{
				this.antragsart_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string dat_erste_auszahlung
		{
			// The getter converts the stored text on each read. The field keeps the deserialized
			// value, and serializing writes the converted value.
			get
			{
				return this.dat_erste_auszahlungField.ConvertDORVINIXDateToDateString();
			}
			set
			{
				this.dat_erste_auszahlungField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string betrag_tot_auszahlungen
		{
			get
			{
				return this.betrag_tot_auszahlungenField;
			}
			set
			{
				this.betrag_tot_auszahlungenField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string dat_letzte_zahlung
		{
			get
			{
				return this.dat_letzte_zahlungField.ConvertDORVINIXDateToDateString();
			}
			set
			{
				this.dat_letzte_zahlungField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string b_bezug_stichtag
		{
			get
			{
				return this.b_bezug_stichtagField;
			}
			set
			{
				this.b_bezug_stichtagField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string betrag_zugesprochen
		{
			get
			{
				return this.betrag_zugesprochenField;
			}
			set
			{
				this.betrag_zugesprochenField = value;
			}
		}
	}




	/// <summary>
	/// A person row whose ahv_nr setter also splits the number into ahv_nr8 and ahv_nr3.
	/// hh_person_id is read from XML as an int attribute.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersDossierHh_person
	{
		[System.Xml.Serialization.XmlIgnore]
		public int sh_dossier_id { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public int version { get; set; }
		[System.Xml.Serialization.XmlAttribute]
		public int hh_person_id { get; set; }
		/// <summary>
		/// Backing field for an XmlIgnore flag, so it is 0 after deserialization unless a caller
		/// sets it.
		/// </summary>
		private int _b_plausiproblem;
		[System.Xml.Serialization.XmlIgnore]
		public int b_plausiproblem { get { return _b_plausiproblem; } set { _b_plausiproblem = value; } }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ins_dat { get { return DateTime.Now; } }
		[System.Xml.Serialization.XmlIgnore]
		public string ahv_nr8 { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public string ahv_nr3 { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public static string TableName { get { return "hh_person"; } }

		private string ahv_nrField;


		private string person_fremd_idField;

		private string versichertennummerField;

		private string verwandtschaftsgrad_idField;

		private string b_separate_unterstuetzungField;












		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ahv_nr
		{
			get
			{
				return this.ahv_nrField;
			}
			// Splitting happens in the setter, so XmlSerializer fills ahv_nr8 and ahv_nr3 while
			// reading the attribute. Assigning null throws at the Length check.
			set
			{
				this.ahv_nrField = value;
				// For an 11-character value such as "12345678901", ahv_nr8 becomes "12345678" and
				// ahv_nr3 becomes "901". For lengths 8 to 10 only ahv_nr8 is set, and ahv_nr3
				// keeps its previous value. Shorter values leave both untouched.
				if (ahv_nrField.Length >= 8)
				{
					ahv_nr8 = ahv_nrField.Substring(0, 8);
				}
				if (ahv_nrField.Length == 11)
				{
					ahv_nr3 = ahv_nrField.Substring(8, 3);
				}
			}
		}




		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string person_fremd_id
		{
			get
			{
				return this.person_fremd_idField;
			}
			set
			{
				this.person_fremd_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string versichertennummer
		{
			get
			{
				return this.versichertennummerField;
			}
			set
			{
				this.versichertennummerField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string verwandtschaftsgrad_id
		{
			get
			{
				return this.verwandtschaftsgrad_idField;
			}
			set
			{
				this.verwandtschaftsgrad_idField = value;
			}
		}

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string b_separate_unterstuetzung
		{
			get
			{
				return this.b_separate_unterstuetzungField;
			}
			set
			{
				this.b_separate_unterstuetzungField = value;
			}
		}
	}






	/// <summary>
	/// XmlRoot binds this class to the top-level dossiers element. It is the type to hand to
	/// XmlSerializer for a whole document.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	[System.Xml.Serialization.XmlRootAttribute("dossiers", Namespace = "http://xmlns.sasta.ch/dossiers/15", IsNullable = false)]
	public class XmlDossiers
	{
		/// <summary>
		/// Pre-creates infos and an empty dossier array, so a document without them still yields
		/// non-null members.
		/// </summary>
		public XmlDossiers()
		{
			
			infosField = new dossiersInfos();
			dossierField = new dossiersDossier[0];
		}
		private dossiersInfos infosField;

		private dossiersDossier[] dossierField;



		public dossiersInfos infos
		{
			get
			{
				return this.infosField;
			}
			set
			{
				this.infosField = value;
			}
		}
		
		/// <summary>
		/// XmlElement without a wrapper means each entry appears as a repeated dossier element
		/// directly under the root.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("dossier")]
		public dossiersDossier[] dossier
		{
			get
			{
				return this.dossierField;
			}
			set
			{
				// A null assignment is replaced by an empty array, so callers can iterate dossier
				// without a null check. The infos setter has no such guard.
				this.dossierField = value ?? new dossiersDossier[0];
			}
		}
	}

	/// <summary>
	/// Groups three sub-blocks, each created in the constructor so none is null before the XML is
	/// read.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersInfos
	{

		private dossiersInfosFfsInfos ffsInfosField;

		private dossiersInfosExpInfos expInfosField;

		private dossiersInfosDossiersInfos dossiersInfos1Field;
		public dossiersInfos()
		{
			ffsInfosField = new dossiersInfosFfsInfos();
			expInfosField = new dossiersInfosExpInfos();
			dossiersInfos1Field = new dossiersInfosDossiersInfos();
		}
		public dossiersInfosFfsInfos ffsInfos
		{
			get
			{
				return this.ffsInfosField;
			}
			set
			{
				this.ffsInfosField = value;
			}
		}


		public dossiersInfosExpInfos expInfos
		{
			get
			{
				return this.expInfosField;
			}
			set
			{
				this.expInfosField = value;
			}
		}


		/// <summary>
		/// The property cannot be named dossiersInfos because a C# member may not share its
		/// enclosing type's name. XmlElement maps it back to the dossiersInfos element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("dossiersInfos")]
		public dossiersInfosDossiersInfos dossiersInfos1
		{
			get
			{
				return this.dossiersInfos1Field;
			}
			set
			{
				this.dossiersInfos1Field = value;
			}
		}
	}

	/// <summary>
	/// Both values have no attribute marker, so they map to child elements, not attributes, and are
	/// kept as raw strings.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
	public class dossiersInfosFfsInfos
	{

		private string ffsIdField;

		private string ffsVersionField;

		public string ffsId
		{
			get
			{
				return this.ffsIdField;
			}
			set
			{
				this.ffsIdField = value;
			}
		}

		public string ffsVersion
		{
			get
			{
				return this.ffsVersionField;
			}
			set
			{
				this.ffsVersionField = value;
			}
		}
	}

}
