/*
 * Four font family names: SegoeUI, JosefinSans, SourceSansPro and Asap.
 */
namespace Selriro.ZalsaVik.Fonts {
    public enum eFontFamily {
        SegoeUI,
        JosefinSans,
        SourceSansPro,
        Asap
    }
}
