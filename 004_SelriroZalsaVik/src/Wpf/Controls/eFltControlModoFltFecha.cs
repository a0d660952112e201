/*
 * Date filter comparison modes: Equal, EarlierOrEqual and LaterOrEqual.
 */
namespace Selriro.ZalsaVik.Wpf.Controls
{
	public enum eFltControlModoFltFecha
	{
		Equal, EarlierOrEqual, LaterOrEqual
	}
}
