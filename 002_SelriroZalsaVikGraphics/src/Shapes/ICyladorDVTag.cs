/*
 * Two settable strings, ivstrSvgClass and ivstrSvgId, for tagging a shape.
 */
namespace Selriro.ZalsaVik.Graphics.Shapes {
    public interface ICyladorDVTag {
        string ivstrSvgClass { get; set; }
        string ivstrSvgId { get; set; }
    }
}
