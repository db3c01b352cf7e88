namespace EvaluadorNet.Comunes
{
    /// <summary>
    /// Datos del documento vinculado que el usuario pide crear; TipoDocumento vacío si cancela
    /// </summary>
    public class NuevoDocumentoInfo
    {
        public string TipoDocumento { get; set; }

        public string NombreDocumento { get; set; }

        public string RutaDocumentoBase { get; set; }

        public string CadenaConexionDatos { get; set; }
    }
}
