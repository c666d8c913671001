/*
 * One erwerbsituation entry of an antragsteller, with indx and erwerbsituation_id kept as raw
 * attribute strings. The key pair is not in the XML and is filled from the parent by
 * dossiersDossierAntragsteller.SetDossierKey.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierAntragstellerErwerbsituation
    {
        private string indxField;
        private string erwerbsituation_idField;

        public dossiersDossierAntragstellerErwerbsituation() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        [XmlIgnore]
        public static string TableName => "antragsteller_erwerbsit";

        /// <summary>
        /// Stays a string; nothing here checks it for uniqueness or order within the parent's list.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string indx
        {
            get { return indxField; }
            set { indxField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string erwerbsituation_id
        {
            get { return erwerbsituation_idField; }
            set { erwerbsituation_idField = value; }
        }
    }
}
