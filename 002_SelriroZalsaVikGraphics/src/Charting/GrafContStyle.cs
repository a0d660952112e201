/*
 * Supplies the brushes, pens and typeface used to draw chart points, the lines between them,
 * control lines and text, all derived from four stored colors and a font family name. Each drawing
 * object is built on first read and cached in a private field. A color setter drops the cached
 * objects built from that color, so the next read rebuilds them. Static objects are frozen; those
 * carrying a repeating color or opacity animation stay unfrozen. AsignarSchema loads font and
 * colors from a ColorSchema and clears every cache, and the serialized schema code and color
 * strings pass through the same setters.
 */
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using System;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Selriro.ZalsaVik.Graphics.Charting
{
	[DataContract]
	public class GrafContStyle : IGrafContStyle
	{
        /// <summary>
        /// Caches for the getters below; null means rebuild on the next read.
        /// </summary>
        Typeface mioTypeFace = null;
        Brush mioBrushInteriorPunto = null;
        Pen mioPenBordePunto = null;
        Brush mioBrushInteriorPuntoFdC = null;
        Pen mioPenBordePuntoFdC = null;
        Brush mioBrushInteriorPuntoSeleccionado = null;
        Pen mioPenBordePuntoSeleccionado = null;
        Pen mioPenLineaEntreSGInactivos = null;
        Pen mioPenLineaEntreSGActivos = null;
        Pen mioPenLineasControlFaseII = null;
        Pen mioPenLineasControlFaseI = null;
        Pen mioPenLineaMediaFaseII = null;
        Pen mioPenLineaMediaFaseI = null;
        Pen mioPenTxt = null;
        Brush mioBrushBgTxt = null;
        Brush mioBrushTxt = null;
        /// <summary>
        /// Code of the schema last applied by AsignarSchema: empty when the shared default was
        /// used, null until any schema is applied.
        /// </summary>
        private string mivcodSchema;


        /// <summary>
        /// Setting this applies a whole schema, replacing font family, the four colors and all
        /// caches. The getter returns the code AsignarSchema stored. Under DataContractSerializer's
        /// default alphabetical member order, ivcodSchema is read before the ivstrClr* members and
        /// ivstrFontFamily, so stored colors and font then override what the schema set.
        /// </summary>
        [DataMember]
        public string ivcodSchema
        {
            get { return mivcodSchema; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    AsignarSchema(null);
                else
                    AsignarSchema(new ColorSchema(value));
            }
        }

        private Color mioClrInteriorPunto;

        /// <summary>
        /// Changing the interior color drops the plain and selected interior brushes so they pick
        /// up the new color on the next read.
        /// </summary>
        public Color ioClrInteriorPunto
        {
            get { return mioClrInteriorPunto; }

            set
            {
                mioClrInteriorPunto = value;
                mioBrushInteriorPunto = null;   
                mioBrushInteriorPuntoSeleccionado = null;
            }
        }



        /// <summary>
        /// Color kept as a string for serialization; writing it goes through the public setter, so
        /// deserialized colors also clear dependent caches.
        /// </summary>
        [DataMember]
        private string ivstrClrInteriorPunto
        {
            get { return SerializationHelper.ColorSerializado(ioClrInteriorPunto); }
            set { ioClrInteriorPunto = SerializationHelper.ColorDeSerializado(value); }
        }

        private Color mioClrBordePunto;

        /// <summary>
        /// The border color feeds the point border pen, both pens for lines between points and the
        /// flashing border pen. The flashing interior brush is dropped too, because its target
        /// color ioClrFdC is chosen from the border color.
        /// </summary>
        public Color ioClrBordePunto
        {
            get { return mioClrBordePunto; }
            set
            {
                mioClrBordePunto = value;
                mioPenBordePunto = null;
                mioPenLineaEntreSGInactivos = null;
                mioPenLineaEntreSGActivos = null;
                mioPenBordePuntoFdC = null;
                mioBrushInteriorPuntoFdC = null;
            }
        }

        [DataMember]
        private string ivstrClrBordePunto
        {
            get { return SerializationHelper.ColorSerializado(ioClrBordePunto); }
            set { ioClrBordePunto = SerializationHelper.ColorDeSerializado(value); }
        }

        private Color mioClrLineasControl;

        /// <summary>
        /// This color also drives text: ioBrushTxt and ioPenTxt are built from it, along with the
        /// LineasControl and LineaMedia pens of both phases.
        /// </summary>
        public Color ioClrLineasControl
        {
            get { return mioClrLineasControl; }
            set
            {
                mioClrLineasControl = value;
                mioBrushTxt = null;
                mioPenTxt = null;
                mioPenLineaMediaFaseI = null;
                mioPenLineaMediaFaseII = null;
                mioPenLineasControlFaseI = null; 
                mioPenLineasControlFaseII = null;
            }
        }



        [DataMember]
        private string ivstrClrLineasControl
        {
            get { return SerializationHelper.ColorSerializado(ioClrLineasControl); }
            set { ioClrLineasControl = SerializationHelper.ColorDeSerializado(value); }
        }


        private Color mioClrPuntoSeleccionado;

        /// <summary>
        /// Used by the 3.0-wide selected border pen and as the end color of the selected interior
        /// animation.
        /// </summary>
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
            get { return SerializationHelper.ColorSerializado(ioClrPuntoSeleccionado); }
            set { ioClrPuntoSeleccionado = SerializationHelper.ColorDeSerializado(value); }
        }

        /// <summary>
        /// Returns red unless the border is red, in which case it returns white. Example: a
        /// Colors.Blue border gives Red, and a Colors.Red border gives White. This way
        /// ioPenBordePuntoFdC, which animates from the border color to this one, always has two
        /// different endpoints.
        /// </summary>
        public Color ioClrFdC
        {
            get
            {
                if (ioClrBordePunto == Colors.Red)
                    return Colors.White;
                else
                    return Colors.Red;
            }
        }

        [DataMember]
		public double ivvalAnchoTotalPunto { get; set; }
		
		[DataMember]
		public eTipoDrPoint ieTipoDrPoint { get; set; }
        
        [DataMember]
		public double ivvalFontSizeLim { get; set; }
		
        private string mivstrFontFamily;

        /// <summary>
        /// Setting the family drops the cached Typeface. The name is resolved through
        /// ColorSchema.ioFontFamilyDeStrFont only on the next ioTypeFace read, with normal style,
        /// weight and stretch.
        /// </summary>
        [DataMember]
        public string ivstrFontFamily
        {
            get
            {
                return mivstrFontFamily;
            }
            set
            {
                mivstrFontFamily = value;
                mioTypeFace = null;
            }
        }

        public Typeface ioTypeFace
        {
            get
            {
                if (mioTypeFace == null)
                {
                    mioTypeFace = new Typeface(ColorSchema.ioFontFamilyDeStrFont(this.ivstrFontFamily),
                        FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                }
                return mioTypeFace;
            }
        }

        /// <summary>
        /// Returns null while the interior color is Colors.Transparent and nothing was assigned, so
        /// callers get no fill object. An assigned brush is returned as is.
        /// </summary>
        public Brush ioBrushInteriorPunto
        {
            get
            {
                if (mioBrushInteriorPunto == null && this.ioClrInteriorPunto != Colors.Transparent)
                {
                    mioBrushInteriorPunto = new SolidColorBrush(this.ioClrInteriorPunto);
                    // Freezing makes the brush unmodifiable, so WPF can share it without change
                    // tracking and use it across threads.
                    mioBrushInteriorPunto.Freeze();
                }

                return mioBrushInteriorPunto;
            }
            set { mioBrushInteriorPunto = value; }
        }

        public Pen ioPenBordePunto
        {
            get
            {
                if (mioPenBordePunto == null)
                {
                    mioPenBordePunto = new Pen(new SolidColorBrush(this.ioClrBordePunto), 2.0);
                    mioPenBordePunto.Freeze();
                }
                return mioPenBordePunto;
            }
            // An assigned pen replaces the built one until the border color changes or a schema is
            // applied.
            set
            {
                mioPenBordePunto = value;
            }
        }

        /// <summary>
        /// The brush color runs from the interior color to ioClrFdC in one second and back,
        /// repeating forever, so one full cycle takes two seconds. It stays unfrozen because
        /// BeginAnimation cannot run on a frozen Freezable.
        /// </summary>
        public Brush ioBrushInteriorPuntoFdC
        {
            get
            {
                if (mioBrushInteriorPuntoFdC == null)
                {
                    mioBrushInteriorPuntoFdC = new SolidColorBrush();

                    ColorAnimation animation = new ColorAnimation();
                    // Both endpoints are captured here; later color changes reach the animation
                    // only when a setter drops this cache.
                    Color clrTo = ioClrFdC;
                    animation.From = this.ioClrInteriorPunto;
                    animation.To = clrTo;

                    animation.RepeatBehavior = RepeatBehavior.Forever;
                    animation.AutoReverse = true;
                    animation.Duration = new Duration(new TimeSpan(0, 0, 1));
                    mioBrushInteriorPuntoFdC.BeginAnimation(SolidColorBrush.ColorProperty, animation);
                }

                return mioBrushInteriorPuntoFdC;
            }
            set { mioBrushInteriorPuntoFdC = value; }
        }

        /// <summary>
        /// Same one-second, auto-reversing flash as the interior brush, but starting from the
        /// border color. The animation starts on the brush after it is wrapped in the pen, which
        /// works because neither object is frozen.
        /// </summary>
        public Pen ioPenBordePuntoFdC
        {
            get
            {
                if (mioPenBordePuntoFdC == null)
                {
                    SolidColorBrush animBrush = new SolidColorBrush();
                    mioPenBordePuntoFdC = new Pen(animBrush, 2.0);

                    ColorAnimation animation = new ColorAnimation();
                    Color clrTo = ioClrFdC; 
                    animation.From = this.ioClrBordePunto;
                    animation.To = clrTo;

                    animation.RepeatBehavior = RepeatBehavior.Forever;
                    animation.AutoReverse = true;
                    animation.Duration = new Duration(new TimeSpan(0, 0, 1));
                    animBrush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
                }
                return mioPenBordePuntoFdC;
            }
            set
            {
                mioPenBordePuntoFdC = value;
            }
        }

        /// <summary>
        /// Animates from the interior color to the selected-point color and back forever, with
        /// endpoints captured when the brush is built.
        /// </summary>
        public Brush ioBrushInteriorPuntoSeleccionado
        {
            get
            {
                if (mioBrushInteriorPuntoSeleccionado == null)
                {
                    ColorSchema cs = ColorSchema.Instancia;

                    mioBrushInteriorPuntoSeleccionado = new SolidColorBrush();
                    ColorAnimation animation = new ColorAnimation();
                    Color clrTo = ioClrPuntoSeleccionado;
                    animation.From = this.ioClrInteriorPunto;
                    animation.To = clrTo;
                    animation.RepeatBehavior = RepeatBehavior.Forever;
                    animation.AutoReverse = true;
                    animation.Duration = new Duration(new TimeSpan(0, 0, 1));
                    mioBrushInteriorPuntoSeleccionado.BeginAnimation(SolidColorBrush.ColorProperty, animation);
                }
                return mioBrushInteriorPuntoSeleccionado;
            }
            set { mioBrushInteriorPuntoSeleccionado = value; }
        }

        public Pen ioPenBordePuntoSeleccionado
        {
            get
            {
                if (mioPenBordePuntoSeleccionado == null)
                {
                    mioPenBordePuntoSeleccionado = new Pen(new SolidColorBrush(this.ioClrPuntoSeleccionado), 3.0);
                    mioPenBordePuntoSeleccionado.Freeze();
                }
                return mioPenBordePuntoSeleccionado;
            }
            set
            {
                mioPenBordePuntoSeleccionado = value;
            }
        }

        /// <summary>
        /// A 1.0-wide dotted pen in the border color; ioPenLineaEntreSGActivos is its 2.0-wide
        /// solid counterpart.
        /// </summary>
        public Pen ioPenLineaEntreSGInactivos
        {
            get
            {
                if (mioPenLineaEntreSGInactivos == null)
                {
                    mioPenLineaEntreSGInactivos = new Pen(new SolidColorBrush(this.ioClrBordePunto), 1.0);
                    mioPenLineaEntreSGInactivos.DashStyle = DashStyles.Dot;
                    mioPenLineaEntreSGInactivos.Freeze();
                }
                return mioPenLineaEntreSGInactivos;
            }
            set
            {
                mioPenLineaEntreSGInactivos = value;
            }
        }

        public Pen ioPenLineaEntreSGActivos
        {
            get
            {
                if (mioPenLineaEntreSGActivos == null)
                {
                    mioPenLineaEntreSGActivos = new Pen(new SolidColorBrush(this.ioClrBordePunto), 2.0);
                    mioPenLineaEntreSGActivos.Freeze();
                }
                return mioPenLineaEntreSGActivos;
            }
            set { mioPenLineaEntreSGActivos = value; }

        }

        public Pen ioPenLineasControlFaseII
        {
            get
            {
                if (mioPenLineasControlFaseII == null)
                {
                    mioPenLineasControlFaseII = new Pen(new SolidColorBrush(this.ioClrLineasControl), 2.0);
                    mioPenLineasControlFaseII.DashStyle = DashStyles.Dash;
                    mioPenLineasControlFaseII.Freeze();
                }
                return mioPenLineasControlFaseII;
            }
            set { mioPenLineasControlFaseII = value; }
        }

        /// <summary>
        /// Same dashed 2.0 pen as phase II, but the brush opacity fades from fully transparent to
        /// opaque in one second and back, so the line blinks while its color stays fixed. The pen
        /// is left unfrozen so the animation can run.
        /// </summary>
        public Pen ioPenLineasControlFaseI
        {
            get
            {
                if (mioPenLineasControlFaseI == null)
                {
                    SolidColorBrush animBrush = new SolidColorBrush(this.ioClrLineasControl);
                    mioPenLineasControlFaseI = new Pen(animBrush, 2.0);
                    mioPenLineasControlFaseI.DashStyle = DashStyles.Dash;

                    DoubleAnimation animation = new DoubleAnimation();
                    animation.From = 0.0;
                    animation.To = 1.0;
                    animation.RepeatBehavior = RepeatBehavior.Forever;
                    animation.AutoReverse = true;
                    animation.Duration = new Duration(new TimeSpan(0, 0, 1));
                    animBrush.BeginAnimation(Brush.OpacityProperty, animation);
                }
                return mioPenLineasControlFaseI;
            }
            set { mioPenLineasControlFaseI = value; }
        }
        

        public Pen ioPenLineaMediaFaseII
        {
            get
            {
                if (mioPenLineaMediaFaseII == null)
                {
                    mioPenLineaMediaFaseII = new Pen(new SolidColorBrush(this.ioClrLineasControl), 2.0);
                    mioPenLineaMediaFaseII.Freeze();
                }
                return mioPenLineaMediaFaseII;
            }
            set { mioPenLineaMediaFaseII = value; }
        }

        public Pen ioPenLineaMediaFaseI
        {
            get
            {
                if (mioPenLineaMediaFaseI == null)
                {
                    SolidColorBrush animBrush = new SolidColorBrush(this.ioClrLineasControl);
                    mioPenLineaMediaFaseI = new Pen(animBrush, 2.0);

                    DoubleAnimation animation = new DoubleAnimation();
                    animation.From = 0.0;
                    animation.To = 1.0;
                    animation.RepeatBehavior = RepeatBehavior.Forever;
                    animation.AutoReverse = true;
                    animation.Duration = new Duration(new TimeSpan(0, 0, 1));
                    animBrush.BeginAnimation(Brush.OpacityProperty, animation);
                }
                return mioPenLineaMediaFaseI;
            }
            set { mioPenLineaMediaFaseI = value; }
        }



        /// <summary>
        /// Built from ioBrushTxt, so reading this also creates and caches that brush, or uses a
        /// brush assigned to it. Both caches are cleared by the control line setter and by
        /// AsignarSchema.
        /// </summary>
        public Pen ioPenTxt
        {
            get
            {
                if (mioPenTxt == null)
                {
                    mioPenTxt = new Pen(this.ioBrushTxt, 2.0);
                    mioPenTxt.Freeze();
                }
                return mioPenTxt;
            }
            set
            {
                mioPenTxt = value;
            }
        }

        /// <summary>
        /// Takes the interior color's red, green and blue with alpha fixed at 200 of 255, about 78%
        /// opaque. Example: interior #FFF0F0F0 gives #C8F0F0F0. The interior's own alpha is
        /// ignored, so even a transparent interior yields a partly opaque fill.
        /// </summary>
        public Brush ioBrushBgTxt
        {
            get
            {
                if (mioBrushBgTxt == null)
                {
                    Color clrBgTxt = System.Windows.Media.Color.FromArgb(200, this.ioClrInteriorPunto.R, this.ioClrInteriorPunto.G, this.ioClrInteriorPunto.B);
                    mioBrushBgTxt = new SolidColorBrush(clrBgTxt);
                    mioBrushBgTxt.Freeze();
                }

                return mioBrushBgTxt;
            }
            set { mioBrushBgTxt = value; }
        }

        public Brush ioBrushTxt
        {
            get
            {
                if (mioBrushTxt == null)
                {
                    mioBrushTxt = new SolidColorBrush(this.ioClrLineasControl);
                    mioBrushTxt.Freeze();
                }

                return mioBrushTxt;
            }
            set { mioBrushTxt = value; }
        }


        /// <summary>
        /// Leaves colors at default(Color), strings and caches null, and no schema applied.
        /// </summary>
        public GrafContStyle() { }
        /// <summary>
        /// The argument is not read. This overload applies the shared default schema and sets
        /// ivvalAnchoTotalPunto to 7, ivvalFontSizeLim to 12 and eTipoDrPoint.Circulo.
        /// </summary>
        public GrafContStyle(bool vivblnCargarDefaults)
        {
            this.AsignarSchema(null);
            ivvalAnchoTotalPunto = 7;
            ivvalFontSizeLim = 12;
            ieTipoDrPoint = eTipoDrPoint.Circulo;
        }

        /// <summary>
        /// Uses ColorSchema.Instancia when given null. Font family and colors go through the public
        /// setters, with both border and control line colors taken from ioClr02FgLineGraph. Every
        /// cached brush and pen is then cleared, including the text background brush that no color
        /// setter drops and any objects callers assigned through property setters.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            ColorSchema cs = vioColorSchema ?? ColorSchema.Instancia;
            this.ivstrFontFamily = cs.ivstrFontChart;
            this.ioClrBordePunto = cs.ioClr02FgLineGraph.ioClr;
            this.ioClrInteriorPunto = cs.ioClr01BkPpalYTextBox.ioClr;
            this.ioClrLineasControl = cs.ioClr02FgLineGraph.ioClr;
            this.ioClrPuntoSeleccionado = cs.ioClr04FgPpalYTextBox.ioClr;

            mioBrushBgTxt = null;
            mioBrushInteriorPunto = null;
            mioBrushInteriorPuntoFdC = null;
            mioBrushInteriorPuntoSeleccionado = null;
            mioBrushTxt = null;
            mioPenBordePunto = null;
            mioPenBordePuntoFdC = null;
            mioPenBordePuntoSeleccionado = null;
            mioPenLineaEntreSGActivos = null;
            mioPenLineaEntreSGInactivos = null;
            mioPenLineaMediaFaseI = null;
            mioPenLineaMediaFaseII = null;
            mioPenLineasControlFaseI = null;
            mioPenLineasControlFaseII = null;
            mioPenTxt = null;      

            // The shared default is stored as an empty code, which the ivcodSchema setter maps
            // back to the default on deserialization.
            if (vioColorSchema == null)
                this.mivcodSchema = "";
            else
                this.mivcodSchema = vioColorSchema.ivcodSchema;
        }

	}
}
