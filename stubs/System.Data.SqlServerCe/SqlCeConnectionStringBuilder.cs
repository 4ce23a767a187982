// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), which no package registry serves:
// only the members this program calls. The connection string is really built on the keywords
// "Data Source", "Password" and "Persist Security Info".
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string DataSource
        {
            get { return GetString("Data Source"); }
            set { this["Data Source"] = value; }
        }

        public string Password
        {
            get { return GetString("Password"); }
            set { this["Password"] = value; }
        }

        public bool PersistSecurityInfo
        {
            get { object value; return TryGetValue("Persist Security Info", out value) && Convert.ToBoolean(value); }
            set { this["Persist Security Info"] = value; }
        }

        private string GetString(string keyword)
        {
            object value;
            return TryGetValue(keyword, out value) ? (string)value : string.Empty;
        }
    }
}
