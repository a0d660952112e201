/*
 * Holds the data, styling and display options for an XY point chart, and the WPF element that
 * shows it. XYDatumInfo is one data point with its value pair, an optional XAML tooltip and SVG id
 * and class. WpfXY wraps an XY chart, redraws it when the chart or either axis raises
 * PropertyChanged, and hit-tests the mouse through the chart to show tooltips and report clicks.
 * XYStyle keeps point and line colors, which it takes from a ColorSchema, and builds pens and
 * brushes from them only when first read, caching them until a related color or width changes.
 * XYPref holds title texts and flags for showing axes and special lines.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;


using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf.Controls;
using Selriro.ZalsaVik.Wpf;
using System.Runtime.Serialization;
using Siberix.Report;
using System.Windows.Documents;
using Selriro.ZalsaVik.Wpf.ControlStd;
using System.ComponentModel;
using System.Windows.Input;
using System.Xml;




namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// One chart point; the SVG id and class have fallbacks and are not serialized, while the
    /// tooltip is stored already wrapped as XAML.
    /// </summary>
    [DataContract]
    public class XYDatumInfo : ICyladorDVTag
    {
        /// <summary>
        /// With this constructor ivnumId stays 0, so every point built this way gets the SVG id "0"
        /// unless ivstrSvgId is set.
        /// </summary>
        public XYDatumInfo(double vivvalX, double vivvalY)
        {
            ivvalX = vivvalX; ivvalY = vivvalY;
        }
        public XYDatumInfo(int vivnumId, double vivvalX, double vivvalY)
        {
            ivnumId = vivnumId; ivvalX = vivvalX; ivvalY = vivvalY;
        }

        /// <summary>
        /// Only the constructors set this; deserialization can also fill it because it is a
        /// DataMember.
        /// </summary>
        [DataMember] public int ivnumId { get; private set; }
        [DataMember] public double ivvalX { get; set; }
        [DataMember] public double ivvalY { get; set; }
        [DataMember] public string ivstr { get; set; }
        /// <summary>
        /// The serialized field holds the wrapped XAML, so deserializing writes it directly and the
        /// setter does not run again.
        /// </summary>
        [DataMember]
        private string mivxamlTTip;
        public string ivxamlTTip
        {
            get { return mivxamlTTip; }
            set
            {
                // A value that already contains a Span element, or null or empty (no tooltip), is
                // kept as is; anything else is wrapped in a Span carrying the WPF presentation
                // namespace so it can be parsed as XAML.
                if (string.IsNullOrEmpty(value) || value.Contains("<Span>"))
                    mivxamlTTip = value;
                else
                    mivxamlTTip = "<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
                        value +
                        "</Span>";
            }
        }
        private string mivstrSvgId = null;
        private string mivstrSvgClass = null;
        /// <summary>
        /// Reads as "XY" until another value is set; assigning null restores that fallback on the
        /// next read.
        /// </summary>
        public string ivstrSvgClass
        {
            get
            {
                if (mivstrSvgClass == null)
                    mivstrSvgClass = "XY";
                return mivstrSvgClass;
            }
            set
            {
                mivstrSvgClass = value;
            }
        }

        /// <summary>
        /// Falls back to the id as text, for example a point with ivnumId 12 and no explicit id
        /// gives "12".
        /// </summary>
        public string ivstrSvgId
        {
            get
            {
                if (mivstrSvgId == null)
                    return ivnumId.ToString();
                else
                    return mivstrSvgId;
            }
            set
            {
                mivstrSvgId = value;
            }
        }
    }

    /// <summary>
    /// Lets WPF lay out and draw an XY chart; measuring, arranging and drawing are handed to the
    /// chart, and mouse hits are resolved by it.
    /// </summary>
    public class WpfXY : FrameworkElement, ICyladorChart
    {
        public WpfXY(XY vioXY)
        {
            mioXY = vioXY;
            // Changes on the chart or on either axis all go to one handler, which requests a new
            // layout and a redraw.
            mioXY.PropertyChanged += mioXY_PropertyChanged;
            mioXY.ioEjeX.PropertyChanged += mioXY_PropertyChanged;
            mioXY.ioEjeY.PropertyChanged += mioXY_PropertyChanged;
            mioTTip = new ToolTip();
            // MousePoint placement puts the popup at the mouse position at the moment it opens,
            // which OnMouseMove relies on to move it.
            mioTTip.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            TextBlock oTB = new TextBlock();
            mioTTip.Content = oTB;
            mioTTip.IsOpen = false;
            if (mioXY.ioEjeX != null)
            { this.AddVisualChild(mioXY.ioEjeX); }
            if (mioXY.ioEjeY != null)
            { this.AddVisualChild(mioXY.ioEjeY); }
        }

        ToolTip mioTTip = null;
        XY mioXY = null;
        public XY ioXY { get { return mioXY; } }

        /// <summary>
        /// Measure is invalidated as well as the visual, so that Medir and Arrange run again before
        /// the chart is drawn.
        /// </summary>
        private void mioXY_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.InvalidateMeasure();
            this.InvalidateVisual();
        }
        protected override Size MeasureOverride(Size availableSize)
        {
            double valWidth = 0, valHeight = 0;
            // Lets the chart size itself through Medir; the size this element reports is still
            // FrameworkElement's base result, not the values Medir writes.
            mioXY.Medir(ref valWidth, ref valHeight);

            return base.MeasureOverride(availableSize);


        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Rebuilt on each arrange to cover the whole final size. Once drawn, a Transparent
            // fill, unlike no fill, is hit-tested by WPF, so mouse moves over empty areas still
            // reach OnMouseMove and can close the tooltip.
            mioDrFondo = new DrRectangle(new Rect(new Point(0,0), finalSize), null, Brushes.Transparent);
            ((ICyladorChartData)mioXY).Arrange(new Rect(finalSize), 0, 0, 0, 0);



            return base.ArrangeOverride(finalSize);

        }

        DrRectangle mioDrFondo = null;
        /// <summary>
        /// Relies on WPF arranging before rendering, as mioDrFondo is only created in
        /// ArrangeOverride. The background is drawn first so the chart paints over it.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            mioDrFondo.Render(drawingContext);
            mioXY.Render(drawingContext);
        }


        /// <summary>
        /// A release over a data point tells the chart that point was selected; a release anywhere
        /// else does nothing.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            XYDatumInfo oDI = mioXY.GetXYDatumInfoDePt(e.GetPosition(this));
            if (oDI != null) { mioXY.XYDatumInfoSelected(oDI); } 
        }
        /// <summary>
        /// Last XAML loaded into the tooltip TextBlock, so moving within the same point skips
        /// parsing the XAML again.
        /// </summary>
        string mivxamlPtLastTTip = null;
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            XYDatumInfo oDI = mioXY.GetXYDatumInfoDePt(e.GetPosition(this));
            if (oDI != null)
            {
                if (!string.IsNullOrEmpty(oDI.ivxamlTTip))
                {
                    // For the same tooltip text, closing and reopening only moves the popup to the
                    // new mouse point. A different text is first loaded into the TextBlock and
                    // then remembered.
                    if (oDI.ivxamlTTip == mivxamlPtLastTTip)
                    { mioTTip.IsOpen = false; mioTTip.IsOpen = true; }
                    else
                    { TTipAux.SetTextBlockXAMLContent(mioTTip.Content as TextBlock, oDI.ivxamlTTip); mioTTip.IsOpen = true; mivxamlPtLastTTip = oDI.ivxamlTTip; }
                }
                else { mioTTip.IsOpen = false; } 
            }
            else
            {
                mioTTip.IsOpen = false;
            }
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            mioTTip.IsOpen = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
        }

        #region ICyladorChart

        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
        {
            return mioXY.ivstrEMFDeCyladorDV(vivvalWidth, vivvalHeight);
        }

        #endregion

        #region ICyladorReport

        /// <summary>
        /// The report and XML renderers are passed straight to the chart with the given rectangle.
        /// </summary>
        public void Render(ICanvas vioCanvas, Rect vioRect)
        {
            mioXY.Render(vioCanvas, vioRect);
        }

        public void Render(System.Xml.XmlWriter vioXml, System.Windows.Rect vioRect)
        {
            mioXY.Render(vioXml, vioRect);
        }

        #endregion
    }

    /// <summary>
    /// Estilo del grafico XY
    /// </summary>
    [DataContract]
    public class XYStyle : IXYStyle
    {
        /// <summary>
        /// Leaves all colors, sizes and the font unset; the other constructor loads the defaults.
        /// </summary>
        public XYStyle() {}

        /// <summary>
        /// The flag is not read, so both true and false load the default schema, a 2-unit border, a
        /// 7-unit point, a 10-unit font and the Cruz45 point shape.
        /// </summary>
        public XYStyle(bool vivblnCargarDefaults)
        {
            AsignarSchema(null);
            ivvalGrosorBordePunto = 2;            
            ivvalAnchoTotalPunto = 7;
            ivvalFontSize = 10;
            ieTipoDrPoint = eTipoDrPoint.Cruz45;
        }
        
        /////////////////////////////////////////////////////////////////////////////////
        ///  Definición de estilos del gráfico XY
        /// 

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // Null selects the shared default schema. Assigning colors goes through the setters,
            // and each affected cache is then cleared explicitly so every pen and brush is rebuilt
            // from the new values.
            ColorSchema oSchema = vioColorSchema != null ? vioColorSchema : ColorSchema.Instancia;
            ivstrFontFamily = oSchema.ivstrFontChart;
            ioClrBordePunto = oSchema.coClrContrastandoCon(1)[2];
            ioClrInteriorPunto = Colors.Transparent;
            mioClrLineasEspe = oSchema.ioClr02FgLineGraph.ioClr;
            // The selected point starts with the same color as the normal border, so selection is
            // shown only by the animated fill until this is changed.
            ioClrPuntoSeleccionado = ioClrBordePunto;
            mioBrushInteriorPunto = null;
            mioBrushInteriorPuntoSeleccionado = null;
            mioPenBordePunto = null;
            mioPenBordePuntoSeleccionado = null;
            mioPenLineasEspe = null;

            // The default schema is stored as an empty code, which the ivcodSchema setter maps
            // back to the default.
            if (vioColorSchema == null) mivcodSchema = ""; else mivcodSchema = vioColorSchema.ivcodSchema;

        }
        
        private string mivcodSchema;
        /// <summary>
        /// With DataContractSerializer's default alphabetical member order, ivcodSchema is read
        /// before the ivstrClr* and ivstrFontFamily members, so stored colors and font override
        /// what the schema sets here.
        /// </summary>
        [DataMember]
        public string ivcodSchema
        {
            get
            {
                return mivcodSchema;
            }

            set
            {
                // Null or empty means the default schema; any other text is used to build a
                // ColorSchema by its code.
                if (string.IsNullOrEmpty(value))
                {
                    AsignarSchema(null);
                    return;
                }
                AsignarSchema(new ColorSchema(value));
            }
        }
        
        #region Puntos
        private Color mioClrInteriorPunto;
        public Color ioClrInteriorPunto
        {
            get { return mioClrInteriorPunto; }
            set { mioClrInteriorPunto = value; 
                mioBrushInteriorPunto = null;
                mioBrushInteriorPuntoSeleccionado = null;
            }
        }
        /// <summary>
        /// Colors are serialized as strings through SerializationHelper. The setter goes through
        /// the public property so the cached brushes are cleared too.
        /// </summary>
        [DataMember]
        private string ivstrClrInteriorPunto
        {
            get { return SerializationHelper.ColorSerializado(this.ioClrInteriorPunto); }
            set { ioClrInteriorPunto = SerializationHelper.ColorDeSerializado(value); }
        }
        private Color mioClrBordePunto;
       
        public Color ioClrBordePunto
        {
            get { return mioClrBordePunto; }
            set { mioClrBordePunto = value;
            mioPenBordePunto = null;
            }
        }
        [DataMember]
        private string ivstrClrBordePunto
        {
            get { return SerializationHelper.ColorSerializado(this.ioClrBordePunto); }
            set { ioClrBordePunto = SerializationHelper.ColorDeSerializado(value); }
        }
        private Color mioClrLineasEspe;
        
        public Color ioClrLineasEspe
        {
            get { return mioClrLineasEspe; }
            set { mioClrLineasEspe = value;
            mioPenLineasEspe = null;
            }
        }
        [DataMember]
        private string ivstrClrLineasEspe
        {
            get { return SerializationHelper.ColorSerializado(this.ioClrLineasEspe); }
            set { ioClrLineasEspe = SerializationHelper.ColorDeSerializado(value); }
        }
        private Color mioClrPuntoSeleccionado;        
        public Color ioClrPuntoSeleccionado
        {
            get { return mioClrPuntoSeleccionado; }
            set
            {
                mioClrPuntoSeleccionado = value;
                mioPenBordePuntoSeleccionado = null;
            }
        }
        [DataMember]
        private string ivstrClrPuntoSeleccionado
        {
            get { return SerializationHelper.ColorSerializado(this.ioClrPuntoSeleccionado); }
            set { ioClrPuntoSeleccionado = SerializationHelper.ColorDeSerializado(value); }
        }
              
        [DataMember]
        public double ivvalAnchoTotalPunto { get; set; }
        private double mivvalGrosorBordePunto;

        [DataMember]
        public double ivvalGrosorBordePunto
        {
            get { return mivvalGrosorBordePunto; }
            set { mivvalGrosorBordePunto = value; 
                mioPenBordePunto = null;
            }
        }
        [DataMember]
        public eTipoDrPoint ieTipoDrPoint { get; set; }
        #endregion
        #region Texto
        [DataMember]
        public double ivvalFontSize { get; set; }
        private string mivstrFontFamily;
        [DataMember]
        public string ivstrFontFamily
        {
            get 
            { return mivstrFontFamily; }
            set 
            { mivstrFontFamily = value;
              mioTypeFace = null;
            }
        }
        /// <summary>
        /// Built on first read from the family name, with normal style, weight and stretch, and
        /// cleared whenever ivstrFontFamily changes.
        /// </summary>
        private Typeface mioTypeFace = null;
        public  Typeface ioTypeFace
        { get
            {
                if (mioTypeFace == null)
                {
                    mioTypeFace = new Typeface(
                          ColorSchema.ioFontFamilyDeStrFont(this.ivstrFontFamily)
                        , FontStyles.Normal
                        , FontWeights.Normal
                        , FontStretches.Normal);
                }
            
                return mioTypeFace;
            }
        }
        #endregion
        #region Brushes y Pens
        private Brush mioBrushInteriorPunto = null;
        public Brush ioBrushInteriorPunto
        {
            get
            {
                // A Transparent interior yields null, meaning points get no fill; otherwise a
                // solid brush is built once and frozen so it can be shared and cannot change.
                if (mioBrushInteriorPunto == null && ioClrInteriorPunto != Colors.Transparent)
                {
                    mioBrushInteriorPunto = new SolidColorBrush(ioClrInteriorPunto);
                    mioBrushInteriorPunto.Freeze();
                }
                return mioBrushInteriorPunto;
            }
            set { mioBrushInteriorPunto = value; }
        }

        private Pen mioPenBordePunto = null;
        public Pen ioPenBordePunto
        {
            // Combines the border color and ivvalGrosorBordePunto; either setter clears the cache
            // so the next read builds a new frozen pen.
            get { if (mioPenBordePunto == null)
                {
                   mioPenBordePunto =new Pen(new SolidColorBrush(ioClrBordePunto), ivvalGrosorBordePunto);
                   mioPenBordePunto.Freeze();
                }
                return mioPenBordePunto;
            }
            set { mioPenBordePunto = value; }
        }

        private Brush mioBrushInteriorPuntoSeleccionado = null;
        public Brush ioBrushInteriorPuntoSeleccionado
        {
            get { 
                if (mioBrushInteriorPuntoSeleccionado == null)
                {
                    // Left unfrozen because it is animated; the same animated brush is returned to
                    // every caller, so all selected points pulse together.
                    mioBrushInteriorPuntoSeleccionado = new SolidColorBrush();

                    // Each one-second run goes from the interior color to the selected color, and
                    // AutoReverse plays it back, so one full pulse takes two seconds and repeats
                    // forever.
                    ColorAnimation oCA = new ColorAnimation();
                    Color oTmp = this.ioClrPuntoSeleccionado; //para windows 7 si no peta en la transformación
                    oCA.From = this.ioClrInteriorPunto;
                    oCA.To = oTmp;
                    oCA.RepeatBehavior = RepeatBehavior.Forever;
                    oCA.AutoReverse = true;
                    oCA.Duration = new Duration(new TimeSpan(0,0,1));

                    mioBrushInteriorPuntoSeleccionado.BeginAnimation(SolidColorBrush.ColorProperty, oCA);
                }
                return mioBrushInteriorPuntoSeleccionado;
            }
            set { mioBrushInteriorPuntoSeleccionado = value; }
        }

        private Pen mioPenBordePuntoSeleccionado = null;
        public Pen ioPenBordePuntoSeleccionado
        {
            get
            {
                // Uses the selected color with the same width as the normal border, so a selected
                // point keeps its outline size.
                if (mioPenBordePuntoSeleccionado == null)
                {
                    mioPenBordePuntoSeleccionado = new Pen(new SolidColorBrush(ioClrPuntoSeleccionado), ivvalGrosorBordePunto);
                    mioPenBordePuntoSeleccionado.Freeze();
                }
                return mioPenBordePuntoSeleccionado;
            }
            set { mioPenBordePuntoSeleccionado = value; }
        }
        private Pen mioPenLineasEspe = null;
        public Pen ioPenLineasEspe
        {
            get
            {
                // The special lines always use a 2-unit dashed pen; only their color comes from
                // the style.
                if (mioPenLineasEspe == null)
                {
                    mioPenLineasEspe = new Pen(new SolidColorBrush(ioClrLineasEspe), 2);
                    mioPenLineasEspe.DashStyle = DashStyles.Dash;
                    mioPenLineasEspe.Freeze();
                }
                return mioPenLineasEspe;
            }
            set { mioPenLineasEspe = value;  }
        }
        #endregion
    }


    [DataContract]
    public class XYPref :IXYPref
    {
        public XYPref() {}

        /// <summary>
        /// The flag is not read. Both axes are shown, and the special X lines and their labels are
        /// hidden; the Y flags keep their false default.
        /// </summary>
        public XYPref(bool vivblnCargarDefaults)
        {

            ivblnMostrarEjeX = true;
            ivblnMostrarEjeY = true;
            ivblnMostrarEspeX = false;
            ivblnMostrarLabelsEspeX = false;
        }

        [DataMember]
        public string ivstrTitulo { get; set; }
        [DataMember]
        public string ivstrSubTitulo { get; set; }
       
        /*Establecemos si mostraremos la NetGrid */
        [DataMember]
        public bool ivblnMostrarEspeX { get; set; }
        [DataMember]
        public bool ivblnMostrarLabelsEspeX { get; set; }
        [DataMember]
        public bool ivblnMostrarEspeY { get; set; }
        [DataMember]
        public bool ivblnMostrarLabelsEspeY { get; set; }

        /*Establecemos si mostraremos los Ejes principales */
        [DataMember]
        public bool ivblnMostrarEjeX { get; set; }
        [DataMember]
        public bool ivblnMostrarEjeY { get; set; }
     }

}
