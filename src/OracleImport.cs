/*
 * Base class for Oracle import behaviors. It holds the connection string and the run state that
 * callers set (logger, Importlauf, start and end time), and leaves the import-specific checks,
 * cleanup, encryption, sequence lookup and logging to subclasses. Tables are written in two steps.
 * OpenTable returns an empty DataTable shaped like the database table, so it can be filled and
 * passed to InsertTable. InsertTable then writes all its rows with one array-bound INSERT inside
 * the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Concevis.Data.Common;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using PlausexCentralInfrastructure.Interfaces;
using SolleFen.ImportModel;
using SolleFen.Interfaces;

namespace SolleFen
{
	/// <summary>
	/// Datenbankabhängiges Verhalten für Oracle: Tabellen öffnen und schreiben. Was nur ein
	/// bestimmter Import weiss, implementiert die abgeleitete Klasse.
	/// </summary>
	public abstract class OracleImport : IImportBehavior
	{
		protected OracleImport(string sConnectionString)
		{
			ConnectionString = sConnectionString;
		}

		/// <summary> Connection-String </summary>
		public string ConnectionString { get; private set; }

		public ILogger Logger { get; set; }
		public Importlauf Importlauf { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }

		public abstract bool Prerequisites(ImportModel2.XmlDossiers xml, string sXmlFile, IDbConnection dbConnection, IDbTransaction dbTransaction);

		/// <summary>
		/// Forwards to the abstract single-argument overload, so a subclass implements only that
		/// one.
		/// </summary>
		public int GetNextID(CDbObjectFactory dbObjectFactory, string sSequenceName)
		{
			return GetNextID(sSequenceName);
		}

		public abstract int GetNextID(string sSequenceName);

		/// <summary>
		/// Leere Tabelle mit den Spalten (Typ, NOT NULL) der Datenbanktabelle sTableName
		/// </summary>
		public virtual DataTable OpenTable(string sTableName, bool bRohdaten = true)
		{
			// The DataTable carries the database table name, which InsertTable later uses as the
			// INSERT target.
			DataTable dt = new DataTable(sTableName);

			using (OracleConnection con = new OracleConnection(ConnectionString))
			{
				con.Open();
				// WHERE 1 = 0 matches no rows, so only the result schema is read. sTableName is
				// placed into the SQL text as given, so it must be a plain table name.
				using (OracleCommand command = new OracleCommand("SELECT * FROM " + sTableName + " WHERE 1 = 0", con))
				{
					using (OracleDataReader reader = command.ExecuteReader())
					{
						foreach (DataRow schemaRow in reader.GetSchemaTable().Rows)
						{
							// Each schema row adds one column with its .NET type. That type later
							// chooses both the parameter type and the value conversion in
							// InsertTable.
							DataColumn dc = dt.Columns.Add((string)schemaRow["ColumnName"], (Type)schemaRow["DataType"]);
							dc.AllowDBNull = (bool)schemaRow["AllowDBNull"];
						}
					}
				}
				con.Close();
			}

			return dt;
		}

		/// <summary>
		/// Schreibt alle Zeilen mit einem INSERT, dessen Parameter je eine ganze Spalte binden
		/// </summary>
		public virtual void InsertTable(DataTable dt, IDbConnection dbConnection, IDbTransaction dbTransaction, bool bOverwrite = false)
		{
			// With no rows there are no values to bind, so no statement is run and the database is
			// not touched.
			if (dt.Rows.Count == 0)
			{
				return;
			}

			List<string> listColumns = new List<string>();
			using (OracleCommand command = new OracleCommand())
			{
				// The casts require Oracle objects: a connection or transaction from another
				// provider throws InvalidCastException here.
				command.Connection = (OracleConnection)dbConnection;
				command.Transaction = (OracleTransaction)dbTransaction;
				command.CommandType = CommandType.Text;

				foreach (DataColumn dc in dt.Columns)
				{
					OracleParameter parameter = new OracleParameter();
					// Each column gets a bind variable of the same name, for example column jahr
					// becomes :jahr, which matches the VALUES list built below.
					parameter.ParameterName = ":" + dc.ColumnName;
					parameter.OracleDbType = GetOracleDbType(dc.DataType);
					// The value is the whole column as an array, with one element per row in row
					// order.
					parameter.Value = ConvertArray(dt, dc.DataType, dc.ColumnName);
					command.Parameters.Add(parameter);
					listColumns.Add(dc.ColumnName);
				}

				// ArrayBindCount makes the single INSERT run once for each array index, so a table
				// with three rows inserts three rows from this one command.
				command.ArrayBindCount = dt.Rows.Count;
				// For a table t with columns a and b, the text is INSERT INTO t (a,b) VALUES
				// (:a,:b).
				command.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", dt.TableName,
					string.Join(",", listColumns), string.Join(",", listColumns.Select(c => ":" + c)));
				command.ExecuteNonQuery();
			}
		}

		public abstract bool CleanData(IDbConnection dbConnection, IDbTransaction dbTransaction);
		public abstract void Exclude<T>(T list, string sTableName, IDbConnection dbConnection, IDbTransaction dbTransaction);
		public abstract object SetDefaultValueForDbField(Type datatype);
		public abstract string EncryptString(string sSource);
		public abstract bool TestVersichertennummer(string sVersichertennummer);
		public abstract void SubmitSuccess(int nImportlaufId, IDbConnection dbConnection, IDbTransaction dbTransaction);
		public abstract void WriteLoggerHeader(string sXmlFile);
		public abstract void WriteLoggerStatistics(ImportModel2.XmlDossiers xml, IDbConnection dbConnection, IDbTransaction dbTransaction);

		/// <summary> Oracle-Typ eines Parameters für den .NET-Typ einer Spalte </summary>
		public static OracleDbType GetOracleDbType(Type type)
		{
			if (type == typeof(decimal))
			{
				return OracleDbType.Decimal;
			}
			if (type == typeof(DateTime))
			{
				return OracleDbType.Date;
			}
			// Only decimal and DateTime get their own Oracle types; every other column type,
			// including int and string, is bound as Varchar2.
			return OracleDbType.Varchar2;
		}

		/// <summary> Werte einer Spalte als Array für die Array-Bindung; null wird DBNull </summary>
		public static object[] ConvertArray(DataTable dt, Type type, string sColumnName)
		{
			// Null cells become DBNull.Value. Every other cell is converted with
			// Convert.ChangeType to the column type, which throws for a value that does not
			// convert, before the INSERT runs.
			return dt.AsEnumerable().Select(r => r.IsNull(sColumnName) ? DBNull.Value : Convert.ChangeType(r[sColumnName], type)).ToArray();
		}
	}
}
