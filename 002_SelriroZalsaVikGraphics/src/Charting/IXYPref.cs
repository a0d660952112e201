/*
 * Title texts and show flags for an XY chart: each axis and each axis's specification lines, with
 * their labels toggled separately.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IXYPref {
        string ivstrTitulo { get; set; }
        string ivstrSubTitulo { get; set; }
        bool ivblnMostrarEjeX { get; set; }
        bool ivblnMostrarEjeY { get; set; }
        bool ivblnMostrarEspeX { get; set; }
        bool ivblnMostrarLabelsEspeX { get; set; }
        bool ivblnMostrarEspeY { get; set; }
        bool ivblnMostrarLabelsEspeY { get; set; }
    }
}
