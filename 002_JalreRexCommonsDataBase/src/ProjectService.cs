/*
 * Lets the user pick project databases through a search dialog and turns the chosen ones into
 * ProjectSessionInfo objects that carry the connection the dialog ended with. The dialog's
 * controller gets two callbacks from here: one checks that the proposal has an accepted project
 * type, and the other reads a project summary with author, description, date, client, amount and
 * version. Both callbacks build a session from a database name plus an InfoConexion and then run
 * single text queries through the shared helpers. Two further helpers parse SQL Server connection
 * strings.
 */
using Jalrerex.Commons.Services.Utility.DataBaseManagement;
using Jalrerex.Commons.Services.Utility.DataBaseManagement.Dialogos;
using Jalrerex.Windows.ProjectSession;
using JalreRex.Commons.DataBase.Services;
using JalreRex.Windows.ProjectSession;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace JalreRex.Commons.DataBase
{
    public static class ProjectService
    {
        #region Constants

        /// <summary>
        /// Returns ProjectTypeId of the proposal; GetScalar keeps only the first column of the
        /// first row.
        /// </summary>
        private const string QueryGetProjectType = @"SELECT ProjectTypeId FROM ProyectoPropuesta;";
        private const string QueryGetDatabaseVersion = "SELECT Version FROM DataBaseConfig WHERE Id = 1;";

        /// <summary>
        /// Columns are read by position in ObtenerDetalleProyecto: 0 Autor, 1 Descripcion, 2
        /// FechaCreacion, 3 Cliente, 4 ImporteTotal. The LEFT JOINs keep a proposal with no client
        /// or budget sheet and give NULL in those columns.
        /// </summary>
        private const string QueryGetProject = @"SELECT p.Autor, p.Descripcion, p.FechaCreacion, c.Nombre AS Cliente, hp.ImporteTotal, p.InfoAdic, p.Version, p.Estado " +
                                                @"FROM ProyectoPropuesta p LEFT JOIN Cliente c ON p.ClienteId = c.ClienteId " +
                                                @"LEFT JOIN HojaDePresupuesto hp ON p.HojaDePresupuestoId = hp.HojaDePresupuestoId; ";

        /// <summary>
        /// The only two ProjectTypeId values CustomValidationProject accepts, compared
        /// case-sensitively.
        /// </summary>
        private const string ProjectType = "proyectoPropuesta";        
        private const string ProjectTypeCatalogo = "catalogosGeneralesM1";
#endregion

        /// <summary>
        /// Shows the search dialog and returns the selected databases as sessions, or null when the
        /// dialog ends with anything but OK. soloLocal chooses the local-proposal search over the
        /// general one, and an empty selection gives an empty list.
        /// </summary>
        public static IList<ProjectSessionInfo> BuscarListaDeSesiones(InfoConexion infoConexionDefault, bool soloLocal, bool permitirSeleccionMultiple, string modulo)
        {
            BuscarProyectoController controlador =
                new BuscarProyectoController(
                                             modulo,
                                             infoConexionDefault, DatabaseServicesFactoryM4.LocalDbInstanceName, ObtenerDetalleProyecto,
                                             CustomValidationProject, permitirSeleccionMultiple);

            var result = soloLocal ? controlador.MostrarBusquedaDePropuestasLocal() : controlador.MostrarDialogoDeBusqueda();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                IList<ProjectSessionInfo> pSessions = new List<ProjectSessionInfo>();
                List<ProjectSessionInfoBase> pSessionBaseList = controlador.ObtenerPropuestasSeleccionadas();

                // Sessions take the connection the controller holds after the dialog closes, not
                // the infoConexionDefault argument directly.
                InfoConexion infoConexion = controlador.InfoConexion;
                foreach (ProjectSessionInfoBase item in pSessionBaseList)
                {
                    ProjectSessionInfo pSession = new ProjectSessionInfo()
                    {
                        DataBaseName = item.DataBaseName,
                        Path = infoConexion.Server,
                        UserId = infoConexion.UserName,
                        Password = infoConexion.Password,
                        IntegratedSecurity = infoConexion.IntegratedSecurity,
                        LastAccessDate = DateTime.Now
                    };
                    // Contains uses ProjectSessionInfo's own equality, so a repeated selection is
                    // added once only if that equality treats the two sessions as equal.
                    if (!pSessions.Contains(pSession))
                        pSessions.Add(pSession);
                }
                return pSessions;
            }
            else
                return null;
        }
        
        /// <summary>
        /// Controller callback that builds a session from the listed database name and the dialog's
        /// connection, then reads its summary.
        /// </summary>
        private static ProjectSessionExtract ObtenerDetalleProyecto(ProjectSessionInfoBase psib, InfoConexion infoConexion)
        {
            return ObtenerDetalleProyecto(ObtenerProjectSessionInfo(psib.DataBaseName, infoConexion));
        }


        /// <summary>
        /// Copies server, credentials and security mode into a session for one database; unlike
        /// BuscarListaDeSesiones, it leaves LastAccessDate unset.
        /// </summary>
        private static ProjectSessionInfo ObtenerProjectSessionInfo(string dataBaseName, InfoConexion infoConexion)
        {
            ProjectSessionInfo newSession = new ProjectSessionInfo()
            {
                DataBaseName = dataBaseName,
                Path = infoConexion.Server,
                UserId = infoConexion.UserName,
                Password = infoConexion.Password,
                IntegratedSecurity = infoConexion.IntegratedSecurity
            };

            return newSession;
        }

        /// <summary>
        /// Validation callback that accepts a database only if its first ProyectoPropuesta row has
        /// one of the two accepted types. Open or query failures are not caught, so they reach the
        /// caller.
        /// </summary>
        private static bool CustomValidationProject(string dataBaseName, InfoConexion infoConexion)
        {
            using (IDbConnection cnn = GetDatabaseConnection(ObtenerProjectSessionInfo(dataBaseName, infoConexion)))
            {
                try
                {
                    cnn.Open();
                    var projectType = GetScalar<string>(cnn, QueryGetProjectType);
                    return projectType.Equals(ProjectType) || projectType.Equals(ProjectTypeCatalogo);
                }
                finally
                {
                    cnn.Close();
                }
            }
        }

        /// <summary>
        /// The version is read first over its own connection, and then the proposal query runs.
        /// Each row read replaces projectData, so with several rows the last one wins, and with
        /// none the empty summary from ResumenVacio is returned.
        /// </summary>
        private static ProjectSessionExtract ObtenerDetalleProyecto(ProjectSessionInfo psi)
        {
            ProjectSessionExtract projectData = ProjectSessionExtract.ResumenVacio();
            string version = GetCurrentVersion(psi);

            using (IDbConnection cnn = GetDatabaseConnection(psi))
            {
                try
                {
                    cnn.Open();
                    // GetData asks for CommandBehavior.CloseConnection, so closing the reader also
                    // closes cnn; that is why the finally checks State before closing.
                    using (IDataReader reader = GetData(cnn, QueryGetProject))
                    {
                        while (reader.Read())
                        {
                            // NULL columns map to neutral values: empty strings, DateTime.MinValue
                            // and decimal.Zero, so a proposal with no budget sheet gets an amount
                            // of 0.
                            var descripcion = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                            var autor = reader.IsDBNull(0) ? string.Empty : reader.GetString(0);
                            var fechaCreacion = reader.IsDBNull(2) ? DateTime.MinValue : reader.GetDateTime(2);
                            var cliente = reader.IsDBNull(3) ? string.Empty : reader.GetString(3);
                            var monto = reader.IsDBNull(4) ? decimal.Zero : reader.GetDecimal(4);
                            
                            projectData = new ProjectSessionExtract(descripcion, autor, fechaCreacion, cliente, monto, psi.Ubicacion, version);
                        }

                        reader.Close();
                        return projectData;
                    }
                }
                finally
                {
                    if (cnn.State == ConnectionState.Open)
                    {
                        cnn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads Version from the DataBaseConfig row with Id 1 over a connection opened and closed
        /// just for this call.
        /// </summary>
        private static string GetCurrentVersion(IDataRepositoryInfo repositoryInfo)
        {
            using (IDbConnection cnn = GetDatabaseConnection(repositoryInfo))
            {
                try
                {
                    cnn.Open();
                    return GetScalar<string>(cnn, QueryGetDatabaseVersion);
                }
                finally
                {
                    cnn.Close();
                }
            }
        }

        /// <summary>
        /// Opens the connection if needed and casts the first column of the first row straight to
        /// T; the stored value must already be of type T, because no conversion is done.
        /// </summary>
        private static T GetScalar<T>(IDbConnection connection, string commandText)
        {
            IDbCommand command = connection.CreateCommand();
            command.CommandText = commandText;

            if (connection.State != ConnectionState.Open)
                connection.Open();

            return (T)command.ExecuteScalar();
        }

        /// <summary>
        /// The caller owns the returned reader and must close it, which also releases the
        /// connection.
        /// </summary>
        private static IDataReader GetData(IDbConnection connection, string commandText)
        {
            IDbCommand command = connection.CreateCommand();
            command.CommandText = commandText;

            if (connection.State != ConnectionState.Open)
                connection.Open();

            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }

        private static IDbConnection GetDatabaseConnection(IDataRepositoryInfo respositoryInfo)
        {
            return SQLServerConnectionStringFactory.CreateDbConnection(respositoryInfo.Path, respositoryInfo.DataBaseName, respositoryInfo.UserId, respositoryInfo.Password, respositoryInfo.IntegratedSecurity);
        }

        /// <summary>
        /// DataSource becomes the server and InitialCatalog the database. Keys missing from the
        /// string take the builder's defaults (empty text, IntegratedSecurity false), and a
        /// malformed string makes the builder throw.
        /// </summary>
        public static InfoConexion CreateInfoConexionForDataBaseFromString(string strConection)
        {
            SqlConnectionStringBuilder cnnBuilder = new SqlConnectionStringBuilder(strConection);

            InfoConexion infoConexionTemp = new InfoConexion(cnnBuilder.DataSource,
                                                             cnnBuilder.UserID,
                                                             cnnBuilder.Password,
                                                             cnnBuilder.IntegratedSecurity,
                                                             cnnBuilder.InitialCatalog);
            return infoConexionTemp;
        }

        public static ProjectSessionInfo CreateProjectSessionInfoFromString(string strConection)
        {
            return new ProjectSessionInfo(new SqlConnectionStringBuilder(strConection));
        }

    }
}
