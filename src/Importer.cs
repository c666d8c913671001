/*
 * Imports dossier data delivered as XML into a database. For files, the XML is first validated
 * against a schema. It is then deserialized into the XmlDossiers model, its code values are mapped
 * to ids through four lookup dictionaries, identity numbers are encrypted, and each dossier gets a
 * new key. After that the data is written table by table inside one transaction. Database-specific
 * work such as id generation, encryption, preconditions, exclusion of existing rows, table
 * schemas, inserts and logging is delegated to the IImportBehavior in m_importBehavior, so one of
 * the parameterized constructors must be used before importing. Failures come back as a false
 * result plus LastErrorMessage, and details go to two log files in the application's base
 * directory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

using SolleFen.ImportModel;
using SolleFen.ImportModel2;
using SolleFen.Interfaces;
using PlausexCentralInfrastructure.Interfaces;
using SolleFen.Repository;

using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using System.Globalization;


namespace SolleFen
{
    //--------------------------------------------------------------------
    /// <summary> Datum-Import Objekt </summary>
    //--------------------------------------------------------------------
    public class Importer : IImporter
    {
        /// <summary> Datenbankabhängiges Verhalten </summary>
        private IImportBehavior m_importBehavior;

        /// <summary> Connection-String </summary>
        private string m_sConnectionString;

        /// <summary> Logger XML-Fehler </summary>
        private ILogger _loggerXml = new PlausexCentralInfrastructure.Logger(AppDomain.CurrentDomain.BaseDirectory + @"\LogXml.txt");
        /// <summary> Logger Import-Fehler </summary>
        private ILogger _loggerImport = new PlausexCentralInfrastructure.Logger(AppDomain.CurrentDomain.BaseDirectory + @"\LogImp.txt");

        /// <summary> Dictionary Nationality </summary>
        private Dictionary<int, string> m_dicNationality;

        /// <summary> Dictionary Kanton Land </summary>
        private Dictionary<int, string> m_dicKantonLand;

        /// <summary> Dictionary Kanton </summary>
        private Dictionary<int, string> m_dicKanton;

        /// <summary> Dictionary Branche </summary>
        private Dictionary<int, string> m_dicBranche;


        /// <summary> Importer-Klasse (Default-Konstruktor) </summary>
        public Importer() { }

        /// <summary> Importer-Klasse (Konstruktor) </summary>
        public Importer(IImportBehavior importBehavior, string sConnectionString, 
            Dictionary<int, string> dicNationality, Dictionary<int, string> dicKantonLand, Dictionary<int, string> dicKanton, Dictionary<int, string> dicBranche)
        {
            // Takes the lookup dictionaries as given, so unlike the two-argument constructor this
            // one reads nothing from the database; the caller's dictionary objects are kept and
            // used directly.
            this.m_importBehavior = importBehavior;
            this.m_sConnectionString = sConnectionString;
            this.m_dicNationality = dicNationality;
            this.m_dicKantonLand = dicKantonLand;
            this.m_dicKanton = dicKanton;
            this.m_dicBranche = dicBranche;
        }

        /// <summary> Importer-Klasse (Konstruktor) </summary>
        public Importer(IImportBehavior importBehavior, string sConnectionString)
        {
            this.m_importBehavior = importBehavior;
            this.m_sConnectionString = sConnectionString;

            // Each lookup dictionary is read from a code view, given an id column and a code
            // column; TransformValues later searches these dictionaries by value to turn a
            // delivered code into its integer key.
            CodeTableDictionaryRepository rep = new CodeTableDictionaryRepository(this.m_sConnectionString);
            this.m_dicNationality = rep.GetCodeTableDictionary(@"v_land", @"land_id", @"alpha_code", false);
            this.m_dicKantonLand = rep.GetCodeTableDictionary(@"v_kanton_land", @"kanton_land_id", @"alpha_code", false);
            this.m_dicKanton = rep.GetCodeTableDictionary(@"v_kanton", @"kanton_id", @"autokennzeichen", false);
            this.m_dicBranche = rep.GetCodeTableDictionary(@"v_branche", @"branche_id", @"alpha_code_2008", true);
        }


        #region >>> PUBLIC PROPERTIES <<<

        /// <summary> Letzte Fehlermeldung </summary>
        public string LastErrorMessage { get; set; }

        /// <summary> FehlerCode </summary>
        public int ErrorCode { get; set; }

        /// <summary> Der Log-Dateiname von XML-Schema </summary>
        public string LogXmlFilePath
        {
            get
            {
                // Passes straight through to the XML logger, so setting this redirects where
                // schema validation results are written.
                return this._loggerXml.LogFilePath;
            }
            set
            {
                this._loggerXml.LogFilePath = value;
            }
        }

        /// <summary> Der Log-Dateiname des Importvorgangs </summary>
        public string LogImpFilePath
        {
            get
            {
                // Passes straight through to the import logger, which receives exception messages
                // from the import methods.
                return this._loggerImport.LogFilePath;
            }
            set
            {
                this._loggerImport.LogFilePath = value;
            }
        }

        #endregion

        #region >>> IMPORT METHODS <<<

        /// <summary> Führt den Import aus </summary>
        public bool PerformImport(string sXmlFile, string sSchemaFile)
        {
            // Runs the whole file pipeline in this order: schema validation, deserialization,
            // value mapping, key assignment and the database import; any exception on the way ends
            // in the catch below with a false result.
            try
            {
                // XmlDossiers now contains the XML data 
                XmlDossiers xmlDossiers = null;
                // When this stays false, ImportTable asks the behavior to exclude already existing
                // records before inserting; only a file name containing "force" in any letter case
                // switches to overwriting.
                bool bForceInsert = false;

                // Validierung über alle XML-Daten
                if (this.Validate(sXmlFile, sSchemaFile))
                {
                    // die Überprüfung des XML-Schemas ist erfolgreich!
                    _loggerXml.WriteErrorLog(String.Format(SolleFen.Properties.Resources.IDS_SCHEMA_VALIDIERUNG_ERFOLGREICH, sSchemaFile));

                    // Deserialize: Now you have a new object with all of the data
                    xmlDossiers = this.Deserialize(sXmlFile);

                    // Values are mapped and keys assigned on the deserialized dossiers before
                    // Import reads them, so the rows written already carry the mapped ids,
                    // encrypted numbers and new dossier keys.
                    this.TransformValues(xmlDossiers.dossier.ToList<dossiersDossier>());
                    this.SetDossierKeys(xmlDossiers.dossier.ToList<dossiersDossier>());

                    // Option zum Überschreiben der Datensätze erkennen
                    // -> controled by file name string ("force.xml")
                    if (sXmlFile.ToLower().Contains("force")) bForceInsert = true;

                    // Import all XML-Data
                    if (!this.Import(xmlDossiers, sXmlFile, bForceInsert)) return false;
                }
                else
                {
                    // On a failed validation, LastErrorMessage holds every collected schema
                    // message, one per line, and that text goes to the XML log; no data is
                    // deserialized or written.
                    _loggerXml.WriteErrorLog(this.LastErrorMessage);
                    return false;
                }
            }
            catch (Exception e)
            {
                // The message is always kept in LastErrorMessage, but it is written to the import
                // log only when there is an inner exception, whose message is then appended on a
                // new line.
                this.LastErrorMessage = e.Message;
                if (e.InnerException != null)
                {
                    this.LastErrorMessage += "\r\n" + e.InnerException.Message;
                    _loggerImport.WriteErrorLog(this.LastErrorMessage);
                }
                return false;
            }
            // Reached only when validation passed and Import returned true.
            return true;
        }
        /// <summary> Führt den Import aus </summary>
        public bool PerformImportXmlString(string sXml, ref string sTransactionId, ref int nSprache)
        {
            // The string variant does not validate against the schema (ValidateXmlString is a
            // separate public step) and always imports with overwrite enabled; on return, nSprache
            // holds the parsed feedback language, or 0 if it cannot be parsed.
            try
            {
                // XmlDossiers now contains the XML data 
                XmlDossiers xmlDossiers = null;
                // This name is used only as a label: Import hands it to the behavior's log header
                // and precondition check, no file is read or written under it.
                string sXmlFile = "udidpcs_{0}.xml";           // XML-Schema: dossiers.xml

                // Deserialization errors, such as a wrong root element or namespace, throw and are
                // handled by the catch below.
                xmlDossiers = this.DeserializeXmlString(sXml);

                this.TransformValues(xmlDossiers.dossier.ToList<dossiersDossier>());
                this.SetDossierKeys(xmlDossiers.dossier.ToList<dossiersDossier>());


                // TransactionId erstellen
                // A new GUID is made for every call. It is returned through sTransactionId and
                // also becomes part of the pseudo file name, for example "udidpcs_<guid>.xml".
                sTransactionId = Guid.NewGuid().ToString();
                sXmlFile = string.Format(sXmlFile, sTransactionId);

                // Sprache holen
                Int32.TryParse(xmlDossiers.infos.expInfos.feedbackSprache, out nSprache);

                // Import all XML-Data
                if (!this.Import(xmlDossiers, sXmlFile, true)) return false;
            }
            catch (Exception e)
            {
                // Same error handling as PerformImport: message always stored, logged only when an
                // inner exception exists.
                LastErrorMessage = e.Message;
                if (e.InnerException != null)
                {
                    this.LastErrorMessage += "\r\n" + e.InnerException.Message;
                    _loggerImport.WriteErrorLog(this.LastErrorMessage);
                }
                return false;
            }
            return true;
        }


        #endregion

        #region >>> VALIDATION <<<

        /// <summary> Validierung der Xml-Datei mit einem XMLSchema </summary>
        /// <remarks>Alle Validerungsfehler merken und sichern</remarks>
        public bool Validate(string sXmlFile, string sSchemaFile)
        {
            // Read schema from file
            XmlSchemaSet schemas = new XmlSchemaSet();
            // The schema is registered under the same target namespace that Deserialize uses for
            // the dossiers root element, so both steps expect the same document shape.
            schemas.Add("http://xmlns.sasta.ch/dossiers/15", sSchemaFile);

            // Read document
            XDocument document = XDocument.Load(sXmlFile, LoadOptions.SetLineInfo);

            // Validate document against schemas
            bool bResult = true;

            // Because a handler is passed, XDocument.Validate reports each problem through it
            // instead of throwing, so all problems in the document are gathered rather than only
            // the first; the last argument true stores schema info on the nodes, which
            // DumpInvalidNodes reads.
            StringBuilder errors = new StringBuilder();

            document.Validate(schemas, delegate(object o, ValidationEventArgs e)
            {
                errors.AppendLine(String.Format("Line: {0} Column: {1} {2}",
                    e.Exception.LineNumber,
                    e.Exception.LinePosition,
                    e.Exception.Message));
                // The handler does not look at e.Severity, so a schema warning also makes the
                // result false.
                bResult = false;
            }, true);

            // LastErrorMessage is overwritten on every call, becoming an empty string when the
            // document is valid, with one "Line: … Column: … message" line per problem otherwise.
            LastErrorMessage = errors.ToString();

            return bResult;
        }
        /// <summary> Validierung der Xml-Datei mit einem XMLSchema </summary>
        /// <remarks>Alle Validerungsfehler merken und sichern</remarks>
        public bool ValidateXmlString(string sXml, string sSchemaUriDossier, string sSchemaUriCheckData)
        {
            // Read schema from file
            XmlSchemaSet schemas = new XmlSchemaSet();
            // Same validation as Validate but for an XML string; the document is parsed in memory
            // instead of loaded from a file.
            schemas.Add("http://xmlns.sasta.ch/dossiers/15", sSchemaUriDossier);

            // Read document
            XDocument document = XDocument.Parse(sXml);

            // Validate document against schemas
            bool bResult = true;

            StringBuilder errors = new StringBuilder();

            // Problems are collected through the handler in the same way as in Validate, with
            // schema info stored on the nodes.
            document.Validate(schemas, delegate(object o, ValidationEventArgs e)
            {
                errors.AppendLine(String.Format("Line: {0} Column: {1} {2}",
                    e.Exception.LineNumber,
                    e.Exception.LinePosition,
                    e.Exception.Message));
                bResult = false;
            }, true);

            // As in Validate, an empty string here means the string passed validation.
            LastErrorMessage = errors.ToString();

            return bResult;
        }


        #endregion

        #region >>> EXECUTE NEXT STEP <<<

        /// <summary> Prozessschritte ausführen </summary>
        public bool ExecuteProcessAllImportlauf(int? nPlausiVersion, int nSpracheId)
        {
            // Starts a database-side processing step for the import run whose id the behavior
            // holds, with optional plausibility version and language; the result is true only if
            // the call returned without an exception.
            bool bStatus = false;

            try
            {
                IDbConnection dbConnection = null;

                // This method always opens an Oracle connection, whichever IImportBehavior was
                // given; the using block disposes it even when the call throws.
                using (dbConnection = new OracleConnection(m_sConnectionString))
                {
                    dbConnection.Open();

                    ImportInfoRepository DbData = new ImportInfoRepository(dbConnection, null);
                    // Uses m_importBehavior.Importlauf, so the behavior must already hold an
                    // import run object or this line throws and the method returns false.
                    DbData.ExecuteProcessAll(this.m_importBehavior.Importlauf.ImportlaufId, nPlausiVersion, nSpracheId);

                    dbConnection.Close();
                    bStatus = true;
                }
            }
            catch (Exception e)
            {
                // Same error pattern as the import methods: message stored, logged only with an
                // inner exception.
                this.LastErrorMessage = e.Message;
                if (e.InnerException != null)
                {
                    this.LastErrorMessage += "\r\n" + e.InnerException.Message;
                    _loggerImport.WriteErrorLog(this.LastErrorMessage);
                }
                bStatus = false;
            }
            return bStatus;
        }


        #endregion

        #region >>> PRIVATE METHODS <<<
        
        /// <summary> Deserialisiert XML </summary>
        private XmlDossiers Deserialize(string sXmlFile)
        {
            // The XmlRootAttribute override fixes the root element name and namespace, so the
            // serializer accepts a file whose root is dossiers in the schema namespace whatever
            // root mapping XmlDossiers itself declares.
            XmlDossiers xmlDossiers = new XmlDossiers();

            // Open the file and read values from the XML.
            using (FileStream reader = new FileStream(sXmlFile, FileMode.Open))
            {
                // FileMode.Open throws if the file does not exist; PerformImport turns that into a
                // false result.
                XmlRootAttribute xmlRoot = new XmlRootAttribute("dossiers");
                xmlRoot.Namespace = "http://xmlns.sasta.ch/dossiers/15";
                xmlRoot.ElementName = "dossiers";
                
                XmlSerializer deserializer = new XmlSerializer(typeof(XmlDossiers), xmlRoot);

                xmlDossiers = (XmlDossiers)deserializer.Deserialize(reader);
                reader.Close();
            }
            return xmlDossiers;
        }
        /// <summary> Deserialisiert XML aus einem XML-String </summary>
        private XmlDossiers DeserializeXmlString(string sXml)
        {
            // Same root override as Deserialize, but the input is read from an XML string instead of
            // a file.
            XmlDossiers xmlDossiers = new XmlDossiers();

            // Read values from the XML string.
            using (StringReader reader = new StringReader(sXml))
            {
                // Same root override as Deserialize, so file and string input must use the same
                // root element and namespace.
                XmlRootAttribute xmlRoot = new XmlRootAttribute("dossiers");
                xmlRoot.Namespace = "http://xmlns.sasta.ch/dossiers/15";
                xmlRoot.ElementName = "dossiers";

                XmlSerializer deserializer = new XmlSerializer(typeof(XmlDossiers), xmlRoot);

                xmlDossiers = (XmlDossiers)deserializer.Deserialize(reader);
                reader.Close();
            }
            return xmlDossiers;
        }

        /// <summary> Setzt den XMLNamespace an definierter Stelle </summary>
        public static XDocument SetNamespace(XDocument source, XNamespace xNamespace)
        {
            // XDocument.Descendants includes the root element, so every element is moved into the
            // given namespace and gets an xmlns attribute; the passed document is changed in place
            // and returned.
            foreach (var node in source.Descendants())
            {
                node.SetAttributeValue("xmlns", xNamespace.NamespaceName);
                node.Name = xNamespace + node.Name.LocalName;
            }
            return source;
        }

        /// <summary> Fehlerhafte Knoten ausgeben </summary>
        private void DumpInvalidNodes(XElement el, StringBuilder errors)
        {
            // Precondition: the document must have been validated with schema info added, as
            // Validate does; otherwise GetSchemaInfo returns null and reading Validity throws.
            // Invalid elements go to the console, invalid attributes to errors.
            if (el.GetSchemaInfo().Validity != XmlSchemaValidity.Valid)
                Console.WriteLine("Invalid Element {0}",
                    el.AncestorsAndSelf().InDocumentOrder().Aggregate("", (s, i) => s + "/" + i.Name.ToString()));

            // The path is built from every ancestor's full name, e.g. an invalid attribute id on
            // dossier under dossiers gives "Invalid Attribute /{ns}dossiers/{ns}dossier/@id".
            foreach (XAttribute a in el.Attributes())
            {
                if (a.GetSchemaInfo().Validity != XmlSchemaValidity.Valid)
                    errors.AppendLine(String.Format("Invalid Attribute {0}",
                        a.Parent.AncestorsAndSelf().InDocumentOrder().Aggregate("", (s, i) => s + "/" + i.Name.ToString()) + "/@" + a.Name.ToString()));
            }
            // Recursion visits every child element, so the depth of calls equals the nesting depth
            // of the XML.
            foreach (XElement c in el.Elements())
                DumpInvalidNodes(c, errors);
        }

        /// <summary> Transformiert Werte über Tabellen </summary>
        private void TransformValues(List<dossiersDossier> rows)
        {
            {
                // Select is lazy; the ToList at the end forces the lambda to run once per dossier,
                // and the changes happen inside it while the returned list itself is discarded.
                // Each lookup searches a dictionary by value: with no match, FirstOrDefault yields
                // a default KeyValuePair whose Key is 0, so the result is the string "0", which
                // the checks below test for.
                rows.Select(o =>
                {
                    // Nationality
                    o.antragsteller.nationalitaet_land_id = this.m_dicNationality.Where(d => d.Value == o.antragsteller.nationalitaet_land_id).FirstOrDefault().Key.ToString();

                    // A country code with no match becomes "-9" here, while an unmatched
                    // nationality above stays "0".
                    o.antragsteller.zuzug_gem_land_id = this.m_dicNationality.Where(d => d.Value == o.antragsteller.zuzug_gem_land_id).FirstOrDefault().Key.ToString();
                    o.antragsteller.zuzug_gem_land_id = (o.antragsteller.zuzug_gem_land_id == "0" ? "-9" : o.antragsteller.zuzug_gem_land_id);

                    // z.91
                    string sKantonLandId = this.m_dicKantonLand.Where(d => d.Value == o.antragsteller.zuzug_kant_land_id).FirstOrDefault().Key.ToString();
                    // If the delivered value is not a known code, it is tried as an id in text
                    // form: a delivered "205" matches key 205 and gives "205"; if that also fails
                    // the result stays "0".
                    if (sKantonLandId == "0")
                    {
                        sKantonLandId = this.m_dicKantonLand.Where(d => d.Key.ToString() == o.antragsteller.zuzug_kant_land_id).FirstOrDefault().Key.ToString();
                    }

                    int nKantonLandId = 0;
                    // sKantonLandId always comes from an int key's ToString, so this parse
                    // succeeds, and nKantonLandId is 0 when neither lookup matched.
                    if (Int32.TryParse(sKantonLandId, out nKantonLandId))
                    {
                        // Ids 198 to 223 inclusive take the canton path: the code stored for that
                        // id is looked up again by text in the canton table, and the land id is
                        // then set to "131". The indexer cannot miss here, since the id was found
                        // among the dictionary keys.
                        if (nKantonLandId >= 198 && nKantonLandId <= 223)
                        {
                            o.antragsteller.zuzug_kant_kanton_id = this.m_dicKanton.Where(d => d.Value == this.m_dicKantonLand[nKantonLandId]).FirstOrDefault().Key.ToString();
                            // A canton text without a match in the canton table becomes -9.
                            o.antragsteller.zuzug_kant_kanton_id = (o.antragsteller.zuzug_kant_kanton_id == "0" ? "-9" : o.antragsteller.zuzug_kant_kanton_id);

                            o.antragsteller.zuzug_kant_land_id = "131";
                        }
                        else
                        {
                            // Outside that range, an unresolved id (0) sets both land and canton
                            // to "-9"; a resolved id such as 50 keeps land "50" and sets canton
                            // "99".
                            o.antragsteller.zuzug_kant_land_id = (sKantonLandId == "0" ? "-9" : sKantonLandId);
                            o.antragsteller.zuzug_kant_kanton_id = (o.antragsteller.zuzug_kant_land_id != "-9" ? "99" : o.antragsteller.zuzug_kant_land_id);
                        }
                    }

                    // Branche: leer -> -9, sonst über die Codeliste auflösen (unbekannte Codes bleiben erhalten)
                    if (String.IsNullOrEmpty(o.antragsteller.branche_alpha_code_2008))
                    {
                        o.antragsteller.branche_id = "-9";
                    }
                    else
                    {
                        // The branch code is matched with ordinal, case-sensitive string equality
                        // against the 2008 codes in m_dicBranche.
                        o.antragsteller.branche_id = this.m_dicBranche.Where(d => d.Value == o.antragsteller.branche_alpha_code_2008).FirstOrDefault().Key.ToString();
                        o.antragsteller.branche_id = (o.antragsteller.branche_id == "0" ? o.antragsteller.branche_alpha_code_2008 : o.antragsteller.branche_id);
                    }

                    
                    // Proof of identity so that the is no system data exposed
                    o.antragsteller.ahv_nr8 = (!String.IsNullOrEmpty(o.antragsteller.ahv_nr8) ? this.m_importBehavior.EncryptString(o.antragsteller.ahv_nr8) : null);
                    // Both AHV parts become null when empty or null, and otherwise are replaced by
                    // the behavior's encrypted form.
                    o.antragsteller.ahv_nr3 = (!String.IsNullOrEmpty(o.antragsteller.ahv_nr3) ? this.m_importBehavior.EncryptString(o.antragsteller.ahv_nr3) : null);
                    // The insured number is kept only if the behavior's test accepts it; dots are
                    // removed before encryption ("12.34" is encrypted as "1234"), and a number
                    // that fails the test becomes null.
                    o.antragsteller.versichertennummer = (this.m_importBehavior.TestVersichertennummer(o.antragsteller.versichertennummer) ? this.m_importBehavior.EncryptString(o.antragsteller.versichertennummer.Replace(".", "")) : null);

                    // 1:n Tables with empty NOT NULL Daten
                    if (o.antragsteller.antragsteller_erwerbsituation != null)
                        o.antragsteller.antragsteller_erwerbsituation = o.antragsteller.antragsteller_erwerbsituation.ToList<dossiersDossierAntragstellerErwerbsituation>().Where(e => e.erwerbsituation_id != string.Empty).ToArray();


                    // ##############################################################################################################
                    // Array of UE_PERSON
                    // ##############################################################################################################
                    if (o.ue != null)
                    {
                        // For each household-support person, the nationality code is mapped the
                        // same way as for the applicant (an unmatched code stays "0") and the
                        // insured number is tested and encrypted; ToList forces the lazy Select to
                        // run.
                        o.ue.ToList<dossiersDossierUe_person>().Select(p =>
                        {
                            p.nationalitaet_land_id = this.m_dicNationality.Where(d => d.Value == p.nationalitaet_land_id).FirstOrDefault().Key.ToString();

                            // Proof of identity
                            p.versichertennummer = (this.m_importBehavior.TestVersichertennummer(p.versichertennummer) ? this.m_importBehavior.EncryptString(p.versichertennummer.Replace(".", "")) : null);

                            return p;
                        }).ToList<dossiersDossierUe_person>();


                        // Drops employment entries whose id is exactly the empty string, so the
                        // NOT NULL column never receives "", while entries with a null id are kept
                        // because null is not equal to String.Empty.
                        o.ue.ToList<dossiersDossierUe_person>().Select(personen=>
                        {
                            // 1:n Tables with empty NOT NULL Daten
                            if (personen.ue_person_erwerbsituation != null)
                                personen.ue_person_erwerbsituation = personen.ue_person_erwerbsituation.ToList<dossiersDossierUe_personErwerbsituation>().Where(e => e.erwerbsituation_id != string.Empty).ToArray();
                            return personen;

                        }).ToList<dossiersDossierUe_person>();
                    }


                    // ##############################################################################################################
                    // Array von HH_PERSON
                    // ##############################################################################################################
                    if (o.hh != null)
                    {
                        // Household persons get only the AHV and insured number encryption, with
                        // the same null rules as the applicant; no code lookups are made for them.
                        o.hh.ToList<dossiersDossierHh_person>().Select(p =>
                        {
                            // Proof of identity so that the is no system data exposed
                            p.ahv_nr8 = (!String.IsNullOrEmpty(p.ahv_nr8) ? this.m_importBehavior.EncryptString(p.ahv_nr8) : null);
                            p.ahv_nr3 = (!String.IsNullOrEmpty(p.ahv_nr3) ? this.m_importBehavior.EncryptString(p.ahv_nr3) : null);
                            p.versichertennummer = (this.m_importBehavior.TestVersichertennummer(p.versichertennummer) ? this.m_importBehavior.EncryptString(p.versichertennummer.Replace(".", "")) : null);

                            return p;
                        }).ToList<dossiersDossierHh_person>();
                    }

                    // The returned dossier only satisfies Select; the work done is the changes
                    // made to the dossier above.
                    return o;

                }).ToList<dossiersDossier>();
            }
        }

        /// <summary> Setzt die Schlüssel der Datensätze </summary>
        private void SetDossierKeys(List<dossiersDossier> rows)
        {
            {
                // One GetNextID call per dossier in list order, so n dossiers use n consecutive
                // values of the "sh_dossier" id source; the ToList forces the lazy Select.
                rows.Select(o =>
                {
                    //set key of dossier record
                    o.SetDossierKey(this.m_importBehavior.GetNextID("sh_dossier"), 0);
                    return o;
                }).ToList<dossiersDossier>();
            }
        }


        /// <summary> Importiert die Daten </summary>
        private bool Import(XmlDossiers root, string sXmlFile, bool bForceOverwrite)
        {
            // Returns true only when the preconditions held and every table was written and
            // committed; all tables share one connection and one transaction.
            bool bResult = true;

            // Cleared first, so any message left after this call belongs to this import.
            this.LastErrorMessage = String.Empty;

            // A null root or a delivery with zero dossiers touches no database and returns false.
            if (root != null)
            {
                if (root.dossier.ToList<dossiersDossier>().Count > 0)
                {
                    IDbConnection dbConnection = null;
                    IDbTransaction dbTransaction = null;

                    // The connection type follows the runtime type of the behavior; any other
                    // behavior type throws before a connection is opened.
                    if (this.m_importBehavior is OracleImport)
                    {
                        dbConnection = new OracleConnection(this.m_sConnectionString);
                    }
                    else if (this.m_importBehavior is SqlImport)
                        dbConnection = new SqlConnection(this.m_sConnectionString);
                    else
                        throw new Exception(@"Unknown IImportBehavior type");

                    // Opening and starting the transaction are outside the try below, so an
                    // exception here goes straight to the caller's catch.
                    dbConnection.Open();
                    dbTransaction = dbConnection.BeginTransaction();
                    // Any exception inside this block rolls back the whole transaction, so either
                    // all tables of the delivery are written or none.
                    try
                    {
                        // write log file import header
                        this.m_importBehavior.WriteLoggerHeader(sXmlFile);

                        // start time import
                        this.m_importBehavior.StartTime = DateTime.Now;

                        // When the delivery preconditions fail, nothing is written. The
                        // transaction is rolled back below, and the method returns false.
                        if (this.m_importBehavior.Prerequisites(root, sXmlFile, dbConnection, dbTransaction))
                        {
                            //------------------------------------------------------------------------------
                            // Insert root dossier (dossiers:dossier)
                            //------------------------------------------------------------------------------

                            CodeTableDictionaryRepository rep = new CodeTableDictionaryRepository(this.m_sConnectionString);

                            // Dossiers ohne erste Auszahlung im Erhebungsjahr nicht importieren (Grund 2)
                            List<dossiersDossier> listDossiersNotImported = root.dossier.Where(d => d.b_neubezuegerrecord == (int)eIsZBesRecord.IsZZustand && (string.IsNullOrEmpty(d.dat_erste_auszahlung) || DateTime.Parse(d.dat_erste_auszahlung).Year != d.jahr) && d.jahr == int.Parse(root.infos.expInfos.erhebungsjahr))
                            .Select(d =>
                            {
                                // Reason 2 applies to dossiers of the survey year whose record
                                // flag equals IsZZustand and whose first payment date is missing
                                // or falls in another year; DateTime.Parse reads the date with the
                                // current culture.
                                d.grund_id = 2;
                                // The reason text is read inside the same transaction and stored
                                // on the dossier, which is later written to the not-imported
                                // table.
                                d.grund = rep.GetGrundNichtImportiertBez(dbTransaction, d.grund_id, d.soz_traeger_lieferung_id, d.standort_id);
                                return d;
                            }).ToList();

                            // jetzt noch zusätzlich: Dossiers mit b_neubezuegerrecord == 1 und b_bezug_stichtag == 2, deren letzte Zahlung vor dem 01.07. des Vorjahres liegt (Grund 1)
                            listDossiersNotImported.AddRange(root.dossier.Where(d => d.b_neubezuegerrecord == (int)eIsZBesRecord.IsAZustand && d.b_bezug_stichtag == "2" && !string.IsNullOrEmpty(d.dat_letzte_zahlung) && DateTime.Parse(d.dat_letzte_zahlung) < DateTime.Parse("01.07." + (d.jahr - 1).ToString()) && d.jahr == int.Parse(root.infos.expInfos.erhebungsjahr))
                            .Select(d =>
                            {
                                // Reason 1 applies to survey-year dossiers flagged IsAZustand with
                                // b_bezug_stichtag "2" whose last payment is before 1 July of the
                                // previous year; for a dossier of year Y the limit is "01.07." +
                                // (Y-1), which relies on the current culture reading day before
                                // month.
                                d.grund_id = 1;
                                d.grund = rep.GetGrundNichtImportiertBez(dbTransaction, d.grund_id, d.soz_traeger_lieferung_id, d.standort_id);
                                return d;
                            }).ToList());

                            //diese Dossiers nicht importieren
                            List<dossiersDossier> dossierRoot = root.dossier.ToList<dossiersDossier>();
                            // Excluded dossiers are removed only from this copy, and every child
                            // table below is taken from dossierRoot, so their applicants, persons
                            // and payments are not written either; root.dossier itself keeps them.
                            dossierRoot.RemoveAll(d => listDossiersNotImported.Contains(d));


                            // Root Table dossier
                            //-------------------
                            this.ImportTable(dossierRoot
                                , dossiersDossier.TableName, dbConnection, dbTransaction, bForceOverwrite);

                            //------------------------------------------------------------------------------
                            // 1:n Tables with data bounded to root dossier (dossiers:dossier)
                            //------------------------------------------------------------------------------
                            // SPECIAL cases: we output only the not null content of arrays

                            // DORVINIXDossierAntragsteller                           (antragsteller)
                            this.ImportTable(dossierRoot.Select(o => o.antragsteller).ToList<dossiersDossierAntragsteller>()
                                , dossiersDossierAntragsteller.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // The dossier rows are written before any child table, all in the same
                            // transaction. For child tables, single objects such as albv use
                            // Select, arrays use SelectMany, and a null child is filtered out so a
                            // dossier without that part adds no rows.
                            this.ImportTable(dossierRoot.Where(o => o.antragsteller.antragsteller_albv != null)
                                .Select(o => o.antragsteller.antragsteller_albv).ToList<dossiersDossierAntragstellerAntragsteller_albv>()
                                , dossiersDossierAntragstellerAntragsteller_albv.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            this.ImportTable(dossierRoot.Where(o => o.antragsteller.antragsteller_bedarf != null)
                                .SelectMany(o => o.antragsteller.antragsteller_bedarf).ToList<dossiersDossierAntragstellerBedarf>()
                                , dossiersDossierAntragstellerBedarf.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            this.ImportTable(dossierRoot.Where(o => o.antragsteller.antragsteller_einkommen != null)
                                .SelectMany(o => o.antragsteller.antragsteller_einkommen).ToList<dossiersDossierAntragstellerEinkommen>()
                                , dossiersDossierAntragstellerEinkommen.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            this.ImportTable(dossierRoot.Where(o => o.antragsteller.antragsteller_erwerbsituation != null)
                                .SelectMany(o => o.antragsteller.antragsteller_erwerbsituation).ToList<dossiersDossierAntragstellerErwerbsituation>()
                                , dossiersDossierAntragstellerErwerbsituation.TableName, dbConnection, dbTransaction, bForceOverwrite);

                            // DORVINIXDossierAusgabe                                (sh_ausgabe)
                            this.ImportTable(dossierRoot.Where(o => o.sh_ausgabe != null)
                                .SelectMany(o => o.sh_ausgabe).ToList<dossiersDossierAusgabe>()
                                , dossiersDossierAusgabe.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // DORVINIXDossierBedarf                         (sh_bedarf)
                            this.ImportTable(dossierRoot.Where(o => o.sh_bedarf != null)
                                .SelectMany(o => o.sh_bedarf).ToList<dossiersDossierBedarf>()
                                , dossiersDossierBedarf.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // DORVINIXDossierMassnahme                          (sh_massnahme)
                            this.ImportTable(dossierRoot.Where(o => o.sh_massnahme != null)
                                .SelectMany(o => o.sh_massnahme).ToList<dossiersDossierMassnahme>()
                                , dossiersDossierMassnahme.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // DORVINIXDossierSH_merkmal                          (sh_merkmal)
                            this.ImportTable(dossierRoot.Where(o => o.sh_merkmal != null)
                                .Select(o => o.sh_merkmal).ToList<dossiersDossierSh_merkmal>()
                                , dossiersDossierSh_merkmal.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // DORVINIXDossierAuszahlung                             (sh_auszahlung)
                            this.ImportTable(dossierRoot.Where(o => o.sh_auszahlung != null)
                                .SelectMany(o => o.sh_auszahlung).ToList<dossiersDossierMonat>()
                                , dossiersDossierMonat.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // DORVINIXDossierZusatzeinkommen                    (sh_zusatzeinkommen)
                            this.ImportTable(dossierRoot.Where(o => o.sh_zusatzeinkommen != null)
                                .SelectMany(o => o.sh_zusatzeinkommen).ToList<dossiersDossierSh_einkommen>()
                                , dossiersDossierSh_einkommen.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // DORVINIXDossierWbsleinkommen                      (sh_wbsl_einkommen)
                            this.ImportTable(dossierRoot.Where(o => o.sh_wbsl_einkommen != null)
                                .SelectMany(o => o.sh_wbsl_einkommen).ToList<dossiersDossierSh_einkommen1>()
                                , dossiersDossierSh_einkommen1.TableName, dbConnection, dbTransaction, bForceOverwrite);

                            // DORVINIXDossierUeAntragsteller                        (ue:person)
                            // DORVINIXDossierUePersonBedarf                         (ue:person:ue_person_bedarf)
                            // DORVINIXDossierUePersonEinkommen                      (ue:person:ue_person_einkommen)
                            // DORVINIXDossierUePersonErwerbsituation                (ue:person:ue_erwerbssituation)
                            this.ImportTable(dossierRoot.Where(o => o.ue != null)
                                .SelectMany(o => o.ue).ToList<dossiersDossierUe_person>()
                                , dossiersDossierUe_person.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // Child tables of support persons are flattened in two steps, dossiers
                            // to persons and persons to their entries, skipping dossiers without
                            // persons and persons without that entry type.
                            this.ImportTable(dossierRoot.Where(o => o.ue != null)
                                .SelectMany(p => p.ue).Where(p => p.ue_person_albv != null)
                                .Select(p => p.ue_person_albv).ToList<dossiersDossierUe_personUe_person_albv>()
                                , dossiersDossierUe_personUe_person_albv.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            this.ImportTable(dossierRoot.Where(o => o.ue != null)
                                .SelectMany(p => p.ue).Where(p => p.ue_person_bedarf != null)
                                .SelectMany(o => o.ue_person_bedarf).ToList<dossiersDossierUe_personBedarf>()
                                , dossiersDossierUe_personBedarf.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            this.ImportTable(dossierRoot.Where(o => o.ue != null)
                                .SelectMany(p => p.ue).Where(p => p.ue_person_erwerbsituation != null)
                                .SelectMany(o => o.ue_person_erwerbsituation).ToList<dossiersDossierUe_personErwerbsituation>()
                                , dossiersDossierUe_personErwerbsituation.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // After the last child table, the not-imported dossiers are written
                            // with bIsRohdaten false, then the behavior records success, the end
                            // time and the statistics, all still inside the transaction.
                            this.ImportTable(dossierRoot.Where(o => o.ue != null)
                                .SelectMany(p => p.ue).Where(p => p.ue_person_einkommen != null)
                                .SelectMany(o => o.ue_person_einkommen).ToList<dossiersDossierUe_personEinkommen>()
                                , dossiersDossierUe_personEinkommen.TableName, dbConnection, dbTransaction, bForceOverwrite);
                            // DORVINIXDossierHHPerson                               (hh:person)
                            this.ImportTable(dossierRoot.Where(o => o.hh != null)
                                .SelectMany(p => p.hh).ToList<dossiersDossierHh_person>()
                                , dossiersDossierHh_person.TableName, dbConnection, dbTransaction, bForceOverwrite);


                            // nicht importierte Dossiers in eigene Tabelle schreiben
                            this.ImportTable(listDossiersNotImported, "soz_traeger_nicht_exp_dossiers", dbConnection, dbTransaction, bForceOverwrite, false);

                            // submit import log
                            this.m_importBehavior.SubmitSuccess(this.m_importBehavior.Importlauf.ImportlaufId, dbConnection, dbTransaction);

                            // end time import
                            this.m_importBehavior.EndTime = DateTime.Now;

                            // write log file import statistics
                            this.m_importBehavior.WriteLoggerStatistics(root, dbConnection, dbTransaction);

                        }
                        else
                        {
                            // Prüfung der Lieferkonvention-Prämissen ist fehlgeschlagen
                            bResult = false;
                        }
                    }
                    catch (Exception e)
                    {
                        // The original exception message is kept first; if the rollback itself
                        // fails, its message is appended rather than replacing it.
                        this.LastErrorMessage = e.Message;
                        try
                        {
                            // Rolls back every table written so far in this import.
                            dbTransaction.Rollback();
                        }
                        catch (Exception r2)
                        {
                            this.LastErrorMessage += "\r\n" + r2.Message;
                        }
                        // The import log gets the message, the stack trace and a fixed
                        // aborted-import line, in that order.
                        _loggerImport.WriteErrorLog(this.LastErrorMessage + "\r\n\r\n" + e.StackTrace);
                        _loggerImport.WriteErrorLog(SolleFen.Properties.Resources.IDS_IMPORTVORGANG_ABGEBROCHEN);
                        // The connection is closed before the early return, since this path does
                        // not reach the close below.
                        dbConnection.Close();
                        return false;
                    }

                    // A false result from the preconditions leads to a rollback, and the method
                    // returns false.
                    if (bResult) dbTransaction.Commit();
                    else dbTransaction.Rollback();

                    // Commit or rollback has already happened above, so closing here ends the
                    // connection on both outcomes.
                    dbConnection.Close();
                    return bResult;
                }
                else
                {
                    // A deserialized delivery with an empty dossier list sets this message and
                    // falls through to return false.
                    this.LastErrorMessage = "XML-File contains zero dossiers";
                }
                
            }
            // Reached only for a null root or zero dossiers.
            return false;
        }

        /// <summary> Importiert Tabelle </summary>
        private void ImportTable<T>(T list, string sTableName, IDbConnection dbConnection, IDbTransaction dbTransaction, bool bForceOverwrite, bool bIsRohdaten = true)
        {
            // Den ForceInsert Switch beachten
            if (!bForceOverwrite) this.m_importBehavior.Exclude(list, sTableName, dbConnection, dbTransaction);


            // DataTable mit Schema anlegen
            DataTable dataTable = this.m_importBehavior.OpenTable(sTableName, bIsRohdaten);
            // The order matters: existing records are excluded first when not forcing, then
            // OpenTable supplies the empty table with the target columns, PopulateRows fills it
            // from the list, and InsertTable writes it with the same overwrite flag.
            this.PopulateRows<T>(dataTable, list);

            // InsertIntoTable(dataTable)
            this.m_importBehavior.InsertTable(dataTable, dbConnection, dbTransaction, bForceOverwrite);

            return;
        }

        /// <summary> Befüllt DataTable mit XML-Datensätzen </summary>
        private void PopulateRows<T>(DataTable dt, T list)
        {
            // Every caller passes a List<...>, which is both a generic type and an IList, so both
            // the loop and the element type lookup below have what they need.
            IList rows = list as IList;
            Type type = list.GetType();

            // A list whose type is not generic adds no rows and raises no error.
            if (type.IsGenericType)
            {
                // generischen Typ aus der Liste holen: z. B. für List<dossiersDossier> ist das 'dossiersDossier'
                Type typeInner = type.GetGenericArguments()[0];

                foreach (var item in rows)
                {
                    if (item != null)
                    {
                        // itemCounter is the column index, so fields lines up with dt.Columns for
                        // Rows.Add.
                        int itemCounter = 0;
                        Object[] fields = new Object[dt.Columns.Count];
                        foreach (DataColumn dc in dt.Columns)
                        {
                            // das MemberInfo in Kleinbuchstaben
                            if (typeInner.GetMember(dc.ColumnName.ToLower()).Length > 0)
                            {
                                // das PropertyInfo holen
                                MemberInfo fieldInfo = typeInner.GetMember(dc.ColumnName.ToLower())[0];
                                // The column name in lower case must match a public member name
                                // exactly; a matching member that is not a property leaves the
                                // cell null and gets no NOT NULL default.
                                if (fieldInfo.MemberType == MemberTypes.Property)
                                {
                                    PropertyInfo pi = fieldInfo as PropertyInfo;

                                    // den Wert in entsprechendem Format in die Spalte eintragen
                                    object piValue = pi.GetValue(item, null);
                                    // Decimal columns are parsed with the invariant culture, so
                                    // "12.50" becomes 12.50m whatever the server's culture is;
                                    // null or empty values skip parsing.
                                    if (dc.DataType == typeof(decimal) && piValue != null && piValue.ToString() != string.Empty)
                                    {
                                        fields[itemCounter] = Decimal.Parse(piValue.ToString(), CultureInfo.InvariantCulture);
                                    }
                                    else
                                        fields[itemCounter] = pi.GetValue(item, null);

                                    // NOT NULL fields such as 'sh_kennzeichen','dat_stand', ... and all foreign columns
                                    if (!dc.AllowDBNull && dc.DefaultValue is System.DBNull)
                                    {
                                        // For a NOT NULL column without a default, a null or empty
                                        // value is replaced by the behavior's default for the
                                        // column type; in nullable columns an empty string becomes
                                        // null instead.
                                        if ((fields[itemCounter] != null && fields[itemCounter].Equals(String.Empty)) || fields[itemCounter] == null)
                                            fields[itemCounter] = this.m_importBehavior.SetDefaultValueForDbField(dc.DataType);
                                    }
                                    else if (fields[itemCounter] != null && fields[itemCounter].Equals(String.Empty))
                                        fields[itemCounter] = null;
                                }
                            }
                            else
                            {
                                // NOT NULL fields such as 'sh_kennzeichen','dat_stand', ... and all foreign columns
                                if (!dc.AllowDBNull && dc.DefaultValue is System.DBNull)
                                {
                                    // Columns with no matching member stay null unless they are
                                    // NOT NULL without a default, in which case they get the
                                    // behavior's type default.
                                    fields[itemCounter] = this.m_importBehavior.SetDefaultValueForDbField(dc.DataType);
                                }
                            }
                            itemCounter++;
                        }
                        // One row per non-null item; null list entries are skipped.
                        dt.Rows.Add(fields);
                    }
                }
            }
        }
        

        #endregion
    }
}
