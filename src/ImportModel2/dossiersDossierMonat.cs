/*
 * One monat entry bound from two raw XML attributes, monat_id and betrag. The key pair is kept out
 * of the XML and holds 0 until assigned.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierMonat
    {
        private string monat_idField;
        private string betragField;

        public dossiersDossierMonat() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        /// <summary>
        /// Read from the clock each time, so repeated reads give different times.
        /// </summary>
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        [XmlIgnore]
        public static string TableName => "sh_auszahlung_monat";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string monat_id
        {
            get { return monat_idField; }
            set { monat_idField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag
        {
            get { return betragField; }
            set { betragField = value; }
        }
    }
}
