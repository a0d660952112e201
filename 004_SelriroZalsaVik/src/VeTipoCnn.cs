/*
 * Pairs the connection-type enum values with display text in a collection keyed by the enum, using
 * the same pattern as the other lists. The static accessor makes a new filled instance on each
 * read. Two dictionaries, keyed by numeric value and by member name, are built on first access and
 * cached per instance.
 */
namespace Selriro.ZalsaVik {
using System.Collections.Generic;
using System.Collections.ObjectModel;
 

	using Selriro.MileVex.UiBr;
using UiBrDc = Selriro.MileVex.UiBrDc; 

	
	public class VeTipoCnns : KeyedCollection< Selriro.MileVex.UiBrDc.eTipoCnn, VeTipoCnn >, IVSelEnum
	{	
		public static VeTipoCnns coVeTipoCnns {
			get{
				return  new VeTipoCnns();
			}
		}	
	
		private Dictionary<short, string> mcoEnumItems = null; 		
		private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

		internal VeTipoCnns() {
			Add(new VeTipoCnn(Resources.GlosarioToolsUi.eTipoCnn_Hijo, Selriro.MileVex.UiBrDc.eTipoCnn.Hijo));
			Add(new VeTipoCnn(Resources.GlosarioToolsUi.eTipoCnn_Padre, Selriro.MileVex.UiBrDc.eTipoCnn.Padre));
			Add(new VeTipoCnn(Resources.GlosarioToolsUi.eTipoCnn_StandAlone, Selriro.MileVex.UiBrDc.eTipoCnn.StandAlone));
			// `NoInicializada` uses the fixed English text "NOT INITIALIZED" instead of a resource
			// string. It therefore shows the same text whichever resource set is loaded.
			Add(new VeTipoCnn("NOT INITIALIZED", Selriro.MileVex.UiBrDc.eTipoCnn.NoInicializada));
		}
		protected override Selriro.MileVex.UiBrDc.eTipoCnn GetKeyForItem(VeTipoCnn item) {
			return item.ie;
		}
		public Dictionary<short, string> coEnumItems {
			get {
				if( mcoEnumItems==null){
					mcoEnumItems = new Dictionary<short, string>();
					for(var i=0; i<this.Count; i++) {
						// Walks entries by position and narrows each enum value to `short`.
						// Because the keys are already unique in the collection, no duplicate
						// reaches this `Add`.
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
						mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
					}
				}
				return mcoEnumNomDeEnumStrings;
			}
		}
	}

	public class VeTipoCnn {
		private string mivnom;
		
		private UiBrDc.eTipoCnn mie;

		internal VeTipoCnn(string vivnom, UiBrDc.eTipoCnn vie) {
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


		public UiBrDc.eTipoCnn ie
		{
			get {
				return mie;
			}
		}

	}
} // ========== Fin del Namespace ==========
