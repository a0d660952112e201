/*
 * Two-value choice between ieTransferirAutoria and ieVolverABorrador, numbered 0 and 1.
 */
namespace Selriro.ZalsaVik {
    public enum eAccionTransferirAutoria {
        ieTransferirAutoria,
        ieVolverABorrador
    }
}
