using System;
using Selriro.MileVex.BrDc;
using Selriro.MileVex.BrDc.IFace;
using Selriro.MileVex.UiBrDc.IFace;
using ProtoBuf;

namespace Selriro.MileVex.BrDc.IFace
{
    public interface ICyladorSupplierDc
    {
        /// <summary>
        /// Funciones auxiliares retrocompatibles LEER, COMMIT e INFO
        /// </summary>
        CyladorSupplierItemPropDescriptor[] GetCyladorSupplierInfo(
            Int32 vivnumCnn,
            string vivcodUsua,
            string vivcodObj);

        /// <summary>
        /// Reads rows of one object by level and order; rivnumFilaAContinuar returns the row to
        /// resume from for the next page.
        /// </summary>
        VCyladorSupplierItemKO[] DbLeer(
            Int32 vivnumCnn,
            string vivcodLng,
            string vivcodAccesor,
            string vivcodObj,
            Int32 vivnumNivel,
            string vivcodOrd,
            DcFlt[] vaoDcFlts,
            out Int32 rivnumFilaAContinuar);
    }
}
namespace Selriro.MileVex.BrDc {
  
  /// <summary>
  /// Numeric values may be exchanged with the other side, so they must not be renumbered.
  /// </summary>
  public enum AcedCompressionLevel {
    
    /// <summary>
    /// No compression.
    /// </summary>
    Store = 0,
    
    /// <summary>
    /// Fastest with good compression
    /// </summary>
    Fastest = 1,
    
    /// <summary>
    /// Fast with good compression
    /// </summary>
    Fast = 2,
    
    /// <summary>
    /// Normal (balance between speed and compression)
    /// </summary>
    Normal = 3,
    
    /// <summary>
    /// Maximum
    /// </summary>
    Maximum = 4,
  }
}
namespace Selriro.MileVex.BrDc {
  
  /// <summary>
  /// Tipo del Filtro
  /// </summary>
  public enum eTipoDcFlt {
    
    /// <summary>
    /// [vstr] es estrictamente igual a string [DcFlt.avnom[0]] comparacion CASE SENSITIVE
    /// </summary>
    StringIgual,
    
    /// <summary>
    /// [vnum] es estrictamente igual a decimal [DcFlt.anum[0]]
    /// </summary>
    NumIgual,
    
    /// <summary>
    /// [vstr] empieza con el string [DcFlt.avnom[0]] comparacion CASE SENSITIVE
    /// </summary>
    StringInicio,
    
    /// <summary>
    /// [vstr] contiene el string [DcFlt.avnom[0]] comparacion CASE SENSITIVE
    /// </summary>
    StringParcial,
    
    /// <summary>
    /// [vtmu] esta en el rango [ .adtmtu[0]......adtmtu[1] ]
    /// </summary>
    EntreTms,
    
    /// <summary>
    /// [vnum] esta en el rango [ .anum[0]......anum[1] ]
    /// </summary>
    EntreNum,
    
    /// <summary>
    /// [ablnBits] con valor true
    /// </summary>
    Bit,
    
    /// <summary>
    /// [vstr] es estrictamente igual a uno de los valores [avnom]
    /// </summary>
    ArrayString,
    
    /// <summary>
    /// [vstr] inicia igual a uno de los valores [avnom]
    /// </summary>
    ArrayStringInicio,
    
    /// <summary>
    /// [vstr] contiene el contenido igual a uno de los valores [avnom]
    /// </summary>
    ArrayStringParcial,
    
    /// <summary>
    /// [vnum] es estrictamente igual a uno de los valores [anum]
    /// </summary>
    ArrayNum,
    
    /// <summary>
    /// [vnum] no es estrictamente igual a uno de los valores [anum]
    /// </summary>
    ArrayNumExcluidos,
    
    /// <summary>
    /// [vnum] no esta en el rango [ .anum[0]......anum[1] ]
    /// </summary>
    EntreNumExcluidos,
    
    /// <summary>
    /// [vnum] no es mayor que el valor [anum[0]]
    /// </summary>
    NumMax,
    
    /// <summary>
    /// [vnum] no es menor que el valor [anum[0]]
    /// </summary>
    NumMin,
    
    /// <summary>
    /// [vnum] no es menor o igual que el valor [anum[0]]
    /// </summary>
    NumMaxIncluidoValor,
    
    /// <summary>
    /// [vnum] no es mayor o igual que el valor [anum[0]]
    /// </summary>
    NumMinIncluidoValor,
    
    /// <summary>
    /// [vnum] no es estrictamente igual al valor [anum[0]]
    /// </summary>
    NumExcluido,
    
    /// <summary>
    /// Values follow declaration order and may be sent as numbers, so new entries go at the end.
    /// </summary>
    StringDiferente,
    
    ArrayStringDiferente,
    
    /// <summary>
    /// [vstr] esta en el rango [ .avnom[0]......avnom[1] ]
    /// </summary>
    EntreString,
  }
}
namespace Selriro.MileVex.BrDc.IFace {
  
  public class VCyladorSupplierItemKO {
    
    public string[] avstrInfo;
  }
}
