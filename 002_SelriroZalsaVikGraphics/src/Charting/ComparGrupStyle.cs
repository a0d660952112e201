/*
 * Holds the drawing style of a group-comparison chart: three colors taken from a color schema,
 * font settings, and a nested ComparStyle. Each WPF object it hands out (solid brushes, gradient
 * fades, pen, typeface) is built on first read, frozen and cached in a private field. The setters
 * of the values it depends on null that field so the next read rebuilds it. AsignarSchema loads
 * the colors, and both the ivcodSchema setter and the defaults constructor go through it.
 */
using System.Windows;
using System.Windows.Media;
using System.Runtime.Serialization;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Representa el estilo del gráfico de comparación de grupos, MÍNIMO PREFERIDO
  /// </summary>
  [DataContract()]
  public class ComparGrupStyle : IComparGrupStyle
  {
    /// <summary>
    /// Leaves colors, fonts and ioComparStyle unset; the bool overload is the one that loads
    /// defaults.
    /// </summary>
    public ComparGrupStyle()
    { }

    /// <summary>
    /// Constructor de Clase
    /// </summary>
    /// <param name="CargarDefaults">Cargar Defaults?</param>
    public ComparGrupStyle(bool CargarDefaults)
    {
      // Passing null loads the colors of ColorSchema.Instancia and leaves ivcodSchema empty.
      AsignarSchema(null);
      
      ivstrFontFamily = "Garamond";
      ivvalFontSize = 10;

      ieFontStyle = FontStyles.Normal;
      ieFontWeight = FontWeights.Bold;

      ioComparStyle = new ComparStyle(true);
    }

    /// <summary>
    /// Asigna un Schema de colores al gráfico de comparativas
    /// </summary>
    /// <param name="vioColorSchema">Esquema de Colores</param>
    public void AsignarSchema(ColorSchema vioColorSchema)
    {
      // A null argument falls back to the shared ColorSchema.Instancia, so the three colors are
      // filled even when no schema is named.
      ColorSchema ioCS = vioColorSchema ?? ColorSchema.Instancia;

      // Colors go straight into the backing fields, bypassing the property setters, so the caches
      // are cleared explicitly below.
      mioClrFondo = ioCS.ioClr01BkPpalYTextBox.ioClr;
      mioClrFondoDataGrup = ioCS.ioClr03BkPnl.ioClr;
      mioClrFont = ioCS.ioClr05FgPnl.ioClr;
      
      // Each color-derived cache is dropped so the next brush or pen read rebuilds from the new
      // colors; the typeface cache stays, since it depends only on font settings.
      mioBrush = null;
      mioBrushFondo = null;
      mioBrushFondoDataGrup = null;
      mioBrushFondoDataGrupFadeDer = null;
      mioBrushFondoDataGrupFadeDerIzq = null;
      mioBrushFondoDataGrupFadeIzq = null;
      mioPen = null;

      if (vioColorSchema == null)
      {
        mivcodSchema = "";
      }
      else
      {
        mivcodSchema = vioColorSchema.ivcodSchema;
      }
    }

    #region Propiedades
    private string mivcodSchema;
    /// <summary>
    /// Setting this reapplies the colors: null or empty loads the default instance, anything else
    /// builds new ColorSchema(value). Under the data contract serializer's default alphabetical
    /// member order, this member is read before the ivstrClr* members, so saved colors are applied
    /// after the schema's and override them.
    /// </summary>
    [DataMember()]
    public string ivcodSchema 
    { 
      get 
      {
        return mivcodSchema; 
      }
      set
      {
        if (string.IsNullOrEmpty(value))
        {
          AsignarSchema(null);
        }
        else
        {
          AsignarSchema(new ColorSchema(value));
        }
      }
    }
    
    private Brush mioBrushFondo = null;

    private Color mioClrFondo;
    public Color ioClrFondo
    {
      get
      {
        return mioClrFondo;
      }
      set
      {
        mioClrFondo = value;
        mioBrushFondo = null;
      }
    }
    /// <summary>
    /// Round-trips ioClrFondo as a string; the setter goes through the public property so the brush
    /// cache is cleared.
    /// </summary>
    [DataMember()]
    private string ivstrClrFondo
    {
      get { return SerializationHelper.ColorSerializado(ioClrFondo); }
      set { ioClrFondo = SerializationHelper.ColorDeSerializado(value); }
    }
    /// <summary>
    /// Brush de fondo
    /// </summary>
    public Brush ioBrushFondo
    {
      get
      {
        // A color exactly equal to Colors.Transparent yields no brush: the getter returns null for
        // as long as the color stays transparent.
        if (mioBrushFondo == null && ioClrFondo != Colors.Transparent)
        {
          mioBrushFondo = new SolidColorBrush(ioClrFondo);
          // Freezing makes the cached brush immutable, so one instance can be shared between draws
          // and threads.
          mioBrushFondo.Freeze();
        }

        return mioBrushFondo;
      }
    }

    private Brush mioBrushFondoDataGrup = null;

    private Color mioClrFondoDataGrup;
    /// <summary>
    /// Color de Fondo
    /// </summary>
    public Color ioClrFondoDataGrup
    {
      get
      {
        return mioClrFondoDataGrup;
      }
      set
      {
        // The three fade brushes also blend this color, so they are discarded with the solid one.
        mioClrFondoDataGrup = value;
        mioBrushFondoDataGrup = null;
        mioBrushFondoDataGrupFadeDer = null;
        mioBrushFondoDataGrupFadeDerIzq = null;
        mioBrushFondoDataGrupFadeIzq = null;
      }
    }
    [DataMember()]
    private string ivstrClrFondoDataGrup
    {
      get { return SerializationHelper.ColorSerializado(ioClrFondoDataGrup); }
      set { ioClrFondoDataGrup = SerializationHelper.ColorDeSerializado(value); }
    }
    /// <summary>
    /// Brush de fondo
    /// </summary>
    public Brush ioBrushFondoDataGrup
    {
      get
      {
        // Unlike ioBrushFondo there is no Transparent check, so a brush is built even for a fully
        // transparent color.
        if (mioBrushFondoDataGrup == null)
        {
          mioBrushFondoDataGrup = new SolidColorBrush(ioClrFondoDataGrup);
          mioBrushFondoDataGrup.Freeze();
        }

        return mioBrushFondoDataGrup;
      }
    }

    private Brush mioBrushFondoDataGrupFadeIzq = null;
    public Brush ioBrushFondoDataGrupFadeIzq
    {
      get
      {
        if (mioBrushFondoDataGrupFadeIzq == null)
        {
          LinearGradientBrush ioLinearGradientBrush = new LinearGradientBrush();
          // In relative coordinates, the blend runs from the left edge to 10% of the width, and
          // the last stop's color continues past the end point. On a 200-pixel area, pixels 0-20
          // fade from ioClrFondo into ioClrFondoDataGrup and pixels 20-200 are solid data-group
          // color.
          ioLinearGradientBrush.StartPoint = new Point(0, 0);
          ioLinearGradientBrush.EndPoint = new Point(0.1, 0);
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondo, 0));
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 1));

          mioBrushFondoDataGrupFadeIzq = ioLinearGradientBrush;
        }

        mioBrushFondoDataGrupFadeIzq.Freeze();
        return mioBrushFondoDataGrupFadeIzq;
      }
    }
    private Brush mioBrushFondoDataGrupFadeDer = null;
    public Brush ioBrushFondoDataGrupFadeDer
    {
      get
      {
        if (mioBrushFondoDataGrupFadeDer == null)
        {
          LinearGradientBrush ioLinearGradientBrush = new LinearGradientBrush();
          // This mirrors the left fade: solid data-group color up to 90% of the width, then a
          // blend into ioClrFondo. On 200 pixels, 0-180 is solid and 180-200 fades.
          ioLinearGradientBrush.StartPoint = new Point(0.9, 0);
          ioLinearGradientBrush.EndPoint = new Point(1, 0);
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 0));
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondo, 1));

          mioBrushFondoDataGrupFadeDer = ioLinearGradientBrush;
        }

        mioBrushFondoDataGrupFadeDer.Freeze();
        return mioBrushFondoDataGrupFadeDer;
      }
    }
    private Brush mioBrushFondoDataGrupFadeDerIzq = null;
    public Brush ioBrushFondoDataGrupFadeDerIzq
    {
      get
      {
        if (mioBrushFondoDataGrupFadeDerIzq == null)
        {
          LinearGradientBrush ioLinearGradientBrush = new LinearGradientBrush();
          // Four stops over the full width fade both edges over 10% each, like the left and right
          // fades combined.
          ioLinearGradientBrush.StartPoint = new Point(0, 0);
          ioLinearGradientBrush.EndPoint = new Point(1, 0);
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondo, 0));
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 0.1));
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondoDataGrup, 0.9));
          ioLinearGradientBrush.GradientStops.Add(new GradientStop(ioClrFondo, 1));

          mioBrushFondoDataGrupFadeDerIzq = ioLinearGradientBrush;
        }

        mioBrushFondoDataGrupFadeDerIzq.Freeze();
        return mioBrushFondoDataGrupFadeDerIzq;
      }
    }
    
    /// <summary>
    /// The typeface is cleared by the family, style and weight setters; the brush and pen are
    /// cleared by the font color setter and by AsignarSchema.
    /// </summary>
    private Typeface mioTypeFace = null;
    private Brush mioBrush = null;
    private Pen mioPen = null;

    private Color mioClrFont;
    /// <summary>
    /// Color de Fuente
    /// </summary>
    public Color ioClrFont
    {
      get
      {
        return mioClrFont;
      }
      set
      {
        // The pen is built from ioBrush, so both are dropped together to keep the pen's color in
        // step with the font color.
        mioClrFont = value;
        mioPen = null;
        mioBrush = null;
      }
    }
    [DataMember()]
    private string ivstrClrFont
    {
      get { return SerializationHelper.ColorSerializado(ioClrFont); }
      set { ioClrFont = SerializationHelper.ColorDeSerializado(value); }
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
        // Clearing here lets a family change reach ioTypeFace on the next read, just as style and
        // weight changes do.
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
      // Style is stored as its ToString text and parsed back by SerializationHelper; the setter
      // goes through ieFontStyle so the typeface cache is cleared.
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

    /// <summary>
    /// Brush de fuente
    /// </summary>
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
    }

    /// <summary>
    /// Lápiz de Fuente
    /// </summary>
    public Pen ioPen
    {
      get
      {
        if (mioPen == null)
        {
          // The pen has thickness 1 and uses the font brush. A pen assigned through the setter is
          // kept only until ioClrFont changes or AsignarSchema runs, since both null it.
          mioPen = new Pen(ioBrush, 1);
          mioPen.Freeze();
        }

        return mioPen;
      }
      set
      {
        mioPen = value;
      }
    }
    
    [DataMember()]
    public ComparStyle ioComparStyle { get; set; }
    
    #endregion
  }
}
