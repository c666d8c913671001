// Stand-in for the Oracle client (Oracle.ManagedDataAccess), for the Oracle database that cannot
// run here. Each class hands its statements on to MariaDB through MySqlConnector, with the session
// in sql_mode=ORACLE; OracleCommand translates only what MariaDB lacks.
using System;
using System.Data;
using MySqlConnector;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : IDbConnection
    {
        internal readonly MySqlConnection m_connection;

        public OracleConnection(string sConnectionString)
        {
            m_connection = new MySqlConnection(sConnectionString);
        }

        public string ConnectionString
        {
            get { return m_connection.ConnectionString; }
            set { m_connection.ConnectionString = value; }
        }

        public void Open()
        {
            m_connection.Open();
            // Every open session (a pooled one is reset) gets MariaDB's Oracle mode.
            using (MySqlCommand command = new MySqlCommand("SET SESSION sql_mode = 'ORACLE'", m_connection))
            {
                command.ExecuteNonQuery();
            }
        }

        public IDbTransaction BeginTransaction()
        {
            return new OracleTransaction(this, m_connection.BeginTransaction());
        }

        public void Close()
        {
            m_connection.Close();
        }

        public void Dispose()
        {
            m_connection.Dispose();
        }

        // Members of IDbConnection that the project does not call.
        int IDbConnection.ConnectionTimeout { get { throw new NotSupportedException(); } }
        string IDbConnection.Database { get { throw new NotSupportedException(); } }
        ConnectionState IDbConnection.State { get { throw new NotSupportedException(); } }
        IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il) { throw new NotSupportedException(); }
        void IDbConnection.ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        IDbCommand IDbConnection.CreateCommand() { throw new NotSupportedException(); }
    }

    public sealed class OracleTransaction : IDbTransaction
    {
        private readonly OracleConnection m_connection;
        internal readonly MySqlTransaction m_transaction;

        internal OracleTransaction(OracleConnection connection, MySqlTransaction transaction)
        {
            m_connection = connection;
            m_transaction = transaction;
        }

        public IDbConnection Connection { get { return m_connection; } }

        public IsolationLevel IsolationLevel { get { return m_transaction.IsolationLevel; } }

        public void Commit()
        {
            m_transaction.Commit();
        }

        public void Rollback()
        {
            m_transaction.Rollback();
        }

        public void Dispose()
        {
            m_transaction.Dispose();
        }
    }
}
