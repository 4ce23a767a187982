// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), which no package registry serves.
// The database engine is not rebuilt: Compact always throws a SqlCeException that says so.
namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string connectionString)
        {
        }

        public void Compact(string connectionString)
        {
            throw new SqlCeException("The SQL Server Compact 4.0 engine is not installed here, so the ledger cannot be compacted.");
        }

        public void Dispose()
        {
        }
    }
}
