/*
 * Holds the style of one chart series: a color, the brush and dashed pen derived from it, a line
 * thickness, and font settings. Brush, pen and typeface are built lazily, frozen and cached. The
 * setters of color, dash style, thickness and font values null the matching cache so the next read
 * rebuilds it. The defaults constructor draws a random color from ColorSchema.Instancia.
 */
using System.Windows.Media;
using System.Windows;
using System.Runtime.Serialization;

using Selriro.ZalsaVik.Wpf;

using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Clase para Manejar el estilo en una Línea (serie) de un ComparGraph
  /// </summary>
  [DataContract()]
  public class ComparLineStyle : IComparLineStyle
  {
    public ComparLineStyle()
    { }
    
    /// <summary>
    /// Constructor de Clase
    /// </summary>
    /// <param name="CargarDefaults">Cargar Defaults?</param>
    public ComparLineStyle(bool CargarDefaults)
    {
      ivstrFontFamily = "Garamond";
      ivvalFontSize = 12;

      ieFontStyle = FontStyles.Normal;
      ieFontWeight = FontWeights.Bold;
      
      // Backing fields are set directly because no cached pen exists yet, so nothing needs
      // clearing.
      mieDashStyle = eDashStyle.Solid;
      mivvalGrosor = 1;

      // This is assigned through the property, which clears brush and pen, and each new style gets
      // its color from ioClrRandom.
      ioClr = ColorSchema.Instancia.ioClrRandom();
    }

    #region Propiedades
    private Brush mioBrush = null;

    private Color mioClr;
    /// <summary>
    /// Color de Fondo
    /// </summary>
    public Color ioClr
    {
      get
      {
        return mioClr;
      }
      set
      {
        mioClr = value;
        mioBrush = null;
        mioPen = null;
      }
    }
    [DataMember()]
    private string ivstrClr
    {
      get { return SerializationHelper.ColorSerializado(ioClr); }
      set { ioClr = SerializationHelper.ColorDeSerializado(value); }
    }
    /// <summary>
    /// Brush de Fondo
    /// </summary>
    public Brush ioBrush
    {
      get
      {
        // A color exactly equal to Colors.Transparent gives a null brush, and ioPen then builds
        // its pen over that null brush.
        if (mioBrush == null && ioClr != Colors.Transparent)
        {
          mioBrush = new SolidColorBrush(ioClr);
          mioBrush.Freeze();

          // A freshly built brush discards any cached pen, so the next ioPen read wraps this
          // brush.
          mioPen = null;
        }

        return mioBrush;
      }
    }

    private Pen mioPen = null;
    /// <summary>
    /// Pen de Borde
    /// </summary>
    public Pen ioPen
    {
      get
      {
        if (mioPen == null)
        {
          // Width comes from ivvalGrosor (1 by default), and the stroke comes from ioBrush, which
          // is built first if needed.
          mioPen = new Pen(ioBrush, mivvalGrosor);
          switch (mieDashStyle)
          {
            case eDashStyle.Dash:
              mioPen.DashStyle = System.Windows.Media.DashStyles.Dash;
              break;
            case eDashStyle.DashDot:
              mioPen.DashStyle = System.Windows.Media.DashStyles.DashDot;
              break;
            case eDashStyle.DashDotDot:
              mioPen.DashStyle = System.Windows.Media.DashStyles.DashDotDot;
              break;
            case eDashStyle.Dot:
              mioPen.DashStyle = System.Windows.Media.DashStyles.Dot;
              break;
            case eDashStyle.Solid:
              mioPen.DashStyle = System.Windows.Media.DashStyles.Solid;
              break;
            // Any eDashStyle value not listed keeps the pen's own default dash pattern, which is
            // solid in WPF.
            default:
              break;
          }
          mioPen.Freeze();
        }

        return mioPen;
        
      }
      set
      {
        // A pen set here stays until ioClr, ieDashStyle or ivvalGrosor changes, or until a new
        // brush is built.
        mioPen = value;
      }
    }

    private eDashStyle mieDashStyle;
    /// <summary>
    /// Estilo de Guión
    /// </summary>
    [DataMember()]
    public eDashStyle ieDashStyle
    {
      get
      {
        return mieDashStyle;
      }
      set
      {
        mieDashStyle = value;
        mioPen = null;
      }
    }


    private double mivvalGrosor;
    /// <summary>
    /// Grosor de Borde
    /// </summary>
    [DataMember()]
    public double ivvalGrosor
    {
      get
      {
        return mivvalGrosor;
      }
      set
      {
        mivvalGrosor = value;
        mioPen = null;
      }
    }
    
    /// <summary>
    /// Tamaño de fuente
    /// </summary>
    [DataMember()]
    public double ivvalFontSize { get; set; }
    private string mivstrFontFamily;
    /// <summary>
    /// Nombre de Fuente
    /// </summary>
    [DataMember()]
    public string ivstrFontFamily 
    { 
      get
      {
        return mivstrFontFamily;
      }
      set
      {        
        mivstrFontFamily = value;
        // A family change clears the typeface cache just as the style and weight setters do.
        mioTypeFace = null;
      }
    }
    private FontStyle mieFontStyle;
    /// <summary>
    /// Estilo de Fuente
    /// </summary>
    public FontStyle ieFontStyle
    {
      get
      {
        return mieFontStyle;
      }
      set
      {
        mieFontStyle = value;
        mioTypeFace = null;
      }
    }
    [DataMember()]
    private string ivstrFontStyle
    {
      // Style and weight are stored as their ToString text and parsed back by SerializationHelper;
      // the setters go through the properties so the typeface cache is cleared.
      get { return ieFontStyle.ToString(); }
      set { ieFontStyle = SerializationHelper.FontStyleDeserializado(value); }
    }
    private FontWeight mieFontWeight;
    /// <summary>
    /// Ancho de Fuente
    /// </summary>
    public FontWeight ieFontWeight
    {
      get
      {
        return mieFontWeight;
      }
      set
      {
        mieFontWeight = value;
        mioTypeFace = null;
      }
    }
    [DataMember()]
    private string ivstrFontWeight
    {
      get { return ieFontWeight.ToString(); }
      set { ieFontWeight = SerializationHelper.FontWeightDeserializado(value); }
    }
    
    private Typeface mioTypeFace = null;
    /// <summary>
    /// Objeto de tipo font
    /// </summary>
    public Typeface ioTypeFace
    {
      get
      {
        if (mioTypeFace == null)
        {
          // The typeface is built from ieFontStyle and ieFontWeight; changing either clears this
          // cache so the object is rebuilt.
          mioTypeFace = new Typeface(
            ColorSchema.ioFontFamilyDeStrFont(this.ivstrFontFamily), ieFontStyle, ieFontWeight, FontStretches.Normal);
        }

        return mioTypeFace;
      }
    }
    #endregion
  }
}
