using System;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.ZalsaVik.Graphics.Charting {
    public static partial class CyladorChartUtils {
        /// <summary>
        /// The per-subgroup style dictionary stored under vivcod in the UniSet's cos, checked to
        /// be of type vioType; null when the key holds null.
        /// </summary>
        public static object VerificarFactibilidadDeDictStyle(IDataGrup vioUniSet, string vivcod, Type vioType) {
            if (vioUniSet == null) throw new ApplicationException(string.Format("DictStyle: Key[{0}] UniSet NULL", vivcod));
            if (vioUniSet is UniSet && !((UniSet)vioUniSet).ivblnHaySGKeys) throw new ApplicationException(string.Format("DictStyle: Key[{0}] UniSet does not support SGKeys", vivcod));
            object lo;
            if (!vioUniSet.cos.TryGetValue(vivcod, out lo)) throw new ApplicationException(string.Format("DictStyle: Key[{0}] not found in UniSet.co.", vivcod));
            if (lo == null) return null;
            if (!vioType.IsInstanceOfType(lo)) throw new ApplicationException(string.Format("DictStyle: Key[{0}] is {1}, expected {2}.", vivcod, lo.GetType().Name, vioType.Name));
            return lo;
        }
    }
}
