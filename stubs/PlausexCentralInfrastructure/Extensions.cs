// Stand-in for the extension methods of PlausexCentralInfrastructure, an outside library that
// cannot be had here: only the five the project calls, written from their callers.
using System;
using System.Globalization;
using System.Linq;

namespace PlausexCentralInfrastructure.Extensions
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Datum eines XML-Attributs (z.B. "2024-07-01") als kurzes Datum der aktuellen Kultur;
        /// null oder leer bleibt wie es ist.
        /// </summary>
        public static string ConvertDORVINIXDateToDateString(this string sDate)
        {
            if (string.IsNullOrEmpty(sDate))
            {
                return sDate;
            }
            return DateTime.Parse(sDate, CultureInfo.InvariantCulture).ToShortDateString();
        }

        /// <summary> Erhebungsjahr mit oder ohne Zeitzone ("2024", "2024+01:00") als Zahl </summary>
        public static int YearWithLocalTimeToInt(this string sYear)
        {
            return int.Parse(new string(sYear.Trim().TakeWhile(char.IsDigit).ToArray()));
        }

        /// <summary> null für leeren oder nicht numerischen Text </summary>
        public static int? ConvertToNullableInt(this string sValue)
        {
            int nValue;
            if (int.TryParse(sValue, out nValue))
            {
                return nValue;
            }
            return null;
        }

        /// <summary> "True" -> 1, "False" -> 0 </summary>
        public static int BooleanToInt(this string sValue)
        {
            return bool.Parse(sValue) ? 1 : 0;
        }

        /// <summary>
        /// Datum aus Tag-Monat ("15.03.") und Jahr ("2020"); fehlt eines davon, das Datum selbst.
        /// </summary>
        public static DateTime TagMonatJahrToDate(this DateTime date, string sTagMonat, string sJahr)
        {
            if (string.IsNullOrEmpty(sTagMonat) || string.IsNullOrEmpty(sJahr))
            {
                return date;
            }
            return DateTime.ParseExact(sTagMonat.TrimEnd('.') + "." + sJahr, "d.M.yyyy", CultureInfo.InvariantCulture);
        }
    }
}
