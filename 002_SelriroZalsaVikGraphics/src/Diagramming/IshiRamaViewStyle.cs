/*
 * Describes the text and color style of a diagram branch view and turns it into cached WPF drawing
 * objects. Colors and font style and weight are kept as typed fields but serialized through
 * private string properties, while the font family and size and the schema code are serialized
 * directly. Brushes and the typeface are built lazily on first read and discarded by the setters
 * of the values they depend on, so the next read rebuilds them from the current settings. Colors
 * follow a ColorSchema through AsignarSchema, which replaces only colors that still equal the
 * previous schema's.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    [DataContract]
    public class IshiRamaViewStyle : IIshiRamaViewStyle
    {
        /// <summary>
        /// Caches read by ioTypeFace, ioBrush and ioBrushBg; null means the object is rebuilt on
        /// the next read.
        /// </summary>
        private Typeface mioTypeFace = null;
        private Brush mioBrush = null;
        private Brush mioBrushBg = null;
        #region Props
        private string mivcodSchema;
        /// <summary>
        /// The getter returns the code recorded by AsignarSchema; the setter does not store the
        /// value itself but passes a schema built from it, or null when empty, to AsignarSchema,
        /// which records the code and resyncs the colors.
        /// </summary>
        [DataMember]
        public string ivcodSchema
        {
            get { return mivcodSchema; }
            set
            {
                if (String.IsNullOrEmpty(value))
                    AsignarSchema(null);
                else
                    AsignarSchema(new ColorSchema(value));
            }
        }
        private Color mioClrFont;
        public Color ioClrFont
        {
            get { return mioClrFont; }
            set
            {
                mioClrFont = value;
                mioBrush = null;
            }
        }
        /// <summary>
        /// Serialized form of the font color; setting it goes through ioClrFont so the cached brush
        /// is dropped.
        /// </summary>
        [DataMember]
        private string ivstrClrFont
        {
            get { return mioClrFont.ColorSerializado(); }
            set { ioClrFont = value.ColorDeSerializado(); }
        }

        private Color mioClrBg;
        public Color ioClrBg
        {
            get { return mioClrBg; }
            set
            {
                mioClrBg = value;
                mioBrushBg = null;
            }
        }
        [DataMember]
        private string ivstrClrBg
        {
            get { return mioClrBg.ColorSerializado(); }
            set { ioClrBg = value.ColorDeSerializado(); }
        }


        [DataMember]
        public double ivvalFontSize { get; set; }


        private FontStyle mieFontStyle;
        public FontStyle ieFontStyle
        {
            get { return mieFontStyle; }
            set
            {
                mieFontStyle = value;
                mioTypeFace = null;
            }
        }
        /// <summary>
        /// The font style is stored as its ToString text and parsed back with
        /// FontStyleDeserializado, going through ieFontStyle so the typeface cache is cleared.
        /// </summary>
        [DataMember]
        private string ivstrFontStyle
        {
            get { return ieFontStyle.ToString(); }
            set { ieFontStyle = value.FontStyleDeserializado(); }
        }

        private FontWeight mieFontWeight;
        public FontWeight ieFontWeight
        {
            get { return mieFontWeight; }
            set
            {
                mieFontWeight = value;
                mioTypeFace = null;
            }
        }
        [DataMember]
        private string ivstrFontWeight
        {
            get { return ieFontWeight.ToString(); }
            set { ieFontWeight = value.FontWeightDeserializado(); }
        }
        private string mivstrFontFamily;
        [DataMember]
        public string ivstrFontFamily
        {
            get { return mivstrFontFamily; }
            set
            {
                mivstrFontFamily = value;
                mioTypeFace = null;
            }
        }
        /// <summary>
        /// The cached typeface uses ieFontStyle and ieFontWeight with normal stretch; their
        /// setters clear the cache so it is rebuilt.
        /// </summary>
        [XmlIgnore]
        public Typeface ioTypeFace
        {
            get
            {
                if (mioTypeFace == null)
                {
                    mioTypeFace = new Typeface(new System.Windows.Media.FontFamily(ivstrFontFamily), ieFontStyle, ieFontWeight, FontStretches.Normal);
                }
                return mioTypeFace;
            }
        }
        #endregion

        #region Brushes
        /// <summary>
        /// Built on first read from ioClrFont and frozen, which makes the WPF brush immutable and
        /// usable across threads; an assigned brush is returned until the next ioClrFont change or
        /// schema sync clears it.
        /// </summary>
        [XmlIgnore]
        public Brush ioBrush
        {
            get
            {
                if (mioBrush == null)
                {
                    mioBrush = new SolidColorBrush(ioClrFont);
                    mioBrush.Freeze();
                }
                return mioBrush;
            }
            set { mioBrush = value; }
        }
        [XmlIgnore]
        public Brush ioBrushBg
        {
            get
            {
                if (mioBrushBg == null)
                {
                    mioBrushBg = new SolidColorBrush(ioClrBg);
                    mioBrushBg.Freeze();
                }
                return mioBrushBg;
            }
            set { mioBrushBg = value; }
        }
        #endregion
        #region initializers
        public IshiRamaViewStyle()
        {

        }

        /// <summary>
        /// Loads defaults: schema colors from the current ColorSchema instance, Segoe UI at size
        /// 12, normal style and weight.
        /// </summary>
        public IshiRamaViewStyle(bool vivblnCargarDefaults)
        {
            AsignarSchema(null);
            ivstrFontFamily = "Segoe UI";
            ivvalFontSize = 12.0;
            ieFontStyle = FontStyles.Normal;
            ieFontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// Operativa que recibe un colorschema y sincroniza los color de la opcion con él. Si recibe un colorschema nulo, sincroniza el colorschema actual
        /// </summary>
        /// <param name="vioColorSchema"></param>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // A null argument syncs to the shared ColorSchema.Instancia instead.
            ColorSchema vioColorSchemaSincronizable = vioColorSchema ?? ColorSchema.Instancia;
            #region Revisa si los colores corresponden a los definidos por el esquema actual. Si no lo son, pasa del proceso de sincronizar los colores antiguos.
            bool vidblDeboAsignarClrFont = true, vidblDeboAsignarClrBg = true;

            // With no recorded schema both colors are replaced; otherwise a color is kept when it
            // differs from the old schema's, treating it as chosen separately. Example: old schema
            // font X, current font Y different from X, background equal to the old schema's: only
            // the background takes the new schema's color.
            if (!String.IsNullOrEmpty(mivcodSchema))
            {
                var vioColorSchemaAntiguo = new ColorSchema(mivcodSchema);

                if (mioClrFont != vioColorSchemaAntiguo.ioClr04FgPpalYTextBox.ioClr)
                    vidblDeboAsignarClrFont = false;
                if (mioClrBg != vioColorSchemaAntiguo.ioClr01BkPpalYTextBox.ioClr)
                    vidblDeboAsignarClrBg = false;
            }
            #endregion
            #region sincroniza los colores
            if (vidblDeboAsignarClrFont)
            {
                mioClrFont = vioColorSchemaSincronizable.ioClr04FgPpalYTextBox.ioClr;
                // Writes the fields directly and clears the brush caches, matching what the
                // ioClrFont and ioClrBg setters do.
                mioBrush = null;
            }
            if (vidblDeboAsignarClrBg)
            {
                mioClrBg = vioColorSchemaSincronizable.ioClr01BkPpalYTextBox.ioClr;
                mioBrushBg = null;
            }
            #endregion
            // Recording an empty code for a null argument means the next call replaces both colors
            // without comparing them.
            if (vioColorSchema == null)
                mivcodSchema = "";
            else
                mivcodSchema = vioColorSchema.ivcodSchema;
        }
        #endregion
    }

}
