using System;
using System.Data;
using System.Linq;
using Oracle.ManagedDataAccess.Client;

namespace SolleFen.Repository
{
	/// <summary>
	/// Hilfsabfragen, die mehrere Importe brauchen
	/// </summary>
	public static class DbHelperRepository
	{
		/// <summary>
		/// Prüft eine Sozialversicherungsnummer (13 Ziffern, beginnt mit 756, Punkte erlaubt) mit
		/// der Prüfziffer nach EAN-13. Die Prüfung braucht die Verbindung nicht.
		/// </summary>
		public static bool TestVersichertennummer(OracleConnection con, string sVersichertennummer)
		{
			if (string.IsNullOrEmpty(sVersichertennummer))
			{
				return false;
			}

			string sNummer = sVersichertennummer.Replace(".", "");
			if (sNummer.Length != 13 || !sNummer.StartsWith("756") || !sNummer.All(char.IsDigit))
			{
				return false;
			}

			// Gewichte 1, 3, 1, 3, ... von links über die ersten zwölf Ziffern
			int nSumme = 0;
			for (int i = 0; i < 12; i++)
			{
				nSumme += (sNummer[i] - '0') * (i % 2 == 0 ? 1 : 3);
			}
			return (10 - nSumme % 10) % 10 == sNummer[12] - '0';
		}

		/// <summary>
		/// Kanton des Sozialleistungsträgers, gelesen in der Transaktion des Aufrufers; -1 wenn
		/// der Träger unbekannt ist
		/// </summary>
		public static int GetKantonIdFromSozialleistungstraeger(IDbTransaction dbTransaction, int soz_traeger_id)
		{
			using (OracleCommand command = new OracleCommand("SELECT kanton_id FROM sozialleistungstraeger WHERE sozialleistungstraeger_id = :soz_traeger_id", (OracleConnection)dbTransaction.Connection))
			{
				command.Transaction = (OracleTransaction)dbTransaction;
				command.Parameters.Add(new OracleParameter(":soz_traeger_id", soz_traeger_id));
				object o = command.ExecuteScalar();
				return o == null ? -1 : Convert.ToInt32(o);
			}
		}
	}
}
