/*
 * Draws a normal (Gauss) curve for a process with mean mivvalXm and deviation mivvalSigma. The
 * curve is scaled so its peak reaches ivnumModa, and it can carry specification lines (LIE, VN,
 * LSE), their labels, grid lines and a red/green fill under the curve. The element owns or borrows
 * two EjeContinuo axes. Medir measures their thickness and data ranges, then the Arrange path
 * (CrearShape) places the axis bands and rebuilds the mcoDrShapes list of lines and text boxes.
 * Every Render overload only replays that list plus the X axis, so Arrange must run first: WPF
 * does this through MeasureOverride and ArrangeOverride, while the canvas, XML and EMF exports
 * call Arrange themselves with an explicit rectangle.
 */
using TextAlignment = System.Windows.TextAlignment;
using Stat = Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.Graphics;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBrDc;
using Siberix.Report;
using System.Xml;

using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;


namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Implementacion de Gauss vectorial: cliente WPF y CyladorCanvas
    /// </summary>
    public class Gauss : FrameworkElement, IGaussStyle, IGaussPref, Selriro.ZalsaVik.Graphics.Shapes.ICyladorDV, ICyladorChartData, INotifyPropertyChanged, ICyladorChart
    {
        /// <summary>
        /// Value axis of the distribution. Axes passed in by the caller are kept as given and not
        /// added as visual children, so the IsDescendantOf(this) checks below treat them as
        /// external and skip measuring and placing them.
        /// </summary>
        private EjeContinuo mioEjeX;
        /// <summary>
        /// Frequency axis; Medir always measures it over the range 0 to ivnumModa, and when built
        /// here it gets ticks typed EnteroPositivo.
        /// </summary>
        private EjeContinuo mioEjeY;

        /// <summary>
        /// Rectangle of the last Arrange, used only by the hit tests RectPerteneciente and
        /// PointPerteneciente.
        /// </summary>
        private Rect mioRectRender;
        /// <summary>
        /// Specification limits; null means no specification lines, no labels and no range check
        /// for the red/green fill.
        /// </summary>
        private EspeCV mioEspeCV = null;

        /// <summary>
        /// Mean and standard deviation that define the curve; sigma also sets the X range (mean ± 3
        /// sigma) in CorregirExtremos.
        /// </summary>
        private double mivvalXm = 0;
        private double mivvalSigma = 1;

        /// <summary>
        /// Pixel extents reported by the Y axis in Medir: its thickness across the axis and the
        /// padding it needs at each end. CrearShape turns them into margins and band sizes.
        /// </summary>
        private double mivvalPxEspacioEjeYIzquierda = 0;
        private double mivvalPxEspacioEjeYDerecha = 0;
        private double mivvalPxEspacioEjeYTransversal = 0;

        /// <summary>
        /// Same extents for the X axis; Medir seeds them from the Y axis measures before the X axis
        /// measures itself, so they only grow from there.
        /// </summary>
        private double mivvalPxEspacioEjeXIzquierda = 0;
        private double mivvalPxEspacioEjeXDerecha = 0;
        private double mivvalPxEspacioEjeXTransversal = 0;



        /// <summary>
        /// Drawing list, rebuilt from empty on every Arrange by CrearShape and replayed by each
        /// Render overload.
        /// </summary>
        private List<Shapes.CyladorShape> mcoDrShapes = new List<Shapes.CyladorShape>();

        /// <summary>
        /// Preferences and style kept when the caller passes none to AsignarInfo.
        /// </summary>
        private GaussPref mioGaussPref = new GaussPref(true);
        private GaussStyle mioGaussStyle = new GaussStyle(true);

        private bool mivblnPrimeraPasada = true;

        private List<int> mcvnumClaseSel = new List<int>();

        /// <summary>
        /// Peak height of the curve in Y axis units, and the top of the Y axis range.
        /// </summary>
        private int mivnumModa = 0;

        /// <summary>
        /// Por defecto
        /// </summary>
        public Gauss()
        {
            // With no data, the Y axis therefore runs from 0 to 100.
            mivnumModa = 100;
            // Starts with no specification, mean 0 and sigma 1, and creates both axes internally,
            // so the element can measure before real data arrive.
            AsignarInfo(null, 0, 1, null, null, null, null);


        }

        /// <summary>
        /// Constructor principal con eje x numerico autogenerado
        /// </summary>
        /// <param name="vioEspeCV">Especificación del proceso</param>
        /// <param name="vivvalXm">X Medio del proceso</param>
        /// <param name="vivvalSigma">S del proceso</param>
        public Gauss(EspeCV vioEspeCV
                        , double vivvalXm
                        , double vivvalSigma)
            : this(vioEspeCV, vivvalXm, vivvalSigma, null, null, null, null)
        {

        }

        /// <summary>
        /// Constructor principal
        /// </summary>
        /// <param name="vioEspeCV">Especificación del proceso</param>
        /// <param name="vivvalXm">X Medio del proceso</param>
        /// <param name="vivvalSigma">S del proceso</param>
        public Gauss(EspeCV vioEspeCV
                        , double vivvalXm
                        , double vivvalSigma
                        , EjeContinuo vioEjeX
                        , EjeContinuo vioEjeY
                        , GaussPref vioGaussPref = null
                        , GaussStyle vioGaussStyle = null)
            : this()
        {
            // The chained parameterless constructor has already created default axes; this second
            // call detaches the internal X axis before replacing it.
            AsignarInfo(vioEspeCV, vivvalXm, vivvalSigma, vioEjeX, vioEjeY, vioGaussPref, vioGaussStyle);
        }

        /// <summary>
        /// Asigna todo lo básico
        /// </summary>
        /// <param name="vioEspeCV">Especificación del proceso</param>
        /// <param name="vivvalXm">X Medio del proceso</param>
        /// <param name="vivvalSigma">S del proceso</param>
        /// <param name="vioEjeX">Info de la construcción del eje X</param>
        /// <param name="vioEjeY">Info de la construcción del eje Y</param>
        /// <param name="vioGaussPref">Preferencias del diagrama</param>
        /// <param name="vioGaussStyle">Estilo del diagrama</param>
        public void AsignarInfo(EspeCV vioEspeCV, double vivvalXm, double vivvalSigma,
                                        EjeContinuo vioEjeX,
                                        EjeContinuo vioEjeY,
                                        GaussPref vioGaussPref,
                                        GaussStyle vioGaussStyle)
        {
            // Layout and drawing are invalidated first, so WPF remeasures, rearranges and redraws
            // with the new data.
            InvalidateMeasure();
            InvalidateArrange();
            InvalidateVisual();

            mivblnPrimeraPasada = true;
            mivvalSigma = vivvalSigma;
            mivvalXm = vivvalXm;

            // An X axis left by a previous call is detached as a visual child before it is
            // replaced.
            if (mioEjeX != null)
            {
                RemoveVisualChild(mioEjeX);
                mioEjeX = null;
            }

            // A null preference or style keeps the current one instead of resetting it.
            if (vioGaussPref != null) mioGaussPref = vioGaussPref;
            if (vioGaussStyle != null) mioGaussStyle = vioGaussStyle;

            // Without a caller axis, a new one is built on the side that matches the layout: at
            // the bottom when the chart is vertical, on the left when it is horizontal.
            if (vioEjeX == null)
            {
                mioEjeX = new EjeContinuo(null, null);
                if (mioGaussPref.ivblnOrientacionVertical)
                {
                    mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                }
                else
                {
                    mioEjeX.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                }
                AddVisualChild(mioEjeX);
            }
            else
            {
                // A caller-supplied X axis switches MostrarEjeX off. This element then neither
                // measures nor renders it, and CrearShape draws its own baseline instead.
                mioEjeX = vioEjeX;
                mioGaussPref.ivblnMostrarEjeX = false;
            }

            // The internal Y axis goes on the left in the vertical layout and at the bottom in the
            // horizontal one.
            if (vioEjeY == null)
            {
                mioEjeY = new EjeContinuo(null, null);
                if (mioGaussPref.ivblnOrientacionVertical)
                {
                    mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                }
                else
                {
                    mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                }
                mioEjeY.ieTipoDatoTick = eTipoDatoTick.EnteroPositivo;
                AddVisualChild(mioEjeY);
            }
            else
                mioEjeY = vioEjeY;

            mioEspeCV = vioEspeCV;

        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // The measurements are kept in the fields. These locals only satisfy the ref
            // parameters, and the base size is returned unchanged.
            double valPxALaDerecha = 0, valPxALaIzquierda = 0;
            Medir(ref valPxALaDerecha, ref valPxALaIzquierda);
            return base.MeasureOverride(availableSize);
        }

        /// <summary>
        /// Mide todas los ejes
        /// </summary>
        /// <param name="rivvalPxALaDerecha"></param>
        /// <param name="rivvalPxALaIzquierda"></param>
        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            // Reset before measuring so a value from an earlier pass cannot carry over; the Y axis
            // then writes its thickness and end paddings into the fields.
            mivvalPxEspacioEjeYTransversal = 0;
            // The Y axis thickness goes into the caller's left value for left or top sides and
            // into the right value otherwise. Either value is only ever raised, never lowered.
            if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo
                || mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
            {
                mioEjeY.Medir(true, 0, ivnumModa, null,
                                    ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
                if (mivvalPxEspacioEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEspacioEjeYTransversal;
            }
            else
            {
                mioEjeY.Medir(true, 0, ivnumModa, null,
                                    ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
                if (mivvalPxEspacioEjeYTransversal > rivvalPxALaDerecha) rivvalPxALaDerecha = mivvalPxEspacioEjeYTransversal;
            }

            // The X axis is measured only when it is shown and owned by this element.
            if (mioGaussPref.ivblnMostrarEjeX)
            {
                if (mioEjeX.IsDescendantOf(this))
                {
                    // Seeding the range with +∞ and −∞ lets CorregirExtremos set both ends; for
                    // example, mean 10 and sigma 2 give 4..16.
                    double dtIni = double.PositiveInfinity;
                    double dtFin = double.NegativeInfinity;
                    ((ICyladorChartData)this).CorregirExtremos(eCoordenadaCartesiana.X, ref dtIni, ref dtFin);
                    // If the start comes back untouched, it falls back to 0.
                    if (dtIni == double.PositiveInfinity) dtIni = 0;
                    if (dtFin == double.NegativeInfinity) dtIni = 1;
                    // The X axis starts from the Y axis measures so its own Medir call can grow
                    // them. Across the axis it starts from the Y axis side padding; on the Y axis
                    // side it starts from the Y axis thickness.
                    mivvalPxEspacioEjeXTransversal = mivvalPxEspacioEjeYIzquierda;
                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo
                        || mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
                    {
                        mivvalPxEspacioEjeXIzquierda = mivvalPxEspacioEjeYTransversal;
                    }
                    else
                    {
                        mivvalPxEspacioEjeXDerecha = mivvalPxEspacioEjeYTransversal;
                    }
                    // The X axis measures over the computed range and updates its thickness and
                    // both side paddings in place.
                    mioEjeX.Medir(true, dtIni, dtFin, null, ref mivvalPxEspacioEjeXTransversal, ref mivvalPxEspacioEjeXDerecha, ref mivvalPxEspacioEjeXIzquierda);
                }
            }

        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Nothing is laid out when there is no specification and sigma is zero; the size is
            // returned as given.
            if (mioEspeCV == null && mivvalSigma == 0)
                return finalSize;

            ((ICyladorChartData)this).Arrange(new Rect(finalSize),
                                     0,
                                     0,
                                     0,
                                     0);
            // The explicit Arrange above covered the whole final size with zero margins and
            // rebuilt the shapes; only the base result is returned here.
            return base.ArrangeOverride(finalSize);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // WPF drawing reuses the DrawingContext overload, so it shows whatever the last
            // ArrangeOverride built.
            Render(drawingContext);
        }


        /// <summary>
        /// Graficación sobre un contexto GDI+
        /// </summary>
        /// <param name="vioG">Contexto de graficación</param>
        public void Render(System.Drawing.Graphics vioG)
        {
            // The X axis is drawn before the shapes, so grid lines, curve and labels paint over
            // it.
            if (mioGaussPref.ivblnMostrarEjeX)
                mioEjeX.Render(vioG);

            // Shapes are drawn in the order CrearShape added them: baseline, grid lines,
            // specification lines, curve segments with their fill lines, then labels.
            foreach (Shapes.CyladorShape shape in mcoDrShapes)
                shape.Render(vioG);

        }

        /// <summary>
        /// Graficación sobre un contexto Cylador Canvas
        /// </summary>
        /// <param name="vioCanvas">Contexto de graficación</param>
        public void Render(ICanvas vioCanvas)
        {
            // Same order as the GDI+ overload: X axis when shown, then the shape list.
            if (mioGaussPref.ivblnMostrarEjeX)
                mioEjeX.Render(vioCanvas);

            foreach (CyladorShape shape in mcoDrShapes)
                shape.Render(vioCanvas);
        }

        /// <summary>
        /// Graficación sobre un contexto XML
        /// </summary>
        /// <param name="vioXml">Contexto de graficación</param>
        public void Render(XmlWriter vioXml)
        {
            // Same order again, written to the XML context.
            if (mioGaussPref.ivblnMostrarEjeX)
                mioEjeX.Render(vioXml);

            foreach (CyladorShape shape in mcoDrShapes)
                shape.Render(vioXml);
        }


        /// <summary>
        /// Graficación sobre un contexto de dibujo estándar
        /// </summary>
        /// <param name="drawingContext">Contexto de graficación</param>
        public void Render(DrawingContext drawingContext)
        {
            // Same order, drawn into the WPF context used by OnRender.
            if (mioGaussPref.ivblnMostrarEjeX)
                mioEjeX.Render(drawingContext);

            foreach (CyladorShape shape in mcoDrShapes)
                shape.Render(drawingContext);

        }

        void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            switch (vieCoordenada)
            {
                case eCoordenadaCartesiana.X:
                    {
                        // Ends are only widened, never narrowed, so the range covers mean ± 3
                        // sigma: mean 10 and sigma 2 widen a seed of 5..12 to 4..16.
                        double dif = 3 * mivvalSigma;
                        if ((mivvalXm + dif) > rivvalDtFin)
                            rivvalDtFin = mivvalXm + dif;
                        if ((mivvalXm - dif) < rivvalDtIni)
                            rivvalDtIni = mivvalXm - dif;

                        // With specifications shown, the range also covers their min and max: mean
                        // 10, sigma 2 and limits 3..18 give 3..18.
                        if (mioGaussPref.ivblnMostrarEspe
                            && mioEspeCV != null)
                        {
                            EspeCV espe = mioEspeCV;
                            rivvalDtIni = Math.Min(rivvalDtIni, espe.ivvalMin);
                            rivvalDtFin = Math.Max(rivvalDtFin, espe.ivvalMax);
                        }

                    }

                    break;
                // Any other coordinate is left as given.
                default:
                    break;
            }
        }

        void ICyladorChartData.Arrange(Rect vioRect,
                                      double vivvalEspacioEjeYIzquierda,
                                      double vivvalEspacioEjeYDerecha,
                                      double vivvalEspacioEjeXInferior,
                                      double vivvalEspacioEjeXSuperior)
        {
            // The rectangle is stored for the hit tests before the shapes are rebuilt for it.
            mioRectRender = vioRect;
            CrearShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha, vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
        }

        /// <summary>
        /// Crea los shape comunes (vectorial)
        /// </summary>
        private void CrearShape(Rect vioRect,
                                        double vivvalEspacioEjeYIzquierda,
                                        double vivvalEspacioEjeYDerecha,
                                        double vivvalEspacioEjeXInferior,
                                        double vivvalEspacioEjeXSuperior)
        {
            // Every Arrange starts from an empty list, so shapes never pile up across passes.
            mcoDrShapes.Clear();

            // Owned axes are visual children; the X flag decides below whether its band is placed
            // here.
            bool blnEjeYPresente = mioEjeY.IsDescendantOf(this);
            bool blnEjeXPresente = mioEjeX.IsDescendantOf(this);
            bool blnOrientacionVertical = mioGaussPref.ivblnOrientacionVertical;

            double actualEjeXInferior = 0;
            double actualEjeXSuperior = 0;
            double actualEjeY = 0;

            // actualEjeXInferior and actualEjeXSuperior are the margins at the two ends of the Y
            // axis. They take the caller's values, grown by the X axis thickness on the X axis
            // side when that axis is shown.
            if (!ivblnMostrarEjeX)
            {
                actualEjeXInferior = vivvalEspacioEjeXInferior;
                actualEjeXSuperior = vivvalEspacioEjeXSuperior;
            }
            else
            {
                if (this.mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior
                    || this.mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                {
                    actualEjeXInferior = Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal);
                    actualEjeXSuperior = vivvalEspacioEjeXSuperior;
                }
                else
                {
                    actualEjeXInferior = vivvalEspacioEjeXInferior;
                    actualEjeXSuperior = Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal);
                }
            }

            // The Y axis end paddings from Medir are also minimums for those margins.
            if (mivvalPxEspacioEjeYDerecha > actualEjeXSuperior) actualEjeXSuperior = mivvalPxEspacioEjeYDerecha;
            if (mivvalPxEspacioEjeYIzquierda > actualEjeXInferior) actualEjeXInferior = mivvalPxEspacioEjeYIzquierda;

            Rect eje_vioRect;

            // For a Y axis on the right or bottom, the band is cut from the right edge (vertical
            // layout) or the bottom edge (horizontal layout); Right 300 and thickness 40 give x
            // 260, width 40. The thickness is clamped to the edge so the band never starts below
            // zero.
            if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho
                || mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
            {
                actualEjeY = Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeYTransversal);

                if (mioGaussPref.ivblnOrientacionVertical)
                {
                    if (vioRect.Right - actualEjeY < 0)
                    {
                        actualEjeY = vioRect.Right;
                    }
                    eje_vioRect = new Rect(vioRect.Right - actualEjeY,
                                            vioRect.Top,
                                            actualEjeY,
                                            vioRect.Height);
                }
                else
                {
                    if (vioRect.Bottom - actualEjeY < 0)
                    {
                        actualEjeY = vioRect.Bottom;
                    }
                    eje_vioRect = new Rect(vioRect.Left,
                                            vioRect.Bottom - actualEjeY,
                                            vioRect.Width,
                                            actualEjeY);
                }

                mioEjeY.Arrange(true, eje_vioRect,
                                    actualEjeXInferior,
                                    actualEjeXSuperior);
            }
            else
            {
                // For a Y axis on the left or top, the band starts at the top-left corner. It is
                // as wide (vertical layout) or as tall (horizontal layout) as the larger of the
                // caller margin and the measured thickness.
                actualEjeY = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);

                if (mioGaussPref.ivblnOrientacionVertical)
                {
                    eje_vioRect = new Rect(vioRect.Left,
                                                vioRect.Top,
                                                actualEjeY,
                                                vioRect.Height);
                }
                else
                {
                    eje_vioRect = new Rect(vioRect.Left,
                                           vioRect.Top,
                                            vioRect.Width,
                                            actualEjeY);
                }
                mioEjeY.Arrange(true, eje_vioRect,
                                        actualEjeXInferior,
                                        actualEjeXSuperior);
            }

            // The owned X axis gets its own band. Its end margins are the larger of the caller Y
            // margins and the side paddings measured for the X axis.
            if (mioGaussPref.ivblnMostrarEjeX)
            {
                if (blnEjeXPresente)
                {
                    actualEjeXInferior = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeXIzquierda);
                    actualEjeXSuperior = Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeXDerecha);

                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior
                    || mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                    {
                        // For an X axis at the bottom (vertical layout) or on the left (horizontal
                        // layout), the band is clamped like the Y band, and in the horizontal
                        // layout the two end margins are passed in swapped order.
                        actualEjeY = Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal);
                        if (blnOrientacionVertical)
                        {
                            if (vioRect.Bottom - actualEjeY < 0)
                            {
                                actualEjeY = vioRect.Bottom;
                            }
                            eje_vioRect = new Rect(vioRect.Left,
                                                        vioRect.Bottom - actualEjeY,
                                                        vioRect.Width,
                                                        actualEjeY);
                            mioEjeX.Arrange(true, eje_vioRect,
                                                actualEjeXInferior,
                                                actualEjeXSuperior);
                        }
                        else
                        {
                            eje_vioRect = new Rect(vioRect.Left,
                                                    vioRect.Top,
                                                    actualEjeY,
                                                    vioRect.Height);
                            mioEjeX.Arrange(true, eje_vioRect,
                                                actualEjeXSuperior,
                                                actualEjeXInferior);
                        }

                    }
                    else
                    {
                        // For an X axis at the top or on the right, the band uses the same edge
                        // clamping and the same swapped margins in the horizontal layout.
                        actualEjeY = Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal);
                        if (blnOrientacionVertical)
                        {
                            eje_vioRect = new Rect(vioRect.Left,
                                                        vioRect.Top,
                                                        vioRect.Width,
                                                        actualEjeY);
                            mioEjeX.Arrange(true, eje_vioRect,
                                                actualEjeXInferior,
                                                actualEjeXSuperior);
                        }
                        else
                        {
                            if (vioRect.Right - actualEjeY < 0)
                            {
                                actualEjeY = vioRect.Right;
                            }
                            eje_vioRect = new Rect(vioRect.Right - actualEjeY,
                                                        vioRect.Top,
                                                        actualEjeY,
                                                        vioRect.Height);
                            mioEjeX.Arrange(true, eje_vioRect,
                                                actualEjeXSuperior,
                                                actualEjeXInferior);
                        }
                    }

                }
            }

            // With the X axis hidden or external, a baseline is drawn at the Y pixel of value 0
            // between the Y margins, using the X axis line pen. That pixel is ivvalEscA, since
            // pixel = A + B·value.
            if (!mioGaussPref.ivblnMostrarEjeX)
            {
                DrLine clsDrLineBase = null;
                if (blnOrientacionVertical)
                    clsDrLineBase = new DrLine(new Point(vivvalEspacioEjeYIzquierda, mioEjeY.ivvalEscA), new Point(vioRect.Right - vivvalEspacioEjeYDerecha, mioEjeY.ivvalEscA), mioEjeX.ioPenLines);
                else
                    clsDrLineBase = new DrLine(new Point(mioEjeY.ivvalEscA, vivvalEspacioEjeYIzquierda), new Point(mioEjeY.ivvalEscA, vioRect.Bottom - vivvalEspacioEjeYDerecha), mioEjeX.ioPenLines);
                mcoDrShapes.Add(clsDrLineBase);
            }

            // Each axis maps a value v to the pixel A + B·v. The specification and curve code
            // below use this map and its inverse (px − A) / B.
            double valEscalaA_EjeX = mioEjeX.ivvalEscA;
            double valEscalaB_EjeX = mioEjeX.ivvalEscB;
            double valEscalaA_EjeY = mioEjeY.ivvalEscA;
            double valEscalaB_EjeY = mioEjeY.ivvalEscB;

            Pen clsPen = null;
            DrLine clsDrLine = null;
            DrRectangle clsDrRectangle = null;
            DrLine clsDrLineAux = null;

            // X grid lines cross the plot at each pixel the X axis lists. When the axis is shown
            // they stop short on its side by its thickness; otherwise they span the whole
            // rectangle.
            if (mioEjeX.ivblnGridLineas)
            {
                clsPen = mioEjeX.ioPenGridLines;
                foreach (double p in mioEjeX.avvalPxGridLines)
                {

                    if (mioGaussPref.ivblnMostrarEjeX)
                    {
                        switch (mioEjeX.ieEjeOrientacion)
                        {
                            case eEjeOrientacion.HorizontalInferior:
                                clsDrLine = new DrLine(new Point(p, vivvalEspacioEjeXSuperior), new Point(p, vioRect.Bottom - Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal)), clsPen);
                                break;
                            case eEjeOrientacion.HorizontalSuperior:
                                clsDrLine = new DrLine(new Point(p, Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal)), new Point(p, vioRect.Bottom - vivvalEspacioEjeXInferior), clsPen);
                                break;
                            case eEjeOrientacion.VerticalIzquierdo:
                                clsDrLine = new DrLine(new Point(Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal), p), new Point(vioRect.Right - vivvalEspacioEjeXInferior, p), clsPen);
                                break;
                            case eEjeOrientacion.VerticalDerecho:
                                clsDrLine = new DrLine(new Point(vivvalEspacioEjeXSuperior, p), new Point(vioRect.Right - Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal), p), clsPen);
                                break;
                        }
                    }
                    else
                    {
                        if (blnOrientacionVertical)
                            clsDrLine = new DrLine(new Point(p, vioRect.Top), new Point(p, vioRect.Bottom), clsPen);
                        else
                            clsDrLine = new DrLine(new Point(vioRect.Left, p), new Point(vioRect.Right, p), clsPen);
                    }

                    mcoDrShapes.Add(clsDrLine);
                }
            }

            // Y grid lines always cross the whole rectangle: horizontal in the vertical layout,
            // vertical otherwise.
            if (mioEjeY.ivblnGridLineas)
            {
                clsPen = mioEjeY.ioPenGridLines;
                foreach (double p in mioEjeY.avvalPxGridLines)
                {
                    if (blnOrientacionVertical)
                        clsDrLine = new DrLine(new Point(vioRect.Left, p), new Point(vioRect.Right, p), clsPen);
                    else
                        clsDrLine = new DrLine(new Point(p, vioRect.Top), new Point(p, vioRect.Bottom), clsPen);
                    mcoDrShapes.Add(clsDrLine);
                }
            }

            // Each present limit (LIE, VN, LSE) becomes a line at its X pixel, between the Y zero
            // pixel and the far edge; absent values are skipped.
            if (mioGaussPref.ivblnMostrarEspe
                && mioEspeCV != null)
            {
                clsPen = mioGaussStyle.ioPenLineasEspe;

                if (mioEspeCV.ivvalLIE.HasValue)
                {
                    // For example, with A = 50, B = 20 and LIE 4, the line sits at pixel 130.
                    double valX = valEscalaA_EjeX + valEscalaB_EjeX * mioEspeCV.ivvalLIE.Value;
                    if (blnOrientacionVertical)
                        clsDrLine = new DrLine(new Point(valX, vioRect.Top), new Point(valX, valEscalaA_EjeY), clsPen);
                    else
                        clsDrLine = new DrLine(new Point(valEscalaA_EjeY, valX), new Point(vioRect.Right, valX), clsPen);
                    mcoDrShapes.Add(clsDrLine);
                }

                if (mioEspeCV.ivvalVN.HasValue)
                {
                    double valX = valEscalaA_EjeX + valEscalaB_EjeX * mioEspeCV.ivvalVN.Value;
                    if (blnOrientacionVertical)
                        clsDrLine = new DrLine(new Point(valX, vioRect.Top), new Point(valX, valEscalaA_EjeY), clsPen);
                    else
                        clsDrLine = new DrLine(new Point(valEscalaA_EjeY, valX), new Point(vioRect.Right, valX), clsPen);
                    mcoDrShapes.Add(clsDrLine);
                }

                if (mioEspeCV.ivvalLSE.HasValue)
                {
                    double valX = valEscalaA_EjeX + valEscalaB_EjeX * mioEspeCV.ivvalLSE.Value;
                    if (blnOrientacionVertical)
                        clsDrLine = new DrLine(new Point(valX, vioRect.Top), new Point(valX, valEscalaA_EjeY), clsPen);
                    else
                        clsDrLine = new DrLine(new Point(valEscalaA_EjeY, valX), new Point(vioRect.Right, valX), clsPen);
                    mcoDrShapes.Add(clsDrLine);
                }
            }

            Pen penVerde = null;
            Pen penRojo = null;

            if (mioGaussPref.ivblnMostrarGauss)
            {
                // The fill pens are fixed green and red, width 1, and are created only when range
                // colouring is on.
                if (mioGaussPref.ivblnColorearRojoYVerdeDeAcuerdoAEspe)
                {
                    penVerde = new Pen(new SolidColorBrush(Colors.Green), 1);
                    penRojo = new Pen(new SolidColorBrush(Colors.Red), 1);
                }

                // The curve is sampled along the X axis line; its ends are sorted so the loop
                // always runs upward in pixels.
                double beginX = mioEjeX.ivvalPxInicioLineaEje;
                double endX = mioEjeX.ivvalPxFinLineaEje;
                if (beginX > endX)
                {
                    double valAux = endX;
                    endX = beginX;
                    beginX = valAux;
                }

                /*
                 *   1     1   ( x - miu )2
                    -------- e ----------
                    sqrt(2pi) sigma  sigma2
                 * 
                 */
                double dx = 0.3989422 * (Math.Pow(mivvalSigma, -1)) * (Math.Exp(0));
                clsPen = mioGaussStyle.ioPenLineaGauss;
                // The first sample's value is recovered from its pixel with the inverse axis map.
                double valXPrev = (beginX - valEscalaA_EjeX) / valEscalaB_EjeX;
                double x_px_prev = beginX;
                // dx is the density at the mean, since Exp(0) = 1, so dividing by it scales the
                // peak to ivnumModa. With sigma 2 and moda 100, x = mean gives 100 and x = mean +
                // 2 gives 100·e^−0.5 ≈ 60.7.
                double valDx_prev = 0.3989422 * (Math.Pow(mivvalSigma, -1)) * (Math.Exp(-(Math.Pow(valXPrev - mivvalXm, 2) / (2 * Math.Pow(mivvalSigma, 2))))) * ivnumModa / dx;
                // One sample every 2 pixels, each joined to the previous sample by a segment. The
                // loop stops before endX, so the curve can end up to 2 pixels short: begin 0 and
                // end 10 give samples 2, 4, 6 and 8.
                for (double x_px = beginX + 2; x_px < endX; x_px = x_px + 2)
                {
                    double valX = (x_px - valEscalaA_EjeX) / valEscalaB_EjeX;
                    double valDx = 0.3989422 * (Math.Pow(mivvalSigma, -1)) * (Math.Exp(-(Math.Pow(valX - mivvalXm, 2) / (2 * Math.Pow(mivvalSigma, 2))))) * ivnumModa / dx;

                    if (blnOrientacionVertical)
                    {
                        clsDrLine = new DrLine(new Point(x_px_prev, valEscalaA_EjeY + valEscalaB_EjeY * valDx_prev),
                                                   new Point(x_px, valEscalaA_EjeY + valEscalaB_EjeY * valDx),
                                                   clsPen);
                        mcoDrShapes.Add(clsDrLine);

                        // A fill line from the Y zero pixel up to the curve marks the sample:
                        // green inside the limits, red below LIE or above LSE. VN is not checked,
                        // and with no specification every sample is green.
                        if (mioGaussPref.ivblnColorearRojoYVerdeDeAcuerdoAEspe)
                        {
                            bool blnEnRango = true;
                            if (mioEspeCV != null)
                            {
                                if (mioEspeCV.ivvalLIE.HasValue)
                                {
                                    if (mioEspeCV.ivvalLIE.Value > valX)
                                    {
                                        blnEnRango = false;
                                    }
                                }
                                if (mioEspeCV.ivvalLSE.HasValue)
                                {
                                    if (mioEspeCV.ivvalLSE.Value < valX)
                                    {
                                        blnEnRango = false;
                                    }
                                }
                            }

                            clsDrLine = new DrLine(new Point(x_px, valEscalaA_EjeY),
                                                       new Point(x_px, valEscalaA_EjeY + valEscalaB_EjeY * valDx),
                                                       blnEnRango ? penVerde : penRojo);
                            mcoDrShapes.Add(clsDrLine);

                        }
                    }
                    else
                    {
                        // In the horizontal layout the roles are swapped: the curve value goes on
                        // the horizontal pixel and the X value on the vertical pixel.
                        clsDrLine = new DrLine(new Point(valEscalaA_EjeY + valEscalaB_EjeY * valDx_prev, x_px_prev),
                                                   new Point(valEscalaA_EjeY + valEscalaB_EjeY * valDx, x_px),
                                                   clsPen);
                        mcoDrShapes.Add(clsDrLine);
                        if (mioGaussPref.ivblnColorearRojoYVerdeDeAcuerdoAEspe)
                        {
                            bool blnEnRango = true;
                            if (mioEspeCV != null)
                            {
                                if (mioEspeCV.ivvalLIE.HasValue)
                                {
                                    if (mioEspeCV.ivvalLIE.Value > valX)
                                    {
                                        blnEnRango = false;
                                    }
                                }
                                if (mioEspeCV.ivvalLSE.HasValue)
                                {
                                    if (mioEspeCV.ivvalLSE.Value < valX)
                                    {
                                        blnEnRango = false;
                                    }
                                }
                            }

                            clsDrLine = new DrLine(new Point(valEscalaA_EjeY, x_px),
                                                       new Point(valEscalaA_EjeY + valEscalaB_EjeY * valDx, x_px),
                                                       blnEnRango ? penVerde : penRojo);
                            mcoDrShapes.Add(clsDrLine);
                        }
                    }

                    // The current sample becomes the start of the next segment.
                    valDx_prev = valDx;
                    valXPrev = valX;
                    x_px_prev = x_px;
                }
            }

            /*
             * Etiquetas Espe
             */
            string labelStr = null;
            // xpx and cvrects are passed by reference to all three label calls, so each call
            // receives whatever the previous one left in them.
            List<Rect> cvrects = new List<Rect>();
            double xpx = 0;
            // In the vertical layout labels start 2 pixels below the top, at their limit's pixel.
            // In the horizontal layout they start 50 pixels in from the right, further in by the X
            // axis thickness when that axis is on the right.
            if (blnOrientacionVertical)
                xpx = vioRect.Top + 2;
            else
            {
                xpx = vioRect.Right - 50;

                if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho)
                    xpx -= mivvalPxEspacioEjeXTransversal;
            }
            // Labels use the specification colour as background and border, with white text.
            if (mioGaussPref.ivblnMostrarLabelsEspe && mioEspeCV != null)
            {
                clsPen = mioGaussStyle.ioPenLineasEspe;
                SolidColorBrush backgroundSolidColorBrush = new SolidColorBrush(mioGaussStyle.ioClrLineasEspe);
                Pen borderPen = new Pen(backgroundSolidColorBrush, 1);

                if (mioEspeCV.ivvalLIE.HasValue)
                {
                    double valX = valEscalaA_EjeX + valEscalaB_EjeX * mioEspeCV.ivvalLIE.Value;
                    // The text is the resource name, a line break, then the value with the
                    // specification's decimals, a space and the X axis unit.
                    labelStr = string.Format("{3}{0}{1} {2}", Environment.NewLine,
                                                      MathAux.ivstrFormatDeciAbs(mioEspeCV.ivvalLIE.Value, mioEspeCV.ivnroDecimales),
                                                      mioEjeX.ivcodUnid,
                                                      Stat.StatResources.LIE);
                    if (blnOrientacionVertical)
                        CyladorChartUtils.GraficarCuadroTexto(labelStr,
                                                      valX
                                                       , TextAlignment.Center
                                                       , mioGaussStyle.ioTypeFace,
                                                       mioGaussStyle.ivvalFontSizeLabel,
                                                       backgroundSolidColorBrush,
                                                       borderPen,
                                                       Brushes.White,
                                                       ref xpx, ref cvrects, mcoDrShapes);
                    else
                    {
                        // In the horizontal layout the limit pixel is moved back by the label font
                        // size and passed as the ref coordinate, while xpx is passed as the fixed
                        // one.
                        valX -= mioGaussStyle.ivvalFontSizeLabel;
                        CyladorChartUtils.GraficarCuadroTexto(labelStr,
                                                      xpx
                                                       , TextAlignment.Center
                                                       , mioGaussStyle.ioTypeFace,
                                                       mioGaussStyle.ivvalFontSizeLabel,
                                                       backgroundSolidColorBrush,
                                                       borderPen,
                                                       Brushes.White,
                                                       ref valX, ref cvrects, mcoDrShapes);
                    }
                }

                // The VN label is built and placed like the LIE one.
                if (mioEspeCV.ivvalVN.HasValue)
                {
                    double valX = valEscalaA_EjeX + valEscalaB_EjeX * mioEspeCV.ivvalVN.Value;
                    labelStr = string.Format("{3}{0}{1} {2}", Environment.NewLine,
                                                      MathAux.ivstrFormatDeciAbs(mioEspeCV.ivvalVN.Value, mioEspeCV.ivnroDecimales),
                                                      mioEjeX.ivcodUnid,
                                                      Stat.StatResources.VN);
                    if (blnOrientacionVertical)
                        CyladorChartUtils.GraficarCuadroTexto(labelStr,
                                                      valX
                                                       , TextAlignment.Center
                                                       , mioGaussStyle.ioTypeFace,
                                                       mioGaussStyle.ivvalFontSizeLabel,
                                                       backgroundSolidColorBrush,
                                                       borderPen,
                                                       Brushes.White,
                                                       ref xpx, ref cvrects, mcoDrShapes);
                    else
                    {
                        valX -= mioGaussStyle.ivvalFontSizeLabel;
                        CyladorChartUtils.GraficarCuadroTexto(labelStr,
                                                      xpx
                                                       , TextAlignment.Center
                                                       , mioGaussStyle.ioTypeFace,
                                                       mioGaussStyle.ivvalFontSizeLabel,
                                                       backgroundSolidColorBrush,
                                                       borderPen,
                                                       Brushes.White,
                                                       ref valX, ref cvrects, mcoDrShapes);
                    }
                }

                // The LSE label is built and placed like the LIE one.
                if (mioEspeCV.ivvalLSE.HasValue)
                {
                    double valX = valEscalaA_EjeX + valEscalaB_EjeX * mioEspeCV.ivvalLSE.Value;
                    labelStr = string.Format("{3}{0}{1} {2}", Environment.NewLine,
                                                      MathAux.ivstrFormatDeciAbs(mioEspeCV.ivvalLSE.Value, mioEspeCV.ivnroDecimales),
                                                      mioEjeX.ivcodUnid,
                                                      Stat.StatResources.LSE);
                    if (blnOrientacionVertical)
                        CyladorChartUtils.GraficarCuadroTexto(labelStr,
                                                      valX
                                                       , TextAlignment.Center
                                                       , mioGaussStyle.ioTypeFace,
                                                       mioGaussStyle.ivvalFontSizeLabel,
                                                       backgroundSolidColorBrush,
                                                       borderPen,
                                                       Brushes.White,
                                                       ref xpx, ref cvrects, mcoDrShapes);
                    else
                    {
                        valX -= mioGaussStyle.ivvalFontSizeLabel;
                        CyladorChartUtils.GraficarCuadroTexto(labelStr,
                                                      xpx
                                                       , TextAlignment.Center
                                                       , mioGaussStyle.ioTypeFace,
                                                       mioGaussStyle.ivvalFontSizeLabel,
                                                       backgroundSolidColorBrush,
                                                       borderPen,
                                                       Brushes.White,
                                                       ref valX, ref cvrects, mcoDrShapes);
                    }
                }

            }
        }


        public bool RectPerteneciente(Rect vioRect)
        {
            // Hit tests compare against the rectangle of the last Arrange, not the current layout
            // size.
            return mioRectRender.IntersectsWith(vioRect);
        }

        public bool PointPerteneciente(Point vioPoint)
        {
            return mioRectRender.Contains(vioPoint);
        }

        public bool Seleccionar(Rect vioRect)
        {
            return false;
        }

        public void ResetSel()
        {
        }

        /// <summary>
        /// Moda del gráfico
        /// </summary>
        public int ivnumModa
        {
            get { return mivnumModa; }
        }

        /// <summary>
        /// Eje Y
        /// </summary>
        public EjeContinuo ioEjeY
        {
            get { return mioEjeY; }
        }

        /// <summary>
        /// Eje X
        /// </summary>
        public EjeContinuo ioEjeX
        {
            get { return mioEjeX; }
        }

        /// <summary>
        /// Especificación
        /// </summary>
        public Selriro.MileVex.UiBrDc.Stat.Spc.EspeCV ioEspeCV
        {
            get { return mioEspeCV; }
            // Assigning here does not trigger layout; the shapes change on the next Arrange.
            internal set { mioEspeCV = value; }
        }

        #region Style

        /// <summary>
        /// Código de schema de color
        /// </summary>
        public string ivcodSchema { get => mioGaussStyle.ivcodSchema; }

        /// <summary>
        /// Se asigna un nuevo schema de color
        /// </summary>
        public void AsignarSchema(Selriro.ZalsaVik.Wpf.ColorSchema vioColorSchema)
        {
            // The style takes the schema first. A hidden or external X axis is left as it is.
            mioGaussStyle.AsignarSchema(vioColorSchema);
            if (mioGaussPref.ivblnMostrarEjeX)
            {
                if (mioEjeX.IsDescendantOf(this))
                {
                    mioEjeX.AsignarSchema(vioColorSchema);
                }
            }

            // Notification is followed by invalidation, so the next layout pass rebuilds the
            // shapes with the new pens.
            OnPropertyChanged("ivcodSchema");
            InvalidateArrange();
            InvalidateMeasure();
        }

        /// <summary>
        /// Color de la línea de Gauss
        /// </summary>
        public System.Windows.Media.Color ioClrLineaGauss
        {
            get { return mioGaussStyle.ioClrLineaGauss; }
            set
            {
                // Only the style value changes and a notification goes out; nothing is
                // invalidated, so the drawing takes it up on the next Arrange.
                mioGaussStyle.ioClrLineaGauss = value;
                OnPropertyChanged("ioClrLineaGauss");
            }
        }

        /// <summary>
        /// Grosor de la línea de Gauss
        /// </summary>
        public double ivvalAnchoLineaGauss
        {
            get { return mioGaussStyle.ivvalAnchoLineaGauss; }
            set
            {
                mioGaussStyle.ivvalAnchoLineaGauss = value;
                OnPropertyChanged("ivvalAnchoLineaGauss");
            }
        }

        /// <summary>
        /// Color de las líneas de especificación
        /// </summary>
        public System.Windows.Media.Color ioClrLineasEspe
        {
            get { return mioGaussStyle.ioClrLineasEspe; }
            set
            {
                mioGaussStyle.ioClrLineasEspe = value;
                OnPropertyChanged("ioClrLineasEspe");
            }
        }

        /// <summary>
        /// Fuente
        /// </summary>
        public string ivstrFontFamily
        {
            get { return mioGaussStyle.ivstrFontFamily; }
            set { mioGaussStyle.ivstrFontFamily = value; OnPropertyChanged("ivstrFontFamily"); }
        }


        /// <summary>
        /// Tamaño de fuente de los labels
        /// </summary>
        public double ivvalFontSizeLabel
        {
            get { return mioGaussStyle.ivvalFontSizeLabel; }
            set
            {
                // Sizes below 1 are ignored, with no notification.
                if (value < 1)
                    return;
                mioGaussStyle.ivvalFontSizeLabel = value;
                OnPropertyChanged("ivvalFontSizeLabel");
            }
        }
        #endregion

        #region Pref

        /// <summary>
        /// Indica si la orientación es vertical
        /// </summary>
        public bool ivblnOrientacionVertical
        {
            get { return mioGaussPref.ivblnOrientacionVertical; }
            set
            {
                // Setting the same value does nothing.
                if (mioGaussPref.ivblnOrientacionVertical == value)
                    return;

                /* De acuerdo a la orientación intercambia entre zocalo vertical y horizontal según corresponda */
                mioGaussPref.ivblnOrientacionVertical = value;
                // Each axis moves to the matching side of the new layout. In vertical, X goes
                // right→top and left→bottom, and Y goes bottom→right and top→left; horizontal uses
                // the opposite mapping. The two checks per axis cannot chain, because the first
                // result never matches the second test.
                if (value)
                {
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho) mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalSuperior;
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;

                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior) mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalDerecho;
                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior) mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                }
                else
                {
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior) mioEjeX.ieEjeOrientacion = eEjeOrientacion.VerticalDerecho;
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior) mioEjeX.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;

                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho) mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalSuperior;
                }
                // A full relayout follows, since axis sides and band sizes change.
                InvalidateMeasure();
                InvalidateArrange();
                InvalidateVisual();
                OnPropertyChanged("ivblnOrientacionVertical");
            }
        }

        /// <summary>
        /// Indica si mostrar el eje X
        /// </summary>
        public bool ivblnMostrarEjeX
        {
            get { return mioGaussPref.ivblnMostrarEjeX; }
            // Preference setters only store the value and notify; the shapes reflect the change on
            // the next Arrange.
            set { mioGaussPref.ivblnMostrarEjeX = value; OnPropertyChanged("ivblnMostrarEjeX"); }
        }

        /// <summary>
        /// Indica si mostrar la especificación
        /// </summary>
        public bool ivblnMostrarEspe
        {
            get { return mioGaussPref.ivblnMostrarEspe; }
            set { mioGaussPref.ivblnMostrarEspe = value; OnPropertyChanged("ivblnMostrarEspe"); }
        }

        /// <summary>
        /// Indica si colorear rojo y verde de acuerdo a la especificación
        /// </summary>
        public bool ivblnColorearRojoYVerdeDeAcuerdoAEspe
        {
            get { return mioGaussPref.ivblnColorearRojoYVerdeDeAcuerdoAEspe; }
            set { mioGaussPref.ivblnColorearRojoYVerdeDeAcuerdoAEspe = value; OnPropertyChanged("ivblnColorearRojoYVerdeDeAcuerdoAEspe"); }
        }

        /// <summary>
        /// Indica si mostrar labels de especificación
        /// </summary>
        public bool ivblnMostrarLabelsEspe
        {
            get { return mioGaussPref.ivblnMostrarLabelsEspe; }
            set { mioGaussPref.ivblnMostrarLabelsEspe = value; OnPropertyChanged("ivblnMostrarLabelsEspe"); }
        }

        /// <summary>
        /// Indica si mostrar la curva de Gauss
        /// </summary>
        public bool ivblnMostrarGauss
        {
            get
            {
                return mioGaussPref.ivblnMostrarGauss;
            }

            set
            {
                mioGaussPref.ivblnMostrarGauss = value;
                OnPropertyChanged("ivblnMostrarGauss");
            }
        }

        #endregion

        /// <summary>
        /// Evento para notificación de cambios
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Se produce un cambio de propiedad
        /// </summary>
        /// <param name="propertyName">Nombre de la propiedad modificada</param>
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, no event is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        ///     Genera un archivo emf que es devuelto como un strPath temporal 
        /// </summary>
        /// <param name="vivvalWidth">Ancho de graficación</param>
        /// <param name="vivvalHeight">Alto de graficación</param>
        /// <returns name="strPath">Archivo temporal emf</returns>
        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
        {
            // The metafile goes to a new temporary path with .emf appended. The caller receives
            // the path and owns the file.
            string pathWmf = TmpFileMgr.GetTmpFile() + ".emf";
            // A form supplies a screen graphics whose device context serves as the metafile's
            // reference device.
            var frm = new System.Windows.Forms.Form();
            var g = frm.CreateGraphics();

            Metafile mf = new Metafile(pathWmf, g.GetHdc());
            System.Drawing.Graphics gmf = System.Drawing.Graphics.FromImage(mf);

            // These quality settings apply to everything recorded into the metafile.
            gmf.CompositingQuality = CompositingQuality.HighQuality;
            gmf.TextRenderingHint = TextRenderingHint.AntiAlias;
            gmf.TextContrast = 1;

            ((ICyladorChartData)this).Arrange(new Rect(0, 0, vivvalWidth, vivvalHeight), 0, 0, 0, 0);
            ((Shapes.ICyladorDV)mioEjeX).Render(gmf);
            // After Arrange on the requested size, the X axis is rendered without checking
            // MostrarEjeX, then the shapes follow in list order.
            foreach (Shapes.CyladorShape shape in mcoDrShapes)
                shape.Render(gmf);

            // Disposal order: the drawing surface first, then the metafile so the file is
            // completed, then the reference device context is released and its graphics freed.
            gmf.Dispose();
            mf.Dispose();
            g.ReleaseHdc();
            g.Dispose();

            return pathWmf;
        }

        /// <summary>
        /// Lays out the shapes for the given rectangle with zero margins, then draws them. That
        /// rectangle stays stored for the hit tests.
        /// </summary>
        public void Render(ICanvas vioCanvas, Rect vioRect)
        {
            ((ICyladorChartData)this).Arrange(vioRect, 0, 0, 0, 0);
            this.Render(vioCanvas);
        }

        /// <summary>
        /// Same as the canvas overload, written to XML instead.
        /// </summary>
        public void Render(XmlWriter vioXml, Rect vioRect)
        {
            ((ICyladorChartData)this).Arrange(vioRect, 0, 0, 0, 0);
            this.Render(vioXml);
        }
    }
}
