/*
 * One sh_einkommen1 entry bound from two raw XML attributes; unlike dossiersDossierSh_einkommen it
 * has no betrag. The key pair is kept out of the XML and holds 0 until assigned.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierSh_einkommen1
    {
        private string b_in_abklaerungField;
        private string sh_einkommensart_idField;

        public dossiersDossierSh_einkommen1() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        /// <summary>
        /// Static and fixed, and a different value from the one in dossiersDossierSh_einkommen.
        /// </summary>
        [XmlIgnore]
        public static string TableName => "sh_wbsl_einkommen";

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
