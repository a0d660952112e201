/*
 * Sixteen named colors, Black at zero through White at fifteen, by position.
 */
namespace Selriro.ZalsaVik
{
	public enum RtfColor
	{
		Black = 0,
		Maroon,
		Green,
		Olive,
		Navy,
		Purple,
		Teal,
		Gray,
		Silver,
		Red,
		Lime,
		Yellow,
		Blue,
		Fuchsia,
		Aqua,
		White,
	}
}
