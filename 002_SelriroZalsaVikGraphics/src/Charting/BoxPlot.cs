/*
 * Draws one box-and-whisker plot of a data set as a WPF element, and can draw the same shapes to
 * GDI+ Graphics, an ICanvas or an XmlWriter. The constructor stores preferences, style, axis and
 * data, then Recalcular derives the hinges, median, whisker ends and outliers from the UniSet.
 * During WPF layout, MeasureOverride calls Medir to size the plot's own axis, and ArrangeOverride
 * goes through ICyladorChartData.Arrange to CrearShape. CrearShape lays out the axis strip, maps
 * data values to pixels with the axis scale, and rebuilds the shape list. OnRender and the other
 * Render overloads then draw the axis, when shown, and every stored shape. A host that shares its
 * axis can instead call CorregirExtremos and Arrange directly with its own axis spacing.
 */
namespace Selriro.ZalsaVik.Graphics.Charting
{
    using System;
    using System.Xml;
    using System.Linq;
    using System.ComponentModel;
    using System.Collections.Generic;

    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Media.Animation;

    using Siberix.Report;

    using Selriro.ZalsaVik.Graphics.Shapes;
    using Selriro.MileVex.UiBrDc.Stat;
    using Selriro.MileVex.UiBrDc.Stat.UniV;
    using Selriro.ZalsaVik.Wpf;

    /// <summary>
    /// Keeps computed statistics, the last arranged rectangle and the built shapes in fields.
    /// Recalcular must run before CrearShape, and CrearShape before any Render call, or the shape
    /// list is stale or empty.
    /// </summary>
    public class BoxPlot : FrameworkElement, IBoxPlotStyle, IBoxPlotPref, ICyladorDV, ICyladorChartData, INotifyPropertyChanged
    {
        /// <summary>
        /// Pixel space the owned axis needs across its own direction, then past its right and left
        /// ends. mioEje.Medir fills these three fields through ref parameters, and CrearShape reads
        /// them.
        /// </summary>
        private double mivvalPxEspacioEjeXTransversal = 0.0;
        private double mivvalPxEspacioEjeXDerecha = 0.0;
        private double mivvalPxEspacioEjeXIzquierda = 0.0;

        private EjeContinuo mioEje;
        private UniSet mioUniSet;
        /// <summary>
        /// Drawable shapes for the current layout. CrearShape clears and refills this list on every
        /// arrange, and the Render overloads only walk it.
        /// </summary>
        private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        
        private BoxPlotPref mioBoxPlotPref = null;
        private BoxPlotStyle mioBoxPlotStyle = null;

        /// <summary>
        /// Values beyond the 1.5 × IQR fences. Recalcular fills it by scanning in from both ends of
        /// the sorted data.
        /// </summary>
        private List<double> mcvvalDtOutliers = new List<double>();
        private double mivvalDtLHinge;
        private double mivvalDtUHinge;
        private double mivvalMediana;
        /// <summary>
        /// Whisker end points in data units: the smallest and largest values that are not outliers,
        /// or the hinge itself when no value lies between the fence and that hinge.
        /// </summary>
        private double mivvalDtIniLinea;
        private double mivvalDtFinLinea;
        /// <summary>
        /// True until the first CrearShape finishes, so the box grows in with an animation only
        /// once. Later arranges build a static rectangle.
        /// </summary>
        private bool mivblnPrimeraPasada = true;
        /// <summary>
        /// Rectangle from the last Arrange. The hit-test methods use it, and before any arrange it
        /// holds the default zero rectangle.
        /// </summary>
        private Rect mioRectRender;

        #region [PropertyChanged]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notificador de los eventos PropertyChanged, usado principalmente por los
        /// Bindings de WPF
        /// </summary>
        /// <param name="propertyName">Nombre de la propiedad que cambió.</param>
        private void OnPropertyChanged(string propertyName)
        {
            // The handler is read and tested directly, so subscribing or unsubscribing on another
            // thread between the test and the call is not guarded.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region [BoxPlot Constructor]
        public BoxPlot(UniSet vioUniSet)
            : this(vioUniSet, null, null, null)
        {
        }

        /// <summary>
        /// Wraps a raw array in a UniSet with the array length as its count and empty labels. The
        /// array's order does not matter because Recalcular uses the sorted values.
        /// </summary>
        public BoxPlot(double[] vavval)
            : this(new UniSet(vavval, null, null, vavval.Length, "", ""))
        {
        }

        public BoxPlot(UniSet vioUniSet, EjeContinuo vioEje, BoxPlotPref vioBoxPlotPref, BoxPlotStyle vioBoxPlotStyle)
        {
            // Null preferences or style fall back to new default instances, so later code never
            // needs to null-check mioBoxPlotPref or mioBoxPlotStyle.
            mioBoxPlotPref = vioBoxPlotPref;
            if (vioBoxPlotPref == null)
            {
                mioBoxPlotPref = new BoxPlotPref(true);
            }

            mioBoxPlotStyle = vioBoxPlotStyle;
            if (vioBoxPlotStyle == null)
            {
                mioBoxPlotStyle = new BoxPlotStyle(true);
            }

            // Without an axis, the plot creates one, orients it from the horizontal preference and
            // adds it as its own visual child. Medir and CrearShape treat only this owned axis as
            // theirs to measure and lay out, through IsDescendantOf. With an external axis, the
            // axis is shared and is not drawn here, so its owner draws it.
            if (vioEje == null)
            {
                mioEje = new EjeContinuo(null, null);
                if (mioBoxPlotPref.ivblnHorizontal)
                {
                    mioEje.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                }
                else
                {
                    mioEje.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                }

                mioBoxPlotPref.ivblnMostrarEje = true;
                AddVisualChild(mioEje);
            }
            else
            {
                mioEje = vioEje;
                mioBoxPlotPref.ivblnMostrarEje = false;
            }

            // Statistics are computed at once, so a freshly built plot already has hinges and
            // whiskers before any layout pass.
            mioUniSet = vioUniSet;
            Recalcular();
        }
        #endregion

        #region [Metodos BoxPlot]
        /// <summary>
        /// Builds the five-number summary used for drawing. With Q1 = 3 and Q3 = 7, the IQR is 4
        /// and the fences are -3 and 13. For sorted data 1…8, 100, the forward scan stops at 1: 1
        /// is not below -3 and not below 3, so it is not an outlier and becomes the lower whisker
        /// end. The backward scan records 100 as an outlier (100 &gt; 13) and stops at 8, which
        /// becomes the upper end.
        /// </summary>
        public void Recalcular()
        {
            // A new list replaces the old one, so a repeated call never accumulates outliers from
            // earlier data.
            mcvvalDtOutliers = new List<double>();
            mivvalDtLHinge = mioUniSet.ivvalQ1;
            mivvalDtUHinge = mioUniSet.ivvalQ3;
            mivvalMediana = mioUniSet.ivvalMediana;

            double hAboveBelow = mivvalDtUHinge - mivvalDtLHinge;
            double ivvalOutlierLow = mivvalDtLHinge - 1.5 * hAboveBelow;
            double ivvalOutlierHigh = mivvalDtUHinge + 1.5 * hAboveBelow;

            double[] DtOrd = mioUniSet.avvalXOrdenadas;
            // Walks upward from the smallest value. Values under the low fence are outliers and
            // the loop continues, and the first value at or above the fence ends the scan. That
            // value becomes the whisker end when it is below the lower hinge; otherwise the
            // whisker collapses onto the hinge.
            for (int i = 0; i < mioUniSet.ivnumDatos; i++)
            {
                if (DtOrd[i] < ivvalOutlierLow)
                {
                    mcvvalDtOutliers.Add(DtOrd[i]);
                    continue;
                }
                else if (DtOrd[i] < mivvalDtLHinge)
                {
                    mivvalDtIniLinea = DtOrd[i];
                    break;
                }
                else
                {
                    mivvalDtIniLinea = mivvalDtLHinge;
                    break;
                }
            }

            // Mirror of the previous scan, walking down from the largest value. Outliers above the
            // high fence are appended after any low outliers, so the list is not sorted as a
            // whole.
            for (int i = mioUniSet.ivnumDatos - 1; i >= 0; i--)
            {
                if (DtOrd[i] > ivvalOutlierHigh)
                {
                    mcvvalDtOutliers.Add(DtOrd[i]);
                    continue;
                }
                else if (DtOrd[i] > mivvalDtUHinge)
                {
                    mivvalDtFinLinea = DtOrd[i];
                    break;
                }
                else
                {
                    mivvalDtFinLinea = mivvalDtUHinge;
                    break;
                }
            }
        }

        /// <summary>
        /// Only the owned axis is measured here. A shared axis is measured by its owner, and then
        /// the three spacing fields keep their previous values.
        /// </summary>
        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            if (mioEje.IsDescendantOf(this))
            {
                // Starts from an empty range (+∞, -∞) so CorregirExtremos can widen it to the
                // data's minimum and maximum.
                double ivvalEscA = double.PositiveInfinity;
                double ivvalEscB = double.NegativeInfinity;
                ((ICyladorChartData)this).CorregirExtremos(eCoordenadaCartesiana.X, ref ivvalEscA, ref ivvalEscB);
                
                // A bound that was never widened is replaced, so the axis always gets a finite
                // range, 0 to 1 at worst.
                if(ivvalEscA == double.PositiveInfinity)
                    ivvalEscA = 0;

                if(ivvalEscB == double.NegativeInfinity)
                    ivvalEscB = 1;

                mioEje.Medir(ivblnMostrarEje, 
                             ivvalEscA, 
                             ivvalEscB, 
                             mioUniSet.ioTrfDatos, 
                             ref mivvalPxEspacioEjeXTransversal, 
                             ref mivvalPxEspacioEjeXDerecha, 
                             ref mivvalPxEspacioEjeXIzquierda);
            }
        }

        /// <summary>
        /// All four Render overloads use the same order: the axis first when it is shown, then the
        /// shapes in list order. Whiskers and median marks are added after the box, so they paint
        /// over its interior.
        /// </summary>
        public void Render(System.Drawing.Graphics vioG)
        {
            if (ivblnMostrarEje)
                mioEje.Render(vioG);

            foreach (CyladorShape Shape in mcoDrShapes)
                Shape.Render(vioG);
        }

        public void Render(ICanvas vioCanvas)
        {
            if (ivblnMostrarEje)
                mioEje.Render(vioCanvas);
            
            foreach (CyladorShape Shape in mcoDrShapes)
                Shape.Render(vioCanvas);
        }

        public void Render(XmlWriter vioXml)
        {
            if (ivblnMostrarEje)
                mioEje.Render(vioXml);
            
            foreach (CyladorShape Shape in mcoDrShapes)
                Shape.Render(vioXml);
        }

        public void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            if (ivblnMostrarEje)
                mioEje.Render(drawingContext);
            
            foreach (CyladorShape Shape in mcoDrShapes)
                Shape.Render(drawingContext);
        }
        #endregion  

        #region [PropertyStyle]
        public string ivcodSchema
        {
            get
            {
                return mioBoxPlotStyle.ivcodSchema;
            }
        }

        /// <summary>
        /// Changing the color schema is the only style change here that invalidates layout, which
        /// rebuilds the shapes with the new pens and brushes. The other style setters below only
        /// raise PropertyChanged.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioBoxPlotStyle.AsignarSchema(vioColorSchema);
            OnPropertyChanged("ivcodSchema");
            this.InvalidateArrange();
            this.InvalidateMeasure();
        }

        public Color ioClrInterior
        {
            get
            {
                return mioBoxPlotStyle.ioClrInterior;
            }
            set
            {
                mioBoxPlotStyle.ioClrInterior = value;
                OnPropertyChanged("ioClrInterior");
            }
        }

        public Color ioClrBorde
        {
            get
            {
                return mioBoxPlotStyle.ioClrBorde;
            }
            set
            {
                mioBoxPlotStyle.ioClrBorde = value;
                OnPropertyChanged("ioClrBorde");
            }
        }

        public double ivvalRadioRect
        {
            get
            {
                return mioBoxPlotStyle.ivvalRadioRect;
            }
            set
            {
                mioBoxPlotStyle.ivvalRadioRect = value;
                OnPropertyChanged("ivvalRadioRect");
            }
        }
        
        public double ivvalRadioOutliers
        {
            get
            {
                return mioBoxPlotStyle.ivvalRadioOutliers;
            }
            set
            {
                mioBoxPlotStyle.ivvalRadioOutliers = value;
                OnPropertyChanged("ivvalRadioOutliers");
            }
        }

        public double ivvalAnchoBorde
        {
            get
            {
                return mioBoxPlotStyle.ivvalAnchoBorde;
            }
            set
            {
                mioBoxPlotStyle.ivvalAnchoBorde = value;
                OnPropertyChanged("ivvalAnchoBorde");
            }
        }

        public double ivvalAnchoTotal
        {
            get
            {
                return mioBoxPlotStyle.ivvalAnchoTotal;
            }
            set
            {
                mioBoxPlotStyle.ivvalAnchoTotal = value;
                OnPropertyChanged("ivvalAnchoTotal");
            }
        }

        public string ivstrFontFamily
        {
            get
            {
                return mioBoxPlotStyle.ivstrFontFamily;
            }
            set
            {
                mioBoxPlotStyle.ivstrFontFamily = value;
                OnPropertyChanged("ivstrFontFamily");
            }
        }

        public double ivvalFontSizeLabel
        {
            get
            {
                return mioBoxPlotStyle.ivvalFontSizeLabel;
            }
            set
            {
                mioBoxPlotStyle.ivvalFontSizeLabel = value;
                OnPropertyChanged("ivvalFontSizeLabel");
            }
        }
        #endregion

        #region [PropertyPref]
        public EjeContinuo ioEje
        {
            get
            {
                return mioEje;
            }
        }

        public UniSet ioUniSet
        {
            get
            {
                return mioUniSet;
            }
            // Setting new data recomputes the statistics but does not invalidate layout. The
            // shapes reflect the new data only after the next arrange.
            internal set
            {
                mioUniSet = value;
                this.Recalcular();
            }
        }

        public bool ivblnMostrarEje
        {
            get
            {
                return mioBoxPlotPref.ivblnMostrarEje;
            }
            set
            {
                mioBoxPlotPref.ivblnMostrarEje = value;
                OnPropertyChanged("ivblnMostrarEje");
            }
        }

        public bool ivblnHorizontal
        {
            get
            {
                return mioBoxPlotPref.ivblnHorizontal;
            }
            set
            {
                // An unchanged value returns early, so no invalidation or notification fires. A
                // real change re-orients the axis to bottom or left, then invalidates measure, so
                // measure and arrange rerun and CrearShape rebuilds the shapes.
                if (mioBoxPlotPref.ivblnHorizontal == value)
                    return;

                mioBoxPlotPref.ivblnHorizontal = value;

                if (value)
                {
                    mioEje.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                }
                else
                {
                    mioEje.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                }

                this.InvalidateMeasure();
                this.InvalidateVisual();
                OnPropertyChanged("ivblnHorizontal");
            }
        }
        #endregion

        #region [WindowsForm y WPF Rendering Support]
        /// <summary>
        /// Redefine el metodo Measure de <see cref="System.Windows.FrameworkElement"/>, que mide
        /// el espacio que requiere el eje del boxplot.
        /// </summary>
        /// <param name="availableSize">Tamaño disponible, entregado al metodo base.</param>
        protected override Size MeasureOverride(Size availableSize)
        {
            // These locals only satisfy Medir's ref parameters. The spacing that matters is
            // written into the mivvalPxEspacio fields.
            double mivvalPxALaDerecha = 0;
            double mivvalPxALaIzquierda = 0;
            Medir(ref mivvalPxALaDerecha, ref mivvalPxALaIzquierda);

            return (base.MeasureOverride(availableSize));
        }

        /// <summary>
        /// Redefine el metodo Arrange de <see cref="System.Windows.FrameworkElement"/>, que crea los shapes para
        /// el BoxPlot. Éste método es ejecutado durante la primera 
        /// pasada del Layout.
        /// </summary>
        /// <param name="finalSize">Tamaño final asignado por el layout.</param>
        /// <returns>Retorna el tamaño final del layout del objeto.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // With no data there is nothing to place, so arrange stops before CrearShape and the
            // shape list stays as it was.
            if (mioUniSet.ivnumDatos == 0)
                return (finalSize);

            ((ICyladorChartData)this).Arrange(
                                                    new Rect(finalSize), 0, 0,
                                                    0, 0);
            return (base.ArrangeOverride(finalSize));
        }

        /// <summary>
        /// Redefine el método OnRender de <see cref="System.Windows.FrameworkElement"/>, que es el que
        /// dibuja el BoxPlot en pantalla.
        /// </summary>
        /// <param name="drawingContext">Contexto default de dibujo utilizado por WPF, de tipo DrawingContext.</param>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(drawingContext);
        }

        void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            switch (vieCoordenada)
            {
                case eCoordenadaCartesiana.X:
                    // Only the X coordinate, meaning the value axis, is widened, to the data's
                    // extremes. For Y the range is left untouched because the box has no extent in
                    // that direction.
                    if (mioUniSet.ivvalMaxSoloDatos > rivvalDtFin)
                        rivvalDtFin = mioUniSet.ivvalMaxSoloDatos;

                    if (mioUniSet.ivvalMinSoloDatos < rivvalDtIni)
                        rivvalDtIni = mioUniSet.ivvalMinSoloDatos;
                    break;

                case eCoordenadaCartesiana.Y:
                    break;
            }
        }

        void ICyladorChartData.Arrange(Rect vioRect,
                                        double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha,
                                        double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            // The rectangle is stored before shapes are built, so hit tests match the latest
            // layout even if shape creation fails partway.
            mioRectRender = vioRect;
            CrearShape(vioRect,
                       vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha,
                       vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
        }
        #endregion

        #region [Protected Methods]
        /// <summary>
        /// Este metodo creará los shapes para el boxplot
        /// </summary>
        /// <param name="vioRect">Rectángulo de renderizado del shape.</param>
        /// <param name="vivvalEspacioEjeYIzquierda">
        /// Espacio consumido por el eje y en el borde izquierdo de la pantalla.
        /// </param>
        /// <param name="vivvalEspacioEjeYDerecha">
        /// Espacio consumido por el eje y en el borde derecho de la pantalla.
        /// </param>
        /// <param name="vivvalEspacioEjeXInferior">
        /// Espacio consumido por el eje x en el borde inferior de la pantalla.
        /// </param>
        /// <param name="vivvalEspacioEjeXSuperior">
        /// Espacio consumido por el eje x en el borde superior de la pantalla.
        /// </param>
        private void CrearShape(Rect vioRect,
                                         double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha,
                                         double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            // Shapes are rebuilt from scratch on every call, so the list never mixes two layouts.
            mcoDrShapes.Clear();

            Rect rect2;
            bool ivblnTieneEje = mioEje.IsDescendantOf(this);
            bool isHorizontal = mioEje.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior ||
                                mioEje.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior;

            double ivvalRectIni = 0;
            double ivvalRectFin = 0;
            double ivvalRectEje = 0;
            // The axis strip is placed along the edge named by its orientation. Its thickness is
            // the larger of the host's space on that edge and the axis's own measured need. Its
            // start and end insets take the larger of the host's and the axis's values as well.
            if (ivblnTieneEje)
            {
                if (isHorizontal)
                {
                    ivvalRectIni = System.Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeXIzquierda);
                    ivvalRectFin = System.Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeXDerecha);

                    if (mioEje.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
                    {
                        ivvalRectEje = System.Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal);

                        // A strip thicker than the distance to the top is cut to start at 0. For
                        // example, with Bottom = 30 and a strip of 40, the strip becomes 30 high,
                        // starting at y = 0.
                        if (vioRect.Bottom - ivvalRectEje < 0)
                        {
                            ivvalRectEje = vioRect.Bottom;
                        }

                        rect2 = new Rect(vioRect.Left, vioRect.Bottom - ivvalRectEje,
                                         vioRect.Width, ivvalRectEje);

                        mioEje.Arrange(ivblnTieneEje, rect2, ivvalRectIni, ivvalRectFin);
                    }
                    else
                    {
                        ivvalRectEje = System.Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal);
                        rect2 = new Rect(vioRect.Left, vioRect.Top, vioRect.Width, ivvalRectEje);

                        mioEje.Arrange(ivblnTieneEje, rect2, ivvalRectIni, ivvalRectFin);
                    }
                }
                else
                {
                    ivvalRectIni = System.Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXIzquierda);
                    ivvalRectFin = System.Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXDerecha);

                    if (mioEje.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                    {
                        ivvalRectEje = System.Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeXTransversal);

                        rect2 = new Rect(vioRect.Left, vioRect.Top, ivvalRectEje, vioRect.Height);
                        mioEje.Arrange(ivblnTieneEje, rect2, ivvalRectIni, ivvalRectFin);
                    }
                    else
                    {
                        ivvalRectEje = System.Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeXTransversal);

                        rect2 = new Rect(vioRect.Right - ivvalRectEje, vioRect.Top,
                                         ivvalRectEje, vioRect.Height);

                        mioEje.Arrange(ivblnTieneEje, rect2, ivvalRectIni, ivvalRectFin);
                    }
                }
            }

            // Linear scale from the axis, read after the axis arrange calls above: pixel = EscA +
            // EscB × value. With EscA = 10 and EscB = 2, a hinge at 3 maps to 16.
            double ivvalEscA = mioEje.ivvalEscA;
            double ivvalEscB = mioEje.ivvalEscB;

            Pen newPen = null;
            DrLine newLine = null;
            DrRectangle newRect = null;

            double ivvalCentroDeBoxPlot;
            double ivvalPos1;
            double ivvalPos2;

            RectAnimation anim = null;

            newPen = mioBoxPlotStyle.ioPenBorde;

            // The shift takes the rendering tier from the high word of RenderCapability.Tier, and
            // that tier decides whether the first box is animated.
            bool blnSuportaAnimacion = ((RenderCapability.Tier >> 16) >= 0);

            // The box centre sits midway across the band left once the axis strip is taken from
            // the axis side and the host's space from the other side. For example, with Top = 0,
            // Bottom = 200, a bottom axis strip of 40 and no top space, the centre is 0.5 × (160 +
            // 0) = 80.
            if (isHorizontal)
            {
                if (ivblnMostrarEje)
                {
                    double yInicial = vioRect.Top;

                    if (mioEje.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
                        yInicial += ivvalRectEje;
                    else
                        yInicial += vivvalEspacioEjeXSuperior;


                    double yFinal = vioRect.Bottom;
                    if (mioEje.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
                        yFinal -= ivvalRectEje;
                    else
                        yFinal -= vivvalEspacioEjeXInferior;

                    ivvalCentroDeBoxPlot = 0.5 * (yFinal + yInicial);
                }
                else
                {
                    ivvalCentroDeBoxPlot = 0.5 * ((vioRect.Bottom - vivvalEspacioEjeXInferior) +
                                                  (vioRect.Top + vivvalEspacioEjeXSuperior));
                }
            }
            else
            {
                if (ivblnMostrarEje)
                {
                    double xInicial = vioRect.Left;
                    if (mioEje.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                        xInicial += ivvalRectEje;
                    else
                        xInicial += vivvalEspacioEjeYIzquierda;

                    double xFinal = vioRect.Right;
                    if (mioEje.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho)
                        xFinal -= ivvalRectEje;
                    else
                        xFinal -= vivvalEspacioEjeYDerecha;

                    ivvalCentroDeBoxPlot = 0.5 * (xFinal + xInicial);
                }
                else
                {
                    ivvalCentroDeBoxPlot = 0.5 * ((vioRect.Left + vivvalEspacioEjeYIzquierda) +
                                                  (vioRect.Right - vivvalEspacioEjeYDerecha));
                }
            }

            // Both hinges are mapped to pixels along the value axis. With a negative EscB, as on
            // vertical axes where screen y grows downward, Pos2 can come out smaller than Pos1.
            ivvalPos1 = ivvalEscA + ivvalEscB * mivvalDtLHinge;
            ivvalPos2 = ivvalEscA + ivvalEscB * mivvalDtUHinge;
            double ivvalAncho = ivvalAnchoTotal;

            if (ivvalCentroDeBoxPlot < 0)
                ivvalCentroDeBoxPlot = 0;
            
            // Swapped so the box length is not negative, since a WPF Rect rejects negative width
            // or height.
            if ((ivvalPos2 - ivvalPos1) < 0)
            {
                double temp = ivvalPos2;
                ivvalPos2 = ivvalPos1;
                ivvalPos1 = temp;
            }

            // The box is narrowed so its near edge does not go past 0. For example, a centre of 8
            // with a total width of 20 gives a width of 16, starting at 0. The whisker caps and
            // median mark below still use the unclamped ivvalAnchoTotal.
            if ((ivvalCentroDeBoxPlot - ivvalAncho / 2.0) < 0)
            {
                ivvalAncho = 2.0 * ivvalCentroDeBoxPlot;
            }

            Rect lrec;
            if (isHorizontal)
            {
                lrec = new Rect(ivvalPos1, ivvalCentroDeBoxPlot - ivvalAncho / 2.0, (ivvalPos2 - ivvalPos1), ivvalAncho);
            }
            else
            {
                lrec = new Rect(ivvalCentroDeBoxPlot - ivvalAncho / 2.0, ivvalPos1, ivvalAncho, (ivvalPos2 - ivvalPos1));
            }

            // On the first pass, DrRectangle gets a one-second RectAnimation toward the full box
            // plus a zero-size start rectangle at the median's position. Later passes build it
            // without animation.
            if (this.mivblnPrimeraPasada && blnSuportaAnimacion)
            {
                Rect recEsp;
                if (isHorizontal)
                {
                    recEsp = new Rect(ivvalEscA + ivvalEscB * this.mivvalMediana,
                        ivvalCentroDeBoxPlot - ivvalAncho / 2.0, 0, 0);
                }
                else
                {
                    recEsp = new Rect(ivvalCentroDeBoxPlot - ivvalAncho / 2.0,
                        ivvalEscA + ivvalEscB * this.mivvalMediana, 0, 0);
                }

                anim = new RectAnimation(lrec, new Duration(TimeSpan.FromSeconds(1)));
                newRect = new DrRectangle(lrec, newPen, mioBoxPlotStyle.ioBrushInterior, anim, recEsp);
            }
            else
            {
                newRect = new DrRectangle(lrec, newPen, mioBoxPlotStyle.ioBrushInterior);
            }
            newRect.ivvalRadious = ivvalRadioRect;
            mcoDrShapes.Add(newRect);

            // Each outlier is a circle of radius ivvalRadioOutliers on the centre line at its
            // mapped position, using the same border pen and interior brush as the box.
            foreach (double o in mcvvalDtOutliers)
            {
                DrEllipse dcOutlier;
                if (isHorizontal)
                {
                    dcOutlier = new DrEllipse(new Point(ivvalEscA + ivvalEscB * o, ivvalCentroDeBoxPlot),
                                                        ivvalRadioOutliers, ivvalRadioOutliers, newPen, mioBoxPlotStyle.ioBrushInterior);
                }
                else
                {
                    dcOutlier = new DrEllipse(new Point(ivvalCentroDeBoxPlot, ivvalEscA + ivvalEscB * o),
                                                        ivvalRadioOutliers, ivvalRadioOutliers, newPen, mioBoxPlotStyle.ioBrushInterior);
                }

                mcoDrShapes.Add(dcOutlier);
            }

            // Five lines are added: the lower whisker from its end to the lower hinge, a cap at
            // that end, the upper whisker from the upper hinge to its end, a cap there, and the
            // median mark across the full width. The vertical branch below draws the same lines
            // with x and y swapped.
            if (isHorizontal)
            {
                newLine = new DrLine(new Point(ivvalEscA + ivvalEscB * mivvalDtIniLinea, ivvalCentroDeBoxPlot),
                                     new Point(ivvalEscA + ivvalEscB * mivvalDtLHinge, ivvalCentroDeBoxPlot), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir las MARCAS inicial y final del N° 1.
                newLine = new DrLine(new Point(ivvalEscA + ivvalEscB * mivvalDtIniLinea,
                                               ivvalCentroDeBoxPlot - ivvalAnchoTotal / 2.0),
                                     new Point(ivvalEscA + ivvalEscB * mivvalDtIniLinea,
                                               ivvalCentroDeBoxPlot + ivvalAnchoTotal / 2.0), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir la segunda parte de la línea desde uHinge hasta maxDatoNoOutliers
                newLine = new DrLine(new Point(ivvalEscA + ivvalEscB * mivvalDtUHinge, ivvalCentroDeBoxPlot),
                                     new Point(ivvalEscA + ivvalEscB * mivvalDtFinLinea, ivvalCentroDeBoxPlot), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir las MARCAS inicial y final del N° 2.
                newLine = new DrLine(new Point(ivvalEscA + ivvalEscB * mivvalDtFinLinea,
                                               ivvalCentroDeBoxPlot - ivvalAnchoTotal / 2.0),
                                     new Point(ivvalEscA + ivvalEscB * mivvalDtFinLinea,
                                               ivvalCentroDeBoxPlot + ivvalAnchoTotal / 2.0), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir la MARCA de la mqMedina
                newLine = new DrLine(new Point(ivvalEscA + ivvalEscB * mivvalMediana,
                                               ivvalCentroDeBoxPlot - ivvalAnchoTotal / 2.0),
                                     new Point(ivvalEscA + ivvalEscB * mivvalMediana,
                                               ivvalCentroDeBoxPlot + ivvalAnchoTotal / 2.0), newPen);
                mcoDrShapes.Add(newLine);
            }
            else
            {
                newLine = new DrLine(new Point(ivvalCentroDeBoxPlot, ivvalEscA + ivvalEscB * mivvalDtIniLinea),
                                     new Point(ivvalCentroDeBoxPlot, ivvalEscA + ivvalEscB * mivvalDtLHinge), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir las MARCAS inicial y final del N° 1.
                newLine = new DrLine(new Point(ivvalCentroDeBoxPlot - ivvalAnchoTotal / 2.0,
                                               ivvalEscA + ivvalEscB * mivvalDtIniLinea),
                                     new Point(ivvalCentroDeBoxPlot + ivvalAnchoTotal / 2.0,
                                               ivvalEscA + ivvalEscB * mivvalDtIniLinea), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir la segunda parte de la línea desde uHinge hasta maxDatoNoOutliers
                newLine = new DrLine(new Point(ivvalCentroDeBoxPlot, ivvalEscA + ivvalEscB * mivvalDtUHinge),
                                     new Point(ivvalCentroDeBoxPlot, ivvalEscA + ivvalEscB * mivvalDtFinLinea), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir las MARCAS inicial y final del N° 2.
                newLine = new DrLine(new Point(ivvalCentroDeBoxPlot - ivvalAnchoTotal / 2.0,
                                               ivvalEscA + ivvalEscB * mivvalDtFinLinea),
                                     new Point(ivvalCentroDeBoxPlot + ivvalAnchoTotal / 2.0,
                                               ivvalEscA + ivvalEscB * mivvalDtFinLinea), newPen);
                mcoDrShapes.Add(newLine);

                // Escribir la MARCA de la mqMedina
                newLine = new DrLine(new Point(ivvalCentroDeBoxPlot - ivvalAnchoTotal / 2.0,
                                               ivvalEscA + ivvalEscB * mivvalMediana),
                                     new Point(ivvalCentroDeBoxPlot + ivvalAnchoTotal / 2.0,
                                               ivvalEscA + ivvalEscB * mivvalMediana), newPen);
                mcoDrShapes.Add(newLine);
            }

            // Cleared only after the whole shape list is built, so every later arrange builds a
            // static box.
            mivblnPrimeraPasada = false;
        }
        #endregion

        #region [Propiedades de Optimización]
        /// <summary>
        /// Pertenece
        /// </summary>
        public bool RectPerteneciente(Rect vioRect)
        {
            // Intersection test against the rectangle from the last Arrange, not against the drawn
            // box, so any overlap with the plot's area counts.
            return mioRectRender.IntersectsWith(vioRect);
        }


        public bool PointPerteneciente(Point vioPoint)
        {
            // True when the point lies in the last arranged rectangle, including empty margin
            // around the box.
            return mioRectRender.Contains(vioPoint);
        }

        // A box plot has no selectable points.
        public bool Seleccionar(Rect vioRect)
        {
            return false;
        }

        /// <summary>
        /// Nothing to reset, because Seleccionar never selects anything.
        /// </summary>
        public void ResetSel() { }
        #endregion
    } 
}
