/*
 * Checks the module settings, the connection they lead to, and the parsing of connection strings.
 * The constructor deletes the settings file, so each test starts from defaults. Values written
 * through one SettingsModulo4 are read back through a new one, which shows they are stored in the
 * file. DefaultDataServerService and DatabaseServicesFactoryM4 are then checked to pick a LocalDB
 * or server manager from those stored settings.
 */
using System.IO;
using JalreRex.Commons.DataBase;
using JalreRex.Commons.DataBase.Services;
using Jalrerex.Commons.Services.Utility.DataBaseManagement;
using Xunit;

namespace Back.Tests
{
    /// <summary>The module's settings file, which these tests start from empty.</summary>
    [Collection("Settings")]
    public class SettingsTests
    {
        public SettingsTests()
        {
            // File.Delete does nothing when the file is missing, so the first test also starts
            // cleanly.
            File.Delete(SettingsModulo4.SettingsFile);
        }

        private static void UsarServidor()
        {
            // Each setter is expected to persist at once, because nothing else saves and later
            // reads use new SettingsModulo4 instances.
            var settings = new SettingsModulo4().DbServerDefaultParams;
            settings.DataServerType = DataServerType.SqlServer;
            settings.Path = "servidor\\obras";
            settings.IntegratedSecurity = false;
            settings.UserId = "usuario-secreto";
            settings.Password = "clave-secreta";
        }

        [Fact]
        public void DefaultsUntilSetThenStoredValuesWithCredentialsHidden()
        {
            var defaults = new SettingsModulo4().DbServerDefaultParams;
            Assert.Equal(DataServerType.LocalDBFile, defaults.DataServerType);
            Assert.Equal(DbServerDefaultSetting.DefaultFolderPath, defaults.FolderPath);
            Assert.Equal(DatabaseServicesFactoryM4.LocalDbInstanceName, defaults.Path);
            Assert.True(defaults.IntegratedSecurity);
            // With no stored values the defaults are LocalDB, the default folder, the LocalDB
            // instance, integrated security and an empty user.
            Assert.Equal("", defaults.UserId);

            UsarServidor();
            var stored = new SettingsModulo4().DbServerDefaultParams;
            Assert.Equal(DataServerType.SqlServer, stored.DataServerType);
            Assert.Equal("servidor\\obras", stored.Path);
            Assert.False(stored.IntegratedSecurity);
            Assert.Equal("usuario-secreto", stored.UserId);
            Assert.Equal("clave-secreta", stored.Password);
            // The stored values read back correctly but must not appear as plain text in the file.
            string file = File.ReadAllText(SettingsModulo4.SettingsFile);
            Assert.DoesNotContain("usuario-secreto", file);
            Assert.DoesNotContain("clave-secreta", file);
        }

        [Fact]
        public void LocalDBConnectsToTheInstanceWithTheFolder()
        {
            var settings = new SettingsModulo4().DbServerDefaultParams;
            // In LocalDB mode the folder path becomes the connection's DataBase, the server is the
            // LocalDB instance name, and the location reported is that folder.
            settings.FolderPath = "/datos/obras";
            var service = new DefaultDataServerService();
            Assert.True(service.IsLocalDB());
            InfoConexion info = service.GetCurrentInfoConexion();
            Assert.Equal(DatabaseServicesFactoryM4.LocalDbInstanceName, info.Server);
            Assert.True(info.IntegratedSecurity);
            Assert.Equal("/datos/obras", info.DataBase);
            var manager = Assert.IsType<SqlServerManagerLocaldb>(DatabaseServicesFactoryM4.BuildSqlServerManagerFromSettings());
            Assert.Equal("/datos/obras", manager.InfoConexion.DataBase);
            Assert.Equal("/datos/obras", DatabaseServicesFactoryM4.GetUbicationFromSettings());
        }

        [Fact]
        public void AServerConnectsWithTheStoredCredentials()
        {
            UsarServidor();
            var service = new DefaultDataServerService();
            Assert.False(service.IsLocalDB());
            InfoConexion info = service.GetCurrentInfoConexion();
            Assert.Equal(new[] { "servidor\\obras", "usuario-secreto", "clave-secreta" }, new[] { info.Server, info.UserName, info.Password });
            Assert.False(info.IntegratedSecurity);
            // In server mode the manager is the server kind, and the location is the server path
            // rather than a folder.
            var manager = Assert.IsType<SqlServerManagerServer>(DatabaseServicesFactoryM4.BuildSqlServerManagerFromSettings());
            Assert.Equal("usuario-secreto", manager.InfoConexion.UserName);
            Assert.Equal("servidor\\obras", DatabaseServicesFactoryM4.GetUbicationFromSettings());
            Assert.Equal("servidor\\obras", service.GetDefaultUbication());
        }

        [Fact]
        public void ProjectServiceReadsConnectionStrings()
        {
            const string conUsuario = "Data Source=srv;Initial Catalog=Obra1;User ID=ana;Password=pw";
            // Data Source maps to Server, User ID and Password to the credentials, and Initial
            // Catalog to DataBase.
            InfoConexion info = ProjectService.CreateInfoConexionForDataBaseFromString(conUsuario);
            Assert.Equal(new[] { "srv", "ana", "pw", "Obra1" }, new[] { info.Server, info.UserName, info.Password, info.DataBase });
            Assert.False(info.IntegratedSecurity);
            var sesion = ProjectService.CreateProjectSessionInfoFromString(conUsuario);
            // The session form puts the server into Path and the catalog into DataBaseName.
            Assert.Equal(new[] { "Obra1", "srv", "ana", "pw" }, new[] { sesion.DataBaseName, sesion.Path, sesion.UserId, sesion.Password });

            const string integrada = "Data Source=srv;Initial Catalog=Obra2;Integrated Security=True";
            // Integrated Security=True with no user or password sets IntegratedSecurity in both
            // the connection and the session.
            Assert.True(ProjectService.CreateInfoConexionForDataBaseFromString(integrada).IntegratedSecurity);
            var integradaSesion = ProjectService.CreateProjectSessionInfoFromString(integrada);
            Assert.True(integradaSesion.IntegratedSecurity);
            Assert.Equal("Obra2", integradaSesion.DataBaseName);
        }
    }
}
