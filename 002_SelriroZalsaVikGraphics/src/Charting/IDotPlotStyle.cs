/*
 * Dot plot point, line and font settings that DotPlotStyle and the charts re-exposing it all
 * offer.
 */
using System;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What DotPlotStyle and the charts that re-expose it share.</summary>
    public interface IDotPlotStyle {
        /// <summary>
        /// Readable only; the schema is passed to AsignarSchema instead.
        /// </summary>
        String ivcodSchema { get; }
        /// <summary>
        /// The colours name System.Windows.Media.Color in full.
        /// </summary>
        System.Windows.Media.Color ioClrInteriorPunto { get; set; }
        System.Windows.Media.Color ioClrBordePunto { get; set; }
        System.Windows.Media.Color ioClrLineasEspe { get; set; }
        System.Windows.Media.Color ioClrLineasEstimadores { get; set; }
        System.Windows.Media.Color ioClrPuntoSeleccionado { get; set; }
        double ivvalAnchoTotalPunto { get; set; }
        double ivvalGrosorBordePunto { get; set; }
        /// <summary>
        /// eTipoDrPoint comes from the Shapes namespace imported above.
        /// </summary>
        eTipoDrPoint ieTipoDrPoint { get; set; }
        double ivvalFontSize { get; set; }
        String ivstrFontFamily { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
