/*
 * Drives AddinModule the way the host would, by loading it into an Excel.Application and then
 * clicking its ribbon buttons or raising its sheet and workbook events, and checks which static
 * EventosAddin hooks fire. The constructor installs every hook as a recorder into the raised list,
 * and Dispose sets them back to null. The hooks are static, so the EventosAddin collection keeps
 * these tests from overlapping. Hyperlink creation and host registration are checked directly
 * against the Excel objects and ADXAddinModule.RegisteredTypes.
 */
using System;
using System.Collections.Generic;
using AddinEvaluador2021;
using JalreRex.Commons;
using Xunit;

namespace Back.Tests
{
    /// <summary>AddinModule loaded into the Excel stand-in as Excel loads it; the hooks are static, so these run one at a time.</summary>
    [Collection("EventosAddin")]
    public class AddinModuleTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own Excel application,
        /// module, selection and recording list.
        /// </summary>
        private readonly Excel.Application excel = new Excel.Application();
        private readonly AddinModule module = new AddinModule();
        private readonly Excel.Range rango = new Excel.Range("B2:C3");
        private readonly List<string> raised = new List<string>();

        public AddinModuleTests()
        {
            // The module is loaded first and the selection is set afterwards, so the handlers read
            // whatever Selection and ActiveCell hold at click time.
            module.Load(excel);
            excel.Selection = rango;
            excel.ActiveCell = new Excel.Range("B2");
            // Each hook records its name plus its arguments, so the asserted strings depend on
            // Range printing as its address, for example "B2:C3".
            EventosAddin.CeldaModificada = r => raised.Add("CeldaModificada " + r);
            EventosAddin.AdjuntaDocumento = () => raised.Add("AdjuntaDocumento");
            // The comparison with excel shows as True only when the handler passes this same
            // application, not another instance.
            EventosAddin.CambiaBloqueoCelda = (app, r) => raised.Add("CambiaBloqueoCelda " + (app == excel) + " " + r);
            EventosAddin.ActualizaVista = () => raised.Add("ActualizaVista");
        }

        public void Dispose()
        {
            // Resetting the static hooks stops a later test class from writing into this
            // instance's list.
            EventosAddin.CeldaModificada = null;
            EventosAddin.AdjuntaDocumento = null;
            EventosAddin.CambiaBloqueoCelda = null;
            EventosAddin.ActualizaVista = null;
        }

        [Fact]
        public void AyudaRaisesAdjuntaDocumento()
        {
            // The Adjuntar button raises only AdjuntaDocumento, exactly once.
            module.ClickRibbonButton("adxRibbonButtonAdjuntarDoc");
            Assert.Equal(new[] { "AdjuntaDocumento" }, raised);
        }

        [Fact]
        public void LockAndUnlockRaiseCambiaBloqueoCeldaOnlyForARange()
        {
            // While the selection is the B2:C3 range, lock and unlock each raise
            // CambiaBloqueoCelda with that range.
            module.ClickRibbonButton("adxRibbonButtonBloqueaCelda");
            module.ClickRibbonButton("adxRibbonButtonDesbloqueaCelda");
            // A string selection, such as a shape name, makes both buttons raise nothing, so the
            // list holds just the two entries from the range.
            excel.Selection = "Forma 1";
            module.ClickRibbonButton("adxRibbonButtonBloqueaCelda");
            module.ClickRibbonButton("adxRibbonButtonDesbloqueaCelda");
            Assert.Equal(new[] { "CambiaBloqueoCelda True B2:C3", "CambiaBloqueoCelda True B2:C3" }, raised);
        }

        [Fact]
        public void ShowLockedCellsAndNewSheetRaiseActualizaVista()
        {
            module.ClickRibbonButton("adxRibbonButtonVerCeldasBloqueadas");
            // The ribbon button and a new sheet in any workbook both raise ActualizaVista, which
            // is why two identical entries are expected.
            module.RaiseWorkbookNewSheet("Libro1", "Hoja2");
            Assert.Equal(new[] { "ActualizaVista", "ActualizaVista" }, raised);
        }

        [Fact]
        public void SheetChangeRaisesCeldaModificadaWithItsRange()
        {
            module.RaiseSheetChange("Hoja1", rango);
            Assert.Equal(new[] { "CeldaModificada B2:C3" }, raised);
        }

        [Fact]
        public void CreateHyperlinkPutsTheLinkOnTheActiveCell()
        {
            // The arguments go to the address, the screen tip and the displayed text in that
            // order. The link lands on the active cell B2 set in the constructor.
            module.CreateHyperlink("http://localhost/ayuda", "Ver la ayuda", "Ayuda");
            var link = Assert.Single(excel.ActiveCell.Hyperlinks);
            Assert.Equal("http://localhost/ayuda", link.Address);
            Assert.Equal("Ver la ayuda", link.ScreenTip);
            Assert.Equal("Ayuda", link.TextToDisplay);
        }

        [Fact]
        public void RegisterAndUnregisterTheModuleWithTheHost()
        {
            // RegisteredTypes is static, so unregistering in the same test keeps the type from
            // staying listed for other tests.
            AddinModule.AddinRegister(typeof(AddinModule));
            Assert.Contains(typeof(AddinModule), AddinExpress.MSO.ADXAddinModule.RegisteredTypes);
            AddinModule.AddinUnregister(typeof(AddinModule));
            Assert.DoesNotContain(typeof(AddinModule), AddinExpress.MSO.ADXAddinModule.RegisteredTypes);
        }
    }
}
