/*
 * Status of a cause: unidentified (0, the default), root, or discarded.
 */
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public enum eTipoIshikawaCausa {
        SinIdentificar = 0,
        Raiz = 10,
        Descartada = 20
    }
}
