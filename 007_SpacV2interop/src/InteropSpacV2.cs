/*
 * Declares the COM-facing contracts of the interop layer, each interface pinned to a fixed Guid so
 * that COM clients bind to a stable identity. IDalvedor prepares a new or existing test record and
 * takes cara values, a client and id values. Its ConfirmarEdicion returns a DalvedorResultado
 * whose per-cara entries follow IDalvedorCaraResultado. The manager interfaces cover login,
 * queries over stored tests, interface properties, products and protocols. Data crosses the
 * boundary mostly as scalars, strings, arrays and ref parameters, with a few class types such as
 * EspeCV and DalvedorResultado.
 */
using System;
using System.Runtime.InteropServices;

namespace SpacV2interop
{
    /// <summary>
    /// Changing any Guid here changes the COM identity of the interface, and clients registered
    /// against the old identity will no longer bind to it.
    /// </summary>
    [Guid("8758BFB0-EDB7-4C14-9E08-F7B0E0800196")]
    public interface IDalvedor
    {
        string ivcodIFace { get; set; }
        Int32 ivnumInfoHostIn { get; set; }
        DateTime ivdtm { get; set; }
        String ivobs { get; set; }
        String ivcodUnidCant { get; set; }
        Double ivvalCant { get; set; }
        void PrepararEnsayoNuevo(String vivcodProd, String vivcodEtap, String vivcodProt, String vivcodFuen, String vivcodIFace);
        void PrepararEnsayoExistente(Int32 vivnumDalvedor);
        /// <summary>
        /// Assigns a whole array of values to one cara at once, whereas AsignarDalvedorCaraDato
        /// takes a single value.
        /// </summary>
        void AsignarDalvedorCaraDatos(String vivcodCara, ref double[] vavval);
        void AsignarDalvedorCaraDato(String vivcodCara, Double vivval);
        void AsignarClie(String vivcodClie);
        void AsignarDalvedorId(String vivcodId, String vivstrValorId);
        /// <summary>
        /// Returns the outcome as a DalvedorResultado. Its ivnumDalvedor is an Int32, the same type
        /// that PrepararEnsayoExistente accepts.
        /// </summary>
        DalvedorResultado ConfirmarEdicion();
    }

    [Guid("967CCBDF-1BD9-4CB1-8084-5D136A9FC137")]
    public interface IDalvedorCaraResultado
    {
        string ivcodCara { get; set; }
        Int16 ivnroFde { get; set; }
        string ivstrEspe { get; set; }
        Double ivvalXM { get; set; }
    };

    [Guid("98DF48DC-61F6-478A-81AE-4E5F33882FDB")]
    public interface IDalvedorCara
    {
        string ivcodCara { get; set; }
        double[] avvalDalvedorCaraDs { get; set; }
    };

    [Guid("5C2D303C-D321-4C9A-9635-96219E443F84")]
    public interface IDalvedorId
    {
        string ivcodId { get; set; }
        String ivstrValorId { get; set; }
    };

    [Guid("3B3F4C64-9F5A-4CE5-998B-BD1614CF9E0E")]
    public interface IDalvedorResultado
    {
        /// <summary>
        /// Carries the confirmation outcome as flags, two Int32 numbers, an error string and an
        /// array of per-cara results, all exposed as settable properties.
        /// </summary>
        bool ivblnIngresadoEnDB { get; set; }
        Int32 ivnumDalvedor { get; set; }
        DalvedorCaraResultado[] aoDalvedorCaraResultados { get; set; }
        string ivstrError { get; set; }
        bool ivblnRechazado { get; set; }
        Int32 ivnumNC { get; set; }
    };

    [Guid("84595760-905E-44EE-B74C-7BD58F56BE1A")]
    public interface IEspeCV
    {
        /// <summary>
        /// Each limit pairs a bool member with a Double value: LIE with ivvalLIE, VN with ivvalVN,
        /// and LSE with ivvalLSE. ivnroDeci is a 16-bit integer kept next to the unit code
        /// ivcodUnid.
        /// </summary>
        bool ivblnLIE { get; set; }
        bool ivblnVN { get; set; }
        bool ivblnLSE { get; set; }
        Double ivvalLIE { get; set; }
        Double ivvalVN { get; set; }
        Double ivvalLSE { get; set; }
        String ivcodUnid { get; set; }
        Int16 ivnroDeci { get; set; }
    };    

    [Guid("94872BAE-F856-456B-9685-A1E13530AB9A")]
    public interface IFuen
    {
        void AgregarOModificarFuente(Int32 vivnumCnn, String vivcodUsua, String vivstrPassword, String vivcodFuen, String vivnomFuen, String vivcodFami, String vivcodEtap);
        void AgregarOModificarFuenteConGCnn(Int32 vivnumCnn, string vivcodUsua, string vivstrPassword, String vivcodFuen, String vivnomFuen, String vivcodFami, String vivcodEtap, String vivcodGCnn);
    };

    /// <summary>
    /// Unlike the other interfaces here, this one sets ComVisible(true) and InterfaceIsDual
    /// explicitly, so it is exposed to both vtable and IDispatch callers. Its Habilitar takes no
    /// argument, while the WCF contract IHabilitador declares a Habilitar that takes a string.
    /// </summary>
    [Guid("3382483F-8F46-4C23-AE13-EA53765544EB")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IHabilitadorSpacFL
    {
        bool Habilitar();
    };

    [Guid("B5135945-FA5E-4837-A54D-1ECB21FC82F0")]
    public interface IIFaceProp
    {
        string ivcodIFaceProp { get; set; }
        string ivnomValorIFaceProp { get; set; }
    };
    [Guid("39351E8E-8083-4852-BAF6-8A3725ECA785")]
    public interface ISpacDalvedorMgr
    {
        bool IsSpacV2Disponible { get; }
        bool Login();
        /// <summary>
        /// Results come back only through ref parameters: one array per field, from ravcodProds
        /// through ravvalRSs, plus the single string rivnomId. The bool return value is separate
        /// from them.
        /// </summary>
        bool GetEnsas(ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string rivnomId, ref string[] ravnomValorIds, ref string[] ravcodUsuas, ref string[] ravcodCaras, ref string[] ravbitTipos, ref Int16[] ravnroObss, ref double[] ravvalXms, ref double[] ravvalRSs);
        /// <summary>
        /// Returns the same outputs as GetEnsas, with vavcodFlts and vavstrFlts added ahead of
        /// them.
        /// </summary>
        bool GetEnsasDeFiltros(ref string[] vavcodFlts, ref string[] vavstrFlts, ref string[] ravcodProds, ref string[] ravcodEtaps, ref string[] ravcodFuens, ref int[] ravnumEnsas, ref string[] ravtmsEnsas, ref string rivnomId, ref string[] ravnomValorIds, ref string[] ravcodUsuas, ref string[] ravcodCaras, ref string[] ravbitTipos, ref Int16[] ravnroObss, ref double[] ravvalXms, ref double[] ravvalRSs);
        bool GetNomYTipoCara(String vivcodCara, ref string rivnomCara, ref string rivbitTipo);
        bool GetNomCaraCuals(String vivcodCara, ref Int16[] ravnroCaraCuals, ref string[] ravnomCaraCuals);
        EspeCV GetEspeCV(string vivcodProd, string vivcodEtap, string vivcodCara);
        string GetNomCaraCual(String vivcodCara, Int16 vivnroCaraCual);
    }
    [Guid("F79E8E51-016A-4F56-860C-C69C6C030AF0")]
    public interface ISpacIFaceMgr
    {
        bool IsUserOfIFace(String vivcodIFace);
        bool IsAbmOfIFace(String vivcodIFace);
        bool IsCfgOfIFace(String vivcodIFace);
        /// <summary>
        /// Both this method and GetValorDeLocalStorage take a default string alongside the keys.
        /// </summary>
        string GetivnomValorIFaceProp(string vivcodIFace, string vivcodIFaceProp, string vivstrDefault);
    }
    [Guid("87E4449E-1681-429B-AA46-393E9BB42559")]
    public interface ISpacMgr
    {
        bool IsSpacV2Disponible { get; }
        /// <summary>
        /// The sign-in variants all take a permission string and differ in whether a connection
        /// number and user credentials are also passed.
        /// </summary>
        bool Login(string vivstrPermiso);
        bool LoginConCnn(int vivnumCnn, String vivstrPermiso);
        bool LoginConUsuaYPwd(int vivnumCnn, String vivcodUsua, String vivcodPwd, String vivstrPermiso);

        string GetivnomValorConfig(string vivcodProp);
        string GetivcodUsua();
        string GetivnomUsua();
        string GetValorDeLocalStorage(string vivcodProp, string vivstrDefault);
        void SetValorDeLocalStorage(string vivcodProp, string vivstr);
    }
    [Guid("82552B22-0DE8-4B20-A70C-7917301B138D")]
    public interface ISpacProdMgr
    {
        string ivnomProd(String vivcodProd);
        bool GetNomYFamiProd(string vivcodProd, ref string rivnomProd, ref string rivcodFami, ref string rivnomFami, ref string rivcodTipo);
        bool GetImprimirEnCert(String vivcodProd, String vivcodEtap, String vivcodCara);
    }
    [Guid("82552B22-0DE8-4B20-A70C-79173011138D")]
    public interface ISpacProtMgr
    {
        /// <summary>
        /// Returns the ids and their types in two ref arrays, with the types as Int16 values.
        /// </summary>
        bool GetIds(String vivcodProt, ref string[] ravcodIds, ref Int16[] raeTipoIds);
    }
}
