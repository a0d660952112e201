using System.Drawing;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Representa las preferencias del gráfico de comparativas en tipo
  /// Comparación de Grupos, MÍNIMO PREFERIDO
  /// </summary>
  [DataContract()]
  public class ComparGrupPref : IComparGrupPref
  {
    /// <summary>
    /// Título del gráfico
    /// </summary>
    [DataMember()]
    public string ivstrTitulo { get; set; }
    /// <summary>
    /// SubTítulo del gráfico
    /// </summary>
    [DataMember()]
    public string ivstrSubTitulo { get; set; }
    /// <summary>
    /// Nombre absisas
    /// </summary>
    [DataMember()]
    public string ivnomAbsisas { get; set;}

    [DataMember()]
    public string ivcodCriterioDataGrup { get; set; }
    [DataMember()]
    public string ivstrInfoAdicionalDataGrup { get; set; }
    [DataMember()]
    public string ivstrLngInfoAdicionalDataGrup { get; set; }

    /// <summary>
    /// Preferencias para el render dinámico
    /// </summary>
    [DataMember()]
    public ComparPref ioComparPref { get; set; }
    
    
    /// <summary>
    /// Parameterless constructor used by DataContractSerializer-style creation; leaves every
    /// property at its type default, so ioComparPref stays null until set.
    /// </summary>
    public ComparGrupPref()
    {
    }

    /// <summary>
    /// Constructor de Clase
    /// </summary>
    /// <param name="vivblnCargarDefaults">Cargar defaults</param>
    public ComparGrupPref(bool vivblnCargarDefaults)
    {
      // The flag argument is ignored: calling this constructor always loads the defaults, whatever
      // value is passed.
      ivstrTitulo = "Gráfico de Control SPAC";
      ivstrSubTitulo = "";
      // Nested render preferences get their own defaults so a fresh instance never carries a null
      // ioComparPref.
      ioComparPref = new ComparPref(true);
    }
  }
}
