/*
 * A COM-visible class that, for a protocol code, lists the identifiers it asks for and the data
 * type of each as parallel arrays. It reads the protocol-identifier table and looks each type up
 * in the identifier cache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.EV.ginProt;
using Selriro.Cylador.Spac.Br.G.ginSeg;

namespace SpacV2interop
{
    /// <summary>
    /// da info de los protocolos
    /// </summary>
    [Guid("6E1F3B52-8C0D-4A7E-B2D9-3F5A81C4E6D7")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SpacProtMgr : ISpacProtMgr
    {
        /// <summary>
        /// Identifiers a protocol asks for, with their data type. False for an unknown protocol.
        /// </summary>
        public bool GetIds(string vivcodProt, ref string[] ravcodIds, ref short[] raeTipoIds)
        {
            // Requires a logged-in principal and otherwise throws with a localized message.
            if (SpacPrincipal.ioSpacPrincipal == null)
            {
                throw new Exception(Resource1.SpacDalvedorMgr_UsuaNoRegistrado);
            }
            // An unknown protocol returns false and leaves both ref arrays as they were passed.
            if (VProts.Cache.GetVProt(vivcodProt, 0) == null) return false;

            VProtIds loVProtIds = new VProtIds();
            loVProtIds.coFlts.AsignarFltDirecto("ivcodProt", vivcodProt);
            loVProtIds.DbLeer();
            List<string> lcvcodIds = new List<string>();
            List<short> lcveTipoIds = new List<short>();
            foreach (VProtId loVProtId in loVProtIds)
            {
                lcvcodIds.Add(loVProtId.ivcodId);
                // Index i of both arrays describes the same identifier, and the type is the enum
                // value cast to short.
                lcveTipoIds.Add((short)VIds.Cache.GetVId(loVProtId.ivcodId, 0).ieTipoId);
            }
            // Both arrays are replaced, and they are empty when the protocol has no identifiers.
            ravcodIds = lcvcodIds.ToArray();
            raeTipoIds = lcveTipoIds.ToArray();
            return true;
        }
    }
}
