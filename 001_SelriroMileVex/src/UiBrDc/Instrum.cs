using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.CodeDom;
using ProtoBuf;
using System.Security.Principal;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Windows.Markup;
using System.Globalization;
using System.Security.Cryptography;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Instrum;
using Selriro.MileVex.UiBr.IFace;
using System.Net.Http;

namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Carries a progress percentage alongside the message text.
    /// </summary>
    public delegate void idInfo(string vivstrInfo, int vivnroPorcentajeAvance);

    public delegate U YieldMember<T, U>(T item);

    /// <summary>
    /// Representa un tipo de autenticación Cylador de usuario validado contra un Épsilon.
    /// </summary>
    public interface ICyladorPrincipal : IPrincipal
    {
        int ivnumCnn { get; }
        eTipoCnn ieTipoCnn { get; }
        string ivcodUsua { get; }
        string ivcodClient { get; }
        string ivcodPue { get; }
        string ivstrEmpresa { get; }
        Image ioimgLogo { get; }
        bool ivblnTest { get; }
        bool ivblnHistD { get; }
        bool ivblnHistE { get; }
        int ivnumVersionBR { get; }
        string ivcodLng { get; set; }
        string ivcodLngDb { get; }
        string ivcodLngUsua { get; }
        string ivnomUsua { get; }
        string ivnomCnn { get; }
        string ivstrServidorDc { get; }
        string ivstrServidorAPI { get; }
        string ivstrUrlIDM { get; }

        string[] avcodGrups { get; }
        string[] avcodIFaces { get; }
        string[] avstrInfo { get; }

        eTipoAutenticacionUsua ieTipoAutenticacionUsua { get; }
        eResultadoAutenticacion ieResultadoAutenticacion { get; }
        int ivnumDiasHastaVencimientoPwd { get; }

        void CambiarClave(string vivcodUsua, string vivstrPwd, string vivstrNewPwd);
        /// <summary>
        /// rivstrEMail is out, so it is assigned even when the reset returns false.
        /// </summary>
        bool ResetClave(string vivcodUsua, string vivstrNewPwd, out string rivstrEMail);

        List<System.Globalization.CultureInfo> coLngs { get; }
        string[] avcodLngDbAlts { get; }

        /// <summary>
        /// Same signature as IPrincipal.Identity, so one public implementation satisfies both.
        /// IsInRole below works the same way.
        /// </summary>
        IIdentity Identity { get; }
        bool ivblnAdmDeIFace(string vivcodIFace);
        bool ivblnCfgDeIFace(string vivcodIFace);
        void ConectarDc();
        bool ivblnConectadoConDc { get; }
        bool IsCnnAccesible(int vivnumCnn);
        VCyladorSupplierItemCollection ioVSupplier(string vivcodObj);

        bool IsInGrup(string vivcodGrup);
        bool IsInGrupForGCnn(string vivcodGrup, string vivcodGCnn);
        bool IsInRole(string vivstrRole);
        bool IsInRoleForGCnn(string vivstrRole, string vivcodGCnn);
        string[] cvcodGCnnsForRole(string vivstrRole);

        void RegistrarAccesor(string vivcodUsua, string vivstrPwd);
        LogTimer GetLogTimer();
        AppServerKO GetServerInfo(string vivcodClient);
        GCnnPropsInfoKO GetGCnnPropsInfo(int vivnumCnnOwner, int vivnumCnn, string vivcodLng);
    }

    /// <summary>
    /// OK is 0, so an unassigned result reads as success.
    /// </summary>
    public enum eDcLeerObjeto
    {
        OK = 0,
        ObjetoInexistente = 10,
        VersionDeObjetoInExistente = 20,
        VersionDcDiferenteDeBr = 100
    }

    /// <summary>
    /// OK is 0, so an unassigned result reads as success.
    /// </summary>
    public enum eDcSalvarObjeto
    {
        OK = 0,
        OKRequiereLeer = 10,
        ObjetoExistente = 20,
        ObjetoModificadoConcurrentemente = 30,
        ObjetoInexistente = 40,
        VersionDcDiferenteDeBr = 100
    }

    /// <summary>
    /// No member is 0, so a default value matches none of the named times.
    /// </summary>
    public enum eTiempoDeVersion
    { 
        Futuro = 10,
        Vigente = 20,
        Pasado = 30,
        VigenteYPasado = 40,
        TodosLosTiempos = 50
    }

    /// <summary>
    /// Actions on versionable objects start at 1000, and everything below applies to any object.
    /// HijoAgregado 45 sits between the 40 and 50 groups.
    /// </summary>
    public enum eAccionSobreObjeto
    {
        AccionPropietaria = 0,
        Creacion = 10,
        CambioDeEstado = 20,
        PropiedadModificada = 30,
        HijoBorrado = 40,
        HijoAgregado = 45,
        AlcanceModificado = 50,
        InfoOutReenviada = 60,
        VersionableCreacionBorrador = 1000,
        VersionableCreacionBorradorClonado = 1005,
        VersionableEnvioARevision = 1010,
        VersionableRevisionOk = 1020,
        VersionableEnvioAAprobacion = 1030,
        VersionableRechazoDeRevision = 1040,
        VersionableAprobacionSinNuevaVersion = 1050,
        VersionableAprobacionConNuevaVersion = 1060,
        VersionableRechazoDeAprobacion = 1070,
        VersionableEnvioAEdicion = 1080,
        VersionableCambioDeCodigo = 1090,
        VersionableTransferenciaDeAutoria = 1100,
        VersionableNuevaVersionManual = 1110,
        ObjetoBorrado_Ya = 1200,
        SetHijoEsResultado = 1210,
        EliminarAfijo = 1220,
        CrearAfijoGenerico = 1230,
        ObjetoSiendoModificado = 1240,
        ObjetoTittled = 1250,
        ContenidoEfectivoCambiado = 1260,
        RequisitoEfectivoCambiado = 1270
    };

    /// <summary>
    /// Nada is -1 and ObjetoEliminado is 0, so default(eTipoAuditoria) is ObjetoEliminado, not
    /// Nada.
    /// </summary>
    public enum eTipoAuditoria
    {
        Nada = -1,
        ObjetoEliminado = 0,
        BorradorEliminado = 10,
        VigenciaSinNuevaVersion = 20,
        /// <summary>
        /// Acción de Br que se guarda en la auditoría
        /// </summary>
        AccionBrAuditable = 30,
        /// <summary>
        /// Acción de Br que se guarda en la auditoría e impide el uso del Objeto hasta que se elimine la auditoría de aviso.
        /// </summary>
        ReEnvio = 31
    };

    public enum eEstadoAvance
    { 
        NoIniciado,
        Iniciado,
        Avanzado,
        Finalizado
    }

    /// <summary>
    /// Inexistente is 0 and the default. The draft states run from 10 to 30, below Vigente 40, so
    /// values from 10 up to but not including 40 select exactly the drafts.
    /// </summary>
    public enum eEstadoVersion 
    { 
        Inexistente = 0,
        Borrador = 10,
        BorradorEsperandoRevision = 15,
        BorradorEsperandoAprobacion = 20,
        BorradorRechazado = 30,
        Vigente = 40,
        Historica = 50
    }

    public enum eEstadoEnvioEMail
    { 
        /// <summary>
        /// PendienteDeEnvio is 0, so an unset state reads as pending.
        /// </summary>
        PendienteDeEnvio = 0,
        Enviado = 10,
        ErrorDeEnvio = 20
    }

    public enum eEstadoSync
    {
        /// <summary>
        /// SyncCancelada is 0, so an unset state reads as cancelled, not pending.
        /// </summary>
        SyncCancelada = 0,
        SyncPendiente = 10,
        ErrorEnSync = 20,
        SyncRealizada = 30
    }

    /// <summary>
    /// No member is 0, so a default value names no result.
    /// </summary>
    public enum eResultadoAutenticacion
    {
        UsuaAutenticado = 10,
        UsuaDebeCambiarClave = 20,
        UsuaPwdIncorrecto = 30,
        MultiplesPwdsIncorrectos = 40,
        NuevaClaveLongitudMuyCorta = 50,
        UsuaPwdVencido = 60
    }
    public enum eTipoAutenticacionUsua
    { 
        /// <summary>
        /// Application is 0 and the default.
        /// </summary>
        Application = 0,
        ActiveDirectory = 10,
        eDirectory = 20,
        REST = 30
    }

    public enum eTipoCnn
    { 
        /// <summary>
        /// StandAlone is 0, so a field that is never assigned reads as StandAlone, not
        /// NoInicializada (3).
        /// </summary>
        StandAlone = 0,
        Padre = 1,
        Hijo = 2,
        NoInicializada = 3,
        CuentasPros = 4,
        Directa = 5,
        Grupo = 6,
        LimitadoAUA = 7,
        RolesAUsuas = 8,
        TIPO_CNN_CYLADOR = 9
    }

    public enum eTipoRevisorVersion 
    { 
        NoAsignado = 0, 
        Usua = 10, 
        Grup = 20
    }

    public enum eTipoVisibilidad
    {
        /// <summary>
        /// Situación útil cuando en la solapa se configuran sólo usuarios.
        /// </summary>
        Usua,
        /// <summary>
        /// Situación útil cuando en la solapa se configuran sólo grupos.
        /// </summary>
        Grup,
        /// <summary>
        /// Situación útil cuando en la solapa se configuran usuarios y grupos.
        /// </summary>
        Todos
    }

    /// <summary>
    /// No member is 0. Kinds are grouped by hundreds: texts 1-2, numbers 101-102, dates 201 and
    /// 301, yes/no 401, documents 501 and up.
    /// </summary>
    public enum eTipoDatoEmbebido
    {
        Texto = 1,
        /// <summary>
        /// Equivale a un tipo Texto con longitud Max
        /// </summary>
        TextoRico = 2,

        NumeroEntero = 101,
        /// <summary>
        /// Equivale a un tipo de datos que sea punto flotante
        /// (float, double, long, etc.)
        /// </summary>
        NumeroPuntoFlotante = 102,

        Fecha = 201,
        FechaHora = 301,
        SiNo = 401,

        /// <summary>
        /// Indica que el VBBueno comprenderá que el Valor almacenado en la instancia del ICyladorProp / ICyladorId 
        /// es un documento en forma de un pcx con el conteniedo serializado.
        /// </summary>
        Grafico = 501,

        /// <summary>
        /// Indica que el VBBueno comprenderá que el Valor xtoes un documento (widget localizado dentro del Director) 
        /// en forma de un xtoes.
        /// </summary>
        Excel = 601,

        /// <summary>
        /// Indica que el VBBueno comprenderá que el Valor almacenado en la instancia del ICyladorProp / ICyladorId 
        /// es un documento en forma de una tabla serializada en DataSet serializado en XML.
        /// </summary>
        Tabla = 701,
        Tds_Entidad = 801,
        Tds_clasificacion = 802,
        Tds_clasificacion_profunda = 803
    }

    /// <summary>
    /// Shares Texto 1, NumeroEntero 101, NumeroPuntoFlotante 102, Fecha 201, FechaHora 301 and SiNo
    /// 401 with eTipoDatoEmbebido, so a numeric cast keeps those. NoAsignado 0 and the text
    /// subtypes 10 to 12 have no counterpart there.
    /// </summary>
    public enum eTipoDatoEmbebidoCorto
    {
        NoAsignado = 0,
        Texto = 1,
        TextoPassword = 10,
        TextoEMail = 11,
        TextoCodigo = 12,

        NumeroEntero = 101,
        /// <summary>
        /// Equivale a un tipo de datos que sea punto flotante
        /// (float, double, long, etc.)
        /// </summary>
        NumeroPuntoFlotante = 102,

        Fecha = 201,
        FechaHora = 301,
        SiNo = 401,
        cpScriptDotNET = 501,
    }

    public enum eTipoSalidaRpt
    {
        /// <summary>
        /// Explicit values 0 to 6. Excel is 0, so it is the default output.
        /// </summary>
        Excel = 0,
        ExcelConColoresPatron = 1,
        PowerPoint = 2,
        Word = 3,
        Printer = 4,
        PDF = 5,
        Html5 = 6
    }

    /// <summary>
    /// Declared out of numeric order: Manual is 5, between Ayer 2 and EstaSemana 9. No member is 0,
    /// so a default value is not Manual.
    /// </summary>
    public enum eTipoFltFecha
    {
        Manual = 5,
        Nada = 0,
        Hoy = 1,
        Ayer = 2,
        EstaSemana = 9,
        SemanaPasada = 10,
        EsteMes = 15,
        MesPasado = 20,
        EsteAnio = 25,
        AnioPasado = 30,
        Ultimas8hrs = 40,
        Ultimas12hrs = 50,
        Ultimas24hrs = 60
    }
}

namespace Selriro.MileVex.UiBrDc.Instrum
{
    public interface IFastSerializationTypeSurrogate
    {
        bool SupportsType(System.Type type);
        void Serialize(SerializationWriter writer, object value);
        object Deserialize(SerializationReader reader, System.Type type);
    }

    public interface IOwnedDataSerializable
    {
        void SerializeOwnedData(SerializationWriter writer, object context);
        void DeserializeOwnedData(SerializationReader reader, object context);
    }
}

namespace Selriro.MileVex.UiBrDc.Math
{
    /// <summary>
    /// Represents the evaluation gravity of parsing errors.
    /// </summary>
    public enum ErrorGravity
    {
        Warning,
        Error
    }

    /// <summary>
    /// Represents the evaluation type of a symbol.
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// Inside this namespace the name Type refers to this enum rather than System.Type. Members
        /// are numbered by position from Variable 0.
        /// </summary>
        Variable,
        Value,
        UnaryOperator,
        Operator,
        Function,
        Result,
        Bracket,
        Comma,
        Error,
        StringFunctionArg,
        /// <summary>
        /// Se usa para indicar que puede venir o no venir un argumento en un función.
        /// </summary>
        EmptyFunctionArg
    }

    public enum eTipoCensura
    {
        /// <summary>
        /// Todos los Symbols
        /// </summary>
        NoCensurado = 0,
        Izquierda = 10,
        Derecha = 20
    }

    /// <summary>
    /// args is params, so a call with no extra arguments passes an empty array, not null.
    /// </summary>
    public delegate Symbol EvaluateFunctionDelegate(string name, bool vivblnTesteandoSintaxis, params object[] args);
}
