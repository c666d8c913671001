/*
 * Checks jobs that need no database: moving a parsed document into the dossiers namespace, filling
 * a DataTable from objects by property name, and checking insured numbers for prefix, length and
 * check digit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using SolleFen.ImportModel2;
using SolleFen.Repository;
using Xunit;

namespace SolleFen.Tests
{
    /// <summary> Jobs and rules that need no database </summary>
    public class ModelTests
    {
        [Fact]
        public void SetNamespace_PutsEveryElementIntoTheNamespace()
        {
            XNamespace ns = "http://xmlns.sasta.ch/dossiers/15";
            XDocument document = XDocument.Parse("<dossiers><infos><expInfos /></infos><dossier><antragsteller /></dossier></dossiers>");

            // The input has no namespace at all, so every element has to be renamed, including
            // nested ones.
            Importer.SetNamespace(document, ns);

            Assert.All(document.Descendants(), e => Assert.Equal(ns, e.Name.Namespace));
            // Parsing the serialized text again shows the namespace survives a round trip: dossier
            // and antragsteller are found only under ns.
            Assert.Equal(ns + "antragsteller", XDocument.Parse(document.ToString()).Root.Element(ns + "dossier").Element(ns + "antragsteller").Name);
        }

        [Fact]
        public void PopulateRows_FillsColumnsByPropertyName()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("dossiernummer", typeof(int));
            dt.Columns.Add("sh_fremd_id", typeof(string));
            dt.Columns.Add("unbekannt", typeof(string));
            List<dossiersDossier> list = new List<dossiersDossier>
            {
                new dossiersDossier() { dossiernummer = 5, sh_fremd_id = "" },
                new dossiersDossier() { dossiernummer = 6, sh_fremd_id = "F-6" }
            };

            // Columns are matched to properties by name. An empty string becomes DBNull, and a
            // column with no matching property stays DBNull.
            BaseImport.PopulateRows(dt, list);

            Assert.Equal(new object[] { 5, DBNull.Value, DBNull.Value }, dt.Rows[0].ItemArray);
            Assert.Equal(new object[] { 6, "F-6", DBNull.Value }, dt.Rows[1].ItemArray);
        }

        /// <summary>
        /// The plain and dotted forms must both pass. The cases below fail through a changed check
        /// digit, the prefix 757, a missing digit, or empty and null input.
        /// </summary>
        [Theory]
        [InlineData("756.9217.0769.85", true)]
        [InlineData("7569217076985", true)]
        [InlineData("756.9217.0769.84", false)]
        [InlineData("757.9217.0769.85", false)]
        [InlineData("756.9217.0769.8", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void TestVersichertennummer_ChecksPrefixLengthAndCheckDigit(string sNummer, bool bExpected)
        {
            Assert.Equal(bExpected, DbHelperRepository.TestVersichertennummer(null, sNummer));
        }
    }
}
