/*
 * One bedarf entry bound from two raw XML attributes; it is a different type from
 * dossiersDossierAntragstellerBedarf. Its key pair is kept out of the XML and holds 0 until
 * assigned.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierBedarf
    {
        private string betragField;
        private string bedarfsart_idField;

        public dossiersDossierBedarf() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        /// <summary>
        /// Evaluated on every read from the clock, not captured at construction.
        /// </summary>
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        [XmlIgnore]
        public static string TableName => "sh_bedarf";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string betrag
        {
            get { return betragField; }
            set { betragField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bedarfsart_id
        {
            get { return bedarfsart_idField; }
            set { bedarfsart_idField = value; }
        }
    }
}
