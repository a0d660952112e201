using System.Windows;
using Siberix.Report;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>A whole chart that exports itself to an EMF file or a report canvas.</summary>
    public interface ICyladorChart {
        string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight);
        void Render(ICanvas vioCanvas, Rect vioRect);
    }
}
