/*
 * One ausgabe entry bound from three XML attributes with raw string values. sh_dossier_id and
 * version are kept out of the XML and hold 0 until a caller assigns them, while ins_dat reads the
 * clock on each access.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierAusgabe
    {
        private string betragField;
        private string b_in_abklaerungField;
        private string ausgabeart_idField;

        public dossiersDossierAusgabe() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        /// <summary>
        /// Static and fixed, so callers read it from the type without an instance.
        /// </summary>
        [XmlIgnore]
        public static string TableName => "sh_ausgabe";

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
        public string ausgabeart_id
        {
            get { return ausgabeart_idField; }
            set { ausgabeart_idField = value; }
        }
    }
}
