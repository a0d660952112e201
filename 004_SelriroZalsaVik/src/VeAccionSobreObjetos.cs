/*
 * Builds a lookup of the object-action enum values, pairing each with its display text, so that
 * code can find an entry by enum value or by position. The constructor fills the collection once,
 * in a fixed order, and `GetKeyForItem` makes each entry's `ie` value its key. Two lazily built
 * dictionaries turn the same entries into short-number keys and enum-name keys, both mapped to the
 * display text. Each dictionary is built from the items present when it is first read and is kept
 * from then on. Because the static accessor creates a new instance on every read, these cached
 * dictionaries belong to one instance and are never shared between reads.
 */
namespace Selriro.ZalsaVik {
using System.Collections.Generic;
using System.Collections.ObjectModel;
 

	using Selriro.MileVex.UiBr;
using UiBrDc = Selriro.MileVex.UiBrDc; 

	
	public class VeAccionSobreObjetos : KeyedCollection< Selriro.MileVex.UiBrDc.eAccionSobreObjeto, VeAccionSobreObjeto >, IVSelEnum
	{	
		/// <summary>
		/// Each read creates and fills a new collection, and its dictionaries start empty again. A
		/// caller that reads the dictionaries several times should keep one instance rather than
		/// reading this property each time.
		/// </summary>
		public static VeAccionSobreObjetos coVeAccionSobreObjetos {
			get{
				return  new VeAccionSobreObjetos();
			}
		}	
	
		/// <summary>
		/// Stays null until the first read of `coEnumItems`. After that it holds the same
		/// dictionary for the rest of this instance's life.
		/// </summary>
		private Dictionary<short, string> mcoEnumItems = null; 		
		private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

		/// <summary>
		/// The order of these calls sets the positional order seen through `this[i]`. Each enum
		/// value may appear only once, because `KeyedCollection` throws `ArgumentException` when a
		/// second item yields a key that is already present. Most display texts come from the
		/// `GlosarioToolsUi` resources, so changing the wording means changing those resources.
		/// </summary>
		internal VeAccionSobreObjetos() {
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_Creacion, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.Creacion));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_CambioDeEstado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.CambioDeEstado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_PropiedadModificada, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.PropiedadModificada));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_HijoAgregado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.HijoAgregado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_HijoBorrado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.HijoBorrado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableCreacionBorrador, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableCreacionBorrador));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableEnvioARevision, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableEnvioARevision));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_AlcanceModificado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.AlcanceModificado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_InfoOutReenviada, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.InfoOutReenviada));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableRevisionOk, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableRevisionOk));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableEnvioAAprobacion, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableEnvioAAprobacion));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableRechazoDeRevision, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableRechazoDeRevision));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableAprobacionSinNuevaVersion, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableAprobacionSinNuevaVersion));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableAprobacionConNuevaVersion, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableAprobacionConNuevaVersion));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableRechazoDeAprobacion, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableRechazoDeAprobacion));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableEnvioAEdicion, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableEnvioAEdicion));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableCambioDeCodigo, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableCambioDeCodigo));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_AccionPropietaria, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.AccionPropietaria));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableCreacionBorradorClonado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableCreacionBorradorClonado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableTransferenciaDeAutoria, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableTransferenciaDeAutoria));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_VersionableNuevaVersionManual, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.VersionableNuevaVersionManual));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_ObjetoBorrado_Ya, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.ObjetoBorrado_Ya));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_SetHijoEsResultado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.SetHijoEsResultado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_EliminarAfijo, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.EliminarAfijo));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_CrearAfijoGenerico, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.CrearAfijoGenerico));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_ObjetoSiendoModificado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.ObjetoSiendoModificado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_ObjetoTittled, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.ObjetoTittled));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_ContenidoEfectivoCambiado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.ContenidoEfectivoCambiado));
			Add(new VeAccionSobreObjeto(Resources.GlosarioToolsUi.eAccionSobreObjeto_RequisitoEfectivoCambiado, Selriro.MileVex.UiBrDc.eAccionSobreObjeto.RequisitoEfectivoCambiado));
		}
		/// <summary>
		/// `KeyedCollection` calls this on every `Add` to index the item, so lookups such as
		/// `this[eAccionSobreObjeto.Creacion]` return the entry added for that value.
		/// </summary>
		protected override Selriro.MileVex.UiBrDc.eAccionSobreObjeto GetKeyForItem(VeAccionSobreObjeto item) {
			return item.ie;
		}
		public Dictionary<short, string> coEnumItems {
			get {
				if( mcoEnumItems==null){
					mcoEnumItems = new Dictionary<short, string>();
					// `i` is an `int` variable rather than the enum key type, so `this[i]` picks
					// the positional indexer. The loop therefore walks the entries in the order
					// the constructor added them.
					for(var i=0; i<this.Count; i++) {
						// The key is the enum's numeric value narrowed to `short`. The enum keys
						// are already unique in the collection, so this `Add` sees each value only
						// once.
						mcoEnumItems.Add((short) this[i].ie, this[i].ivnom);
					}
				}
				return mcoEnumItems;
			}
		}
		public Dictionary<string, string> coEnumNomDeEnumStrings {
			get {
				if( mcoEnumNomDeEnumStrings==null){
					mcoEnumNomDeEnumStrings = new Dictionary<string, string>();
					for(var i=0; i<this.Count; i++) {
						// For an enum value, `ToString()` gives the member name. For example,
						// `Creacion` produces the key "Creacion", which maps to the resource text
						// `eAccionSobreObjeto_Creacion`.
						mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
					}
				}
				return mcoEnumNomDeEnumStrings;
			}
		}
	}

	/// <summary>
	/// Holds one enum value and its display text. Both are set only by the internal constructor and
	/// exposed read-only, so an entry cannot change while it sits in a keyed collection.
	/// </summary>
	public class VeAccionSobreObjeto {
		private string mivnom;
		
		private UiBrDc.eAccionSobreObjeto mie;

		internal VeAccionSobreObjeto(string vivnom, UiBrDc.eAccionSobreObjeto vie) {
			mivnom = vivnom;
			mie  = vie;
		}
		

		public string ivnom
		{
			get {
				return mivnom;
			}
		}

		/// <summary>
		/// Returns the same text as `ivnom`. No separate title text is stored.
		/// </summary>
		public string ivnomTitulo
		{
			get {
				return mivnom;
			}
		}


		public UiBrDc.eAccionSobreObjeto ie
		{
			get {
				return mie;
			}
		}

	}
} // ========== Fin del Namespace ==========
