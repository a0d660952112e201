/*
 * Cleans a code: drops "--" pairs, underscores and symbols outside .+-/(), then uppercases;
 * "ab--c_d#" gives "ABCD".
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Selriro.MileVex.BrDc;

namespace Selriro.MileVex.UiBr
{
    public static class AuxBr
    {
        public static string GetCodFormatted(string vivcod)
        {
            return Regex.Replace(vivcod, @"-{2}|[^\w\.+\-/()]", "").Replace("_", "").ToUpper();
        }
    }
}
