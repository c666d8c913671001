/*
 * Copies each item of a generic list into a new DataTable row, filling columns from the item's
 * public properties of the same name and storing empty strings as null.
 */
using System.Collections;
using System.Data;
using System.Reflection;

namespace SolleFen {
  public abstract class BaseImport {
    public static void PopulateRows<T>(DataTable dt, T list) {
      var items = list as IList;
      var t = list.GetType();
      // A list type that is not generic adds no rows.
      if (t.IsGenericType) {
        var arg_type = t.GetGenericArguments()[0];
        foreach (var itm in items) {
          int i = 0;
          object[] dr = new object[dt.Columns.Count];
          foreach (DataColumn dc in dt.Columns) {
            if (arg_type.GetMember(dc.ColumnName).Length > 0) {
              MemberInfo member = arg_type.GetMember(dc.ColumnName)[0];
              if (member.MemberType == MemberTypes.Property) {
                var pi = member as PropertyInfo;
                dr[i] = pi.GetValue(itm, null);
                if (dr[i] is not null && dr[i].Equals("")) {
                  dr[i] = null;
                }
              }
            }

            // Advanced for every column so values stay in column order; columns with no matching
            // property stay null.
            i++;
          }

          dt.Rows.Add(dr);
        }
      }
    }
  }
}
