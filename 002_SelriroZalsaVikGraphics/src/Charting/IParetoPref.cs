/*
 * User-settable options of a Pareto chart. They cover which scales, cumulative line and bar values
 * are shown, and how classes are built, ordered, stacked and hidden when zero. They also cover the
 * titles and whether the labels box is shown, placed automatically, or given an explicit position
 * and size.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IParetoPref {
        /// <summary>
        /// The absolute and percentage scales are two independent flags, so both, either or neither
        /// may be requested.
        /// </summary>
        bool ivblnMostrarEscalaAbsoluta { get; set; }
        bool ivblnMostrarEscalaPorcentual { get; set; }
        bool ivblnBarrasHorizontales { get; set; }
        bool ivblnMostrarLineaAcumulada { get; set; }
        bool ivblnMostrarValoresPorcLineaAcumulada { get; set; }
        bool ivblnMostrarValoresAbsDeBarra { get; set; }
        bool ivblnMostrarValoresPorcDeBarra { get; set; }
        bool ivblnMostrarValoresAbsBaseYRefDeBarra { get; set; }
        // ------------------------------------------
        string ivcodTipoDeConstruccionClase { get; set; }
        bool ivblnDataGrupsApilados { get; set; }
        bool ivblnMantenerOrdenOriginal { get; set; }
        bool ivblnOcultarClasesEnCero { get; set; }
        string ivstrTitulo { get; set; }
        string ivstrSubTitulo { get; set; }
        // -----------------------------------------
        bool ivblnMostrarCuadroLabels { get; set; }
        bool ivblnUbicCuadroLabelsAutomatico { get; set; }
        double ivvalPxXCuadroLabels { get; set; }
        double ivvalPxYCuadroLabels { get; set; }
        double ivvalPxAnchoCuadroLabels { get; set; }
        double ivvalPxAltoCuadroLabels { get; set; }
    }
}
