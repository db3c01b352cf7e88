/*
 * Reads the saved default server settings to give either the LocalDB folder or a server path, and
 * to build the matching SQL Server manager. It also holds the module names that
 * DataBaseConfig.Module is compared against.
 */
using Jalrerex.Commons.Services.Utility.DataBaseManagement;

namespace JalreRex.Commons.DataBase.Services
{
    public class DatabaseServicesFactoryM4 : DatabaseServicesFactory
    {
        /// <summary>
        /// Named LocalDB instance used whenever LocalDBFile is selected; it is also the default
        /// server path.
        /// </summary>
        public static readonly string LocalDbInstanceName = @"(LocalDB)\OpusLocal";

        public static string GetUbicationFromSettings()
        {
            var parameters = new SettingsModulo4();
            if (parameters.DbServerDefaultParams.DataServerType == DataServerType.LocalDBFile)
            {
                return parameters.DbServerDefaultParams.FolderPath;
            }
            return parameters.DbServerDefaultParams.Path;
        }


        /// <summary>
        /// LocalDBFile gives a LocalDB manager with empty credentials, integrated security and the
        /// folder path as fifth argument; any other type uses the stored server path and
        /// credentials.
        /// </summary>
        public static SqlServerManager BuildSqlServerManagerFromSettings()
        {
            var parameters = new SettingsModulo4();
            if (parameters.DbServerDefaultParams.DataServerType == DataServerType.LocalDBFile)
            {                
                return new SqlServerManagerLocaldb(new InfoConexion(LocalDbInstanceName, "", "", true, parameters.DbServerDefaultParams.FolderPath));
            }

            return new SqlServerManagerServer(new InfoConexion(parameters.DbServerDefaultParams.Path,
                                                               parameters.DbServerDefaultParams.UserId,
                                                               parameters.DbServerDefaultParams.Password,
                                                               parameters.DbServerDefaultParams.IntegratedSecurity));
        }

        public const string modulo1 = "Proyectos";
        public const string modulo4 = "Evaluador";
    }
}
