/*
 * Keeps a static list of dictionaries registered by callers so that one call to Clean can empty
 * all of them at once.
 */
using System.Collections;
using System.Collections.Generic;

namespace Selriro.MileVex.UiBr
{
    public static class AuxCache
    {
        static List<IDictionary> sccEnCache = new List<IDictionary>();

        public static void RegistrarEnCache(IDictionary vco)
        {
            sccEnCache.Add(vco);
        }

        public static void Clean()
        {
            for (int i = 0; i < sccEnCache.Count; i++)
            {
                // Add accepts null, so null entries can be in the list; they are skipped here, and
                // a dictionary registered twice is cleared twice.
                if (sccEnCache[i] != null)
                {
                    sccEnCache[i].Clear();
                }
            }
        }
    }
}
