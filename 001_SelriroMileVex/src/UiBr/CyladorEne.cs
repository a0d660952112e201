/*
 * Declares the contracts shared by the business layer and its user interface: editable business
 * objects, their parent chain, version control with reviewers, language-aware selection lists with
 * filters, identifiers and properties, and ordered attachments, plus the enums those contracts
 * use. No behaviour is implemented here, so every rule comes from the classes that implement these
 * members. A business object and its parent both hand out an IVLng and an IVSelCollection, and a
 * versionable object reaches its state machine through IControladorVersion, which holds
 * IRevisorVersion entries. Filters point back to an IFltHost that decides selection, and
 * IIdSupplier lets an Id get its value from an external provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.CodeDom;
using ProtoBuf;
using System.Security.Principal;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Windows.Markup;
using System.Security.Cryptography;
using System.Net.Http;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.BrDc;

namespace Selriro.MileVex.UiBr {
    /// <summary>
    /// Both members take only a flag, so an implementer is told the new or modified state but not
    /// which object changed.
    /// </summary>
    public interface IUiEditor {
        void Nuevo(bool vivbln);
        void Modificado(bool vivbln);
    }

    /// <summary>
    /// Because this extends System.ComponentModel.IEditableObject, every implementer must also
    /// provide BeginEdit, EndEdit and CancelEdit alongside the state flags below.
    /// </summary>
    public interface IBrObjeto : IEditableObject {
        bool ivblnModificable { get; }
        bool ivblnModificado { get; }
        bool ivblnNuevo { get; }
        bool ivblnBorrado { get; }
        /// <summary>
        /// Deletion requires a reason string, which matches the other destructive members here,
        /// such as IAdjs.RemoveAt and IId.Modificar_ivnomValorId.
        /// </summary>
        void Borrar(string vivobsRazon);

        DateTime ivdtuCrea { get; }
        DateTime ivdtuUltM { get; }
        string ivcodUsuaCrea { get; }
        string ivcodUsuaM { get; }

        string ivcod { get; set; }
        string ivnom { get; set; }
        string ivcodLng { get; set; }
        string[] avcodLngAltsCargados { get; }

        AccionKIO[] aoAccions { get; }

        IVLng ioLng { get; }
        IVSelCollection ioVSelCollection { get; }

        bool ivblnGCnnRaiz { get; }
        int ivnumCnnOwner { get; }
        
        string ivxmlUltimoBrDcBr { get; }
    }

    /// <summary>
    /// This does not inherit IBrObjeto, so a class that is both editable and versionable has to
    /// implement the two interfaces separately.
    /// </summary>
    public interface IBrObjetoVersionable
    {
        eEstadoVersion ieEstadoVersion { get; }
        short ivnroVersion { get; }
        DateTime ivdtuIni { get; }
        DateTime ivdtuFin { get; }
        string ivcodUsuaAut { get; }
        string ivnomUsuaAut { get; }
        string ivcodUsuaApro { get; }
        string ivnomUsuaApro { get; }

        IControladorVersion ioControladorVersion { get; }

        bool ivblnVigenteModificado { get; }
        bool ivblnVigenteNuevo { get; }
        bool ivblnVigenteBorrado { get; }
        bool ivblnVigenteNewOrdenEnHijos { get; }

        string ivstrVersion { get; }
    }

    public interface IBrObjetoHijoVersionable
    {
        DateTime ivdtmIni { get; }
    }

    /// <summary>
    /// The parent can be walked upward through ioPadre, but this contract does not say how the top
    /// of the chain is marked.
    /// </summary>
    public interface IBrPadre
    {
        void HijoModificado();
        bool ivblnModificable { get; }
        string ivcodLng { get; }
        IBrPadre ioPadre { get; }
        /// <summary>
        /// The caller passes in and keeps the StringBuilder, so IDs from several levels can be
        /// appended into one buffer instead of being returned as separate strings.
        /// </summary>
        void AgregarID(System.Text.StringBuilder riostr);
        IBrObjeto ioBrOrigen { get; }
        IVLng ioLng { get; }
        IVSelCollection ioVSelCollection { get; }
    }

    /// <summary>
    /// Inheriting IBrPadre means any versionable parent can be passed wherever a plain parent is
    /// expected.
    /// </summary>
    public interface IBrPadreVersionable : IBrPadre
    {
        void RequiereNuevaVersion();
        DateTime ivdtuIni { get; }
    }

    public interface IControladorVersion
    {
        eTipoRevisorVersion ieTipoAprobadorVersion { get; }
        string ivcodAprobador { get; }
        string ivnomAprobador { get; }
        void AsignarAprobador(eTipoRevisorVersion vieTipoRevisorVersion, string vivcod, string vivnom);

        /// <summary>
        /// Changing state, changing the code and transferring authorship all take an observation
        /// string, and the last one can be read back through ivobsCbioEstado.
        /// </summary>
        void ModificarEstado(eEstadoVersion vieNuevoEstado, string vivobs);

        void ModificarCodigo(string vivcodNuevo, string vivobs);
        string ivcodNew { get; }

        void TransferirAutoria(Object vioVUsuaNuevoAutor, string vivobs);

        IRevisorVersion[] aoRevisorVersions { get; }
        Int16 AddRevisor(eTipoRevisorVersion vieTipoRevisorVersion, string vivcod, string vivnom);
        void RemoveRevisor(short vivnroRevisor);

        void MarcarRevisado(string vivobs);
        IRevisorVersion ioRevisorDePrincipal { get; }

        string ivobsCbioEstado { get; }
        string ivcodUsuaCbioEstado { get; }
        string ivnomUsuaCbioEstado { get; }
        DateTime ivdtmCbioEstado { get; }
        
        bool ivblnRequiereNuevaVersion { get; }
        /// <summary>
        /// This is the only settable member of the controller, so the new version number can be
        /// assigned from outside while ivblnRequiereNuevaVersion stays read-only.
        /// </summary>
        short ivnroNuevaVersion { get; set; }
    }

    public interface IVSelItem 
    {
        string ivstrDescripcion { get; }
        string ivcodLng { get; }
        object[] aoKeys { get; }
        string[] avstrKeyNames { get; }
        Int16 ieEstado { get; }

        /// <summary>
        /// The indexer returns object for a field code, so callers must cast to the field's real
        /// type.
        /// </summary>
        object this[string vivcodFld] { get; }
    }

    /// <summary>
    /// This repeats the version and approval fields of IBrObjetoVersionable on a list item, so a
    /// selection can show version state without loading the full object.
    /// </summary>
    public interface IVSelItemVersionable : IVSelItem
    {
        Int16 ivnroVersion { get; }
        eEstadoVersion ieEstadoVersion { get; }
        string ivcodUsuaAut { get; }
        string ivcodUsuaApro { get; }
        string ivobsCbioEstado { get; }
        string ivcodUsuaCbioEstado { get; }
        string ivcodAprobador { get; }
        eTipoRevisorVersion ieTipoAprobador { get; }
        DateTime ivdtuIni { get; }
        DateTime ivdtuFin { get; }
    }

    public interface IVLng
    {
        string ivstrLng(string vivcod);
        string ivcodObj { get; }
    }

    /// <summary>
    /// Because this extends the non-generic IList, items come back typed as object and need
    /// casting, for example to IVSelItem.
    /// </summary>
    public interface IVSelCollection : IList
    {
        Flts coFlts { get; }

        void DbLeer();
        void DbLeer(Int32 vivnumNivelDetalle);
        void DbLeer(Int32 vivnumNivelDetalle, bool vivblnAgregarASetExistente);
        /// <summary>
        /// Only the longer overloads take the flag for adding to the existing set, so the shorter
        /// ones leave that choice to the implementer.
        /// </summary>
        void DbLeer(Int32 vivnumNivelDetalle, string vivcodLng, bool vivblnAgregarASetExistente);
        string ivcodObj { get; }
        string ivcodLng { get; }
        string ivstrLng(string vivcod);
        Int32 ivnumNivelSolicitado { get; }

        void Ordenar(string vivcod, ListSortDirection vieListSortDirection);
        List<FldGrd> coFldGrds { get; }
        ListSortDirection ieListSortDirection { get; }
    }

    public interface IVSelCollectionVersionable : IVSelCollection
    {
        void DbLeerVersion(eTiempoDeVersion vieTiempoDeVersion);
        void DbLeerVersion(Int32 vivnumNivelDetalle, eTiempoDeVersion vieTiempoDeVersion);
        void DbLeerVersion(Int32 vivnumNivelDetalle, eTiempoDeVersion vieTiempoDeVersion, string vivcodLng);
        void DbLeerVersion(Int32 vivnumNivelDetalle, eTiempoDeVersion vieTiempoDeVersion, string vivcodLng, bool vivblnAgregarASetExistente);
    }

    public interface IVSelEnum
    {
        Dictionary<short, string> coEnumItems { get; }
    }

    public interface IVProp 
    {
        string ivnomProp { get; }
        string ivcodProp { get; }
        string ivobsProp { get; }
        string ivrtfProp { get; }
        eTipoDatoEmbebido ieTipoProp { get; }
    }

    public interface IVId 
    {
        string ivnomId { get; }
        string ivcodId { get; }
        string ivnomValorId { get; }
        eTipoDatoEmbebidoCorto ieTipoId { get; }
    }

    public interface IId 
    {
        string ivnomId { get; }
        string ivcodId { get; }
        string ivnomValorId { get; set; }
        void Modificar_ivnomValorId(string newValue, string vivobsRazon);
        eTipoDatoEmbebidoCorto ieTipoId { get; }
        bool ivblnObligatorio { get; }
        bool ivblnSoloLectura { get; }
        List<string> cvstrIdOpcs { get; }
    }

    public interface IFltHost
    {
        bool Sel(IFlt vioFlt);
    }

    /// <summary>
    /// The values are implicit, so Texto is 0, Numero 1, Fecha 2 and Bln 3. Reordering the members
    /// changes the stored numbers.
    /// </summary>
    public enum eTipoFlt
    { 
        Texto,
        Numero, 
        Fecha,
        Bln
    }

    public enum eTipoFltTexto
    { 
        ConcordanciaTotal, 
        ConcordanciaInicio, 
        ConcordanciaParcial,
        ConcordanciaNula,
        Rango,
        RangoNumerico
    }

    /// <summary>
    /// Each excluded or closed variant is its base value plus 5. For example, Intervalo 20 becomes
    /// IntervaloExcluido 25 and LimiteInferiorAbierto 50 becomes LimiteInferiorCerrado 55.
    /// </summary>
    public enum eTipoFltNumero
    { 
        ValorFijo = 10,
        ValorFijoExcluido = 15,
        Intervalo = 20,
        IntervaloExcluido = 25,
        Lista = 30,
        ListaExcluida = 35,
        LimiteSuperiorAbierto = 40,
        LimiteSuperiorCerrado = 45,
        LimiteInferiorAbierto = 50,
        LimiteInferiorCerrado = 55
    }

    /// <summary>
    /// With implicit numbering, NoMostrar is 0 and Default is 4, which puts Default above Alta in
    /// any numeric comparison.
    /// </summary>
    public enum ePopularidadFlt 
    { 
        NoMostrar, 
        Baja, 
        Media, 
        Alta, 
        Default 
    }

    public interface IRevisorVersion 
    {
        Int16 ivnroRevisor {get;}
        eTipoRevisorVersion ieTipoRevisorVersion { get;}
        string ivcodRevisor {get;}
        string ivnomRevisor { get;}
        bool ivblnRevisado {get;}
        DateTime ivdtmRevisado {get;}
        bool ivblnNuevo {get;}
        bool ivblnModificado {get;}
        bool ivblnBorrado {get;}
    }

    public interface IFlt
    {
        string ivcod { get; set; }
        string ivnom { get; set; }
        bool ivblnCargado { get; }
        eTipoFlt ieTipoFlt { get; }
        void Reset();
        string ivstrValorCargado { get; }
        Selriro.MileVex.BrDc.DcFlt ioDcFlt { get; }
        ePopularidadFlt iePopularidadFlt { get; }
        void Clonar(IFlt vioFlt);
        bool ivblnDistinct {get;}
        /// <summary>
        /// NuevaInstancia returns a fresh filter, while Clonar returns void and works on an IFlt
        /// argument.
        /// </summary>
        IFlt NuevaInstancia();
        void AddDependientes(IFlt[] vaoFlts);
        void AddDependiente(IFlt vioFlt);
        IFlt[] aoFltDependientes { get; }

        /// <summary>
        /// This setter links a filter back to the host whose Sel method receives the filter, which
        /// gives a two-way reference between them.
        /// </summary>
        IFltHost ioFltHost { get; set; }

        bool IsMatch(string vivstr);
    }

    public interface IAdjs 
    {
        IAdj Add();

        void Down(IAdj vioAdj);
        void Down(int vivnumIdx);

        void Up(IAdj vioAdj);
        void Up(int vivnumIdx);

        /// <summary>
        /// The index comes back as Int16, while Down, Up and RemoveAt take int, so the result
        /// widens without a cast when passed back.
        /// </summary>
        Int16 ivnroIdxDeObj(IAdj vioIFaceAdj);

        void RemoveAt(int vivnumIdx, string vivobsRazon);
    }

    public interface IAdj 
    {
        bool ivblnAttachEnEmail {
            get;
            set;
        }

        string ivnomAdj {
            get;
            set;
        }

        string ivnomExtension {get;}
        string ivuidAdj { get; }
        Int16 ivnroAdj { get; }
        bool ivblnBorrado { get; }
        bool ivblnNewOrden { get; }
        bool ivblnModificable { get; }
        DateTime ivdtuAdj { get; }
        bool ivblnModificado { get; }
        bool ivblnNuevo { get; }
        /// <summary>
        /// Adjuntar takes a file path, while GetAdj returns a string.
        /// </summary>
        void Adjuntar(string vivstrFilePath);
        string GetAdj();
    }
}

namespace Selriro.MileVex.UiBr.IFace {
    /// <summary>
    /// Representa un objeto que provee una lista de opciones de valores
    /// para un Id. 
    /// <para>
    /// Al leer los valores del Id, el objeto evalúa el 
    /// atributo 
    /// <para>
    /// xmbr:Opers="...,IIdSuppliY:[url_del_servicio_web|usuario|password]:nombre_exacto_metodo_de_instancia_IIdSupplier,..."
    /// </para>
    /// </para>
    /// ...,para decidir si debe crear una sesión con un servicio web,
    /// y cargar las opciones en el IId.
    /// </summary>
    public interface IIdSupplier 
    {
        /// <summary>
        /// As an out parameter, rivstrMsg must be assigned by every implementation before it
        /// returns, so callers always receive a message value along with the result.
        /// </summary>
        string ivnomValorId(string vivcodId, string vivxmlContext, out string rivstrMsg);
    }
}
