using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Base of the control charts (GrafContXm, GrafContR): one value axis on the left over a
    /// discrete X axis that is either its own or shared by the group. Subclasses widen
    /// mivvalDtYIni/Fin in ReCalcular and add their shapes after base.Arrange.
    /// </summary>
    public abstract class GrafCont : FrameworkElement, ICyladorDV, ICyladorChartData, IGrafContPref
    {
        protected EjeDiscreto mioEjeX = null;
        protected EjeContinuo mioEjeY = null;
        protected GrafContPref mioGrafContPref = null;
        protected GrafContStyle mioGrafContStyle = null;
        // Inverted so the first value found replaces both ends.
        protected double mivvalDtYIni = double.MaxValue;
        protected double mivvalDtYFin = double.MinValue;
        protected double mivvalPxEspacioEjeYTransversal = 0;
        private double mivvalPxEspacioEjeYDerecha = 0;
        private double mivvalPxEspacioEjeYIzquierda = 0;
        private double mivvalPxEspacioEjeXTransversal = 0;
        protected List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        private Rect mioRectRender;

        public EjeContinuo ioEjeY { get { return mioEjeY; } }

        public abstract Dictionary<SG, List<eTipoFdC>> coSGFdCs { get; }
        public abstract string ivstrTipoGrafCont { get; }
        public abstract void ReCalcular();

        /// <summary>
        /// Measures the Y axis over the range ReCalcular left; the caller's left space grows to the
        /// axis width, its right space to what the axis needs beyond the plot.
        /// </summary>
        public virtual void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            mivvalPxEspacioEjeYTransversal = 0; mivvalPxEspacioEjeYDerecha = 0; mivvalPxEspacioEjeYIzquierda = 0;
            mioEjeY.Medir(mioGrafContPref.ivblnMostrarEjeY, mivvalDtYIni, mivvalDtYFin, null,
                ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
            if (mivvalPxEspacioEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEspacioEjeYTransversal;
            if (mioGrafContPref.ivblnMostrarEjeX)
            {
                double lvalDer = 0, lvalIzq = 0;
                mivvalPxEspacioEjeXTransversal = 0;
                mioEjeX.Medir(true, ref mivvalPxEspacioEjeXTransversal, ref lvalDer, ref lvalIzq);
                if (lvalDer > rivvalPxALaDerecha) rivvalPxALaDerecha = lvalDer;
                if (lvalIzq > rivvalPxALaIzquierda) rivvalPxALaIzquierda = lvalIzq;
            }
        }

        /// <summary>
        /// Clears the shapes and lays out the axes: an own X axis along the bottom, the Y axis in the
        /// left strip as wide as the larger of the caller's space and its own.
        /// </summary>
        public virtual void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            mioRectRender = vioRect;
            mcoDrShapes.Clear();
            double lvalIzq = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
            double lvalInf = vivvalEspacioEjeXInferior;
            if (mioGrafContPref.ivblnMostrarEjeX)
            {
                lvalInf = Math.Min(Math.Max(lvalInf, mivvalPxEspacioEjeXTransversal), vioRect.Height);
                mioEjeX.Arrange(true, new Rect(vioRect.Left, vioRect.Bottom - lvalInf, vioRect.Width, lvalInf), lvalIzq, vivvalEspacioEjeYDerecha);
            }
            mioEjeY.Arrange(mioGrafContPref.ivblnMostrarEjeY, new Rect(vioRect.Left, vioRect.Top, Math.Min(lvalIzq, vioRect.Width), vioRect.Height),
                Math.Max(lvalInf, mivvalPxEspacioEjeYIzquierda), Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeYDerecha));
        }

        public virtual void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioGrafContStyle.AsignarSchema(vioColorSchema);
            mioEjeY.AsignarSchema(vioColorSchema);
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.AsignarSchema(vioColorSchema);
        }

        #region ICyladorChartData
        public void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            if (vieCoordenada != eCoordenadaCartesiana.Y) return;
            if (mivvalDtYIni < rivvalDtIni) rivvalDtIni = mivvalDtYIni;
            if (mivvalDtYFin > rivvalDtFin) rivvalDtFin = mivvalDtYFin;
        }

        public bool RectPerteneciente(Rect vioRect) { return mioRectRender.IntersectsWith(vioRect); }

        public bool PointPerteneciente(Point vioPoint) { return mioRectRender.Contains(vioPoint); }

        // Subgroups are selected on the X axis (GrafContGrup), not on the chart.
        public bool Seleccionar(Rect vioRect) { return false; }

        public void ResetSel() { }
        #endregion

        #region ICyladorDV
        public void Render(System.Drawing.Graphics vioG)
        {
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioG);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioG);
            foreach (CyladorShape lioShape in mcoDrShapes) lioShape.Render(vioG);
        }

        public void Render(DrawingContext vioCtx)
        {
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioCtx);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioCtx);
            foreach (CyladorShape lioShape in mcoDrShapes) lioShape.Render(vioCtx);
        }

        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape lioShape in mcoDrShapes) lioShape.Render(vioCanvas);
        }

        public void Render(System.Xml.XmlWriter vioXml)
        {
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioXml);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);
            foreach (CyladorShape lioShape in mcoDrShapes) lioShape.Render(vioXml);
        }
        #endregion

        #region IGrafContPref
        public bool ivblnMostrarEjeX
        {
            get { return mioGrafContPref.ivblnMostrarEjeX; }
            set { mioGrafContPref.ivblnMostrarEjeX = value; InvalidateMeasure(); InvalidateVisual(); }
        }
        public bool ivblnMostrarEjeY
        {
            get { return mioGrafContPref.ivblnMostrarEjeY; }
            set { mioGrafContPref.ivblnMostrarEjeY = value; InvalidateMeasure(); InvalidateVisual(); }
        }
        public bool ivblnParamPorDataGrup
        {
            get { return mioGrafContPref.ivblnParamPorDataGrup; }
            set { mioGrafContPref.ivblnParamPorDataGrup = value; }
        }
        public bool ivblnFaseI
        {
            get { return mioGrafContPref.ivblnFaseI; }
            set { mioGrafContPref.ivblnFaseI = value; }
        }
        public bool ivblnMostrarLabelsLimites
        {
            get { return mioGrafContPref.ivblnMostrarLabelsLimites; }
            set { mioGrafContPref.ivblnMostrarLabelsLimites = value; InvalidateVisual(); }
        }
        public bool ivblnMostrarLabelsDatos
        {
            get { return mioGrafContPref.ivblnMostrarLabelsDatos; }
            set { mioGrafContPref.ivblnMostrarLabelsDatos = value; InvalidateVisual(); }
        }
        #endregion
    }
}
