/*
 * Starts the document explorer. The user first picks an Evaluador project from the current default
 * server, and its connection string is built. The main form then opens on the folder given as the
 * first argument.
 */
using System;
using System.Windows.Forms;
using DocumentosVinculados;
using JalreRex.Commons.DataBase.Dialogos;
using JalreRex.Commons.DataBase.Services;
using Jalrerex.Commons.Services.Utility.DataBaseManagement;

namespace ExploradorDocumentos
{
    static class Program
    {
        /// <summary>
        /// Elige el proyecto del módulo Evaluador y abre el explorador en la carpeta del primer argumento
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The project dialog runs before the main form, so the explorer's controller receives
            // the connection string of the chosen project.
            var proyecto = new DataBaseAdminController(new DefaultDataServerService().GetCurrentInfoConexion(), DatabaseServicesFactoryM4.modulo4).MostrarDialogo(null);
            // With no project chosen the connection string is empty and the explorer still opens;
            // otherwise the connection is built only to read its ConnectionString and is never
            // opened.
            string cadenaConexion = proyecto == null ? string.Empty
                : SQLServerConnectionStringFactory.CreateDbConnection(proyecto.Path, proyecto.DataBaseName, proyecto.UserId, proyecto.Password, proyecto.IntegratedSecurity).ConnectionString;
            // Without arguments, both the controller and the form get an empty folder.
            string ruta = args.Length > 0 ? args[0] : string.Empty;
            Application.Run(new FrmPrincipal { Controller = new ExploradorDocumentosController(cadenaConexion, ruta), InitialPath = ruta });
        }
    }
}
