/*
 * One sh_einkommen entry bound from three XML attributes stored as raw strings. sh_dossier_id and
 * version are kept out of the XML and hold 0 until a caller assigns them; ins_dat is the current
 * time on each read.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierSh_einkommen
    {
        private string betragField;
        private string b_in_abklaerungField;
        private string sh_einkommensart_idField;

        public dossiersDossierSh_einkommen() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        /// <summary>
        /// Static and fixed; the value differs from the class name and is not derived from it.
        /// </summary>
        [XmlIgnore]
        public static string TableName => "sh_zusatzeinkommen";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag
        {
            get { return betragField; }
            set { betragField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string b_in_abklaerung
        {
            get { return b_in_abklaerungField; }
            set { b_in_abklaerungField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sh_einkommensart_id
        {
            get { return sh_einkommensart_idField; }
            set { sh_einkommensart_idField = value; }
        }
    }
}
