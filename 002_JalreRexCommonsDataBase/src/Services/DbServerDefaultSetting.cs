/*
 * Typed view over a ParametersManager for the default database server. Each property reads a named
 * parameter with a fallback and writes it back through AddOrUpdate. The user id and password are
 * encrypted on the way in and decrypted on the way out.
 */
using Jalrerex.Commons.Services.Utility.DataBaseManagement;
using System;
using System.IO;
using JalreRex.Commons.Services;

namespace JalreRex.Commons.DataBase.Services
{
    public struct DbServerDefaultSetting
    {
        /// <summary>
        /// Set only by the constructor, and every property depends on it being assigned.
        /// </summary>
        private readonly ParametersManager parameters;

        public DbServerDefaultSetting(ParametersManager parametersManager)
        {
            this.parameters = parametersManager;
        }

        public static DataServerType DefaultRepositoryType = DataServerType.LocalDBFile;
        /// <summary>
        /// The default folder lies under the user's Personal (Documents) folder.
        /// </summary>
        public static string DefaultFolderPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"Jalrerex\Presupuesto programable\Proyectos");
        public DataServerType DataServerType
        {
            // Stored as an int, and LocalDBFile is the value when none is saved.
            get { return (DataServerType)parameters.GetParameter("DataServerType", (int)DefaultRepositoryType); }
            set { parameters.AddOrUpdate("DataServerType", (int)value); }
        }

        public string FolderPath
        {
            get { return (string)parameters.GetParameter("FilePath", DefaultFolderPath); }
            set { parameters.AddOrUpdate("FilePath", value); }
        }

        public string Path
        {
            // Falls back to the LocalDB instance name when no server path has been saved.
            get { return (string)parameters.GetParameter("DbDefaultServerPath", DatabaseServicesFactoryM4.LocalDbInstanceName); }
            set { parameters.AddOrUpdate("DbDefaultServerPath", value); }
        }

        public string UserId
        {
            // When no value is saved, an empty string is passed to Decrypt.
            get { return EncryptionService.Decrypt((string)parameters.GetParameter("DbDefaultServerUserId", string.Empty)); }
            set { parameters.AddOrUpdate("DbDefaultServerUserId", EncryptionService.Encrypt(value)); }
        }

        public string Password
        {
            get { return EncryptionService.Decrypt((string)parameters.GetParameter("DbDefaultServerPassword", string.Empty)); }
            set { parameters.AddOrUpdate("DbDefaultServerPassword", EncryptionService.Encrypt(value)); }
        }

        public bool IntegratedSecurity
        {
            get { return (bool)parameters.GetParameter("DbDefaultServerIntegratedSecurity", true); }
            set { parameters.AddOrUpdate("DbDefaultServerIntegratedSecurity", value); }
        }
    }
}
