using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExploradorDocumentos
{
    /// <summary>
    /// Tree of the folders and linked documents (*.con.xls, *.com.xls) below the initial path
    /// </summary>
    public class ExploradorDocumentosView : UserControl
    {
        private readonly TreeView treeViewDocumentos;
        private string initialPath;

        public ExploradorDocumentosView()
        {
            this.treeViewDocumentos = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Name = "treeViewDocumentos" };
            this.Controls.Add(this.treeViewDocumentos);
        }

        /// <summary>
        /// Obtiene o establece la ruta inicial; al establecerla se muestra su contenido
        /// </summary>
        public string InitialPath
        {
            get { return this.initialPath; }
            set
            {
                this.initialPath = value;
                this.ActualizarExplorador();
            }
        }

        /// <summary>
        /// Ruta completa del elemento seleccionado, null cuando no hay ninguno
        /// </summary>
        public string SelectedItem
        {
            get { return this.treeViewDocumentos.SelectedNode == null ? null : (string)this.treeViewDocumentos.SelectedNode.Tag; }
        }

        /// <summary>
        /// Vuelve a leer la carpeta inicial
        /// </summary>
        public void ActualizarExplorador()
        {
            this.treeViewDocumentos.BeginUpdate();
            this.treeViewDocumentos.SelectedNode = null;
            this.treeViewDocumentos.Nodes.Clear();
            if (Directory.Exists(this.initialPath))
            {
                Agregar(this.treeViewDocumentos.Nodes, this.initialPath);
            }
            this.treeViewDocumentos.ExpandAll();
            this.treeViewDocumentos.EndUpdate();
        }

        private static void Agregar(TreeNodeCollection nodos, string carpeta)
        {
            foreach (string subcarpeta in Directory.GetDirectories(carpeta).OrderBy(d => d))
            {
                TreeNode nodo = nodos.Add(Path.GetFileName(subcarpeta));
                nodo.Tag = subcarpeta;
                Agregar(nodo.Nodes, subcarpeta);
            }
            foreach (string documento in Directory.GetFiles(carpeta, "*.con.xls").Concat(Directory.GetFiles(carpeta, "*.com.xls")).OrderBy(f => f))
            {
                nodos.Add(new TreeNode(Path.GetFileName(documento)) { Tag = documento });
            }
        }
    }
}
