/*
 * Describes a grouped report query and the shape of its answer. BrDcRInfo bundles filters,
 * grouping levels and measured variables into one protobuf message, which WCFUtil.ProcesarRRequest
 * serializes as a request body. DcNivel, DcVariable and DcVariableCondicion each work out, on
 * first read, the .NET kind of value their code yields, through the shared static
 * DcVariableCondicion.ieTipoDeCod, and cache it. The DbCommand position properties carry no
 * ProtoMember, so they never travel on the wire and are filled locally. NivelKO and RInfoKO form a
 * tree of levels plus per-kind value arrays and are marked Serializable rather than being protobuf
 * contracts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Selriro.MileVex.BrDc.R
{
    /// <summary>
    /// Wire message for a report request; the peer decodes fields by tag number, so tags 1 to 3
    /// must stay stable.
    /// </summary>
    [ProtoContract]
    public class BrDcRInfo
    {
        [ProtoMember(1)]
        public DcFlt[] aoDcFlts;
        [ProtoMember(2)]
        public DcNivel[] aoDcNiveles;
        [ProtoMember(3)]
        public DcVariable[] aoDcVariables;
    }
    /// <summary>
    /// A grouping level named by a code; the kind of value it groups on comes from the type tag
    /// inside that code.
    /// </summary>
    [ProtoContract]
    public class DcNivel
    {
        /// <summary>
        /// ctor por defecto usado para la serializacion
        /// </summary>
        internal DcNivel()
        {
        }
        /// <summary>
        /// lo mas probable es que no se use
        /// </summary>
        public DcNivel(string vivcod)
        {
            this.ivcod = vivcod;
        }
        /// <summary>
        /// Cache behind ieTipoInfo; it stays null until the first read.
        /// </summary>
        private eTipoInfoEnArray? mieTipoInfo = null;
        [ProtoMember(1)]
        public string ivcod { get; set; }
        [ProtoMember(2)]
        public DcNivelInfoAdd[] aoInfoAdd { get; set; }
        /// <summary>
        /// Date bucketing for the level; protobuf sends the enum as its number, so the gapped
        /// values in eDcNivelDtmGrouping are part of the wire format.
        /// </summary>
        [ProtoMember(3)]
        public eDcNivelDtmGrouping ieDcNivelDtmGrouping { get; set; }
        /// <summary>
        /// Computed from ivcod on first read and then cached, so changing ivcod afterwards does not
        /// refresh it; for example ivcod "ivdtmAlta" yields dtm. It is not serialized, so a
        /// deserialized level recomputes it.
        /// </summary>
        public eTipoInfoEnArray ieTipoInfo
        {
            get
            {
                if (!mieTipoInfo.HasValue)
                    mieTipoInfo = DcVariableCondicion.ieTipoDeCod(ivcod);
                return mieTipoInfo.Value;
            }
        }
    }
    /// <summary>
    /// Extra column requested alongside a level; only ivcod is serialized.
    /// </summary>
    [ProtoContract]
    public class DcNivelInfoAdd
    {
        /// <summary>
        /// ctor por defecto usado para la serializacion
        /// </summary>
        internal DcNivelInfoAdd()
        {
        }
        /// <summary>
        /// lo mas probable es que no se use
        /// </summary>
        public DcNivelInfoAdd(string vivcod)
        {
            this.ivcod = vivcod;
        }
        [ProtoMember(1)]
        public string ivcod { get; set; }
        /// <summary>
        /// Which DbCommand and which column of it supply this value; the command index is null and
        /// the column 0 until set. Neither has ProtoMember, so both are lost in serialization.
        /// </summary>
        int? mivnumDbCommand = null;
        int mivnumIdxColEnDbCommand = 0;
        
        public int? ivnumDbCommand
        {
            get
            {
                return this.mivnumDbCommand;
            }
            set
            {
                this.mivnumDbCommand = value;
            }
        }
        public int ivnumIdxColEnDbCommand
        {
            get
            {
                return this.mivnumIdxColEnDbCommand;
            }
            set
            {
                this.mivnumIdxColEnDbCommand = value;
            }
        }
    }
    /// <summary>
    /// A measured value of the report: an aggregate or a raw Valor, named by ivcod, with its
    /// conditions in aoCondiciones.
    /// </summary>
    [ProtoContract]
    public class DcVariable
    {
        /// <summary>
        /// ctor por defecto usado para la serializacion
        /// </summary>
        internal DcVariable()
        {
        }
        /// <summary>
        /// lo mas probable es que no se use
        /// </summary>
        public DcVariable(string vivcod, eTipoDcVariable vieTipo)
        {
            this.ivcod = vivcod;
            this.ieTipoDcVariable = vieTipo;
        }
        eTipoInfoEnArray? mieTipoInfo = null;
        /// <summary>
        /// Sum, Avg, StDev, Min and Max always give val and N gives num, whatever the code; only
        /// Valor reads the type tag from ivcod. An enum value outside these cases leaves the cache
        /// null, so .Value throws InvalidOperationException.
        /// </summary>
        public eTipoInfoEnArray ieTipoInfo
        {
            get
            {
                if (!mieTipoInfo.HasValue)
                    switch (ieTipoDcVariable)
                    {
                        case eTipoDcVariable.Sum:
                        case eTipoDcVariable.Avg:
                        case eTipoDcVariable.StDev:
                        case eTipoDcVariable.Min:
                        case eTipoDcVariable.Max:
                            mieTipoInfo = eTipoInfoEnArray.val;
                            break;
                        case eTipoDcVariable.N:
                            mieTipoInfo = eTipoInfoEnArray.num;
                            break;
                        case eTipoDcVariable.Valor:
                            mieTipoInfo = DcVariableCondicion.ieTipoDeCod(ivcod);
                            break;
                    }
                return mieTipoInfo.Value;
            }
        }

        [ProtoMember(1)]
        public string ivcod { get; set; }
        [ProtoMember(2)]
        public eTipoDcVariable ieTipoDcVariable { get; set; }
        [ProtoMember(3)]
        public DcVariableCondicion[] aoCondiciones { get; set; }
        /// <summary>
        /// Local placement data, not serialized: the DbCommand and column that feed this variable,
        /// and its slot in the answer array.
        /// </summary>
        int? mivnumDbCommand = null;
        int mivnumIdxColEnDbCommand = 0;
        short mivnroEnArrayRespuesta = 0;
        public int? ivnumDbCommand
        {
            get
            {
                return this.mivnumDbCommand;
            }
            set
            {
                this.mivnumDbCommand = value;
            }
        }
        public int ivnumIdxColEnDbCommand
        {
            get
            {
                return this.mivnumIdxColEnDbCommand;
            }
            set
            {
                this.mivnumIdxColEnDbCommand = value;
            }
        }
        short mivnroD = 0;
        public short ivnroEnArrayRespuesta
        {
            get
            {
                return mivnroEnArrayRespuesta;
            }
            set
            {
                mivnroEnArrayRespuesta = value;
            }
        }
        public short ivnroD
        {
            get
            {
                return mivnroD;
            }
            set
            {
                mivnroD = value;
            }
        }
    }
    /// <summary>
    /// A condition on a variable; its comparison value is kept as text in ivstr and the typed views
    /// below parse it on demand.
    /// </summary>
    [ProtoContract]
    public class DcVariableCondicion
    {
        /// <summary>
        /// Deduce el tipo de objeto de .NET en que vendra la respuesta del query
        /// </summary>
        public static eTipoInfoEnArray ieTipoDeCod(string vivcod)
        {
            // Everything up to the first dot is dropped, so "t.ivnumCant" is read as "ivnumCant";
            // a null code throws NullReferenceException from IndexOf.
            string c = vivcod;
            if (c.IndexOf('.') >= 0)
                c = c.Substring(c.IndexOf('.') + 1);
            // A code of two characters or fewer throws here; a non-"ie" code of three or four
            // characters throws just below.
            if (c.Length <= 2)
                throw new ApplicationException("se debe tener al menos 5 caracteres, con formato 'iv<tipo>'");
            // A code starting with "ie" is always a short enum number, so "ieEstado" gives nro
            // without reading any tag.
            if (c.Substring(0, 2) == "ie") return eTipoInfoEnArray.nro;
            if (c.Length < 5)
                throw new ApplicationException("La Condicion de la DcVariable no es reconocida como un tipo [bln,str,obs...)!");
            // Characters three to five are the type tag: "ivnumCant" gives num, "ivobsNota" gives
            // str, "ivdtuAlta" gives dtm; an unknown tag such as "ivxyzA" throws
            // ApplicationException.
            switch (c.Substring(2, 3))
            {
                case "bln":
                    return eTipoInfoEnArray.bln;
                case "num":
                    return eTipoInfoEnArray.num;
                case "nro":
                    return eTipoInfoEnArray.nro;
                case "val":
                    return eTipoInfoEnArray.val;
                case "str":
                case "obs":
                case "obl":
                case "rtf":
                case "xml":
                case "cod":
                case "nom":
                    return eTipoInfoEnArray.str;
                case "dtu":
                case "dtm":
                    return eTipoInfoEnArray.dtm;
                default:
                    throw new ApplicationException("La Condicion de la DcVariable no es reconocida como un tipo [bln,str,obs...)!");
            }
        }

        /// <summary>
        /// ctor por defecto usado para la serializacion
        /// </summary>
        internal DcVariableCondicion()
        {
        }
        /// <summary>
        /// lo mas probable es que no se use
        /// </summary>
        public DcVariableCondicion(string vivcod, eTipoDcVariableCondicion vieTipo, string vivstr)
        {
            // Fields are set before the switch because ieTipoInfo reads ivcod, and the switch
            // reads vivstr.
            this.ivcod = vivcod;
            this.ieTipoDcVariableCondicion = vieTipo;
            this.ivstr = vivstr;
            // Checks ivstr against the code's kind at once: nro must parse as a short and val as a
            // double, or ApplicationException is thrown; the parsed numbers are not kept, and
            // other kinds are not checked. The parameterless constructor used by deserialization
            // skips all of this, so the getters below see unchecked text.
            switch (ieTipoInfo)
            {
                case eTipoInfoEnArray.nro:
                    short t_lngconv_nro;
                    if (!short.TryParse(vivstr, out t_lngconv_nro))
                        throw new ApplicationException(string.Format("La Condicion [{0}] no puede convertirse a un valor entero [{1}]", vivcod, vivstr));
                    break;
                case eTipoInfoEnArray.bln:
                    // Case-insensitive: "True" or "TRUE" give true, and any other text such as "1"
                    // gives false; a null vivstr throws NullReferenceException.
                    this.mivbln = vivstr.ToLower() == "true";
                    break;
                case eTipoInfoEnArray.val:
                    double t_lngconv_val;
                    if (!double.TryParse(vivstr, out t_lngconv_val))
                        throw new ApplicationException(string.Format("La Condicion [{0}] no puede convertirse a un valor double [{1}]", vivcod, vivstr));
                    break;
            }
        }
        [ProtoMember(1)]
        public string ivcod { get; set; }
        [ProtoMember(2)]
        public eTipoDcVariableCondicion ieTipoDcVariableCondicion { get; set; }
        [ProtoMember(3)]
        public string ivstr { get; set; }
        /// <summary>
        /// Cache for ieTipoInfo, filled on first read from ivcod.
        /// </summary>
        eTipoInfoEnArray? mieTipoInfo = null;
        public eTipoInfoEnArray ieTipoInfo
        {
            get
            {
                if (!mieTipoInfo.HasValue)
                    mieTipoInfo = ieTipoDeCod(ivcod);
                return mieTipoInfo.Value;
            }
        }

        bool? mivbln;
        public bool ivbln
        {
            get
            {
                // Parsed once and cached. When the code's kind is not bln the cache stays empty
                // and .Value throws InvalidOperationException, so read only the getter that
                // matches ieTipoInfo.
                if (!this.mivbln.HasValue && this.ieTipoInfo == eTipoInfoEnArray.bln)
                    this.mivbln = this.ivstr.ToLower() == "true";
                return this.mivbln.Value;
            }
        }
        double? mivval;
        public double ivval
        {
            get
            {
                if (!this.mivval.HasValue && this.ieTipoInfo == eTipoInfoEnArray.val)
                    this.mivval = Convert.ToDouble(this.ivstr);
                return this.mivval.Value;
            }
        }
        short? mivnro;
        public short ivnro
        {
            get
            {
                // Convert.ToInt16 throws OverflowException outside -32768 to 32767 and
                // FormatException on text that is not a number.
                if (!this.mivnro.HasValue && this.ieTipoInfo == eTipoInfoEnArray.nro)
                    this.mivnro = Convert.ToInt16(this.ivstr);
                return this.mivnro.Value;
            }
        }
        /// <summary>
        /// Local mapping of this condition to a DbCommand and its column; not serialized.
        /// </summary>
        int? mivnumDbCommand = null;
        int mivnumIdxColEnDbCommand = 0;
        public int? ivnumDbCommand
        {
            get
            {
                return this.mivnumDbCommand;
            }
            set
            {
                this.mivnumDbCommand = value;
            }
        }
        public int ivnumIdxColEnDbCommand
        {
            get
            {
                return this.mivnumIdxColEnDbCommand;
            }
            set
            {
                this.mivnumIdxColEnDbCommand = value;
            }
        }
    }
    /// <summary>
    /// Aggregate kinds sent by number; renumbering a member changes what the peer reads.
    /// </summary>
    [ProtoContract]
    public enum eTipoDcVariable
    {
        [ProtoEnum]
        N = 0,
        [ProtoEnum]
        Sum = 1,
        [ProtoEnum]
        Avg = 2,
        [ProtoEnum]
        StDev = 3,
        [ProtoEnum]
        Min = 4,
        [ProtoEnum]
        Max = 5,
        [ProtoEnum]
        Valor = 6
    }

    [ProtoContract]
    public enum eDcNivelDtmGrouping
    {
        [ProtoEnum]
        Valor = 0,
        [ProtoEnum]
        Hora = 10,
        [ProtoEnum]
        Dia = 20,
        [ProtoEnum]
        Semana = 25,
        [ProtoEnum]
        Mes = 30,
        [ProtoEnum]
        Anio = 40,
        [ProtoEnum]
        HoraGeneral = 50,
        [ProtoEnum]
        DiaGeneral = 60,
        [ProtoEnum]
        MesGeneral = 70,
    }
    /// <summary>
    /// Anything that owns child levels, which lets a level and the whole result be walked the same
    /// way.
    /// </summary>
    public interface IInfoNivelKO
    {
        NivelKO[] aoNivelKOs { get; set; }
    }
    /// <summary>
    /// One node of the result level tree, children in aoNivelKOs.
    /// </summary>
    [Serializable]
    public class NivelKO : IInfoNivelKO
    {
        /// <summary>
        /// ctor por defecto usado para la serializacion
        /// </summary>
        internal NivelKO()
        {
        }
        /// <summary>
        /// lo mas probable es que no se use
        /// </summary>
        public NivelKO(string vivcod)
        {
            this.ivcod = vivcod;
        }
        public string ivcod { get; set; }
        public int ivnumFila { get; set; }
        public int ivnumFilas { get; set; }
        public NivelKO[] aoNivelKOs { get; set; }
        public string[] avstrInfoAdd { get; set; }
        /// <summary>
        /// Grows the array by copying into a list and back, so each call costs time proportional to
        /// the current length and many calls are quadratic overall; a null array becomes a
        /// one-element array.
        /// </summary>
        public void AddInfo(string vivstr)
        {
            if (avstrInfoAdd == null)
                avstrInfoAdd = new string[] { vivstr };
            else
            {
                var t_l = new List<string>(avstrInfoAdd);
                t_l.Add(vivstr);
                avstrInfoAdd = t_l.ToArray();
                t_l = null;
            }
        }
    }
    /// <summary>
    /// Result container: the level tree, the list of value kinds, and one jagged array each for
    /// doubles, strings, booleans and dates.
    /// </summary>
    [Serializable]
    public class RInfoKO : IInfoNivelKO
    {
        public NivelKO[] aoNivelKOs { get; set; }
        public eTipoInfoEnArray[] aeTipoInfoEnArray { get; set; }
        public double[][] avval { get; set; }
        public string[][] avstr { get; set; }
        public bool[][] avbln { get; set; }
        public DateTime[][] avdtm { get; set; }
    }
}
