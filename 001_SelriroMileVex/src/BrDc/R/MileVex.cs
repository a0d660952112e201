using System;
using System.CodeDom;
using ProtoBuf;
using System.Security.Principal;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Windows.Markup;
using System.Security.Cryptography;
using Selriro.MileVex.BrDc.R;
using System.Net.Http;
using Selriro.MileVex.UiBr.IFace;

namespace Selriro.MileVex.BrDc.R
{
    /// <summary>
    /// protobuf-net writes enum members by their numeric value. Igual is 0, so it must keep that
    /// place.
    /// </summary>
    [ProtoContract]
    public enum eTipoDcVariableCondicion
    { 
        [ProtoEnum]
        Igual
    }

    /// <summary>
    /// Indica el tipo esperado al consumir información específica de un Array que viene desde el Browser.
    /// </summary>
    [ProtoContract]
    public enum eTipoInfoEnArray
    { 
        /// <summary>
        /// Numbered by position from val 0 to num 5. Reordering changes the values written.
        /// </summary>
        [ProtoEnum]
        val,
        [ProtoEnum]
        str,
        [ProtoEnum]
        bln,
        [ProtoEnum]
        dtm,
        [ProtoEnum]
        nro,
        /// <summary>
        /// Número con punto flotante
        /// </summary>
        [ProtoEnum]
        num
    }
}
