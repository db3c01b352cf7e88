/*
 * Turns the saved default server settings into an InfoConexion. When LocalDBFile is selected it
 * uses the LocalDB instance with integrated security and the folder path; otherwise it uses the
 * stored server path and credentials.
 */
using Jalrerex.Commons.Services.Utility.DataBaseManagement;

namespace JalreRex.Commons.DataBase.Services
{
    public class DefaultDataServerService
    {
        private readonly SettingsModulo4 parameters;

        public DefaultDataServerService()
        {
            parameters = new SettingsModulo4();
        }

        public InfoConexion GetCurrentInfoConexion()
        {
            if (parameters.DbServerDefaultParams.DataServerType == DataServerType.LocalDBFile)
            {
                return new InfoConexion(DatabaseServicesFactoryM4.LocalDbInstanceName, "", "", true, parameters.DbServerDefaultParams.FolderPath);
            }

            return new InfoConexion(parameters.DbServerDefaultParams.Path,
                                    parameters.DbServerDefaultParams.UserId,
                                    parameters.DbServerDefaultParams.Password,
                                    parameters.DbServerDefaultParams.IntegratedSecurity);
        }

        /// <summary>
        /// Delegates to the factory, which reads its own new settings rather than this instance's
        /// parameters field.
        /// </summary>
        public string GetDefaultUbication()
        {
            return DatabaseServicesFactoryM4.GetUbicationFromSettings();
        }

        public bool IsLocalDB()
        {
            return parameters.DbServerDefaultParams.DataServerType == DataServerType.LocalDBFile;
        }
    }
}
