namespace Selriro.ZalsaVik.Graphics.Diagramming {
    /// <summary>
    /// Data of a node graph as a whole; its elements hold their own.
    /// </summary>
    public interface IGrafoData {
    }
}
