/*
 * One sh_merkmal entry bound from two raw XML attributes, merkmal_id and wert. The key pair is
 * kept out of the XML and holds 0 until assigned.
 */
using PlausexCentralInfrastructure.Extensions;
using System;
using System.Xml.Serialization;

namespace SolleFen.ImportModel2
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://xmlns.sasta.ch/dossiers/15")]
    public class dossiersDossierSh_merkmal
    {
        private string merkmal_idField;
        private string wertField;

        public dossiersDossierSh_merkmal() { }
        [XmlIgnore]
        public int sh_dossier_id { get; set; }
        [XmlIgnore]
        public int version { get; set; }
        [XmlIgnore]
        public DateTime ins_dat => DateTime.Now;

        [XmlIgnore]
        public static string TableName => "sh_merkmal";

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string merkmal_id
        {
            get { return merkmal_idField; }
            set { merkmal_idField = value; }
        }

        /// <summary>
        /// Kept as raw text; no parsing or check against merkmal_id happens here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wert
        {
            get { return wertField; }
            set { wertField = value; }
        }
    }
}
