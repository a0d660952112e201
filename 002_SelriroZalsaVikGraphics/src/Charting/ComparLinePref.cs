using System.Drawing;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Clase para Manejar las Preferencias de una Línea (serie) de un ComparGraph
  /// </summary>
  [DataContract()]
  public class ComparLinePref : IComparLinePref
  {
    /// <summary>
    /// Id del DataGrup
    /// </summary>
    [DataMember()]
    public int ivnumIdDataGrup { get; set; }
    /// <summary>
    /// Nombre del DataGrup
    /// </summary>
    [DataMember()]
    public string ivnomDataGrup { get; set; }
    /// <summary>
    /// Valor de Referencia
    /// </summary>
    [DataMember()]
    public double ivval { get; set; }
    
    public ComparLinePref()
    {
      // Default group id is 1, not 0.
      ivnumIdDataGrup = 1;  
    }
  }
}
