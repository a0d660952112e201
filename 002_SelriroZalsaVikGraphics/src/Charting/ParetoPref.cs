/*
 * Serializable chart-wide preferences: which scales, bars, cumulative line and value labels to
 * show, bar orientation, class construction code, hiding of zero classes, stacking of data groups,
 * keeping the original order, titles, and the label box's placement and pixel size. The
 * parameterless constructor leaves every flag false, strings null and sizes 0.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting {
  [DataContract]
  public class ParetoPref : IParetoPref {
    [DataMember]
    public bool ivblnMostrarEscalaAbsoluta { get; set; }
    [DataMember]
    public bool ivblnMostrarEscalaPorcentual { get; set; }
    [DataMember]
    public bool ivblnBarrasHorizontales { get; set; }

    [DataMember]
    public bool ivblnMostrarLineaAcumulada { get; set; }
    [DataMember]
    public bool ivblnMostrarValoresPorcLineaAcumulada { get; set; }


    [DataMember]
    public bool ivblnMostrarValoresAbsDeBarra { get; set; }
    [DataMember]
    public bool ivblnMostrarValoresPorcDeBarra { get; set; }
    [DataMember]
    public bool ivblnMostrarValoresAbsBaseYRefDeBarra { get; set; }

    [DataMember]
    public string ivcodTipoDeConstruccionClase { get; set; }

    [DataMember]
    public bool ivblnOcultarClasesEnCero { get; set; }
    [DataMember]
    public bool ivblnDataGrupsApilados { get; set; }
    [DataMember]
    public bool ivblnMantenerOrdenOriginal { get; set; }

    [DataMember]
    public string ivstrTitulo { get; set; }
    [DataMember]
    public string ivstrSubTitulo { get; set; }

    [DataMember]
    public bool ivblnMostrarCuadroLabels { get; set; }
    [DataMember]
    public bool ivblnUbicCuadroLabelsAutomatico { get; set; }
    [DataMember]
    public double ivvalPxXCuadroLabels { get; set; }
    [DataMember]
    public double ivvalPxYCuadroLabels { get; set; }
    [DataMember]
    public double ivvalPxAnchoCuadroLabels { get; set; }
    [DataMember]
    public double ivvalPxAltoCuadroLabels { get; set; }

    public ParetoPref() {

    }

    /// <summary>
    /// Switches on horizontal bars, the cumulative line, the absolute scale and automatic label-box
    /// placement. The argument is not consulted, and every other member keeps its default of false,
    /// null or 0.
    /// </summary>
    public ParetoPref(bool vivblnCargarDefaults) {
      ivblnBarrasHorizontales = true;
      ivblnMostrarLineaAcumulada = true;
      ivblnMostrarEscalaAbsoluta = true;


      ivblnUbicCuadroLabelsAutomatico = true;
    }
  }
}
