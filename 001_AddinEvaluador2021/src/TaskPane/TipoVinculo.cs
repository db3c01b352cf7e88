/*
 * Kinds of link: none, a table or a field.
 */
namespace AddinEvaluador2021.TaskPane {
	public enum TipoVinculo : int {
		Ninguno = 0,
		Tabla = 1,
		Campo = 2,
	}
}
