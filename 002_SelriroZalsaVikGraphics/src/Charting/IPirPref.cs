/*
 * User settings for an ePirTipo chart. They hold titles, the chart kind and display flags, and
 * value-based colouring with its two limits. Manual overrides cover the pyramid's focus and
 * angles, plus the radar data-circle radius. Breakdown levels, extra filters and the indicator
 * code mirror the arguments of IPirDataMgr.Preparar, next to the styler codes.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IPirPref {
        string ivstrTitulo { get; set; }
        string ivstrSubTitulo { get; set; }
        // ---------------------------------
        ePirTipo iePirTipo { get; set; }
        bool ivblnMostrarTitulos { get; set; }
        bool ivblnMostrarTextos { get; set; }
        bool ivblnMostrarValor { get; set; }
        bool ivblnColorPorValor { get; set; }
        double ivvalMaxRojo { get; set; }
        double ivvalMaxAmarillo { get; set; }
        // ---------------------------------
        bool ivblnPirPiramideFocoManual { get; set; }
        Point ioPirPiramideFoco { get; set; }
        bool ivblnPirPiramideAnguloOrientacionManual { get; set; }
        double ivvalPirPiramideAnguloOrientacion { get; set; }
        bool ivblnPirPiramideAnguloAperturaManual { get; set; }
        double ivvalPirPiramideAnguloApertura { get; set; }
        double ivvalPirRadarDataCircleRadious { get; set; }
        // ---------------------------------
        string[] avcodAperturasPorNivel { get; set; }
        /// <summary>
        /// An ObservableCollection raises CollectionChanged, so bound views see filters added or
        /// removed.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Selriro.MileVex.UiBr.IFlt> coFltsAdicionales { get; set; }
        string ivcodIndicadorCalculado { get; set; }
        string ivcodDictStylerClrInteriorSegmento { get; set; }
        string ivcodDictStylerClrBordeSegmento { get; set; }
        string ivcodDictRadarDataCircleRadious { get; set; }
    }
}
