/*
 * Describes the text style of a histogram ensemble chart: font family, size, style, weight and
 * colour, plus the code of the colour schema they came from. The WPF Typeface, Brush and Pen are
 * built lazily from those values and cached, and each setter that changes an input clears the
 * matching cache so the next read rebuilds it. AsignarSchema fills the family and colour from a
 * given schema or from the shared default one. Serialization goes through GetObjectData and the
 * matching constructor, which store the colour, style and weight as strings.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.Serialization;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Both the binary formatter and the DataContract serializer go through GetObjectData and the
  /// serialization constructor, since a type can't be both a data contract and ISerializable.
  /// </summary>
  [Serializable]
  public class HistoEnsambleStyle :  IHistoEnsambleStyle, ISerializable
  {
    #region Attributes
    private string mivcodSchema;
    private Typeface mioTypeFace = null;
    private Brush mioBrush = null;
    private Pen mioPen = null;

    private Color mioClrFont;
    private string mivstrFontFamily;
    private FontStyle mieFontStyle;
    private FontWeight mieFontWeight;
    #endregion

    #region Properties
    [DataMember]
    public string ivcodSchema
    {
      get
      {
        return mivcodSchema;
      }
      set
      {
        // A null or empty code falls back to the default schema; any other code builds a new
        // ColorSchema from it and applies that schema's font and colour.
        if (string.IsNullOrEmpty(value))
            AsignarSchema(null);
        else
            AsignarSchema(new ColorSchema(value));
      }
    }

    public Color ioClrFont
    {
      get
      {
        return mioClrFont;
      }

      set
      {
        // Both caches are cleared because the pen wraps the brush; a pen kept after a colour
        // change would still draw in the old colour.
        mioClrFont = value;
        mioPen = null;
        mioBrush = null;
      }
    }

    /// <summary>
    /// Private member with the colour as a string. Serializing goes through GetObjectData, which
    /// writes the colour as a string too.
    /// </summary>
    [DataMember]
    string ivstrClrFont
    {
      set { ioClrFont = SerializationHelper.ColorDeSerializado(value); }
      get { return SerializationHelper.ColorSerializado(this.ioClrFont); }
    }

    /// <summary>
    /// The size is not part of the Typeface, so changing it clears no cache.
    /// </summary>
    [DataMember]
    public double ivvalFontSize { get; set; }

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

    [DataMember]
    string ivstrFontStyle
    {
      set { ieFontStyle = SerializationHelper.FontStyleDeserializado(value); }
      get { return ieFontStyle.ToString(); }
    }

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

    [DataMember]
    string ivstrFontWeight
    {
      set { ieFontWeight = SerializationHelper.FontWeightDeserializado(value); }
      get { return ieFontWeight.ToString(); }

    }

    public Typeface ioTypeFace
    {
      get
      {
        if (mioTypeFace == null)
        {
          // Family, style and weight come from this style; the stretch is always normal.
          mioTypeFace = new Typeface(
            ColorSchema.ioFontFamilyDeStrFont(ivstrFontFamily),
            ieFontStyle,
            ieFontWeight,
            FontStretches.Normal);
        }

        return mioTypeFace;
      }
    }

    public Brush ioBrush
    {
      get
      {
        if (mioBrush == null)
        {
          mioBrush = new SolidColorBrush(ioClrFont);
          // Freezing makes the brush read-only, so the cached instance can be shared and used from
          // other threads.
          mioBrush.Freeze();
        }
        return mioBrush;
      }
    }

    public Pen ioPen
    {
      get
      {
        if (mioPen == null)
        {
          mioPen = new Pen(ioBrush, 1);
          mioPen.Freeze();
        }
        return mioPen;
      }
      // A pen set here stays until the colour changes or a schema is assigned, since both of those
      // clear it.
      set
      {
        mioPen = value;
      }
    }
    #endregion

    #region Constructor
    public HistoEnsambleStyle()
    {
    }

    /// <summary>
    /// The argument isn't read; any call gives size 12, normal bold text, and the default schema's
    /// family and colour.
    /// </summary>
    public HistoEnsambleStyle(bool CargarDefaults)
    {
        ivvalFontSize = 12;
        ieFontStyle = FontStyles.Normal;
        ieFontWeight = FontWeights.Bold;
        AsignarSchema(null);
    }

    public void AsignarSchema(ColorSchema vioColorSchema)
    {
      ColorSchema loiSchema = vioColorSchema == null ? ColorSchema.Instancia : vioColorSchema;
      ivstrFontFamily = loiSchema.ivstrFontChart;
        ioClrFont = loiSchema.ioClr02FgLineGraph.ioClr;

      mioBrush = null;
      mioPen = null;
      mioTypeFace = null;

      // An empty code marks the default schema, so it round-trips: writing "" back through
      // ivcodSchema calls AsignarSchema(null) again.
      if (vioColorSchema == null)
        this.mivcodSchema = "";
      else
        this.mivcodSchema = vioColorSchema.ivcodSchema;
    }
    
    #endregion

    #region Methods
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("ivstrFontFamily", ivstrFontFamily);
      info.AddValue("ivvalFontSize", ivvalFontSize);
      info.AddValue("ieFontStyle", ieFontStyle.ToString());
      info.AddValue("ieFontWeight", ieFontWeight.ToString());
      info.AddValue("ioClrFont", SerializationHelper.ColorSerializado(ioClrFont));
      info.AddValue("ivcodSchema", mivcodSchema);
    }

    public HistoEnsambleStyle(SerializationInfo info, StreamingContext context)
    {
      // The field is set directly; the typeface cache is still null at this point, so skipping the
      // setter loses nothing.
      mivstrFontFamily = info.GetString("ivstrFontFamily");
      ivvalFontSize = info.GetDouble("ivvalFontSize");
      ieFontStyle = SerializationHelper.FontStyleDeserializado(info.GetString("ieFontStyle"));
      ieFontWeight = SerializationHelper.FontWeightDeserializado(info.GetString("ieFontWeight"));
      mivcodSchema = info.GetString("ivcodSchema");
      // These keys must match the names written by GetObjectData, because a missing key makes the
      // SerializationInfo getters throw.
      ioClrFont = SerializationHelper.ColorDeSerializado(info.GetString("ioClrFont"));
    }
    #endregion
  }
}
