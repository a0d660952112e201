/*
 * A WPF element that asks an IHistoGrupDataMgr for a list of UniSets and builds one HistoEnsamble
 * per set, all drawn against the single horizontal axis mioEjeX. Layout runs in the usual WPF
 * order: MeasureOverride collects the X range from every ensemble and the shared left and right
 * margins, ArrangeOverride puts the axis in a bottom strip and splits the rest of the height
 * equally among the ensembles, and OnRender paints the background, the axis and the ensembles.
 * Rebuilding happens in Preparar, both at construction and after AccederAInfoDeDato reports a
 * change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Host of one HistoEnsamble per UniSet the manager prepares, stacked over one shared X axis
    /// along the bottom, so every group is drawn to the same scale.
    /// </summary>
    public class HistoGrup : FrameworkElement
    {
        private IHistoGrupDataMgr mioMgr;
        private HistoGrupPref mioHistoGrupPref;
        private HistoGrupStyle mioHistoGrupStyle;
        private EjeContinuo mioEjeX = new EjeContinuo(null, null);
        private List<HistoEnsamble> mcoHistoEnsambles = new List<HistoEnsamble>();
        private DrRectangle mioDrFondo = null;
        private double mivvalPxAltoEje, mivvalPxDerechaEje, mivvalPxIzquierdaEje;

        public HistoGrup(IHistoGrupDataMgr vioMgr, HistoGrupPref vioHistoGrupPref, HistoGrupStyle vioHistoGrupStyle)
        {
            mioMgr = vioMgr;
            mioHistoGrupPref = vioHistoGrupPref ?? new HistoGrupPref(true);
            mioHistoGrupStyle = vioHistoGrupStyle ?? new HistoGrupStyle(true);
            // The orientation is set before the axis joins the visual tree.
            mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
            // The axis is added first, matching index 0 in GetVisualChild.
            AddVisualChild(mioEjeX);
            Preparar(eTipoPreparacion.Interactiva);
        }

        /// <summary>Rebuilds the ensembles from the UniSets the manager returns; none leaves them as they were.</summary>
        private void Preparar(eTipoPreparacion vieTipoPreparacion)
        {
            string lstrInfo = mioHistoGrupPref.ivstrInfoAdicionalDataGrup, lstrLngInfo = mioHistoGrupPref.ivstrLngInfoAdicionalDataGrup;
            List<UniSet> lcoUniSets;
            mioMgr.Preparar(mioHistoGrupPref.ivcodCriterioDataGrup, ref lstrInfo, ref lstrLngInfo, out lcoUniSets, vieTipoPreparacion);
            // With a null list the method returns at once, so the preferences keep their old info
            // strings and titles and the current ensembles stay.
            if (lcoUniSets == null) return;
            mioHistoGrupPref.ivstrInfoAdicionalDataGrup = lstrInfo;
            mioHistoGrupPref.ivstrLngInfoAdicionalDataGrup = lstrLngInfo;
            mioHistoGrupPref.ivstrTitulo = mioMgr.ivstrTitulo;
            mioHistoGrupPref.ivstrSubTitulo = mioMgr.ivstrSubTitulo;
            // Old ensembles leave the visual tree before the list is cleared, keeping the visual
            // children in step with VisualChildrenCount.
            foreach (HistoEnsamble lio in mcoHistoEnsambles) RemoveVisualChild(lio);
            mcoHistoEnsambles.Clear();
            foreach (UniSet lioUniSet in lcoUniSets)
            {
                // The template preference goes through ObjectCopier.Clone, and only the returned
                // object gets this set's title.
                HistoEnsamblePref lioPref = ObjectCopier.Clone(mioHistoGrupPref.ioHistoEnsamblePref);
                lioPref.ivstrTitulo = lioUniSet.ivnomDataGrup;
                // Every ensemble gets the same mioEjeX and the same style object.
                HistoEnsamble lioHE = new HistoEnsamble(lioUniSet, mioEjeX, lioPref, mioHistoGrupStyle.ioHistoEnsambleStyle);
                mcoHistoEnsambles.Add(lioHE);
                AddVisualChild(lioHE);
            }
            // Measure must run again because the children and the X range have changed.
            InvalidateMeasure();
            InvalidateVisual();
        }

        /// <summary>Lets the manager open the datum; when it changed data, everything is prepared again.</summary>
        public bool AccederAInfoDeDato(UniSet vioUniSet, int vivnumIdx)
        {
            bool lblnRe = mioMgr.AccederAInfoDeDato(vioUniSet, vivnumIdx);
            // The refresh uses RefrescarDatos rather than the Interactiva mode the constructor
            // uses.
            if (lblnRe) Preparar(eTipoPreparacion.RefrescarDatos);
            return lblnRe;
        }

        protected override int VisualChildrenCount { get { return 1 + mcoHistoEnsambles.Count; } }

        protected override Visual GetVisualChild(int index)
        {
            if (index == 0) return mioEjeX;
            return mcoHistoEnsambles[index - 1];
        }

        /// <summary>The X axis spans every ensemble's data; the ensembles then widen the shared margins.</summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The range starts inverted so that the first ensemble's CorregirExtremos sets it;
            // ensembles spanning 2–5 and 4–9 give an axis of 2–9.
            double lvalIni = double.MaxValue, lvalFin = double.MinValue;
            foreach (ICyladorChartData lio in mcoHistoEnsambles) lio.CorregirExtremos(eCoordenadaCartesiana.X, ref lvalIni, ref lvalFin);
            // If no ensemble widened the range, for example when there are none, the axis falls
            // back to 0–1.
            if (lvalIni > lvalFin) { lvalIni = 0; lvalFin = 1; }
            // The fields are passed by ref below, so they are zeroed first and rebuilt on each
            // measure pass.
            mivvalPxAltoEje = 0; mivvalPxDerechaEje = 0; mivvalPxIzquierdaEje = 0;
            mioEjeX.Medir(mioHistoGrupPref.ivblnMostrarEscalaEjeX, lvalIni, lvalFin, null, ref mivvalPxAltoEje, ref mivvalPxDerechaEje, ref mivvalPxIzquierdaEje);
            // Each ensemble may widen the same margins, so all plots end up with equal left and
            // right space and line up with the axis.
            foreach (HistoEnsamble lio in mcoHistoEnsambles) lio.Medir(ref mivvalPxDerechaEje, ref mivvalPxIzquierdaEje);
            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            mioDrFondo = new DrRectangle(new Rect(finalSize), null, mioHistoGrupStyle.ioBrushFondo);
            // The axis height is capped at the available height so the height left for the
            // ensembles is never negative.
            double lvalAltoEje = Math.Min(mivvalPxAltoEje, finalSize.Height);
            mioEjeX.Arrange(mioHistoGrupPref.ivblnMostrarEscalaEjeX, new Rect(0, finalSize.Height - lvalAltoEje, finalSize.Width, lvalAltoEje),
                mivvalPxIzquierdaEje, mivvalPxDerechaEje);
            if (mcoHistoEnsambles.Count == 0) return finalSize;
            // For a height of 300 with a 40-pixel axis and three ensembles, each band is 86.67
            // tall, with tops at 0, 86.67 and 173.33.
            double lvalAlto = (finalSize.Height - lvalAltoEje) / mcoHistoEnsambles.Count;
            for (int i = 0; i < mcoHistoEnsambles.Count; i++)
            {
                ((ICyladorChartData)mcoHistoEnsambles[i]).Arrange(new Rect(0, i * lvalAlto, finalSize.Width, lvalAlto),
                    mivvalPxIzquierdaEje, mivvalPxDerechaEje, 0, 0);
            }
            return base.ArrangeOverride(finalSize);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The background rectangle comes from the last ArrangeOverride and is drawn first, so
            // the axis and plots appear on top of it.
            mioDrFondo.Render(drawingContext);
            // The axis is always measured and arranged, but it is drawn only when the scale is
            // shown.
            if (mioHistoGrupPref.ivblnMostrarEscalaEjeX) mioEjeX.Render(drawingContext);
            foreach (ICyladorDV lio in mcoHistoEnsambles) lio.Render(drawingContext);
        }
    }
}
