/*
 * Runs a scripted session against the add-in in a fixed order: the module is loaded into the
 * application, the static hooks are assigned, a range selection and active cell are set, and then
 * each ribbon button and Excel event fires in turn. Last, a hyperlink is created and read back
 * from the active cell.
 */
using System;
using AddinEvaluador2021;
using JalreRex.Commons;

namespace AddinEvaluador2021.Example {
	/// <summary>
	/// Does Excel's part and no more: loads AddinModule into the Excel stand-in's application, then
	/// clicks its ribbon buttons and raises the Excel events, printing each hook that arrives.
	/// </summary>
	static class Program {
		static void Main() {
			var excel = new Excel.Application();
			var module = new AddinModule();
			module.Load(excel);

			// The hooks are plain static fields, so each assignment replaces any earlier
			// subscriber instead of adding one.
			EventosAddin.CeldaModificada = range => Console.WriteLine("CeldaModificada(" + range + ")");
			EventosAddin.AdjuntaDocumento = () => Console.WriteLine("AdjuntaDocumento()");
			EventosAddin.CambiaBloqueoCelda = (app, range) => Console.WriteLine("CambiaBloqueoCelda(" + app + ", " + range + ")");
			EventosAddin.ActualizaVista = () => Console.WriteLine("ActualizaVista()");

			var rango = new Excel.Range("B2:C3");
			excel.Selection = rango;
			excel.ActiveCell = new Excel.Range("B2");
			foreach (var id in new[] { "adxRibbonButtonAdjuntarDoc", "adxRibbonButtonBloqueaCelda", "adxRibbonButtonDesbloqueaCelda", "adxRibbonButtonVerCeldasBloqueadas" }) {
				Console.WriteLine("click " + id);
				module.ClickRibbonButton(id);
			}
			Console.WriteLine("sheet change");
			module.RaiseSheetChange("Hoja1", rango);
			Console.WriteLine("new sheet");
			module.RaiseWorkbookNewSheet("Libro1", "Hoja2");

			Console.WriteLine("click adxRibbonButtonBloqueaCelda with a shape selected");
			// The selection becomes a shape name instead of a Range, so the lock button is clicked
			// with something other than a range selected.
			excel.Selection = "Forma 1";
			module.ClickRibbonButton("adxRibbonButtonBloqueaCelda");

			// The range selection is put back before the hyperlink is created, and then the links
			// on the active cell B2 are listed.
			excel.Selection = rango;
			AddinModule.CurrentInstance.CreateHyperlink("http://localhost/ayuda", "Ver la ayuda", "Ayuda");
			foreach (Excel.Hyperlink link in excel.ActiveCell.Hyperlinks)
				Console.WriteLine("Hyperlink on " + link.Anchor + ": " + link.Address + " \"" + link.ScreenTip + "\" \"" + link.TextToDisplay + "\"");
		}
	}
}
