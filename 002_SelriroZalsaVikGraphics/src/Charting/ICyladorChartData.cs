using System.Windows;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>
    /// A plot inside a chart: widens the axis range to its data, lays itself out in a rect and
    /// answers hit tests and selection.
    /// </summary>
    public interface ICyladorChartData {
        void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin);
        void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior);
        bool RectPerteneciente(Rect vioRect);
        bool PointPerteneciente(Point vioPoint);
        bool Seleccionar(Rect vioRect);
        void ResetSel();
    }
}
