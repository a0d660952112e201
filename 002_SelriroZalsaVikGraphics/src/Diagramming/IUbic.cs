/*
 * A placed node with a read-only size, a settable centre point and child nodes, forming the tree
 * that IGrafoLocator arranges.
 */
using System.Collections.Generic;
using System.Windows;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IUbic {
        Size ioSize { get; }
        Point ioPtCentro { get; set; }
        IEnumerable<IUbic> coUbics { get; }
    }
}
