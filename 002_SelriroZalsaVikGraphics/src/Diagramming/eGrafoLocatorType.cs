/*
 * Locator layout kind; Radial is 0 and the default, Tree is 10.
 */
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public enum eGrafoLocatorType {
        Radial = 0,
        Tree = 10
    };
}//eGrafoLocatorType
