/*
 * Finds the project databases of one module on a SQL Server instance and describes them as
 * ProjectSessionInfo objects. The server's database list comes from the connection schema. A
 * database counts only if it has a user table DataBaseConfig whose first row's Module equals the
 * requested module. The session is filled from the Version column of DataBaseConfig and, for the
 * proposal modules, from the first ProyectoPropuesta row. A SQL error on one database skips that
 * database, and each per-database connection pool is cleared after use.
 */
using Jalrerex.Commons.Services.Utility.DataBaseManagement;
using JalreRex.Windows.ProjectSession;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace JalreRex.Commons.DataBase.Services
{
    public class DatabaseDiscoveryService
    {
        #region Constants

        /// <summary>
        /// Lists user tables (type 'u'); ContieneTablaValida looks for DataBaseConfig among them.
        /// </summary>
        private const string QueryTablesDB = "SELECT name FROM sys.all_objects WHERE TYPE = 'u'; ";
        private const string QueryObtenerProjectInfoGeneric = "SELECT Version, Module FROM DataBaseConfig; ";

        /// <summary>
        /// Two statements, so a fill yields two tables: Tables[0] holds the configuration and
        /// Tables[1] the proposal with its client name, and CrearNuevaSesion reads them by those
        /// indexes.
        /// </summary>
        private const string QueryObtenerProjectInfoPropuesta = "SELECT Version, Module FROM DataBaseConfig; " +
                                                       "SELECT p.ProyectoPropuestaId, p.Nombre, p.Descripcion, p.FechaCreacion, p.ProjectTypeId, p.ProtectionString, c.Nombre AS Cliente, p.Autor " +
                                                       "FROM ProyectoPropuesta p LEFT JOIN Cliente c ON p.ClienteId = c.ClienteId;";
        #endregion Constants

       /// <summary>
       /// An unreachable server gives an empty list, not null. Only modulo1, catalogosGeneralesM1
       /// and modulo4 can produce entries; with any other module the session stays null and the
       /// database is skipped.
       /// </summary>
       public List<ProjectSessionInfo> ObtenerListaDeSesiones(InfoConexion infoConexion, string modulo)
        {
            List<ProjectSessionInfo> projectSessionInfos = new List<ProjectSessionInfo>();
            DataTable tablaBasesDeDatos = ObtenerBasesDeDatos(infoConexion);

            if (tablaBasesDeDatos == null)
            {
                return projectSessionInfos;
            }

            foreach (DataRow databaseRow in tablaBasesDeDatos.Rows)
            {
                string databaseName = databaseRow["database_name"].ToString();
                using (SqlConnection conectionToDb = new SqlConnection(ObtenerConexionaBaseDeDatos(infoConexion, databaseName)))
                {
                    try
                    {
                        // The table check runs first, so the module query only reaches databases
                        // that have DataBaseConfig. The check leaves the connection closed, and
                        // EsUnProyectoValido reopens it.
                        if (!ContieneTablaValida(conectionToDb))
                            continue;

                        if (EsUnProyectoValido(conectionToDb, modulo))
                        {

                            ProjectSessionInfo projectSessionInfo = null;
                            if (modulo == DatabaseServicesFactoryM4.modulo1 || modulo == "catalogosGeneralesM1")
                            {
                                projectSessionInfo = CrearProjectSessionInfo(conectionToDb, infoConexion, QueryObtenerProjectInfoPropuesta, modulo, databaseName);
                            }
                            else if (modulo == DatabaseServicesFactoryM4.modulo4)
                            {
                                projectSessionInfo = CrearProjectSessionInfo(conectionToDb, infoConexion, QueryObtenerProjectInfoGeneric, modulo, databaseName);
                            }

                            if (projectSessionInfo == null)
                                continue;

                            projectSessionInfos.Add(projectSessionInfo);
                        }
                    }
                    catch (SqlException)
                    {
                        continue;
                    }
                    finally
                    {
                        // ClearPool drops the pooled connections for this database's connection
                        // string, so a scan over many databases does not leave one idle pool per
                        // database.
                        conectionToDb.Close();
                        SqlConnection.ClearPool(conectionToDb);
                    }
                }
            }

            return projectSessionInfos;
        }

        /// <summary>
        /// Looks up one database by exact, case-sensitive name and stops at the first match
        /// whatever happens. An empty ProjectSessionInfo is returned when the list is unavailable,
        /// the name is absent, the module differs or a SQL error occurs; null is returned when the
        /// proposal table is empty.
        /// </summary>
        public ProjectSessionInfo ObtenerUltimaSesionAbierta(InfoConexion infoConexion, string modulo, string nombreDB)
        {
            ProjectSessionInfo projectSessionInfo = new ProjectSessionInfo();
            DataTable tablaBasesDeDatos = ObtenerBasesDeDatos(infoConexion);
            if (tablaBasesDeDatos == null)
            {
                return projectSessionInfo;
            }

            foreach (DataRow databaseRow in tablaBasesDeDatos.Rows)
            {
                string databaseName = databaseRow["database_name"].ToString();
                if (databaseName == nombreDB)
                {
                    using (SqlConnection conectionToDb = new SqlConnection(ObtenerConexionaBaseDeDatos(infoConexion, databaseName)))
                    {
                        try
                        {
                            // There is no DataBaseConfig table check here; a missing table makes
                            // EsUnProyectoValido fail and return false.
                            if (EsUnProyectoValido(conectionToDb, modulo))
                            {
                                projectSessionInfo = CrearProjectSessionInfo(conectionToDb, infoConexion, modulo == DatabaseServicesFactoryM4.modulo1 || modulo == "catalogosGeneralesM1" ? QueryObtenerProjectInfoPropuesta : QueryObtenerProjectInfoGeneric, modulo, databaseName);
                            }
                            break;
                        }
                        catch (SqlException)
                        {
                            break;
                        }
                        finally
                        {
                            conectionToDb.Close();
                            SqlConnection.ClearPool(conectionToDb);
                        }
                    }
                }
            }

            return projectSessionInfo;
        }

        /// <summary>
        /// Name test ignores case through ToUpper, so Obra1 matches OBRA1; returns false when the
        /// list cannot be read.
        /// </summary>
        public bool ExisteNombreDB(InfoConexion infoConexion, string nombreDB)
        {
            DataTable tablaBasesDeDatos = ObtenerBasesDeDatos(infoConexion);
            if (tablaBasesDeDatos == null)
            {
                return false;
            }

            foreach (DataRow databaseRow in tablaBasesDeDatos.Rows)
            {
                string databaseName = databaseRow["database_name"].ToString();
                if (databaseName.ToUpper() == nombreDB.ToUpper())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Connects without a catalog and returns the server's database list. Any SqlException
        /// leaves the table null, because it starts as null, and the branch for 18452 sets the same
        /// value; other exceptions propagate.
        /// </summary>
        private DataTable ObtenerBasesDeDatos(InfoConexion conexionInfo)
        {
            string strConnection = ObtenerConexionAlServidor(conexionInfo);

            DataTable tablaBasesDeDatos = null;

            using (var cnn = new SqlConnection(strConnection))
            {
                try
                {
                    cnn.Open();
                    tablaBasesDeDatos = cnn.GetSchema("Databases");
                    cnn.Close();
                }
                catch (SqlException ex)
                {
                    if (ex.Number == 18452)
                    {
                        tablaBasesDeDatos = null;
                    }
                }
                finally
                {
                    if (cnn.State == ConnectionState.Open)
                        cnn.Close();
                }
            }

            return tablaBasesDeDatos;
        }

        /// <summary>
        /// With integrated security the string is "Data Source=srv; Integrated Security=True";
        /// otherwise the user name and password are inserted as given.
        /// </summary>
        private string ObtenerConexionAlServidor(InfoConexion conexionInfo)
        {
            string connection;

            if (conexionInfo.IntegratedSecurity)
            {
                connection = string.Format("Data Source={0}; Integrated Security=True", conexionInfo.Server);
            }
            else
            {
                connection = string.Format("Data Source={0}; User ID={1}; Password={2}", conexionInfo.Server, conexionInfo.UserName, conexionInfo.Password);
            }

            return connection;
        }

        /// <summary>
        /// Adds Initial Catalog, e.g. "Data Source=srv; Initial Catalog=Obra1; Integrated
        /// Security=True" for server srv and database Obra1.
        /// </summary>
        private string ObtenerConexionaBaseDeDatos(InfoConexion conexionInfo, string baseDeDatos)
        {
            string connection;

            if (conexionInfo.IntegratedSecurity)
            {
                connection = string.Format("Data Source={0}; Initial Catalog={1}; Integrated Security=True", conexionInfo.Server, baseDeDatos);
            }
            else
            {
                connection = string.Format("Data Source={0}; Initial Catalog={1}; User ID={2}; Password={3}", conexionInfo.Server, baseDeDatos, conexionInfo.UserName, conexionInfo.Password);
            }

            return connection;
        }

        /// <summary>
        /// Fills one DataSet table per statement in query; SqlDataAdapter.Fill opens a closed
        /// connection itself and closes it afterwards.
        /// </summary>
        private ProjectSessionInfo CrearProjectSessionInfo(SqlConnection cnn, InfoConexion conexion, string query, string modulo, string nameDB)
        {
            SqlCommand cmd = cnn.CreateCommand();
            DataSet resultado = new DataSet();
            cmd.CommandText = query;
            new SqlDataAdapter(cmd).Fill(resultado);
            return CrearNuevaSesion(resultado, conexion, modulo, nameDB);
        }

        /// <summary>
        /// True only if the first result table has a row named exactly DataBaseConfig, compared
        /// case-sensitively. Any exception gives false, and the connection is closed in every case.
        /// </summary>
        private bool ContieneTablaValida(SqlConnection cnn)
        {
            try
            {
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandText = QueryTablesDB;
                DataSet resultado = new DataSet();
                new SqlDataAdapter(cmd).Fill(resultado);

                if (resultado.Tables != null && resultado.Tables.Count > 0)
                {

                    for (int i = 0; i < resultado.Tables[0].Rows.Count; i++)
                    {
                        if (resultado.Tables[0].Rows[i][0].ToString() == "DataBaseConfig")
                            return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                cnn.Close();
            }

            return false;
        }

        /// <summary>
        /// Compares Module from the first DataBaseConfig row exactly with modulo. With no row the
        /// value stays empty, so any non-empty module fails; any exception, such as a missing
        /// table, also gives false.
        /// </summary>
        private bool EsUnProyectoValido(SqlConnection cnn, string modulo)
        {
            string moduloRead = string.Empty;

            SqlCommand cmd = cnn.CreateCommand();
            cmd.CommandText = QueryObtenerProjectInfoGeneric;

            try
            {
                cnn.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                if (reader.Read())
                    moduloRead = reader["Module"].ToString();
            }
            catch
            {
                return false;
            }
            finally
            {
                cnn.Close();
            }

            return moduloRead == modulo;
        }

        /// <summary>
        /// With the proposal query, an empty second table means there is no proposal, and null is
        /// returned. The generic query yields a single table, so this test never fires for it.
        /// </summary>
        private ProjectSessionInfo CrearNuevaSesion(DataSet dataset, InfoConexion conexion, string modulo, string nameDB)
        {
            if ((dataset.Tables.Count > 1) && (dataset.Tables[1].Rows.Count == 0))
                return null;

            ProjectSessionInfo sessionInfo = new ProjectSessionInfo();

            sessionInfo.Title = nameDB;
            sessionInfo.DataBaseName = nameDB;
            sessionInfo.DatabaseVersion = dataset.Tables[0].Rows[0]["Version"].ToString();
            sessionInfo.IsTemplate = false;
            sessionInfo.Path = conexion.Server;
            sessionInfo.LastAccessDate = DateTime.Now;
            sessionInfo.Password = conexion.Password;
            sessionInfo.UserId = conexion.UserName;
            sessionInfo.IntegratedSecurity = conexion.IntegratedSecurity;


            // For modulo1 here and catalogosGeneralesM1 below, the first proposal row supplies the
            // root id, which must be stored as int for the cast, and ProjectTypeId and
            // ProtectionString as text, where NULL becomes an empty string.
            if (modulo == DatabaseServicesFactoryM4.modulo1)
            {
                sessionInfo.ProjectRootId = (int)dataset.Tables[1].Rows[0]["ProyectoPropuestaId"];

                sessionInfo.ProjectTypeId = dataset.Tables[1].Rows[0]["ProjectTypeId"].ToString();

                sessionInfo.ProtectionString = dataset.Tables[1].Rows[0]["ProtectionString"].ToString();
            }

            if (modulo == "catalogosGeneralesM1")
            {
                sessionInfo.ProjectRootId = (int)dataset.Tables[1].Rows[0]["ProyectoPropuestaId"];

                sessionInfo.ProjectTypeId = dataset.Tables[1].Rows[0]["ProjectTypeId"].ToString();

                sessionInfo.ProtectionString = dataset.Tables[1].Rows[0]["ProtectionString"].ToString();
            }


            return sessionInfo;
        }
    }
}
