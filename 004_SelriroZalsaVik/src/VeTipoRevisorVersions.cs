/*
 * Pairs the reviewer-type enum values with display text in a collection keyed by the enum. Each
 * read of the static accessor builds a new instance. Within one instance, two dictionaries are
 * built on first access and kept: numeric value to text, and member name to text.
 */
namespace Selriro.ZalsaVik {
using System.Collections.Generic;
using System.Collections.ObjectModel;
 

	using Selriro.MileVex.UiBr;
using UiBrDc = Selriro.MileVex.UiBrDc; 

	
	public class VeTipoRevisorVersions : KeyedCollection< Selriro.MileVex.UiBrDc.eTipoRevisorVersion, VeTipoRevisorVersion >, IVSelEnum
	{	
		public static VeTipoRevisorVersions coVeTipoRevisorVersions {
			get{
				return  new VeTipoRevisorVersions();
			}
		}	
	
		private Dictionary<short, string> mcoEnumItems = null; 		
		private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

		internal VeTipoRevisorVersions() {
			// The three entries are added in this order, and their positions drive the order in
			// which the dictionaries are filled. Adding an enum value a second time would throw.
			Add(new VeTipoRevisorVersion(Resources.GlosarioToolsUi.eTipoRevisorVersion_NoAsignado, Selriro.MileVex.UiBrDc.eTipoRevisorVersion.NoAsignado));
			Add(new VeTipoRevisorVersion(Resources.GlosarioToolsUi.eTipoRevisorVersion_Usua, Selriro.MileVex.UiBrDc.eTipoRevisorVersion.Usua));
			Add(new VeTipoRevisorVersion(Resources.GlosarioToolsUi.eTipoRevisorVersion_Grup, Selriro.MileVex.UiBrDc.eTipoRevisorVersion.Grup));
		}
		protected override Selriro.MileVex.UiBrDc.eTipoRevisorVersion GetKeyForItem(VeTipoRevisorVersion item) {
			return item.ie;
		}
		public Dictionary<short, string> coEnumItems {
			get {
				if( mcoEnumItems==null){
					mcoEnumItems = new Dictionary<short, string>();
					for(var i=0; i<this.Count; i++) {
						// The dictionary is built only once per instance. A later read returns the
						// same dictionary object, and entries added afterwards are not included.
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
						// For example, `Usua` gives the key "Usua", which maps to the resource
						// text `eTipoRevisorVersion_Usua`.
						mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
					}
				}
				return mcoEnumNomDeEnumStrings;
			}
		}
	}

	public class VeTipoRevisorVersion {
		private string mivnom;
		
		private UiBrDc.eTipoRevisorVersion mie;

		internal VeTipoRevisorVersion(string vivnom, UiBrDc.eTipoRevisorVersion vie) {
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


		public UiBrDc.eTipoRevisorVersion ie
		{
			get {
				return mie;
			}
		}

	}
} // ========== Fin del Namespace ==========
