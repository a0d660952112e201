/*
 * Serializable per-data-group preference holding an active flag and a group id; the parameterless
 * constructor leaves false and 0, while passing true gives active with id -1.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting {
  [DataContract]
  public class ParetoDataGrupPref : IParetoDataGrupPref {
    /************ aplicacion de pref *********/
    [DataMember]
    public bool ivblnActivo { get; set; }
    [DataMember]
    public int ivnumIdDataGrup { get; set; }

    public ParetoDataGrupPref() {

    }

    public ParetoDataGrupPref(bool vivblnLevantarDefault) {
      if (vivblnLevantarDefault) {
        ivblnActivo = true;
        ivnumIdDataGrup = -1;
      }
    }
  }
}
