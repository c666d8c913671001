// Stand-in for the Oracle client (Oracle.ManagedDataAccess): see OracleConnection.cs. A command
// is run by MariaDB; translated are only ":name" bind variables (to "@name"), array binding
// (ArrayBindCount: one execution per array element) and "DELETE table WHERE" without FROM.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using MySqlConnector;
using Oracle.ManagedDataAccess.Types;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleCommand : IDisposable
    {
        public OracleCommand()
        {
            Parameters = new OracleParameterCollection();
            CommandType = CommandType.Text;
        }

        public OracleCommand(string sCommandText, OracleConnection connection) : this()
        {
            CommandText = sCommandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        public OracleConnection Connection { get; set; }
        public OracleTransaction Transaction { get; set; }
        public OracleParameterCollection Parameters { get; private set; }

        /// <summary> Anzahl Elemente der gebundenen Arrays; 0 = keine Array-Bindung </summary>
        public int ArrayBindCount { get; set; }

        public int ExecuteNonQuery()
        {
            if (ArrayBindCount == 0)
            {
                using (MySqlCommand command = Build(-1))
                {
                    return command.ExecuteNonQuery();
                }
            }

            int nRows = 0;
            // Each array index runs as a separate statement and the affected counts are summed,
            // whereas Oracle.ManagedDataAccess sends an array-bound statement in one execution.
            for (int i = 0; i < ArrayBindCount; i++)
            {
                using (MySqlCommand command = Build(i))
                {
                    nRows += command.ExecuteNonQuery();
                }
            }
            return nRows;
        }

        public object ExecuteScalar()
        {
            using (MySqlCommand command = Build(-1))
            {
                return command.ExecuteScalar();
            }
        }

        public OracleDataReader ExecuteReader()
        {
            MySqlCommand command = Build(-1);
            return new OracleDataReader(command, command.ExecuteReader());
        }

        /// <summary>
        /// Empty in this stub, unlike Oracle.ManagedDataAccess, where Dispose releases the
        /// command's resources.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary> MariaDB-Befehl; nIndex >= 0 wählt das Element gebundener Arrays </summary>
        private MySqlCommand Build(int nIndex)
        {
            MySqlCommand command = new MySqlCommand(Translate(CommandText), Connection.m_connection,
                Transaction == null ? null : Transaction.m_transaction);
            foreach (OracleParameter parameter in Parameters)
            {
                object value = parameter.Value;
                if (nIndex >= 0 && value is Array)
                {
                    value = ((Array)value).GetValue(nIndex);
                }
                // This stub binds parameters by name and ignores OracleDbType and CommandType.
                // Oracle.ManagedDataAccess binds by position unless BindByName is set, and it uses
                // OracleDbType for the bound type.
                command.Parameters.AddWithValue("@" + parameter.Name, value ?? DBNull.Value);
            }
            return command;
        }

        private static string Translate(string sSql)
        {
            // Bind variables are replaced outside of quoted literals only.
            string[] parts = Regex.Split(sSql, "('[^']*')");
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = Regex.Replace(parts[i], @"(?<![:\w]):([A-Za-z_]\w*)", "@$1");
            }
            return Regex.Replace(string.Concat(parts), @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", RegexOptions.IgnoreCase);
        }
    }

    public sealed class OracleParameter
    {
        public OracleParameter()
        {
        }

        public OracleParameter(string sParameterName, object value)
        {
            ParameterName = sParameterName;
            Value = value;
        }

        public string ParameterName { get; set; }
        public OracleDbType OracleDbType { get; set; }
        public object Value { get; set; }

        /// <summary> Name ohne das führende ":" </summary>
        internal string Name { get { return ParameterName.TrimStart(':'); } }
    }

    public sealed class OracleParameterCollection : List<OracleParameter>
    {
        public OracleParameter this[string sParameterName]
        {
            get { return Find(p => p.Name == sParameterName.TrimStart(':')); }
        }
    }

    public sealed class OracleDataReader : IDisposable
    {
        private readonly MySqlCommand m_command;
        private readonly MySqlDataReader m_reader;

        internal OracleDataReader(MySqlCommand command, MySqlDataReader reader)
        {
            m_command = command;
            m_reader = reader;
        }

        public object this[string sColumnName] { get { return m_reader[sColumnName]; } }

        public bool Read()
        {
            return m_reader.Read();
        }

        public DataTable GetSchemaTable()
        {
            return m_reader.GetSchemaTable();
        }

        public void Dispose()
        {
            m_reader.Dispose();
            m_command.Dispose();
        }
    }
}
