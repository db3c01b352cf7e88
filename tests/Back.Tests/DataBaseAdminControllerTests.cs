/*
 * Checks DataBaseAdminController against the seeded SQL Server shared through the Servidor
 * collection fixture. The module string given to the controller decides which databases it lists:
 * modulo4 sees only the evaluator database and modulo1 sees only the valid project. Lookups by
 * name give an empty session when nothing matches, and a null when no module is given. Connection
 * failures give an empty list.
 */
using System.Linq;
using JalreRex.Commons.DataBase.Dialogos;
using JalreRex.Commons.DataBase.Services;
using Jalrerex.Commons.Services.Utility.DataBaseManagement;
using Xunit;

namespace Back.Tests
{
    [Collection("Servidor")]
    public class DataBaseAdminControllerTests
    {
        [Fact]
        public void GetDataBasesListsOnlyTheEvaluadorDatabases()
        {
            // Path comes back as the server name the controller connected to, so it follows
            // SQLSERVER_PORT when that variable is set.
            var sesiones = new DataBaseAdminController(Servidor.Conexion(), DatabaseServicesFactoryM4.modulo4).GetDataBases();
            var sesion = Assert.Single(sesiones);
            Assert.Equal("EvaluadorPrueba", sesion.DataBaseName);
            Assert.Equal("4.1", sesion.DatabaseVersion);
            Assert.Equal(Servidor.Nombre, sesion.Path);
        }

        [Fact]
        public void GetDataBasesForProyectosSkipsTheEmptyProjectAndForeignDatabases()
        {
            // Under modulo1 the single project returned carries its root id, project type and
            // protection string from the seed data.
            var sesion = Assert.Single(new DataBaseAdminController(Servidor.Conexion(), DatabaseServicesFactoryM4.modulo1).GetDataBases());
            Assert.Equal("ProyectoPrueba", sesion.DataBaseName);
            Assert.Equal(42, sesion.ProjectRootId);
            Assert.Equal("proyectoPropuesta", sesion.ProjectTypeId);
            Assert.Equal("clave-42", sesion.ProtectionString);
        }

        [Fact]
        public void ObtenerRepositorioPorNombreGivesThatSessionElseAnEmptyOne()
        {
            var controller = new DataBaseAdminController(Servidor.Conexion(), DatabaseServicesFactoryM4.modulo4);
            Assert.Equal("4.1", controller.ObtenerRepositorioPorNombre("EvaluadorPrueba").DatabaseVersion);
            // A name that is not found gives a session object with a null DataBaseName, not a null
            // session.
            Assert.Null(controller.ObtenerRepositorioPorNombre("NoExiste").DataBaseName);
            // A database that exists but belongs to the other module counts as not found under
            // modulo4.
            Assert.Null(controller.ObtenerRepositorioPorNombre("ProyectoPrueba").DataBaseName);
            var proyecto = new DataBaseAdminController(Servidor.Conexion(), DatabaseServicesFactoryM4.modulo1).ObtenerRepositorioPorNombre("ProyectoPrueba");
            Assert.Equal(42, proyecto.ProjectRootId);
            Assert.Equal("proyectoPropuesta", proyecto.ProjectTypeId);
            Assert.Equal("clave-42", proyecto.ProtectionString);
        }

        [Fact]
        public void ExisteNombreDBIgnoresCase()
        {
            var controller = new DataBaseAdminController(Servidor.Conexion(), DatabaseServicesFactoryM4.modulo4);
            // The mixed-case "evaluadorPRUEBA" still matches "EvaluadorPrueba".
            Assert.True(controller.ExisteNombreDB("evaluadorPRUEBA"));
            Assert.False(controller.ExisteNombreDB("NoExiste"));
        }

        [Fact]
        public void UnreachableServersGiveAnEmptyList()
        {
            // A wrong password and a closed port, 1, both give an empty list rather than an
            // exception.
            Assert.Empty(new DataBaseAdminController(Servidor.Conexion("mala"), DatabaseServicesFactoryM4.modulo4).GetDataBases());
            Assert.Empty(new DataBaseAdminController(new InfoConexion("127.0.0.1,1", "opus", "opus", false), DatabaseServicesFactoryM4.modulo4).GetDataBases());
        }

        [Fact]
        public void WithNoModuleNothingIsLookedUp()
        {
            // With an empty module, both methods give null instead of an empty result.
            var controller = new DataBaseAdminController(Servidor.Conexion(), "");
            Assert.Null(controller.GetDataBases());
            Assert.Null(controller.ObtenerRepositorioPorNombre("EvaluadorPrueba"));
        }
    }
}
