/*
 * Imports dossier data from a parsed XML file into Oracle tables by specialising the shared
 * OracleImport steps. Prerequisites records an import run, which CleanData can later delete and
 * SubmitSuccess marks as successful, and OpenTable maps table names onto their "roh_"-prefixed
 * tables. Exclude first drops dossiers whose six-column case key already exists in roh_sh_dossier
 * and keeps the surviving dossier list in a field, so child lists passed afterwards are trimmed to
 * rows of those dossiers. When overwriting, InsertTable deletes matching dossier keys from three
 * dossier tables before the base insert. Private helpers build parameterised Oracle SQL, several
 * with array binding so one statement runs once per DataTable row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;
using PlausexCentralInfrastructure;
using PlausexCentralInfrastructure.Extensions;
using SolleFen.ImportModel2;
using SolleFen.Repository;
using SolleFen.ISOS.ISOS;
using SolleFen.Interfaces;



namespace SolleFen.ImportBehavior
{
	/// <summary>
	/// ISOSOracleImport
	/// </summary>
	public class ISOSOracleImport : OracleImport
	{
		/// <summary>
		/// User for whom privilege, location and import run are resolved in Prerequisites.
		/// </summary>
		private int m_UserId;
		/// <summary>
		/// Key file location handed to AESHelper on every EncryptString call.
		/// </summary>
		private string m_sAESKeyPath;
		/// <summary>
		/// The six columns that together identify one dossier; BuildFbnrWhereClause and
		/// BuildCascadeWhereClause emit one equality per entry in this order.
		/// </summary>
		private List<string> m_sFbnrColumns = new List<string>();
		/// <summary>
		/// Filled with the column list and the matching ":column" placeholder list by
		/// BuildInsertMergePartStatement.
		/// </summary>
		private string m_sInsertMergePartCommandTemplate = " INSERT ({0}) VALUES ({1}) ";
		/// <summary>
		/// Filled with table name, column list and placeholder list; the SELECT holds only bind
		/// variables, so each row inserts its bound values.
		/// </summary>
		private string m_sInsertWithSelectCommandTemplate = " INSERT INTO {0} ({1}) SELECT {2} ";

		/// <summary>
		/// Keys of incoming dossiers already present in roh_sh_dossier, replaced on each Exclude
		/// call for "sh_dossier".
		/// </summary>
		private List<Fallbearbeitungsnummer> m_listExcludeDossierIds = new List<Fallbearbeitungsnummer>();
		/// <summary>
		/// Same list object as the filtered dossier list; child lists keep only rows whose
		/// sh_dossier_id appears here, so it stays empty until the dossier list has been excluded.
		/// </summary>
		private List<SolleFen.ImportModel2.dossiersDossier> m_listFilteredList = new List<SolleFen.ImportModel2.dossiersDossier>();


		/// <summary>
		/// Stores logger, user and key path, then registers the dossier key columns used by the
		/// delete and cascade WHERE builders.
		/// </summary>
		public ISOSOracleImport(string sConnectionString, PlausexCentralInfrastructure.Interfaces.ILogger logger, int user_id, string sAESKeyPath)
			: base(sConnectionString)
		{
			this.Logger = logger;
			m_UserId = user_id;
			m_sAESKeyPath = sAESKeyPath;

			m_sFbnrColumns.Add("gemeinde_id");
			m_sFbnrColumns.Add("sozialleistungstraeger_id");
			m_sFbnrColumns.Add("sh_leistungstyp_id");
			m_sFbnrColumns.Add("jahr");
			m_sFbnrColumns.Add("b_neubezuegerrecord");
			m_sFbnrColumns.Add("dossiernummer");
		}

		// ================================================
		// override
		// ================================================
		public override bool Prerequisites(XmlDossiers xml, string sXmlFile, IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			// The repository works inside the caller's connection and transaction, so the
			// import-run rows created below commit or roll back with the import.
			ISOSPrerequisites prerequisites = new ISOSPrerequisites(new ISOSImportInfoRepository(dbConnection, dbTransaction), Logger, m_UserId);

			// Stays -1 unless GetStandortIdForUser assigns it through the ref parameter.
			int nStandortId = -1;
			bool bImportPrivilege = prerequisites.HasImportPrivilege(m_UserId);
			prerequisites.GetStandortIdForUser(m_UserId, ref nStandortId);

			// The survey year from the file header is checked against every dossier before any
			// import-run record is created.
			prerequisites.TestDossierJahr(xml.infos.expInfos.erhebungsjahr.YearWithLocalTimeToInt(), xml.dossier.ToList());

			ImportModel.Importlauf importlauf = new ImportModel.Importlauf();
			// CreateImportInfos fills the new Importlauf through ref; storing it lets CleanData
			// and later steps reach its ImportlaufId.
			prerequisites.CreateImportInfos(xml, sXmlFile, m_UserId, bImportPrivilege, nStandortId, ref importlauf);
			this.Importlauf = importlauf;

			// Reaching this line always yields true; failures can only surface as exceptions from
			// the calls above.
			return true;
		}

		/// <summary>
		/// Always reads NEXT_ID.NEXTVAL, whatever sequence name is passed.
		/// </summary>
		public override int GetNextID(string sSequenceName)
		{
			int sequenceValue = -1;
			string selectNextVal = " SELECT NEXT_ID.NEXTVAL FROM DUAL";

			// A separate connection is opened, so the fetched value is consumed outside the import
			// transaction and is not returned by a rollback.
			using (OracleConnection con = new OracleConnection(ConnectionString))
			{
				con.Open();
				using (OracleCommand cmdSelect = new OracleCommand(selectNextVal, con))
				{
					// ExecuteScalar's result is converted through its string form; a value beyond
					// int range makes int.Parse throw.
					sequenceValue = int.Parse(cmdSelect.ExecuteScalar().ToString());
				}
				con.Close();
			}

			return sequenceValue;
		}

		public override DataTable OpenTable(string sTableName, bool bIsRohdaten = true)
		{
			// With bIsRohdaten true, "sh_dossier" becomes "roh_sh_dossier"; with false the name is
			// passed unchanged.
			string sRohTableName = bIsRohdaten ? "roh_" + sTableName : sTableName;
			// The base call always receives true, so the prefix is applied only here.
			return base.OpenTable(sRohTableName, true);
		}

		public override void InsertTable(DataTable dt, IDbConnection dbConnection, IDbTransaction dbTransaction, bool bOverwrite = false)
		{
			// An empty table needs no statement, and skipping it also keeps the delete from
			// running with zero bound rows.
			if (dt.Rows.Count == 0)
			{
				return;
			}

			// Only the dossier table is overwritten; for it, existing rows with the same six key
			// values are deleted before inserting.
			if (bOverwrite && dt.TableName.Equals("roh_sh_dossier"))
			{
				DeleteShDossier(dt, dbConnection, dbTransaction);
			}
			// Passes false so the base class does not handle overwriting again after the delete
			// above.
			base.InsertTable(dt, dbConnection, dbTransaction, false);
		}
		public override bool CleanData(IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			IImportInfoRepository repository = new ISOSImportInfoRepository(dbConnection, dbTransaction);

			// Importlauf is null when Prerequisites has not run or not finished, and then nothing
			// is deleted.
			if (Importlauf != null)
			{
				repository.DeleteImportlauf(Importlauf.ImportlaufId);
			}

			return true;
		}

		public override void Exclude<T>(T list, string sTableName, IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			// The dossier list must come through here before any child list, since the child
			// filters below read m_listFilteredList set at the end of this block.
			if (sTableName == "sh_dossier")
			{
				List<dossiersDossier> dataList = list as List<dossiersDossier>;
				m_listExcludeDossierIds = SelectExistingDossiers(dataList, dbConnection, dbTransaction);

				// Removes in place each dossier whose six key values match a key found in the
				// database, e.g. a dossier with the same municipality, carrier, type, year, flag
				// and number as a stored one is dropped; the leistungstyp value is parsed through
				// its string form to compare with the int key.
				dataList.RemoveAll(r => m_listExcludeDossierIds.Any(r2 => r2.GemeindeId == r.gemeinde_id &&
					r2.SozialleistungstraegerId == r.sozialleistungstraeger_id &&
					r2.LeistungstypId == int.Parse(r.sh_leistungstyp_id.ToString()) &&
					r2.Jahr == r.jahr &&
					r2.Neubezueger == r.b_neubezuegerrecord &&
					r2.Dossiernummer == r.dossiernummer));

				// Holds a reference, not a copy, so the caller's list and the filter source are
				// the same object.
				m_listFilteredList = dataList;
			}

			// Each branch below applies the same rule to one child type: rows whose sh_dossier_id
			// is not among the kept dossiers are removed in place, which also drops children of
			// dossiers excluded as duplicates.
			if (list is List<dossiersDossierAntragsteller>)
			{
				(list as List<dossiersDossierAntragsteller>).RemoveAll(r =>
					!m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierAntragstellerAntragsteller_albv>)
			{
				(list as List<dossiersDossierAntragstellerAntragsteller_albv>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierAntragstellerBedarf>)
			{
				(list as List<dossiersDossierAntragstellerBedarf>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierAntragstellerEinkommen>)
			{
				(list as List<dossiersDossierAntragstellerEinkommen>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierAntragstellerErwerbsituation>)
			{
				(list as List<dossiersDossierAntragstellerErwerbsituation>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierAusgabe>)
			{
				(list as List<dossiersDossierAusgabe>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierBedarf>)
			{
				(list as List<dossiersDossierBedarf>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierMassnahme>)
			{
				(list as List<dossiersDossierMassnahme>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierMonat>)
			{
				(list as List<dossiersDossierMonat>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierSh_einkommen>)
			{
				(list as List<dossiersDossierSh_einkommen>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierSh_einkommen1>)
			{
				(list as List<dossiersDossierSh_einkommen1>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierUe_person>)
			{
				(list as List<dossiersDossierUe_person>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierUe_personUe_person_albv>)
			{
				(list as List<dossiersDossierUe_personUe_person_albv>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierUe_personBedarf>)
			{
				(list as List<dossiersDossierUe_personBedarf>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierUe_personErwerbsituation>)
			{
				(list as List<dossiersDossierUe_personErwerbsituation>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierUe_personEinkommen>)
			{
				(list as List<dossiersDossierUe_personEinkommen>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}

			if (list is List<dossiersDossierHh_person>)
			{
				(list as List<dossiersDossierHh_person>).RemoveAll(
					r => !m_listFilteredList.Exists(w => w.sh_dossier_id == r.sh_dossier_id));
			}
		}

		/// <summary>
		/// Picks a placeholder value by column type: "-9" for strings, a fixed date for DateTime
		/// and -9 for every other non-null type.
		/// </summary>
		public override object SetDefaultValueForDbField(Type dataType)
		{
			// Returned unchanged when dataType is null, giving a bare object rather than a typed
			// value.
			object o = new object();
			
			if (dataType != null)
			{
				if (dataType == typeof(String))
				{
					o = "-9";
				}
				else if (dataType == typeof(DateTime))
				{
					// DateTime.Parse reads this text with the current culture's date format.
					o = DateTime.Parse("09.01.9999");
				}
				else
				{
					o = -9;
				}
			}
			
			return o;
		}

		public override bool TestVersichertennummer(string sSource)
		{
			bool bOk = false;

			// A fresh connection is given to the helper and disposed afterwards, so the check runs
			// outside the import transaction.
			using (OracleConnection con = new OracleConnection(ConnectionString))
			{
				bOk = DbHelperRepository.TestVersichertennummer(con, sSource);
			}

			return bOk;
		}


		public override string EncryptString(string sSource)
		{
			string sEncrypted = string.Empty;

			// Null, empty and values starting with "-" return string.Empty unencrypted; for
			// example the string default "-9" from SetDefaultValueForDbField becomes "".
			if (string.IsNullOrEmpty(sSource) == false && sSource.StartsWith("-") == false)
			{
				sEncrypted = AESHelper.EncryptISOSAHVNummer(sSource, m_sAESKeyPath);
			}

			return sEncrypted;
		}

		public override void SubmitSuccess(int nImportlaufId, IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			// Uses the caller's transaction, so the success mark commits together with the
			// imported data.
			IImportInfoRepository repository = new ISOSImportInfoRepository(dbConnection, dbTransaction);
			repository.SubmitSuccess(nImportlaufId);
		}
		public override void WriteLoggerHeader(string sXmlFile)
		{
			// With no logger, the header is simply not written.
			if (Logger != null)
			{
				Logger.WriteMessage("ISOS Import : Sozialhilfedossiers");
				Logger.WriteMessage("------------------------------------");
				Logger.WriteMessage("Dateiname : " + sXmlFile);
				Logger.WriteMessage("\r\n");
				Logger.WriteMessage("Fehlermeldungen und Warnungen");
				Logger.WriteMessage("------------------------------------\r\n");
			}
		}

		public override void WriteLoggerStatistics(XmlDossiers xml, IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			IImportInfoRepository repository = new ISOSImportInfoRepository(dbConnection, dbTransaction);

			// Statistics are grouped per distinct sozialleistungstraeger_id found in the file.
			var sozialleistungstraegerids = xml.dossier.Select(s => s.sozialleistungstraeger_id).Distinct();

			// Times are printed only when both have been set above DateTime.MinValue.
			if (this.StartTime > DateTime.MinValue && this.EndTime > DateTime.MinValue)
			{
				Logger.WriteMessage("Start: " + this.StartTime.ToString("dd.MM.yyyy H:mm:ss"));
				Logger.WriteMessage("Ende: " + this.EndTime.ToString("dd.MM.yyyy H:mm:ss"));
				Logger.WriteMessage("------------------------------------");
			}
			foreach (int soz_traeger_id in sozialleistungstraegerids)
			{
				Logger.WriteMessage("SOZ-ID : " + soz_traeger_id);
				Logger.WriteMessage("Aufforderung erzeugt : Ja");
				// Counts dossiers in the file for this carrier, before duplicates were excluded.
				Logger.WriteMessage(string.Format("{0} Dossiers gelesen", xml.dossier.Where(d => d.sozialleistungstraeger_id == soz_traeger_id).Count()));

				// Within one carrier's dossiers only the first distinct datenimport id and
				// standort id are used; with two different ids, e.g. 5 and 7, only 5 is counted
				// and updated.
				var soz_traeger_datenimport_id = xml.dossier.Where(d => d.sozialleistungstraeger_id == soz_traeger_id).Select(di => di.soz_traeger_datenimport_id).Distinct().First();
				var standort_id = xml.dossier.Where(d => d.sozialleistungstraeger_id == soz_traeger_id).Select(di => di.standort_id).Distinct().First();

				// The imported count is read back from the database, then written to the carrier's
				// import record.
				int nDossierCount = repository.GetDossierCountForDatenimport(soz_traeger_datenimport_id, standort_id);
				repository.UpdateSozTraegerImport(soz_traeger_datenimport_id, standort_id, nDossierCount);

				Logger.WriteMessage(string.Format("{0} Dossiers importiert", nDossierCount));
				Logger.WriteMessage("------------------------------------");
			}
		}
		// ================================================
		// private
		// ================================================
		private List<Fallbearbeitungsnummer> SelectExistingDossiers(IList<dossiersDossier> rows, IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			StringBuilder sbCommand = new StringBuilder();
			List<Fallbearbeitungsnummer> listFbnr = new List<Fallbearbeitungsnummer>();

			// With no rows, no command is built and an empty list is returned.
			if (rows.Count() == 0)
			{
				return listFbnr;
			}

			// Six "column = :column AND " fragments are appended below, then the trailing " AND "
			// is cut off.
			sbCommand.Append("SELECT gemeinde_id, sozialleistungstraeger_id, sh_leistungstyp_id, jahr, b_neubezuegerrecord, dossiernummer FROM roh_sh_dossier WHERE ");
			using (OracleCommand command = new OracleCommand())
			{
				// Casts require the caller's connection and transaction to be Oracle ones; the
				// query then sees rows written earlier in the same transaction.
				command.Connection = (OracleConnection)dbConnection;
				command.Transaction = (OracleTransaction)dbTransaction;
				command.CommandType = CommandType.Text;

				sbCommand.Append(AddParameter(command, "gemeinde_id"));
				sbCommand.Append(AddParameter(command, "sozialleistungstraeger_id"));
				sbCommand.Append(AddParameter(command, "sh_leistungstyp_id"));
				sbCommand.Append(AddParameter(command, "jahr"));
				sbCommand.Append(AddParameter(command, "b_neubezuegerrecord"));
				sbCommand.Append(AddParameter(command, "dossiernummer"));

				// Cutting at the last " AND " leaves "... dossiernummer = :dossiernummer" as the
				// end of the statement.
				command.CommandText = sbCommand.ToString().Substring(0, sbCommand.ToString().LastIndexOf(" AND "));

				// One query per incoming dossier, reusing the six parameters and changing only
				// their values.
				foreach (dossiersDossier d in rows)
				{
					// Values go through their string form into decimal to match the Decimal
					// parameter type.
					command.Parameters[":gemeinde_id"].Value = decimal.Parse(d.gemeinde_id.ToString());
					command.Parameters[":sozialleistungstraeger_id"].Value = decimal.Parse(d.sozialleistungstraeger_id.ToString());
					command.Parameters[":sh_leistungstyp_id"].Value = decimal.Parse(d.sh_leistungstyp_id.ToString());
					command.Parameters[":jahr"].Value = decimal.Parse(d.jahr.ToString());
					command.Parameters[":b_neubezuegerrecord"].Value = decimal.Parse(d.b_neubezuegerrecord.ToString());
					command.Parameters[":dossiernummer"].Value = decimal.Parse(d.dossiernummer.ToString());

					using (OracleDataReader reader = command.ExecuteReader())
					{
						// Only the first matching row is read, so each incoming dossier adds at
						// most one key even if the table holds duplicates.
						if (reader.Read())
						{
							listFbnr.Add(new Fallbearbeitungsnummer()
							{
								GemeindeId = int.Parse(reader["gemeinde_id"].ToString()),
								SozialleistungstraegerId = int.Parse(reader["sozialleistungstraeger_id"].ToString()),
								LeistungstypId = int.Parse(reader["sh_leistungstyp_id"].ToString()),
								Jahr = int.Parse(reader["jahr"].ToString()),
								Neubezueger = int.Parse(reader["b_neubezuegerrecord"].ToString()),
								Dossiernummer = int.Parse(reader["dossiernummer"].ToString())
							});
						}
					}
				}
			}

			return listFbnr;
		}

		/// <summary>
		/// Baut Insert-Teil der Merge-Anweisung
		/// </summary>
		private string BuildInsertMergePartStatement(DataTable dt, OracleCommand command)
		{
			StringBuilder sbCols = new StringBuilder();
			StringBuilder sbVals = new StringBuilder();
			string sParam = string.Empty;

			// Every column is both listed in the INSERT and bound as one parameter holding that
			// whole column's values.
			foreach (DataColumn dc in dt.Columns)
			{
				sParam = ":" + dc.ColumnName;

				// Parameter generieren
				OracleParameter parameter = new OracleParameter();
				parameter.ParameterName = sParam;
				parameter.OracleDbType = OracleImport.GetOracleDbType(dc.DataType);
				parameter.Value = OracleImport.ConvertArray(dt, dc.DataType, dc.ColumnName);

				// SQL-String erzeugen
				sbCols.Append(dc.ColumnName);
				sbCols.Append(",");
				sbVals.Append(":");
				sbVals.Append(dc.ColumnName);
				sbVals.Append(",");

				// Parameter zum OracleCommand hinzu
				command.Parameters.Add(parameter);
			}

			// das letzte , weg
			sbCols.Remove(sbCols.Length - 1, 1);
			// Drops the trailing comma, e.g. "a,b," becomes "a,b".
			sbVals.Remove(sbVals.Length - 1, 1);
			// For columns a and b the result is " INSERT (a,b) VALUES (:a,:b) ".
			return string.Format(m_sInsertMergePartCommandTemplate, sbCols, sbVals);
		}

		/// <summary>
		/// Baut Insert mit Select für untegeordnete Tabellen
		/// </summary>
		private string BuildInsertWithConditionPartStatement(DataTable dt, OracleCommand command)
		{
			StringBuilder sbCols = new StringBuilder();
			StringBuilder sbVals = new StringBuilder();

			string sParam = string.Empty;

			// Same column and parameter handling as the merge variant, with the table name taken
			// from dt.TableName.
			foreach (DataColumn dc in dt.Columns)
			{
				sParam = ":" + dc.ColumnName;

				// Parameter generieren
				OracleParameter parameter = new OracleParameter();
				parameter.ParameterName = sParam;
				parameter.OracleDbType = OracleImport.GetOracleDbType(dc.DataType);
				parameter.Value = OracleImport.ConvertArray(dt, dc.DataType, dc.ColumnName);

				// SQL-String erzeugen
				sbCols.Append(dc.ColumnName);
				sbCols.Append(",");
				sbVals.Append(":");
				sbVals.Append(dc.ColumnName);
				sbVals.Append(",");

				// Parameter zum OracleCommand hinzu
				command.Parameters.Add(parameter);
			}

			// das letzte , weg
			sbCols.Remove(sbCols.Length - 1, 1);
			sbVals.Remove(sbVals.Length - 1, 1);
			// For table roh_x with columns a and b the result is " INSERT INTO roh_x (a,b) SELECT
			// :a,:b ".
			return string.Format(m_sInsertWithSelectCommandTemplate, dt.TableName, sbCols, sbVals);
		}

		/// <summary>
		/// Deletes the dossiers in dt by their six key values from three tables in turn, all inside
		/// the caller's transaction.
		/// </summary>
		private void DeleteShDossier(DataTable dt, IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			StringBuilder sbDossier = new StringBuilder();

			sbDossier.Append("DELETE roh_sh_dossier WHERE ");
			using (OracleCommand command = new OracleCommand())
			{
				command.Connection = (OracleConnection)dbConnection;
				command.Transaction = (OracleTransaction)dbTransaction;
				command.CommandType = CommandType.Text;

				// The WHERE builder also sets ArrayBindCount, so each ExecuteNonQuery runs the
				// delete once per row of dt.
				sbDossier.Append(BuildFbnrWhereClause(dt, command));
				command.CommandText = sbDossier.ToString();
				
				command.ExecuteNonQuery();

				// Only the table name changes; the bound parameter arrays stay attached, so the
				// same keys are deleted from sh_dossier.
				command.CommandText = command.CommandText.Replace("roh_sh_dossier", "sh_dossier");
				command.ExecuteNonQuery();

				// Relies on the previous replace having produced "sh_dossier"; the key column
				// names contain no "sh_dossier", so only the table name changes.
				command.CommandText = command.CommandText.Replace("sh_dossier", "sec_sh_dossier");
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Builds "gemeinde_id = :gemeinde_id AND ... AND dossiernummer = :dossiernummer" and binds
		/// one decimal array per key column.
		/// </summary>
		private string BuildFbnrWhereClause(DataTable dt, OracleCommand command)
		{
			StringBuilder sbWhereClause = new StringBuilder();
			
			string sParam = string.Empty;

			foreach (string sColName in m_sFbnrColumns)
			{
				sParam = ":" + sColName;

				OracleParameter parameter = new OracleParameter();
				parameter.OracleDbType = OracleDbType.Decimal;
				// Field<decimal> requires each key column in dt to hold decimal values; any other
				// column type throws here.
				decimal[] d = dt.AsEnumerable().Select(r => r.Field<decimal>(sColName)).ToArray();
				parameter.ParameterName = sParam;
				parameter.Value = d;
				// Set to the row count on every pass; all six arrays come from the same table, so
				// the count agrees, e.g. 3 rows run the statement 3 times with the i-th value of
				// each array.
				command.ArrayBindCount = d.Count();
				command.Parameters.Add(parameter);

				sbWhereClause.Append(sColName);
				sbWhereClause.Append(" = ");
				sbWhereClause.Append(sParam);
				sbWhereClause.Append(" AND ");
			}

			return sbWhereClause.ToString().Substring(0, sbWhereClause.ToString().LastIndexOf(" AND "));
		}

		/// <summary>
		/// Like BuildFbnrWhereClause, but first joins the child table to roh_sh_dossier on
		/// sh_dossier_id and qualifies each key column with roh_sh_dossier.
		/// </summary>
		private string BuildCascadeWhereClause(DataTable dtDossier, DataTable dtCascade, OracleCommand command)
		{
			StringBuilder sbWhereClause = new StringBuilder();
			string sParam = string.Empty;
			string sColumn = "{0}.{1}";

			// For child table roh_x this starts "roh_sh_dossier.sh_dossier_id =
			// roh_x.sh_dossier_id AND ".
			sbWhereClause.Append("roh_sh_dossier.sh_dossier_id = " + dtCascade.TableName + ".sh_dossier_id AND ");

			foreach (string sColName in m_sFbnrColumns)
			{
				sParam = ":" + sColName;

				OracleParameter parameter = new OracleParameter();
				parameter.OracleDbType = OracleDbType.Decimal;
				decimal[] d = dtDossier.AsEnumerable().Select(r => r.Field<decimal>(sColName)).ToArray();
				parameter.ParameterName = sParam;
				parameter.Value = d;
				command.ArrayBindCount = d.Count();
				command.Parameters.Add(parameter);

				sbWhereClause.Append(string.Format(sColumn, "roh_sh_dossier", sColName));
				sbWhereClause.Append(" = ");
				sbWhereClause.Append(sParam);
				sbWhereClause.Append(" AND ");
			}

			return sbWhereClause.ToString().Substring(0, sbWhereClause.ToString().LastIndexOf(" AND "));
		}

		/// <summary>
		/// Adds one array-bound Decimal parameter and returns its "column = :column AND " fragment;
		/// the caller must strip the final " AND ".
		/// </summary>
		private string AddParameter(OracleCommand command, string sColName, decimal[] arrValue)
		{
			StringBuilder sbClause = new StringBuilder();

			OracleParameter parameter = new OracleParameter();
			parameter.OracleDbType = OracleDbType.Decimal;
			parameter.ParameterName = ":" + sColName;
			parameter.Value = arrValue;
			// Sets the command to run once per array element, so every array-bound parameter on
			// this command needs the same length.
			command.ArrayBindCount = arrValue.Count();
			command.Parameters.Add(parameter);
			sbClause.Append(sColName);
			sbClause.Append(" = ");
			sbClause.Append(parameter.ParameterName);
			sbClause.Append(" AND ");

			return sbClause.ToString();
		}

		/// <summary>
		/// Adds a Decimal parameter without a value; SelectExistingDossiers assigns the value
		/// before each execution.
		/// </summary>
		private string AddParameter(OracleCommand command, string sColName)
		{
			StringBuilder sbClause = new StringBuilder();

			OracleParameter parameter = new OracleParameter();
			parameter.OracleDbType = OracleDbType.Decimal;
			parameter.ParameterName = ":" + sColName;
			command.Parameters.Add(parameter);
			sbClause.Append(sColName);
			sbClause.Append(" = ");
			sbClause.Append(parameter.ParameterName);
			sbClause.Append(" AND ");

			return sbClause.ToString();
		}
	}

	/// <summary>
	/// Holds the six key values of one dossier as ints, matching m_sFbnrColumns; Exclude compares
	/// these field by field against incoming dossiers.
	/// </summary>
	public class Fallbearbeitungsnummer
	{
		#region Members
		private int m_nGemeindeId;
		private int m_nSozialleistungstraegerId;
		private int m_nLeistungstypId;
		private int m_nErhebungsjahrId;
		private int m_nNeubezueger;
		private int m_nDossiernummer;
		#endregion

		#region Properties

		public int GemeindeId
		{
			get { return m_nGemeindeId; }
			set { m_nGemeindeId = value; }
		}

		public int SozialleistungstraegerId
		{
			get { return m_nSozialleistungstraegerId; }
			set { m_nSozialleistungstraegerId = value; }
		}

		public int LeistungstypId
		{
			get { return m_nLeistungstypId; }
			set { m_nLeistungstypId = value; }
		}

		public int Jahr
		{
			// Jahr reads and writes the m_nErhebungsjahrId field; no separate year field exists.
			get { return m_nErhebungsjahrId; }
			set { m_nErhebungsjahrId = value; }
		}

		public int Neubezueger
		{
			get { return m_nNeubezueger; }
			set { m_nNeubezueger = value; }
		}

		public int Dossiernummer
		{
			get { return m_nDossiernummer; }
			set { m_nDossiernummer = value; }
		}
		#endregion

		#region Constructor
		public Fallbearbeitungsnummer()
		{ }
		#endregion


	}

}
