using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using System.Windows.Forms;

namespace ExploradorDocumentos
{
    partial class FrmPrincipal
    {
        private IContainer components = null;
        private BarManager barManager;
        private Bar bar1;
        private Bar bar3;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemEliminarDoc;
        private BarButtonItem barButtonItemCortar;
        private BarButtonItem barButtonItemCopiar;
        private BarButtonItem barButtonItemPegar;
        private BarStaticItem barStaticItemRutaDoc;
        private BarButtonItem barButtonItemDiseniarDoc;
        private ExploradorDocumentosView exploradorDocumentosView;
        private RepositoryItemMRUEdit repositoryItemMRUEditRuta;
        private PopupMenu popupMenu;
        private BarButtonItem barButtonItemAyuda;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPrincipal));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItemEliminarDoc = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCortar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCopiar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPegar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDiseniarDoc = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAyuda = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barStaticItemRutaDoc = new DevExpress.XtraBars.BarStaticItem();
            this.repositoryItemMRUEditRuta = new DevExpress.XtraEditors.Repository.RepositoryItemMRUEdit();
            this.exploradorDocumentosView = new ExploradorDocumentos.ExploradorDocumentosView();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            var barButtonItemNuevo = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEditRuta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // barButtonItemNuevo
            // 
            barButtonItemNuevo.Caption = "Nuevo";
            barButtonItemNuevo.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemNuevo.Glyph")));
            barButtonItemNuevo.Id = 10;
            barButtonItemNuevo.Name = "barButtonItemNuevo";
            barButtonItemNuevo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemNuevo_ItemClick);
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemEliminarDoc,
            this.barStaticItemRutaDoc,
            this.barButtonItemCortar,
            this.barButtonItemCopiar,
            this.barButtonItemPegar,
            barButtonItemNuevo,
            this.barButtonItemDiseniarDoc,
            this.barButtonItemAyuda});
            this.barManager.MaxItemId = 16;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMRUEditRuta});
            this.barManager.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(barButtonItemNuevo),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEliminarDoc),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCortar, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopiar),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPegar),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDiseniarDoc, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAyuda, true)});
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // barButtonItemEliminarDoc
            // 
            this.barButtonItemEliminarDoc.Caption = "Eliminar";
            this.barButtonItemEliminarDoc.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemEliminarDoc.Glyph")));
            this.barButtonItemEliminarDoc.Id = 0;
            this.barButtonItemEliminarDoc.Name = "barButtonItemEliminarDoc";
            this.barButtonItemEliminarDoc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemEliminarDoc_ItemClick);
            // 
            // barButtonItemCortar
            // 
            this.barButtonItemCortar.Caption = "Cortar";
            this.barButtonItemCortar.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemCortar.Glyph")));
            this.barButtonItemCortar.Id = 7;
            this.barButtonItemCortar.Name = "barButtonItemCortar";
            this.barButtonItemCortar.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItemCopiar
            // 
            this.barButtonItemCopiar.Caption = "Copiar";
            this.barButtonItemCopiar.Glyph = global::ExploradorDocumentos.Properties.Resources.copiar_16;
            this.barButtonItemCopiar.Id = 8;
            this.barButtonItemCopiar.Name = "barButtonItemCopiar";
            this.barButtonItemCopiar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCopiar_ItemClick);
            // 
            // barButtonItemPegar
            // 
            this.barButtonItemPegar.Caption = "Pegar";
            this.barButtonItemPegar.Glyph = global::ExploradorDocumentos.Properties.Resources.pegar_16;
            this.barButtonItemPegar.Id = 9;
            this.barButtonItemPegar.Name = "barButtonItemPegar";
            this.barButtonItemPegar.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonItemPegar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPegar_ItemClick);
            // 
            // barButtonItemDiseniarDoc
            // 
            this.barButtonItemDiseniarDoc.Caption = "Diseñar";
            this.barButtonItemDiseniarDoc.Glyph = global::ExploradorDocumentos.Properties.Resources.excel_16;
            this.barButtonItemDiseniarDoc.Id = 11;
            this.barButtonItemDiseniarDoc.Name = "barButtonItemDiseniarDoc";
            this.barButtonItemDiseniarDoc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDiseniarDoc_ItemClick);
            // 
            // barButtonItemAyuda
            // 
            this.barButtonItemAyuda.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemAyuda.Caption = "barButtonItemAyuda";
            this.barButtonItemAyuda.Glyph = global::ExploradorDocumentos.Properties.Resources.opuscad_ayuda_16;
            this.barButtonItemAyuda.Id = 15;
            this.barButtonItemAyuda.Name = "barButtonItemAyuda";
            this.barButtonItemAyuda.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAyuda_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(740, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 619);
            this.barDockControlBottom.Size = new System.Drawing.Size(740, 23);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 588);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(740, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 588);
            // 
            // barStaticItemRutaDoc
            // 
            this.barStaticItemRutaDoc.Caption = "Ruta de documentos:";
            this.barStaticItemRutaDoc.Id = 6;
            this.barStaticItemRutaDoc.Name = "barStaticItemRutaDoc";
            this.barStaticItemRutaDoc.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // repositoryItemMRUEditRuta
            // 
            this.repositoryItemMRUEditRuta.AutoHeight = false;
            this.repositoryItemMRUEditRuta.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemMRUEditRuta.Name = "repositoryItemMRUEditRuta";
            // 
            // exploradorDocumentosView
            // 
            this.exploradorDocumentosView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exploradorDocumentosView.InitialPath = null;
            this.exploradorDocumentosView.Location = new System.Drawing.Point(0, 31);
            this.exploradorDocumentosView.Margin = new System.Windows.Forms.Padding(4);
            this.exploradorDocumentosView.Name = "exploradorDocumentosView";
            this.barManager.SetPopupContextMenu(this.exploradorDocumentosView, this.popupMenu);
            this.exploradorDocumentosView.Size = new System.Drawing.Size(740, 588);
            this.exploradorDocumentosView.TabIndex = 4;
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(barButtonItemNuevo),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEliminarDoc),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCortar, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopiar),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPegar),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDiseniarDoc, true)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // FrmPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(740, 642);
            this.Controls.Add(this.exploradorDocumentosView);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FrmPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Diseñador de documentos vinculados";
            this.Load += new System.EventHandler(this.FrmPrincipal_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMRUEditRuta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
