/*
 * Runs FrmPrincipal on a fresh temporary folder and uses it only through its toolbar buttons and
 * dialogs. The constructor writes two linked workbooks, one inside a subfolder, plus a text file,
 * and opens the window on that folder. Tests read the tree through the full paths kept in each
 * node's Tag. Files created or deleted on disk are checked both on disk and in the tree. Dispose
 * closes the window and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentosVinculados;
using ExploradorDocumentos;
using Xunit;

namespace Back.Tests
{
    /// <summary>FrmPrincipal on a folder of documents, used through its own toolbar as a user clicks it.</summary>
    public class ExploradorTests : IDisposable
    {
        /// <summary>
        /// A new Guid per test instance keeps each test on its own folder.
        /// </summary>
        private readonly string raiz = Path.Combine(Path.GetTempPath(), "explorador-" + Guid.NewGuid().ToString("N"));
        private readonly string licitacion;
        private readonly string resumen;
        private readonly FrmPrincipal frm;

        public ExploradorTests()
        {
            Directory.CreateDirectory(Path.Combine(raiz, "Obra1"));
            licitacion = Path.Combine(raiz, "Obra1", "Licitacion.con.xls");
            resumen = Path.Combine(raiz, "Resumen.com.xls");
            // Empty files are enough for listing, copying and deleting. notas.txt is there to show
            // that a plain text file is not listed.
            foreach (var archivo in new[] { licitacion, resumen, Path.Combine(raiz, "notas.txt") }) File.WriteAllText(archivo, "");
            frm = Abrir(raiz);
        }

        public void Dispose()
        {
            frm.Close();
            Directory.Delete(raiz, true);
        }

        private static FrmPrincipal Abrir(string ruta)
        {
            // The controller gets a connection string and the same root path, and InitialPath
            // tells the window where to start.
            var ventana = new FrmPrincipal { Controller = new ExploradorDocumentosController("Data Source=127.0.0.1;Initial Catalog=EvaluadorPrueba", ruta), InitialPath = ruta };
            ventana.Show();
            // DoEvents lets the window finish its load handlers, so the tree is filled before the
            // test reads it.
            Application.DoEvents();
            return ventana;
        }

        private TreeView Arbol
        {
            get { return Usuario.Control<TreeView>(frm, "treeViewDocumentos"); }
        }

        private List<string> Listados()
        {
            // Nodes are listed depth-first, each folder before its children, which gives the order
            // Obra1, Licitacion, Resumen.
            return Todos(Arbol.Nodes).Select(n => (string)n.Tag).ToList();
        }

        private void Selecciona(string ruta)
        {
            // First throws when no node has that path, so a missing document fails the test here.
            Arbol.SelectedNode = Todos(Arbol.Nodes).First(n => (string)n.Tag == ruta);
        }

        private static IEnumerable<TreeNode> Todos(TreeNodeCollection nodos)
        {
            return nodos.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Todos(n.Nodes)));
        }

        private static void Pulsa(Form ventana, string boton)
        {
            // Searches every ToolStrip on the window and clicks the first ToolStripButton whose
            // Text matches, for example "Nuevo" or "Diseñar".
            Usuario.Controles(ventana).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(b => b.Text == boton).PerformClick();
        }

        private static Action<Form> NuevoDocumento(string tipo, string nombre)
        {
            return dialogo =>
            {
                // The radio button name is built from the type, so "Concurso" selects
                // radioConcurso.
                Usuario.Control<RadioButton>(dialogo, "radio" + tipo).Checked = true;
                Usuario.Control<TextBox>(dialogo, "textNombre").Text = nombre;
                Usuario.Pulsa(dialogo, "Aceptar");
            };
        }

        [Fact]
        public void TheWindowListsTheFoldersAndLinkedDocuments()
        {
            Assert.Equal(new[] { Path.Combine(raiz, "Obra1"), licitacion, resumen }, Listados());
        }

        [Fact]
        public void NuevoCreatesTheDocumentBesideTheSelectedOneOrInTheInitialPath()
        {
            Selecciona(licitacion);
            // With Licitacion selected, a Concurso document goes into Obra1, beside it, and takes
            // the .con.xls extension.
            Usuario.Responde(() => Pulsa(frm, "Nuevo"), NuevoDocumento("Concurso", "Oferta"));
            string oferta = Path.Combine(raiz, "Obra1", "Oferta.con.xls");
            Assert.True(File.Exists(oferta));
            Assert.Contains(oferta, Listados());

            // A Comparativo document takes .com.xls and, as asserted, lands in the root folder.
            Usuario.Responde(() => Pulsa(frm, "Nuevo"), NuevoDocumento("Comparativo", "Cuadro"));
            Assert.Contains(Path.Combine(raiz, "Cuadro.com.xls"), Listados());

            // Files are counted across all subfolders, so Cancel must create nothing anywhere.
            int antes = Directory.GetFiles(raiz, "*", SearchOption.AllDirectories).Length;
            Usuario.Responde(() => Pulsa(frm, "Nuevo"), dialogo => Usuario.Pulsa(dialogo, "Cancelar"));
            Assert.Equal(antes, Directory.GetFiles(raiz, "*", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void DisenarOpensOnlyLinkedDocumentsInTheDesigner()
        {
            Selecciona(resumen);
            Pulsa(frm, "Diseñar");
            // Diseñar starts a new Excel application whose only workbook is the selected file.
            Assert.Equal(resumen, Excel.Application.Instances.Last().Workbooks.Single().FullName);

            // Later attempts must not start any instance, which is checked against this count at
            // the end.
            int abiertos = Excel.Application.Instances.Count;
            Selecciona(Path.Combine(raiz, "Obra1"));
            string alerta = null;
            // A folder is not a linked document, so the click only shows a box captioned "OPUS".
            Usuario.Responde(() => Pulsa(frm, "Diseñar"), mensaje => { alerta = mensaje.Text; Usuario.Pulsa(mensaje, "OK"); });
            Assert.Equal("OPUS", alerta);

            Arbol.SelectedNode = null;
            Usuario.Responde(() => Pulsa(frm, "Diseñar"), mensaje => Usuario.Pulsa(mensaje, "OK"));

            // A window opened with an empty initial path also refuses Diseñar with a message.
            var sinRuta = Abrir("");
            Usuario.Responde(() => Pulsa(sinRuta, "Diseñar"), mensaje => Usuario.Pulsa(mensaje, "OK"));
            sinRuta.Close();
            Assert.Equal(abiertos, Excel.Application.Instances.Count);
        }

        [Fact]
        public void EliminarDeletesTheDocumentOnlyWhenConfirmed()
        {
            Selecciona(licitacion);
            // Answering No to the confirmation leaves the file on disk.
            Usuario.Responde(() => Pulsa(frm, "Eliminar"), mensaje => Usuario.Pulsa(mensaje, "No"));
            Assert.True(File.Exists(licitacion));

            // With nothing selected nothing is asked, so the one Yes answers the second click.
            Arbol.SelectedNode = null;
            Usuario.Responde(() => { Pulsa(frm, "Eliminar"); Selecciona(licitacion); Pulsa(frm, "Eliminar"); }, mensaje => Usuario.Pulsa(mensaje, "Yes"));
            Assert.False(File.Exists(licitacion));
            Assert.DoesNotContain(licitacion, Listados());
        }

        [Fact]
        public void CopiarSavesACopyUnderTheChosenName()
        {
            string copia = Path.Combine(raiz, "Copia.com.xls");
            Selecciona(resumen);
            Usuario.Responde(() => Pulsa(frm, "Copiar"), dialogo =>
            {
                // The one editable ComboBox of exactly that type in the save dialog takes the full
                // target path, and Save writes the copy there.
                Usuario.Controles(dialogo).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = copia;
                Usuario.Pulsa(dialogo, "Save");
            });
            Assert.True(File.Exists(copia));
            // The copy must also appear in the tree after saving, not only on disk.
            Assert.Contains(copia, Listados());
        }
    }
}
