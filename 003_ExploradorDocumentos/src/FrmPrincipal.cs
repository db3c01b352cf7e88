using DevExpress.XtraBars;
using DocumentosVinculados;
using EvaluadorNet;
using EvaluadorNet.Comunes;
using PropuestasIntercambio;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ExploradorDocumentos
{
    public partial class FrmPrincipal : Form
    {
        /// <summary>
        /// Constructor con el proceso inicial
        /// </summary>
        public FrmPrincipal()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Obtiene o establece la ruta inicial del explorador
        /// </summary>
        [Browsable(false)]
        public string InitialPath { get; set; }

        /// <summary>
        /// Obtiene o establece el controlador del explorador
        /// </summary>
        [Browsable(false)]
        public ExploradorDocumentosController Controller { get; set; }

        /// <summary>
        /// Evento que se ejecuta cuando la ventana carga,
        /// aqui se inicializa la ruta del explorador
        /// </summary>
        /// <param name="sender">Objeto que origina el evento</param>
        /// <param name="e">Argumentos del evento</param>
        private void FrmPrincipal_Load(object sender, EventArgs e)
        {
            this.exploradorDocumentosView.InitialPath = this.InitialPath;
        }

        /// <summary>
        /// Evento que se ejecuta cuando se selecciona el elemento Nuevo
        /// </summary>
        /// <param name="sender">Objeto que origina el evento</param>
        /// <param name="e">Argumentos del evento</param>
        private void barButtonItemNuevo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // New documents go in the folder of the selected item. When nothing is selected, the
            // result is null and the initial path is used instead.
            string carpeta = Path.GetDirectoryName(this.exploradorDocumentosView.SelectedItem);
            if (string.IsNullOrEmpty(carpeta))
            {
                carpeta = this.exploradorDocumentosView.InitialPath;
            }

            // When neither a selected item nor an initial path gives a folder, the click does
            // nothing and shows no message.
            if (!string.IsNullOrEmpty(carpeta))
            {
                this.ShowExcelAddin(carpeta);
                // The refresh also runs when no document was created.
                this.exploradorDocumentosView.ActualizarExplorador();
            }
        }

        /// <summary>
        /// Despliega el complemento de excel
        /// </summary>
        /// <param name="carpeta">Carpeta de los documentos vinculados</param>
        private void ShowExcelAddin(string carpeta)
        {
            // Crear documentos
            NuevoDocumentoInfo nuevoDocumento = this.Controller.CrearNuevoDocumento();
            // An empty document type from the controller ends creation here, and the designer is
            // not opened.
            if (string.IsNullOrEmpty(nuevoDocumento.TipoDocumento))
            {
                return;
            }

            // Complemento de Excel
            var documentController = new BookDesignerExcel(
                    carpeta + Path.DirectorySeparatorChar + nuevoDocumento.NombreDocumento,
                    nuevoDocumento.RutaDocumentoBase,
                    nuevoDocumento.TipoDocumento,
                    nuevoDocumento.CadenaConexionDatos,
                    true);
            // The target path is folder, separator and name. For example, "C:\Docs" and "A" give
            // "C:\Docs\A".
            documentController.Show();
        }

        /// <summary>
        /// Despliega el complemento de excel
        /// </summary>
        /// <param name="path">Ruta del documento vinculado</param>
        private void AbrirExcelAddin(string path)
        {
            // The initial path goes to the designer as its base path, so an empty one is rejected
            // before the type is checked.
            if (string.IsNullOrEmpty(this.exploradorDocumentosView.InitialPath))
            {
                this.Alerta("La ruta de plantillas no puede estar vacía.");
                return;
            }

            // The type comes from text found in the file name. Because the ".com" check runs
            // second, a name holding both ".con" and ".com" is opened as DocumentoComparativo.
            var documentoTipo = string.Empty;
            // Validar documento con extension .con = Concurso
            if (Path.GetFileName(path).Contains(".con"))
            {
                documentoTipo = "DocumentoConcurso";
            }
            // Validar documento con extension .com = Comparativo
            if (Path.GetFileName(path).Contains(".com"))
            {
                documentoTipo = "DocumentoComparativo";
            }

            if (string.IsNullOrEmpty(documentoTipo))
            {
                this.Alerta("El archivo seleccionado es invalido.");
                return;
            }
            
            // Complemento de Excel
            var documentController = new BookDesignerExcel(
                    path,
                    this.exploradorDocumentosView.InitialPath,
                    documentoTipo,
                    this.Controller.ObtenerCadenaDeConexion(),
                    true);
            // The connection string is fetched from the controller each time a document is opened.
            documentController.Show();
        }

        /// <summary>
        /// Evento que se ejecuta cuando se selecciona el elemento Abrir
        /// </summary>
        /// <param name="sender">Objeto que origina el evento</param>
        /// <param name="e">Argumentos del evento</param>
        private void barButtonItemDiseniarDoc_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With nothing selected the empty path is alerted as an invalid file.
            string documento = this.exploradorDocumentosView.SelectedItem ?? string.Empty;
            this.AbrirExcelAddin(documento);
        }

        private void Alerta(string mensaje)
        {
            DevExpress.XtraEditors.XtraMessageBox.Show(mensaje, "OPUS", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Evento que se ejecuta cuando se selecciona el elemento Eliminar Documento
        /// </summary>
        /// <param name="sender">Objeto que origina el evento</param>
        /// <param name="e">Argumentos del evento</param>
        private void barButtonItemEliminarDoc_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Obtiene la ruta del documento seleccionado
            string documento = this.exploradorDocumentosView.SelectedItem;
            // Obtiene el nombre del documento
            string nombreDocumento = Path.GetFileNameWithoutExtension(documento);
            // Only an existing file is asked about, and it is removed only on Yes; with nothing or
            // a folder selected nothing happens. The message shows the name minus its last
            // extension, so "C:\Docs\A.con.xls" appears as "A.con".
            if (File.Exists(documento) && MessageBox.Show(
                $"El documento vinculado \"{nombreDocumento}\" será eliminado de manera definitiva ¿Desea continuar?",
                Application.ProductName,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The refresh comes after the deletion, inside the same wait cursor, so the tree
                // no longer lists the removed file.
                using (new WaitCursor())
                {
                    // Elimina el documento
                    this.Controller.EliminarDocumentoVinculado(documento);
                    // Actualiza el explorador de documentos
                    this.exploradorDocumentosView.ActualizarExplorador();
                }
            }
        }

        /// <summary>
        /// Evento que se ejecuta cuando se selecciona el elemento Ayuda del menú
        /// </summary>
        /// <param name="sender">Objeto que origina el evento</param>
        /// <param name="e">Argumentos del evento</param>
        private void barButtonItemAyuda_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The help file must sit next to the executable. The topic name must match a page
            // inside it.
            string filePath = Application.StartupPath + "\\EvaluadorPropuestas.chm";
            Help.ShowHelp(this, filePath, HelpNavigator.Topic, "Diseñador_de_documentos_vinculados.htm");
        }

        /// <summary>
        /// Evento que se ejecuta cuando se selecciona el elemento Copiar documento del menú
        /// </summary>
        /// <param name="sender">Objeto que origina el evento</param>
        /// <param name="e">Argumentos del evento</param>
        private void barButtonItemCopiar_ItemClick(object sender, ItemClickEventArgs e)
        {
            string documento = this.exploradorDocumentosView.SelectedItem;
            // Obtiene la ruta del documento
            string defaultpath = Path.GetDirectoryName(documento);
            using (new WaitCursor())
            {
                // When the selected path is not an existing file, the copy is skipped and the
                // explorer is not refreshed.
                if (File.Exists(documento))
                {
                    using (SaveFileDialog dialog = new SaveFileDialog())
                    {
                        // Any path without ".con" gets the comparativo filter.
                        if (documento.Contains(".con")) {
                            dialog.Filter = "Archivos de Concurso|*.con.xls";
                        } else {
                            dialog.Filter = "Archivos de Comparativo|*.com.xls";
                        }
                        dialog.Title = "Agregue el nombre y seleccionar ruta donde desea guardar la copia.";
                        dialog.InitialDirectory = defaultpath;
                        // The explorer is refreshed after the dialog closes, even when it was
                        // cancelled.
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // Overwrite is passed as true. The save dialog asks before replacing
                            // an existing file by default, so the copy does not ask again.
                            File.Copy(documento, dialog.FileName, true);
                        }

                        // Actualiza el explorador de documentos
                        this.exploradorDocumentosView.ActualizarExplorador();
                    }
                }
            }
        }

        /// <summary>
        /// Evento que se ejecuta cuando se selecciona el elemento Pegar documento del menú
        /// </summary>
        /// <param name="sender">Objeto que origina el evento</param>
        /// <param name="e">Argumentos del evento</param>
        private void barButtonItemPegar_ItemClick(object sender, ItemClickEventArgs e)
        {

        }
    }
}
