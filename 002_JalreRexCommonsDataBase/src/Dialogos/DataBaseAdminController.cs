/*
 * Coordinates how a project database is chosen. It keeps the connection settings and module, asks
 * DatabaseDiscoveryService for the sessions on that connection, and opens BuscadorDeObras, which
 * calls back into GetDataBases and ConfigurarConexion. Settings given to the constructor can later
 * be replaced by ConfigurarConexion, and every lookup afterwards uses the new ones.
 * MostrarDialogoM1 instead takes the first session from ProjectService without showing any form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalreRex.Commons.DataBase.Services;
using JalreRex.Windows.ProjectSession;

using Jalrerex.Commons.Services.Utility.DataBaseManagement;

namespace JalreRex.Commons.DataBase.Dialogos {
    public class DataBaseAdminController {
        /// <summary>
        /// Holds the last list returned by GetDataBases; each call overwrites it.
        /// </summary>
        IList<ProjectSessionInfo> databasesList;
        private InfoConexion connectionSettings = null;
        String Modulo;

        /// <summary>
        /// Both fields are stored only for a non-empty modulo. Otherwise connectionSettings stays
        /// null, and GetDataBases and ObtenerRepositorioPorNombre return null.
        /// </summary>
        public DataBaseAdminController(InfoConexion infoConexion, string modulo) {
            if (!String.IsNullOrEmpty(modulo)) {
                Modulo = modulo;
                connectionSettings = infoConexion;
            }
        }

        public ProjectSessionInfo MostrarDialogoM1() {
            IList<ProjectSessionInfo> sesiones = ProjectService.BuscarListaDeSesiones(connectionSettings, false, false, Modulo);
            if (sesiones != null && sesiones.Count > 0) {
                return sesiones[0];
            }
            return null;
        }

        /// <summary>
        /// Returns null on Cancel, and also on OK when the grid never reported a focused row.
        /// </summary>
        public ProjectSessionInfo MostrarDialogo(string titulo) {
            // creamos un formulario
            using (var frm = new BuscadorDeObras(this)) {
                // lo mostramos y en caso de ser tildado en OK --->
                if (frm.MostrarDialogo(titulo) == DialogResult.OK) {
                    // devolvemos la sesion Info seleccionada
                    return frm.ObtenerSesionSeleccionada();
                }
            }
            // si el botón no era OK devolvemos nulo
            return null;
        }

        /// <summary>
        /// Returns all databases list
        /// </summary>
        public IList<ProjectSessionInfo> GetDataBases() {
            if (connectionSettings == null) return null;

            var service = new DatabaseDiscoveryService();
            databasesList = service.ObtenerListaDeSesiones(connectionSettings, Modulo);
            return databasesList;
        }

        public ProjectSessionInfo ObtenerRepositorioPorNombre(string nombreDB) {
            if (connectionSettings == null) return null;

            var service = new DatabaseDiscoveryService();
            return service.ObtenerUltimaSesionAbierta(connectionSettings, Modulo, nombreDB);
        }

        public bool ExisteNombreDB(string nombreDB) {
            var service = new DatabaseDiscoveryService();
            return service.ExisteNombreDB(connectionSettings, nombreDB);
        }

        public bool ConfigurarConexion() {
            var connectionController = new ConfigurarConexionSqlController();
            const string descripcion = "Seleccione la carpeta donde desea guardar sus proyectos.";
            var defaults = new InfoConexion(string.Empty, string.Empty, string.Empty, true, null);

            // The dialog opens on the LocalDB instance name with empty defaults. Any result other
            // than OK returns false and keeps the previous settings.
            if (connectionController.MostrarDialogo(DatabaseServicesFactoryM4.LocalDbInstanceName, descripcion, false, defaults) != DialogResult.OK)
                return false;

            // Replaces only the settings; Modulo keeps the value given to the constructor.
            connectionSettings = connectionController.ObtenerConexion();
            return true;
        }

        public InfoConexion ObtenerConecction() {
            return connectionSettings;
        }
    }
}
