/*
 * Keeps the look of a chart axis as a data contract: the colour schema code, the line colour, the
 * font family and the label and title sizes. The brush, the pens and the typeface are built from
 * these values on first read, frozen and cached. Any setter that changes a source value clears the
 * cached objects that depend on it, so they are rebuilt on the next read. AsignarSchema copies the
 * font and the line colour from a ColorSchema, or from ColorSchema.Instancia when given null, and
 * records which schema was used.
 */
using Selriro.ZalsaVik.Wpf;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Media;

namespace Selriro.ZalsaVik.Graphics.Charting {
    [DataContract]
    public class EjeStyle : IEjeStyle {

        /// <summary>
        /// Lazily built objects; null means the object is rebuilt on its next read.
        /// </summary>
        Typeface mioTypeFace = null;
        SolidColorBrush mioBrush = null;
        Pen mioPenGridLines = null;
        Pen mioPenLines = null;

        /// <summary>
        /// An empty or null code applies the default ColorSchema.Instancia; any other code builds a
        /// ColorSchema from it, so setting this property also replaces the colour and the font.
        /// </summary>
        [DataMember]
        public string ivcodSchema {
            get { return mivcodSchema; }
            set {
                if (string.IsNullOrEmpty(value)) AsignarSchema(null);
                else AsignarSchema(new ColorSchema(value));
            }
        }

        string mivcodSchema;

        /// <summary>
        /// Clears the brush and both pens so they are rebuilt with the new colour; the typeface is
        /// kept because it does not depend on colour.
        /// </summary>
        public System.Windows.Media.Color ioClr {
            get { return mioClr; }
            set {
                mioClr = value;
                mioBrush = null;
                mioPenLines = null;
                mioPenGridLines = null;
            }
        }

        /// <summary>
        /// Private string form of ioClr, so the colour is serialized through SerializationHelper
        /// and restored through the ioClr setter.
        /// </summary>
        [DataMember]
        string ivstrClr {
            get {
                return SerializationHelper.ColorSerializado(this.ioClr);
            }
            set {
                this.ioClr = SerializationHelper.ColorDeSerializado(value);
            }
        }
        System.Windows.Media.Color mioClr;

        [DataMember]
        public double ivvalFontSizeLabel { get; set; }

        [DataMember]
        public double ivvalFontSizeTitulo { get; set; }

        [DataMember]
        public string ivstrFontFamily {
            get { return mivstrFontFamily; }
            set {
                mivstrFontFamily = value;
                mioTypeFace = null;
            }
        }
        string mivstrFontFamily;

        /// <summary>
        /// TypeFace calculada a partir de mivstrFontFamily
        /// </summary>
        public Typeface ioTypeFace {
            // When ivstrFontFamily changes, the setter sets this field back to null, so the new
            // family is applied on the next read.
            get {
                if (mioTypeFace == null) {
                    mioTypeFace = new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily),
                                            FontStyles.Normal,
                                            FontWeights.Normal,
                                            FontStretches.Normal);
                }
                return mioTypeFace;
            }
        }

        public SolidColorBrush ioBrush {
            get {
                // Freezing makes the brush read-only, so the cached instance can be shared without
                // being changed.
                if (mioBrush == null) {
                    mioBrush = new SolidColorBrush(mioClr);
                    mioBrush.Freeze();
                }
                return mioBrush;
            }
            set {
                mioBrush = value;
            }
        }

        public Pen ioPenGridLines {
            get {
                // The grid colour is the average of the schema background and the axis colour,
                // channel by channel, using integer division. For example, a background of
                // (255,255,255,255) and an axis colour of (255,0,0,0) give (255,127,127,127). The
                // line is 1 wide and dotted.
                if (mioPenGridLines == null) {
                    System.Windows.Media.Color c1 = ColorSchema.Instancia.ioClr01BkPpalYTextBox.ioClr;
                    System.Windows.Media.Color c2 = System.Windows.Media.Color.FromArgb((byte)((c1.A + ioClr.A) / 2),
                                              (byte)((c1.R + ioClr.R) / 2),
                                              (byte)((c1.G + ioClr.G) / 2),
                                              (byte)((c1.B + ioClr.B) / 2));
                    SolidColorBrush oBrushGridLines = new SolidColorBrush(c2);
                    mioPenGridLines = new Pen(oBrushGridLines, 1);
                    mioPenGridLines.DashStyle = DashStyles.Dot;
                    mioPenGridLines.Freeze();
                }
                return mioPenGridLines;
            }
            // A value set here stays until ioClr or AsignarSchema clears it.
            set {
                mioPenGridLines = value;
            }
        }

        public Pen ioPenLines {
            get {
                if (mioPenLines == null) {
                    mioPenLines = new Pen(this.ioBrush, 1);
                    mioPenLines.Freeze();
                }
                return mioPenLines;
            }
            set {
                mioPenLines = value;
            }
        }

        public EjeStyle() { }

        /// <summary>
        /// Use vivblnCargarDefault=true para que siempre cargue los default.
        /// </summary>
        public EjeStyle(bool vivblnCargarDefaults) {
            // Loads the font and the colour from the default schema before setting the sizes, and
            // leaves the schema code empty.
            AsignarSchema(null);
            ivvalFontSizeTitulo = 18;
            ivvalFontSizeLabel = 12;
        }
        /// <summary>
        /// Writes mioClr directly instead of using the ioClr setter, so the cached brush and pens
        /// are cleared by hand below. The ivstrFontFamily setter clears the typeface.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema) {
            ColorSchema oCs = vioColorSchema ?? ColorSchema.Instancia;

            this.ivstrFontFamily = oCs.ivstrFontChart;
            mioClr = oCs.ioClr02FgLineGraph.ioClr;

            this.mioPenLines = null;
            this.mioPenGridLines = null;
            this.mioBrush = null;
            // With a null schema the code is stored as empty, so that writing it back through
            // ivcodSchema applies the default schema again.
            if (vioColorSchema == null) {
                mivcodSchema = "";
            } else {
                this.mivcodSchema = vioColorSchema.ivcodSchema;
            }
        }
    }
}
