// Stand-in for the Oracle client (Oracle.ManagedDataAccess): see OracleConnection.cs. The
// parameter types the project names; MariaDB takes the type from the bound value.
namespace Oracle.ManagedDataAccess.Types
{
    public enum OracleDbType
    {
        Date,
        Decimal,
        Varchar2
    }
}
