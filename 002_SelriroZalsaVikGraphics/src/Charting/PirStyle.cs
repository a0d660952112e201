/*
 * Holds the colours, border width and font sizes of a pie, pyramid or radar chart and persists
 * them through a DataContract. Colours travel as private strings converted by SerializationHelper,
 * and setting the schema code (also on load) reapplies the four schema colours through
 * AsignarSchema. Pens, brushes and the typeface are built fresh from the current values on each
 * read.
 */
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Colours, border width and fonts of a pie, pyramid or radar. Colours are stored as strings;
    /// pens, brushes and the typeface are built from the current values.
    /// </summary>
    [DataContract]
    public class PirStyle : IPirStyle
    {
        /// <summary>
        /// Members are applied alphabetically on load, so ivcodSchema comes before the ivstrClr*
        /// strings and the saved colours win over the schema's.
        /// </summary>
        [DataMember]
        public string ivcodSchema
        {
            get { return mivcodSchema; }
            // Null or empty applies ColorSchema.Instancia and keeps an empty code; any other value
            // builds a ColorSchema from it.
            set { if (string.IsNullOrEmpty(value)) AsignarSchema(null); else AsignarSchema(new ColorSchema(value)); }
        }
        private string mivcodSchema;

        [DataMember]
        public double ivvalAnchoBordeSegmento { get; set; }
        /// <summary>
        /// The colours have no DataMember; the private ivstrClr* proxies below carry them through
        /// serialization.
        /// </summary>
        public Color ioClrInteriorSegmento { get; set; }
        public Color ioClrBordeSegmento { get; set; }
        public Color ioClrFont { get; set; }
        public Color ioClrEjeRadar { get; set; }
        [DataMember]
        public string ivstrFontFamily { get; set; }
        [DataMember]
        public double ivvalFontSizeTitulo { get; set; }
        [DataMember]
        public double ivvalFontSizeSubTitulo { get; set; }
        [DataMember]
        public double ivvalFontSizeLabel { get; set; }

        /// <summary>
        /// The serializer reads and writes this private string, which converts to and from the
        /// public colour.
        /// </summary>
        [DataMember]
        private string ivstrClrInteriorSegmento { get { return SerializationHelper.ColorSerializado(ioClrInteriorSegmento); } set { ioClrInteriorSegmento = SerializationHelper.ColorDeSerializado(value); } }
        [DataMember]
        private string ivstrClrBordeSegmento { get { return SerializationHelper.ColorSerializado(ioClrBordeSegmento); } set { ioClrBordeSegmento = SerializationHelper.ColorDeSerializado(value); } }
        [DataMember]
        private string ivstrClrFont { get { return SerializationHelper.ColorSerializado(ioClrFont); } set { ioClrFont = SerializationHelper.ColorDeSerializado(value); } }
        [DataMember]
        private string ivstrClrEjeRadar { get { return SerializationHelper.ColorSerializado(ioClrEjeRadar); } set { ioClrEjeRadar = SerializationHelper.ColorDeSerializado(value); } }

        /// <summary>
        /// There are no style or weight settings: the typeface always uses Normal style, weight and
        /// stretch.
        /// </summary>
        public Typeface ioTypeFace { get { return new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal); } }
        public Brush ioBrushFont { get { return CyladorChartUtils.ioBrushDeClr(ioClrFont); } }
        public Brush ioBrushInteriorSegmento { get { return CyladorChartUtils.ioBrushDeClr(ioClrInteriorSegmento); } }
        /// <summary>
        /// The segment border width comes from ivvalAnchoBordeSegmento, which is 1 after the
        /// defaults constructor.
        /// </summary>
        public Pen ioPenBordeSegmento { get { return CyladorChartUtils.ioPenDeColorYGrosor(ioClrBordeSegmento, ivvalAnchoBordeSegmento); } }
        /// <summary>
        /// The radar axis pen always has width 1, whatever the other settings are.
        /// </summary>
        public Pen ioPenEjeRadar { get { return CyladorChartUtils.ioPenDeColorYGrosor(ioClrEjeRadar, 1); } }

        /// <summary>
        /// Sets nothing, leaving type defaults; deserialization bypasses constructors as well.
        /// </summary>
        public PirStyle() { }

        /// <summary>The argument is ignored: schema colours, Verdana and default sizes.</summary>
        public PirStyle(bool vivblnCargarDefaults)
        {
            // Runs first so the colours come from ColorSchema.Instancia; the remaining lines set
            // the font and sizes, which the schema does not touch.
            AsignarSchema(null);
            ivstrFontFamily = "Verdana";
            ivvalFontSizeTitulo = 16;
            ivvalFontSizeSubTitulo = 12;
            ivvalFontSizeLabel = 10;
            ivvalAnchoBordeSegmento = 1;
        }

        /// <summary>
        /// Only the four colours and the schema code change; font, sizes and border width are kept.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            ColorSchema loColorSchema = vioColorSchema ?? ColorSchema.Instancia;
            // Segment interior takes the line-graph foreground, border and text take the main
            // foreground, and the radar axis takes the panel foreground.
            ioClrInteriorSegmento = loColorSchema.ioClr02FgLineGraph.ioClr;
            ioClrBordeSegmento = loColorSchema.ioClr04FgPpalYTextBox.ioClr;
            ioClrFont = loColorSchema.ioClr04FgPpalYTextBox.ioClr;
            ioClrEjeRadar = loColorSchema.ioClr05FgPnl.ioClr;
            // An empty code is kept when no schema is passed, even though Instancia's colours were
            // applied.
            mivcodSchema = vioColorSchema == null ? "" : vioColorSchema.ivcodSchema;
        }
    }
}
