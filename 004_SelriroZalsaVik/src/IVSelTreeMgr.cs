/*
 * Builds an IVSelCollection from a list of ancestor items and reports the last level number.
 */
using System.Collections.Generic;

using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik
{
    public interface IVSelTreeMgr
	{
		IVSelCollection coVdeAncestors(List<IVSelItem> vcoVSelAncestros);
        int ivnumUltimoNivel { get; }
	}
}
