/*
 * Pairs the three censoring-type values of the `UiBrDc.Math` enum with display text, in a
 * collection keyed by that enum. The static accessor makes a new filled instance on each read. On
 * first access, the instance caches two dictionaries: numeric value to text, and member name to
 * text.
 */
namespace Selriro.ZalsaVik {
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
 

	using Selriro.MileVex.UiBr;
using UiBrDc = Selriro.MileVex.UiBrDc; 

	
	public class VeTipoCensuras : KeyedCollection< Selriro.MileVex.UiBrDc.Math.eTipoCensura, VeTipoCensura >, IVSelEnum
	{	
		public static VeTipoCensuras coVeTipoCensuras {
			get{
				return  new VeTipoCensuras();
			}
		}	
	
		private Dictionary<short, string> mcoEnumItems = null; 		
		private Dictionary<string, string> mcoEnumNomDeEnumStrings = null;

		internal VeTipoCensuras() {
			// There are three entries, in this order. Their positions 0 to 2 are the order the
			// dictionary loops follow.
			Add(new VeTipoCensura(Resources.GlosarioToolsUi.eTipoCensura_NoCensurado, Selriro.MileVex.UiBrDc.Math.eTipoCensura.NoCensurado));
			Add(new VeTipoCensura(Resources.GlosarioToolsUi.eTipoCensura_Izquierda, Selriro.MileVex.UiBrDc.Math.eTipoCensura.Izquierda));
			Add(new VeTipoCensura(Resources.GlosarioToolsUi.eTipoCensura_Derecha, Selriro.MileVex.UiBrDc.Math.eTipoCensura.Derecha));
		}
		protected override Selriro.MileVex.UiBrDc.Math.eTipoCensura GetKeyForItem(VeTipoCensura item) {
			return item.ie;
		}
		public Dictionary<short, string> coEnumItems {
			get {
				if( mcoEnumItems==null){
					mcoEnumItems = new Dictionary<short, string>();
					for(var i=0; i<this.Count; i++) {
						// The dictionary is filled once per instance. Items added to the
						// collection after this first read do not show up in it.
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
						// For example, `Izquierda` gives the key "Izquierda", which maps to the
						// resource text `eTipoCensura_Izquierda`.
						mcoEnumNomDeEnumStrings.Add(this[i].ie.ToString(), this[i].ivnom);
					}
				}
				return mcoEnumNomDeEnumStrings;
			}
		}
	}

	public class VeTipoCensura {
		private string mivnom;
		
		private UiBrDc.Math.eTipoCensura mie;

		internal VeTipoCensura(string vivnom, UiBrDc.Math.eTipoCensura vie) {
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


		public UiBrDc.Math.eTipoCensura ie
		{
			get {
				return mie;
			}
		}

	}
} // ========== Fin del Namespace ==========
