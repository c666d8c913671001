using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SolleFen.ImportBehavior
{
	/// <summary>
	/// Verschlüsselung der AHV-Nummern mit AES
	/// </summary>
	public static class AESHelper
	{
		/// <summary>
		/// Verschlüsselt mit dem AES-Schlüssel (Base64, 16, 24 oder 32 Bytes) aus der Datei
		/// sKeyPath. Der Initialisierungsvektor ist fest, damit derselbe Wert immer denselben Text
		/// ergibt: spätere Abfragen vergleichen verschlüsselte Werte.
		/// </summary>
		public static string EncryptISOSAHVNummer(string sValue, string sKeyPath)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Convert.FromBase64String(File.ReadAllText(sKeyPath).Trim());
				byte[] encrypted = aes.EncryptCbc(Encoding.UTF8.GetBytes(sValue), new byte[16]);
				return Convert.ToBase64String(encrypted);
			}
		}
	}
}
