/*
 * Holds the style of a continuous chart axis: the tick label font size, which defaults to 8.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
	public class EjeContinuoStyle : IEjeContinuoStyle {
		public double ivvalFontSizeTrf { get; set; }

		public EjeContinuoStyle() { }
		public EjeContinuoStyle(bool vivblnCargarDefault)
		{
			ivvalFontSizeTrf = 8;
		}
	}
}
