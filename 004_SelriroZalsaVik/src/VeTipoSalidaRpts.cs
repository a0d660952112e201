/*
 * Pairs the report-output enum values with display text in a collection keyed by the enum. The
 * static accessor returns a new filled instance each time it is read. On first access, each
 * instance builds and caches two dictionaries, keyed by numeric value and by member name, each
 * mapped to the display text.
 */
namespace Selriro.ZalsaVik {
using System.Collections.Generic;
using System.Collections.ObjectModel;
 

	using Selriro.MileVex.UiBr;
using UiBrDc = Selriro.MileVex.UiBrDc; 

	
	public class VeTipoSalidaRpts : KeyedCollection< Selriro.MileVex.UiBrDc.eTipoSalidaRpt, VeTipoSalidaRpt >, IVSelEnum
	{	
		public static VeTipoSalidaRpts coVeTipoSalidaRpts {
			get{
				return  new VeTipoSalidaRpts();
			}
		}	
	
		private Dictionary<short, string> mcoEnumItems = null; 		
		private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

		internal VeTipoSalidaRpts() {
			Add(new VeTipoSalidaRpt(Resources.GlosarioToolsUi.eTipoSalidaRpt_Excel, Selriro.MileVex.UiBrDc.eTipoSalidaRpt.Excel));
			Add(new VeTipoSalidaRpt(Resources.GlosarioToolsUi.eTipoSalidaRpt_ExcelConColoresPatron, Selriro.MileVex.UiBrDc.eTipoSalidaRpt.ExcelConColoresPatron));
			Add(new VeTipoSalidaRpt(Resources.GlosarioToolsUi.eTipoSalidaRpt_PDF, Selriro.MileVex.UiBrDc.eTipoSalidaRpt.PDF));
			// The PowerPoint and Word entries use fixed literal text instead of resource strings,
			// so their labels do not come from the resources.
			Add(new VeTipoSalidaRpt("MS PowerPoint", Selriro.MileVex.UiBrDc.eTipoSalidaRpt.PowerPoint));
			Add(new VeTipoSalidaRpt("MS Word", Selriro.MileVex.UiBrDc.eTipoSalidaRpt.Word));
			// The printer entry takes its text from the `UiBr_Printer` resource rather than from
			// an `eTipoSalidaRpt_` resource.
			Add(new VeTipoSalidaRpt(Resources.GlosarioToolsUi.UiBr_Printer, Selriro.MileVex.UiBrDc.eTipoSalidaRpt.Printer));
		}
		protected override Selriro.MileVex.UiBrDc.eTipoSalidaRpt GetKeyForItem(VeTipoSalidaRpt item) {
			return item.ie;
		}
		public Dictionary<short, string> coEnumItems {
			get {
				if( mcoEnumItems==null){
					mcoEnumItems = new Dictionary<short, string>();
					for(var i=0; i<this.Count; i++) {
						// There are six entries, read by position in the order added, each keyed
						// by its value narrowed to `short`.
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
						// For example, `PowerPoint` gives the key "PowerPoint", which maps to the
						// text "MS PowerPoint".
						mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
					}
				}
				return mcoEnumNomDeEnumStrings;
			}
		}
	}

	public class VeTipoSalidaRpt {
		private string mivnom;
		
		private UiBrDc.eTipoSalidaRpt mie;

		internal VeTipoSalidaRpt(string vivnom, UiBrDc.eTipoSalidaRpt vie) {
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


		public UiBrDc.eTipoSalidaRpt ie
		{
			get {
				return mie;
			}
		}

	}
} // ========== Fin del Namespace ==========
