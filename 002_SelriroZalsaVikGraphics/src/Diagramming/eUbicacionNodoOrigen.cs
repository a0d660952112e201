/*
 * Side of the origin node; no member is 0, so default(eUbicacionNodoOrigen) matches none of them.
 */
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public enum eUbicacionNodoOrigen {
        Top = 10,
        Bottom = 20,
        Left = 30,
        Right = 40
    };
}//eUbicacionNodoOrigen
