using System.IO;

namespace PropuestasIntercambio
{
    /// <summary>
    /// Abre un documento vinculado en el diseñador de Excel; un documento que aún no existe se crea
    /// primero como libro nuevo. Aquí el diseñador solo crea o abre el libro en Excel: rutaBase,
    /// tipoDocumento y cadenaConexion se reciben de los llamadores y no se usan
    /// </summary>
    public class BookDesignerExcel
    {
        private readonly string rutaDocumento;
        private readonly bool mostrarExcel;

        public BookDesignerExcel(string rutaDocumento, string rutaBase, string tipoDocumento, string cadenaConexion, bool mostrarExcel)
        {
            this.rutaDocumento = rutaDocumento;
            this.mostrarExcel = mostrarExcel;
        }

        public void Show()
        {
            var excel = new Excel.Application { Visible = this.mostrarExcel };
            if (!File.Exists(this.rutaDocumento))
            {
                excel.Workbooks.Add().SaveAs(this.rutaDocumento);
                return;
            }
            excel.Workbooks.Open(this.rutaDocumento);
        }
    }
}
