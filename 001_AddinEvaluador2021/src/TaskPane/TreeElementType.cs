/*
 * Kinds of tree node, from data source down to field and variable.
 */
namespace AddinEvaluador2021.TaskPane {
	public enum TreeElementType : int {
		Ninguno = 0,
		DataSource = 1,
		DataTable = 2,
		DataTableVariables = 3,
		DataTableComparativo = 4,
		Field = 5,
		Variable = 6,
	}
}
