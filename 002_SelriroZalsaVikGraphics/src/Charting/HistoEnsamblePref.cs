/*
 * Holds the display preferences for a histogram ensemble chart: visibility, title, which overlays
 * and plots to draw, a test specification, the distribution type, a data transformation and a
 * normality test. It carries no logic of its own. Every member is a data-contract member, and the
 * type is also marked for binary serialization.
 */
using System;
using System.Runtime.Serialization;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  [DataContract]
  [Serializable]
  public class HistoEnsamblePref : IHistoEnsamblePref
  {
    [DataMember]
    public bool ivblnVisible { set; get; }

    [DataMember]
    public string ivstrTitulo { get; set; }

    [DataMember]
    public bool ivblnMostrarBoxPlot { set; get; }

    [DataMember]
    public bool ivblnMostrarDotPlot { set; get; }

    [DataMember]
    public bool ivblnMostrarProbPlot { set; get; }

    [DataMember]
    public bool ivblnMostrarHistoClases { set; get; }

    [DataMember]
    public bool ivblnMostrarTitulo { set; get; }
    
    [DataMember]
    public bool ivblnMostrarPoligonoFrecuencia { set; get; }

    [DataMember]
    public bool ivblnMostrarEspe { set; get; }

    [DataMember]
    public bool ivblnMostrarXm3Sigma { set; get; }

    [DataMember]
    public bool ivblnMostrarXm2Sigma { set; get; }

    [DataMember]
    public bool ivblnMostrarGauss { set; get; }

    [DataMember]
    public bool ivblnMostrarGaussCP { set; get; }

    [DataMember]
    public bool ivblnMostrarMedianaQ1Q3 { set; get; }
    
    [DataMember]
    public bool ivblnMostrarEscalaEjeY { set; get; }

    [DataMember]
    public bool ivblnUtilizarEspeCVDePrueba { set; get; }

    [DataMember]
    public EspeCV ioEspeCVDePrueba { set; get; }

    [DataMember]
    public bool ivblnMostrarLineaRegresion { set; get; }

    [DataMember]
    public eTipoDistribucion ieTipoDistribucion { set; get; }

    [DataMember]
    public TrfDatos ioTrfDatos { set; get; }

    [DataMember]
    public eTipoTestDeNormalidad ieTipoTestDeNormalidad { set; get; }

    /// <summary>
    /// Leaves every flag false, every reference null and each enum at its zero value.
    /// </summary>
    public HistoEnsamblePref()
    {
    }

    /// <summary>
    /// The flag's value is never read, so calling this overload with false still loads the
    /// defaults; flags not set here stay false and ioEspeCVDePrueba stays null.
    /// </summary>
    public HistoEnsamblePref(bool vivblnCargarDefaults)
    {
      ivblnMostrarHistoClases = true;
      ivblnMostrarTitulo = false;
      ivblnVisible = true;
      ieTipoDistribucion = eTipoDistribucion.Normal;
      ivblnMostrarEspe = true;
      ieTipoTestDeNormalidad = eTipoTestDeNormalidad.AndersonDarling;
      // Starts with no transformation applied to the data.
      ioTrfDatos = new TrfDatos(eTipoTrf.SinTransformacion);
    }
  }
}
