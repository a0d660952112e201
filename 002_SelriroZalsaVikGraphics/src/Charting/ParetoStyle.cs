/*
 * Holds the colours, fonts and line widths of a Pareto chart and persists them through a
 * DataContract. WPF colours, font styles and weights are not serialized directly: private string
 * properties marked DataMember convert them through SerializationHelper on save and on load.
 * Setting the schema code, including during deserialization, calls AsignarSchema, which overwrites
 * the five colours from a ColorSchema. Pens, brushes and typefaces are new objects built on each
 * read from the current values, so they always reflect the latest settings.
 */
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Colours and fonts of a Pareto chart: bars' data texts, cumulative line and the labels box.
    /// Colours are stored as strings; pens, brushes and typefaces are built from the current values.
    /// </summary>
    [DataContract]
    public class ParetoStyle : IParetoStyle
    {
        /// <summary>
        /// DataContractSerializer applies members without an Order alphabetically, so ivcodSchema
        /// is set before the ivstrClr* strings; the saved colours then overwrite whatever the
        /// schema assigned.
        /// </summary>
        [DataMember]
        public string ivcodSchema
        {
            get { return mivcodSchema; }
            // Null or empty uses ColorSchema.Instancia and leaves the stored code empty; a round
            // trip therefore writes an empty code, and on load the same branch runs again and
            // takes Instancia's colours as they are at that time.
            set { if (string.IsNullOrEmpty(value)) AsignarSchema(null); else AsignarSchema(new ColorSchema(value)); }
        }
        /// <summary>
        /// Written only by AsignarSchema; the property setter never stores the value directly.
        /// </summary>
        private string mivcodSchema;

        /// <summary>
        /// The colour properties carry no DataMember; they are saved and loaded through the
        /// ivstrClr* properties further down.
        /// </summary>
        public Color ioClrLineaAcumulada { get; set; }
        public Color ioClrFontDatosClase { get; set; }
        public Color ioClrFondo { get; set; }
        [DataMember] public double ivvalRadioRectClase { get; set; }
        [DataMember] public double ivvalAnchoLineaAcumulada { get; set; }
        [DataMember] public string ivstrFontFamilyDatosClase { get; set; }
        [DataMember] public double ivvalFontSizeDatosClase { get; set; }
        public FontStyle ieFontStyleDatosClase { get; set; }
        public FontWeight ieFontWeightDatosClase { get; set; }
        public Color ioClrBordeYTextoCuadroLabels { get; set; }
        public Color ioClrInteriorCuadroLabels { get; set; }
        [DataMember] public string ivstrFontFamilyCuadroLabels { get; set; }
        [DataMember] public double ivvalFontSizeCuadroLabels { get; set; }
        public FontStyle ieFontStyleCuadroLabels { get; set; }
        public FontWeight ieFontWeightCuadroLabels { get; set; }
        [DataMember] public double ivvalAnchoBordeCuadroLabels { get; set; }

        /// <summary>
        /// The serializer reads and writes these private proxies: each getter turns the current
        /// colour into a string and each setter writes the parsed value back into the public
        /// property.
        /// </summary>
        [DataMember] private string ivstrClrLineaAcumulada { get { return SerializationHelper.ColorSerializado(ioClrLineaAcumulada); } set { ioClrLineaAcumulada = SerializationHelper.ColorDeSerializado(value); } }
        [DataMember] private string ivstrClrFontDatosClase { get { return SerializationHelper.ColorSerializado(ioClrFontDatosClase); } set { ioClrFontDatosClase = SerializationHelper.ColorDeSerializado(value); } }
        [DataMember] private string ivstrClrFondo { get { return SerializationHelper.ColorSerializado(ioClrFondo); } set { ioClrFondo = SerializationHelper.ColorDeSerializado(value); } }
        [DataMember] private string ivstrClrBordeYTextoCuadroLabels { get { return SerializationHelper.ColorSerializado(ioClrBordeYTextoCuadroLabels); } set { ioClrBordeYTextoCuadroLabels = SerializationHelper.ColorDeSerializado(value); } }
        [DataMember] private string ivstrClrInteriorCuadroLabels { get { return SerializationHelper.ColorSerializado(ioClrInteriorCuadroLabels); } set { ioClrInteriorCuadroLabels = SerializationHelper.ColorDeSerializado(value); } }
        /// <summary>
        /// Font style and weight are saved with ToString and read back through the matching
        /// SerializationHelper parser.
        /// </summary>
        [DataMember] private string ivstrFontStyleDatosClase { get { return ieFontStyleDatosClase.ToString(); } set { ieFontStyleDatosClase = SerializationHelper.FontStyleDeserializado(value); } }
        [DataMember] private string ivstrFontWeightDatosClase { get { return ieFontWeightDatosClase.ToString(); } set { ieFontWeightDatosClase = SerializationHelper.FontWeightDeserializado(value); } }
        [DataMember] private string ivstrFontStyleCuadroLabels { get { return ieFontStyleCuadroLabels.ToString(); } set { ieFontStyleCuadroLabels = SerializationHelper.FontStyleDeserializado(value); } }
        [DataMember] private string ivstrFontWeightCuadroLabels { get { return ieFontWeightCuadroLabels.ToString(); } set { ieFontWeightCuadroLabels = SerializationHelper.FontWeightDeserializado(value); } }

        /// <summary>
        /// A new Typeface is built from the family name, style and weight on every read; the
        /// stretch is always Normal.
        /// </summary>
        public Typeface ioTypeFaceDatosClase { get { return new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamilyDatosClase), ieFontStyleDatosClase, ieFontWeightDatosClase, FontStretches.Normal); } }
        public Typeface ioTypeFaceCuadroLabels { get { return new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamilyCuadroLabels), ieFontStyleCuadroLabels, ieFontWeightCuadroLabels, FontStretches.Normal); } }
        /// <summary>
        /// A new pen is built on each read from the current colour and width, so width changes show
        /// up without further steps.
        /// </summary>
        public Pen ioPenLineaAcumulada { get { return CyladorChartUtils.ioPenDeColorYGrosor(ioClrLineaAcumulada, ivvalAnchoLineaAcumulada); } }
        public Brush ioBrushTxtLineaAcumulada { get { return CyladorChartUtils.ioBrushDeClr(ioClrLineaAcumulada); } }
        /// <summary>
        /// Background brush for the cumulative line's text, taken from the chart's background
        /// colour.
        /// </summary>
        public Brush ioBrushTxtBgLineaAcumulada { get { return CyladorChartUtils.ioBrushDeClr(ioClrFondo); } }
        public Brush ioBrushFontCuadroLabels { get { return CyladorChartUtils.ioBrushDeClr(ioClrBordeYTextoCuadroLabels); } }
        public Brush ioBrushInteriorCuadroLabels { get { return CyladorChartUtils.ioBrushDeClr(ioClrInteriorCuadroLabels); } }
        /// <summary>
        /// The labels box uses one colour for both its border and its text, with the border drawn
        /// at ivvalAnchoBordeCuadroLabels.
        /// </summary>
        public Pen ioPenBordeYTextoCuadroLabels { get { return CyladorChartUtils.ioPenDeColorYGrosor(ioClrBordeYTextoCuadroLabels, ivvalAnchoBordeCuadroLabels); } }

        /// <summary>
        /// Sets nothing. DataContract deserialization does not run constructors either, so values
        /// missing from the saved data keep their type defaults.
        /// </summary>
        public ParetoStyle() { }

        /// <summary>The argument is ignored: schema colours, Verdana and default sizes.</summary>
        public ParetoStyle(bool vivblnCargarDefaults)
        {
            // Runs first, so the colours come from ColorSchema.Instancia and the code stays empty;
            // the lines below set the fonts, sizes and widths, which the schema never touches.
            AsignarSchema(null);
            ivstrFontFamilyDatosClase = ivstrFontFamilyCuadroLabels = "Verdana";
            ivvalFontSizeDatosClase = ivvalFontSizeCuadroLabels = 10;
            ieFontStyleDatosClase = ieFontStyleCuadroLabels = FontStyles.Normal;
            ieFontWeightDatosClase = ieFontWeightCuadroLabels = FontWeights.Normal;
            ivvalRadioRectClase = 2;
            ivvalAnchoLineaAcumulada = 2;
            ivvalAnchoBordeCuadroLabels = 1;
        }

        /// <summary>
        /// Replaces only the five colours and the schema code; fonts, sizes and widths are left
        /// unchanged.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            ColorSchema loColorSchema = vioColorSchema ?? ColorSchema.Instancia;
            // The cumulative line takes the line-graph foreground; the data texts and the labels
            // box's border and text take the main foreground; the background and the box interior
            // take the main background.
            ioClrLineaAcumulada = loColorSchema.ioClr02FgLineGraph.ioClr;
            ioClrFontDatosClase = loColorSchema.ioClr04FgPpalYTextBox.ioClr;
            ioClrFondo = loColorSchema.ioClr01BkPpalYTextBox.ioClr;
            ioClrBordeYTextoCuadroLabels = loColorSchema.ioClr04FgPpalYTextBox.ioClr;
            ioClrInteriorCuadroLabels = loColorSchema.ioClr01BkPpalYTextBox.ioClr;
            // The stored code stays empty when no schema is passed, even though Instancia's
            // colours were applied.
            mivcodSchema = vioColorSchema == null ? "" : vioColorSchema.ivcodSchema;
        }
    }
}
