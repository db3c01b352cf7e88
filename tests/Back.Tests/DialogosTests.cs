/*
 * Opens the DataBaseAdminController dialogs against the seeded server and answers them by pressing
 * their buttons through Usuario. In each test the call that shows a dialog runs inside
 * Usuario.Responde, and the handlers passed after it act on the forms that call opens, in the
 * order given. The result the call returns is checked once the dialog closes. Covers the database
 * picker, its warning when nothing matches, the connection dialog on Cancel and on OK, and the
 * project dialog of modulo1.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid;
using JalreRex.Commons.DataBase.Dialogos;
using JalreRex.Commons.DataBase.Services;
using JalreRex.Windows.ProjectSession;
using Jalrerex.Commons.Services.Utility.DataBaseManagement;
using Xunit;

namespace Back.Tests
{
    [Collection("Servidor")]
    public class DialogosTests
    {
        [Fact]
        public void ThePickerListsTheEvaluadorDatabaseAndReturnsTheFocusedOne()
        {
            var controller = new DataBaseAdminController(Servidor.Conexion(), DatabaseServicesFactoryM4.modulo4);
            ProjectSessionInfo elegida = null;
            // The handler checks the grid before pressing Abrir, so the returned session is the
            // row that has focus, which is the single listed one.
            Usuario.Responde(() => elegida = controller.MostrarDialogo("Obras"), picker =>
            {
                var grid = Usuario.Control<GridControl>(picker, "gridProyectos");
                Assert.Equal("EvaluadorPrueba", Assert.Single((System.Collections.Generic.IList<ProjectSessionInfo>)grid.DataSource).DataBaseName);
                Usuario.Pulsa(picker, "Abrir");
            });
            Assert.Equal("EvaluadorPrueba", elegida.DataBaseName);
        }

        [Fact]
        public void ThePickerWarnsWhenTheServerHasNoneAndReturnsNull()
        {
            // The module name matches no seeded database, so the picker has nothing to list.
            var controller = new DataBaseAdminController(Servidor.Conexion(), "catalogosGeneralesM1");
            string aviso = null;
            // It starts non-null so the final Assert.Null shows that MostrarDialogo really
            // returned null.
            ProjectSessionInfo elegida = new ProjectSessionInfo();
            // The handlers are given in the order the forms appear: first the warning box, whose
            // caption is read as aviso, then the picker, which is cancelled.
            Usuario.Responde(() => elegida = controller.MostrarDialogo(null),
                mensaje => { aviso = mensaje.Text; Usuario.Pulsa(mensaje, "OK"); },
                picker => Usuario.Pulsa(picker, "Cancelar"));
            Assert.Equal("OPUS", aviso);
            Assert.Null(elegida);
        }

        [Fact]
        public void ConfigurarConexionReplacesTheConnectionOnlyOnOK()
        {
            var original = Servidor.Conexion();
            var controller = new DataBaseAdminController(original, DatabaseServicesFactoryM4.modulo4);
            // It starts true so the False assertion shows the method returned false on Cancel.
            bool cambiada = true;
            Usuario.Responde(() => cambiada = controller.ConfigurarConexion(), dialogo => Usuario.Pulsa(dialogo, "Cancelar"));
            Assert.False(cambiada);
            // Assert.Same checks that Cancel keeps the very same InfoConexion object, not an equal
            // copy.
            Assert.Same(original, controller.ObtenerConecction());

            Usuario.Responde(() => cambiada = controller.ConfigurarConexion(), dialogo =>
            {
                Usuario.Control<RadioButton>(dialogo, "radioServidor").Checked = true;
                Usuario.Control<TextBox>(dialogo, "textServidor").Text = "otro-servidor";
                // Unchecking Windows authentication is what makes the new connection use the typed
                // user and password, as the IntegratedSecurity assertion below checks.
                Usuario.Control<CheckBox>(dialogo, "checkWindows").Checked = false;
                Usuario.Control<TextBox>(dialogo, "textUsuario").Text = "ana";
                Usuario.Control<TextBox>(dialogo, "textPassword").Text = "pw";
                Usuario.Pulsa(dialogo, "Aceptar");
            });
            Assert.True(cambiada);
            var nueva = controller.ObtenerConecction();
            Assert.Equal(new[] { "otro-servidor", "ana", "pw" }, new[] { nueva.Server, nueva.UserName, nueva.Password });
            Assert.False(nueva.IntegratedSecurity);
        }

        [Fact]
        public void MostrarDialogoM1ListsTheValidProjectWithItsDetailAndReturnsIt()
        {
            var controller = new DataBaseAdminController(Servidor.Conexion(), DatabaseServicesFactoryM4.modulo1);
            ProjectSessionInfo elegida = null;
            Usuario.Responde(() => elegida = controller.MostrarDialogoM1(), dialogo =>
            {
                var grid = Usuario.Control<GridControl>(dialogo, "gridProyectos");
                // Here DataSource is read as a non-generic IList holding one ProjectSessionInfo.
                Assert.Equal("ProyectoPrueba", Assert.Single((System.Collections.IList)grid.DataSource) is ProjectSessionInfo p ? p.DataBaseName : null);
                string detalle = Usuario.Control<TextBox>(dialogo, "textDetalle").Text;
                Assert.Contains("Escuela primaria", detalle);
                Assert.Contains("Constructora Norte", detalle);
                // The amount is formatted with the current culture's N2 pattern, so the expected
                // text matches the dialog on any locale.
                Assert.Contains(1234567.89m.ToString("N2"), detalle);
                Assert.Contains("2.3", detalle);
                Usuario.Pulsa(dialogo, "Abrir");
            });
            Assert.Equal("ProyectoPrueba", elegida.DataBaseName);
            // The returned session takes its Path and UserId from the controller's connection: the
            // server name and the "opus" login.
            Assert.Equal(Servidor.Nombre, elegida.Path);
            Assert.Equal("opus", elegida.UserId);
        }
    }
}
