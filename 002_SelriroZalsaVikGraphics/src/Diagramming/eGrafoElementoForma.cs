/*
 * Element shape; Rectangulo is 0, so it is the default.
 */
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public enum eGrafoElementoForma {
        Rectangulo = 0,
        Circulo = 10,
    };
}//eGrafoElementoForma
