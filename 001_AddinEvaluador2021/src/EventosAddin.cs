using System;

namespace JalreRex.Commons {
	/// <summary>
	/// The hooks that AddinModule raises from the ribbon and the Excel events. They stay null until
	/// the add-in's callers subscribe, and AddinModule checks each one before raising it.
	/// </summary>
	public static class EventosAddin {
		public static Action<object> CeldaModificada;
		public static Action AdjuntaDocumento;
		public static Action<Excel._Application, Excel.Range> CambiaBloqueoCelda;
		public static Action ActualizaVista;
	}
}
