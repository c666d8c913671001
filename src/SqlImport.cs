namespace SolleFen
{
    /// <summary>
    /// Datenbankabhängiges Verhalten für SQL Server; Importer wählt damit die SqlConnection.
    /// </summary>
    public abstract class SqlImport
    {
    }
}
