namespace Selriro.ZalsaVik {
	/// <summary>
	/// SeleccionCancelada is the only value meaning nothing was chosen. The four BorradorNuevo
	/// values all start a new draft and differ only in where it comes from. Values count from 0 in
	/// this order.
	/// </summary>
	public enum eTipoDeVersionableSeleccionado {
		/// <summary>
		/// Se cerró el dialogo sin elecccionar nada
		/// </summary>
		SeleccionCancelada,
		/// <summary>
		/// El usuario quiere editar desde cero
		/// </summary>
		BorradorNuevoVacio,
		/// <summary>
		/// El usuario quiere editar un nuevo versionble de una plantilla
		/// </summary>
		BorradorNuevoDePlantilla,
		/// <summary>
		/// El usuario quiere editar un nuevo versionble de un existente
		/// </summary>
		BorradorNuevoDeExistente,
		/// <summary>
		/// El usuario quiere editar un nuevo versionble de un existente con el mismo codigo del padre
		/// </summary>
		BorradorNuevoClonDeExistente,
		/// <summary>
		/// El usuario quiere editar un versionble de borrador existente
		/// </summary>
		BorradorExistente,
		/// <summary>
		/// El usuario quiere editar un versionble vigente o historico
		/// </summary>
		VigenteOHistorico,
	}
}
