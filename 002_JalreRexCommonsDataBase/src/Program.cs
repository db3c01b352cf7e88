/*
 * Entry point that builds a connection from the saved default server settings, shows the database
 * administration dialog for the Evaluador module and prints the chosen database name to the
 * console.
 */
using System;
using System.Windows.Forms;
using JalreRex.Commons.DataBase.Dialogos;
using JalreRex.Commons.DataBase.Services;

namespace JalreRex.Commons.DataBase
{
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var controller = new DataBaseAdminController(new DefaultDataServerService().GetCurrentInfoConexion(), DatabaseServicesFactoryM4.modulo4);
            // A null session means nothing was chosen, so nothing is printed.
            var sesion = controller.MostrarDialogo(null);
            if (sesion != null)
                Console.WriteLine(sesion.DataBaseName);
        }
    }
}
