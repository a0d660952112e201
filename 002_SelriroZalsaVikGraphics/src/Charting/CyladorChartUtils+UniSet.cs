using System;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.ZalsaVik.Graphics.Charting {
    public static partial class CyladorChartUtils {
        /// <summary>
        /// The per-subgroup (per-segment) style dictionary stored under vivcod in the data group's
        /// cos, checked to be of type vioType; null when the key holds null. A UniSet must carry
        /// subgroup keys.
        /// </summary>
        public static object VerificarFactibilidadDeDictStyle(IDataGrup vioDataGrup, string vivcod, Type vioType) {
            if (vioDataGrup == null) throw new ApplicationException(string.Format("DictStyle: Key[{0}] DataGrup NULL", vivcod));
            if (vioDataGrup is UniSet && !((UniSet)vioDataGrup).ivblnHaySGKeys) throw new ApplicationException(string.Format("DictStyle: Key[{0}] UniSet does not support SGKeys", vivcod));
            object lo;
            if (!vioDataGrup.cos.TryGetValue(vivcod, out lo)) throw new ApplicationException(string.Format("DictStyle: Key[{0}] not found in UniSet.co.", vivcod));
            if (lo == null) return null;
            if (!vioType.IsInstanceOfType(lo)) throw new ApplicationException(string.Format("DictStyle: Key[{0}] is {1}, expected {2}.", vivcod, lo.GetType().Name, vioType.Name));
            return lo;
        }
    }
}
