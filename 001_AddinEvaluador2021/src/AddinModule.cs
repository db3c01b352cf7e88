/*
 * Sets up an Excel add-in through Add-in Express: it builds a ribbon tab holding one group of four
 * buttons and listens for cell changes and new worksheets. Every button and event handler passes
 * its work on to a delegate on EventosAddin, and does nothing if that delegate is null. Both lock
 * buttons call the same CambiaBloqueoCelda with the current selection. The view-locked-cells
 * button and the new-sheet event both call ActualizaVista.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using AddinExpress.MSO;
using JalreRex.Commons;

namespace AddinEvaluador2021 {
	/// <summary>
	/// Assembly registration class. Defines public Register and Unregister methods
	/// that are executed on the assembly registration/unregistration.
	/// </summary>
	[ProgId("AddinEvaluador2021.AddinModule")]
	[Guid("325B2FE8-8490-4150-B33B-E06061A29BF6")]
	public class AddinModule : ADXAddinModule {
		public AddinModule() {
			InitializeComponent();
		}

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Creates every component through GetContainer so all of them share one container. The
		/// property settings sit between BeginInit and EndInit.
		/// </summary>
		private void InitializeComponent() {
			this.adxExcelEvents = new global::AddinExpress.MSO.ADXExcelAppEvents(this.GetContainer());
			this.adxRibbonTabEvaluador = new global::AddinExpress.MSO.ADXRibbonTab(this.GetContainer());
			this.adxRibbonGroupEvaluador = new global::AddinExpress.MSO.ADXRibbonGroup(this.GetContainer());
			this.adxRibbonButtonAdjuntarDoc = new global::AddinExpress.MSO.ADXRibbonButton(this.GetContainer());
			this.adxRibbonButtonBloqueaCelda = new global::AddinExpress.MSO.ADXRibbonButton(this.GetContainer());
			this.adxRibbonButtonDesbloqueaCelda = new global::AddinExpress.MSO.ADXRibbonButton(this.GetContainer());
			this.adxRibbonButtonVerCeldasBloqueadas = new global::AddinExpress.MSO.ADXRibbonButton(this.GetContainer());
			((System.ComponentModel.ISupportInitialize) (this)).BeginInit();
			// 
			// adxExcelEvents
			// 
			this.adxExcelEvents.SheetChange += this.adxExcelEvents_SheetChange;
			this.adxExcelEvents.WorkbookNewSheet += this.adxExcelEvents_WorkbookNewSheet;
			// 
			// adxRibbonTabEvaluador
			// 
			this.adxRibbonTabEvaluador.Controls.Add(this.adxRibbonGroupEvaluador);
			this.adxRibbonTabEvaluador.Id = "{cd851c7f-9ed1-4571-9bfc-f7908e176163}";
			this.adxRibbonTabEvaluador.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// adxRibbonGroupEvaluador
			// 
			this.adxRibbonGroupEvaluador.Controls.Add(this.adxRibbonButtonAdjuntarDoc);
			this.adxRibbonGroupEvaluador.Controls.Add(this.adxRibbonButtonBloqueaCelda);
			this.adxRibbonGroupEvaluador.Controls.Add(this.adxRibbonButtonDesbloqueaCelda);
			this.adxRibbonGroupEvaluador.Controls.Add(this.adxRibbonButtonVerCeldasBloqueadas);
			this.adxRibbonGroupEvaluador.Id = "adxRibbonGroupEvaluador";
			this.adxRibbonGroupEvaluador.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
			// 
			// adxRibbonButtonAdjuntarDoc
			// 
			this.adxRibbonButtonAdjuntarDoc.Id = "adxRibbonButtonAdjuntarDoc";
			this.adxRibbonButtonAdjuntarDoc.ScreenTip = "Ver la ayuda";
			this.adxRibbonButtonAdjuntarDoc.Caption = "Ayuda";
			this.adxRibbonButtonAdjuntarDoc.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonButtonAdjuntarDoc.OnClick += this.adxRibbonButtonAdjuntarDoc_OnClick;
			// 
			// adxRibbonButtonBloqueaCelda
			// 
			this.adxRibbonButtonBloqueaCelda.Id = "adxRibbonButtonBloqueaCelda";
			this.adxRibbonButtonBloqueaCelda.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonButtonBloqueaCelda.OnClick += this.adxRibbonButtonBloqueaCelda_OnClick;
			// 
			// adxRibbonButtonDesbloqueaCelda
			// 
			this.adxRibbonButtonDesbloqueaCelda.Id = "adxRibbonButtonDesbloqueaCelda";
			this.adxRibbonButtonDesbloqueaCelda.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonButtonDesbloqueaCelda.OnClick += this.adxRibbonButtonDesbloqueaCelda_OnClick;
			// 
			// adxRibbonButtonVerCeldasBloqueadas
			// 
			this.adxRibbonButtonVerCeldasBloqueadas.Id = "adxRibbonButtonVerCeldasBloqueadas";
			this.adxRibbonButtonVerCeldasBloqueadas.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook;
			this.adxRibbonButtonVerCeldasBloqueadas.OnClick += this.adxRibbonButtonVerCeldasBloqueadas_OnClick;
			// 
			// AddinModule
			// 
			this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
			((System.ComponentModel.ISupportInitialize) (this)).EndInit();
		}
		/// <summary>
		/// Creates the container on first use. Every later call returns that same instance.
		/// </summary>
		public override System.ComponentModel.IContainer GetContainer() {
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}
		#region Add-in Express automatic code

		// Required by Add-in Express - do not modify
		// the methods within this region

		[ComRegisterFunction()]
		[System.Diagnostics.DebuggerNonUserCode()]
		public static void AddinRegister(Type t) {
			// Runs when the assembly is registered for COM and hands the type to Add-in Express.
			ADXAddinModule.ADXRegister(t);
		}

		[ComUnregisterFunction()]
		[System.Diagnostics.DebuggerNonUserCode()]
		public static void AddinUnregister(Type t) {
			ADXAddinModule.ADXUnregister(t);
		}

		[System.Diagnostics.DebuggerNonUserCode()]
		public override void UninstallControls() {
			base.UninstallControls();
		}

		#endregion
		/// <summary>
		/// The "as" cast gives null if the running module is not an AddinModule.
		/// </summary>
		public static AddinModule CurrentInstance
		{
			get
			{
				return ADXAddinModule.CurrentInstance as AddinModule;
			}
		}

		/// <summary>
		/// A direct cast, so it throws InvalidCastException if the host is not an Excel
		/// _Application.
		/// </summary>
		public Excel._Application ExcelApp
		{
			get
			{
				return ((Excel._Application ) (HostApplication)); 
			}
		}

		/// <summary>
		/// Only the changed range is passed on; the sheet argument is dropped.
		/// </summary>
		private void adxExcelEvents_SheetChange(object sender, object sheet, object range) {
			if (EventosAddin.CeldaModificada != null) EventosAddin.CeldaModificada(range);
		}

		#region Generated Add-In Express Code
		private global::AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
		private global::AddinExpress.MSO.ADXRibbonTab adxRibbonTabEvaluador;
		private global::AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupEvaluador;
		private global::AddinExpress.MSO.ADXRibbonButton adxRibbonButtonAdjuntarDoc;
		private global::AddinExpress.MSO.ADXRibbonButton adxRibbonButtonBloqueaCelda;
		private global::AddinExpress.MSO.ADXRibbonButton adxRibbonButtonDesbloqueaCelda;
		private global::AddinExpress.MSO.ADXRibbonButton adxRibbonButtonVerCeldasBloqueadas;
		#endregion

		/// <summary>
		/// The hyperlink is added to the Hyperlinks of the selection but anchored on the active
		/// cell. Type.Missing leaves SubAddress unset.
		/// </summary>
		public void CreateHyperlink( string address, string screenTip, string text )
		{
			Excel.Hyperlinks hlinks  = ((Excel.Range) AddinModule.CurrentInstance.ExcelApp.Selection).Hyperlinks;
			hlinks.Add (AddinModule.CurrentInstance.ExcelApp.ActiveCell, address, Type.Missing, screenTip, text );
		}
		#region Generated Event Handlers

		private void adxRibbonButtonAdjuntarDoc_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
		{
			if (EventosAddin.AdjuntaDocumento != null) EventosAddin.AdjuntaDocumento ();
		}

		private string GetLocalDirectory ( string sPath )
		{
			// For example, "C:\docs\a.xlsx" gives "C:\docs".
			return Path.GetDirectoryName(sPath);
		}

		private void adxRibbonButtonBloqueaCelda_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
		{
			if (EventosAddin.CambiaBloqueoCelda == null) return;
			// "as" yields null when the selection is not a Range, such as a shape, so the handler
			// returns silently.
			Excel.Range rango = ((Excel._Application) HostApplication).Selection as Excel.Range;
			if (rango == null) return;
			EventosAddin.CambiaBloqueoCelda((Excel._Application) HostApplication, rango);
		}

		private void adxRibbonButtonDesbloqueaCelda_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
		{
			if (EventosAddin.CambiaBloqueoCelda == null) return;
			Excel.Range rango = ((Excel._Application) HostApplication).Selection as Excel.Range;
			if (rango == null) return;
			// Same call as the lock button; the delegate decides whether to lock or unlock.
			EventosAddin.CambiaBloqueoCelda((Excel._Application) HostApplication, rango);
		}

		private void adxExcelEvents_WorkbookNewSheet(object sender, object workbook, object sheet)
		{
			if (EventosAddin.ActualizaVista != null) EventosAddin.ActualizaVista ();
		}

		private void adxRibbonButtonVerCeldasBloqueadas_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
		{
			if (EventosAddin.ActualizaVista != null) EventosAddin.ActualizaVista ();
		}
		#endregion
	}
}
