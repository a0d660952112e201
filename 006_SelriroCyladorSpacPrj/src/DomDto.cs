/*
 * Declares two property-only contracts, one for a project and one for its items; both expose ivnom
 * and an eEstadoAvance state, and items add four more string properties.
 */
namespace Selriro.Cylador.SpacPrj {
    public interface IPrjData {
        string ivnom { get; set; }
        Selriro.MileVex.UiBrDc.eEstadoAvance ieEstadoAvance { get; set; }
    }

    public interface IPrjItemData {
        string ivnom { get; set; }

        string ivobs { get; set; }
        /// <summary>
        /// Reflejará el estado de avance del item
        /// </summary>
        Selriro.MileVex.UiBrDc.eEstadoAvance ieEstadoAvance { get; set; }
        string ivnomExtension { get; set; }
        string ivstrCommandLineParams { get; set; }
        string ivuidAdj { get; set; }
    }
    
}
