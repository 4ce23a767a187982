// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), which no package registry serves.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message)
            : base(message)
        {
        }
    }
}
