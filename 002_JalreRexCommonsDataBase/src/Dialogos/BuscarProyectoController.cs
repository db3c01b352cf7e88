/*
 * Opens the project search form and hands it this controller, so the form can list databases, get
 * details and change server through the internal members over one shared InfoConexion.
 * CambiarServidor and MostrarBusquedaDePropuestasLocal replace that connection. Listing and detail
 * read it each time they are called. The selection is stored only when the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using JalreRex.Commons.DataBase.Services;
using Jalrerex.Windows.ProjectSession;
using JalreRex.Windows.ProjectSession;

namespace Jalrerex.Commons.Services.Utility.DataBaseManagement.Dialogos
{
    /// <summary>
    /// Drives the project search dialog: lists the module's databases that pass the validation, gives
    /// the detail of the highlighted one, and keeps the connection the dialog ends on.
    /// </summary>
    public class BuscarProyectoController
    {
        private readonly string modulo;
        private readonly string localDbInstanceName;
        private readonly Func<ProjectSessionInfoBase, InfoConexion, ProjectSessionExtract> obtenerDetalle;
        private readonly Func<string, InfoConexion, bool> validar;
        /// <summary>
        /// Starts empty, so ObtenerPropuestasSeleccionadas gives an empty list, not null, before
        /// any search ends with OK; a cancelled search keeps the earlier selection.
        /// </summary>
        private List<ProjectSessionInfoBase> seleccionadas = new List<ProjectSessionInfoBase>();

        public BuscarProyectoController(string modulo, InfoConexion infoConexion, string localDbInstanceName,
                                        Func<ProjectSessionInfoBase, InfoConexion, ProjectSessionExtract> obtenerDetalle,
                                        Func<string, InfoConexion, bool> validar, bool permitirSeleccionMultiple)
        {
            this.modulo = modulo;
            InfoConexion = infoConexion;
            this.localDbInstanceName = localDbInstanceName;
            this.obtenerDetalle = obtenerDetalle;
            this.validar = validar;
            PermitirSeleccionMultiple = permitirSeleccionMultiple;
        }

        /// <summary>
        /// Has a private setter because the server can change while the controller lives; callers
        /// should read it after the dialog to learn the connection it ended on.
        /// </summary>
        public InfoConexion InfoConexion { get; private set; }

        public bool PermitirSeleccionMultiple { get; }

        public DialogResult MostrarDialogoDeBusqueda()
        {
            using (var frm = new BuscarProyecto(this))
            {
                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK)
                    seleccionadas = frm.ObtenerSeleccion();
                return result;
            }
        }

        /// <summary>The same dialog over the LocalDB instance, keeping the folder of the files.</summary>
        public DialogResult MostrarBusquedaDePropuestasLocal()
        {
            // Switches to the LocalDB instance with integrated security and empty credentials,
            // carrying over DataBase (the folder of the files) or null when there was no
            // connection yet.
            InfoConexion = new InfoConexion(localDbInstanceName, "", "", true, InfoConexion == null ? null : InfoConexion.DataBase);
            return MostrarDialogoDeBusqueda();
        }

        public List<ProjectSessionInfoBase> ObtenerPropuestasSeleccionadas()
        {
            return seleccionadas;
        }

        /// <summary>A database whose validation fails on the server counts as not valid.</summary>
        internal List<ProjectSessionInfo> ListarProyectos()
        {
            // The validator runs once per session found, with that session's database name; only
            // SqlException is swallowed, any other exception stops the listing.
            return new DatabaseDiscoveryService().ObtenerListaDeSesiones(InfoConexion, modulo).Where(sesion =>
            {
                try { return validar(sesion.DataBaseName, InfoConexion); }
                catch (SqlException) { return false; }
            }).ToList();
        }

        internal ProjectSessionExtract ObtenerDetalle(ProjectSessionInfoBase proyecto)
        {
            return obtenerDetalle(proyecto, InfoConexion);
        }

        /// <summary>False when the user cancels the connection dialog, which keeps the connection.</summary>
        internal bool CambiarServidor()
        {
            var connectionController = new ConfigurarConexionSqlController();
            // Passes the current connection as the dialog's defaults; on OK it is replaced by the
            // one entered.
            if (connectionController.MostrarDialogo(localDbInstanceName, string.Empty, false, InfoConexion) != DialogResult.OK)
                return false;
            InfoConexion = connectionController.ObtenerConexion();
            return true;
        }
    }
}
