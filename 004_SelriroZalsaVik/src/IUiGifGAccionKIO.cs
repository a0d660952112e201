/*
 * Contract for checking a gifGAccionKIOInfoRow against an AccionKIO instance.
 */
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik {
    public interface IUiGifGAccionKIO {
        void verificarInfoRow(gifGAccionKIOInfoRow rioRow, AccionKIO vioKIO);
    }
}
