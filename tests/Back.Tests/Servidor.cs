/*
 * Provides the server connection shared by the database tests, and turns off parallel runs for the
 * whole test assembly. Nombre and Conexion build the address and login that tests pass to the
 * controllers. The Servidor constructor runs seed.sql once per collection, because xUnit creates
 * the fixture once for every test class marked with the "Servidor" collection.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using Jalrerex.Commons.Services.Utility.DataBaseManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Back.Tests
{
    /// <summary>The SQL Server stand-in (started by test.sh) with the seed of tests/Back.Tests/seed.sql.</summary>
    public class Servidor
    {
        public static readonly string Nombre = "127.0.0.1" + (Environment.GetEnvironmentVariable("SQLSERVER_PORT") is string port ? "," + port : "");

        /// <summary>
        /// Callers pass another password, such as "mala", to get a connection that fails to log in.
        /// </summary>
        public static InfoConexion Conexion(string password = "opus")
        {
            return new InfoConexion(Nombre, "opus", password, false);
        }

        public Servidor()
        {
            using (var cnn = new SqlConnection($"Data Source={Nombre}; User ID=opus; Password=opus"))
            {
                cnn.Open();
                // The whole seed file is sent as a single batch, read from the test output
                // directory.
                new SqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.sql")), cnn).ExecuteNonQuery();
            }
        }
    }

    [CollectionDefinition("Servidor")]
    public class ServidorCollection : ICollectionFixture<Servidor>
    {
    }
}
