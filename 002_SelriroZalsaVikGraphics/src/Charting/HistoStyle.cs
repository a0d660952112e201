/*
 * Holds the serializable look of one histogram: colours for class interiors, class borders,
 * Gaussian and CP curves, frequency polygon, specification and estimator lines, plus widths, a
 * radius, a label size and a font. Each colour lives in a private field and is serialized through
 * a private string DataMember. It feeds a lazily built brush or pen that stays cached until a
 * colour setter or AsignarSchema clears it. AsignarSchema sets every colour and the font from a
 * ColorSchema, falling back to ColorSchema.Instancia for null, and records the schema code.
 */
using Selriro.ZalsaVik.Wpf;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class HistoStyle : IHistoStyle
    {
        #region Propiedades

        private string mivcodSchema = null;
        [DataMember]
        public string ivcodSchema
        {
            get
            {
                return mivcodSchema;
            }
            // Unlike the grouped style, this reapplies the schema during loading too. If a
            // serializer sets ivcodSchema before the colour and font strings, the stored values
            // then replace the schema's; in the opposite order the schema wins. Null or empty uses
            // ColorSchema.Instancia and stores "".
            set
            {
                if (string.IsNullOrEmpty(value))
                    AsignarSchema(null);
                else
                    AsignarSchema(new ColorSchema(value));
            }
        }

        private System.Windows.Media.Color mioClrInteriorClase;
        public System.Windows.Media.Color ioClrInteriorClase
        {
            get
            {
                return mioClrInteriorClase;
            }
            set
            {
                // Both the plain and the selected interior brush are built from this colour, so
                // both caches are dropped.
                mioClrInteriorClase = value;
                mioBrushInteriorClase = null; // para forzar la creación de un brush en función del nuevo color
                mioBrushInteriorClaseSel = null; // para forzar la creación de un brush en función del nuevo color
            }
        }
        /// <summary>
        /// Private so only the serializer sees it. Reads give the colour as text from
        /// SerializationHelper, and writes go through the public colour setter so dependent caches
        /// are cleared. The other ivstrClr members below follow the same pattern for their colours.
        /// </summary>
        [DataMember]
        private string ivstrClrInteriorClase
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrInteriorClase);
            }
            set
            {
                ioClrInteriorClase = SerializationHelper.ColorDeSerializado(value);
            }
        }

        private Color mioClrBordeClase;
        public Color ioClrBordeClase
        {
            get
            {
                return mioClrBordeClase;
            }
            set
            {
                mioClrBordeClase = value;
                mioPenBordeClase = null; // para forzar la creación de un pen en función del nuevo color
            }
        }
        [DataMember]
        private string ivstrClrBordeClase
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrBordeClase);
            }
            set
            {
                ioClrBordeClase = SerializationHelper.ColorDeSerializado(value);
            }
        }
        private Color mioClrLineaGauss;
        public Color ioClrLineaGauss
        {
            get
            {
                return mioClrLineaGauss;
            }
            set
            {
                mioClrLineaGauss = value;
                mioPenLineaGauss = null; // para forzar la creación de un pen en función del nuevo color
            }
        }
        [DataMember]
        private string ivstrClrLineaGauss
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrLineaGauss);
            }
            set
            {
                ioClrLineaGauss = SerializationHelper.ColorDeSerializado(value);
            }
        }
        private Color mioClrLineaPoligonoFrecuencia;
        public Color ioClrLineaPoligonoFrecuencia
        {
            get
            {
                return mioClrLineaPoligonoFrecuencia;
            }
            set
            {
                mioClrLineaPoligonoFrecuencia = value;
                mioPenLineaPoligonoFrecuencia = null; // para forzar la creación de un pen en función del nuevo color
            }
        }
        [DataMember]
        private string ivstrClrLineaPoligonoFrecuencia
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrLineaPoligonoFrecuencia);
            }
            set
            {
                ioClrLineaPoligonoFrecuencia = SerializationHelper.ColorDeSerializado(value);
            }
        }
        private Color mioClrLineaGaussCP;
        public Color ioClrLineaGaussCP
        {
            get
            {
                return mioClrLineaGaussCP;
            }
            set
            {
                mioClrLineaGaussCP = value;
                mioPenLineaGaussCP = null; // para forzar la creación de un pen en función del nuevo color
            }
        }
        [DataMember]
        private string ivstrClrLineaGaussCP
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrLineaGaussCP);
            }
            set
            {
                ioClrLineaGaussCP = SerializationHelper.ColorDeSerializado(value);
            }
        }
        private System.Windows.Media.Color mioClrLineasEspe;
        public System.Windows.Media.Color ioClrLineasEspe
        {
            get
            {
                return mioClrLineasEspe;
            }
            set
            {
                mioClrLineasEspe = value;
                mioPenLineasEspe = null; // para forzar la creación de un pen en función del nuevo color
            }
        }
        [DataMember]
        private string ivstrClrLineasEspe
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrLineasEspe);
            }
            set
            {
                ioClrLineasEspe = SerializationHelper.ColorDeSerializado(value);
            }
        }
        private System.Windows.Media.Color mioClrLineasEstimadores;
        public System.Windows.Media.Color ioClrLineasEstimadores
        {
            get
            {
                return mioClrLineasEstimadores;
            }
            set
            {
                mioClrLineasEstimadores = value;
                mioPenLineasEstimadores = null; // para forzar la creación de un pen en función del nuevo color
            }
        }
        [DataMember]
        private string ivstrClrLineasEstimadores
        {
            get
            {
                return SerializationHelper.ColorSerializado(ioClrLineasEstimadores);
            }
            set
            {
                ioClrLineasEstimadores = SerializationHelper.ColorDeSerializado(value);
            }
        }

        [DataMember]
        public double ivvalRadioRectClase { get; set; }
        /// <summary>
        /// Read only when ioPenBordeClase is built, so a new value reaches the pen once the border
        /// colour setter or AsignarSchema has cleared the cache.
        /// </summary>
        [DataMember]
        public double ivvalAnchoBordeClase { get; set; }

        /// <summary>
        /// Width of both Gaussian pens, read when each is built.
        /// </summary>
        [DataMember]
        public double ivvalAnchoLineaGauss { get; set; }
        [DataMember]
        public double ivvalAnchoLineaPoligonoFrecuencia { get; set; }
        
        [DataMember]
        public double ivvalFontSizeLabel { get; set; }

        private string mivstrFontFamily;
        [DataMember]
        public string ivstrFontFamily
        {
            get
            {
                return mivstrFontFamily;
            }
            set
            {
                // Dropping the cached Typeface makes the next read of ioTypeFace rebuild it;
                // AsignarSchema relies on this by assigning through this property rather than the
                // field.
                mivstrFontFamily = value;
                mioTypeFace = null;
            }
        }

        private Typeface mioTypeFace = null;
        public Typeface ioTypeFace
        {
            get
            {
                if (mioTypeFace == null)
                {
                    // Built once per font family with normal style, weight and stretch, so only
                    // the family varies.
                    mioTypeFace = new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily),
                        FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                }
                return mioTypeFace;
            }
        }
        
        private Brush mioBrushInteriorClase = null;
        public Brush ioBrushInteriorClase
        {
            get
            {
                if (mioBrushInteriorClase == null)
                {
                    // RenderCapability.Tier keeps the rendering tier in its high word, so shifting
                    // right by 16 gives 0 when there is no hardware acceleration. For example, a
                    // Tier of 0x00020000 gives 2 and selects the gradient; on tier 0 a flat brush
                    // of the interior colour is used.
                    if (System.Windows.Media.RenderCapability.Tier >> 16 == 0)
                        mioBrushInteriorClase = new SolidColorBrush(mioClrInteriorClase);
                    else
                        mioBrushInteriorClase = new LinearGradientBrush(mioClrBordeClase, mioClrInteriorClase, 90);
                    // Frozen only when built here; a brush assigned through the setter is returned
                    // as given.
                    mioBrushInteriorClase.Freeze();
                }

                return mioBrushInteriorClase;
            } // get

            set
            {
                mioBrushInteriorClase = value;
            }
        }
        private Brush mioBrushInteriorClaseSel = null;
        public Brush ioBrushInteriorClaseSel
        {
            get
            {
                if (mioBrushInteriorClaseSel == null)
                {
                    // Not frozen, because the brush carries a running animation, and every read
                    // returns the same live instance. Its colour moves from the interior colour to
                    // the border colour in one second, then back, forever, so a full cycle takes
                    // two seconds.
                    mioBrushInteriorClaseSel = new SolidColorBrush();

                    ColorAnimation ioAnimacionColorFondoCelda = new ColorAnimation();
                    ioAnimacionColorFondoCelda.From = mioClrInteriorClase;
                    ioAnimacionColorFondoCelda.To = mioClrBordeClase;
                    ioAnimacionColorFondoCelda.RepeatBehavior = RepeatBehavior.Forever;
                    ioAnimacionColorFondoCelda.AutoReverse = true;
                    ioAnimacionColorFondoCelda.Duration = new System.Windows.Duration(new System.TimeSpan(0, 0, 1));
                    mioBrushInteriorClaseSel.BeginAnimation(SolidColorBrush.ColorProperty, ioAnimacionColorFondoCelda);
                }
                return mioBrushInteriorClaseSel;
            }
            set
            {
                mioBrushInteriorClaseSel = value;
            }
        }
        private Pen mioPenBordeClase = null;
        public Pen ioPenBordeClase
        {
            get
            {
                if (mioPenBordeClase == null)
                {
                    mioPenBordeClase = new Pen(new SolidColorBrush(mioClrBordeClase), ivvalAnchoBordeClase);
                }
                // Freeze runs on every read, so a pen assigned through the setter is frozen on its
                // first read; freezing an already frozen pen has no effect. The next three pens
                // behave the same way.
                mioPenBordeClase.Freeze();

                return mioPenBordeClase;
            } // get
            set
            {
                mioPenBordeClase = value;
            }
        }

        private Pen mioPenLineaGauss = null;
        public Pen ioPenLineaGauss
        {
            get
            {
                if (mioPenLineaGauss == null)
                {
                    // The width is taken from ivvalAnchoLineaGauss at the moment the pen is built.
                    mioPenLineaGauss = new Pen(new SolidColorBrush(mioClrLineaGauss), ivvalAnchoLineaGauss);
                }
                mioPenLineaGauss.Freeze();

                return mioPenLineaGauss;
            } // get
            set
            {
                mioPenLineaGauss = value;
            }
        }

        private Pen mioPenLineaGaussCP = null;
        public Pen ioPenLineaGaussCP
        {
            get
            {
                if (mioPenLineaGaussCP == null)
                {
                    // The CP curve shares the Gauss line width, ivvalAnchoLineaGauss; it has no
                    // width of its own.
                    mioPenLineaGaussCP = new Pen(new SolidColorBrush(mioClrLineaGaussCP), ivvalAnchoLineaGauss);
                }
                mioPenLineaGaussCP.Freeze();

                return mioPenLineaGaussCP;
            } // get
            set
            {
                mioPenLineaGaussCP = value;
            }
        }

        private Pen mioPenLineaPoligonoFrecuencia = null;
        public Pen ioPenLineaPoligonoFrecuencia
        {
            get
            {
                if (mioPenLineaPoligonoFrecuencia == null)
                {
                    mioPenLineaPoligonoFrecuencia = new Pen(new SolidColorBrush(mioClrLineaPoligonoFrecuencia), ivvalAnchoLineaPoligonoFrecuencia);
                }
                mioPenLineaPoligonoFrecuencia.Freeze();

                return mioPenLineaPoligonoFrecuencia;
            } // get
            set
            {
                mioPenLineaPoligonoFrecuencia = value;
            }
        }
        private Pen mioPenLineasEspe = null;
        public Pen ioPenLineasEspe
        {
            get
            {
                if (mioPenLineasEspe == null)
                {
                    // Fixed width 2 and dashed; frozen only when built here, so a pen assigned
                    // through the setter is returned as given.
                    mioPenLineasEspe = new Pen(new SolidColorBrush(mioClrLineasEspe), 2);
                    mioPenLineasEspe.DashStyle = DashStyles.Dash;
                    mioPenLineasEspe.Freeze();
                }

                return mioPenLineasEspe;
            } // get
            set
            {
                mioPenLineasEspe = value;
            }
        }
        private Pen mioPenLineasEstimadores = null;
        public Pen ioPenLineasEstimadores
        {
            get
            {
                if (mioPenLineasEstimadores == null)
                {
                    // Same fixed width 2, but a dash-dot-dot pattern instead of the plain dash
                    // used for specification lines.
                    mioPenLineasEstimadores = new Pen(new SolidColorBrush(mioClrLineasEstimadores), 2);
                    mioPenLineasEstimadores.DashStyle = DashStyles.DashDotDot;
                    mioPenLineasEstimadores.Freeze();
                }
                return mioPenLineasEstimadores;
            } // get
            set
            {
                mioPenLineasEstimadores = value;
            }
        }
        #endregion Propiedades
        /// <summary>
        /// Leaves every colour at the default Color, and every brush, pen, typeface and the schema
        /// code null.
        /// </summary>
        public HistoStyle() { }
        public HistoStyle(bool vivblnCargarDefaults)
        {
            // The argument is not read. AsignarSchema runs first and leaves every pen cache empty,
            // so the widths set below are already in place when each pen is first built.
            AsignarSchema(null);

            ivvalAnchoBordeClase = 2;
            ivvalRadioRectClase = 5;
            ivvalFontSizeLabel = 10;
            ivvalAnchoLineaGauss = 1;
            ivvalAnchoLineaPoligonoFrecuencia = 2; 
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // A null argument takes its values from ColorSchema.Instancia, but the stored code
            // becomes "" rather than that schema's code.
            ColorSchema loSchemaNoNulo = vioColorSchema ?? ColorSchema.Instancia;
            
            // Assigned through the property so the cached Typeface is dropped. The colours below
            // go straight to the fields, which is why the brush and pen caches are cleared
            // explicitly afterwards.
            ivstrFontFamily = loSchemaNoNulo.ivstrFontChart;

            mioClrBordeClase = loSchemaNoNulo.ioClr03BkPnl.ioClr;
            mioClrInteriorClase = loSchemaNoNulo.ioClr05FgPnl.ioClr;

            mioClrLineasEspe = loSchemaNoNulo.ioClr02FgLineGraph.ioClr;
            // coClrContrastandoCon(1) is called once per colour and indexed 0 to 3, so it has to
            // return at least four colours.
            mioClrLineasEstimadores = loSchemaNoNulo.coClrContrastandoCon(1)[0];
            mioClrLineaGauss = loSchemaNoNulo.coClrContrastandoCon(1)[1];
            mioClrLineaGaussCP = loSchemaNoNulo.coClrContrastandoCon(1)[2];
            mioClrLineaPoligonoFrecuencia = loSchemaNoNulo.coClrContrastandoCon(1)[3];

            // The selected-interior brush is cleared too, so its animation is rebuilt with the new
            // colours on the next read.
            mioBrushInteriorClase = null;
            mioBrushInteriorClaseSel = null;
            mioPenBordeClase = null;
            mioPenLineasEspe = null; // para forzar la creación de un pen en función del nuevo color
            mioPenLineasEstimadores = null; // para forzar la creación de un pen en función del nuevo color
            mioPenLineaGauss = null; // para forzar la creación de un pen en función del nuevo color
            mioPenLineaGaussCP = null; // para forzar la creación de un pen en función del nuevo color
            mioPenLineaPoligonoFrecuencia = null; // para forzar la creación de un pen en función del nuevo color

            if (vioColorSchema == null)
                mivcodSchema = "";
            else
                mivcodSchema = vioColorSchema.ivcodSchema;
        }
    }
}
