/*
 * Canvas width and height for a graph, which locator arranges it, and the side where the origin
 * node sits.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IGrafoPref {
        double ivvalWidth { get; set; }
        double ivvalHeight { get; set; }
        eGrafoLocatorType ieGrafoLocatorType { get; set; }
        eUbicacionNodoOrigen ieUbicacionNodoOrigen { get; set; }
    }
}
