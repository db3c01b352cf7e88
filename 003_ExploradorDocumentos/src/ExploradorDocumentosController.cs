/*
 * Holds the project's connection string and the documents' root folder, passes both on with each
 * new-document request, and deletes documents by path. CrearNuevoDocumento builds a modal dialog
 * in code and turns the user's choice into a NuevoDocumentoInfo. The radio buttons set both the
 * type name and the file suffix.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EvaluadorNet.Comunes;

namespace DocumentosVinculados
{
    /// <summary>
    /// Crea y elimina los documentos vinculados a los datos de un proyecto
    /// </summary>
    public class ExploradorDocumentosController
    {
        private readonly string cadenaConexion;
        private readonly string rutaDocumentos;

        /// <param name="cadenaConexion">Cadena de conexión del proyecto al que se vinculan los documentos</param>
        /// <param name="rutaDocumentos">Carpeta raíz de los documentos</param>
        public ExploradorDocumentosController(string cadenaConexion, string rutaDocumentos)
        {
            this.cadenaConexion = cadenaConexion;
            this.rutaDocumentos = rutaDocumentos;
        }

        public string ObtenerCadenaDeConexion()
        {
            return this.cadenaConexion;
        }

        /// <summary>
        /// Pregunta el tipo (Concurso o Comparativo) y el nombre del nuevo documento
        /// </summary>
        public NuevoDocumentoInfo CrearNuevoDocumento()
        {
            // The controls are added to the form, so disposing the form at the end of the using
            // block also disposes them.
            using (var dialogo = new Form { Text = "Nuevo documento", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(300, 130), MaximizeBox = false, MinimizeBox = false, ShowIcon = false })
            {
                var radioConcurso = new RadioButton { Name = "radioConcurso", Text = "Concurso", Checked = true, Location = new Point(12, 12), AutoSize = true };
                var radioComparativo = new RadioButton { Name = "radioComparativo", Text = "Comparativo", Location = new Point(120, 12), AutoSize = true };
                var textNombre = new TextBox { Name = "textNombre", Location = new Point(12, 48), Size = new Size(276, 20) };
                var aceptar = new Button { Text = "Aceptar", DialogResult = DialogResult.OK, Location = new Point(132, 92) };
                var cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(213, 92) };
                dialogo.Controls.AddRange(new Control[] { radioConcurso, radioComparativo, textNombre, aceptar, cancelar });
                dialogo.AcceptButton = aceptar;
                dialogo.CancelButton = cancelar;
                // Closing the window or pressing Escape also returns Cancel.
                if (dialogo.ShowDialog() != DialogResult.OK)
                {
                    // Callers detect a cancel by the empty TipoDocumento; NombreDocumento and both
                    // paths stay null.
                    return new NuevoDocumentoInfo { TipoDocumento = string.Empty };
                }
                // The suffix follows the chosen type: "Obra" with Comparativo gives
                // "Obra.com.xls", and an empty name with Concurso gives ".con.xls".
                return new NuevoDocumentoInfo
                {
                    TipoDocumento = radioConcurso.Checked ? "DocumentoConcurso" : "DocumentoComparativo",
                    NombreDocumento = textNombre.Text + (radioConcurso.Checked ? ".con.xls" : ".com.xls"),
                    RutaDocumentoBase = this.rutaDocumentos,
                    CadenaConexionDatos = this.cadenaConexion
                };
            }
        }

        public void EliminarDocumentoVinculado(string path)
        {
            // File.Delete does nothing for a missing file, but it throws when the folder is
            // missing, the path is invalid or the file is in use.
            File.Delete(path);
        }
    }
}
