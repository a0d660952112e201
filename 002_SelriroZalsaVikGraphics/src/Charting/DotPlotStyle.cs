using Selriro.ZalsaVik.Graphics.Shapes;
using System;
using System.Runtime.Serialization;
using Selriro.ZalsaVik.Wpf;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Animation;
using Point = System.Windows.Point;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    //================================
    //   ESTILOS GRÁFICOS DOT PLOT
    //================================

    /// <summary>Preferencias de estilos gráficos del DotPlot.</summary>
    /// <remarks>
    /// Esta clase funciona junto con DotPlot, que contiene todas las funcionalidades para generar el dotPlot.
    /// Aquí concentramos todas las opciones de estilo de la serie, colores de relleno y bordes de puntos, fuentes,
    /// ejes, objetos, etc.
    /// Tiene dos versiones como guía de estilo del DotPlot, una en preferencia principal (ioStyle) y otra en
    /// preferencia secundaria (ioStyleSecondary).
    /// Normalmente el DotPlot se pintará con ioStyle, el estilo principial.
    /// Sin embargo, al pintar el DotPlot, si hay puntos seleccionados los puntos seleccionados,
    /// se pintarán con ioStyleSecondary, el estilo secundario.
    /// </remarks>
    [DataContract]
    public class DotPlotStyle : IDotPlotStyle
    {
        #region Variables internas

        /// <summary>
        /// Backing field for the serialized schema code; an empty string means the current global
        /// scheme rather than a named one.
        /// </summary>
        private String mivcodSchema;
        private Color mioClrInteriorPunto;
        private Color mioClrBordePunto;
        private Color mioClrLineasEspe;
        private Color mioClrLineasEstimadores;
        private Color mioClrPuntoSeleccionado;
        private String mivstrFontFamily;
        private double mivvalGrosorBordePunto;

        #endregion

        #region Constructores

        /// <summary>Constructor para la serialización/deserialización, para uso interno del serializador.</summary>
        public DotPlotStyle()
        {
        }

        /// <summary>Constructor con opciones</summary>
        public DotPlotStyle(bool vivblnCargarDefaults)
        {
            // Passing null takes the colours and font from ColorSchema.Instancia and stores an
            // empty schema code, so a default style follows whatever scheme is active.
            AsignarSchema(null);
            // Border 2 and total width 7 leave an interior of about 3 units across when the border
            // is drawn inside the point's width.
            ivvalGrosorBordePunto = 2;
            ivvalAnchoTotalPunto = 7;
            ivvalFontSize = 10;
            ieTipoDrPoint = eTipoDrPoint.Circulo;
        }

        #endregion

        /// <summary>Obtiene o asigna el código de esquema de colores según el editor de esquemas de colores.</summary>
        [DataMember]
        public String ivcodSchema
        {
            get
            {
                // Returns only the stored code, not a ColorSchema, so serializing round-trips just
                // the code; the colours are rebuilt from the scheme on load.
                return mivcodSchema;
            }
            set
            {
                // Setting the code reapplies the whole scheme, overwriting every colour and the
                // font family. During deserialization, any colour member read after this one keeps
                // its saved value; any read before it is replaced by the scheme's.
                if (String.IsNullOrEmpty(value))
                    AsignarSchema(null);
                else
                    AsignarSchema(new ColorSchema(value));
            }
        }

        #region Variables y propiedades (encapsulando y persistiendo colores)

        /// <summary>Obtiene o asigna el color interior del punto.</summary>
        public System.Windows.Media.Color ioClrInteriorPunto
        {
            get { return mioClrInteriorPunto; }
            set
            {
                mioClrInteriorPunto = value;
                // Both interior brushes depend on this colour, including the blinking one that
                // animates from it, so both caches are dropped.
                mioBrushInteriorPunto = null;
                mioBrushInteriorPuntoSeleccionado = null;
            }
        }
        /// <summary>Obtiene el color del interior del punto, de forma serializada.</summary>
        [DataMember]
        private String ivstrClrInteriorPunto
        {
            // Persisted as a string through this private member, because the Color property itself
            // carries no DataMember.
            get { return SerializationHelper.ColorSerializado(ioClrInteriorPunto); }
            set { ioClrInteriorPunto = SerializationHelper.ColorDeSerializado(value); }
        }

        /// <summary>Obtiene o asigna el color del borde de los puntos.</summary>
        public System.Windows.Media.Color ioClrBordePunto
        {
            get { return mioClrBordePunto; }
            set
            {
                mioClrBordePunto = value;
                // The border pen is cached frozen, so a new colour only shows once the pen is
                // rebuilt.
                mioPenBordePunto = null;
            }
        }
        /// <summary>Obtiene el color del borde de los puntos, de forma serializada.</summary>
        [DataMember]
        private String ivstrClrBordePunto
        {
            get { return SerializationHelper.ColorSerializado(ioClrBordePunto); }
            set { ioClrBordePunto = SerializationHelper.ColorDeSerializado(value); }
        }

        /// <summary>Obtiene o asigna el color de las líneas discontinuas de la barra ESPE.</summary>
        public System.Windows.Media.Color ioClrLineasEspe
        {
            get { return mioClrLineasEspe; }
            set
            {
                mioClrLineasEspe = value;
                mioPenLineasEspe = null;
            }
        }
        /// <summary>Obtiene el color de las líneas discontinuas de la barra ESPE, de forma serializada.</summary>
        [DataMember]
        private String ivstrClrLineasEspe
        {
            get { return SerializationHelper.ColorSerializado(ioClrLineasEspe); }
            set { ioClrLineasEspe = SerializationHelper.ColorDeSerializado(value); }
        }

        /// <summary>Obtiene o asigna el color de las líneas de los estimadores del dotPlot: Media, Mediana, Q1, Q3, -2Sigma/+2Sigma, -3Sigma/+3Sigma, etc.</summary>
        public System.Windows.Media.Color ioClrLineasEstimadores
        {
            get { return mioClrLineasEstimadores; }
            set
            {
                mioClrLineasEstimadores = value;
                mioPenLineasEstimadores = null;
            }
        }
        /// <summary>Obtiene el color de las líneas de los estimadores del dotPlot, de forma serializada.</summary>
        /// <remarks>Estimadores del dotPlot: Media, Mediana, Q1, Q3, -2Sigma/+2Sigma, -3Sigma/+3Sigma, etc.</remarks>
        [DataMember]
        private String ivstrClrLineasEstimadores
        {
            get { return SerializationHelper.ColorSerializado(ioClrLineasEstimadores); }
            set { ioClrLineasEstimadores = SerializationHelper.ColorDeSerializado(value); }
        }

        /// <summary>Obtiene o asigna el color de que hace parpadear un punto seleccionado en el dotPlot.</summary>
        public System.Windows.Media.Color ioClrPuntoSeleccionado
        {
            get { return mioClrPuntoSeleccionado; }
            set
            {
                mioClrPuntoSeleccionado = value;
                // The selected-border pen and the blinking interior brush both depend on this
                // colour, so both caches are dropped.
                mioPenBordePuntoSeleccionado = null;
                mioBrushInteriorPuntoSeleccionado = null;
            }
        }
        /// <summary>Obtiene el color de que hace parpadear un punto seleccionado en el dotPlot, de forma serializada.</summary>
        [DataMember]
        private String ivstrClrPuntoSeleccionado
        {
            get { return SerializationHelper.ColorSerializado(ioClrPuntoSeleccionado); }
            set { ioClrPuntoSeleccionado = SerializationHelper.ColorDeSerializado(value); }
        }

        #endregion

        /// <summary>Obtiene o asigna el ancho total de cada punto del dotPlot.</summary>
        [DataMember]
        public double ivvalAnchoTotalPunto { get; set; }
        /// <summary>Obtiene o asigna el grosor del borde de cada punto del dotPlot.</summary>
        [DataMember]
        public double ivvalGrosorBordePunto
        {
            get { return mivvalGrosorBordePunto; }
            set
            {
                mivvalGrosorBordePunto = value;
                mioPenBordePunto = null;
                mioPenBordePuntoSeleccionado = null;
            }
        }

        /// <summary>obtiene o asigna la forma de los puntos del dotPlot.</summary>
        [DataMember]
        public eTipoDrPoint ieTipoDrPoint { get; set; }

        /// <summary>Obtiene o asigna el tamaño de fuente de los objetos (textos) en el dotPlot.</summary>
        [DataMember]
        public double ivvalFontSize { get; set; }
        /// <summary>Obtiene o asigna la familia de fuente de los objetos (textos) en el dotPlot.</summary>
        [DataMember]
        public String ivstrFontFamily
        {
            get { return mivstrFontFamily; }
            set
            {
                mivstrFontFamily = value;
                // Clearing the cached typeface makes the next read rebuild it with the new family.
                mioTypeFace = null;
            }
        }

        #region Brushes, Pen y TypeFace

        private Typeface mioTypeFace = null;
        private Brush mioBrushInteriorPunto = null;
        private Pen mioPenBordePunto = null;
        private Brush mioBrushInteriorPuntoSeleccionado = null;
        private Pen mioPenBordePuntoSeleccionado = null;
        private Pen mioPenLineasEspe = null;
        private Pen mioPenLineasEstimadores = null;

        /// <summary>Obtiene el TypeFace a usar en los textos del DotPlot.</summary>
        public Typeface ioTypeFace
        {
            get
            {
                if (mioTypeFace == null)
                {
                    // The family name is resolved through ColorSchema, so a null or unknown name
                    // is handled there.
                    mioTypeFace = new Typeface(ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                }
                return mioTypeFace;
            }
        }
        /// <summary>Obtiene el brush del interior de cada punto del dotPlot, según sus colores.</summary>
        public Brush ioBrushInteriorPunto
        {
            get
            {
                if (mioBrushInteriorPunto == null)
                {
                    // A transparent interior yields a null brush, so points are drawn hollow. The
                    // cache then stays null and this check runs again on every read.
                    if (ioClrInteriorPunto != Colors.Transparent)
                    {
                        mioBrushInteriorPunto = new SolidColorBrush(ioClrInteriorPunto);
                        // Frozen so the brush can be shared between drawings without copying and
                        // cannot be modified afterwards.
                        mioBrushInteriorPunto.Freeze();
                    }
                }
                return mioBrushInteriorPunto;
            }
            set { mioBrushInteriorPunto = value; }
        }
        /// <summary>Obtiene el pen del borde de cada punto del dotPlot, según sus colores y grosor del borde.</summary>
        public Pen ioPenBordePunto
        {
            get
            {
                if (mioPenBordePunto == null)
                {
                    mioPenBordePunto = new Pen(new SolidColorBrush(ioClrBordePunto), ivvalGrosorBordePunto);
                    mioPenBordePunto.Freeze();
                }
                return mioPenBordePunto;
            }
            set { mioPenBordePunto = value; }
        }

        /// <summary>Obtiene el brush del interior de cada punto seleccionado del dotPlot, según el color del punto del dotPlot.</summary>
        public Brush ioBrushInteriorPuntoSeleccionado
        {
            get
            {
                // This brush is never frozen, because a frozen Freezable cannot run an animation.
                if (mioBrushInteriorPuntoSeleccionado == null)
                {
                    // The animation targets the brush's Color, so one shared brush makes every
                    // selected point blink in step.
                    mioBrushInteriorPuntoSeleccionado = new SolidColorBrush();
                    var vioColorAnimation = new ColorAnimation();
                    var voClrHighligth = ioClrPuntoSeleccionado;
                    // If the interior is transparent, the blink fades between transparent and the
                    // highlight colour.
                    vioColorAnimation.From = ioClrInteriorPunto;
                    vioColorAnimation.To = voClrHighligth;
                    vioColorAnimation.RepeatBehavior = RepeatBehavior.Forever;
                    // Auto-reverse makes a one-second half cycle: 1 s from the interior colour to
                    // the highlight, 1 s back, repeated forever.
                    vioColorAnimation.AutoReverse = true;
                    vioColorAnimation.Duration = TimeSpan.FromSeconds(1);
                    mioBrushInteriorPuntoSeleccionado.BeginAnimation(SolidColorBrush.ColorProperty, vioColorAnimation);
                }
                return mioBrushInteriorPuntoSeleccionado;
            }
            set { mioBrushInteriorPuntoSeleccionado = value; }
        }
        /// <summary>Obtiene el pen del borde de cada punto seleccionado del dotPlot, según el color del punto del dotPlot y grosor del borde.</summary>
        public Pen ioPenBordePuntoSeleccionado
        {
            get
            {
                if (mioPenBordePuntoSeleccionado == null)
                {
                    var vioBrHighliht = new SolidColorBrush(ioClrPuntoSeleccionado);
                    // Unlike the other pens, the brush here is frozen on its own before the pen is
                    // frozen as well.
                    vioBrHighliht.Freeze();
                    mioPenBordePuntoSeleccionado = new Pen(vioBrHighliht, ivvalGrosorBordePunto);
                    mioPenBordePuntoSeleccionado.Freeze();
                }
                return mioPenBordePuntoSeleccionado;
            }
            set { mioPenBordePuntoSeleccionado = value; }
        }

        /// <summary>Obtiene el pen de las líneas discontinuas de la barra ESPE del dotPlot</summary>
        public Pen ioPenLineasEspe
        {
            get
            {
                if (mioPenLineasEspe == null)
                {
                    // The ESPE and estimator pens use a fixed width of 2, not the point border
                    // thickness. They differ only in dash pattern (dashes versus dash-dot-dot) so
                    // the two kinds of line can be told apart.
                    mioPenLineasEspe = new Pen(new SolidColorBrush(ioClrLineasEspe), 2);
                    mioPenLineasEspe.DashStyle = DashStyles.Dash;
                    mioPenLineasEspe.Freeze();
                }
                return mioPenLineasEspe;
            }
            set { mioPenLineasEspe = value; }
        }
        /// <summary>Obtiene el pen de las líneas de los estimadores del dotPlot.</summary>
        /// <remarks>Estimadores del dotPlot: Media, Mediana, Q1, Q3, -2Sigma/+2Sigma, -3Sigma/+3Sigma, etc.</remarks>
        public Pen ioPenLineasEstimadores
        {
            get
            {
                if (mioPenLineasEstimadores == null)
                {
                    mioPenLineasEstimadores = new Pen(new SolidColorBrush(ioClrLineasEstimadores), 2);
                    mioPenLineasEstimadores.DashStyle = DashStyles.DashDotDot;
                    mioPenLineasEstimadores.Freeze();
                }
                return mioPenLineasEstimadores;
            }
            set { mioPenLineasEstimadores = value; }
        }

        #endregion

        #region Código relacionado con esquema de colores

        /// <summary>Asigna el ColorSchema indicado al DotPlot y a su definición de estilo.</summary>
        /// <remarks>Podemos pasarle un null, en dicho caso asignará el esquema actual de ColorSchema.Instancia.
        /// Tanto si le pasamos un ColorSchema como si le pasamos null, grabará en esta instancia dicho ColorSchema,
        /// de forma que pueda ser serializado con el código correcto.</remarks>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            var vioProv = vioColorSchema ?? ColorSchema.Instancia;

            // Writing the font family through its property also drops the cached typeface. The
            // colours are written to their fields directly, so the caches are cleared by hand
            // below.
            ivstrFontFamily = vioProv.ivstrFontChart;
            mioClrBordePunto = vioProv.ioClr05FgPnl.ioClr;
            // The scheme never supplies an interior colour: points always start hollow after a
            // scheme is applied.
            mioClrInteriorPunto = System.Windows.Media.Colors.Transparent;
            mioClrLineasEspe = vioProv.ioClr02FgLineGraph.ioClr;
            // Takes the first colour of the list returned for argument 1.
            mioClrLineasEstimadores = vioProv.coClrContrastandoCon(1)[0];
            // This assignment goes through the property, so the selected colour starts equal to
            // the border colour. Selected points then blink from the interior colour to the border
            // colour.
            ioClrPuntoSeleccionado = ioClrBordePunto;

            // Every cached brush and pen is cleared because the colour fields above bypassed the
            // setters that would otherwise clear them.
            mioBrushInteriorPunto = null;
            mioBrushInteriorPuntoSeleccionado = null;
            mioPenBordePunto = null;
            mioPenBordePuntoSeleccionado = null;
            mioPenLineasEspe = null;
            mioPenLineasEstimadores = null;
            // A null argument records an empty code. Setting ivcodSchema back to empty then again
            // follows the current global scheme instead of a fixed one.
            if (vioColorSchema == null)
                // Quitar el esquema de colores
                mivcodSchema = "";
            else
                mivcodSchema = vioColorSchema.ivcodSchema;
        }

        #endregion
    }
}
