/*
 * Starts the database procedure process_all_importlauf for one import run, on the connection and
 * transaction the caller passes in, so its work belongs to that transaction.
 */
using System.Data;
using Oracle.ManagedDataAccess.Client;

namespace SolleFen.Repository
{
	/// <summary>
	/// Startet die Verarbeitungsschritte eines Importlaufs in der Datenbank
	/// </summary>
	public class ImportInfoRepository
	{
		public ImportInfoRepository(IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			Connection = dbConnection;
			Transaction = dbTransaction;
		}

		public IDbConnection Connection { get; set; }
		public IDbTransaction Transaction { get; set; }

		/// <summary>
		/// Ruft die Prozedur process_all_importlauf für den Importlauf auf
		/// </summary>
		public void ExecuteProcessAll(int nImportlaufId, int? nPlausiVersion, int nSpracheId)
		{
			// The CALL with bind variables runs as a text command; CommandType is left at its
			// default.
			using (OracleCommand command = new OracleCommand("CALL process_all_importlauf(:importlauf_id, :plausi_version, :sprache_id)", (OracleConnection)Connection))
			{
				command.Transaction = (OracleTransaction)Transaction;
				command.Parameters.Add(new OracleParameter(":importlauf_id", nImportlaufId));
				// The nullable version is boxed, so a missing version reaches the procedure as a
				// null parameter value.
				command.Parameters.Add(new OracleParameter(":plausi_version", nPlausiVersion));
				command.Parameters.Add(new OracleParameter(":sprache_id", nSpracheId));
				command.ExecuteNonQuery();
			}
		}
	}
}
