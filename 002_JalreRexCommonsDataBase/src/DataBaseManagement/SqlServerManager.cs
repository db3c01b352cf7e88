namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    /// <summary>The manager of one kind of server, over the connection it was built with.</summary>
    public abstract class SqlServerManager
    {
        protected SqlServerManager(InfoConexion infoConexion)
        {
            InfoConexion = infoConexion;
        }

        public InfoConexion InfoConexion { get; }
    }

    /// <summary>Local database files on a LocalDB instance.</summary>
    public class SqlServerManagerLocaldb : SqlServerManager
    {
        public SqlServerManagerLocaldb(InfoConexion infoConexion) : base(infoConexion)
        {
        }
    }

    /// <summary>A SQL Server reached by name.</summary>
    public class SqlServerManagerServer : SqlServerManager
    {
        public SqlServerManagerServer(InfoConexion infoConexion) : base(infoConexion)
        {
        }
    }
}
