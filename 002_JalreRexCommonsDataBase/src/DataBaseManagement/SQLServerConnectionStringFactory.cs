/*
 * Builds an unopened SqlConnection from a server, a database, and either integrated security or a
 * user and password.
 */
using System.Data.SqlClient;

namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    public static class SQLServerConnectionStringFactory
    {
        /// <summary>A connection to the database, with integrated security or with the user and password.</summary>
        public static SqlConnection CreateDbConnection(string server, string database, string userId, string password, bool integratedSecurity)
        {
            var builder = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = database, IntegratedSecurity = integratedSecurity };
            // With integrated security the user and password arguments are dropped, so the
            // connection string carries no credentials.
            if (!integratedSecurity)
            {
                builder.UserID = userId;
                builder.Password = password;
            }
            return new SqlConnection(builder.ConnectionString);
        }
    }
}
