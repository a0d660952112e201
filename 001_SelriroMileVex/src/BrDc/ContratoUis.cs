/*
 * Declares two protobuf-net message contracts: DcFlt, a node that can hold child DcFlt nodes, and
 * AdjKIO, an attachment record carrying its bytes, state flags and a nested VersionKIOHijo.
 */
using System;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using ProtoBuf;

namespace Selriro.MileVex.BrDc
{
    #region "Linea para Flt"
    
    [ProtoContract]
    public class DcFlt
    {
        /// <summary>
        /// ProtoMember numbers are the wire tags; changing or reusing one breaks reading previously
        /// serialized data.
        /// </summary>
        [ProtoMember(1)]
        public String ivcod;
        [ProtoMember(2)]
        public eTipoDcFlt ieTipoDcFlt;
        [ProtoMember(3)]
        public String[] avstr;
        /// <summary>
        /// Same type as its parent, so instances nest into a tree of any depth.
        /// </summary>
        [ProtoMember(4)]
        public DcFlt[] aoDcFlts;
        /// <summary>
        /// Parameterless so protobuf-net can create the instance before filling its fields.
        /// </summary>
        public DcFlt()
        {

        }
    }
    #endregion "Linea para Flt"

    #region "Linea para Obtener Adjuntos desde Repositorio"

    [ProtoContract]
    public class AdjKIO
    {
        [ProtoMember(1)]
        public Int16 ivnroAdj;
        [ProtoMember(2)]
        public Int16 ivnroOrden;
        [ProtoMember(3)]
        public Boolean ivblnNewOrden;
        [ProtoMember(4)]
        public String ivuidAdj;
        [ProtoMember(5)]
        public String ivcodUsua;
        [ProtoMember(6)]
        public Byte[] avbyt;
        [ProtoMember(7)]
        public String ivnomExtension;
        [ProtoMember(8)]
        public String ivnomAdj;
        [ProtoMember(9)]
        public String ivobs;
        [ProtoMember(10)]
        public DateTime ivdtuAdj;
        [ProtoMember(11)]
        //Si TRUE adjunto debe enviarse por email
        public Boolean ivblnAttachEnEmail;
        /// <summary>
        /// These three flags are independent Booleans; nothing here prevents several being set
        /// together.
        /// </summary>
        [ProtoMember(12)]
        public Boolean ivblnNuevo;
        [ProtoMember(13)]
        public Boolean ivblnModificado;
        [ProtoMember(14)]
        public Boolean ivblnBorrado;
        [ProtoMember(15)]
        public VersionKIOHijo ioVersion;
        public AdjKIO()
        {

        }
    }

    #endregion "Linea para Obtener Adjuntos desde Repositorio"

}
