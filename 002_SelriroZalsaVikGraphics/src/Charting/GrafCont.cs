/*
 * Lays out and draws one control chart. A subclass computes the limits and the Y data range in
 * ReCalcular. The panel then calls Medir to size the axes, Arrange to place them in a rect and
 * rebuild the shapes, and one of the Render overloads to draw them. Medir throws until ReCalcular
 * has set the Y range, so ReCalcular must run first. The preference properties read and write the
 * GrafContPref object directly, and Medir keeps the axis sizes it measures in fields for Arrange
 * to use.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Base of the control charts (means GrafContXm, dispersion GrafContR): the X axis of
    /// subgroups (own or shared), the Y axis over the data range that ReCalcular leaves in
    /// mivvalDtYIni..mivvalDtYFin, the shapes that Arrange builds, and their rendering.
    /// Selection is handled by the panel (GrafContGrup), as in GrafContEnsamble.
    /// </summary>
    public abstract class GrafCont : FrameworkElement, ICyladorDV, ICyladorChartData, IGrafContPref
    {
        protected EjeDiscreto mioEjeX = null;
        protected EjeContinuo mioEjeY = null;
        protected GrafContPref mioGrafContPref = null;
        protected GrafContStyle mioGrafContStyle = null;
        /// <summary>
        /// The opposite infinities mean that ReCalcular has not set the Y range yet. Medir throws
        /// while either one is still in place, and CorregirExtremos then leaves the caller's range
        /// unchanged, since no value compares below +∞ or above −∞.
        /// </summary>
        protected double mivvalDtYIni = double.PositiveInfinity;
        protected double mivvalDtYFin = double.NegativeInfinity;
        /// <summary>
        /// The Y axis's width across its own line, as its Medir returns it; Medir turns it into the
        /// margin on the axis's side and Arrange into the axis's width.
        /// </summary>
        protected double mivvalPxEspacioEjeYTransversal = 0.0;
        protected List<CyladorShape> mcoDrShapes = new List<CyladorShape>();

        /// <summary>
        /// The space the Y axis asks for past each end of its line; Arrange turns these into the
        /// axis's end margins.
        /// </summary>
        private double mivvalPxEspacioEjeYDerecha = 0.0;
        private double mivvalPxEspacioEjeYIzquierda = 0.0;
        /// <summary>
        /// The height of the X axis strip and the space past its two ends. Medir fills in the end
        /// on the Y axis's side with the Y axis width before it measures, so the X axis starts
        /// where the Y axis ends.
        /// </summary>
        private double mivvalPxEspacioEjeXTransversal = 0.0;
        private double mivvalPxEspacioEjeXDerecha = 0.0;
        private double mivvalPxEspacioEjeXIzquierda = 0.0;
        /// <summary>
        /// The rect of the last Arrange; the hit tests check points and rects against it.
        /// </summary>
        private Rect mioRectRender;

        /// <summary>Limits, centre line and out-of-control rules per subgroup.</summary>
        public abstract void ReCalcular();
        public abstract Dictionary<SG, List<eTipoFdC>> coSGFdCs { get; }
        public abstract string ivstrTipoGrafCont { get; }

        public EjeContinuo ioEjeY { get { return mioEjeY; } }

        #region IGrafContPref
        /// <summary>
        /// Each of these preferences writes straight to the shared GrafContPref; nothing is
        /// remeasured or redrawn here.
        /// </summary>
        public bool ivblnMostrarEjeX { get { return mioGrafContPref.ivblnMostrarEjeX; } set { mioGrafContPref.ivblnMostrarEjeX = value; } }
        public bool ivblnMostrarEjeY { get { return mioGrafContPref.ivblnMostrarEjeY; } set { mioGrafContPref.ivblnMostrarEjeY = value; } }
        public bool ivblnParamPorDataGrup { get { return mioGrafContPref.ivblnParamPorDataGrup; } set { mioGrafContPref.ivblnParamPorDataGrup = value; } }
        public bool ivblnFaseI { get { return mioGrafContPref.ivblnFaseI; } set { mioGrafContPref.ivblnFaseI = value; } }
        public bool ivblnMostrarLabelsLimites { get { return mioGrafContPref.ivblnMostrarLabelsLimites; } set { mioGrafContPref.ivblnMostrarLabelsLimites = value; } }
        public bool ivblnMostrarLabelsDatos { get { return mioGrafContPref.ivblnMostrarLabelsDatos; } set { mioGrafContPref.ivblnMostrarLabelsDatos = value; } }
        #endregion

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioGrafContStyle.AsignarSchema(vioColorSchema);
            mioEjeY.AsignarSchema(vioColorSchema);
            // The X axis takes the schema only while this chart shows it.
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.AsignarSchema(vioColorSchema);
        }

        /// <summary>
        /// Measures the Y axis over the data range and, when the chart owns it, the X axis; the
        /// Y axis width widens the caller's margin on its side.
        /// </summary>
        public virtual void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            if (mioGrafContPref.ivblnMostrarEjeY)
            {
                // This guard stops the Y axis from being measured over an empty range left by a
                // skipped ReCalcular.
                if (mivvalDtYIni == double.PositiveInfinity) throw new InvalidOperationException("[mivvalDtYIni] no fue INICIALIZADO");
                if (mivvalDtYFin == double.NegativeInfinity) throw new InvalidOperationException("[mivvalDtYFin] no fue INICIALIZADO");
                mioEjeY.Medir(true, mivvalDtYIni, mivvalDtYFin, null, ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
                // The axis width only raises the caller's margin and never lowers it. This lets
                // several charts in one panel agree on the widest axis.
                if (((IEjePref)mioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                {
                    if (mivvalPxEspacioEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEspacioEjeYTransversal;
                }
                else
                {
                    if (mivvalPxEspacioEjeYTransversal > rivvalPxALaDerecha) rivvalPxALaDerecha = mivvalPxEspacioEjeYTransversal;
                }
            }
            // The X axis is measured only when this chart shows it.
            if (mioGrafContPref.ivblnMostrarEjeX)
            {
                mivvalPxEspacioEjeXTransversal = mivvalPxEspacioEjeYIzquierda;
                if (((IEjePref)mioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                    mivvalPxEspacioEjeXIzquierda = mivvalPxEspacioEjeYTransversal;
                else
                    mivvalPxEspacioEjeXDerecha = mivvalPxEspacioEjeYTransversal;
                mioEjeX.Medir(true, ref mivvalPxEspacioEjeXTransversal, ref mivvalPxEspacioEjeXDerecha, ref mivvalPxEspacioEjeXIzquierda);
            }
        }

        /// <summary>
        /// Clears the shapes and lays out the axes in vioRect, leaving the Y scale (ivvalEscA,
        /// ivvalEscB) and the X tick positions for the subclass's shapes.
        /// </summary>
        public virtual void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            mioRectRender = vioRect;
            // The shapes are cleared here, so a subclass must add its own shapes after calling
            // this base Arrange.
            mcoDrShapes.Clear();
            // Each X axis end margin is the larger of the caller's Y axis space and this chart's
            // own. This lines the axis up with the widest Y axis in the panel.
            double lvalMargenIzquierda = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeXIzquierda);
            double lvalMargenDerecha = Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeXDerecha);
            double lvalInferior = vivvalEspacioEjeXInferior;
            if (mioGrafContPref.ivblnMostrarEjeX)
            {
                // The X strip sits at the bottom of the rect. Its height is the larger of the
                // caller's and the measured height, capped at the rect's height.
                lvalInferior = Math.Min(vioRect.Height, Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal));
                mioEjeX.Arrange(true, new Rect(vioRect.Left, vioRect.Bottom - lvalInferior, vioRect.Width, lvalInferior), lvalMargenIzquierda, lvalMargenDerecha);
            }
            // The Y axis's lower end margin is at least the X strip height, so the Y scale's low
            // end sits at the top of the X axis.
            double lvalYIzquierda = Math.Max(lvalInferior, mivvalPxEspacioEjeYIzquierda);
            double lvalYDerecha = Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeYDerecha);
            bool lblnDerecho = ((IEjePref)mioEjeY).ieEjeOrientacion == eEjeOrientacion.VerticalDerecho;
            // A right-hand axis is flush with the rect's right edge and a left-hand one with its
            // left edge. Either way its width is the larger of the caller's space on that side and
            // the measured width, capped at the rect's width.
            double lvalAncho = Math.Min(vioRect.Width, Math.Max(lblnDerecho ? vivvalEspacioEjeYDerecha : vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal));
            Rect loRectY = new Rect(lblnDerecho ? vioRect.Right - lvalAncho : vioRect.Left, vioRect.Top, lvalAncho, vioRect.Height);
            // The Y axis is arranged whether or not it is shown, with the show flag passed along,
            // so the subclass can still read ioEjeY's scale factors.
            mioEjeY.Arrange(mioGrafContPref.ivblnMostrarEjeY, loRectY, lvalYIzquierda, lvalYDerecha);
        }

        public void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            // Only the Y range is reported; the X axis of subgroups is discrete.
            if (vieCoordenada != eCoordenadaCartesiana.Y) return;
            if (mivvalDtYIni < rivvalDtIni) rivvalDtIni = mivvalDtYIni;
            if (mivvalDtYFin > rivvalDtFin) rivvalDtFin = mivvalDtYFin;
        }

        public bool RectPerteneciente(Rect vioRect) { return mioRectRender.IntersectsWith(vioRect); }
        public bool PointPerteneciente(Point vioPoint) { return mioRectRender.Contains(vioPoint); }
        /// <summary>
        /// This chart never selects anything and always returns false.
        /// </summary>
        public bool Seleccionar(Rect vioRect) { return false; }
        public void ResetSel() { }

        #region ICyladorDV
        public void Render(System.Drawing.Graphics vioG)
        {
            // Each Render overload draws the axes first and the shapes after them, so the shapes
            // are painted over the axes.
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioG);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioG);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioG);
        }

        public void Render(DrawingContext vioCtx)
        {
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioCtx);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioCtx);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioCtx);
        }

        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioCanvas);
        }

        public void Render(XmlWriter vioXml)
        {
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioXml);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioXml);
        }
        #endregion
    }
}
