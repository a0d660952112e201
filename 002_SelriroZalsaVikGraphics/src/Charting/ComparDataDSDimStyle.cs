/*
 * Holds how a data set's points are drawn in a chart: fill and border colors, total point width
 * and point shape, plus WPF brushes and pens built from those colors. Each brush and pen is
 * created on first read, frozen and cached in a backing field. Setting a color clears the cached
 * objects built from it, so the next read rebuilds them. Colors are persisted as strings through
 * private members that convert with SerializationHelper. AsignarSchema takes the colors from a
 * ColorSchema, or from the shared instance when given null.
 */
using System;
using System.Windows.Media;
using System.Runtime.Serialization;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Clase de apoyo del <see cref="ComparDataDSDim"/> que almacena el Estilo en el que será representado
    /// el set de datos, así es lo que contiene son datos que especifica como representar, pero no como generarlos.
    /// </summary>
	[DataContract()]
	public class ComparDataDSDimStyle : IComparDataDSDimStyle
    {
        #region " Propiedades  publicas  "
		/// <summary>
		/// Setting the fill color drops the cached fill brush, so ioBrushInteriorPunto rebuilds it
		/// with the new color.
		/// </summary>
		public Color ioClrInteriorPunto
        {
		    get{return mioClrInteriorPunto;}
		    set{mioClrInteriorPunto = value; mioBrushInteriorPunto = null;}
		}
	    private Color mioClrInteriorPunto;
        /// <summary>
        /// Es la propiedad que realiza la serialización del Color de relleno debido a que la WPF 
        /// no diseño correctamente el <see cref="Color">Color</see> y no adminite la Serialización.
        /// </summary>
        [DataMember()]
        private String ivstrClrInteriorPunto 
        {
            // On deserialization the setter goes through ioClrInteriorPunto, so the cached fill
            // brush is cleared as well.
            get { return SerializationHelper.ColorSerializado(ioClrInteriorPunto); }
            set { ioClrInteriorPunto = SerializationHelper.ColorDeSerializado(value); }
        }
		public Color ioClrBordePunto
        {
		    get{return mioClrBordePunto;}
		    set
            {
                // The text brush, text pen, border pen, line pen and contrasting background brush
                // all derive from this color, so their caches are cleared here. The two dashed red
                // pens are also cleared and are rebuilt unchanged on next read.
                mioClrBordePunto = value;
                mioPenLineaEntreSGActivos = null;
                ioPenLineasEspeVN = null;
                ioPenLineasEspe = null;
                mioBrushBgTxt = null;
                mioBrushTxt = null;
                ioPenTxt = null;
                ioPenBordePunto = null;
		    }
		}
        private Color mioClrBordePunto;

        
        /// <summary>
        /// Es la propiedad que realiza la serialización del color del borde debido a que la WPF 
        /// no diseño correctamente el <see cref="Color">Color</see> y no adminite la Serialización.
        /// </summary>
        [DataMember()]
        private String ivstrClrBordePunto
        {
            get { return SerializationHelper.ColorSerializado(ioClrBordePunto); }
            set { ioClrBordePunto = SerializationHelper.ColorDeSerializado(value); }
        }
        [DataMember()]
        public Double ivvalAnchoTotalPunto 
        {
			get;
			set;
		}
        [DataMember()]
        public eTipoDrPoint ieTipoDrPoint 
        {
            get;
            set;
        }
		public Brush ioBrushBgTxt
        {
			get 
			{
			    // The color comes from ColorAux.ioClrBWContrastandoCon applied to the border
			    // color. The brush is frozen so the shared instance cannot be modified.
			    if (mioBrushBgTxt == null)
			    {
					Color ioColor = ColorAux.ioClrBWContrastandoCon(mioClrBordePunto);
					mioBrushBgTxt = new SolidColorBrush(ioColor);
					mioBrushBgTxt.Freeze();
                }
				return mioBrushBgTxt;
			}
			// An assigned brush is returned as is until the border color changes, which clears it
			// and brings back the computed one.
			set {mioBrushBgTxt = value;}
		}
        private Brush mioBrushBgTxt = null;
		public Brush ioBrushTxt
        {
			get 
			{
			    if (mioBrushTxt == null)
			    {
			        mioBrushTxt = new SolidColorBrush(mioClrBordePunto);
			        mioBrushTxt.Freeze();
			    }
				return mioBrushTxt;
			}
			set {mioBrushTxt = value;}
		}
        private Brush mioBrushTxt = null;
		public Pen ioPenTxt
        {
			get 
			{
			    if (mioPenTxt == null)
			    {
			        // Wraps the cached text brush, so this pen follows the border color. Every pen
			        // in the class uses the width of 2 in cvalAnchoPenTxt.
			        mioPenTxt = new Pen(ioBrushTxt, cvalAnchoPenTxt);
			        mioPenTxt.Freeze();
			    }
				return mioPenTxt;
			}
			set {mioPenTxt = value;}
		}
        private Pen mioPenTxt = null;
        private const Double cvalAnchoPenTxt = 2;
		public Brush ioBrushInteriorPunto
        {
			get 
			{
			    // When the fill color is Colors.Transparent and nothing is cached, no brush is
			    // created and the getter returns null. A brush assigned through the setter is
			    // still returned.
			    if (mioBrushInteriorPunto == null && ioClrInteriorPunto != Colors.Transparent)
			    {
			        mioBrushInteriorPunto = new SolidColorBrush(ioClrInteriorPunto);
			        mioBrushInteriorPunto.Freeze();
			    }
                return mioBrushInteriorPunto;
            }
			set {mioBrushInteriorPunto = value;}
		}
        private Brush mioBrushInteriorPunto = null;
        public Pen ioPenBordePunto 
        {
			get 
			{
			    if (mioPenBordePunto == null)
			    {
			        // Unlike ioPenTxt, this pen builds its own brush from the border color instead
			        // of reusing ioBrushTxt.
			        mioPenBordePunto = new Pen(new SolidColorBrush(ioClrBordePunto), cvalAnchoPenTxt);
			        mioPenBordePunto.Freeze();
			    }
                return mioPenBordePunto;
            }
			set {mioPenBordePunto = value;}
		}
        private Pen mioPenBordePunto = null;
		public Pen ioPenLineaEntreSGActivos
        {
			get 
			{
			    if (mioPenLineaEntreSGActivos == null)
			    {
					mioPenLineaEntreSGActivos = new Pen(new SolidColorBrush(ioClrBordePunto), cvalAnchoPenTxt);
                    mioPenLineaEntreSGActivos.Freeze();
			    }
                return mioPenLineaEntreSGActivos;
            }
			set {mioPenLineaEntreSGActivos = value;}
		}
        private Pen mioPenLineaEntreSGActivos = null;
		public Pen ioPenLineasEspe
        {
			get 
			{
			    if (mioPenLineasEspe == null)
			    {
					// The color is fixed, so it ignores the color properties. It differs from
					// ioPenLineasEspeVN only in dash style: Dash here, DashDotDot there.
					mioPenLineasEspe = new Pen(new SolidColorBrush(Colors.Red), cvalAnchoPenTxt);
					mioPenLineasEspe.DashStyle = DashStyles.Dash;
					mioPenLineasEspe.Freeze();
			    }
				return mioPenLineasEspe;
			}
			set {mioPenLineasEspe = value;}
		}
        private Pen mioPenLineasEspe = null;
		public Pen ioPenLineasEspeVN
        {
			get 
			{
			    if (mioPenLineasEspeVN == null)
			    {
					mioPenLineasEspeVN = new Pen(new SolidColorBrush(Colors.Red), cvalAnchoPenTxt);
					mioPenLineasEspeVN.DashStyle = DashStyles.DashDotDot;
					mioPenLineasEspeVN.Freeze();
			    }
				return mioPenLineasEspeVN;
			}
			set {mioPenLineasEspeVN = value;}
		}
        private Pen mioPenLineasEspeVN = null;
        #endregion
        #region " Construcción  "
        /// <summary>
        /// Constructor por defecto
        /// </summary>
        public ComparDataDSDimStyle()
        {
        }
        /// <summary>
        /// Constructor opcionalmente asignando valores por defecto
        /// </summary>
        public ComparDataDSDimStyle(Boolean vivblnCargarDefaults)
        {
            // Sets the colors from the shared schema, a point width of 7 and a circle shape. The
            // parameterless constructor leaves all of these at their type defaults.
            AsignarSchema(null);
            ivvalAnchoTotalPunto = 7;
            ieTipoDrPoint = eTipoDrPoint.Circulo;
        }
        /// <summary>
        /// Setear los colores por defecto
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            ColorSchema ioSchema = vioColorSchema ?? ColorSchema.Instancia; 
            ioClrBordePunto = ioSchema.ioClr02FgLineGraph.ioClr;
            ioClrInteriorPunto = ioSchema.ioClr01BkPpalYTextBox.ioClr;
            // The color setters above already clear these caches. Clearing them here too makes the
            // next reads rebuild the fill brush, border pen and line pen from the schema colors.
            mioBrushInteriorPunto = null;
            mioPenBordePunto = null;
            mioPenLineaEntreSGActivos = null;
        }
        #endregion
    }
}
