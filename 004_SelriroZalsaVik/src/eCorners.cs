/*
 * Bit flags for rectangle corners: TopLeft 1, TopRight 2, BottomLeft 4, BottomRight 8; named pairs
 * OR these, so TLBR is 1 | 8 = 9 and All is 0xF.
 */
using System;

namespace Selriro.ZalsaVik
{
	[Flags]
	public enum eCorners
	{
		None = 0,
		TopLeft = 1,
		TopRight = 2,
		BottomLeft = 4,
    /// <summary>
    /// Todos Excepto el derecho inferior
    /// </summary>
		AllxBottomRight = 7,
		BottomRight = 8,
		All = 0xF,
		TLBR = (TopLeft | BottomRight), // 9
		TRBL = (TopRight | BottomLeft), // 6
		TRBR = (TopRight | BottomRight), // A
		TLBL = (TopLeft | BottomLeft), // 5
		TRTL = (TopRight | TopLeft), // 3
		BRBL = (BottomRight | BottomLeft), // C
	}
}
