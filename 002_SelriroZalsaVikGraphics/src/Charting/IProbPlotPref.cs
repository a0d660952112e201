/*
 * Options for a probability plot. It sets the rank adjustment and Filliben correction, and which
 * axes, regression line, specification limits and estimator markers are shown, each with its own
 * label toggle. It also holds styler codes that can choose per-point fill, shape, border and size.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IProbPlotPref {
        double ivvalRankAdjustment { get; set; }
        bool ivblnCorreccionFilliben { get; set; }
        bool ivblnMostrarLineaRegresion { get; set; }
        bool ivblnMostrarEjeX { get; set; }
        bool ivblnMostrarEjeY { get; set; }
        bool ivblnMostrarEspe { get; set; }
        bool ivblnMostrarXm3Sigma { get; set; }
        bool ivblnMostrarXm2Sigma { get; set; }
        bool ivblnMostrarMedianaQ1Q3 { get; set; }
        bool ivblnMostrarLabelsEspe { get; set; }
        bool ivblnMostrarLabelsXm3Sigma { get; set; }
        bool ivblnMostrarLabelsXm2Sigma { get; set; }
        bool ivblnMostrarLabelsMedianaQ1Q3 { get; set; }
        //---------------------------------------------
        string ivcodDictStylerClrInteriorPunto { get; set; }
        string ivcodDictStylerTipoDrPoint { get; set; }
        string ivcodDictStylerClrBordePunto { get; set; }
        string ivcodDictStylerGrosorBordePunto { get; set; }
        string ivcodDictStylerAnchoTotalPunto { get; set; }
    }
}
