/*
 * An immutable project summary: text fields, a creation date and an amount, all set once in the
 * constructor. ResumenVacio gives a placeholder with empty strings, a zero amount and
 * DateTime.MinValue.
 */
using System;

namespace Jalrerex.Windows.ProjectSession
{
    /// <summary>The summary of a project that the search dialog shows.</summary>
    public class ProjectSessionExtract
    {
        public ProjectSessionExtract(string descripcion, string autor, DateTime fechaCreacion, string cliente, decimal monto, string ubicacion, string version)
        {
            Descripcion = descripcion;
            Autor = autor;
            FechaCreacion = fechaCreacion;
            Cliente = cliente;
            Monto = monto;
            Ubicacion = ubicacion;
            Version = version;
        }

        public string Descripcion { get; }

        public string Autor { get; }

        public DateTime FechaCreacion { get; }

        public string Cliente { get; }

        public decimal Monto { get; }

        public string Ubicacion { get; }

        public string Version { get; }

        /// <summary>
        /// Code that formats this placeholder's date gets the date of DateTime.MinValue, not a
        /// blank.
        /// </summary>
        public static ProjectSessionExtract ResumenVacio()
        {
            return new ProjectSessionExtract(string.Empty, string.Empty, DateTime.MinValue, string.Empty, decimal.Zero, string.Empty, string.Empty);
        }
    }
}
