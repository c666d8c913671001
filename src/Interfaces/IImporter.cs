namespace SolleFen.Interfaces
{
    /// <summary>
    /// zum Ausführen des SrS-Imports
    /// </summary>
    public interface IImporter
    {
        /// <summary>
        /// führt den Import aus
        /// </summary>
        /// <param name="sXmlFile">Name des XML-Files</param>
        /// <param name="sSchemaFile">Name des XSD-Files</param>
        /// <returns>true wenn erfolgreich, ansonsten false</returns>
        bool PerformImport(string sXmlFile, string sSchemaFile);

        /// <summary>
        /// Takes the XML as text instead of a file. sTransactionId and nSprache are passed by
        /// reference so the caller gets the values back from the document.
        /// </summary>
        bool PerformImportXmlString(string sXml, ref string sTransactionId, ref int nSprache);
    }
}
