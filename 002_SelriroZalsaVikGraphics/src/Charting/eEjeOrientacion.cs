/*
 * Four axis placements: horizontal below or above, vertical left or right; HorizontalInferior is
 * 0, the default.
 */
using System.Windows;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum eEjeOrientacion {
        HorizontalInferior,
        HorizontalSuperior,
        VerticalIzquierdo,
        VerticalDerecho
    }
}
