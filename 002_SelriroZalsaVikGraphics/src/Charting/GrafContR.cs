/*
 * Builds the dispersion chart that goes with a control chart. Depending on eTipoCalculoDesvio it
 * plots subgroup ranges, moving ranges of subgroup means, or subgroup standard deviations, with
 * control limits typed in by hand or derived from the data. ReCalcular fills per-group caches,
 * widens the Y data range and ends with DetectarFdC, which flags subgroups outside their limits.
 * Medir runs ReCalcular while the caches are still null, so Arrange and AddShape find them filled.
 * AddShape turns limits, points, links and labels into shapes in mcoDrShapes, which Render and
 * ivstrEMFDeCyladorDV draw. While ivblnGenerarBitacora is true, intermediate values are logged to
 * mivstrBitacora.
 */
using TextAlignment = System.Windows.TextAlignment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.ZalsaVik.Graphics;
using Selriro.ZalsaVik.Graphics.Shapes;
using Siberix.Report;
using System.Xml.Serialization;
using System.ComponentModel;

#pragma warning disable 1591
namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Dispersion chart over one data dimension. Through its interfaces it also serves as
    /// preference holder, dispersion calculator, property-change source and exportable chart. Its
    /// state is filled in stages: the constructor sets up the axes, ReCalcular fills the
    /// dictionaries and the rule flags, and AddShape reads them. Calculator members called before
    /// the first ReCalcular therefore meet null dictionaries.
    /// </summary>
    public class GrafContR : GrafCont, IGrafContRPref, IGrafContCalculadorDeDispersion, INotifyPropertyChanged, ICyladorChart
    {
        #region Variables

        /// <summary>
        /// Selects what each subgroup plots and which limit formulas apply. Rangos plots the range
        /// R, DesviosStd plots s, and RangosMoviles plots the absolute change of the subgroup mean
        /// from the previous subgroup. Under Rangos and DesviosStd, a subgroup with a single
        /// observation also falls back to that moving difference.
        /// </summary>
        public enum eTipoCalculoDesvio
        {
            Rangos,
            RangosMoviles,
            DesviosStd
        }

        /// <summary>
        /// Assigned only in the constructor, so an instance keeps the same chart type for its whole
        /// life and every switch on it gives the same branch.
        /// </summary>
        private eTipoCalculoDesvio mieTipoCalculoDesvio;

        /// <summary>
        /// Holds the chart's own preferences: the manual-limit switch and its three values, and the
        /// switch for rule evaluation on limits. ReCalcular, DetectarFdC and AddShape read it on
        /// each pass.
        /// </summary>
        private GrafContRPref mioGrafContRPref = null;

        /// <summary>
        /// Common observation count of the active subgroups, as set by ReCalcularSet. 0 means the
        /// sizes differ or none was fixed; RangosMoviles forces 1. AddShape, ivvalLSC and ivvalLIC
        /// choose between constant limits and per-subgroup limits on this value. It stays 0 until
        /// ReCalcularSet runs, and the parameter-driven (non-Phase I) path of ReCalcular never
        /// changes it.
        /// </summary>
        private int mivnumObsPorSG;

        /// <summary>
        /// Set to true by DetectarFdC when more than five subgroups were evaluated but fewer than
        /// five distinct in-limit values were collected. No member of this class sets it back to
        /// false.
        /// </summary>
        private bool mivblnMSInadecuado = false;
        private bool mivblnEs3w = false;

        /// <summary>
        /// The log is on by default, so every recalculation and every deviation query appends text
        /// to mivstrBitacora; nothing in this class empties the buffer.
        /// </summary>
        private bool mivblnGenerarBitacora = true;
        private StringBuilder mivstrBitacora = new StringBuilder();

        private Dictionary<GrafContDataGrup, int> mcvnumSGActivos = null;

        /// <summary>
        /// Contiene los valores de Rm por GrafContDataGrup o de R, si es que estos existen y están actualizados.
        /// </summary>
        private Dictionary<GrafContDataGrup, double> mcvvalRms = null;

        /// <summary>
        /// Contiene los valores de sm por GrafContDataGrup, si es que estos existen y están actualizados.
        /// </summary>
        private Dictionary<GrafContDataGrup, double> mcvvalSms = null;

        /// <summary>
        /// Contiene los valores del DesvStd para los datos raw por GrafContDataGrup, si es que estos existen y están actualizados.
        /// </summary>
        private Dictionary<GrafContDataGrup, double> mcvvalDesvStds = null;

        /// <summary>
        /// Contiene los valores del DesvStd para las MedLP por GrafContDataGrup, si es que estos existen y están actualizados.
        /// </summary>
        private Dictionary<GrafContDataGrup, double> mcvvalDesvStdLPs = null;

        private GrafContDataDSDimN mioDSDim = null;

        /// <summary>
        /// Maps each subgroup that broke a limit rule to the list of rule kinds it broke.
        /// DetectarFdC rebuilds it from empty on every call. AddShape reads it to give those points
        /// the FdC style.
        /// </summary>
        private Dictionary<SG, List<eTipoFdC>> mcoSGFdCs = null;
        /// <summary>
        /// When true, AddShape adds a line along the bottom of the plot rectangle. The chaining
        /// constructor sets it whenever an external X axis is passed in, because that axis is then
        /// hidden for this chart.
        /// </summary>
        private bool mivblnDibujarLineaEjeX = false;

        #endregion

        #region Ctor's

        /// <summary>
        /// Chains to the full constructor with the baseline flag equal to "an X axis was supplied".
        /// </summary>
        public GrafContR(GrafContDataDSDimN vioDSDim, GrafContDataGrup[] vaoGrafContDataGrups, EjeDiscreto vioEjeX, eTipoCalculoDesvio vieTipoCalculoDesvio)
            : this(vioDSDim, vaoGrafContDataGrups, vioEjeX, vieTipoCalculoDesvio, vioEjeX != null)
        {
        }

        /// <summary>
        /// Sets up preferences, both axes and the Y title. Without vioEjeX it builds a discrete
        /// axis from the groups, shows it and makes it a visual child. With vioEjeX it reuses that
        /// axis and hides it here. The Y axis is always shown, on the left, without grid lines, in
        /// the dimension's unit, with percent ticks for percent-formatted data and floating ticks
        /// otherwise.
        /// </summary>
        public GrafContR(GrafContDataDSDimN vioDSDim, GrafContDataGrup[] vaoGrafContDataGrups, EjeDiscreto vioEjeX, eTipoCalculoDesvio vieTipoCalculoDesvio, bool vivblnDibujarLineaEjeX)
        {
            mioGrafContPref = new GrafContPref(true);
            mioGrafContStyle = new GrafContStyle(true);

            // Each instance gets its own preference objects, so manual limits and rule settings
            // never leak between charts.
            mioGrafContRPref = new GrafContRPref(true);

            mioDSDim = vioDSDim;
            mieTipoCalculoDesvio = vieTipoCalculoDesvio;

            mioGrafContPref.ivblnMostrarEjeY = true;
            mivblnDibujarLineaEjeX = vivblnDibujarLineaEjeX;

            if (vioEjeX == null)
            {
                mioEjeX = new EjeDiscreto(vaoGrafContDataGrups);
                mioEjeX.ivblnGridLineas = false;
                mioGrafContPref.ivblnMostrarEjeX = true;

                // Only an axis created here is added as a visual child; a passed-in axis is left
                // where its owner put it.
                this.AddVisualChild(mioEjeX);
            }
            else
            {
                this.mioEjeX = vioEjeX;
                mioGrafContPref.ivblnMostrarEjeX = false;
            }

            // The title follows the chart type; an enum value outside the three known cases leaves
            // the title unset.
            mioEjeY = new EjeContinuo(null, null);
            switch (mieTipoCalculoDesvio)
            {
                case eTipoCalculoDesvio.RangosMoviles:
                    mioEjeY.ivstrTitulo = FenteTro.GrafCont_RangosMoviles;
                    break;
                case eTipoCalculoDesvio.Rangos:
                    mioEjeY.ivstrTitulo = FenteTro.GrafCont_Rangos;
                    break;
                case eTipoCalculoDesvio.DesviosStd:
                    mioEjeY.ivstrTitulo = FenteTro.GrafCont_Desvios;
                    break;
            }

            mioEjeY.ivcodUnid = mioDSDim.ivcodUnid;
            // Only the Porciento format switches the ticks to percent; every other format falls
            // back to floating point.
            if (((IDSDimN)mioDSDim).ieFormatoDatoDSDimN == eFormatoDatoDSDimN.Porciento)
            {
                mioEjeY.ieTipoDatoTick = eTipoDatoTick.Porciento;
            }
            else
            {
                mioEjeY.ieTipoDatoTick = eTipoDatoTick.PuntoFlotante;
            }
            ((IEjePref)mioEjeY).ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
            mioEjeY.ivblnGridLineas = false;

            this.AddVisualChild(mioEjeY);

            // The phase flag is copied from the dimension here; AsignarLimitesManual later forces
            // it to false.
            ivblnFaseI = vioDSDim.ivblnFI;

        }

        /// <summary>
        /// Defaults the chart type to plain ranges.
        /// </summary>
        public GrafContR(GrafContDataDSDimN vioDSDim, GrafContDataGrup[] vaoGrafContDataGrups, EjeDiscreto vioEjeX)
            : this(vioDSDim, vaoGrafContDataGrups, vioEjeX, eTipoCalculoDesvio.Rangos)
        {
        }

        /// <summary>
        /// Builds its own X axis from the groups and uses the range chart type; with no axis passed
        /// in, the baseline flag ends up false.
        /// </summary>
        internal GrafContR(GrafContDataDSDimN vioDSDim, GrafContDataGrup[] vaoGrafContDataGrups)
            : this(vioDSDim, vaoGrafContDataGrups, null, eTipoCalculoDesvio.Rangos)
        {
        }

        #endregion

        #region Metodos publicos

        public override void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            // mcvvalRms is null only before the first ReCalcular, so the first measure computes
            // statistics, the Y data range and rule flags before the base class sizes anything.
            // Later measures skip this step, so data changes need an explicit ReCalcular call to
            // show up.
            if (this.mcvvalRms == null)
                this.ReCalcular(); //Es necesario antes de medición.

            // Set on every measure and before base.Medir, so the base measurement works with an
            // exact lower end.
            mioEjeY.ivblnMostrarExtremoInferiorExacto = true;

            base.Medir(ref rivvalPxALaDerecha, ref rivvalPxALaIzquierda);
        }

        /// <summary>
        /// Arma el gráfico en el rectangulo definido por vioRect, en el cual se debe reservar
        /// un lugar arriba(value "vivvalHeightDT"), abajo(value "vivvalHeightTickLabels") de las líneas verticales exteriores el alto de los textos de los tics.
        /// a la izq (value "vivvalWidthTitYTickLabels")
        /// y a la derecha (value "vivvalWidthLabelsMaxMinDt").
        /// </summary>
        /// <param name="vioRect"></param>
        /// <param name="vivvalEspacioEjeYIzquierda"></param>
        /// <param name="vivvalEspacioEjeYDerecha"></param>
        /// <param name="vivvalEspacioEjeXInferior"></param>
        /// <param name="vivvalEspacioEjeXSuperior"></param>
        public override void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            // AddShape reads the Y axis coefficients and the tick pixel positions, so it runs only
            // after the base arrangement.
            base.Arrange(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha, vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);

            AddShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha, vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
        }

        #endregion

        #region Metodos privados utilitarios

        /// <summary>
        /// Appends this chart's shapes to mcoDrShapes in stages: limit lines (manual, per subgroup
        /// or per group), then the point cloud with its link lines, then the optional baseline, and
        /// finally all points and label boxes, so these follow the lines in list order. Every label
        /// call shares lovioRectNoDibujarEncima to avoid rectangles already taken. It reads
        /// mcvvalDesvStds and mcoSGFdCs, so ReCalcular must have run first.
        /// </summary>
        private void AddShape(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            DrLine ln;

            #region Variables locales
            // A data value v maps to the Y pixel valEscalaA + valEscalaB * v throughout. For
            // example, with A = 400 and B = -10, the value 3 lands at 370.
            double valEscalaA = mioEjeY.ivvalEscA;
            double valEscalaB = mioEjeY.ivvalEscB;

            double valT = 0;
            double valY = 0;

            string valstrVal = null;

            double valTAnt = 0;

            // True while no previous mean is available. The first subgroup that needs a
            // predecessor then produces no difference.
            bool vivblnEsPrimero = true;

            // Gives the visible slice of each group; ivnumTickDesde and ivnumTicksVisibles index
            // into that group's aoTicks.
            EjeDiscretoDataGrupVisible[] loEjeDiscretoDataGrupVisibles = mioEjeX.aoDataGrupVisibles;

            // Without visible groups nothing is added and mcoDrShapes is left as it was.
            if (loEjeDiscretoDataGrupVisibles == null) return;

            List<Rect> lovioRectNoDibujarEncima = null;

            double vlabelsLeft = 0;

            List<CyladorShape> vcolabelsTxts = null;

            // Rectangles already taken by labels, and the text shapes waiting to be appended. Both
            // are passed on to every label call so later labels take earlier ones into account.
            lovioRectNoDibujarEncima = new List<Rect>();
            vcolabelsTxts = new List<CyladorShape>();

            #endregion

            #region Variables del método

            // Centre, upper and lower limit of the current subgroup or group, in data units.
            double vivvalLCm = 0;
            double vivvalLSCm = 0;
            double vivvalLICm = 0;

            // Relative half-width factor of the s-chart limits, applied as LC·(1 ± dZlast).
            double dZlast = 0;

            double valXDesde = 0;
            double valXHasta = 0;
            double vallastX = 0;

            // The previous vertex's upper (valYDBRs), lower (valYDBR) and centre (vivvalDtm)
            // values, so each new limit segment starts where the last one ended.
            bool vivblnHayLimitePrevio = false;
            double vivvalDtm = 0;
            double valYDBR = 0;
            double valYDBRs = 0;

            Pen vioPenLines, vioPenLineasControl;
            // The phase picks the pens: limit lines use the control-line pen and centre lines the
            // mean-line pen of that phase.
            if (mioGrafContPref.ivblnFaseI)
            {
                vioPenLines = mioGrafContStyle.ioPenLineasControlFaseI;
                vioPenLineasControl = mioGrafContStyle.ioPenLineaMediaFaseI;
            }
            else
            {
                vioPenLines = mioGrafContStyle.ioPenLineasControlFaseII;
                vioPenLineasControl = mioGrafContStyle.ioPenLineaMediaFaseII;
            }

            List<DrPoint> loDrPoints;

            #endregion

            #region Ejecución

            #region Ejecución 1: Líneas LIC, LC y LSC manuales.

            double vlxIni;
            double vlxFin;
            // Manual limits draw three full-width horizontal lines. Each starts right of the Y
            // axis space (the larger of the requested left space and the transversal axis width)
            // and ends before the right space.
            if (mioGrafContRPref.ivblnLimitesManual)
            {
                vlxIni = vioRect.Left + Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
                vlxFin = vioRect.Right - vivvalEspacioEjeYDerecha;

                ln = new DrLine(new Point(vlxIni, valEscalaA + valEscalaB * mioGrafContRPref.ivvalLCManual), new Point(vlxFin, valEscalaA + valEscalaB * mioGrafContRPref.ivvalLCManual), vioPenLineasControl);
                mcoDrShapes.Add(ln);
                // Labels sit 5 px right of the line start. valT starts one font size plus 2 px
                // above the line, so the text rests on it; the label call may move it to avoid
                // overlaps.
                if (mioGrafContPref.ivblnMostrarLabelsLimites)
                {
                    vlabelsLeft = 5 + vlxIni;
                    valT = valEscalaA + valEscalaB * mioGrafContRPref.ivvalLCManual - mioGrafContStyle.ivvalFontSizeLim - 2; //(17 para maximoStandard)

                    // With a fixed number of axis decimals the label uses absolute formatting with
                    // one extra decimal; otherwise it uses relative formatting with 5. The unit
                    // code follows the number.
                    if (mioEjeY.ivnroDecimales > 0)
                        valstrVal = $"{MathAux.ivstrFormatDeciAbs(mioGrafContRPref.ivvalLCManual, mioEjeY.ivnroDecimales+1)} {((IEjeContinuoPref)mioEjeY).ivcodUnid}";
                    else
                        valstrVal = $"{ MathAux.ivstrFormatDeciRel(mioGrafContRPref.ivvalLCManual, 5)} {((IEjeContinuoPref)mioEjeY).ivcodUnid}";

                    CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);
                }

                // LSC and LIC use the limit pen, while LC above used the centre pen. Their labels
                // are placed and formatted the same way.
                ln = new DrLine(new Point(vlxIni, valEscalaA + valEscalaB * mioGrafContRPref.ivvalLSCManual), new Point(vlxFin, valEscalaA + valEscalaB * mioGrafContRPref.ivvalLSCManual), vioPenLines);
                mcoDrShapes.Add(ln);
                if (mioGrafContPref.ivblnMostrarLabelsLimites)
                {
                    vlabelsLeft = 5 + vlxIni;

                    valT = valEscalaA + valEscalaB * mioGrafContRPref.ivvalLSCManual - mioGrafContStyle.ivvalFontSizeLim - 2; //(17 para maximoStandard)

                    if (mioEjeY.ivnroDecimales > 0)
                        valstrVal = $"{MathAux.ivstrFormatDeciAbs(mioGrafContRPref.ivvalLSCManual, mioEjeY.ivnroDecimales+1)} {((IEjeContinuoPref)mioEjeY).ivcodUnid}";
                    else
                        valstrVal = $"{MathAux.ivstrFormatDeciRel(mioGrafContRPref.ivvalLSCManual, 5)} {((IEjeContinuoPref)mioEjeY).ivcodUnid}";

                    CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);
                }

                ln = new DrLine(new Point(vlxIni, valEscalaA + valEscalaB * mioGrafContRPref.ivvalLICManual), new Point(vlxFin, valEscalaA + valEscalaB * mioGrafContRPref.ivvalLICManual), vioPenLines);
                mcoDrShapes.Add(ln);
                if (mioGrafContPref.ivblnMostrarLabelsLimites)
                {
                    vlabelsLeft = 5 + vlxIni;

                    valT = valEscalaA + valEscalaB * mioGrafContRPref.ivvalLICManual - mioGrafContStyle.ivvalFontSizeLim - 2; //(17 para maximoStandard)

                    if (mioEjeY.ivnroDecimales > 0)
                        valstrVal = $"{MathAux.ivstrFormatDeciAbs(mioGrafContRPref.ivvalLICManual, mioEjeY.ivnroDecimales+1)} {((IEjeContinuoPref)mioEjeY).ivcodUnid}";
                    else
                        valstrVal = $"{MathAux.ivstrFormatDeciRel(mioGrafContRPref.ivvalLICManual, 5)} {((IEjeContinuoPref)mioEjeY).ivcodUnid}";

                    CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);
                }
            }

            #endregion

            #region Ejecución 2: Límites calculados por SG o por DataGrup

            else
            {
                vivblnHayLimitePrevio = false;
                double valDesvStd = 0;

                // A size of 0 means the subgroups differ, so limits are worked out for each
                // subgroup from its own observation count. They are joined as a polyline with a
                // vertex at each active subgroup's X. Any other size gives one set of flat limits
                // per group in the else branch.
                if (mivnumObsPorSG == 0)
                {
                    for (int ej = 0; ej < loEjeDiscretoDataGrupVisibles.Length; ej++)
                    {
                        EjeDiscretoDataGrupVisible loEjeDiscreteDataGrupoVisible = loEjeDiscretoDataGrupVisibles[ej];

                        valDesvStd = 0;

                        if (mioGrafContPref.ivblnFaseI)
                        {
                            mcvvalDesvStds.TryGetValue(loEjeDiscreteDataGrupoVisible.ioDataGrup as GrafContDataGrup, out valDesvStd);
                        }
                        else
                        {
                            if (!mioDSDim.cvvalParams.TryGetValue("Sigma", out valDesvStd))
                            {
                                mioDSDim.cvvalParams.TryGetValue($"{((IDataGrup)loEjeDiscreteDataGrupoVisible.ioDataGrup).ivnumIdDataGrup}_Sigma", out valDesvStd);
                            }
                            valTAnt = mioDSDim.cvvalParams["X"];
                            vivblnEsPrimero = false;
                        }

                        // A group without positive sigma draws nothing here. vivblnHayLimitePrevio
                        // keeps its value, so the polyline continues from the last vertex drawn in
                        // an earlier group.
                        if (valDesvStd > 0)
                        {
                            if (mioGrafContPref.ivblnFaseI)
                                vivblnEsPrimero = true;

                            for (int tv = 0; tv < loEjeDiscreteDataGrupoVisible.ivnumTicksVisibles; tv++)
                            {
                                // ivnumTickDesde + tv indexes the group's full tick array, so only
                                // the visible slice is walked.
                                SG vioSG = (SG)loEjeDiscreteDataGrupoVisible.ioDataGrup.aoTicks[loEjeDiscreteDataGrupoVisible.ivnumTickDesde + tv];

                                SGDim vioSGDim = vioSG.GetSGDim(mioDSDim);

                                // Inactive or empty subgroups add no vertex, and the polyline runs
                                // straight past them.
                                if (vioSG.ivblnActivo && vioSGDim.ivnumObs > 0)
                                {
                                    valXHasta = vioSG.ivvalPx;

                                    // Only the last visible tick of the last group extends half a
                                    // tick spacing to the right, so the final limit segment covers
                                    // that point's slot.
                                    if (ej == loEjeDiscretoDataGrupVisibles.Length - 1)
                                    {
                                        if (tv == loEjeDiscreteDataGrupoVisible.ivnumTicksVisibles - 1)
                                            valXHasta += mioEjeX.ivvalPxEntreTicks / 2;
                                    }

                                    #region Límites del SG

                                    // s chart. A single observation uses sigma·ivvald2(2) with
                                    // factors (1 ± 2.267287234)/1.128; note 2.267287234 is
                                    // 2.5575/1.128. Larger subgroups use LC = sigma·c4 and dZlast
                                    // = 3·sqrt(1−c4²)/c4. Example: if ivvalc4 gave 0.8 and sigma
                                    // were 2, LC = 1.6, dZlast = 3·0.6/0.8 = 2.25, LSC = 1.6·3.25
                                    // = 5.2, and LIC = 1.6·(−1.25) is negative and is set to 0
                                    // below.
                                    if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                    {
                                        if (vioSGDim.ivnumObs == 1)
                                        {
                                            vivvalLCm = valDesvStd * ConstantesSpc.ivvald2(2);
                                            dZlast = 2.267287234;
                                            vivvalLICm = vivvalLCm * (1 - dZlast) / 1.128;
                                            vivvalLSCm = vivvalLCm * (1 + dZlast) / 1.128;
                                        }
                                        else
                                        {
                                            double valc4 = ConstantesSpc.ivvalc4(vioSGDim.ivnumObs);
                                            vivvalLCm = valDesvStd * valc4;
                                            dZlast = 3 * Math.Sqrt(1 - Math.Pow(valc4, 2)) / valc4;
                                            vivvalLICm = vivvalLCm * (1 - dZlast);
                                            vivvalLSCm = vivvalLCm * (1 + dZlast);
                                        }
                                    }
                                    else
                                    {
                                        // Range chart. A single observation uses centre
                                        // sigma·ivvald2(2) and ±2.5575·sigma. Larger subgroups use
                                        // centre sigma·d2 and relative width 3·d3/d2. Example with
                                        // d2 = 2, d3 = 0.8 and sigma = 1: LC = 2, LSC = 2·2.2 =
                                        // 4.4, and LIC = 2·(1 − 1.2) = −0.4, which is clamped to
                                        // 0.
                                        if (vioSGDim.ivnumObs == 1)
                                        {
                                            vivvalLCm = valDesvStd * ConstantesSpc.ivvald2(2);
                                            vivvalLSCm = vivvalLCm + 2.5575 * valDesvStd;
                                            vivvalLICm = vivvalLCm - 2.5575 * valDesvStd;
                                        }
                                        else
                                        {
                                            double vald2 = ConstantesSpc.ivvald2(vioSGDim.ivnumObs);
                                            double vt3d3 = ConstantesSpc.ivvald3(vioSGDim.ivnumObs);

                                            vivvalLCm = valDesvStd * vald2;
                                            vivvalLSCm = vivvalLCm * (1 + 3 * vt3d3 / vald2);
                                            vivvalLICm = vivvalLCm * (1 - 3 * vt3d3 / vald2);
                                            if (vivvalLICm < 0) vivvalLICm = 0;
                                        }
                                    }

                                    // Negative lower limits become 0 for every chart type; a zero
                                    // lower limit is then neither drawn nor labelled.
                                    if (vivvalLICm < 0) vivvalLICm = 0;

                                    // First vertex of the whole polyline: it starts at the left
                                    // plot edge with previous values equal to this subgroup's
                                    // limits, so the first segment is flat.
                                    if (!vivblnHayLimitePrevio)
                                    {
                                        valXDesde = vioRect.Left + Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);

                                        valYDBRs = vivvalLSCm;
                                        valYDBR = vivvalLICm;
                                        vivvalDtm = vivvalLCm;
                                    }

                                    // Each segment runs from the previous vertex's value to this
                                    // subgroup's value, so a change of size shows as a slanted
                                    // segment.
                                    ln = new DrLine(new Point(valXDesde, valEscalaA + valEscalaB * valYDBRs), new Point(valXHasta, valEscalaA + valEscalaB * vivvalLSCm), vioPenLines);
                                    mcoDrShapes.Add(ln);

                                    // The lower segment also starts from the previous lower value,
                                    // which may be 0 when the previous subgroup's limit was
                                    // clamped.
                                    if (vivvalLICm > 0)
                                    {
                                        ln = new DrLine(new Point(valXDesde, valEscalaA + valEscalaB * valYDBR), new Point(valXHasta, valEscalaA + valEscalaB * vivvalLICm), vioPenLines);
                                        mcoDrShapes.Add(ln);
                                    }

                                    // Labels are repeated only at the first vertex or where the
                                    // upper or lower value changes, so a run of equal-sized
                                    // subgroups gets a single pair of labels.
                                    if (mioGrafContPref.ivblnMostrarLabelsLimites && (vivvalLICm != valYDBR || vivvalLSCm != valYDBRs || !vivblnHayLimitePrevio))
                                    {
                                        vlabelsLeft = 5 + valXDesde;

                                        valT = valEscalaA + valEscalaB * vivvalLSCm - mioGrafContStyle.ivvalFontSizeLim - 2; //(17 para maximoStandard)

                                        if (mioEjeY.ivnroDecimales > 0)
                                            valstrVal = $"{MathAux.ivstrFormatDeciAbs(vivvalLSCm, mioEjeY.ivnroDecimales+1)} {mioEjeY.ivcodUnid}";
                                        else
                                            valstrVal = $"{MathAux.ivstrFormatDeciRel(vivvalLSCm, 5)} {mioEjeY.ivcodUnid}";

                                        CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);

                                        if(vivvalLICm>0)
                                        {
                                            valT = valEscalaA + valEscalaB * vivvalLICm - mioGrafContStyle.ivvalFontSizeLim - 2; //(17 para maximoStandard)

                                            if (mioEjeY.ivnroDecimales > 0)
                                                valstrVal = $"{MathAux.ivstrFormatDeciAbs(vivvalLICm, mioEjeY.ivnroDecimales+1)} {mioEjeY.ivcodUnid}";
                                            else
                                                valstrVal = $"{MathAux.ivstrFormatDeciRel(vivvalLICm, 5)} {mioEjeY.ivcodUnid}";

                                            CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);
                                        }
                                    }
                                    #endregion

                                    // The current vertex becomes the start of the next segment.
                                    // valXDesde carries across group boundaries, so groups are
                                    // joined too.
                                    valYDBRs = vivvalLSCm;
                                    valYDBR = vivvalLICm;
                                    vivvalDtm = vivvalLCm;
                                    valXDesde = valXHasta;
                                    vivblnHayLimitePrevio = true;
                                }
                                valTAnt = vioSGDim.ivvalXm;
                                vivblnEsPrimero = false;
                            }
                        }
                    }
                }
                else
                {
                    // Constant size: each group gets flat LSC, LC and LIC lines from its first
                    // visible tick to its last. The first group starts at the plot's left edge,
                    // and the last one extends half a tick spacing to the right.
                    for (int ej = 0; ej < loEjeDiscretoDataGrupVisibles.Length; ej++)
                    {
                        EjeDiscretoDataGrupVisible loEjeDiscreteDataGrupoVisible = loEjeDiscretoDataGrupVisibles[ej];

                        // Groups without ticks are skipped before aoTicks is indexed below.
                        if (loEjeDiscreteDataGrupoVisible.ioDataGrup.aoTicks.Length == 0)
                            continue;

                        valDesvStd = 0;
                        if (mioGrafContPref.ivblnFaseI)
                        {
                            mcvvalDesvStds.TryGetValue(loEjeDiscreteDataGrupoVisible.ioDataGrup as GrafContDataGrup, out valDesvStd);
                        }
                        else
                        {
                            if (!mioDSDim.cvvalParams.TryGetValue("Sigma", out valDesvStd))
                            {
                                mioDSDim.cvvalParams.TryGetValue($"{((IDataGrup)loEjeDiscreteDataGrupoVisible.ioDataGrup).ivnumIdDataGrup}_Sigma", out valDesvStd);
                            }
                        }

                        // Groups after the first start at their own first visible tick, so the
                        // connectors drawn further down cover the gap back to the previous group.
                        if (ej == 0)
                            valXDesde = vioRect.Left + Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
                        else
                            valXDesde = loEjeDiscreteDataGrupoVisible.ioDataGrup.aoTicks[loEjeDiscreteDataGrupoVisible.ivnumTickDesde].ivvalPx;

                        valXHasta = loEjeDiscreteDataGrupoVisible.ioDataGrup.aoTicks[loEjeDiscreteDataGrupoVisible.ivnumTickDesde + loEjeDiscreteDataGrupoVisible.ivnumTicksVisibles - 1].ivvalPx;

                        if (ej == loEjeDiscretoDataGrupVisibles.Length - 1)
                        {
                            valXHasta += mioEjeX.ivvalPxEntreTicks / 2;
                        }

                        // A group without positive sigma draws no lines and keeps vallastX, so the
                        // next drawn group connects back to the last one that was drawn.
                        if (valDesvStd > 0)
                        {
                            // s chart with a common size n: LC = sigma·c4(n) and relative
                            // half-width 3·sqrt(1−c4²)/c4, as in the per-subgroup case.
                            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                            {
                                double vt1 = ConstantesSpc.ivvalc4(mivnumObsPorSG);
                                vivvalLCm = valDesvStd * vt1;

                                dZlast = 3 * Math.Sqrt(1 - Math.Pow(vt1, 2)) / vt1;
                                vivvalLICm = vivvalLCm * (1 - dZlast);
                                vivvalLSCm = vivvalLCm * (1 + dZlast);
                            }
                            else
                            {
                                // Size 1 (forced for moving ranges) uses centre sigma·ivvald2(2)
                                // with ±2.5575·sigma. Sizes above 1 use the d2/d3 ratio.
                                if (mivnumObsPorSG == 1)
                                {
                                    vivvalLCm = valDesvStd * ConstantesSpc.ivvald2(2);
                                    vivvalLSCm = vivvalLCm + 2.5575 * valDesvStd;
                                    vivvalLICm = vivvalLCm - 2.5575 * valDesvStd;
                                }
                                else
                                {
                                    double vald2 = ConstantesSpc.ivvald2(mivnumObsPorSG);
                                    double vterm2 = ConstantesSpc.ivvald3(mivnumObsPorSG);

                                    vivvalLCm = valDesvStd * vald2;
                                    vivvalLSCm = vivvalLCm * (1 + 3 * vterm2 / vald2);
                                    vivvalLICm = vivvalLCm * (1 - 3 * vterm2 / vald2);
                                    if (vivvalLICm < 0) vivvalLICm = 0;
                                }
                            }

                            // Three slanted connectors join the previous group's line ends at
                            // vallastX to this group's starts, so LSC, LIC and LC read as
                            // continuous lines across group boundaries.
                            if (vivblnHayLimitePrevio)
                            {
                                ln = new DrLine(new Point(vallastX, valEscalaA + valEscalaB * valYDBRs), new Point(valXDesde, valEscalaA + valEscalaB * vivvalLSCm), vioPenLines);
                                mcoDrShapes.Add(ln);
                                ln = new DrLine(new Point(vallastX, valEscalaA + valEscalaB * valYDBR), new Point(valXDesde, valEscalaA + valEscalaB * vivvalLICm), vioPenLines);
                                mcoDrShapes.Add(ln);

                                ln = new DrLine(new Point(vallastX, valEscalaA + valEscalaB * vivvalDtm), new Point(valXDesde, valEscalaA + valEscalaB * vivvalLCm), vioPenLineasControl);
                                mcoDrShapes.Add(ln);
                            }

                            // The LSC and LC lines are always drawn; the lower one only while it
                            // is positive.
                            ln = new DrLine(new Point(valXDesde, valEscalaA + valEscalaB * vivvalLSCm), new Point(valXHasta, valEscalaA + valEscalaB * vivvalLSCm), vioPenLines);
                            mcoDrShapes.Add(ln);
                            if (vivvalLICm > 0)
                            {
                                ln = new DrLine(new Point(valXDesde, valEscalaA + valEscalaB * vivvalLICm), new Point(valXHasta, valEscalaA + valEscalaB * vivvalLICm), vioPenLines);
                                mcoDrShapes.Add(ln);
                            }

                            ln = new DrLine(new Point(valXDesde, valEscalaA + valEscalaB * vivvalLCm), new Point(valXHasta, valEscalaA + valEscalaB * vivvalLCm), vioPenLineasControl);
                            mcoDrShapes.Add(ln);

                            // The LSC label sits above its line, as in the manual case. The LC and
                            // LIC labels are centred vertically on their lines by subtracting half
                            // the font size.
                            if (mioGrafContPref.ivblnMostrarLabelsLimites)
                            {
                                vlabelsLeft = 5 + valXDesde;

                                valT = valEscalaA + valEscalaB * vivvalLSCm - mioGrafContStyle.ivvalFontSizeLim - 2; //(17 para maximoStandard)

                                if (mioEjeY.ivnroDecimales > 0)
                                    valstrVal = $"{MathAux.ivstrFormatDeciAbs(vivvalLSCm, mioEjeY.ivnroDecimales+1)} {mioEjeY.ivcodUnid}";
                                else
                                    valstrVal = $"{MathAux.ivstrFormatDeciRel(vivvalLSCm, 5)} {mioEjeY.ivcodUnid}";

                                CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);

                                valT = valEscalaA + valEscalaB * vivvalLCm - mioGrafContStyle.ivvalFontSizeLim / 2;

                                if (mioEjeY.ivnroDecimales > 0)
                                    valstrVal = $"{MathAux.ivstrFormatDeciAbs(vivvalLCm, mioEjeY.ivnroDecimales+1)} {mioEjeY.ivcodUnid}";
                                else
                                    valstrVal = $"{MathAux.ivstrFormatDeciRel(vivvalLCm, 5)} {mioEjeY.ivcodUnid}";

                                CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);

                                if (vivvalLICm > 0)
                                {
                                    valT = valEscalaA + valEscalaB * vivvalLICm - mioGrafContStyle.ivvalFontSizeLim / 2;

                                    if (mioEjeY.ivnroDecimales > 0)
                                        valstrVal = $"{MathAux.ivstrFormatDeciAbs(vivvalLICm, mioEjeY.ivnroDecimales+1)} {mioEjeY.ivcodUnid}";
                                    else
                                        valstrVal = $"{MathAux.ivstrFormatDeciRel(vivvalLICm, 5)} {mioEjeY.ivcodUnid}";

                                    CyladorChartUtils.GraficarCuadroTexto(valstrVal, vlabelsLeft, TextAlignment.Left, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref valT, ref lovioRectNoDibujarEncima, vcolabelsTxts);
                                }
                            }

                            // These values become the starting point for the next group's
                            // connectors.
                            valYDBRs = vivvalLSCm;
                            valYDBR = vivvalLICm;
                            vivvalDtm = vivvalLCm;
                            vallastX = valXHasta;
                            vivblnHayLimitePrevio = true;
                        }

                        valXDesde = valXHasta;
                    }
                }
            }
            #endregion

            #region Ejecución 3: Nubes

            // Point stage: for each visible subgroup, compute the plotted value valY, link it to
            // the previous point, choose a point style and optionally add a label.
            loDrPoints = new List<DrPoint>();

            if (!mioGrafContPref.ivblnFaseI)
            {
                valTAnt = mioDSDim.cvvalParams["X"];
            }

            foreach (var loEjeDiscreteDataGrupoVisible in loEjeDiscretoDataGrupVisibles)
            {
                SG[] vaSGs = loEjeDiscreteDataGrupoVisible.ioDataGrup.aoTicks as SG[];

                // Per-group link state: the previous point, and whether the walk is inside a run
                // of inactive subgroups and where that run began.
                Point valXYInicioInactivos = default(Point);
                Point valXYDBRPrev = default(Point);
                bool vivblnPtGrupoPrev = false;
                bool vivblnPtGrupo = false;
                bool vivblnHayPtPrev = false;

                if (mioGrafContPref.ivblnFaseI)
                    vivblnEsPrimero = true;

                for (int i = 0; i < loEjeDiscreteDataGrupoVisible.ivnumTicksVisibles; i++)
                {
                    var loSG = vaSGs[loEjeDiscreteDataGrupoVisible.ivnumTickDesde + i];

                    SGDim vioSGDim = loSG.GetSGDim(mioDSDim);

                    // The moving difference is |mean − previous mean|. Example: means 10 then
                    // 13.384 give 3.384.
                    if (mieTipoCalculoDesvio == eTipoCalculoDesvio.RangosMoviles)
                    {
                        if (!vivblnEsPrimero)
                        {
                            valY = Math.Abs(vioSGDim.ivvalXm - valTAnt);
                        }
                        else
                        {
                            vivblnEsPrimero = false;
                        }
                    }
                    else
                    {
                        // Subgroups with several observations plot s or R. A single observation
                        // falls back to the moving difference, divided by 1.128 on s charts (3.384
                        // becomes 3.0). A first single observation only records its mean and is
                        // skipped without a point.
                        if (vioSGDim.ivnumObs > 1)
                        {
                            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                valY = vioSGDim.ivvalS;
                            else
                                valY = vioSGDim.ivvalR;
                        }
                        else if (vioSGDim.ivnumObs == 1)
                        {
                            if (!vivblnEsPrimero)
                            {
                                valY = Math.Abs(vioSGDim.ivvalXm - valTAnt);

                                if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                {
                                    valY /= 1.128;
                                }
                            }
                            else
                            {
                                vivblnEsPrimero = false;
                                valTAnt = vioSGDim.ivvalXm;
                                continue;
                            }
                        }
                    }

                    #region Punto

                    // An inactive subgroup is linked from the previous point with the inactive
                    // pen, and the start of the run is remembered. When an active subgroup follows
                    // such a run, the link into it also uses the inactive pen. An active-pen line
                    // then spans from the last active point before the run straight to this one.
                    Point pt = new Point(loSG.ivvalPx, valEscalaA + valEscalaB * valY);
                    if (!loSG.ivblnActivo)
                    {
                        if (vivblnHayPtPrev)
                        {
                            if (!vivblnPtGrupoPrev)
                            {
                                valXYInicioInactivos = valXYDBRPrev;
                                vivblnPtGrupo = true;
                            }

                            ln = new DrLine(valXYDBRPrev, pt, mioGrafContStyle.ioPenLineaEntreSGInactivos);
                            mcoDrShapes.Add(ln);
                        }
                        vivblnPtGrupoPrev = true;
                    }
                    else
                    {
                        if (vivblnPtGrupoPrev)
                        {
                            if (vivblnHayPtPrev)
                            {
                                ln = new DrLine(valXYDBRPrev, pt, mioGrafContStyle.ioPenLineaEntreSGInactivos);
                                mcoDrShapes.Add(ln);
                            }

                            vivblnPtGrupoPrev = false;

                            if (vivblnPtGrupo)
                            {
                                ln = new DrLine(valXYInicioInactivos, pt, mioGrafContStyle.ioPenLineaEntreSGActivos);
                                mcoDrShapes.Add(ln);
                            }
                        }
                        else
                        {
                            if (vivblnHayPtPrev)
                            {
                                ln = new DrLine(valXYDBRPrev, pt, mioGrafContStyle.ioPenLineaEntreSGActivos);
                                mcoDrShapes.Add(ln);
                            }
                        }
                    }

                    // Style priority: selected first, then flagged in mcoSGFdCs, then normal.
                    // mcoSGFdCs is non-null once ReCalcular has run DetectarFdC.
                    if (loSG.ivblnSeleccionado)
                    {
                        loDrPoints.Add(new DrPoint(pt, mioGrafContStyle.ieTipoDrPoint, mioGrafContStyle.ioPenBordePuntoSeleccionado, mioGrafContStyle.ioBrushInteriorPuntoSeleccionado, mioGrafContStyle.ivvalAnchoTotalPunto));
                    }
                    else
                    {
                        if (mcoSGFdCs.ContainsKey(loSG))
                        {
                            loDrPoints.Add(new DrPoint(pt, mioGrafContStyle.ieTipoDrPoint, mioGrafContStyle.ioPenBordePuntoFdC, mioGrafContStyle.ioBrushInteriorPuntoFdC, mioGrafContStyle.ivvalAnchoTotalPunto));
                        }
                        else
                        {
                            loDrPoints.Add(new DrPoint(pt, mioGrafContStyle.ieTipoDrPoint, mioGrafContStyle.ioPenBordePunto, mioGrafContStyle.ioBrushInteriorPunto, mioGrafContStyle.ivvalAnchoTotalPunto));
                        }
                    }

                    // A subgroup that carries observation text gets an extra transparent ring 10
                    // px wider, drawn around the point.
                    if (!string.IsNullOrEmpty(vioSGDim.ivobs))
                    {
                        loDrPoints.Add(new DrPoint(pt, mioGrafContStyle.ieTipoDrPoint, mioGrafContStyle.ioPenBordePunto, Brushes.Transparent, mioGrafContStyle.ivvalAnchoTotalPunto + 10));
                    }

                    #endregion

                    #region Labels

                    // Labels appear on every point when data labels are on, and always on a
                    // selected point. They use the dimension's decimals plus one, or relative
                    // formatting with 2, and are placed next to the point by the
                    // consecutive-points helper.
                    if (mioGrafContPref.ivblnMostrarLabelsDatos || loSG.ivblnSeleccionado)
                    {
                        valT = valEscalaA + valEscalaB * valY - mioGrafContStyle.ivvalFontSizeLim - 10;

                        if (mioDSDim.ivnroDecimales > 0)
                            valstrVal = $"{MathAux.ivstrFormatDeciAbs(valY, mioDSDim.ivnroDecimales + 1)}";
                        else
                            valstrVal = $"{MathAux.ivstrFormatDeciRel(valY, 2)}";

                        CyladorChartUtils.GraficarCuadroTextoEnPuntosConsecutivos(valstrVal, loSG.ivvalPx, valEscalaA + valEscalaB * valY, mioGrafContStyle.ivvalAnchoTotalPunto / 2, TextAlignment.Center, mioGrafContStyle.ioTypeFace, mioGrafContStyle.ivvalFontSizeLim, mioGrafContStyle.ioBrushTxt, null, mioGrafContStyle.ioBrushBgTxt, ref lovioRectNoDibujarEncima, vcolabelsTxts);
                    }
                    #endregion

                    // The link state advances for every plotted subgroup, active or not, so the
                    // next link always starts at the last drawn point.
                    valXYDBRPrev = pt;
                    vivblnHayPtPrev = true;
                    valTAnt = vioSGDim.ivvalXm;
                }
            }

            #endregion

            // The baseline runs along the rectangle bottom, from the Y axis start X to the right
            // edge, with the X axis pen.
            if (mivblnDibujarLineaEjeX)
            {
                DrLine loDrline = new DrLine(new Point(mioEjeY.ioPtInicioEje.X, vioRect.Bottom), new Point(vioRect.Right, vioRect.Bottom), mioEjeX.ioPenLines, 4);
                mcoDrShapes.Add(loDrline);
            }

            // Points and then label boxes are appended after all lines, so in list order they
            // follow the lines they sit on.
            foreach (DrPoint li in loDrPoints)
                mcoDrShapes.Add(li);

            if (vcolabelsTxts.Count > 0)
            {
                mcoDrShapes.AddRange(vcolabelsTxts);
            }

            #endregion
        }

        #endregion

        #region Interfaz ICyladorChartData
        public override void ReCalcular()
        {
            mcvvalRms = new Dictionary<GrafContDataGrup, double>();
            mcvvalSms = new Dictionary<GrafContDataGrup, double>();
            mcvvalDesvStds = new Dictionary<GrafContDataGrup, double>();
            mcvvalDesvStdLPs = new Dictionary<GrafContDataGrup, double>();
            mcvnumSGActivos = new Dictionary<GrafContDataGrup, int>();
            IDataGrupDiscreto[] loDataGrupDiscretos = mioEjeX.aoDataGrupDiscretos;
            bool vivblnLimitesManual = mioGrafContRPref.ivblnLimitesManual;

            // Manual limits first widen the Y range to include them; the data-driven updates below
            // can widen it further.
            if (vivblnLimitesManual)
            {
                if (mioGrafContRPref.ivvalLSCManual > mivvalDtYFin)
                    this.mivvalDtYFin = mioGrafContRPref.ivvalLSCManual;
                if (mioGrafContRPref.ivvalLICManual < mivvalDtYIni)
                    this.mivvalDtYIni = mioGrafContRPref.ivvalLICManual;
            }

            double valm;
            double valS, valDesvStd;
            int valnumSGActivos;

            if (mioGrafContPref.ivblnParamPorDataGrup)
            {
                foreach (IDataGrupDiscreto vioDataGrup in loDataGrupDiscretos)
                {
                    if (mioGrafContPref.ivblnFaseI)
                    {
                        // Groups with nothing computable (ReCalcularSet returns false) get no
                        // entries. AddShape and DetectarFdC then skip them, and the limit getters
                        // return null for them.
                        if (ReCalcularSet(vioDataGrup.aoTicks as SG[], vivblnLimitesManual, out valm, out valS, out valDesvStd, out valnumSGActivos))
                        {
                            mcvvalRms.Add(vioDataGrup as GrafContDataGrup, valm);
                            mcvvalSms.Add(vioDataGrup as GrafContDataGrup, valS);
                            mcvvalDesvStds.Add(vioDataGrup as GrafContDataGrup, valDesvStd);
                            mcvnumSGActivos.Add(vioDataGrup as GrafContDataGrup, valnumSGActivos);
                        }
                    }
                    else
                    {
                        // Outside Phase I, sigma is looked up the same way as in AddShape. vlp1
                        // starts at the centre "X", but vlbEsp1 still makes the first subgroup
                        // that needs a predecessor contribute no difference.
                        if (!mioDSDim.cvvalParams.TryGetValue("Sigma", out valDesvStd))
                        {
                            mioDSDim.cvvalParams.TryGetValue($"{((IDataGrup)vioDataGrup).ivnumIdDataGrup}_Sigma", out valDesvStd);
                        }

                        double vt1 = 0;
                        double vt2 = 0;
                        bool vlbEsp1 = true;
                        double vlp1 = 0;
                        if (!mioGrafContPref.ivblnFaseI)
                        {
                            vlp1 = mioDSDim.cvvalParams["X"];
                        }

                        foreach (SG vioSG in vioDataGrup.aoTicks as SG[])
                        {
                            SGDim vpGenVal = vioSG.GetSGDim(mioDSDim);

                            double valrr = 0;

                            // For each subgroup, vt2 is the upper limit AddShape would draw and
                            // valrr is the value it would plot. Both only push mivvalDtYFin up.
                            // Example, one observation on an s chart with sigma 1 and ivvald2(2) =
                            // a: vt2 = a·3.267287234/1.128.
                            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                            {
                                if (vpGenVal.ivnumObs == 1)
                                {
                                    vt1 = 2.267287234;
                                    vt2 = valDesvStd * ConstantesSpc.ivvald2(2) * (1 + vt1) / 1.128;

                                    if (!vlbEsp1)
                                    {
                                        valrr = Math.Abs(vpGenVal.ivvalXm - vlp1);
                                        if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                            valrr /= 1.128;
                                    }
                                    else
                                        vlbEsp1 = false;
                                }
                                else
                                {
                                    double vt3 = ConstantesSpc.ivvalc4(vpGenVal.ivnumObs);
                                    vt1 = 3 * Math.Sqrt(1 - Math.Pow(vt3, 2)) / vt3;
                                    vt2 = valDesvStd * vt3 * (1 + vt1);

                                    valrr = vpGenVal.ivvalS;
                                }
                            }
                            else
                            {
                                // The range path picks the upper-limit formula by mivnumObsPorSG,
                                // which keeps whatever the last ReCalcularSet left; it starts at
                                // 0.
                                if (mivnumObsPorSG == 1)
                                {
                                    vt2 = valDesvStd * ConstantesSpc.ivvald2(2) + 2.5575 * valDesvStd;
                                }
                                else
                                {
                                    double vt3 = ConstantesSpc.ivvald2(vpGenVal.ivnumObs);
                                    double vt4 = ConstantesSpc.ivvald3(vpGenVal.ivnumObs);
                                    vt2 = valDesvStd * vt3 * (1 + 3 * vt4 / vt3);
                                }

                                if (mieTipoCalculoDesvio == eTipoCalculoDesvio.RangosMoviles)
                                {
                                    if (!vlbEsp1)
                                    {
                                        valrr = Math.Abs(vpGenVal.ivvalXm - vlp1);
                                    }
                                    else
                                        vlbEsp1 = false;
                                }
                                else
                                {
                                    valrr = vpGenVal.ivvalR;
                                }
                            }

                            if (valrr > mivvalDtYFin)
                                mivvalDtYFin = valrr;

                            if (vt2 > mivvalDtYFin) mivvalDtYFin = vt2;

                            // vlp1 moves to every subgroup's mean, active or not.
                            vlp1 = vpGenVal.ivvalXm;
                        }
                    }
                }
            }
            else
            {
                // With one group its tick array is used directly. Several groups are concatenated
                // in axis order, so moving ranges in pooled mode run across group boundaries.
                SG[] vaoSGs;
                if (loDataGrupDiscretos.Length == 1)
                {
                    vaoSGs = loDataGrupDiscretos[0].aoTicks as SG[];
                }
                else
                {
                    List<SG> vaSGs = new List<SG>();
                    foreach (IDataGrupDiscreto vioDataGrup in loDataGrupDiscretos)
                    {
                        vaSGs.AddRange(vioDataGrup.aoTicks as SG[]);
                    }
                    vaoSGs = vaSGs.ToArray();
                }

                if (mioGrafContPref.ivblnFaseI)
                {
                    // The same pooled result is stored under each group, so per-group lookups all
                    // see the same values.
                    if (ReCalcularSet(vaoSGs, vivblnLimitesManual, out valm, out valS, out valDesvStd, out valnumSGActivos))
                    {
                        foreach (IDataGrupDiscreto vioDataGrup in loDataGrupDiscretos)
                        {
                            mcvvalRms.Add(vioDataGrup as GrafContDataGrup, valm);
                            mcvvalSms.Add(vioDataGrup as GrafContDataGrup, valS);
                            mcvvalDesvStds.Add(vioDataGrup as GrafContDataGrup, valDesvStd);
                            mcvnumSGActivos.Add(vioDataGrup as GrafContDataGrup, valnumSGActivos);
                        }
                    }
                }
                else
                {
                    mioDSDim.cvvalParams.TryGetValue("Sigma", out valDesvStd);

                    double vt1 = 0;
                    double vt2 = 0;
                    bool vlbEsp1 = true;
                    double vlp1 = 0;
                    if (!mioGrafContPref.ivblnFaseI)
                    {
                        vlp1 = mioDSDim.cvvalParams["X"];
                    }

                    foreach (SG vioSG in vaoSGs)
                    {
                        SGDim vpGenVal = vioSG.GetSGDim(mioDSDim);

                        double valrr = 0;

                        if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                        {
                            if (vpGenVal.ivnumObs == 1)
                            {
                                vt1 = 2.267287234;
                                vt2 = valDesvStd * ConstantesSpc.ivvald2(2) * (1 + vt1) / 1.128;

                                if (!vlbEsp1)
                                {
                                    valrr = Math.Abs(vpGenVal.ivvalXm - vlp1);
                                    if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                        valrr /= 1.128;
                                }
                                else
                                    vlbEsp1 = false;
                            }
                            else
                            {
                                double vt3 = ConstantesSpc.ivvalc4(vpGenVal.ivnumObs);
                                vt1 = 3 * Math.Sqrt(1 - Math.Pow(vt3, 2)) / vt3;
                                vt2 = valDesvStd * vt3 * (1 + vt1);

                                valrr = vpGenVal.ivvalS;
                            }
                        }
                        else
                        {
                            if (vpGenVal.ivnumObs == 1)
                            {
                                vt2 = valDesvStd * ConstantesSpc.ivvald2(2) + 2.5575 * valDesvStd;
                            }
                            else
                            {
                                double vt3 = ConstantesSpc.ivvald2(vpGenVal.ivnumObs);
                                double vt4 = ConstantesSpc.ivvald3(vpGenVal.ivnumObs);
                                vt2 = valDesvStd * vt3 * (1 + 3 * vt4 / vt3);
                            }

                            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.RangosMoviles)
                            {
                                if (!vlbEsp1)
                                {
                                    valrr = Math.Abs(vpGenVal.ivvalXm - vlp1);
                                }
                                else
                                    vlbEsp1 = false;
                            }
                            else
                            {
                                valrr = vpGenVal.ivvalR;
                            }
                        }

                        if (valrr > mivvalDtYFin)
                            mivvalDtYFin = valrr;

                        if (vt2 > mivvalDtYFin) mivvalDtYFin = vt2;

                        vlp1 = vpGenVal.ivvalXm;
                    }
                }
            }

            // Whatever lower bound was set above, the Y data range is pinned to start at 0 before
            // the flags are detected.
            mivvalDtYIni = 0;
            DetectarFdC();
        }

        /// <summary>
        /// Calcula Rm, sm y el DesvStd del conjunto de SGs y ajusta el rango del eje Y.
        /// </summary>
        /// <param name="vaoSGs">SGs a evaluar.</param>
        /// <param name="vivblnLimitesManual">Si es true, los límites calculados no modifican el rango del eje.</param>
        /// <param name="rivvalRm">Promedio de los rangos.</param>
        /// <param name="rivvalsm">Promedio de los desvíos.</param>
        /// <param name="rivvalDesvStd">Desvío estándar estimado.</param>
        /// <param name="rivnumSGActivos">Cantidad de SGs activos.</param>
        /// <returns>true si hubo SGs para calcular.</returns>
        private bool ReCalcularSet(SG[] vaoSGs, bool vivblnLimitesManual, out double rivvalRm, out double rivvalsm, out double rivvalDesvStd, out int rivnumSGActivos)
        {
            // One pass over vaoSGs. It tracks the min and max of the plotted value for the Y
            // range, checks whether the active subgroups share one size, and accumulates the range
            // sum (vall), the s sum (valSigmaT) and a pooled variance (valSigma over
            // valnumObsPooled degrees of freedom). Afterwards sigma is chosen: pooled for mixed
            // sizes or s charts, mean range over d2 otherwise. vivblnMR, the return value, becomes
            // true once any subgroup was counted.
            bool vivblnMR = false;

            if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... RecalcularSet");

            double vallLSC = 0;
            double vallLIC = 0;

            double valSigma = 0;

            double valSigmaT = 0;

            double valp1 = 0;
            bool vivblnEsPrimero = true;
            bool vivblnHaySGsConDistintoNumObs = false;
            double valmax = double.NegativeInfinity;

            double valmin = double.PositiveInfinity;

            double vald3, vald2, valc4;
            double vall = 0;
            double valor = 0;
            double valZ;
            int valnumSGs = 0;
            int valnumObsPooled = 0;

            if (mivblnGenerarBitacora)
            {
                mivstrBitacora.AppendLine("TipoCalc: " + mieTipoCalculoDesvio.ToString());
            }

            rivvalRm = 0;
            rivvalsm = 0;
            rivvalDesvStd = 0;
            rivnumSGActivos = 0;

            valmax = double.NegativeInfinity;
            valmin = double.PositiveInfinity;
            vall = 0;
            valSigma = 0;
            valSigmaT = 0;
            valnumSGs = 0;
            valnumObsPooled = 0;

            vivblnEsPrimero = true;
            // Moving ranges always count as size 1, before the loop runs.
            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.RangosMoviles)
                mivnumObsPorSG = 1;

            foreach (SG vioSG in vaoSGs)
            {
                SGDim vioSGDim = vioSG.GetSGDim(mioDSDim);

                if (mivblnGenerarBitacora)
                {
                    mivstrBitacora.AppendLine("SG: " + vioSG.ivstrLabel + ". Dt:" + vioSG.ivvalDt.ToString() + ". Selected: " + vioSG.ivblnSeleccionado.ToString());
                    mivstrBitacora.AppendLine("SGDim: Obs:" + vioSGDim.ivobs + ". Prom: " + vioSGDim.ivvalXm.ToString() + ". s: " + vioSGDim.ivvalS.ToString() + ". R: " + vioSGDim.ivvalR.ToString());
                }

                // The min/max tracking covers every subgroup, active or not, so inactive points
                // still fit on the axis. A subgroup with no predecessor contributes nothing.
                if (mieTipoCalculoDesvio == eTipoCalculoDesvio.RangosMoviles)
                {
                    if (!vivblnEsPrimero)
                    {
                        valor = Math.Abs(vioSGDim.ivvalXm - valp1);
                        if (valor > valmax) valmax = valor;
                        if (valor < valmin) valmin = valor;
                    }
                }
                else
                {
                    if (vioSGDim.ivnumObs > 1)
                    {
                        // valor holds R even on s charts, because the range sum below uses it;
                        // valZ carries s for the min/max.
                        valor = vioSGDim.ivvalR;
                        if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                        {
                            valZ = vioSGDim.ivvalS;
                            if (valZ > valmax) valmax = valZ;
                            if (valZ < valmin) valmin = valZ;
                        }
                        else
                        {
                            if (valor > valmax) valmax = valor;
                            if (valor < valmin) valmin = valor;
                        }
                    }
                    else if (vioSGDim.ivnumObs == 1)
                    {
                        if (!vivblnEsPrimero)
                        {
                            // The difference computed here is also the valor that the pooled sums
                            // use below.
                            valor = Math.Abs(vioSGDim.ivvalXm - valp1);

                            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                            {
                                valZ = valor / 1.128;
                                if (valZ > valmax) valmax = valZ;
                                if (valZ < valmin) valmin = valZ;
                            }
                            else
                            {
                                if (valor > valmax) valmax = valor;
                                if (valor < valmin) valmin = valor;
                            }
                        }
                    }
                }

                // Only active subgroups with data enter the statistics.
                if (vioSG.ivblnActivo && vioSGDim.ivnumObs > 0)
                {
                    int valnumObsEnEstaSG = vioSGDim.ivnumObs;

                    rivnumSGActivos++;

                    #region IA Datos Dbls

                    // The first counted subgroup fixes mivnumObsPorSG if it has several
                    // observations. A single observation, or any later mismatch, marks the sizes
                    // as mixed. Example: active sizes 5, 5, 4 leave mivnumObsPorSG at 0 with the
                    // mixed flag set after the third subgroup, and later subgroups are no longer
                    // compared.
                    if (mieTipoCalculoDesvio != eTipoCalculoDesvio.RangosMoviles)
                    {
                        if (valnumSGs == 0)
                        {
                            if (valnumObsEnEstaSG > 1)
                                mivnumObsPorSG = vioSGDim.ivnumObs;
                            else
                            {
                                vivblnHaySGsConDistintoNumObs = true;
                                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine("1. livblnHaySGsConDistintoNumObs = true");
                            }
                        }
                        else if (mivnumObsPorSG > 0)
                        {
                            if (mivnumObsPorSG != valnumObsEnEstaSG)
                            {
                                vivblnHaySGsConDistintoNumObs = true;
                                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine("1. livblnHaySGsConDistintoNumObs = true");
                                mivnumObsPorSG = 0;
                            }
                        }
                    }

                    #endregion

                    // Single observations and every moving range add valor/1.128, squared, to the
                    // pooled variance with one degree of freedom. Example: valor 2.256 gives 2.0,
                    // adding 4.0 to valSigma and 1 to valnumObsPooled. The first subgroup, which
                    // has no difference, is left out.
                    if (valnumObsEnEstaSG == 1 || mieTipoCalculoDesvio == eTipoCalculoDesvio.RangosMoviles)
                    {
                        if (!vivblnEsPrimero)
                        {
                            double vloSigmaTemp = valor / 1.128;

                            valSigma += vloSigmaTemp * vloSigmaTemp;
                            valnumObsPooled++;

                            valnumSGs++;
                            vall += valor;

                            // For these subgroups the s sum gets the scaled difference, while
                            // multi-observation subgroups add their raw s below.
                            valSigmaT += valor / 1.128;
                        }
                    }
                    else
                    {
                        // A subgroup of n observations adds (s/c4(n))² weighted by its n−1 degrees
                        // of freedom. Example: n = 5 and s/c4 = 2 add 16 to valSigma and 4 to
                        // valnumObsPooled.
                        double vloSigmaTemp = vioSGDim.ivvalS / ConstantesSpc.ivvalc4(vioSGDim.ivnumObs);

                        valSigma += vloSigmaTemp * vloSigmaTemp * (valnumObsEnEstaSG - 1);
                        valnumObsPooled += valnumObsEnEstaSG - 1;

                        valnumSGs++;
                        vall += valor;

                        valSigmaT += vioSGDim.ivvalS;

                        if (mivblnGenerarBitacora) mivstrBitacora.AppendLine("livvalStdDev= " + vloSigmaTemp.ToString() + " livvalSumaPooledStdDev= " + valSigma.ToString() + " livnumSumaObsPooledStdDev= " + valnumObsPooled.ToString());
                    }

                }

                // The previous mean advances for every subgroup, so the next difference is taken
                // against the subgroup just visited, even an inactive one.
                valp1 = vioSGDim.ivvalXm;
                vivblnEsPrimero = false;
            }

            // With no counted subgroups all outputs stay 0, the method returns false, and min and
            // max become 0 for the range update.
            if (valnumSGs > 0)
            {
                // Rm and sm are plain averages over the counted subgroups; for example, ranges 3
                // and 2 give Rm 2.5.
                rivvalRm = vall / valnumSGs;
                rivvalsm = valSigmaT / valnumSGs;

                vivblnMR = true;

                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine("rivvalRm= " + rivvalRm.ToString() + " rivvalsm= " + rivvalsm.ToString() + " livnumSGs= " + valnumSGs.ToString());

                if (vivblnHaySGsConDistintoNumObs)
                    mivnumObsPorSG = 0;

                // valnumObsPooled is positive whenever valnumSGs is, so the division is defined.
                // Example: valSigma 20 over 5 degrees of freedom gives sigma 2.0.
                if (vivblnHaySGsConDistintoNumObs || mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                {
                    rivvalDesvStd = Math.Sqrt(valSigma / valnumObsPooled);

                    if (!vivblnLimitesManual)
                    {
                        // With mixed sizes, each subgroup's own upper limit is evaluated so the Y
                        // range fits the tallest one.
                        if (vivblnHaySGsConDistintoNumObs)
                        {
                            vivblnEsPrimero = true;
                            for (int i = 0; i < vaoSGs.Length; i++)
                            {
                                SG vioSG = vaoSGs[i];

                                SGDim vioSGDim = vioSG.GetSGDim(mioDSDim);

                                if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                {
                                    if (vioSGDim.ivnumObs == 1)
                                    {
                                        valZ = 2.267287234;
                                        vallLSC = rivvalDesvStd * ConstantesSpc.ivvald2(2) * (1 + valZ) / 1.128;
                                    }
                                    else
                                    {
                                        valc4 = ConstantesSpc.ivvalc4(vioSGDim.ivnumObs);
                                        valZ = 3 * Math.Sqrt(1 - Math.Pow(valc4, 2)) / valc4;
                                        vallLSC = rivvalDesvStd * valc4 * (1 + valZ);
                                    }
                                }
                                else
                                {
                                    if (mivnumObsPorSG == 1)
                                    {
                                        vallLSC = rivvalDesvStd * ConstantesSpc.ivvald2(2) + 2.5575 * rivvalDesvStd;
                                    }
                                    else
                                    {
                                        vald2 = ConstantesSpc.ivvald2(vioSGDim.ivnumObs);
                                        vald3 = ConstantesSpc.ivvald3(vioSGDim.ivnumObs);
                                        vallLSC = rivvalDesvStd * vald2 * (1 + 3 * vald3 / vald2);
                                        if (vallLIC < 0)
                                            vallLIC = 0;
                                    }
                                }

                                if (vallLSC > mivvalDtYFin)
                                    mivvalDtYFin = vallLSC;
                            }
                        }
                        else
                        {
                            // Equal sizes on an s chart: the limits are the mean s times (1 ±
                            // 3·sqrt(1−c4²)/c4), with 0.7979 used as c4 when the size is 1.
                            if (mivnumObsPorSG == 1)
                                valc4 = 0.7979;
                            else
                                valc4 = ConstantesSpc.ivvalc4(mivnumObsPorSG);

                            valZ = 3 * Math.Sqrt(1 - Math.Pow(valc4, 2)) / valc4;

                            vallLSC = rivvalsm * (1 + valZ);
                            vallLIC = rivvalsm * (1 - valZ);
                            if (vallLIC < 0)
                                vallLIC = 0;

                            if (vallLSC > mivvalDtYFin)
                                mivvalDtYFin = vallLSC;
                            if (vallLIC < this.mivvalDtYIni)
                                this.mivvalDtYIni = vallLIC;
                        }
                    }
                }
                else
                {
                    // Range and moving-range charts with equal sizes: sigma = Rm/d2 and the limits
                    // are Rm·(1 ± 3·d3/d2). Size 1 sets vald2 to 1.128 and vald3 to 0.8525.
                    // Example: Rm 2.256 gives sigma 2.0, LSC = 2.256·(1 + 2.5575/1.128) ≈ 7.37,
                    // and a negative LIC clamped to 0.
                    if (mivnumObsPorSG == 1)
                    {
                        vald2 = 1.128;
                        vald3 = 0.8525;
                    }
                    else
                    {
                        vald2 = ConstantesSpc.ivvald2(mivnumObsPorSG);
                        vald3 = ConstantesSpc.ivvald3(mivnumObsPorSG);
                    }

                    vivblnMR = true;

                    rivvalDesvStd = rivvalRm / vald2;
                    vallLSC = rivvalRm * (1 + 3 * vald3 / vald2);
                    vallLIC = rivvalRm * (1 - 3 * vald3 / vald2);
                    if (vallLIC < 0)
                        vallLIC = 0;

                    // Under manual limits the calculated limits leave the Y range untouched.
                    if (!vivblnLimitesManual)
                    {
                        if (vallLSC > mivvalDtYFin)
                            mivvalDtYFin = vallLSC;
                        if (vallLIC < this.mivvalDtYIni)
                            this.mivvalDtYIni = vallLIC;
                    }
                }
            }
            else
            {
                valmax = valmin = 0;
            }

            // The extreme plotted values widen the range in every case, manual or not.
            if (valmax > mivvalDtYFin)
                mivvalDtYFin = valmax;
            if (valmin < this.mivvalDtYIni)
                this.mivvalDtYIni = valmin;

            if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... FIN RecalcularSet");
            return vivblnMR;

        }

        /// <summary>
        /// Flags subgroups whose plotted value lies above the upper limit (BeyondLimits) or below
        /// the lower one (BeyondLimits_BJ), but only while ivblnEvaluarRuleSobreLimites is on.
        /// Limits are recomputed for each subgroup from the group sigma with AddShape's
        /// per-subgroup formulas, or come from the manual values. The plotted value follows the
        /// same rules as AddShape. Distinct in-limit values from groups with more than ten
        /// subgroups decide mivblnMSInadecuado.
        /// </summary>
        private void DetectarFdC()
        {
            double valXmm = 0;
            double vlp1 = 0;
            bool vivblnEsPrimero = true;
            double vllmlp = 0;
            double vlLSC = 0;
            double vllLIC = 0;
            int vii;
            int vicantNroTTs = 0;
            List<eTipoFdC> cvioTTDefStdPt = null;

            mcoSGFdCs = new Dictionary<SG, List<eTipoFdC>>();

            SG loSG;
            IDataGrupDiscreto[] loDataGrupDiscretos = mioEjeX.aoDataGrupDiscretos;
            bool vivblnEvaluarRulesAUso = mioGrafContRPref.ivblnEvaluarRuleSobreLimites;
            bool vivblnLimitesManual = mioGrafContRPref.ivblnLimitesManual;
            if (vivblnLimitesManual)
            {
                vllLIC = mioGrafContRPref.ivvalLICManual;
                vlLSC = mioGrafContRPref.ivvalLSCManual;
            }

            // Stays true until five distinct in-limit values have been seen; it is local, so every
            // call starts afresh.
            bool vivblnDetectarOneDtGTTotDts = true;
            double valZ;
            double vll = 0;
            List<double> vcolXmmsDelMismo = new List<double>();

            Dictionary<GrafContDataGrup, double> cvvalDesvStdsAUso;
            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                cvvalDesvStdsAUso = this.mcvvalSms;
            else
                cvvalDesvStdsAUso = this.mcvvalRms;

            #region Ejecución

            foreach (IDataGrupDiscreto vioDataGrup in loDataGrupDiscretos)
            {
                vivblnEsPrimero = true;
                vllmlp = 0;

                if (mioGrafContPref.ivblnFaseI)
                {
                    if (!mcvvalDesvStds.TryGetValue(vioDataGrup as GrafContDataGrup, out vllmlp))
                        continue;
                }
                else
                {
                    if (!mioDSDim.cvvalParams.TryGetValue("Sigma", out vllmlp))
                    {
                        mioDSDim.cvvalParams.TryGetValue($"{((IDataGrup)vioDataGrup).ivnumIdDataGrup}_Sigma", out vllmlp);
                    }
                    if (vllmlp == 0)
                        continue;
                    vlp1 = mioDSDim.cvvalParams["X"];
                    vivblnEsPrimero = false;
                }

                if (vllmlp > 0)
                {
                    for (int tv = 0; tv < vioDataGrup.aoTicks.Length; tv++)
                    {
                        loSG = vioDataGrup.aoTicks[tv] as SG;
                        SGDim lvpGenVal = loSG.GetSGDim(mioDSDim);

                        // Inactive subgroups are neither limited nor flagged, but they still
                        // update the previous mean at the bottom of the loop.
                        if (loSG.ivblnActivo)
                        {
                            vii = lvpGenVal.ivnumObs;
                            // Under manual limits vlLSC and vllLIC keep the preference values for
                            // every subgroup.
                            if (!vivblnLimitesManual)
                            {
                                double valT;
                                if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                {
                                    if (lvpGenVal.ivnumObs == 1)
                                    {
                                        valT = vllmlp * ConstantesSpc.ivvald2(2);

                                        valZ = 2.267287234;

                                        vllLIC = valT * (1 - valZ) / 1.128;
                                        vlLSC = valT * (1 + valZ) / 1.128;
                                    }
                                    else
                                    {
                                        double valc4 = ConstantesSpc.ivvalc4(lvpGenVal.ivnumObs);
                                        valT = vllmlp * valc4;

                                        valZ = 3 * Math.Sqrt(1 - Math.Pow(valc4, 2)) / valc4;

                                        vllLIC = valT * (1 - valZ);
                                        vlLSC = valT * (1 + valZ);
                                    }
                                }
                                else
                                {
                                    if (lvpGenVal.ivnumObs == 1)
                                    {
                                        valT = vllmlp * ConstantesSpc.ivvald2(2);

                                        vlLSC = valT + 2.5575 * vllmlp;
                                        vllLIC = valT - 2.5575 * vllmlp;
                                    }
                                    else
                                    {
                                        double vald2 = ConstantesSpc.ivvald2(lvpGenVal.ivnumObs);
                                        double vald3 = ConstantesSpc.ivvald3(lvpGenVal.ivnumObs);
                                        valT = vllmlp * vald2;
                                        vlLSC = valT * (1 + 3 * vald3 / vald2);
                                        vllLIC = valT * (1 - 3 * vald3 / vald2);

                                        if (vllLIC < 0)
                                            vllLIC = 0;
                                    }
                                }

                                if (vllLIC < 0)
                                    vllLIC = 0;
                            }

                            if (mieTipoCalculoDesvio == eTipoCalculoDesvio.RangosMoviles)
                            {
                                if (!vivblnEsPrimero)
                                {
                                    vll = Math.Abs(lvpGenVal.ivvalXm - vlp1);
                                }
                                else
                                {
                                    vivblnEsPrimero = false;
                                }
                            }
                            else
                            {
                                if (lvpGenVal.ivnumObs > 1)
                                {
                                    if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                        vll = lvpGenVal.ivvalS;
                                    else
                                        vll = lvpGenVal.ivvalR;
                                }
                                else if (lvpGenVal.ivnumObs == 1)
                                {
                                    if (!vivblnEsPrimero)
                                    {
                                        vll = Math.Abs(lvpGenVal.ivvalXm - vlp1);
                                        if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                            vll /= 1.128;
                                    }
                                    else
                                    {
                                        vivblnEsPrimero = false;
                                        vlp1 = lvpGenVal.ivvalXm;
                                        // continue skips the shared update at the bottom of the
                                        // loop, so the mean is recorded here instead.
                                        continue;
                                    }
                                }

                            }

                            #region FdC OneDtGTTotDts

                            // Only range and moving-range values are collected; in s mode
                            // vlblByPass stays false. Values are compared by exact equality. Once
                            // five distinct values are held, the check stops for the rest of the
                            // call.
                            if (vivblnDetectarOneDtGTTotDts && vioDataGrup.aoTicks.Length > 10)
                            {
                                bool vlblByPass = false;
                                if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                                {
                                }
                                else
                                {
                                    valXmm = vll;
                                    vlblByPass = valXmm <= vlLSC && valXmm >= vllLIC;
                                }

                                if (vlblByPass)
                                {
                                    if (!vcolXmmsDelMismo.Contains(valXmm))
                                    {
                                        vcolXmmsDelMismo.Add(valXmm);
                                        if (vcolXmmsDelMismo.Count > 4)
                                        {
                                            vivblnDetectarOneDtGTTotDts = false;
                                        }
                                    }
                                }
                            }

                            #endregion

                            // Counts every active subgroup that was evaluated, across all groups.
                            vicantNroTTs++;

                            #region FdC FdCEvaluarLimitsRule1

                            // The comparisons are strict, so a value exactly on a limit is not
                            // flagged. A subgroup's list is created the first time it breaks a
                            // rule.
                            if (vivblnEvaluarRulesAUso)
                            {
                                if (vll > vlLSC)
                                {
                                    if (!this.mcoSGFdCs.TryGetValue(loSG, out cvioTTDefStdPt))
                                    {
                                        cvioTTDefStdPt = new List<eTipoFdC>();
                                        this.mcoSGFdCs.Add(loSG, cvioTTDefStdPt);
                                    }
                                    cvioTTDefStdPt.Add(eTipoFdC.BeyondLimits);
                                }

                                #endregion

                                #region FdC FdCEvaluarLimitsRule2

                                if (vll < vllLIC)
                                {
                                    if (!this.mcoSGFdCs.TryGetValue(loSG, out cvioTTDefStdPt))
                                    {
                                        cvioTTDefStdPt = new List<eTipoFdC>();
                                        this.mcoSGFdCs.Add(loSG, cvioTTDefStdPt);
                                    }
                                    cvioTTDefStdPt.Add(eTipoFdC.BeyondLimits_BJ);
                                }
                            }

                            #endregion
                        }

                        vivblnEsPrimero = false;
                        vlp1 = lvpGenVal.ivvalXm;
                    }
                }
            }

            #endregion

            #region Otros habilitas

            // More than five evaluated subgroups with fewer than five distinct in-limit values,
            // including the case where none were collected, mark the measurement as inadequate.
            if (vivblnDetectarOneDtGTTotDts && vicantNroTTs > 5)
            {
                mivblnMSInadecuado = true;
            }

            #endregion
        }

        #region Propiedades específicas
        public bool ivblnEs3w
        {
            get
            {
                return mivblnEs3w;
            }
            internal set
            {
                this.mivblnEs3w = value;
            }
        }
        public bool ivblnMSInadecuado
        {
            get
            {
                return mivblnMSInadecuado;
            }            
        }

        /// <summary>
        /// Returns the single common size when it is known. Otherwise it returns the distinct
        /// observation counts of all subgroups (active or not, 0 included) in first-seen order.
        /// </summary>
        public int[] avnumObsPorSGs
        {
            get
            {
                if (mivnumObsPorSG != 0)
                {
                    return new int[]{mivnumObsPorSG};
                }
                else
                {
                    List<int> lonum = new List<int>();

                    foreach (var dg in mioEjeX.aoDataGrupDiscretos)
                    {
                        foreach (SG sgs in dg.aoTicks as SG[])
                        {
                            int vpnumObsSGGen = sgs.GetSGDim(mioDSDim).ivnumObs;
                            if (!lonum.Contains(vpnumObsSGGen))
                                lonum.Add(vpnumObsSGGen);
                        }
                    }

                    return lonum.ToArray();
                }
            }
        }

        /// <summary>
        /// Single upper limit for a group. It is the manual value, or null when sizes vary or the
        /// group has no cached entry, which is always the case outside Phase I. The base is the
        /// mean range, or the mean s on s charts. Size 1 adds 2.5575 times the cached sigma; other
        /// sizes multiply by (1 + 3·ivvald3/ivvald2) of the common size.
        /// </summary>
        public double? ivvalLSC(GrafContDataGrup vioGrup)
        {
            double vlDesvStd;

            if (ivblnLimitesManual)
            {
                return this.ivvalLSCManual;
            }
            else
            {
                if (mivnumObsPorSG == 0)
                {
                    return null;
                }
                else
                {
                    Dictionary<GrafContDataGrup, double> cvvalDesvStdsAUso;
                    if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                        cvvalDesvStdsAUso = this.mcvvalSms;
                    else
                        cvvalDesvStdsAUso = this.mcvvalRms;

                    if (cvvalDesvStdsAUso.TryGetValue(vioGrup, out vlDesvStd))
                    {
                        if (mivnumObsPorSG == 1)
                        {
                            double v = 0;
                            mcvvalDesvStds.TryGetValue(vioGrup, out v);
                            return vlDesvStd + 2.5575 * v;
                        }
                        else
                        {
                            double vlfactord2Mas2 = ConstantesSpc.ivvald2(mivnumObsPorSG);
                            double vt3d3 = ConstantesSpc.ivvald3(mivnumObsPorSG);
                            return vlDesvStd * (1 + 3 * vt3d3 / vlfactord2Mas2);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of ivvalLSC with a minus sign. A result that is not positive returns null rather
        /// than 0, matching AddShape, which draws no zero lower line.
        /// </summary>
        public double? ivvalLIC(GrafContDataGrup vioGrup)
        {
            double vlDesvStd;

            if (ivblnLimitesManual)
            {
                return this.ivvalLICManual;
            }
            else
            {
                if (mivnumObsPorSG == 0)
                {
                    return null;
                }
                else
                {
                    Dictionary<GrafContDataGrup, double> cvvalDesvStdsAUso;
                    if (mieTipoCalculoDesvio == eTipoCalculoDesvio.DesviosStd)
                        cvvalDesvStdsAUso = this.mcvvalSms;
                    else
                        cvvalDesvStdsAUso = this.mcvvalRms;

                    if (cvvalDesvStdsAUso.TryGetValue(vioGrup, out vlDesvStd))
                    {
                        double vallic;

                        if (mivnumObsPorSG == 1)
                        {
                            double v = 0;
                            mcvvalDesvStds.TryGetValue(vioGrup, out v);
                            vallic = vlDesvStd - 2.5575 * v;
                        }
                        else
                        {
                            double vlfactord2Mas2 = ConstantesSpc.ivvald2(mivnumObsPorSG);
                            double vt3d3 = ConstantesSpc.ivvald3(mivnumObsPorSG);
                            vallic = vlDesvStd * (1 - 3 * vt3d3 / vlfactord2Mas2);
                        }

                        if (vallic > 0)
                            return vallic;
                        else
                            return null;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the live dictionary from the last DetectarFdC; it is null before the first
        /// ReCalcular.
        /// </summary>
        public override Dictionary<SG, List<eTipoFdC>> coSGFdCs
        {
            get
            {
                return mcoSGFdCs;
            }
        }

        /// <summary>
        /// Looks up the display name of the chart type that matches the calculation type.
        /// </summary>
        public override string ivstrTipoGrafCont
        {
            get
            {
                switch (mieTipoCalculoDesvio)
                {
                    case eTipoCalculoDesvio.DesviosStd:
                        return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.s].ivnom;
                    case eTipoCalculoDesvio.Rangos:
                        return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.R].ivnom;
                    case eTipoCalculoDesvio.RangosMoviles:
                        return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.Rm].ivnom;
                    default:
                        return null;
                }
            }
        } 
        #endregion

        #region Desarrollo y depuración

        /// <summary>
        /// Para depuración
        /// </summary>
        public string ivstrBitacora
        {
            get
            {
                return mivstrBitacora.ToString();
            }
        }

        /// <summary>
        /// Turning this off stops further logging in the guarded appends; text already logged
        /// stays.
        /// </summary>
        public bool ivblnGenerarBitacora
        {
            get
            {
                return mivblnGenerarBitacora;
            }
            set
            {
                mivblnGenerarBitacora = value;
            }
        }
        #endregion

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Changing this does not recompute flags; DetectarFdC reads it on the next ReCalcular.
        /// </summary>
        public bool ivblnEvaluarRuleSobreLimites
        {
            get
            {
                return mioGrafContRPref.ivblnEvaluarRuleSobreLimites;
            }
            set
            {
                this.mioGrafContRPref.ivblnEvaluarRuleSobreLimites = value;
                OnPropertyChanged("ivblnEvaluarRuleSobreLimites");
            }
        }

        /// <summary>
        /// Stores the three limits in the preferences and takes the chart out of Phase I. Nothing
        /// is recalculated until ReCalcular runs again.
        /// </summary>
        public void AsignarLimitesManual(double vivvalLIC, double vivvalLC, double vivvalLSC)
        {
            this.mioGrafContRPref.AsignarLimitesManual(vivvalLIC, vivvalLC, vivvalLSC);

            ivblnFaseI = false;

            OnPropertyChanged("ivvalLICManual");
            OnPropertyChanged("ivvalLCManual");
            OnPropertyChanged("ivvalLSCManual");
        }

        /// <summary>
        /// Changing the mode also waits for the next ReCalcular before limits and flags follow it.
        /// </summary>
        public bool ivblnLimitesManual
        {
            get
            {
                return mioGrafContRPref.ivblnLimitesManual;
            }
            set
            {
                this.mioGrafContRPref.ivblnLimitesManual = value;
                OnPropertyChanged("ivblnLimitesManual");
            }
        }

        public double ivvalLICManual
        {
            get
            {
                return mioGrafContRPref.ivvalLICManual;
            }
        }


        public double ivvalLCManual
        {
            get
            {
                return mioGrafContRPref.ivvalLCManual;
            }
        }

        public double ivvalLSCManual
        {
            get
            {
                return mioGrafContRPref.ivvalLSCManual;
            }
        }


        public double? ivvalDesvioStdCP(GrafContDataGrup vioGrup)
        {
            if (this.mcvvalDesvStds.ContainsKey(vioGrup))
                return this.mcvvalDesvStds[vioGrup];
            else
                return null;
        }

        public int ivnumObsPorSG
        {
            get
            {
                return mivnumObsPorSG;
            }
        }

        #region IGrafContCalculadorDeDispersion

        /// <summary>
        /// Asinga el valor valXmm asociado a un GrajaContDataGrup de normalización.
        /// Para que tenga efecto se debe presentar en pantalla este GrafContR.
        /// </summary>
        /// <param name="vioGrup"></param>
        /// <param name="vivvalXmm"></param>
        public void AsignarValXmm(GrafContDataGrup vioGrup, double vivvalXmm)
        {
            // Computes a group's long-term deviation around a supplied centre vivvalXmm rather
            // than the group mean. Every raw value of the active subgroups adds its squared
            // distance; the sum is divided by N−1, square-rooted and divided by c4(N). Example:
            // values 9 and 11 around 10 give sqrt(2/1) / c4(2). Fewer than two values store 0.
            // Adding the same group twice makes Dictionary.Add throw, so ResetearValXmm must clear
            // the cache first.
            if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... AsignarValXmm. Grup= " + vioGrup.ivnomDataGrup + "/" + vioGrup.ivnumIdDataGrup.ToString() + ", Xmm=" + vivvalXmm.ToString());


            double valt1 = 0;
            int valnum = 0;
            int vlint1 = 0;
            SGDim loSGDim;

            foreach (var loSG in vioGrup.aoSGs)
            {
                loSGDim = loSG.GetSGDim(mioDSDim);

                if (mivblnGenerarBitacora)
                {
                    mivstrBitacora.AppendLine("SG: " + loSG.ivstrLabel + ". Dt:" + loSG.ivvalDt.ToString() + ". Selected: " + loSG.ivblnSeleccionado.ToString());
                    mivstrBitacora.AppendLine("SGDim: Obs:" + loSGDim.ivobs + ". Prom: " + loSGDim.ivvalXm.ToString() + ". s: " + loSGDim.ivvalS.ToString() + ". R: " + loSGDim.ivvalR.ToString());
                }

                if (loSG.ivblnActivo && loSGDim.ivnumObs > 0)
                {
                    foreach (var loval in loSGDim.avvalData)
                    {
                        valt1 += Math.Pow(vivvalXmm - loval, 2);
                    }
                    valnum += loSGDim.ivnumObs;
                    vlint1++;
                }
            }

            double valDesvStd = 0;

            if (valnum > 1)
            {
                valDesvStd = Math.Sqrt(valt1 / (valnum - 1)) / ConstantesSpc.ivvalc4(valnum);

                if (mivblnGenerarBitacora)
                {
                    mivstrBitacora.AppendLine("livvalDesvStdLP=" + valDesvStd.ToString() + ". livvalm2: " + valt1.ToString() + ". livnumN:" + valnum.ToString() + ". c4:" + ConstantesSpc.ivvalc4(valnum).ToString());
                }
            }
            mcvvalDesvStdLPs.Add(vioGrup, valDesvStd);

            if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... FIN AsignarValXmm");
        }

        /// <summary>
        /// After clearing, the next ivvalDesvioStdLP call computes a value from the group's own
        /// mean again.
        /// </summary>
        void IGrafContCalculadorDeDispersion.ResetearValXmm()
        {
            mcvvalDesvStdLPs.Clear();
        }

        /// <summary>
        /// Para el GrafContDataGrup vioGrup, si hubo cálculo con el método AsignarValXmm
        /// entrega un valor no nulo que sería el calculado con la fórmula que corresponda,
        /// de haberla. Si no hubo cálculo, entrega el valor calculado sólo con los datos del propio GrafCont.
        /// </summary>
        /// <param name="vioGrup"></param>
        /// <returns></returns>
        public double? ivvalDesvioStdLP(GrafContDataGrup vioGrup)
        {
            // While the cache is empty, it computes the group's deviation around the grand mean of
            // its active raw values (first the mean, then the squared deviations) and caches it.
            // With fewer than two values it caches 0 and returns null. Once anything is cached, it
            // only returns the cached positive value for this group, so any group not yet cached
            // returns null. Example: 8, 10, 12 give mean 10, sum 8, and sqrt(8/2) / c4(3).
            if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... ivvalDesvioStdLP");

            if (mcvvalDesvStdLPs.Count == 0)
            {
                int valnumSGs = 0;

                double valm2 = 0;
                int valnum = 0;

                double valm = 0;

                SGDim loSGDim;

                foreach (var loSG in vioGrup.aoSGs)
                {
                    loSGDim = loSG.GetSGDim(mioDSDim);

                    if (mivblnGenerarBitacora)
                    {
                        mivstrBitacora.AppendLine("SG: " + loSG.ivstrLabel + ". Dt:" + loSG.ivvalDt.ToString() + ". Selected: " + loSG.ivblnSeleccionado.ToString());
                        mivstrBitacora.AppendLine("SGDim: Obs:" + loSGDim.ivobs + ". Prom: " + loSGDim.ivvalXm.ToString() + ". s: " + loSGDim.ivvalS.ToString() + ". R: " + loSGDim.ivvalR.ToString());
                    }

                    if (loSG.ivblnActivo && loSGDim.ivnumObs > 0)
                    {
                        valnumSGs++;

                        foreach (var loval in loSGDim.avvalData)
                        {
                            valm += loval;
                        }
                        valnum += loSGDim.ivnumObs;

                    }
                    if (mivblnGenerarBitacora)
                    {
                        mivstrBitacora.AppendLine("livvalXm: " + valm.ToString() + ". livnumN:" + valnum.ToString());
                    }
                }

                if (valnum > 1)
                {
                    valm /= valnum;

                    foreach (var loSG in vioGrup.aoSGs)
                    {
                        loSGDim = loSG.GetSGDim(mioDSDim);

                        if (loSG.ivblnActivo && loSGDim.ivnumObs > 0)
                        {
                            foreach (var loval in loSGDim.avvalData)
                            {
                                valm2 += Math.Pow(valm - loval, 2);
                            }
                            if (mivblnGenerarBitacora)
                            {
                                mivstrBitacora.AppendLine("livvalm2: " + valm2.ToString());
                            }
                        }
                    }
                    double valDesvStd = Math.Sqrt(valm2 / (valnum - 1)) / ConstantesSpc.ivvalc4(valnum);

                    mivstrBitacora.AppendLine("livvalDesv: " + valDesvStd.ToString());
                    mcvvalDesvStdLPs.Add(vioGrup, valDesvStd);

                    if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" ...FIN ivvalDesvioStdLP");
                    return valDesvStd;
                }
                else
                {
                    mcvvalDesvStdLPs.Add(vioGrup, 0);

                    if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" ...FIN ivvalDesvioStdLP");
                    return null;
                }
            }
            else
            {
                if (mcvvalDesvStdLPs.ContainsKey(vioGrup))
                {
                    if (mcvvalDesvStdLPs[vioGrup] > 0)
                    {
                        if (mivblnGenerarBitacora)
                        {
                            mivstrBitacora.AppendLine(" (mcvvalDesvStdLPs[vioGrup]= " + mcvvalDesvStdLPs[vioGrup].ToString());
                            mivstrBitacora.AppendLine(" ...FIN ivvalDesvioStdLP");
                        }
                        return mcvvalDesvStdLPs[vioGrup];
                    }
                    else
                    {
                        if (mivblnGenerarBitacora)
                        {
                            mivstrBitacora.AppendLine(" (mcvvalDesvStdLPs[vioGrup] not found ");
                            mivstrBitacora.AppendLine(" ...FIN ivvalDesvioStdLP");
                        }
                        return null;
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Entrega el DesvioStdCP general, teniendo en cuenta los SGs Activos.
        /// </summary>
        public double? ivvalDesvioStdCPGeneral
        {
            get
            {
                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... ivvalDesvioStdCPGeneral");

                double valS = 0;
                int valN = 0;

                foreach (GrafContDataGrup vioDataGrup in mioEjeX.aoDataGrupDiscretos)
                {
                    if (mcvvalDesvStds.ContainsKey(vioDataGrup))
                    {
                        valS += mcvvalDesvStds[vioDataGrup] * mcvnumSGActivos[vioDataGrup];
                        valN += mcvnumSGActivos[vioDataGrup];
                        if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... livvalS+=" + mcvvalDesvStds[vioDataGrup].ToString() + " *  " + mcvnumSGActivos[vioDataGrup].ToString());
                    }
                }

                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... livvalS=" + valS.ToString() + " livnumN=" + valN.ToString());
                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... FIN ivvalDesvioStdCPGeneral");
                if (valN > 1)
                    return valS / valN;
                else
                    return null;
            }
        }


        /// <summary>
        /// Entrega el DesvioStdLP general, teniendo en cuenta los SGs Activos.
        /// </summary>
        public double? ivvalDesvioStdLPGeneral
        {
            // Same weighting over the ivvalDesvioStdLP results. The count lookup needs an
            // mcvnumSGActivos entry for every group with a non-null value, and such entries exist
            // only for groups cached by a Phase I ReCalcular.
            get
            {
                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... ivvalDesvioStdLPGeneral");

                double valS = 0;
                int valN = 0;
                double? vlDesv;

                foreach (GrafContDataGrup vioDataGrup in mioEjeX.aoDataGrupDiscretos)
                {
                    vlDesv = this.ivvalDesvioStdLP(vioDataGrup);
                    if (vlDesv != null)
                    {
                        valS += (double)vlDesv * mcvnumSGActivos[vioDataGrup];
                        valN += mcvnumSGActivos[vioDataGrup];
                        if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... livvalS+=" + ((double)vlDesv).ToString() + " *  " + mcvnumSGActivos[vioDataGrup].ToString());
                    }
                }

                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... livvalS=" + valS.ToString() + " livnumN=" + valN.ToString());
                if (mivblnGenerarBitacora) mivstrBitacora.AppendLine(" .... FIN ivvalDesvioStdLPGeneral");
                if (valN > 1)
                    return valS / valN;
                else
                    return null;
            }
        }

        #endregion

        #region Implementación de interfaz

        /// <summary>
        /// Draws the chart into a temporary EMF file and returns its path. A WinForms form supplies
        /// the screen device context for the metafile reference. The chart is arranged into a
        /// rectangle of the given size with zero margins. The axes, if shown, and every shape then
        /// render into the metafile graphics. Disposing the graphics and the metafile ends the
        /// recording before the borrowed device context is released.
        /// </summary>
        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
        {
            string ruta = TmpFileMgr.GetTmpFile() + ".emf";

            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
            System.Drawing.Graphics fakeGraphics = frm.CreateGraphics();
            System.Drawing.Imaging.Metafile winMetaFile = new System.Drawing.Imaging.Metafile(ruta, fakeGraphics.GetHdc());
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(winMetaFile);
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.TextContrast = 1;
            ((ICyladorChartData)this).Arrange(new Rect(0, 0, vivvalWidth, vivvalHeight), 0, 0, 0, 0);
            if (mioGrafContPref.ivblnMostrarEjeX)
                mioEjeX.Render(graphics);
            if (mioGrafContPref.ivblnMostrarEjeY)
                mioEjeY.Render(graphics);
            foreach (CyladorShape drShape in mcoDrShapes)
                drShape.Render(graphics);

            graphics.Dispose();
            winMetaFile.Dispose();
            fakeGraphics.ReleaseHdc();
            fakeGraphics.Dispose();

            return ruta;
        }

        /// <summary>
        /// Same drawing sequence onto a caller's canvas. Every call arranges the chart again, so
        /// the shapes follow vioRect.
        /// </summary>
        public void Render(ICanvas vioCanvas, Rect vioRect)
        {
            ((ICyladorChartData)this).Arrange(vioRect, 0, 0, 0, 0);
            if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape drShape in mcoDrShapes)
                drShape.Render(vioCanvas);
        }

        #endregion    
    }
}
