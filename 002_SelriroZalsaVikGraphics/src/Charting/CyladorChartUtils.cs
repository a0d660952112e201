using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>
    /// Axis tick generation, the value-to-pixel factors, and the label boxes and cached pens and
    /// brushes that the charts share.
    /// </summary>
    public static partial class CyladorChartUtils {

        #region Escalas

        /// <summary>
        /// Round ticks (steps of 1, 2 or 5 times a power of ten) covering ini..fin, about three label
        /// font sizes apart along a line of vivvalPxLinea px (10 ticks at most; 0 px means unknown).
        /// With an exact end, that end is the tick itself and the round tick next to it is dropped
        /// when it lies within half a step. rivnroDecimales returns the decimals the step needs.
        /// </summary>
        public static double[] avvalTicksEscala(double vivvalIni, double vivvalFin, double vivvalPxLinea, double vivvalFontSize,
            bool vivblnExtremoInferiorExacto, bool vivblnExtremoSuperiorExacto, ref short rivnroDecimales) {
            AjustarRango(ref vivvalIni, ref vivvalFin);
            int livnumMax = 10;
            if (vivvalPxLinea > 0 && vivvalFontSize > 0) livnumMax = Math.Max(2, Math.Min(10, (int)(vivvalPxLinea / (3 * vivvalFontSize))));
            double livvalPaso = PasoRedondo((vivvalFin - vivvalIni) / (livnumMax - 1));
            rivnroDecimales = (short)Math.Max(0, -Math.Floor(Math.Log10(livvalPaso)));
            double livvalEps = livvalPaso * 1e-9;
            long livnumIni = (long)Math.Floor(vivvalIni / livvalPaso + 1e-9);
            long livnumFin = (long)Math.Ceiling(vivvalFin / livvalPaso - 1e-9);
            List<double> lcovals = new List<double>();
            if (vivblnExtremoInferiorExacto) lcovals.Add(vivvalIni);
            for (long i = livnumIni; i <= livnumFin; i++) {
                double livval = Math.Round(i * livvalPaso, rivnroDecimales + 1);
                if (vivblnExtremoInferiorExacto && livval < vivvalIni + livvalPaso / 2 - livvalEps) continue;
                if (vivblnExtremoSuperiorExacto && livval > vivvalFin - livvalPaso / 2 + livvalEps) continue;
                lcovals.Add(livval);
            }
            if (vivblnExtremoSuperiorExacto) lcovals.Add(vivvalFin);
            return lcovals.ToArray();
        }

        /// <summary>
        /// Ticks from ini to fin every vivvalPaso (fin included when reached). rivnroDecimales
        /// returns the decimals that start and step need (at most 10).
        /// </summary>
        public static double[] avvalTicksEscalaManual(double vivvalIni, double vivvalFin, double vivvalPaso, ref short rivnroDecimales) {
            rivnroDecimales = (short)Math.Max(Decimales(vivvalIni), Decimales(vivvalPaso));
            List<double> lcovals = new List<double>();
            for (long i = 0; vivvalIni + i * vivvalPaso <= vivvalFin + vivvalPaso * 1e-9; i++) {
                lcovals.Add(Math.Round(vivvalIni + i * vivvalPaso, rivnroDecimales));
                if (vivvalPaso <= 0) break;
            }
            return lcovals.ToArray();
        }

        private static readonly double[] mavvalPasosDtm = {
            1.0 / 86400, 5.0 / 86400, 15.0 / 86400, 30.0 / 86400, 1.0 / 1440, 5.0 / 1440, 15.0 / 1440, 30.0 / 1440,
            1.0 / 24, 3.0 / 24, 6.0 / 24, 12.0 / 24, 1, 2, 7, 14 };

        /// <summary>
        /// Ticks for OLE-automation dates: a step of seconds to weeks, then whole months, quarters
        /// or years, so that about one tick falls on eight label font sizes (8 ticks with 0 px).
        /// rivstrFormato returns the date format that suits the step.
        /// </summary>
        public static double[] avdtmTicksEscala(double vivvalIni, double vivvalFin, double vivvalPxLinea, double vivvalFontSize, ref string rivstrFormato) {
            if (vivvalFin <= vivvalIni) { vivvalIni -= 1; vivvalFin += 1; }
            int livnumMax = 8;
            if (vivvalPxLinea > 0 && vivvalFontSize > 0) livnumMax = Math.Max(2, Math.Min(12, (int)(vivvalPxLinea / (8 * vivvalFontSize))));
            double livvalRango = vivvalFin - vivvalIni;
            List<double> lcovals = new List<double>();
            foreach (double livvalPaso in mavvalPasosDtm) {
                if (livvalRango / livvalPaso > livnumMax - 1) continue;
                rivstrFormato = livvalPaso < 1.0 / 1440 ? "HH:mm:ss" : livvalPaso < 1 ? "dd/MM HH:mm" : "dd/MM/yyyy";
                for (long i = (long)Math.Floor(vivvalIni / livvalPaso + 1e-9); ; i++) {
                    lcovals.Add(i * livvalPaso);
                    if (i * livvalPaso >= vivvalFin - 1e-9) break;
                }
                return lcovals.ToArray();
            }
            DateTime ldtmIni = DateTime.FromOADate(vivvalIni), ldtmFin = DateTime.FromOADate(vivvalFin);
            int livnumMeses = (ldtmFin.Year - ldtmIni.Year) * 12 + ldtmFin.Month - ldtmIni.Month + 1;
            int livnumPasoMeses = livnumMeses <= livnumMax - 1 ? 1 : livnumMeses <= 3 * (livnumMax - 1) ? 3 : 12;
            while (livnumMeses > livnumPasoMeses * (livnumMax - 1)) livnumPasoMeses += 12;
            rivstrFormato = livnumPasoMeses < 12 ? "MM/yyyy" : "yyyy";
            DateTime ldtm = livnumPasoMeses < 12 ? new DateTime(ldtmIni.Year, ldtmIni.Month - (ldtmIni.Month - 1) % livnumPasoMeses, 1) : new DateTime(ldtmIni.Year, 1, 1);
            while (true) {
                lcovals.Add(ldtm.ToOADate());
                if (ldtm >= ldtmFin) break;
                ldtm = ldtm.AddMonths(livnumPasoMeses);
            }
            return lcovals.ToArray();
        }

        /// <summary>Factors of pixel = A + B·value that put value 1 at px 1 and value 2 at px 2.</summary>
        public static void CalcularFactoresEscala(double vivval1, double vivvalPx1, double vivval2, double vivvalPx2, out double rivvalEscA, out double rivvalEscB) {
            rivvalEscB = vivval2 == vivval1 ? 0 : (vivvalPx2 - vivvalPx1) / (vivval2 - vivval1);
            rivvalEscA = vivvalPx1 - rivvalEscB * vivval1;
        }

        private static void AjustarRango(ref double rivvalIni, ref double rivvalFin) {
            if (rivvalFin < rivvalIni) { double t = rivvalIni; rivvalIni = rivvalFin; rivvalFin = t; }
            if (rivvalFin == rivvalIni) {
                double livvalD = rivvalIni == 0 ? 1 : Math.Abs(rivvalIni) * 0.1;
                rivvalIni -= livvalD; rivvalFin += livvalD;
            }
        }

        private static double PasoRedondo(double vivvalPaso) {
            double livvalMag = Math.Pow(10, Math.Floor(Math.Log10(vivvalPaso)));
            double livvalNorm = vivvalPaso / livvalMag;
            return (livvalNorm <= 1 + 1e-9 ? 1 : livvalNorm <= 2 + 1e-9 ? 2 : livvalNorm <= 5 + 1e-9 ? 5 : 10) * livvalMag;
        }

        private static int Decimales(double vivval) {
            int d = 0;
            while (d < 10 && Math.Abs(vivval - Math.Round(vivval, d)) > 1e-9 * Math.Max(1, Math.Abs(vivval))) d++;
            return d;
        }

        #endregion

        #region Cuadros de texto

        /// <summary>
        /// Adds a text box at x (its left, centre or right by alignment) and rivvalTop, moved down
        /// below every box already in rcoRectNoDibujarEncima that it would overlap. The box is
        /// added to that list; the text, over its background, to vcoShapes. rivvalTop returns the
        /// top used.
        /// </summary>
        public static void GraficarCuadroTexto(string vivstr, double vivvalX, TextAlignment vieAlignment, Typeface vioTypeFace, double vivvalFontSize,
            Brush vioBrushTxt, Pen vioPenBorde, Brush vioBrushFondo, ref double rivvalTop, ref List<Rect> rcoRectNoDibujarEncima, List<CyladorShape> vcoShapes) {
            if (rcoRectNoDibujarEncima == null) rcoRectNoDibujarEncima = new List<Rect>();
            Rect loRect = RectCuadro(vivstr, vivvalX, rivvalTop, vieAlignment, vioTypeFace, vivvalFontSize);
            for (bool lblnMovido = true; lblnMovido; ) {
                lblnMovido = false;
                foreach (Rect lo in rcoRectNoDibujarEncima) {
                    if (lo.IntersectsWith(loRect)) { loRect.Y = lo.Bottom + 1; lblnMovido = true; }
                }
            }
            rivvalTop = loRect.Top;
            AgregarCuadro(vivstr, vivvalX, loRect, vieAlignment, vioTypeFace, vivvalFontSize, vioBrushTxt, vioPenBorde, vioBrushFondo, rcoRectNoDibujarEncima, vcoShapes);
        }

        /// <summary>
        /// Label of a point of a series: above the point (radius vivvalRadio), or below it when
        /// that place is taken, or else below the boxes in the way, as GraficarCuadroTexto does.
        /// </summary>
        public static void GraficarCuadroTextoEnPuntosConsecutivos(string vivstr, double vivvalX, double vivvalY, double vivvalRadio, TextAlignment vieAlignment,
            Typeface vioTypeFace, double vivvalFontSize, Brush vioBrushTxt, Pen vioPenBorde, Brush vioBrushFondo, ref List<Rect> rcoRectNoDibujarEncima, List<CyladorShape> vcoShapes) {
            if (rcoRectNoDibujarEncima == null) rcoRectNoDibujarEncima = new List<Rect>();
            Rect loRect = RectCuadro(vivstr, vivvalX, 0, vieAlignment, vioTypeFace, vivvalFontSize);
            double livvalTop = vivvalY - vivvalRadio - 2 - loRect.Height;
            foreach (double livval in new[] { livvalTop, vivvalY + vivvalRadio + 2 }) {
                loRect.Y = livval;
                if (!rcoRectNoDibujarEncima.Exists(lo => lo.IntersectsWith(loRect))) {
                    AgregarCuadro(vivstr, vivvalX, loRect, vieAlignment, vioTypeFace, vivvalFontSize, vioBrushTxt, vioPenBorde, vioBrushFondo, rcoRectNoDibujarEncima, vcoShapes);
                    return;
                }
            }
            GraficarCuadroTexto(vivstr, vivvalX, vieAlignment, vioTypeFace, vivvalFontSize, vioBrushTxt, vioPenBorde, vioBrushFondo, ref livvalTop, ref rcoRectNoDibujarEncima, vcoShapes);
        }

        private static Rect RectCuadro(string vivstr, double vivvalX, double vivvalTop, TextAlignment vieAlignment, Typeface vioTypeFace, double vivvalFontSize) {
            Rect loRect = DrText.ioRectTexto(vivstr, TextAlignment.Left, vioTypeFace, vivvalFontSize);
            double livvalLeft = vieAlignment == TextAlignment.Center ? vivvalX - loRect.Width / 2 : vieAlignment == TextAlignment.Right ? vivvalX - loRect.Width : vivvalX;
            return new Rect(livvalLeft - 1, vivvalTop, loRect.Width + 2, loRect.Height);
        }

        private static void AgregarCuadro(string vivstr, double vivvalX, Rect vioRect, TextAlignment vieAlignment, Typeface vioTypeFace, double vivvalFontSize,
            Brush vioBrushTxt, Pen vioPenBorde, Brush vioBrushFondo, List<Rect> vcoRects, List<CyladorShape> vcoShapes) {
            vcoRects.Add(vioRect);
            if (vcoShapes == null) return;
            if (vioBrushFondo != null || vioPenBorde != null) vcoShapes.Add(new DrRectangle(vioRect, vioPenBorde, vioBrushFondo));
            vcoShapes.Add(new DrText(vivstr, new Point(vivvalX, vioRect.Top), vioTypeFace, vivvalFontSize, vioBrushTxt, vieAlignment));
        }

        #endregion

        #region Pens y brushes

        /// <summary>A frozen solid brush of the colour.</summary>
        public static Brush ioBrushDeClr(Color vioClr) {
            Brush lo = new SolidColorBrush(vioClr);
            lo.Freeze();
            return lo;
        }

        /// <summary>
        /// The brush of a selected point: pulses between the colour and its contrast, one second
        /// each way, like the styles' selected-point brushes. Left unfrozen, as it is animated.
        /// </summary>
        public static Brush ioBrushSelDeClr(Color vioClr) {
            SolidColorBrush loBrush = new SolidColorBrush(vioClr);
            System.Windows.Media.Animation.ColorAnimation a = new System.Windows.Media.Animation.ColorAnimation();
            a.From = vioClr;
            a.To = ColorAux.ioClrBWContrastandoCon(vioClr);
            a.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
            a.AutoReverse = true;
            a.Duration = new Duration(new TimeSpan(0, 0, 1));
            loBrush.BeginAnimation(SolidColorBrush.ColorProperty, a);
            return loBrush;
        }

        /// <summary>A frozen pen of the colour and thickness.</summary>
        public static Pen ioPenDeColorYGrosor(Color vioClr, double vivvalGrosor) {
            Pen lo = new Pen(ioBrushDeClr(vioClr), vivvalGrosor);
            lo.Freeze();
            return lo;
        }

        #endregion
    }
}
