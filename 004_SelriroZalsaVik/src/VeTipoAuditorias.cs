/*
 * Pairs the audit-type enum values with display text in a collection keyed by the enum, and builds
 * two cached dictionaries on demand. Those dictionaries map the numeric value and the member name
 * to that text. Each read of the static accessor produces a separate, newly filled instance with
 * its own caches.
 */
namespace Selriro.ZalsaVik {
using System.Collections.Generic;
using System.Collections.ObjectModel;
 

	using Selriro.MileVex.UiBr;
using UiBrDc = Selriro.MileVex.UiBrDc; 

	
	public class VeTipoAuditorias : KeyedCollection< Selriro.MileVex.UiBrDc.eTipoAuditoria, VeTipoAuditoria >, IVSelEnum
	{	
		public static VeTipoAuditorias coVeTipoAuditorias {
			get{
				return  new VeTipoAuditorias();
			}
		}	
	
		private Dictionary<short, string> mcoEnumItems = null; 		
		private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

		internal VeTipoAuditorias() {
			// `Nada` is given an empty display text instead of a resource string. It still gets
			// entries in both dictionaries, so lists built from them include a blank-labelled
			// item.
			Add(new VeTipoAuditoria("", Selriro.MileVex.UiBrDc.eTipoAuditoria.Nada));
			Add(new VeTipoAuditoria(Resources.GlosarioToolsUi.eTipoAuditoria_ObjetoEliminado, Selriro.MileVex.UiBrDc.eTipoAuditoria.ObjetoEliminado));
			Add(new VeTipoAuditoria(Resources.GlosarioToolsUi.eTipoAuditoria_VigenciaSinNuevaVersion, Selriro.MileVex.UiBrDc.eTipoAuditoria.VigenciaSinNuevaVersion));
			Add(new VeTipoAuditoria(Resources.GlosarioToolsUi.eTipoAuditoria_AccionBrAuditable, Selriro.MileVex.UiBrDc.eTipoAuditoria.AccionBrAuditable));
			Add(new VeTipoAuditoria(Resources.GlosarioToolsUi.eTipoAuditoria_BorradorEliminado, Selriro.MileVex.UiBrDc.eTipoAuditoria.BorradorEliminado));
		}
		protected override Selriro.MileVex.UiBrDc.eTipoAuditoria GetKeyForItem(VeTipoAuditoria item) {
			return item.ie;
		}
		public Dictionary<short, string> coEnumItems {
			get {
				if( mcoEnumItems==null){
					mcoEnumItems = new Dictionary<short, string>();
					for(var i=0; i<this.Count; i++) {
						// The cast keeps the numeric key in `short`. Entries are read by position,
						// in the order the constructor added them.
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
						// The member name becomes the key. For example, `BorradorEliminado` maps
						// to the resource text `eTipoAuditoria_BorradorEliminado`.
						mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
					}
				}
				return mcoEnumNomDeEnumStrings;
			}
		}
	}

	public class VeTipoAuditoria {
		private string mivnom;
		
		private UiBrDc.eTipoAuditoria mie;

		internal VeTipoAuditoria(string vivnom, UiBrDc.eTipoAuditoria vie) {
			mivnom = vivnom;
			mie  = vie;
		}
		

		public string ivnom
		{
			get {
				return mivnom;
			}
		}

		public string ivnomTitulo
		{
			get {
				return mivnom;
			}
		}


		public UiBrDc.eTipoAuditoria ie
		{
			get {
				return mie;
			}
		}

	}
} // ========== Fin del Namespace ==========
