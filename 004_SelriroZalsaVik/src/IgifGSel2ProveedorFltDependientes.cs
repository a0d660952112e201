/*
 * Lets a provider adjust an IVSelCollection before a query and list the dependent filters for a
 * named filter and item.
 */
using System.Collections.Generic;

using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik {
    public interface IgifGSel2ProveedorFltDependientes
    {
        void PreProcesarFltsAntesDeConsultar(IVSelCollection vcoV);
        List<gifGSel2FltDependiente> coGSel2FltDependientes(string vivnomFlt, IVSelItem vioV);
    }
}
