/*
 * Reads lookup data for imports. GetCodeTableDictionary opens its own short-lived connection from
 * the stored connection string. GetGrundNichtImportiertBez runs on the caller's transaction and
 * its connection, so it sees rows that are not yet committed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using SolleFen.Interfaces;

namespace SolleFen.Repository
{
	/// <summary>
	/// Liest die Codetabellen (Code -> Id) und die Bezeichnungen der Gründe
	/// </summary>
	public class CodeTableDictionaryRepository : ICodeTableDictionaryRepository
	{
		private string m_sConnectionString;

		public CodeTableDictionaryRepository(string sConnectionString)
		{
			m_sConnectionString = sConnectionString;
		}

		public Dictionary<int, string> GetCodeTableDictionary(string sTableName, string sIdColumn, string sAlphCodeColumn, bool bActiveOnly = false)
		{
			Dictionary<int, string> dic = new Dictionary<int, string>();
			// Table and column names go into the SQL text unquoted. With bActiveOnly the table
			// must have a b_aktiv column, and only rows where it is 1 are read.
			string sSelect = string.Format("SELECT {0}, {1} FROM {2}", sIdColumn, sAlphCodeColumn, sTableName) + (bActiveOnly ? " WHERE b_aktiv = 1" : "");

			using (OracleConnection con = new OracleConnection(m_sConnectionString))
			{
				con.Open();
				using (OracleCommand command = new OracleCommand(sSelect, con))
				{
					using (OracleDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							// Dictionary.Add throws ArgumentException on a repeated id, so ids
							// must be unique in the rows read. Codes are stored as their ToString
							// text.
							dic.Add(Convert.ToInt32(reader[sIdColumn]), reader[sAlphCodeColumn].ToString());
						}
					}
				}
				con.Close();
			}

			return dic;
		}

		public string GetGrundNichtImportiertBez(IDbTransaction dbTransaction, int grund_id, int nLieferungId, int nStandortId)
		{
			// The join means a reason is found only when the delivery belongs to nStandortId and
			// the reason row has that same location.
			string sSelect = "SELECT g.bezeichnung FROM grund_nicht_importiert g, soz_leistungstraeger_lieferung l"
				+ " WHERE g.grund_id = :grund_id AND l.soz_traeger_lieferung_id = :lieferung_id AND l.standort_id = :standort_id AND g.standort_id = l.standort_id";

			using (OracleCommand command = new OracleCommand(sSelect, (OracleConnection)dbTransaction.Connection))
			{
				command.Transaction = (OracleTransaction)dbTransaction;
				command.Parameters.Add(new OracleParameter(":grund_id", grund_id));
				command.Parameters.Add(new OracleParameter(":lieferung_id", nLieferungId));
				command.Parameters.Add(new OracleParameter(":standort_id", nStandortId));
				object o = command.ExecuteScalar();
				// No matching row gives null. A matching row whose bezeichnung is NULL gives an
				// empty string, because the text of DBNull is empty.
				return o == null ? null : o.ToString();
			}
		}
	}
}
