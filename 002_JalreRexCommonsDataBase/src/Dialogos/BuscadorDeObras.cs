/*
 * Modal dialog that lists the project databases a DataBaseAdminController finds and lets the user
 * pick one. The list is loaded once in the constructor, and again after the hidden Buscar button
 * reconfigures the connection. Grid focus changes keep selectedSessionInfo current. The caller
 * reads it through ObtenerSesionSeleccionada once MostrarDialogo returns OK from the Abrir button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;

using JalreRex.Windows.ProjectSession;

using Jalrerex.Commons.Services.Utility.DataBaseManagement;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace JalreRex.Commons.DataBase.Dialogos {
    public class BuscadorDeObras : XtraForm {
        private const string errorServer = "No se encontraron obras en el servidor. En Opciones, asegurese que el servidor sea el correcto.";
        private readonly DataBaseAdminController controller;

        /// <summary>
        /// Set only by gridView_FocusedRowChanged. It is null until the grid reports a focused row,
        /// and also when the focused row is not a ProjectSessionInfo.
        /// </summary>
        private ProjectSessionInfo selectedSessionInfo;

        #region Form Designer controls

        private IContainer components;

        private GroupControl groupControl1;
        private DevExpress.XtraGrid.GridControl gridProyectos;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private GridColumn gridColumnDatabaseName;
        private GridColumn gridColumnPath;
        private SimpleButton simpleButtonCancelar;
        private SimpleButton simpleButtonAbrir;

        private SimpleButton simpleButtonBuscar;

        #endregion

        public BuscadorDeObras(DataBaseAdminController unController) {
            // The designer controls must exist and the controller must be assigned before the list
            // loads, because MostrarListaProyectos both asks the controller for data and fills
            // gridProyectos.
            InitializeComponent();
            controller = unController;
            MostrarListaProyectos();
        }

        public DialogResult MostrarDialogo(string titulo) {
            // A null or empty title keeps the designer captions, "Abrir un repositorio" and
            // "Repositorios".
            if (!String.IsNullOrEmpty(titulo)) {
                Text = titulo;
                groupControl1.Text = "Obras";
            }
            return ShowDialog();
        }

        private void MostrarListaProyectos() {
            using (new EvaluadorNet.WaitCursor()) {
                IList<ProjectSessionInfo> bases = controller.GetDataBases();
                // On a null or empty result the warning is shown and the grid keeps whatever
                // DataSource it already had.
                if (bases == null || bases.Count == 0) {
                    XtraMessageBox.Show(errorServer, "OPUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                gridProyectos.DataSource = bases;
            }
        }

        public ProjectSessionInfo ObtenerSesionSeleccionada() {
            return selectedSessionInfo;
        }

        private void simpleButtonBuscar_Click(object sender, EventArgs e) {
            // A cancelled connection dialog returns here, leaving the current list and connection
            // untouched.
            if (controller.ConfigurarConexion() == false) return;

            Cursor = Cursors.WaitCursor;
            try {
                MostrarListaProyectos();
            } finally {
                Cursor = Cursors.Default;
            }
        }

        private void simpleButtonAbrir_Click(object sender, EventArgs e) {
        }

        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            selectedSessionInfo = this.gridView.GetFocusedRow() as ProjectSessionInfo;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region CódigoAutogenerado del diseñador de formularios de Windows

        private void InitializeComponent() {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.gridProyectos = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDatabaseName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.simpleButtonCancelar = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAbrir = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonBuscar = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridProyectos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.gridProyectos);
            this.groupControl1.Location = new System.Drawing.Point(12, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(363, 248);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "Repositorios";
            // 
            // gridProyectos
            // 
            this.gridProyectos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProyectos.Location = new System.Drawing.Point(2, 21);
            this.gridProyectos.MainView = this.gridView;
            this.gridProyectos.Name = "gridProyectos";
            this.gridProyectos.Size = new System.Drawing.Size(359, 225);
            this.gridProyectos.TabIndex = 0;
            this.gridProyectos.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDatabaseName,
            this.gridColumnPath});
            this.gridView.GridControl = this.gridProyectos;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowColumnResizing = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            // 
            // gridColumnDatabaseName
            // 
            this.gridColumnDatabaseName.Caption = "Nombre";
            this.gridColumnDatabaseName.FieldName = "DataBaseName";
            this.gridColumnDatabaseName.Name = "gridColumnDatabaseName";
            this.gridColumnDatabaseName.OptionsColumn.AllowEdit = false;
            this.gridColumnDatabaseName.OptionsColumn.ReadOnly = true;
            this.gridColumnDatabaseName.Visible = true;
            this.gridColumnDatabaseName.VisibleIndex = 0;
            // 
            // gridColumnPath
            // 
            this.gridColumnPath.Caption = "Ubicación";
            this.gridColumnPath.FieldName = "Path";
            this.gridColumnPath.Name = "gridColumnPath";
            this.gridColumnPath.OptionsColumn.AllowEdit = false;
            this.gridColumnPath.OptionsColumn.ReadOnly = true;
            this.gridColumnPath.Visible = true;
            this.gridColumnPath.VisibleIndex = 1;
            // 
            // simpleButtonCancelar
            // 
            this.simpleButtonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancelar.Location = new System.Drawing.Point(300, 266);
            this.simpleButtonCancelar.Name = "simpleButtonCancelar";
            this.simpleButtonCancelar.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonCancelar.TabIndex = 1;
            this.simpleButtonCancelar.Text = "Cancelar";
            // 
            // simpleButtonAbrir
            // 
            this.simpleButtonAbrir.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonAbrir.Location = new System.Drawing.Point(219, 266);
            this.simpleButtonAbrir.Name = "simpleButtonAbrir";
            this.simpleButtonAbrir.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonAbrir.TabIndex = 2;
            this.simpleButtonAbrir.Text = "Abrir";
            this.simpleButtonAbrir.Click += new System.EventHandler(this.simpleButtonAbrir_Click);
            // 
            // simpleButtonBuscar
            // 
            this.simpleButtonBuscar.Location = new System.Drawing.Point(138, 266);
            this.simpleButtonBuscar.Name = "simpleButtonBuscar";
            this.simpleButtonBuscar.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonBuscar.TabIndex = 3;
            this.simpleButtonBuscar.Text = "Buscar";
            this.simpleButtonBuscar.Visible = false;
            this.simpleButtonBuscar.Click += new System.EventHandler(this.simpleButtonBuscar_Click);
            // 
            // BuscadorDeObras
            // 
            this.AcceptButton = this.simpleButtonAbrir;
            this.CancelButton = this.simpleButtonCancelar;
            this.ClientSize = new System.Drawing.Size(390, 301);
            this.Controls.Add(this.simpleButtonBuscar);
            this.Controls.Add(this.simpleButtonAbrir);
            this.Controls.Add(this.simpleButtonCancelar);
            this.Controls.Add(this.groupControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BuscadorDeObras";
            this.ShowIcon = false;
            this.Text = "Abrir un repositorio";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridProyectos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
