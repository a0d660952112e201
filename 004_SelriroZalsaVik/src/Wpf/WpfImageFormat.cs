/*
 * Seven image formats, Bmp through Wmp, numbered 0 to 6.
 */
namespace Selriro.ZalsaVik.Wpf
{
	public enum WpfImageFormat
	{
		Bmp,Ico,Gif,Jpeg,Png,Tiff,Wmp
	}
}
