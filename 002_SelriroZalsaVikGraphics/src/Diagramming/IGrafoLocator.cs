/*
 * Arranges a tree of IUbic nodes on a canvas.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IGrafoLocator {
        /// <summary>
        /// Takes the root node, canvas rectangle and origin side; every implementation must assign
        /// both out proportions before returning.
        /// </summary>
        void Ubicar(IUbic vioUbic, Rect vioLienzoSize, eUbicacionNodoOrigen vieUbicacionNodoOrigen, out double rivvalProporcionOcupacionEnLienzoX, out double rivvalProporcionOcupacionEnLienzoY);
        /// <summary>
        /// Places a single new child node relative to its parent.
        /// </summary>
        void UbicarNuevaUbic(IUbic vioUbicPadre, IUbic vioUbicHija);
    }
}
