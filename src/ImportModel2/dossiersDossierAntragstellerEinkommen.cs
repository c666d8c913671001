/*
 * One einkommen entry of an antragsteller, bound from three XML attributes kept as raw strings.
 * Its sh_dossier_id and version are not read from the XML;
 * dossiersDossierAntragsteller.SetDossierKey copies them from the parent, and until then both stay
 * 0.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using PlausexCentralInfrastructure.Extensions;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierAntragstellerEinkommen
    {
        private string betragField;
        private string b_in_abklaerungField;
        private string einkommensart_idField;

        public dossiersDossierAntragstellerEinkommen() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        /// <summary>
        /// Recomputed from the clock on every read, so two reads can differ; it is not a stored
        /// timestamp.
        /// </summary>
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;


        [XmlIgnore]
        public static string TableName => "antragsteller_einkommen";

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
        public string einkommensart_id
        {
            get { return einkommensart_idField; }
            set { einkommensart_idField = value; }
        }
    }
}
