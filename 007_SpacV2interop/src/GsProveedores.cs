/*
 * Two plain data holders with settable properties and no logic: one holds integer and short fields
 * plus an area code string, the other three strings.
 */
namespace SpacV2interop
{
#region I N S P E C C I O N E S   P R O V E E D O R E S

public class Mue
{
  public int ivnumCnn { get; set; }
  public int ivnumMue { get; set; }
  public short ivnroEstadoMue { get; set; }
  public short ivnroMueObss { get; set; }
  public int ivnumDalvedor { get; set; }
  public string ivcodAreaDestino { get; set; }
}

#endregion
#region G E S T I O N   U S U A R I O S

public class Usua {
  public string ivcodUsua { get; set; }
  public string ivnomUsua { get; set; }
  public string ivnomEMail { get; set; }
}

#endregion
}
