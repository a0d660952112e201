/*
 * Combines a histogram, dot plot, probability plot and optional box plot for one data set (or a
 * merge of several) into a single drawable block sharing one X axis. The constructor and the
 * preference setters call CrearOEliminarPlots, which creates or drops the data charts to match the
 * flags stored in the preference object and keeps them in mcoCharts. Callers drive layout through
 * Medir, CorregirExtremos and Arrange before calling one of the Render overloads. Arrange builds
 * the title shapes and splits the rectangle into bands, and Render draws the title, then the box
 * plot, then the charts. Nearly every public property reads and writes the shared preference or
 * style object, pushes the value down to whichever child plots exist, raises PropertyChanged and
 * asks the parent element to redraw.
 */
using Selriro.ZalsaVik.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Xml;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.ZalsaVik.Graphics.Shapes;
using System.Globalization;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.MileVex.UiBrDc;
using Siberix.Report;
using TextAlignment = System.Windows.TextAlignment;


namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>
    /// Acts as a single chart toward its container while delegating data work to its child plots.
    /// Every public flag and style value is stored in mioHistoEnsamblePref or mioHistoEnsambleStyle
    /// rather than in its own fields.
    /// </summary>
    public class HistoEnsamble : DrawingVisual, IHistoEnsamblePref, IHistoEnsambleStyle, ICyladorDV, ICyladorChartData, INotifyPropertyChanged {
        /// <summary>
        /// Shared X axis passed to every child plot the ensemble creates, so all of them map values
        /// to the same horizontal scale.
        /// </summary>
        EjeContinuo mioEjeX;
        /// <summary>
        /// UniSet the child plots draw. With one source it is the first entry of mcoUniSets; with
        /// several it is the merged result built by AddUniSet or RemoveUniSet; it is null once
        /// every source has been removed.
        /// </summary>
        UniSet mioUniSet;

        /// <summary>
        /// Data charts (Histo, DotPlot, ProbPlot) currently shown. Arrange divides the free height
        /// by its count, and selection and axis correction iterate it. The box plot is kept outside
        /// this list.
        /// </summary>
        List<ICyladorDV> mcoCharts = null;
        /// <summary>
        /// Title frame and title text built by CrearShape on each Arrange. Render draws them before
        /// any chart.
        /// </summary>
        List<CyladorShape> mcoDrShapes = new List<CyladorShape>();

        /// <summary>
        /// Source sets in the order they were added. The first one gives the base for the merged
        /// mioUniSet and the first bracket of the combined title.
        /// </summary>
        List<UniSet> mcoUniSets = new List<UniSet>();

        /// <summary>
        /// Last rectangle handed to Arrange. It is used for the hit tests in RectPerteneciente and
        /// PointPerteneciente.
        /// </summary>
        Rect mioRectRender;

        HistoEnsamblePref mioHistoEnsamblePref = null;
        HistoEnsambleStyle mioHistoEnsambleStyle = null;

        /// <summary>
        /// Each child plot is null while its flags are off. CrearOEliminarPlots creates and removes
        /// Histo, DotPlot and ProbPlot, while Arrange creates BoxPlot lazily.
        /// </summary>
        Histo mioHisto = null;
        BoxPlot mioBoxPlot = null;
        DotPlot mioDotPlot = null;
        ProbPlot mioProbPlot = null;

        /// <summary>
        /// Null preference or style arguments are replaced by fresh default objects, so the getters
        /// used below never read through a null.
        /// </summary>
        public HistoEnsamble(UniSet vioUniSet, EjeContinuo vioEjeX, HistoEnsamblePref vioHistoEnsamblePref, HistoEnsambleStyle vioHistoEnsambleStyle) {
            // Must come first: the property getters read later in this constructor
            // (ivblnUtilizarEspeCVDePrueba, ioTrfDatos, ieTipoDistribucion, ieTipoTestDeNormalidad
            // and the plot flags) all read from this preference object.
            mioHistoEnsamblePref = vioHistoEnsamblePref ?? new HistoEnsamblePref(true);
            mioHistoEnsambleStyle = vioHistoEnsambleStyle ?? new HistoEnsambleStyle(true);
            mioUniSet = vioUniSet;
            mcoUniSets.Add(mioUniSet);
            mioEjeX = vioEjeX;

            // The list has to exist before CrearOEliminarPlots runs at the end of the constructor,
            // because that method adds the new plots to it.
            mcoCharts = new List<ICyladorDV>();
            if (mioHistoEnsamblePref.ioEspeCVDePrueba != null) {
                mioUniSet.AsignarEspeCVDePrueba(mioHistoEnsamblePref.ioEspeCVDePrueba);
            }

            // Copies the preference flag onto the data set directly instead of through the
            // property setter, which would also raise events and touch the parent during
            // construction.
            if (ivblnUtilizarEspeCVDePrueba) {
                mioUniSet.ivblnUtilizarEspeCVDePrueba = true;
            }
            // No transform is applied when the preference's type is SinTransformacion.
            if (ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion) {
                mioUniSet.AplicarTrf(ioTrfDatos);
            }
            // Syncs the distribution type and normality test from the preference into the data
            // set, assigning only where the two differ.
            if (ieTipoDistribucion != mioUniSet.ieTipoDistribucion) mioUniSet.ieTipoDistribucion = ieTipoDistribucion;
            if (ieTipoTestDeNormalidad != mioUniSet.ieTipoTestDeNormalidad) mioUniSet.ieTipoTestDeNormalidad = ieTipoTestDeNormalidad;
            // Runs last, so the child plots are built on the data set after any test specification
            // and transform have been applied.
            CrearOEliminarPlots();
        }

        /// <summary>
        /// Exposes the live list, not a copy, so callers see plots appear and disappear as the
        /// flags change.
        /// </summary>
        public List<ICyladorDV> coCharts {
            get {
                return mcoCharts;
            }
        }

        #region UniSet
        public UniSet ioUniSet {
            get {
                return mioUniSet;
            }
        }

        public Histo ioHisto {
            get {
                return mioHisto;
            }
        }
        #endregion


        /// <summary>
        /// The title comes from the preference, so a merged ensemble shows its combined "[A]-[B]"
        /// name here.
        /// </summary>
        public override string ToString() {
            return ivstrTitulo;
        }

        /// <summary>
        /// Adds a data source and rebuilds the merged set and title. Example: starting from one set
        /// "A" and adding "B" gives mioUniSet = Clone(A) with B's info added and the title
        /// "[A]-[B]". Adding "C" merges C into that same merged object and gives "[A]-[B]-[C]".
        /// </summary>
        internal void AddUniSet(UniSet vioUniSet) {
            if (mcoUniSets.Count == 0) {
                mcoUniSets.Add(vioUniSet);
                mioUniSet = vioUniSet;
                // Goes through the property setter, so an ensemble that RemoveUniSet hid becomes
                // visible again and the parent redraws.
                ivblnVisible = true;
                mioHistoEnsamblePref.ivstrTitulo = mioUniSet.ivnomDataGrup;
            } else if (mcoUniSets.Count == 1) {
                // Merges into the object returned by ObjectCopier.Clone, so mcoUniSets[0] itself
                // is never the object passed to AddInfoDeUniSet.
                mioUniSet = ObjectCopier.Clone(mcoUniSets[0]);
                mioUniSet.AddInfoDeUniSet(vioUniSet);
                mcoUniSets.Add(vioUniSet);
                mioHistoEnsamblePref.ivstrTitulo = $"[{mioHistoEnsamblePref.ivstrTitulo}]-[{vioUniSet.ivnomDataGrup}]";
            } else {
                // From the third source on, mioUniSet is already the merged set, so each new set
                // is added to it directly.
                mioUniSet.AddInfoDeUniSet(vioUniSet);
                mcoUniSets.Add(vioUniSet);
                mioHistoEnsamblePref.ivstrTitulo += $"-[{vioUniSet.ivnomDataGrup}]";
            }

            // Existing child plots are pointed at the new merged set. Plots that are not currently
            // created pick it up from mioUniSet when they are built.
            if (mioHisto != null) mioHisto.ioUniSet = mioUniSet;
            if (mioDotPlot != null) mioDotPlot.ioUniSet = mioUniSet;
            if (mioProbPlot != null) mioProbPlot.ioUniSet = mioUniSet;
            if (mioBoxPlot != null) mioBoxPlot.ioUniSet = mioUniSet;
            OnPropertyChanged("ivstrTitulo");
            OnPropertyChanged("ioUniSet");
        }


        /// <summary>
        /// Removes a source and rebuilds the merged set from the remaining sources instead of
        /// trying to undo earlier merges. Removing a set that is not in the list still rebuilds
        /// from whatever remains.
        /// </summary>
        internal void RemoveUniSet(UniSet vioUniSet) {
            mcoUniSets.Remove(vioUniSet);
            if (mcoUniSets.Count == 0) {
                // With no sources left the ensemble hides itself. The Render, Arrange, Medir and
                // Seleccionar guards then skip all work because mioUniSet is null.
                mioUniSet = null;
                ivblnVisible = false;
            } else if (mcoUniSets.Count == 1) {
                // A single remaining source is used as is, with no clone or merge, and its group
                // name becomes the plain title without brackets.
                mioUniSet = mcoUniSets[0];
                mioHistoEnsamblePref.ivstrTitulo = mioUniSet.ivnomDataGrup;
            } else {
                // Two or more sources: clone the first and merge the rest in order, producing the
                // same "[A]-[B]-..." title that AddUniSet would produce.
                mioUniSet = ObjectCopier.Clone(mcoUniSets[0]);
                mioHistoEnsamblePref.ivstrTitulo = $"[{mioUniSet.ivnomDataGrup}]";
                for (int i = 1; i < mcoUniSets.Count; i++) {
                    mioUniSet.AddInfoDeUniSet(mcoUniSets[i]);
                    mioHistoEnsamblePref.ivstrTitulo += $"-[{mcoUniSets[i].ivnomDataGrup}]";
                }
            }
            // Child plots keep their previous set when nothing is left. The null mioUniSet alone
            // stops them from being used.
            if (mioUniSet != null) {
                if (mioHisto != null) mioHisto.ioUniSet = mioUniSet;
                if (mioDotPlot != null) mioDotPlot.ioUniSet = mioUniSet;
                if (mioProbPlot != null) mioProbPlot.ioUniSet = mioUniSet;
                if (mioBoxPlot != null) mioBoxPlot.ioUniSet = mioUniSet;
            }

            OnPropertyChanged("ivstrTitulo");
            OnPropertyChanged("ioUniSet");
        }

        /// <summary>
        /// Lets each data chart widen the shared left and right margin accumulators in turn, so the
        /// container can reserve room for the largest need. The box plot takes no part in this
        /// step.
        /// </summary>
        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda) {
            if (mioUniSet == null) return;
            if (mioHisto != null) mioHisto.Medir(ref rivvalPxALaDerecha, ref rivvalPxALaIzquierda);
            if (mioDotPlot != null) mioDotPlot.Medir(ref rivvalPxALaDerecha, ref rivvalPxALaIzquierda);
            if (mioProbPlot != null) mioProbPlot.Medir(ref rivvalPxALaDerecha, ref rivvalPxALaIzquierda);
        }

        #region ICyladorChart
        /// <summary>
        /// All four Render overloads follow the same order: title shapes, then box plot, then the
        /// data charts in list order. Nothing is drawn while no data set is attached.
        /// </summary>
        void ICyladorDV.Render(System.Drawing.Graphics vioG) {
            if (mioUniSet == null) return;
            foreach (CyladorShape vio in mcoDrShapes) vio.Render(vioG);
            if (mioBoxPlot != null) mioBoxPlot.Render(vioG);
            foreach (ICyladorDV vio in mcoCharts) vio.Render(vioG);
        }

        void ICyladorDV.Render(DrawingContext vioCtx) {
            if (mioUniSet == null) return;
            foreach (CyladorShape vio in mcoDrShapes) vio.Render(vioCtx);
            if (mioBoxPlot != null) mioBoxPlot.Render(vioCtx);
            foreach (ICyladorDV vio in mcoCharts) vio.Render(vioCtx);
        }

        void ICyladorDV.Render(ICanvas vioCanvas) {
            if (mioUniSet == null) return;
            foreach (CyladorShape vio in mcoDrShapes) vio.Render(vioCanvas);
            if (mioBoxPlot != null) mioBoxPlot.Render(vioCanvas);
            foreach (ICyladorDV vio in mcoCharts) vio.Render(vioCanvas);
        }

        void ICyladorDV.Render(XmlWriter vioXml) {
            if (mioUniSet == null) return;
            foreach (CyladorShape vio in mcoDrShapes) vio.Render(vioXml);
            if (mioBoxPlot != null) mioBoxPlot.Render(vioXml);
            foreach (ICyladorDV vio in mcoCharts) vio.Render(vioXml);
        }


        /// <summary>
        /// Clears the selection on each data chart. The box plot is not included.
        /// </summary>
        public void ResetSel() {
            foreach (ICyladorChartData vio in mcoCharts) {
                vio.ResetSel();
            }
        }

        /// <summary>
        /// Any existing selection is cleared first, then only the first chart whose last-arranged
        /// area intersects the rectangle handles the selection, and its result is returned. Returns
        /// false with no data set or when no chart is hit.
        /// </summary>
        public bool Seleccionar(Rect vioRect) {
            if (mioUniSet == null) return false;
            if (mioUniSet.cvnumIdxSel.Count > 0) ResetSel();
            foreach (ICyladorChartData vio in mcoCharts) {
                if (vio.RectPerteneciente(vioRect)) {
                    return vio.Seleccionar(vioRect);
                }
            }

            return false;
        }

        //Calcula un ajuste del extremo del eje considerando la variable
        void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin) {
            // Each data chart, then the box plot, adjusts the same pair of axis limits in turn, so
            // later plots see the range the earlier ones already adjusted.
            if (mioUniSet == null) return;
            foreach (ICyladorChartData vio in mcoCharts) vio.CorregirExtremos(vieCoordenada, ref rivvalDtIni, ref rivvalDtFin);
            if (mioBoxPlot != null) ((ICyladorChartData)mioBoxPlot).CorregirExtremos(vieCoordenada, ref rivvalDtIni, ref rivvalDtFin);

        }

        /// <summary>
        /// Lays the ensemble out top to bottom: title band, optional box plot band, then equal
        /// bands for each data chart. Example: height 400 with a title band of 30 leaves 370. A box
        /// plot with ivvalAnchoTotal 20 takes 30 of that, leaving 340, so two data charts get 170
        /// each.
        /// </summary>
        void ICyladorChartData.Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha,
            double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior) {

            // Stored before the early returns, so the hit tests use the current area even while
            // the ensemble is hidden or empty.
            mioRectRender = vioRect;
            if (mioUniSet == null) return;
            if (!mioHistoEnsamblePref.ivblnVisible) return;

            // Rebuilds the title shapes and reports the height they take so the charts start below
            // them. The height is 0 when the title is off or too narrow.
            CrearShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha,
            vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior, out double altoTitulo);

            double wxHChart = vioRect.Height - altoTitulo;
            double wxTop = vioRect.Top + altoTitulo;

            if (mioHistoEnsamblePref.ivblnMostrarBoxPlot) {
                // Created lazily here with the current data set. The ivblnMostrarBoxPlot setter
                // clears this field so the next Arrange builds it again.
                if (mioBoxPlot == null) {
                    mioBoxPlot = new BoxPlot(mioUniSet, mioEjeX, null, null);
                }

                Rect vioRectBoxPlot;
                // With data charts present the box plot sits right under the title. With none, it
                // is shifted so it lies roughly in the vertical middle of the free space.
                if (mcoCharts.Count > 0) vioRectBoxPlot = new Rect(vioRect.Left, wxTop, vioRect.Width, mioBoxPlot.ivvalAnchoTotal + 10);
                else vioRectBoxPlot = new Rect(vioRect.Left, wxTop + wxHChart / 2 - mioBoxPlot.ivvalAnchoTotal, vioRect.Width, mioBoxPlot.ivvalAnchoTotal + 10);

                ((ICyladorChartData)mioBoxPlot).Arrange(vioRectBoxPlot,
                    vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha, vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);

                // The box plot band (its width plus 10 px padding) is taken off the top so the
                // data charts do not overlap it.
                wxHChart -= mioBoxPlot.ivvalAnchoTotal + 10;
                wxTop += mioBoxPlot.ivvalAnchoTotal + 10;

            }
            // Clamped so a tiny rectangle cannot give the charts a negative height.
            wxHChart = Math.Max(wxHChart, 0d);
            if (mcoCharts.Count > 0) {
                // Equal split of the remaining height. The bands are always stacked Histo,
                // DotPlot, ProbPlot regardless of the order the plots sit in mcoCharts.
                double wxHDataChart = wxHChart / mcoCharts.Count;
                if (mioHisto != null) {
                    Rect rectHist = new Rect(vioRect.Left, wxTop, vioRect.Width, wxHDataChart);
                    ((ICyladorChartData)mioHisto).Arrange(rectHist,
                        vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha,
                        vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
                    wxTop += wxHDataChart;
                }
                if (mioDotPlot != null) {
                    Rect rectDotPlot = new Rect(vioRect.Left, wxTop, vioRect.Width, wxHDataChart);
                    ((ICyladorChartData)mioDotPlot).Arrange(rectDotPlot,
                    vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha,
                    vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
                    wxTop += wxHDataChart;
                }
                if (mioProbPlot != null) {
                    Rect rectPP = new Rect(vioRect.Left, wxTop, vioRect.Width, wxHDataChart);
                    ((ICyladorChartData)mioProbPlot).Arrange(rectPP,
                        vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha,
                        vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
                    wxTop += wxHDataChart;
                }
            }
        }

        /// <summary>
        /// Rebuilds the rounded title frame and centred text for the given rectangle and outputs
        /// the vertical space they use. The list is cleared first, so turning the title off also
        /// removes the old shapes.
        /// </summary>
        void CrearShape(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha,
            double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior, out double rivvalPxAltoTitulo) {
            mcoDrShapes.Clear();
            rivvalPxAltoTitulo = 0;
            if (mioHistoEnsamblePref.ivblnMostrarTitulo) {
                // Below 7 px of width the 3 px insets on each side leave no room, so no title is
                // drawn and the reported height stays 0.
                if (vioRect.Width < 7) return;
                // Font size is capped at a tenth of the rectangle height. Example: style size 12
                // in a 100 px high area gives 10. If the height is 0, the cap gives 0, which the
                // next line raises to 1.
                var ivvalFontSize = mioHistoEnsambleStyle.ivvalFontSize > vioRect.Height / 10 ?
                    vioRect.Height / 10
                    : mioHistoEnsambleStyle.ivvalFontSize; ;
                if (ivvalFontSize == 0) ivvalFontSize = 1;
                FormattedText formattedText = new FormattedText(ivstrTitulo,
                        CultureInfo.InvariantCulture,
                        System.Windows.FlowDirection.LeftToRight,
                        mioHistoEnsambleStyle.ioTypeFace,
                        ivvalFontSize,
                        mioHistoEnsambleStyle.ioBrush);
                formattedText.TextAlignment = TextAlignment.Center;
                // Frame is inset 3 px from the area and is 8 px taller than the text, with the
                // text placed 4 px below its top. Example: text height 16 gives a 24 px frame and
                // a reported height of 30 after adding 6.
                Rect rectTitulo = new Rect(vioRect.Left + 3, vioRect.Top + 3, vioRect.Width - 6, formattedText.Height + 8);
                DrRectangle rectTitle = new DrRectangle(rectTitulo, mioHistoEnsambleStyle.ioPen, null);
                rectTitle.ivvalRadious = 5;
                DrText text = new DrText(formattedText, new Point(rectTitulo.Left + rectTitulo.Width / 2, rectTitulo.Top + 4), mioHistoEnsambleStyle.ioTypeFace, ivvalFontSize, mioHistoEnsambleStyle.ioBrush);

                mcoDrShapes.Add(rectTitle);
                mcoDrShapes.Add(text);

                rivvalPxAltoTitulo = rectTitulo.Height + 6;
            }
        }


        #endregion

        /// <summary>
        /// Makes the set of data charts match the preference flags. It creates plots that are now
        /// wanted and removes those no longer wanted, and leaves existing plots (with their state)
        /// untouched. Plots created together enter mcoCharts as Histo, DotPlot, ProbPlot, and a
        /// plot turned on later is appended at the end.
        /// </summary>
        private void CrearOEliminarPlots() {
            // The histogram exists if any one of its four display flags is on. It is removed only
            // when all four are off.
            if ((mioHistoEnsamblePref.ivblnMostrarHistoClases || mioHistoEnsamblePref.ivblnMostrarGaussCP 
                        || mioHistoEnsamblePref.ivblnMostrarGauss || mioHistoEnsamblePref.ivblnMostrarPoligonoFrecuencia) 
                        && mioHisto == null) {
                // A new histogram copies every current flag from the preference, so it matches the
                // ensemble's settings from the start.
                mioHisto = new Histo(mioUniSet, mioEjeX, null, null, null);
                mioHisto.ivblnMostrarHistoClases = ivblnMostrarHistoClases;
                mioHisto.ivblnMostrarPoligonoFrecuencia = ivblnMostrarPoligonoFrecuencia;
                mioHisto.ivblnMostrarGauss = ivblnMostrarGauss;
                mioHisto.ivblnMostrarGaussCP = ivblnMostrarGaussCP;
                mioHisto.ivblnMostrarEspe = ivblnMostrarEspe;
                mioHisto.ivblnMostrarMedianaQ1Q3 = ivblnMostrarMedianaQ1Q3;
                mioHisto.ivblnMostrarXm2Sigma = ivblnMostrarXm2Sigma;
                mioHisto.ivblnMostrarXm3Sigma = ivblnMostrarXm3Sigma;
                mcoCharts.Add(mioHisto);
            }


            if (mioHistoEnsamblePref.ivblnMostrarDotPlot && mioDotPlot == null) {
                var dotPlotPref = new DotPlotPref(true);
                // Specification labels are switched off on the dot plot and probability plot.
                dotPlotPref.ivblnMostrarLabelsEspe = false;
                mioDotPlot = new DotPlot(mioUniSet, mioEjeX, dotPlotPref, null);

                mioDotPlot.ivblnMostrarEspe = ivblnMostrarEspe;
                mioDotPlot.ivblnMostrarMedianaQ1Q3 = ivblnMostrarMedianaQ1Q3;
                mioDotPlot.ivblnMostrarXm2Sigma = ivblnMostrarXm2Sigma;
                mioDotPlot.ivblnMostrarXm3Sigma = ivblnMostrarXm3Sigma;
                mcoCharts.Add(mioDotPlot);
            }


            if (mioHistoEnsamblePref.ivblnMostrarProbPlot && mioProbPlot == null) {
                var probPref = new ProbPlotPref(true);
                probPref.ivblnMostrarLabelsEspe = false;
                // The regression line preference is copied into the probability plot preference
                // before the plot is built.
                probPref.ivblnMostrarLineaRegresion = ivblnMostrarLineaRegresion;
                mioProbPlot = new ProbPlot(mioUniSet, mioEjeX, null, probPref, null);
                mioProbPlot.ivblnMostrarEspe = ivblnMostrarEspe;
                mioProbPlot.ivblnMostrarMedianaQ1Q3 = ivblnMostrarMedianaQ1Q3;
                mioProbPlot.ivblnMostrarXm2Sigma = ivblnMostrarXm2Sigma;
                mioProbPlot.ivblnMostrarXm3Sigma = ivblnMostrarXm3Sigma;
                mcoCharts.Add(mioProbPlot);
            }

            // Removals run after creations. A single call therefore both adds newly enabled plots
            // and drops disabled ones, and the next Arrange reflows the bands.
            if (!(mioHistoEnsamblePref.ivblnMostrarHistoClases || mioHistoEnsamblePref.ivblnMostrarGaussCP
                        || mioHistoEnsamblePref.ivblnMostrarGauss || mioHistoEnsamblePref.ivblnMostrarPoligonoFrecuencia) 
                        && mioHisto != null) {
                mcoCharts.Remove(mioHisto);
                mioHisto = null;
            }

            if (!mioHistoEnsamblePref.ivblnMostrarDotPlot && mioDotPlot != null) {
                mcoCharts.Remove(mioDotPlot);
                mioDotPlot = null;
            }

            if (!mioHistoEnsamblePref.ivblnMostrarProbPlot && mioProbPlot != null) {
                mcoCharts.Remove(mioProbPlot);
                mioProbPlot = null;
            }
            
        }

        #region "ICyladorChartData"

        /// <summary>
        /// Uses the rectangle from the last Arrange, so before any Arrange the ensemble uses the
        /// default Rect value.
        /// </summary>
        public bool RectPerteneciente(Rect vioRect) {
            return mioRectRender.IntersectsWith(vioRect);
        }

        public bool PointPerteneciente(Point vioPoint) {
            return mioRectRender.Contains(vioPoint);
        }

        #endregion

        #region "IHistoEnsamblePref"
        public string ivstrTitulo {
            get {
                return mioHistoEnsamblePref.ivstrTitulo;
            }

            set {
                mioHistoEnsamblePref.ivstrTitulo = value;
                OnPropertyChanged("ivstrTitulo");
                // The parent, when present, is asked to repaint, because the title height feeds
                // into the layout in Arrange.
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnVisible {
            get {
                return mioHistoEnsamblePref.ivblnVisible;
            }

            set {
                mioHistoEnsamblePref.ivblnVisible = value;
                OnPropertyChanged("ivblnVisible");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnMostrarHistoClases {
            get {
                // The four histogram flag setters all follow the same steps: store the flag,
                // create or drop the histogram, then push the value to it. If the histogram was
                // just dropped, the field is null and the push is skipped.
                return mioHistoEnsamblePref.ivblnMostrarHistoClases;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarHistoClases = value;
                CrearOEliminarPlots();
                if (mioHisto != null) mioHisto.ivblnMostrarHistoClases = value;

                OnPropertyChanged("ivblnMostrarHistoClases");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnMostrarBoxPlot {
            get {
                return mioHistoEnsamblePref.ivblnMostrarBoxPlot;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarBoxPlot = value;
                // Drops the current box plot whether the flag goes on or off. Arrange builds a new
                // one with the current data set when the flag is on.
                mioBoxPlot = null;
                OnPropertyChanged("ivblnMostrarBoxPlot");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnMostrarDotPlot {
            get {
                return mioHistoEnsamblePref.ivblnMostrarDotPlot;
            }

            set {
                // Returns early when the value is unchanged, so no plot churn, events or re-layout
                // happen. The histogram flags have no such guard.
                if (mioHistoEnsamblePref.ivblnMostrarDotPlot == value) return;
                mioHistoEnsamblePref.ivblnMostrarDotPlot = value;
                CrearOEliminarPlots();

                OnPropertyChanged("ivblnMostrarDotPlot");
                // InvalidateMeasure as well as InvalidateVisual, because adding or removing a
                // chart changes the margins Medir reports.
                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
            }
        }


        public bool ivblnMostrarProbPlot {
            get {
                return mioHistoEnsamblePref.ivblnMostrarProbPlot;
            }

            set {
                if (mioHistoEnsamblePref.ivblnMostrarProbPlot == value) return;
                mioHistoEnsamblePref.ivblnMostrarProbPlot = value;
                CrearOEliminarPlots();

                OnPropertyChanged("ivblnMostrarProbPlot");
                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
            }
        }




        public bool ivblnMostrarTitulo {
            get {
                return mioHistoEnsamblePref.ivblnMostrarTitulo;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarTitulo = value;

                OnPropertyChanged("ivblnMostrarTitulo");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }



        public bool ivblnMostrarEspe {
            get {
                return mioHistoEnsamblePref.ivblnMostrarEspe;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarEspe = value;
                // On the histogram the specification labels follow the same flag as the
                // specification lines. The dot and probability plots get only the line flag.
                if (mioHisto != null) {
                    mioHisto.ivblnMostrarLabelsEspe = value;
                    mioHisto.ivblnMostrarEspe = value;
                }
                if (mioDotPlot != null) mioDotPlot.ivblnMostrarEspe = value;
                if (mioProbPlot != null) mioProbPlot.ivblnMostrarEspe = value;


                OnPropertyChanged("ivblnMostrarEspe");
                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
            }
        }

        public bool ivblnMostrarXm3Sigma {
            get {
                return mioHistoEnsamblePref.ivblnMostrarXm3Sigma;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarXm3Sigma = value;
                if (mioHisto != null) {
                    mioHisto.ivblnMostrarXm3Sigma = value;
                    mioHisto.ivblnMostrarLabelsXm3Sigma = value;
                }
                if (mioDotPlot != null) mioDotPlot.ivblnMostrarXm3Sigma = value;
                if (mioProbPlot != null) mioProbPlot.ivblnMostrarXm3Sigma = value;


                OnPropertyChanged("ivblnMostrarXm3Sigma");
                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
            }
        }

        public bool ivblnMostrarXm2Sigma {
            get {
                return mioHistoEnsamblePref.ivblnMostrarXm2Sigma;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarXm2Sigma = value;

                if (mioHisto != null) {
                    mioHisto.ivblnMostrarLabelsXm2Sigma = value;
                    mioHisto.ivblnMostrarXm2Sigma = value;
                }
                if (mioDotPlot != null) mioDotPlot.ivblnMostrarXm2Sigma = value;
                if (mioProbPlot != null) mioProbPlot.ivblnMostrarXm2Sigma = value;


                OnPropertyChanged("ivblnMostrarXm2Sigma");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }


        public bool ivblnMostrarGauss {
            get {
                return mioHistoEnsamblePref.ivblnMostrarGauss;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarGauss = value;
                CrearOEliminarPlots();
                if (mioHisto != null) mioHisto.ivblnMostrarGauss = value;

                OnPropertyChanged("ivblnMostrarGauss");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnMostrarGaussCP {
            get {
                return mioHistoEnsamblePref.ivblnMostrarGaussCP;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarGaussCP = value;
                CrearOEliminarPlots();
                if (mioHisto != null) mioHisto.ivblnMostrarGaussCP = value;

                OnPropertyChanged("ivblnMostrarGaussCP");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnMostrarPoligonoFrecuencia {
            get {
                return mioHistoEnsamblePref.ivblnMostrarPoligonoFrecuencia;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarPoligonoFrecuencia = value;
                CrearOEliminarPlots();

                if (mioHisto != null) mioHisto.ivblnMostrarPoligonoFrecuencia = value;

                OnPropertyChanged("ivblnMostrarPoligonoFrecuencia");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnMostrarLineaRegresion {
            get {
                return mioHistoEnsamblePref.ivblnMostrarLineaRegresion;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarLineaRegresion = value;
                // CrearOEliminarPlots is called even though this flag does not decide which plots
                // exist. The flag reaches an existing probability plot through the next line, and
                // a newly built one through its preference.
                CrearOEliminarPlots();
                if (mioProbPlot != null) mioProbPlot.ivblnMostrarLineaRegresion = value;

                OnPropertyChanged("ivblnMostrarLineaRegresion");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public bool ivblnMostrarMedianaQ1Q3 {
            get {
                return mioHistoEnsamblePref.ivblnMostrarMedianaQ1Q3;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarMedianaQ1Q3 = value;
                if (mioHisto != null) {
                    mioHisto.ivblnMostrarLabelsMedianaQ1Q3 = value;
                    mioHisto.ivblnMostrarMedianaQ1Q3 = value;
                }
                if (mioDotPlot != null) mioDotPlot.ivblnMostrarMedianaQ1Q3 = value;
                if (mioProbPlot != null) mioProbPlot.ivblnMostrarMedianaQ1Q3 = value;

                OnPropertyChanged("ivblnMostrarMedianaQ1Q3");
                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
            }
        }

        public bool ivblnUtilizarEspeCVDePrueba {
            get {
                return mioHistoEnsamblePref.ivblnUtilizarEspeCVDePrueba;
            }

            set {
                mioHistoEnsamblePref.ivblnUtilizarEspeCVDePrueba = value;
                // Stored in the preference even while no data set is attached. The constructor and
                // a later ioEspeCVDePrueba assignment read it back from there.
                if (mioUniSet != null) mioUniSet.ivblnUtilizarEspeCVDePrueba = value;

                OnPropertyChanged("ivblnUtilizarEspeCVDePrueba");
                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }

            }
        }

        public EspeCV ioEspeCVDePrueba {
            get {
                return mioHistoEnsamblePref.ioEspeCVDePrueba;
            }

            set {
                mioHistoEnsamblePref.ioEspeCVDePrueba = value;
                // The test specification is stored in the preference and then handed to the
                // current data set, if there is one.
                if (mioUniSet != null) mioUniSet.AsignarEspeCVDePrueba(mioHistoEnsamblePref.ioEspeCVDePrueba);

                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
                OnPropertyChanged("ioEspeCVDePrueba");
            }
        }

        public bool ivblnMostrarEscalaEjeY {
            get {
                return mioHistoEnsamblePref.ivblnMostrarEscalaEjeY;
            }

            set {
                mioHistoEnsamblePref.ivblnMostrarEscalaEjeY = value;
                // This flag controls the Y-axis grid lines of each existing plot. Only the dot
                // plot's axis is null-checked here.
                if (mioHisto != null) mioHisto.ioEjeY.ivblnGridLineas = value;
                if (mioDotPlot != null) {
                    if (mioDotPlot.ioEjeY != null) mioDotPlot.ioEjeY.ivblnGridLineas = value;
                }

                if (mioProbPlot != null) mioProbPlot.ioEjeY.ivblnGridLineas = value;

                OnPropertyChanged("ivblnMostrarEscalaEjeY");
                if (Parent != null) (Parent as FrameworkElement).InvalidateVisual();
            }
        }

        public eTipoDistribucion ieTipoDistribucion {
            get {
                return mioHistoEnsamblePref.ieTipoDistribucion;
            }

            set {
                mioHistoEnsamblePref.ieTipoDistribucion = value;
                OnPropertyChanged("ieTipoDistribucion");
                // Stored in the preference first and then pushed to the data set when one is
                // attached. No redraw is requested.
                if (mioUniSet != null) mioUniSet.ieTipoDistribucion = value;
            }
        }

        public TrfDatos ioTrfDatos {
            get {
                return mioHistoEnsamblePref.ioTrfDatos;
            }

            set {
                mioHistoEnsamblePref.ioTrfDatos = value;

                OnPropertyChanged("ioTrfDatos");

                // Applies the new transform to the data set and then refreshes the plots derived
                // from it. The histogram's ivnroClases is reassigned to itself so its value goes
                // through that setter again, and the box plot is recalculated.
                if (mioUniSet != null) mioUniSet.AplicarTrf(value);
                if (mioHisto != null) mioHisto.ivnroClases = mioHisto.ivnroClases;
                if (mioBoxPlot != null) mioBoxPlot.Recalcular();

                if (Parent != null) {
                    (Parent as FrameworkElement).InvalidateMeasure();
                    (Parent as FrameworkElement).InvalidateVisual();
                }
            }
        }

        public eTipoTestDeNormalidad ieTipoTestDeNormalidad {
            get {
                return mioHistoEnsamblePref.ieTipoTestDeNormalidad;
            }

            set {
                mioHistoEnsamblePref.ieTipoTestDeNormalidad = value;
                OnPropertyChanged("ieTipoTestDeNormalidad");
                if (mioUniSet != null) mioUniSet.ieTipoTestDeNormalidad = value;
            }
        }
        #endregion

        #region IHistoEnsambleStyle
        public string ivcodSchema {
            get {
                return mioHistoEnsambleStyle.ivcodSchema;
            }
        }

        /// <summary>
        /// Applies the colour scheme to the ensemble style and to each existing child plot, the box
        /// plot included. Plots created later are not given this scheme.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema) {
            mioHistoEnsambleStyle.AsignarSchema(vioColorSchema);
            
            if (mioHisto != null) mioHisto.AsignarSchema(vioColorSchema);
            if (mioDotPlot != null) mioDotPlot.AsignarSchema(vioColorSchema);
            if (mioProbPlot != null) mioProbPlot.AsignarSchema(vioColorSchema);
            if (mioBoxPlot != null) mioBoxPlot.AsignarSchema(vioColorSchema);

            OnPropertyChanged("ivcodSchema");
        }

        public Color ioClrFont {
            get {
                return mioHistoEnsambleStyle.ioClrFont;
            }

            set {
                mioHistoEnsambleStyle.ioClrFont = value;
                OnPropertyChanged("ioClrFont");
            }
        }

        public double ivvalFontSize {
            get {
                return mioHistoEnsambleStyle.ivvalFontSize;
            }

            set {
                // Values below 1 are ignored, so the stored size stays at least 1 when set through
                // this property. CrearShape still guards against a 0 size because it also applies
                // its own height cap.
                if (value < 1) return;
                mioHistoEnsambleStyle.ivvalFontSize = value;
                OnPropertyChanged("ivvalFontSize");
            }
        }

        public string ivstrFontFamily {
            get {
                return mioHistoEnsambleStyle.ivstrFontFamily;
            }

            set {
                mioHistoEnsambleStyle.ivstrFontFamily = value;
                OnPropertyChanged("ivstrFontFamily");
            }
        }

        public FontWeight ieFontWeight {
            get {
                return mioHistoEnsambleStyle.ieFontWeight;
            }

            set {
                mioHistoEnsambleStyle.ieFontWeight = value;
                OnPropertyChanged("ieFontWeight");
            }
        }

        public FontStyle ieFontStyle {
            get {
                return mioHistoEnsambleStyle.ieFontStyle;
            }

            set {
                mioHistoEnsambleStyle.ieFontStyle = value;
                OnPropertyChanged("ieFontStyle");
            }
        }

        #endregion
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached.
        /// </summary>
        void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
