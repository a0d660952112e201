/*
 * Serializable Pareto chart data: each ParetoClase is one category on a discrete axis, with a
 * title, a base and a reference value, a pixel position and a list of ParetoClaseSegmento pieces.
 * Each segment holds its own id, values, style id, canvas rectangle and indexes into a data-group
 * list, and supplies a XAML tooltip plus an SVG class and id. Members marked DataMember go through
 * DataContractSerializer; the segment's back-reference to its class and its SVG class are not
 * serialized.
 */
using UiBrDc = Selriro.MileVex.UiBrDc;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting {

  [DataContract]
  public class ParetoClase : UiBrDc.Stat.IEjeDiscretoTick {
    [DataMember]
    private double mivvalPx;

    [DataMember]
    public int ivnroIdxEnMcvstrClasesEnOrdenInicial { get; set; }

    [DataMember]
    public string ivstrTitulo { get; set; }

    [DataMember]
    public double ivvalDtRef { get; set; }


    [DataMember]
    public double ivvalDtBase { get; set; }

    /// <summary>
    /// The axis label is the title itself, so changing ivstrTitulo changes the tick label too.
    /// </summary>
    public string ivstrLabel {
      get {
        return ivstrTitulo;
      }
    }


    /// <summary>
    /// Base expressed as a percentage of the reference, e.g. base 30 with reference 120 gives 25. A
    /// reference of exactly 0 returns the raw base instead of dividing by zero.
    /// </summary>
    public double ivvalDt {
      get {
        if (ivvalDtRef == 0) return ivvalDtBase;
        else return 100.0 * ivvalDtBase / ivvalDtRef;
      }
    }

    public double ivvalPx {
      get {
        return mivvalPx;
      }
      set {
        mivvalPx = value;
      }
    }
    
    [DataMember]
    public List<ParetoClaseSegmento> coSegmentos = new List<ParetoClaseSegmento>();
  }

  [DataContract]
  public class ParetoClaseSegmento : Selriro.ZalsaVik.Graphics.Shapes.ICyladorDVTag {
    [DataMember]
    private string mivxamlTTip;

    private string mivstrSvgClass;

    /// <summary>
    /// Not a DataMember, so after deserialization this back-reference is null until code assigns
    /// it.
    /// </summary>
    public ParetoClase ioParetoClase { get; set; }

    [DataMember]
    public int ivnumId { get; set; }
    [DataMember]
    public string ivstrTitulo { get; set; }
    [DataMember]
    public double ivval { get; set; }
    [DataMember]
    public double ivvalRef { get; set; }


    [DataMember]
    public int ivnumStyleId { get; set; }

    // para tooltip de las Rect en Canvas
    [DataMember]
    public System.Windows.Rect ioRect { get; set; }

    [DataMember]
    public List<int> cvnumIdxEnMcoParetoDataGrups = new List<int>();


    public string ivxamlTTip {
      get {
        return mivxamlTTip;
      }
      set {
        // Text already holding a Span, or null or empty (no tooltip), is stored unchanged;
        // anything else is wrapped in a Span with the WPF XAML namespace so it parses as XAML.
        if (string.IsNullOrEmpty(value) || value.Contains("<Span>")) {
          mivxamlTTip = value;
        } else {
          mivxamlTTip = "<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" 
            + value + "</Span>";
        }
      }
    }


    // ICyladorDVTag Members

    public string ivstrSvgClass {
      // Not serialized, so when it is null, including after deserialization, the getter falls back
      // to "par" and caches it.
      get {
        if (mivstrSvgClass == null) mivstrSvgClass = "par";
        return mivstrSvgClass;
      }
      set {
        mivstrSvgClass = value;
      }
    }

    public string ivstrSvgId {
      // Derived from ivnumId, so assignments are ignored; id 7 yields "7".
      get {
        return ivnumId.ToString();
      }
      set {
      }
    }
  }
}
