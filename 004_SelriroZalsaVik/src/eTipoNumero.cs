/*
 * Three numeric kinds, Int16_nro 0, Int32_num 1 and Double_val 2, marked Flags.
 */
using System;

namespace Selriro.ZalsaVik
{
	[Flags]
	public enum eTipoNumero
	{
		Int16_nro = 0,
		Int32_num = 1,
		Double_val = 2
	}
}
