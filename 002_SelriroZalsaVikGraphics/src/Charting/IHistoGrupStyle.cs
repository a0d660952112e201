using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What HistoGrupStyle and the charts that re-expose it share.</summary>
    public interface IHistoGrupStyle {
        HistoEnsambleStyle ioHistoEnsambleStyle { get; set; }
        string ivcodSchema { get; set; }
        System.Windows.Media.Color ioClrFondo { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
