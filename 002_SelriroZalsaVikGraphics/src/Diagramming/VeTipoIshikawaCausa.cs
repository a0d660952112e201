/*
 * Lists the eTipoIshikawaCausa values with display names from FenteTro, keyed by the enum value so
 * that this[value] finds an item, and maps each value to an icon. coEnumItems turns the list into
 * a value-to-name dictionary for the IVSelEnum interface.
 */
using System;
using System.Collections.Generic;

using System.Windows.Markup;
using System.Windows.Controls;

using System.Windows;
using System.Windows.Media.Imaging;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Wpf;
using System.Collections.ObjectModel;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
	/// <summary>
	/// Validation Engine Collection for eTipoIshikawaCausa
	/// </summary>
	public class VeTipoIshikawaCausas : KeyedCollection<eTipoIshikawaCausa, VeTipoIshikawaCausa>, IVSelEnum
	{
		public static BitmapImage iobmp(eTipoIshikawaCausa vie)
		{
			// SinIdentificar and any value without a case get no image; the others load an .ico
			// from the FenteTro assembly resources by pack URI, with a new BitmapImage built on
			// each call.
			switch (vie)
			{
				case eTipoIshikawaCausa.SinIdentificar:
					return null;
				case eTipoIshikawaCausa.Raiz:
					return new BitmapImage (new Uri ("pack://application:,,,/FenteTro;component/Resources/eTipoIshikawaCausa_Raiz.ico"));
				case eTipoIshikawaCausa.Descartada:
					return new BitmapImage (new Uri ("pack://application:,,,/FenteTro;component/Resources/eTipoIshikawaCausa_Descartada.ico"));
			}
			return null;
		}

		public static VeTipoIshikawaCausas coVeTipoIshikawaCausas
		{
			// Each read builds a new collection, so the coEnumItems cache lives only as long as
			// that instance.
			get { return new VeTipoIshikawaCausas(); }
		}

		Dictionary<short, string> mcoEnumItems = null;

		internal VeTipoIshikawaCausas()
		{
			Add(new VeTipoIshikawaCausa(FenteTro.eTipoIshikawaCausa_SinIdentificar, eTipoIshikawaCausa.SinIdentificar));
			Add(new VeTipoIshikawaCausa(FenteTro.eTipoIshikawaCausa_Raiz, eTipoIshikawaCausa.Raiz));
			Add(new VeTipoIshikawaCausa(FenteTro.eTipoIshikawaCausa_Descartada, eTipoIshikawaCausa.Descartada));
		}

		protected override eTipoIshikawaCausa GetKeyForItem(VeTipoIshikawaCausa item)
		{
			return item.ie;
		}

		public Dictionary<short, string> coEnumItems
		{
			get
			{
				if (mcoEnumItems == null)
				{
					mcoEnumItems = new Dictionary<short, string>();
					// i is an int, so this[i] uses the positional indexer rather than the enum
					// key, and entries follow the constructor's order.
					for (int i = 0; i < Count; i++)
					{
						mcoEnumItems.Add((short)this[i].ie, this[i].ivnom);
					}
				}
				return mcoEnumItems;
			}
		}
	}

	/// <summary>
	/// Validation Engine Item for eTipoIshikawaCausa
	/// </summary>
	public class VeTipoIshikawaCausa
	{
		string mivnom;
		eTipoIshikawaCausa mie;

		internal VeTipoIshikawaCausa(string vivnom, eTipoIshikawaCausa vie)
		{
			mivnom = vivnom;
			mie = vie;
		}

		public string ivnom { get { return mivnom; } }
		public eTipoIshikawaCausa ie { get { return mie; } }
	}
}
