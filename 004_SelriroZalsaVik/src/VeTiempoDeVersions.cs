/*
 * Pairs the five version-time enum values with display text in a collection keyed by the enum. It
 * follows the same pattern as the object-action list: the static accessor makes a new filled
 * instance on each read. Two dictionaries, one keyed by the numeric value and one by the member
 * name, are built on first read and cached per instance.
 */
namespace Selriro.ZalsaVik {
using System.Collections.Generic;
using System.Collections.ObjectModel;
 

	using Selriro.MileVex.UiBr;
using UiBrDc = Selriro.MileVex.UiBrDc; 

	
	public class VeTiempoDeVersions : KeyedCollection< Selriro.MileVex.UiBrDc.eTiempoDeVersion, VeTiempoDeVersion >, IVSelEnum
	{	
		/// <summary>
		/// A new instance is returned on every read, so each read also rebuilds any dictionaries it
		/// is asked for.
		/// </summary>
		public static VeTiempoDeVersions coVeTiempoDeVersions {
			get{
				return  new VeTiempoDeVersions();
			}
		}	
	
		private Dictionary<short, string> mcoEnumItems = null; 		
		private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

		/// <summary>
		/// Adding a value twice would throw, since each entry's `ie` is its key. The order here is
		/// the index order used by the dictionary-building loops.
		/// </summary>
		internal VeTiempoDeVersions() {
			Add(new VeTiempoDeVersion(Resources.GlosarioToolsUi.eTiempoDeVersion_Futuro, Selriro.MileVex.UiBrDc.eTiempoDeVersion.Futuro));
			Add(new VeTiempoDeVersion(Resources.GlosarioToolsUi.eTiempoDeVersion_Pasado, Selriro.MileVex.UiBrDc.eTiempoDeVersion.Pasado));
			Add(new VeTiempoDeVersion(Resources.GlosarioToolsUi.eTiempoDeVersion_TodosLosTiempos, Selriro.MileVex.UiBrDc.eTiempoDeVersion.TodosLosTiempos));
			Add(new VeTiempoDeVersion(Resources.GlosarioToolsUi.eTiempoDeVersion_Vigente, Selriro.MileVex.UiBrDc.eTiempoDeVersion.Vigente));
			Add(new VeTiempoDeVersion(Resources.GlosarioToolsUi.eTiempoDeVersion_VigenteYPasado, Selriro.MileVex.UiBrDc.eTiempoDeVersion.VigenteYPasado));
		}
		protected override Selriro.MileVex.UiBrDc.eTiempoDeVersion GetKeyForItem(VeTiempoDeVersion item) {
			return item.ie;
		}
		public Dictionary<short, string> coEnumItems {
			get {
				if( mcoEnumItems==null){
					mcoEnumItems = new Dictionary<short, string>();
					for(var i=0; i<this.Count; i++) {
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
						// For example, `Vigente` yields the key "Vigente", which maps to the
						// resource text `eTiempoDeVersion_Vigente`.
						mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
					}
				}
				return mcoEnumNomDeEnumStrings;
			}
		}
	}

	public class VeTiempoDeVersion {
		private string mivnom;
		
		private UiBrDc.eTiempoDeVersion mie;

		internal VeTiempoDeVersion(string vivnom, UiBrDc.eTiempoDeVersion vie) {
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


		public UiBrDc.eTiempoDeVersion ie
		{
			get {
				return mie;
			}
		}

	}
} // ========== Fin del Namespace ==========
