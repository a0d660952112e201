namespace Selriro.ZalsaVik.Graphics.Diagramming {
    /// <summary>
    /// Data of an Ishikawa diagram as a whole; its branches hold their own.
    /// </summary>
    public interface IIshikawaData {
    }
}
