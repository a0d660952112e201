/*
 * Lists the three project item types with their localized names from PrjResources, keyed by
 * eTipoPrjItem, and offers them to IVSelEnum as a dictionary from short to name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr;

namespace Selriro.Cylador.SpacPrj
{
	/// <summary>
	/// Validation Engine Collection for eTipoPrjItem
	/// </summary>
	public class VeTipoPrjItems : KeyedCollection<eTipoPrjItem, VeTipoPrjItem>, IVSelEnum
	{
		public static VeTipoPrjItems coVeTipoPrjItems
		{
			// Each access builds a new collection, so the dictionary cache below belongs to a
			// single instance.
			get { return new VeTipoPrjItems(); }
		}

		Dictionary<short, string> mcoEnumItems = null;

		internal VeTipoPrjItems()
		{
			Add(new VeTipoPrjItem(PrjResources.eTipoPrjItem_Image, eTipoPrjItem.Image));
			Add(new VeTipoPrjItem(PrjResources.eTipoPrjItem_Attachment, eTipoPrjItem.Attachment));
			Add(new VeTipoPrjItem(PrjResources.eTipoPrjItem_Canvas, eTipoPrjItem.Canvas));
		}

		protected override eTipoPrjItem GetKeyForItem(VeTipoPrjItem item)
		{
			return item.ie;
		}

		public Dictionary<short, string> coEnumItems
		{
			get
			{
				// The dictionary is built on first read, in insertion order Image, Attachment,
				// Canvas, with each key being the enum value cast to short.
				if (mcoEnumItems == null)
				{
					mcoEnumItems = new Dictionary<short, string>();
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
	/// Validation Engine Item for eTipoPrjItem
	/// </summary>
	public class VeTipoPrjItem
	{
		string mivnom;
		eTipoPrjItem mie;

		internal VeTipoPrjItem(string vivnom, eTipoPrjItem vie)
		{
			mivnom = vivnom;
			mie = vie;
		}

		public string ivnom { get { return mivnom; } }
		public eTipoPrjItem ie { get { return mie; } }
	}
}
