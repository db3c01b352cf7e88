using System.Windows.Forms;

namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    /// <summary>
    /// Asks the user where the projects are: local database files on the LocalDB instance, or a
    /// server. The connection entered is read after the dialog closes with OK.
    /// </summary>
    public class ConfigurarConexionSqlController
    {
        private InfoConexion conexion;

        /// <summary>The third argument is not used here.</summary>
        public DialogResult MostrarDialogo(string localDbInstanceName, string descripcion, bool reservado, InfoConexion defaults)
        {
            using (var frm = new ConfigurarConexionSql(localDbInstanceName, descripcion, defaults))
            {
                DialogResult result = frm.ShowDialog();
                if (result == DialogResult.OK)
                    conexion = frm.ObtenerConexion();
                return result;
            }
        }

        public InfoConexion ObtenerConexion()
        {
            return conexion;
        }
    }
}
