/*
 * Tree node carrying an image, a code, a name, free text and an attached object, plus its child
 * nodes and flags for expanded and selected state. Every constructor chains down to the
 * parameterless one, so coTernaInfoJerarquicas starts as an empty list rather than null and
 * children can be added at once. The longer constructors add the expanded flag and then the
 * selected flag on top of the four-value one, and flags not passed stay false. All properties are
 * marked DataMember.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;

namespace Selriro.MileVex.UiBrDc
{
	public class TernaInfoJerarquica
	{
		public TernaInfoJerarquica()
		{
			coTernaInfoJerarquicas = new List<TernaInfoJerarquica>();
		}

		public TernaInfoJerarquica(BitmapSource vioImg, string vivcod, string vivnom, string vivstr, bool vivblnExpanded, bool vivblnSelected)
			: this(vioImg, vivcod, vivnom, vivstr, vivblnExpanded)
		{
			ivblnSelected = vivblnSelected;
		}

		public TernaInfoJerarquica(BitmapSource vioImg, string vivcod, string vivnom, string vivstr, bool vivblnExpanded)
			: this(vioImg, vivcod, vivnom, vivstr)
		{
			ivblnExpanded = vivblnExpanded;
		}

		public TernaInfoJerarquica(BitmapSource vioImg, string vivcod, string vivnom)
			: this(vioImg, vivcod, vivnom, null)
		{
		}

		public TernaInfoJerarquica(BitmapSource vioImg, string vivcod, string vivnom, string vivstr)
			: this()
		{
			ioImg = vioImg;
			ivcod = vivcod;
			ivnom = vivnom;
			ivstr = vivstr;
		}

		[DataMember]
		public BitmapSource ioImg { get; set; }

		[DataMember]
		public string ivcod { get; set; }

		[DataMember]
		public string ivnom { get; set; }

		[DataMember]
		public string ivstr { get; set; }

		[DataMember]
		public object io { get; set; }

		[DataMember]
		public List<TernaInfoJerarquica> coTernaInfoJerarquicas { get; set; }

		[DataMember]
		public bool ivblnExpanded { get; set; }

		[DataMember]
		public bool ivblnSelected { get; set; }
	}
}
