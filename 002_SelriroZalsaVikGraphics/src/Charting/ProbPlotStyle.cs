/*
 * Holds the look of a probability plot (colours, line widths, font, point marker and size) and
 * builds WPF pens, brushes and a typeface from those values on first use. Colours are public Color
 * properties, but they serialize through private string members that SerializationHelper converts.
 * The schema code is serialized as well, and setting it reapplies a ColorSchema. Each colour or
 * width setter nulls the cached objects built from that value, so the next getter rebuilds them.
 * AsignarSchema is the shared path that loads the schema-driven values and clears every cache.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Animation;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class ProbPlotStyle : IProbPlotStyle
    {
        [DataMember]
        public string ivcodSchema
        {
            get { return mivcodSchema; }
            // Null or empty falls back to the default schema. This setter overwrites colours, font
            // family and regression width, so serialized values only survive if they are applied
            // after it; DataContractSerializer's default alphabetical order puts ivcodSchema
            // before the ivstr and ivval members.
            set { if (string.IsNullOrEmpty(value)) AsignarSchema(null); else AsignarSchema(new ColorSchema(value)); }
        }
        /// <summary>
        /// Written only by AsignarSchema, and set to "" rather than null when the default schema is
        /// used.
        /// </summary>
        private string mivcodSchema;

        public Color ioClrLineaRegresion
        {
            get { return mioClrLineaRegresion; }
            set { mioClrLineaRegresion = value; mioPenLineaRegresion = null; }
        }
        private Color mioClrLineaRegresion;
        /// <summary>
        /// The setter goes through the public property, so deserializing a colour also clears the
        /// cached pen.
        /// </summary>
        [DataMember]
        private string ivstrClrLineaRegresion { get { return SerializationHelper.ColorSerializado(ioClrLineaRegresion); } set { ioClrLineaRegresion = SerializationHelper.ColorDeSerializado(value); } }

        [DataMember]
        public double ivvalAnchoLineaRegresion
        {
            get { return mivvalAnchoLineaRegresion; }
            set { mivvalAnchoLineaRegresion = value; mioPenLineaRegresion = null; }
        }
        private double mivvalAnchoLineaRegresion;

        public Color ioClrInteriorPunto
        {
            get { return mioClrInteriorPunto; }
            // The interior colour is also the From colour of the animated selected brush, so both
            // caches are dropped.
            set { mioClrInteriorPunto = value; mioBrushInteriorPunto = null; mioBrushInteriorPuntoSeleccionado = null; }
        }
        private Color mioClrInteriorPunto;
        [DataMember]
        private string ivstrClrInteriorPunto { get { return SerializationHelper.ColorSerializado(ioClrInteriorPunto); } set { ioClrInteriorPunto = SerializationHelper.ColorDeSerializado(value); } }

        public Color ioClrBordePunto { get { return mioClrBordePunto; } set { mioClrBordePunto = value; } }
        private Color mioClrBordePunto;
        [DataMember]
        private string ivstrClrBordePunto { get { return SerializationHelper.ColorSerializado(ioClrBordePunto); } set { ioClrBordePunto = SerializationHelper.ColorDeSerializado(value); } }

        public Color ioClrLineasEspe
        {
            get { return mioClrLineasEspe; }
            set { mioClrLineasEspe = value; mioPenLineasEspe = null; }
        }
        private Color mioClrLineasEspe;

        [DataMember]
        private string ivstrClrLineasEspe { get { return SerializationHelper.ColorSerializado(ioClrLineasEspe); } set { ioClrLineasEspe = SerializationHelper.ColorDeSerializado(value); } }

        public Color ioClrLineasEstimadores
        {
            get { return mioClrLineasEstimadores; }
            set { mioClrLineasEstimadores = value; mioPenLineasEstimadores = null; }
        }
        private Color mioClrLineasEstimadores;

        [DataMember]
        private string ivstrClrLineasEstimadores { get { return SerializationHelper.ColorSerializado(ioClrLineasEstimadores); } set { ioClrLineasEstimadores = SerializationHelper.ColorDeSerializado(value); } }

        public Color ioClrPuntoSeleccionado
        {
            get { return mioClrPuntoSeleccionado; }
            // The selected border pen and the blinking brush both use this colour, so both go.
            set { mioClrPuntoSeleccionado = value; mioPenBordePuntoSeleccionado = null; mioBrushInteriorPuntoSeleccionado = null; }
        }
        private Color mioClrPuntoSeleccionado;
        [DataMember]
        private string ivstrClrPuntoSeleccionado { get { return SerializationHelper.ColorSerializado(ioClrPuntoSeleccionado); } set { ioClrPuntoSeleccionado = SerializationHelper.ColorDeSerializado(value); } }

        /// <summary>
        /// No cached object is built from this value here, so its setter has no cache to clear.
        /// </summary>
        [DataMember]
        public double ivvalAnchoTotalPunto { get; set; }

        [DataMember]
        public double ivvalGrosorBordePunto
        {
            get { return mivvalGrosorBordePunto; }
            // The normal and selected border pens share this thickness, so both are rebuilt.
            set { mivvalGrosorBordePunto = value; mioPenBordePunto = null; mioPenBordePuntoSeleccionado = null; }
        }
        private double mivvalGrosorBordePunto;

        [DataMember]
        public eTipoDrPoint ieTipoDrPoint { get; set; }

        [DataMember]
        public double ivvalFontSize { get; set; }

        [DataMember]
        public string ivstrFontFamily { get { return mivstrFontFamily; } set { mivstrFontFamily = value; mioTypeFace = null; } }
        private string mivstrFontFamily;

        // Campos Derivados:
        public Pen ioPenLineaRegresion
        {
            get
            {
                // Built lazily and frozen, which makes it immutable and shareable. A pen assigned
                // through the setter is kept until a colour or width setter, or AsignarSchema,
                // clears it.
                if (mioPenLineaRegresion == null) { mioPenLineaRegresion = new Pen(new SolidColorBrush(ioClrLineaRegresion), ivvalAnchoLineaRegresion); mioPenLineaRegresion.Freeze(); }
                return mioPenLineaRegresion;
            }
            set { mioPenLineaRegresion = value; }
        }
        private Pen mioPenLineaRegresion = null;

        public Typeface ioTypeFace
        {
            get
            {
                // There is no setter, so the typeface changes only after ivstrFontFamily is
                // assigned.
                if (mioTypeFace == null) { mioTypeFace = new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal); }
                return mioTypeFace;
            }
        }
        private Typeface mioTypeFace = null;

        public Brush ioBrushInteriorPunto
        {
            get
            {
                // A transparent interior yields a null brush, meaning no fill. The cache then
                // stays null, so this check runs on every call; after AsignarSchema the interior
                // is Transparent, so the getter returns null until an opaque colour is set.
                if (mioBrushInteriorPunto == null && ioClrInteriorPunto != Colors.Transparent)
                { mioBrushInteriorPunto = new SolidColorBrush(ioClrInteriorPunto); mioBrushInteriorPunto.Freeze(); }
                return mioBrushInteriorPunto;
            }
            set { mioBrushInteriorPunto = value; }
        }
        private Brush mioBrushInteriorPunto = null;

        public Pen ioPenBordePunto
        {
            get
            {
                if (mioPenBordePunto == null) { mioPenBordePunto = new Pen(new SolidColorBrush(ioClrBordePunto), ivvalGrosorBordePunto); mioPenBordePunto.Freeze(); }
                return mioPenBordePunto;
            }
            set { mioPenBordePunto = value; }
        }
        private Pen mioPenBordePunto = null;

        public Brush ioBrushInteriorPuntoSeleccionado
        {
            get
            {
                // This brush is not frozen, because a brush with a running animation must stay
                // mutable. It loops from the interior colour to the selected colour and back
                // without end.
                if (mioBrushInteriorPuntoSeleccionado == null)
                {
                    mioBrushInteriorPuntoSeleccionado = new SolidColorBrush();

                    ColorAnimation a = new ColorAnimation();
                    // Both colours are captured now, so later changes reach the brush only because
                    // their setters null this cache.
                    var clrOtro = ioClrPuntoSeleccionado;
                    a.From = ioClrInteriorPunto;
                    a.To = clrOtro;
                    a.RepeatBehavior = RepeatBehavior.Forever;
                    a.AutoReverse = true;
                    // One second for each direction, so with AutoReverse a full blink cycle takes
                    // two seconds.
                    a.Duration = new Duration(new TimeSpan(0, 0, 1));
                    mioBrushInteriorPuntoSeleccionado.BeginAnimation(SolidColorBrush.ColorProperty, a);
                }
                return mioBrushInteriorPuntoSeleccionado;
            }
            set { mioBrushInteriorPuntoSeleccionado = value; }
        }
        private Brush mioBrushInteriorPuntoSeleccionado = null;

        public Pen ioPenBordePuntoSeleccionado
        {
            get
            {
                // Differs from ioPenBordePunto only in colour; the width is the same
                // ivvalGrosorBordePunto.
                if (mioPenBordePuntoSeleccionado == null) { mioPenBordePuntoSeleccionado = new Pen(new SolidColorBrush(ioClrPuntoSeleccionado), ivvalGrosorBordePunto); mioPenBordePuntoSeleccionado.Freeze(); }
                return mioPenBordePuntoSeleccionado;
            }
            set { mioPenBordePuntoSeleccionado = value; }
        }
        private Pen mioPenBordePuntoSeleccionado = null;

        public Pen ioPenLineasEspe
        {
            get
            {
                if (mioPenLineasEspe == null)
                {
                    // Width 2 and the dash pattern are fixed; only the colour comes from the
                    // style.
                    mioPenLineasEspe = new Pen(new SolidColorBrush(ioClrLineasEspe), 2); mioPenLineasEspe.DashStyle = DashStyles.Dash; mioPenLineasEspe.Freeze();
                }
                return mioPenLineasEspe;
            }
            set { mioPenLineasEspe = value; }
        }
        private Pen mioPenLineasEspe = null;

        public Pen ioPenLineasEstimadores
        {
            get
            {
                if (mioPenLineasEstimadores == null)
                {
                    // Dash-dot-dot keeps the estimator lines visually distinct from the dashed
                    // spec lines.
                    mioPenLineasEstimadores = new Pen(new SolidColorBrush(ioClrLineasEstimadores), 2); mioPenLineasEstimadores.DashStyle = DashStyles.DashDotDot; mioPenLineasEstimadores.Freeze();
                }
                return mioPenLineasEstimadores;
            }
            set { mioPenLineasEstimadores = value; }
        }
        private Pen mioPenLineasEstimadores = null;

        public ProbPlotStyle() { }

        /// <summary>
        /// The argument is not read. The values set after AsignarSchema are not touched by that
        /// method, so assigning a schema later keeps them.
        /// </summary>
        public ProbPlotStyle(bool vivblnCargarDefaults)
        {
            AsignarSchema(null);
            ivvalGrosorBordePunto = 2;
            ivvalAnchoTotalPunto = 7;
            ivvalFontSize = 10;
            ieTipoDrPoint = eTipoDrPoint.Cruz45;
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // A null argument selects the shared ColorSchema.Instancia.
            ColorSchema ioSchema = vioColorSchema == null ? ColorSchema.Instancia : vioColorSchema;

            ivstrFontFamily = ioSchema.ivstrFontChart;
            // Indexes 2, 0 and 1 of the same coClrContrastandoCon(1) result give the border,
            // estimator and regression colours.
            ioClrBordePunto = ioSchema.coClrContrastandoCon(1)[2];
            ioClrInteriorPunto = Colors.Transparent;
            ioClrLineasEspe = ioSchema.ioClr02FgLineGraph.ioClr;
            ioClrLineasEstimadores = ioSchema.coClrContrastandoCon(1)[0];
            ioClrLineaRegresion = ioSchema.coClrContrastandoCon(1)[1];
            // By default the selected border pen matches the normal border, and the selected brush
            // blinks between transparent and the border colour.
            ioClrPuntoSeleccionado = ioClrBordePunto;
            ivvalAnchoLineaRegresion = 2;

            // The ioClrBordePunto setter clears no cache, so this reset is what makes the border
            // pen pick up the new border colour; the other lines repeat what the setters already
            // did.
            mioBrushInteriorPunto = null;   // Se inicializan los campos derivados
            mioBrushInteriorPuntoSeleccionado = null;
            mioPenBordePunto = null;
            mioPenBordePuntoSeleccionado = null;
            mioPenLineasEspe = null;
            mioPenLineasEstimadores = null;
            mioPenLineaRegresion = null;

            // Stored last, so the code reflects the schema just applied. Storing "" for the
            // default makes the value round-trip through the IsNullOrEmpty check in the setter.
            if (vioColorSchema == null) mivcodSchema = ""; else mivcodSchema = vioColorSchema.ivcodSchema;
        }
    }
}
