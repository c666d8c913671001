/*
 * Writes and reads the bookkeeping rows of an import run: import_laeufe,
 * soz_leistungstraeger_lieferung, its registration and datenimport tables, and the raw dossier
 * tables. Every command is built by CreateCommand on the Connection and Transaction held in the
 * properties, so all work commits or rolls back with the caller's transaction. Insert methods draw
 * a new key from the NEXT_ID sequence and write it into the passed record before inserting, so the
 * caller can read the new id afterwards. Methods built on Execute report errors as false; queries
 * and SubmitSuccess let exceptions through.
 */
using System;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using SolleFen.ImportModel;
using SolleFen.Interfaces;

namespace SolleFen.Repository
{
	/// <summary>
	/// Importinformationen (Importlauf, Lieferung, Registrierung, Datenimport) eines ISOS-Imports,
	/// geschrieben und gelesen auf der Verbindung und in der Transaktion des Imports
	/// </summary>
	public class ISOSImportInfoRepository : IImportInfoRepository
	{
		/// <summary> Rohdatentabellen, die mit einem Dossier über sh_dossier_id verbunden sind </summary>
		private static readonly string[] m_sRohdatenKindTabellen = new string[]
		{
			"roh_antragsteller", "roh_antragsteller_albv", "roh_antragsteller_bedarf", "roh_antragsteller_einkommen",
			"roh_antragsteller_erwerbsit", "roh_sh_ausgabe", "roh_sh_bedarf", "roh_sh_massnahme", "roh_sh_merkmal",
			"roh_sh_auszahlung_monat", "roh_sh_zusatzeinkommen", "roh_sh_wbsl_einkommen", "roh_ue_person",
			"roh_ue_person_albv", "roh_ue_person_bedarf", "roh_ue_person_erwerbsit", "roh_ue_person_einkommen", "roh_hh_person"
		};

		/// <summary>
		/// Nothing here opens, commits or disposes the connection or transaction. The caller keeps
		/// them open while the repository is used and ends the transaction itself.
		/// </summary>
		public ISOSImportInfoRepository(IDbConnection dbConnection, IDbTransaction dbTransaction)
		{
			Connection = dbConnection;
			Transaction = dbTransaction;
		}

		/// <summary>
		/// Both properties can be set, so the repository can be moved to a new transaction;
		/// commands created after that use the new one.
		/// </summary>
		public IDbConnection Connection { get; set; }
		public IDbTransaction Transaction { get; set; }

		public bool InsertImportlauf(Importlauf rec)
		{
			// The id is drawn from the sequence before the INSERT and stays in rec even when the
			// insert fails and false is returned.
			rec.ImportlaufId = GetNextId();
			// The date comes from the local clock at this point and replaces any date the caller
			// put in rec.
			rec.ImportDatum = DateTime.Now;
			return Execute("INSERT INTO import_laeufe (importlauf_id, user_id, import_file, import_datum) VALUES (:importlauf_id, :user_id, :import_file, :import_datum)",
				new OracleParameter(":importlauf_id", rec.ImportlaufId),
				new OracleParameter(":user_id", rec.UserId),
				new OracleParameter(":import_file", rec.ImportFile),
				new OracleParameter(":import_datum", rec.ImportDatum));
		}

		public bool DeleteImportlauf(int importlauf_id)
		{
			// True only means no exception was raised. Deleting an id that does not exist also
			// returns true, because the number of affected rows is not checked.
			return Execute("DELETE FROM import_laeufe WHERE importlauf_id = :importlauf_id", new OracleParameter(":importlauf_id", importlauf_id));
		}

		public bool InsertSozTraegerLieferung(SozTraegerLieferung rec)
		{
			// The new id must be in rec before the call, because LieferungParameters reads
			// SozTraegerLieferungId for :soz_traeger_lieferung_id.
			rec.SozTraegerLieferungId = GetNextId();
			return Execute("INSERT INTO soz_leistungstraeger_lieferung (soz_traeger_lieferung_id, standort_id, sozialleistungstraeger_id, kanton_id, importlauf_id, lieferstatus_id, jahr,"
				+ " in_arbeit_user_id, in_arbeit_datum, datum_erster_import, datum_letzter_import, datum_lieferfrist)"
				+ " VALUES (:soz_traeger_lieferung_id, :standort_id, :sozialleistungstraeger_id, :kanton_id, :importlauf_id, :lieferstatus_id, :jahr,"
				+ " :in_arbeit_user_id, :in_arbeit_datum, :datum_erster_import, :datum_letzter_import, :datum_lieferfrist)",
				LieferungParameters(rec));
		}

		public bool UpdateSozTraegerLieferung(SozTraegerLieferung rec)
		{
			// Every column except the key is overwritten from rec, and the row is matched by
			// SozTraegerLieferungId. The insert's parameter array is reused because every bind
			// variable of this text also appears there.
			return Execute("UPDATE soz_leistungstraeger_lieferung SET standort_id = :standort_id, sozialleistungstraeger_id = :sozialleistungstraeger_id, kanton_id = :kanton_id,"
				+ " importlauf_id = :importlauf_id, lieferstatus_id = :lieferstatus_id, jahr = :jahr, in_arbeit_user_id = :in_arbeit_user_id, in_arbeit_datum = :in_arbeit_datum,"
				+ " datum_erster_import = :datum_erster_import, datum_letzter_import = :datum_letzter_import, datum_lieferfrist = :datum_lieferfrist"
				+ " WHERE soz_traeger_lieferung_id = :soz_traeger_lieferung_id",
				LieferungParameters(rec));
		}

		public bool UpdateSozTraegerImport(int nDatenimport_id, int nStandortId, int nAnzahlImport)
		{
			// Only anzahl_dossiers_importiert changes. A datenimport_id that belongs to another
			// standort_id updates nothing, and the method still returns true.
			return Execute("UPDATE soz_leistungstraeger_datenimport SET anzahl_dossiers_importiert = :anzahl WHERE datenimport_id = :datenimport_id AND standort_id = :standort_id",
				new OracleParameter(":anzahl", nAnzahlImport),
				new OracleParameter(":datenimport_id", nDatenimport_id),
				new OracleParameter(":standort_id", nStandortId));
		}

		public bool DeleteSozTraegerLieferung(int lieferung_id)
		{
			return Execute("DELETE FROM soz_leistungstraeger_lieferung WHERE soz_traeger_lieferung_id = :lieferung_id", new OracleParameter(":lieferung_id", lieferung_id));
		}

		public bool DeleteSozTraegerLieferung(int soz_traeger_id, int standort_id, int jahr)
		{
			// Removes every delivery row of that carrier, location and year, not only one row of
			// the current run.
			return Execute("DELETE FROM soz_leistungstraeger_lieferung WHERE sozialleistungstraeger_id = :soz_traeger_id AND standort_id = :standort_id AND jahr = :jahr",
				new OracleParameter(":soz_traeger_id", soz_traeger_id),
				new OracleParameter(":standort_id", standort_id),
				new OracleParameter(":jahr", jahr));
		}

		public bool InsertSozTraegerRegistration(SozTraegerRegistration rec)
		{
			rec.RegistrationId = GetNextId();
			return Execute("INSERT INTO soz_leistungstraeger_registration (registration_id, lieferung_id, standort_id, sozialleistungstraeger_id, datei, registrations_datum,"
				+ " export_format, anzahl_dossiers, anzahl_fehler, anzahl_anfangszustand, anzahl_stichtagszustand)"
				+ " VALUES (:registration_id, :lieferung_id, :standort_id, :sozialleistungstraeger_id, :datei, :registrations_datum,"
				+ " :export_format, :anzahl_dossiers, :anzahl_fehler, :anzahl_anfangszustand, :anzahl_stichtagszustand)",
				new OracleParameter(":registration_id", rec.RegistrationId),
				new OracleParameter(":lieferung_id", rec.LieferungId),
				new OracleParameter(":standort_id", rec.StandortId),
				new OracleParameter(":sozialleistungstraeger_id", rec.SozialleistungstraegerId),
				new OracleParameter(":datei", rec.Datei),
				new OracleParameter(":registrations_datum", rec.RegistrationsDatum),
				new OracleParameter(":export_format", rec.ExportFormat),
				new OracleParameter(":anzahl_dossiers", rec.AnzahlDossiers),
				new OracleParameter(":anzahl_fehler", rec.AnzahlFehler),
				new OracleParameter(":anzahl_anfangszustand", rec.AnzahlAnfangszustand),
				new OracleParameter(":anzahl_stichtagszustand", rec.AnzahlStichtagszustand));
		}

		public bool DeleteSozTraegerRegistration(int registration_id)
		{
			return Execute("DELETE FROM soz_leistungstraeger_registration WHERE registration_id = :registration_id", new OracleParameter(":registration_id", registration_id));
		}

		public bool InsertSozTraegerDatenimport(SozTraegerDatenimport rec)
		{
			// The read and imported counts are stored as rec holds them; UpdateSozTraegerImport
			// can later overwrite only the imported count.
			rec.DatenImportId = GetNextId();
			return Execute("INSERT INTO soz_leistungstraeger_datenimport (datenimport_id, lieferung_id, registration_id, standort_id, importlauf_id, aufbereitungsphase_id,"
				+ " import_datei, log_datei, anzahl_dossiers_gelesen, anzahl_dossiers_importiert, ffs_id, ffs_version, export_id, sedex_id, feedback_sprache,"
				+ " erhebungsjahr, export_datum, ist_prod, voll_lieferung, total_dossiers, total_anfangszustaende, total_stichtagszustaende)"
				+ " VALUES (:datenimport_id, :lieferung_id, :registration_id, :standort_id, :importlauf_id, :aufbereitungsphase_id,"
				+ " :import_datei, :log_datei, :anzahl_dossiers_gelesen, :anzahl_dossiers_importiert, :ffs_id, :ffs_version, :export_id, :sedex_id, :feedback_sprache,"
				+ " :erhebungsjahr, :export_datum, :ist_prod, :voll_lieferung, :total_dossiers, :total_anfangszustaende, :total_stichtagszustaende)",
				new OracleParameter(":datenimport_id", rec.DatenImportId),
				new OracleParameter(":lieferung_id", rec.LieferungId),
				new OracleParameter(":registration_id", rec.RegistrationId),
				new OracleParameter(":standort_id", rec.StandortId),
				new OracleParameter(":importlauf_id", rec.ImportlaufId),
				new OracleParameter(":aufbereitungsphase_id", rec.AufbereitungsphaseId),
				new OracleParameter(":import_datei", rec.ImportDatei),
				new OracleParameter(":log_datei", rec.LogDatei),
				new OracleParameter(":anzahl_dossiers_gelesen", rec.AnzahlDossiersGelesen),
				new OracleParameter(":anzahl_dossiers_importiert", rec.AnzahlDossiersImportiert),
				new OracleParameter(":ffs_id", rec.FFSId),
				new OracleParameter(":ffs_version", rec.FFSVersion),
				new OracleParameter(":export_id", rec.ExportId),
				new OracleParameter(":sedex_id", rec.SedexId),
				new OracleParameter(":feedback_sprache", rec.FeedbackSprache),
				new OracleParameter(":erhebungsjahr", rec.Erhebungsjahr),
				new OracleParameter(":export_datum", rec.ExportDatum),
				new OracleParameter(":ist_prod", rec.IstProd),
				new OracleParameter(":voll_lieferung", rec.VollLieferung),
				new OracleParameter(":total_dossiers", rec.TotalDossiers),
				new OracleParameter(":total_anfangszustaende", rec.TotalAnfangszustaende),
				new OracleParameter(":total_stichtagszustaende", rec.TotalStichtagszustaende));
		}

		public bool DeleteSozTraegerDatenimport(int datenimport_id)
		{
			return Execute("DELETE FROM soz_leistungstraeger_datenimport WHERE datenimport_id = :datenimport_id", new OracleParameter(":datenimport_id", datenimport_id));
		}

		/// <summary>
		/// Löscht die Rohdaten-Dossiers des Datenimports mit ihren Rohdaten-Kindzeilen
		/// </summary>
		public bool DeleteRohdatenDossiers(int datenimport_id)
		{
			// With &= every child DELETE still runs after one fails, and bOk ends false if any of
			// them failed.
			bool bOk = true;
			foreach (string sTableName in m_sRohdatenKindTabellen)
			{
				// The child tables are emptied first because each DELETE finds its rows through
				// the subquery on roh_sh_dossier. Deleting the dossiers first would leave the
				// subquery with nothing to match.
				bOk &= Execute("DELETE FROM " + sTableName + " WHERE sh_dossier_id IN (SELECT sh_dossier_id FROM roh_sh_dossier WHERE soz_traeger_datenimport_id = :datenimport_id)",
					new OracleParameter(":datenimport_id", datenimport_id));
			}
			// The && skips the dossier DELETE when any child delete failed, so the dossiers remain
			// and the method returns false.
			return bOk && Execute("DELETE FROM roh_sh_dossier WHERE soz_traeger_datenimport_id = :datenimport_id", new OracleParameter(":datenimport_id", datenimport_id));
		}

		public int GetDossierCountForDatenimport(int datenimport_id, int standort_id)
		{
			// COUNT(*) always returns one row, so Convert.ToInt32 receives a number, which is 0
			// when no dossier matches.
			return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM roh_sh_dossier WHERE soz_traeger_datenimport_id = :datenimport_id AND standort_id = :standort_id",
				new OracleParameter(":datenimport_id", datenimport_id),
				new OracleParameter(":standort_id", standort_id)));
		}

		public int GetActiveFlagFromSozialleistungstraeger(int soz_traeger_id, ref bool bExists)
		{
			// No matching row makes ExecuteScalar return null; bExists then becomes false and 0 is
			// returned.
			object o = ExecuteScalar("SELECT b_aktiv FROM sozialleistungstraeger WHERE sozialleistungstraeger_id = :soz_traeger_id", new OracleParameter(":soz_traeger_id", soz_traeger_id));
			bExists = o != null;
			return bExists ? Convert.ToInt32(o) : 0;
		}

		public int GetKantonIdFromSozialleistungstraeger(int soz_traeger_id)
		{
			// Delegates to DbHelperRepository, which reads through Transaction and its connection
			// and returns -1 for an unknown carrier.
			return DbHelperRepository.GetKantonIdFromSozialleistungstraeger(Transaction, soz_traeger_id);
		}

		public int GetStandortIdFromKantonId(int kanton_id)
		{
			// ExecuteScalar returns the first column of the first row, so with several matching
			// standort rows one of them is used. No row, or a NULL value, gives -1.
			return ToIdOrMinusOne(ExecuteScalar("SELECT standort_id FROM standort WHERE kanton_id = :kanton_id", new OracleParameter(":kanton_id", kanton_id)));
		}

		public int GetDossierCountForSozTraegerLieferung(int soz_traeger_lieferung_id)
		{
			return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM roh_sh_dossier WHERE soz_traeger_lieferung_id = :lieferung_id", new OracleParameter(":lieferung_id", soz_traeger_lieferung_id)));
		}

		/// <summary> Tag und Monat der Lieferfrist des Kantons, z.B. "31.03." </summary>
		public string GetDefaultLieferFrist(int kanton_id)
		{
			// No row gives null. The text is returned as stored and is not parsed into a date
			// here.
			object o = ExecuteScalar("SELECT tag_monat FROM kanton_lieferfrist WHERE kanton_id = :kanton_id", new OracleParameter(":kanton_id", kanton_id));
			return o == null ? null : o.ToString();
		}

		public bool HasImportPrivilege(int user_id)
		{
			object o = ExecuteScalar("SELECT b_import_privileg FROM benutzer WHERE user_id = :user_id", new OracleParameter(":user_id", user_id));
			// Only a stored 1 grants the privilege; an unknown user, 0 or any other number gives
			// false.
			return o != null && Convert.ToInt32(o) == 1;
		}

		/// <summary>
		/// Nicht möglich, sobald eine Lieferung des Trägers, Standorts und Jahres über die Erhebung
		/// hinaus ist
		/// </summary>
		public bool CanDoImport(int soz_traeger_id, int standort_id, int jahr)
		{
			// Counts deliveries whose status id is above Erhebung (1). If the only delivery is
			// still in status 1, or none exists, the count is 0 and the import is allowed.
			return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM soz_leistungstraeger_lieferung WHERE sozialleistungstraeger_id = :soz_traeger_id"
				+ " AND standort_id = :standort_id AND jahr = :jahr AND lieferstatus_id > :lieferstatus_id",
				new OracleParameter(":soz_traeger_id", soz_traeger_id),
				new OracleParameter(":standort_id", standort_id),
				new OracleParameter(":jahr", jahr),
				new OracleParameter(":lieferstatus_id", (int)eLieferstatus.Erhebung))) == 0;
		}

		public int GetStandortId(int user_id)
		{
			// Gives -1 when the user is unknown or has no location.
			return ToIdOrMinusOne(ExecuteScalar("SELECT standort_id FROM benutzer WHERE user_id = :user_id", new OracleParameter(":user_id", user_id)));
		}

		public SozTraegerLieferung FindSozTraegerLieferung(int soz_traeger_id, int jahr)
		{
			// Matches on carrier and year only, not on location. If several rows match, only the
			// first one read is returned.
			using (OracleCommand command = CreateCommand("SELECT * FROM soz_leistungstraeger_lieferung WHERE sozialleistungstraeger_id = :soz_traeger_id AND jahr = :jahr",
				new OracleParameter(":soz_traeger_id", soz_traeger_id),
				new OracleParameter(":jahr", jahr)))
			{
				using (OracleDataReader reader = command.ExecuteReader())
				{
					// null means the carrier has no delivery for that year yet.
					if (!reader.Read())
					{
						return null;
					}

					SozTraegerLieferung li = new SozTraegerLieferung();
					// Each of these twelve columns must hold a value, because Convert throws
					// InvalidCastException on DBNull.
					li.SozTraegerLieferungId = Convert.ToInt32(reader["soz_traeger_lieferung_id"]);
					li.StandortId = Convert.ToInt32(reader["standort_id"]);
					li.SozialleistungstraegerId = Convert.ToInt32(reader["sozialleistungstraeger_id"]);
					li.KantonId = Convert.ToInt32(reader["kanton_id"]);
					li.ImportlaufId = Convert.ToInt32(reader["importlauf_id"]);
					li.LieferStatusId = Convert.ToInt32(reader["lieferstatus_id"]);
					li.Jahr = Convert.ToInt32(reader["jahr"]);
					li.InArbeitUserId = Convert.ToInt32(reader["in_arbeit_user_id"]);
					li.InArbeitDatum = Convert.ToDateTime(reader["in_arbeit_datum"]);
					li.DatumErsterImport = Convert.ToDateTime(reader["datum_erster_import"]);
					li.DatumLetzterImport = Convert.ToDateTime(reader["datum_letzter_import"]);
					li.DatumLieferfrist = Convert.ToDateTime(reader["datum_lieferfrist"]);
					return li;
				}
			}
		}

		/// <summary>
		/// Übernimmt die Rohdaten-Dossiers des Importlaufs nach sh_dossier; die Rohdaten bleiben
		/// </summary>
		public void SubmitSuccess(int nImportlaufId)
		{
			// SELECT * requires sh_dossier to have the same columns in the same order as
			// roh_sh_dossier. The statement copies the dossiers of every data import of the run,
			// and unlike Execute, an error is thrown to the caller.
			using (OracleCommand command = CreateCommand("INSERT INTO sh_dossier SELECT * FROM roh_sh_dossier WHERE soz_traeger_datenimport_id IN"
				+ " (SELECT datenimport_id FROM soz_leistungstraeger_datenimport WHERE importlauf_id = :importlauf_id)",
				new OracleParameter(":importlauf_id", nImportlaufId)))
			{
				command.ExecuteNonQuery();
			}
		}

		// ================================================
		// private
		// ================================================
		private OracleCommand CreateCommand(string sSql, params OracleParameter[] parameters)
		{
			// Every command of the class is created here, so each one uses the Connection and
			// Transaction current at that moment. The casts require Oracle objects.
			OracleCommand command = new OracleCommand(sSql, (OracleConnection)Connection);
			command.Transaction = (OracleTransaction)Transaction;
			command.Parameters.AddRange(parameters);
			return command;
		}

		/// <summary> false statt einer Exception, wenn die Anweisung nicht gelingt </summary>
		private bool Execute(string sSql, params OracleParameter[] parameters)
		{
			using (OracleCommand command = CreateCommand(sSql, parameters))
			{
				try
				{
					command.ExecuteNonQuery();
					return true;
				}
				catch (Exception)
				{
					// The exception itself is not kept; callers see only false.
					return false;
				}
			}
		}

		private object ExecuteScalar(string sSql, params OracleParameter[] parameters)
		{
			using (OracleCommand command = CreateCommand(sSql, parameters))
			{
				// Returns null when no row matches and DBNull.Value when the column is NULL;
				// callers test for these cases.
				return command.ExecuteScalar();
			}
		}

		private int GetNextId()
		{
			// All four insert methods draw their keys from this one sequence, so ids never repeat
			// across import_laeufe, lieferung, registration and datenimport rows.
			return Convert.ToInt32(ExecuteScalar("SELECT NEXT_ID.NEXTVAL FROM DUAL"));
		}

		private static int ToIdOrMinusOne(object o)
		{
			// Both a missing row (null) and a NULL column (DBNull) give -1. For example, a user
			// row without standort_id gives -1.
			return o == null || o is DBNull ? -1 : Convert.ToInt32(o);
		}

		private static OracleParameter[] LieferungParameters(SozTraegerLieferung rec)
		{
			// These names must match the bind variables in both the INSERT and the UPDATE text,
			// because both statements share this array.
			return new OracleParameter[]
			{
				new OracleParameter(":soz_traeger_lieferung_id", rec.SozTraegerLieferungId),
				new OracleParameter(":standort_id", rec.StandortId),
				new OracleParameter(":sozialleistungstraeger_id", rec.SozialleistungstraegerId),
				new OracleParameter(":kanton_id", rec.KantonId),
				new OracleParameter(":importlauf_id", rec.ImportlaufId),
				new OracleParameter(":lieferstatus_id", rec.LieferStatusId),
				new OracleParameter(":jahr", rec.Jahr),
				new OracleParameter(":in_arbeit_user_id", rec.InArbeitUserId),
				new OracleParameter(":in_arbeit_datum", rec.InArbeitDatum),
				new OracleParameter(":datum_erster_import", rec.DatumErsterImport),
				new OracleParameter(":datum_letzter_import", rec.DatumLetzterImport),
				new OracleParameter(":datum_lieferfrist", rec.DatumLieferfrist)
			};
		}
	}
}
