using System.Drawing;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Representa las preferencias de render de un ComparGraph
  /// </summary>
  [DataContract()]
  public class ComparPref : IComparPref
  {
    /// <summary>
    /// Constructor por Defecto
    /// </summary>
    public ComparPref()
    { }

    /// <summary>
    /// Constructor de Clase
    /// </summary>
    /// <param name="vivblnCargarDefaults">Cargar Defaults</param>
    public ComparPref(bool vivblnCargarDefaults)
    {
      // The flag argument is ignored; these four values are always applied, while the label and
      // specification flags stay false.
      ivblnMostrarEjeX = true;
      ivblnMostrarEjeY = true;
      // Averages are the default metric written beside each point.
      ieComparInfoRender = eComparInfoRender.Promedio;
      ivblnMostrarTituloDSDim = true;
    }

    /// <summary>
    /// Mostrar el Eje X
    /// </summary>
    [DataMember()]
    public bool ivblnMostrarEjeX { get; set; }

    /// <summary>
    /// Mostrar el Eje Y
    /// </summary>
    [DataMember()]
    public bool ivblnMostrarEjeY { get; set; }
    
    /// <summary>
    /// Mostrar El valor de los datos en el gráfico
    /// </summary>
    [DataMember()]
    public bool ivblnMostrarLabelsDatos { get; set; }
    
    /// <summary>
    /// Mostrar las especificaciones del Data Grup
    /// </summary>
    [DataMember()]
    public bool ivblnMostrarEspe { get; set; }
    /// <summary>
    /// Mostrar los labels de las especificaciones
    /// </summary>
    [DataMember()]
    public bool ivblnMostrarLabelsEspe { get; set; }
    /// <summary>
    /// Mostrar el Titulo de las Series en formate DSDim
    /// </summary>
    [DataMember()]
    public bool ivblnMostrarTituloDSDim { get; set; }

    /// <summary>
    /// Métrica a colocar como info al lado de los puntos.
    /// </summary>
    [DataMember()]
    public eComparInfoRender ieComparInfoRender { get; set; }


  }
}
