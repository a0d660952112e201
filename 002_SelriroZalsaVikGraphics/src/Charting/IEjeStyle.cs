/*
 * Declares an axis's colour, label and title font sizes, its font family, a schema code that can
 * only be read, and AsignarSchema to apply a ColorSchema.
 */
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What EjeStyle and the charts that re-expose it share.</summary>
    public interface IEjeStyle {
        string ivcodSchema { get; }
        System.Windows.Media.Color ioClr { get; set; }
        double ivvalFontSizeLabel { get; set; }
        double ivvalFontSizeTitulo { get; set; }
        string ivstrFontFamily { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
