/*
 * Holds an image, a code, a name, an optional observation text and an attached object of any type
 * as one settable record. The three constructors fill progressively more of these, leaving the
 * remaining properties null.
 */
using System.Windows.Media.Imaging;

namespace Selriro.MileVex.UiBrDc
{
	public class TernaInfo
	{
		public TernaInfo(BitmapSource vioImg, string vivcod, string vivnom)
		{
			ioImg = vioImg;
			ivcod = vivcod;
			ivnom = vivnom;
		}

		public TernaInfo(BitmapSource vioImg, string vivcod, string vivnom, string vivobs)
		{
			ioImg = vioImg;
			ivcod = vivcod;
			ivnom = vivnom;
			ivobs = vivobs;
		}

		public TernaInfo(BitmapSource vioImg, string vivcod, string vivnom, string vivobs, object vio)
		{
			ioImg = vioImg;
			ivcod = vivcod;
			ivnom = vivnom;
			ivobs = vivobs;
			io = vio;
		}

		public BitmapSource ioImg { get; set; }
		public string ivcod { get; set; }
		public string ivnom { get; set; }
		public string ivobs { get; set; }
		public object io { get; set; }
	}
}
