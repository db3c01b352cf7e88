/*
 * Lists the projects from a BuscarProyectoController in a grid, shows the summary of the focused
 * row in a text box, and returns the selected rows after the dialog closes. The controller is
 * stored before the list loads, because the constructor reads it to set multiselect and to fetch
 * the list. The server button reloads the list only when the controller reports that the server
 * changed. The single grid column binds to the DataBaseName property of the listed objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Jalrerex.Windows.ProjectSession;

namespace Jalrerex.Commons.Services.Utility.DataBaseManagement.Dialogos
{
    /// <summary>
    /// The project search dialog: the projects of the controller's server, the summary of the
    /// highlighted one, and a button to change the server.
    /// </summary>
    public class BuscarProyecto : XtraForm
    {
        private readonly BuscarProyectoController controller;

        private GroupControl groupControlProyectos;
        private DevExpress.XtraGrid.GridControl gridProyectos;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private GridColumn gridColumnDatabaseName;
        private TextBox textDetalle;
        private SimpleButton simpleButtonServidor;
        private SimpleButton simpleButtonAbrir;
        private SimpleButton simpleButtonCancelar;

        public BuscarProyecto(BuscarProyectoController unController)
        {
            InitializeComponent();
            controller = unController;
            gridView.OptionsSelection.MultiSelect = controller.PermitirSeleccionMultiple;
            MostrarListaProyectos();
        }

        public List<ProjectSessionInfoBase> ObtenerSeleccion()
        {
            // Maps the grid's row handles to their data objects and drops any that are not
            // ProjectSessionInfoBase; with nothing selected the list is empty.
            return gridView.GetSelectedRows().Select(fila => gridView.GetRow(fila)).OfType<ProjectSessionInfoBase>().ToList();
        }

        private void MostrarListaProyectos()
        {
            // The wait cursor covers the listing call, and the group caption shows the
            // connection's server name.
            using (new EvaluadorNet.WaitCursor())
            {
                groupControlProyectos.Text = controller.InfoConexion.Server;
                gridProyectos.DataSource = controller.ListarProyectos();
            }
        }

        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            var proyecto = gridView.GetFocusedRow() as ProjectSessionInfoBase;
            // The focused row is null when no row has focus, for example after the list is
            // replaced by an empty one; the detail text is then cleared.
            if (proyecto == null)
            {
                textDetalle.Text = string.Empty;
                return;
            }
            // Each change of focus asks the controller for the summary again.
            ProjectSessionExtract detalle = controller.ObtenerDetalle(proyecto);
            // The date uses the current culture's short format, and N2 gives two decimals with
            // group separators: 1234.5 shows as 1,234.50 in a culture that groups with commas.
            textDetalle.Text = string.Join(Environment.NewLine,
                "Descripción: " + detalle.Descripcion, "Autor: " + detalle.Autor, "Creación: " + detalle.FechaCreacion.ToShortDateString(),
                "Cliente: " + detalle.Cliente, "Importe: " + detalle.Monto.ToString("N2"), "Ubicación: " + detalle.Ubicacion, "Versión: " + detalle.Version);
        }

        private void simpleButtonServidor_Click(object sender, EventArgs e)
        {
            if (controller.CambiarServidor())
                MostrarListaProyectos();
        }

        private void InitializeComponent()
        {
            this.groupControlProyectos = new GroupControl { Name = "groupControlProyectos", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(260, 248) };
            this.gridProyectos = new DevExpress.XtraGrid.GridControl { Name = "gridProyectos", Dock = DockStyle.Fill };
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "gridView", GridControl = this.gridProyectos };
            this.gridColumnDatabaseName = new GridColumn { Name = "gridColumnDatabaseName", Caption = "Nombre", FieldName = "DataBaseName", Visible = true, VisibleIndex = 0 };
            this.textDetalle = new TextBox { Name = "textDetalle", Multiline = true, ReadOnly = true, Location = new System.Drawing.Point(280, 18), Size = new System.Drawing.Size(260, 242) };
            this.simpleButtonServidor = new SimpleButton { Name = "simpleButtonServidor", Text = "Servidor...", Location = new System.Drawing.Point(303, 266), Size = new System.Drawing.Size(75, 23) };
            this.simpleButtonAbrir = new SimpleButton { Name = "simpleButtonAbrir", Text = "Abrir", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(384, 266), Size = new System.Drawing.Size(75, 23) };
            this.simpleButtonCancelar = new SimpleButton { Name = "simpleButtonCancelar", Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(465, 266), Size = new System.Drawing.Size(75, 23) };
            this.gridProyectos.MainView = this.gridView;
            this.gridProyectos.ViewCollection.Add(this.gridView);
            this.gridView.Columns.Add(this.gridColumnDatabaseName);
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.groupControlProyectos.Controls.Add(this.gridProyectos);
            this.simpleButtonServidor.Click += new EventHandler(this.simpleButtonServidor_Click);
            this.AcceptButton = this.simpleButtonAbrir;
            this.CancelButton = this.simpleButtonCancelar;
            this.ClientSize = new System.Drawing.Size(552, 301);
            this.Controls.AddRange(new Control[] { this.groupControlProyectos, this.textDetalle, this.simpleButtonServidor, this.simpleButtonAbrir, this.simpleButtonCancelar });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuscarProyecto";
            this.ShowIcon = false;
            this.Text = "Buscar proyecto";
        }
    }
}
