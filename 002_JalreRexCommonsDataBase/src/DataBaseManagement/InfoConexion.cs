namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    /// <summary>
    /// The server and credentials of a connection. The fifth value is the database, or for LocalDB
    /// the folder of the database files.
    /// </summary>
    public class InfoConexion
    {
        public InfoConexion(string server, string userName, string password, bool integratedSecurity)
            : this(server, userName, password, integratedSecurity, null)
        {
        }

        public InfoConexion(string server, string userName, string password, bool integratedSecurity, string dataBase)
        {
            Server = server;
            UserName = userName;
            Password = password;
            IntegratedSecurity = integratedSecurity;
            DataBase = dataBase;
        }

        public string Server { get; }

        public string UserName { get; }

        public string Password { get; }

        public bool IntegratedSecurity { get; }

        public string DataBase { get; }
    }
}
