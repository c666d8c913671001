/*
 * One massnahme entry bound from three XML attributes whose text is kept unparsed. sh_dossier_id
 * and version are XmlIgnore and hold 0 until a caller assigns them; ins_dat reports the current
 * time on each read.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierMassnahme
    {
        private string massnahme_idField;
        private string wertField;
        private string kommentarField;

        public dossiersDossierMassnahme() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        [XmlIgnore]
        public static string TableName => "sh_massnahme";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string massnahme_id
        {
            get { return massnahme_idField; }
            set { massnahme_idField = value; }
        }

        /// <summary>
        /// wert is kept as raw text whatever type the value has in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wert
        {
            get { return wertField; }
            set { wertField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kommentar
        {
            get { return kommentarField; }
            set { kommentarField = value; }
        }
    }
}
