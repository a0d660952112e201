/*
 * Processes a read string, may query the user interface through IBrToUiRequest, and returns one of
 * three outcomes plus a message.
 */
using Selriro.ZalsaVik.BrToUi;

namespace Selriro.ZalsaVik.Wpf.Forms {
	public interface IgifIngCodBarProcesador {
        eResultadogifIngCodBarProcesador Procesar(string vivstrLec, IBrToUiRequest vioBrToUiRequest, object vioContexto, out string rivstrMsg);
    }

    public enum eResultadogifIngCodBarProcesador {
        OkYContinuarLeyendo,
        OkYSalir,
        ErrorDeDatos
    }
}
