#pragma warning disable 1591

namespace Selriro.ZalsaVik.Resources {
    
    
    /// <summary>
    ///   Clase de recurso fuertemente tipado, para buscar cadenas traducidas, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str para regenerar este archivo de clase,
    // o bien vuelva a generar el proyecto de VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class GlosarioToolsUi {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GlosarioToolsUi() {
        }
        
        /// <summary>
        ///   Devuelve la instancia de ResourceManager almacenada en caché utilizada por esta clase.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selriro.ZalsaVik.Resources.GlosarioToolsUi", typeof(GlosarioToolsUi).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Reemplaza la propiedad CurrentUICulture del subproceso actual para todas las
        ///   búsquedas de recursos mediante esta clase de recurso fuertemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AbmAvisoNuevaVersionEnviadaParaAprobacion {
            get {
                return ResourceManager.GetString("AbmAvisoNuevaVersionEnviadaParaAprobacion", resourceCulture);
            }
        }
        
        public static string AbmAvisoNuevaVersionEnviadaParaEliminacion {
            get {
                return ResourceManager.GetString("AbmAvisoNuevaVersionEnviadaParaEliminacion", resourceCulture);
            }
        }
        
        public static string AbmBrObjNuevoEnLngAltException {
            get {
                return ResourceManager.GetString("AbmBrObjNuevoEnLngAltException", resourceCulture);
            }
        }
        
        public static string AbmCampoObligatorioNoCargado {
            get {
                return ResourceManager.GetString("AbmCampoObligatorioNoCargado", resourceCulture);
            }
        }
        
        public static string AbmCmdOKExceptionNotHandled {
            get {
                return ResourceManager.GetString("AbmCmdOKExceptionNotHandled", resourceCulture);
            }
        }
        
        public static string AbmConfirmaAprobarBorrador {
            get {
                return ResourceManager.GetString("AbmConfirmaAprobarBorrador", resourceCulture);
            }
        }
        
        public static string AbmConfirmaBorrarVigente {
            get {
                return ResourceManager.GetString("AbmConfirmaBorrarVigente", resourceCulture);
            }
        }
        
        public static string AbmConfirmaCancelarBorrador {
            get {
                return ResourceManager.GetString("AbmConfirmaCancelarBorrador", resourceCulture);
            }
        }
        
        public static string AbmConfirmarAntesDeOut {
            get {
                return ResourceManager.GetString("AbmConfirmarAntesDeOut", resourceCulture);
            }
        }
        
        public static string AbmConfirmarBorrarObjeto {
            get {
                return ResourceManager.GetString("AbmConfirmarBorrarObjeto", resourceCulture);
            }
        }
        
        public static string AbmConfirmaRechazarBorrador {
            get {
                return ResourceManager.GetString("AbmConfirmaRechazarBorrador", resourceCulture);
            }
        }
        
        public static string AbmConfirmaRevisarBorrador {
            get {
                return ResourceManager.GetString("AbmConfirmaRevisarBorrador", resourceCulture);
            }
        }
        
        public static string AbmConfirmarLimpiarModificado {
            get {
                return ResourceManager.GetString("AbmConfirmarLimpiarModificado", resourceCulture);
            }
        }
        
        public static string AbmConfirmarSalirSinGuardar {
            get {
                return ResourceManager.GetString("AbmConfirmarSalirSinGuardar", resourceCulture);
            }
        }
        
        public static string AbmConfirmarSelSobreModificado {
            get {
                return ResourceManager.GetString("AbmConfirmarSelSobreModificado", resourceCulture);
            }
        }
        
        public static string AbmErrorBorrarConDependientes {
            get {
                return ResourceManager.GetString("AbmErrorBorrarConDependientes", resourceCulture);
            }
        }
        
        public static string AbmErrorValorDebeSerMayorQueCero {
            get {
                return ResourceManager.GetString("AbmErrorValorDebeSerMayorQueCero", resourceCulture);
            }
        }
        
        public static string AbmGCnnGeneraRedundanciaCiclica {
            get {
                return ResourceManager.GetString("AbmGCnnGeneraRedundanciaCiclica", resourceCulture);
            }
        }
        
        public static string AbmHijoObligatorioNoCargado {
            get {
                return ResourceManager.GetString("AbmHijoObligatorioNoCargado", resourceCulture);
            }
        }
        
        public static string AbmHijosDeTipo {
            get {
                return ResourceManager.GetString("AbmHijosDeTipo", resourceCulture);
            }
        }
        
        public static string AbmLngAltEnForm {
            get {
                return ResourceManager.GetString("AbmLngAltEnForm", resourceCulture);
            }
        }
        
        public static string AbmLngDb {
            get {
                return ResourceManager.GetString("AbmLngDb", resourceCulture);
            }
        }
        
        public static string AbmLngUsua {
            get {
                return ResourceManager.GetString("AbmLngUsua", resourceCulture);
            }
        }
        
        public static string AbmNuevaVersionGenerada {
            get {
                return ResourceManager.GetString("AbmNuevaVersionGenerada", resourceCulture);
            }
        }
        
        public static string AbmObjetoHijoYaCargado {
            get {
                return ResourceManager.GetString("AbmObjetoHijoYaCargado", resourceCulture);
            }
        }
        
        public static string AbmObjetoYaExistente {
            get {
                return ResourceManager.GetString("AbmObjetoYaExistente", resourceCulture);
            }
        }
        
        public static string AbmPalabraReservada {
            get {
                return ResourceManager.GetString("AbmPalabraReservada", resourceCulture);
            }
        }
        
        public static string AbmPorqueBorrarObjeto {
            get {
                return ResourceManager.GetString("AbmPorqueBorrarObjeto", resourceCulture);
            }
        }
        
        public static string AbmSinPermisoSobreGCnn {
            get {
                return ResourceManager.GetString("AbmSinPermisoSobreGCnn", resourceCulture);
            }
        }
        
        public static string AbmStrEliminado {
            get {
                return ResourceManager.GetString("AbmStrEliminado", resourceCulture);
            }
        }
        
        public static string AbmStrEliminadoDeVigente {
            get {
                return ResourceManager.GetString("AbmStrEliminadoDeVigente", resourceCulture);
            }
        }
        
        public static string AbmStrExcel {
            get {
                return ResourceManager.GetString("AbmStrExcel", resourceCulture);
            }
        }
        
        public static string AbmStrImg {
            get {
                return ResourceManager.GetString("AbmStrImg", resourceCulture);
            }
        }
        
        public static string AbmStrRtf {
            get {
                return ResourceManager.GetString("AbmStrRtf", resourceCulture);
            }
        }
        
        public static string AbmVersionableConfirmarTransferenciaAutoria {
            get {
                return ResourceManager.GetString("AbmVersionableConfirmarTransferenciaAutoria", resourceCulture);
            }
        }
        
        public static string AbmVersionableConfirmarTransferenciaAutoria2 {
            get {
                return ResourceManager.GetString("AbmVersionableConfirmarTransferenciaAutoria2", resourceCulture);
            }
        }
        
        public static string AbmVersionableConfirmarTransferenciaAutoriaNota {
            get {
                return ResourceManager.GetString("AbmVersionableConfirmarTransferenciaAutoriaNota", resourceCulture);
            }
        }
        
        public static string AbmVersionableErrorAprobacionSinCambios {
            get {
                return ResourceManager.GetString("AbmVersionableErrorAprobacionSinCambios", resourceCulture);
            }
        }
        
        public static string AbmVersionableNuevoCodExistente {
            get {
                return ResourceManager.GetString("AbmVersionableNuevoCodExistente", resourceCulture);
            }
        }
        
        public static string AbmVersionEliminada {
            get {
                return ResourceManager.GetString("AbmVersionEliminada", resourceCulture);
            }
        }
        
        public static string AuxTipoDatoEmbebido_No {
            get {
                return ResourceManager.GetString("AuxTipoDatoEmbebido_No", resourceCulture);
            }
        }
        
        public static string AuxTipoDatoEmbebido_Si {
            get {
                return ResourceManager.GetString("AuxTipoDatoEmbebido_Si", resourceCulture);
            }
        }
        
        public static string Br_CambioDeLngNoPosible {
            get {
                return ResourceManager.GetString("Br_CambioDeLngNoPosible", resourceCulture);
            }
        }
        
        public static string Br_ClonDe {
            get {
                return ResourceManager.GetString("Br_ClonDe", resourceCulture);
            }
        }
        
        public static string BrCambioDeEstadoNoPosible {
            get {
                return ResourceManager.GetString("BrCambioDeEstadoNoPosible", resourceCulture);
            }
        }
        
        public static string BrEMailEnviado {
            get {
                return ResourceManager.GetString("BrEMailEnviado", resourceCulture);
            }
        }
        
        public static string BrErrorAlEnviarMail {
            get {
                return ResourceManager.GetString("BrErrorAlEnviarMail", resourceCulture);
            }
        }
        
        public static string BrObjetoModificadoConcurrentemente {
            get {
                return ResourceManager.GetString("BrObjetoModificadoConcurrentemente", resourceCulture);
            }
        }
        
        public static string BrSeProdujoError {
            get {
                return ResourceManager.GetString("BrSeProdujoError", resourceCulture);
            }
        }
        
        public static string BrSeProdujoErrorConObj {
            get {
                return ResourceManager.GetString("BrSeProdujoErrorConObj", resourceCulture);
            }
        }
        
        public static string BrSinPermisosParaAccion {
            get {
                return ResourceManager.GetString("BrSinPermisosParaAccion", resourceCulture);
            }
        }
        
        public static string BrSinPermisosParaAccionConDetalleDePermisos {
            get {
                return ResourceManager.GetString("BrSinPermisosParaAccionConDetalleDePermisos", resourceCulture);
            }
        }
        
        public static string BrV_accObsNew {
            get {
                return ResourceManager.GetString("BrV_accObsNew", resourceCulture);
            }
        }
        
        public static string BrV_accTmsAccion {
            get {
                return ResourceManager.GetString("BrV_accTmsAccion", resourceCulture);
            }
        }
        
        public static string BrV_codUsuaCrea {
            get {
                return ResourceManager.GetString("BrV_codUsuaCrea", resourceCulture);
            }
        }
        
        public static string BrV_codUsuaM {
            get {
                return ResourceManager.GetString("BrV_codUsuaM", resourceCulture);
            }
        }
        
        public static string BrV_codUsuaM_Titulo {
            get {
                return ResourceManager.GetString("BrV_codUsuaM_Titulo", resourceCulture);
            }
        }
        
        public static string BrV_eTiempoDeVersion {
            get {
                return ResourceManager.GetString("BrV_eTiempoDeVersion", resourceCulture);
            }
        }
        
        public static string BrV_FltBlnEvitarFilasRepetidas {
            get {
                return ResourceManager.GetString("BrV_FltBlnEvitarFilasRepetidas", resourceCulture);
            }
        }
        
        public static string BrV_FltBlnHST {
            get {
                return ResourceManager.GetString("BrV_FltBlnHST", resourceCulture);
            }
        }
        
        public static string BrV_FltBlnNoFinalizado {
            get {
                return ResourceManager.GetString("BrV_FltBlnNoFinalizado", resourceCulture);
            }
        }
        
        public static string BrV_FltBlnOrdenDeColeccion {
            get {
                return ResourceManager.GetString("BrV_FltBlnOrdenDeColeccion", resourceCulture);
            }
        }
        
        public static string BrV_FltBlnRevisado {
            get {
                return ResourceManager.GetString("BrV_FltBlnRevisado", resourceCulture);
            }
        }
        
        public static string BrV_FltCodAprobador {
            get {
                return ResourceManager.GetString("BrV_FltCodAprobador", resourceCulture);
            }
        }
        
        public static string BrV_FltCodRevisor {
            get {
                return ResourceManager.GetString("BrV_FltCodRevisor", resourceCulture);
            }
        }
        
        public static string BrV_FltCodUsuaApro {
            get {
                return ResourceManager.GetString("BrV_FltCodUsuaApro", resourceCulture);
            }
        }
        
        public static string BrV_FltCodUsuaAut {
            get {
                return ResourceManager.GetString("BrV_FltCodUsuaAut", resourceCulture);
            }
        }
        
        public static string BrV_FltCodUsuaCbioEstado {
            get {
                return ResourceManager.GetString("BrV_FltCodUsuaCbioEstado", resourceCulture);
            }
        }
        
        public static string BrV_FltDtmValidezVersion {
            get {
                return ResourceManager.GetString("BrV_FltDtmValidezVersion", resourceCulture);
            }
        }
        
        public static string BrV_FltDtmVersionVigenteDesde {
            get {
                return ResourceManager.GetString("BrV_FltDtmVersionVigenteDesde", resourceCulture);
            }
        }
        
        public static string BrV_FltDtmVersionVigenteDesde_Titulo {
            get {
                return ResourceManager.GetString("BrV_FltDtmVersionVigenteDesde_Titulo", resourceCulture);
            }
        }
        
        public static string BrV_FltDtmVersionVigenteHasta {
            get {
                return ResourceManager.GetString("BrV_FltDtmVersionVigenteHasta", resourceCulture);
            }
        }
        
        public static string BrV_FltEstadoVersion {
            get {
                return ResourceManager.GetString("BrV_FltEstadoVersion", resourceCulture);
            }
        }
        
        public static string BrV_FltNomAdj {
            get {
                return ResourceManager.GetString("BrV_FltNomAdj", resourceCulture);
            }
        }
        
        public static string BrV_FltNroVersion {
            get {
                return ResourceManager.GetString("BrV_FltNroVersion", resourceCulture);
            }
        }
        
        public static string BrV_FltObsCbioEstado {
            get {
                return ResourceManager.GetString("BrV_FltObsCbioEstado", resourceCulture);
            }
        }
        
        public static string BrV_FltUltimosXObjetos {
            get {
                return ResourceManager.GetString("BrV_FltUltimosXObjetos", resourceCulture);
            }
        }
        
        public static string BrV_LngOrden {
            get {
                return ResourceManager.GetString("BrV_LngOrden", resourceCulture);
            }
        }
        
        public static string BrV_tmuCrea {
            get {
                return ResourceManager.GetString("BrV_tmuCrea", resourceCulture);
            }
        }
        
        public static string BrV_tmuCrea_Titulo {
            get {
                return ResourceManager.GetString("BrV_tmuCrea_Titulo", resourceCulture);
            }
        }
        
        public static string BrV_tmuUltM {
            get {
                return ResourceManager.GetString("BrV_tmuUltM", resourceCulture);
            }
        }
        
        public static string BrV_tmuUltM_Titulo {
            get {
                return ResourceManager.GetString("BrV_tmuUltM_Titulo", resourceCulture);
            }
        }
        
        public static string ClickOnceVersionDcDiferenteDeBr {
            get {
                return ResourceManager.GetString("ClickOnceVersionDcDiferenteDeBr", resourceCulture);
            }
        }
        
        public static string ColorSchema {
            get {
                return ResourceManager.GetString("ColorSchema", resourceCulture);
            }
        }
        
        public static string ColorSchema_Dark {
            get {
                return ResourceManager.GetString("ColorSchema_Dark", resourceCulture);
            }
        }
        
        public static string ColorSchema_Light {
            get {
                return ResourceManager.GetString("ColorSchema_Light", resourceCulture);
            }
        }
        
        public static string ColorSchema_Monochromatic {
            get {
                return ResourceManager.GetString("ColorSchema_Monochromatic", resourceCulture);
            }
        }
        
        public static string ColorSchema_Neutral {
            get {
                return ResourceManager.GetString("ColorSchema_Neutral", resourceCulture);
            }
        }
        
        public static string ColorSchema_Seasonal {
            get {
                return ResourceManager.GetString("ColorSchema_Seasonal", resourceCulture);
            }
        }
        
        public static string ColorSchema_Seasonal01 {
            get {
                return ResourceManager.GetString("ColorSchema_Seasonal01", resourceCulture);
            }
        }
        
        public static string ColorSchema_Seasonal02 {
            get {
                return ResourceManager.GetString("ColorSchema_Seasonal02", resourceCulture);
            }
        }
        
        public static string ColorSchema_Seasonal03 {
            get {
                return ResourceManager.GetString("ColorSchema_Seasonal03", resourceCulture);
            }
        }
        
        public static string ColorSchema_Seasonal04 {
            get {
                return ResourceManager.GetString("ColorSchema_Seasonal04", resourceCulture);
            }
        }
        
        public static string ConfirmarCancelacionDeOperacion {
            get {
                return ResourceManager.GetString("ConfirmarCancelacionDeOperacion", resourceCulture);
            }
        }
        
        public static string ContextMenu_Copiar {
            get {
                return ResourceManager.GetString("ContextMenu_Copiar", resourceCulture);
            }
        }
        
        public static string ContextMenu_Cortar {
            get {
                return ResourceManager.GetString("ContextMenu_Cortar", resourceCulture);
            }
        }
        
        public static string ContextMenu_Pegar {
            get {
                return ResourceManager.GetString("ContextMenu_Pegar", resourceCulture);
            }
        }
        
        public static string Dc_AccesoAObjetoDesdeMail {
            get {
                return ResourceManager.GetString("Dc_AccesoAObjetoDesdeMail", resourceCulture);
            }
        }
        
        public static string Dc_MailDesdeTest {
            get {
                return ResourceManager.GetString("Dc_MailDesdeTest", resourceCulture);
            }
        }
        
        public static string Dc_VersionableAAprobar {
            get {
                return ResourceManager.GetString("Dc_VersionableAAprobar", resourceCulture);
            }
        }
        
        public static string Dc_VersionableAAprobarTitulo {
            get {
                return ResourceManager.GetString("Dc_VersionableAAprobarTitulo", resourceCulture);
            }
        }
        
        public static string Dc_VersionableARechazo {
            get {
                return ResourceManager.GetString("Dc_VersionableARechazo", resourceCulture);
            }
        }
        
        public static string Dc_VersionableARechazoTitulo {
            get {
                return ResourceManager.GetString("Dc_VersionableARechazoTitulo", resourceCulture);
            }
        }
        
        public static string Dc_VersionableARevisar {
            get {
                return ResourceManager.GetString("Dc_VersionableARevisar", resourceCulture);
            }
        }
        
        public static string Dc_VersionableARevisarTitulo {
            get {
                return ResourceManager.GetString("Dc_VersionableARevisarTitulo", resourceCulture);
            }
        }
        
        public static string Dc_VersionableAVigente {
            get {
                return ResourceManager.GetString("Dc_VersionableAVigente", resourceCulture);
            }
        }
        
        public static string Dc_VersionableAVigente1 {
            get {
                return ResourceManager.GetString("Dc_VersionableAVigente1", resourceCulture);
            }
        }
        
        public static string Dc_VersionableAVigente2 {
            get {
                return ResourceManager.GetString("Dc_VersionableAVigente2", resourceCulture);
            }
        }
        
        public static string Dc_VersionableAVigenteTitulo {
            get {
                return ResourceManager.GetString("Dc_VersionableAVigenteTitulo", resourceCulture);
            }
        }
        
        public static string Dc_VersionableTrfAutoria {
            get {
                return ResourceManager.GetString("Dc_VersionableTrfAutoria", resourceCulture);
            }
        }
        
        public static string Dc_VersionableTrfAutoriaTitulo {
            get {
                return ResourceManager.GetString("Dc_VersionableTrfAutoriaTitulo", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_AccionPropietaria {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_AccionPropietaria", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_AlcanceModificado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_AlcanceModificado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_CambioDeEstado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_CambioDeEstado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_ContenidoEfectivoCambiado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_ContenidoEfectivoCambiado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_Creacion {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_Creacion", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_CrearAfijoGenerico {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_CrearAfijoGenerico", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_EliminarAfijo {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_EliminarAfijo", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_HijoAgregado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_HijoAgregado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_HijoBorrado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_HijoBorrado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_InfoOutReenviada {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_InfoOutReenviada", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_ObjetoBorrado_Ya {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_ObjetoBorrado_Ya", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_ObjetoSiendoModificado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_ObjetoSiendoModificado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_ObjetoTittled {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_ObjetoTittled", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_PropiedadModificada {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_PropiedadModificada", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_RequisitoEfectivoCambiado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_RequisitoEfectivoCambiado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_SetHijoEsResultado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_SetHijoEsResultado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableAgregadoDeRevisor {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableAgregadoDeRevisor", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableAprobacionConNuevaVersion {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableAprobacionConNuevaVersion", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableAprobacionSinNuevaVersion {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableAprobacionSinNuevaVersion", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableCambioDeCodigo {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableCambioDeCodigo", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableCreacionBorrador {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableCreacionBorrador", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableCreacionBorradorClonado {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableCreacionBorradorClonado", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableEliminacionDeRevisor {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableEliminacionDeRevisor", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableEnvioAAprobacion {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableEnvioAAprobacion", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableEnvioAEdicion {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableEnvioAEdicion", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableEnvioARevision {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableEnvioARevision", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableNuevaVersionManual {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableNuevaVersionManual", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableRechazoDeAprobacion {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableRechazoDeAprobacion", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableRechazoDeRevision {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableRechazoDeRevision", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableRevisionOk {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableRevisionOk", resourceCulture);
            }
        }
        
        public static string eAccionSobreObjeto_VersionableTransferenciaDeAutoria {
            get {
                return ResourceManager.GetString("eAccionSobreObjeto_VersionableTransferenciaDeAutoria", resourceCulture);
            }
        }
        
        public static string eEstadoVersion_Borrador {
            get {
                return ResourceManager.GetString("eEstadoVersion_Borrador", resourceCulture);
            }
        }
        
        public static string eEstadoVersion_BorradorEsperandoAprobacion {
            get {
                return ResourceManager.GetString("eEstadoVersion_BorradorEsperandoAprobacion", resourceCulture);
            }
        }
        
        public static string eEstadoVersion_BorradorEsperandoRevision {
            get {
                return ResourceManager.GetString("eEstadoVersion_BorradorEsperandoRevision", resourceCulture);
            }
        }
        
        public static string eEstadoVersion_BorradorRechazado {
            get {
                return ResourceManager.GetString("eEstadoVersion_BorradorRechazado", resourceCulture);
            }
        }
        
        public static string eEstadoVersion_Historica {
            get {
                return ResourceManager.GetString("eEstadoVersion_Historica", resourceCulture);
            }
        }
        
        public static string eEstadoVersion_Inexistente {
            get {
                return ResourceManager.GetString("eEstadoVersion_Inexistente", resourceCulture);
            }
        }
        
        public static string eEstadoVersion_Vigente {
            get {
                return ResourceManager.GetString("eEstadoVersion_Vigente", resourceCulture);
            }
        }
        
        public static string eTiempoDeVersion_Futuro {
            get {
                return ResourceManager.GetString("eTiempoDeVersion_Futuro", resourceCulture);
            }
        }
        
        public static string eTiempoDeVersion_Pasado {
            get {
                return ResourceManager.GetString("eTiempoDeVersion_Pasado", resourceCulture);
            }
        }
        
        public static string eTiempoDeVersion_TodosLosTiempos {
            get {
                return ResourceManager.GetString("eTiempoDeVersion_TodosLosTiempos", resourceCulture);
            }
        }
        
        public static string eTiempoDeVersion_Vigente {
            get {
                return ResourceManager.GetString("eTiempoDeVersion_Vigente", resourceCulture);
            }
        }
        
        public static string eTiempoDeVersion_VigenteYPasado {
            get {
                return ResourceManager.GetString("eTiempoDeVersion_VigenteYPasado", resourceCulture);
            }
        }
        
        public static string eTipoAuditoria_AccionBrAuditable {
            get {
                return ResourceManager.GetString("eTipoAuditoria_AccionBrAuditable", resourceCulture);
            }
        }
        
        public static string eTipoAuditoria_BorradorEliminado {
            get {
                return ResourceManager.GetString("eTipoAuditoria_BorradorEliminado", resourceCulture);
            }
        }
        
        public static string eTipoAuditoria_ObjetoEliminado {
            get {
                return ResourceManager.GetString("eTipoAuditoria_ObjetoEliminado", resourceCulture);
            }
        }
        
        public static string eTipoAuditoria_VigenciaSinNuevaVersion {
            get {
                return ResourceManager.GetString("eTipoAuditoria_VigenciaSinNuevaVersion", resourceCulture);
            }
        }
        
        public static string eTipoCensura_Derecha {
            get {
                return ResourceManager.GetString("eTipoCensura_Derecha", resourceCulture);
            }
        }
        
        public static string eTipoCensura_Izquierda {
            get {
                return ResourceManager.GetString("eTipoCensura_Izquierda", resourceCulture);
            }
        }
        
        public static string eTipoCensura_NoCensurado {
            get {
                return ResourceManager.GetString("eTipoCensura_NoCensurado", resourceCulture);
            }
        }
        
        public static string eTipoCnn_Hijo {
            get {
                return ResourceManager.GetString("eTipoCnn_Hijo", resourceCulture);
            }
        }
        
        public static string eTipoCnn_Padre {
            get {
                return ResourceManager.GetString("eTipoCnn_Padre", resourceCulture);
            }
        }
        
        public static string eTipoCnn_StandAlone {
            get {
                return ResourceManager.GetString("eTipoCnn_StandAlone", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_Excel {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_Excel", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_Fecha {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_Fecha", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_FechaHora {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_FechaHora", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_Grafico {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_Grafico", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_NumeroEntero {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_NumeroEntero", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_NumeroPuntoFlotante {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_NumeroPuntoFlotante", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_SiNo {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_SiNo", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_Tabla {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_Tabla", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_Texto {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_Texto", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_TextoCodigo {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_TextoCodigo", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_TextoEMail {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_TextoEMail", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_TextoPassword {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_TextoPassword", resourceCulture);
            }
        }
        
        public static string eTipoDatoEmbebido_TextoRico {
            get {
                return ResourceManager.GetString("eTipoDatoEmbebido_TextoRico", resourceCulture);
            }
        }
        
        public static string eTipoRevisorVersion_Grup {
            get {
                return ResourceManager.GetString("eTipoRevisorVersion_Grup", resourceCulture);
            }
        }
        
        public static string eTipoRevisorVersion_NoAsignado {
            get {
                return ResourceManager.GetString("eTipoRevisorVersion_NoAsignado", resourceCulture);
            }
        }
        
        public static string eTipoRevisorVersion_Usua {
            get {
                return ResourceManager.GetString("eTipoRevisorVersion_Usua", resourceCulture);
            }
        }
        
        public static string eTipoSalidaRpt_Excel {
            get {
                return ResourceManager.GetString("eTipoSalidaRpt_Excel", resourceCulture);
            }
        }
        
        public static string eTipoSalidaRpt_ExcelConColoresPatron {
            get {
                return ResourceManager.GetString("eTipoSalidaRpt_ExcelConColoresPatron", resourceCulture);
            }
        }
        
        public static string eTipoSalidaRpt_PDF {
            get {
                return ResourceManager.GetString("eTipoSalidaRpt_PDF", resourceCulture);
            }
        }
        
        public static string eTipoSalidaRpt_Word {
            get {
                return ResourceManager.GetString("eTipoSalidaRpt_Word", resourceCulture);
            }
        }
        
        public static string Excepcion_InvalidEMail {
            get {
                return ResourceManager.GetString("Excepcion_InvalidEMail", resourceCulture);
            }
        }
        
        public static string Exception_DatoNoPuedeConvertirseANro {
            get {
                return ResourceManager.GetString("Exception_DatoNoPuedeConvertirseANro", resourceCulture);
            }
        }
        
        public static string Exception_ErrorGenerico {
            get {
                return ResourceManager.GetString("Exception_ErrorGenerico", resourceCulture);
            }
        }
        
        public static string Exception_UsuaSinAlcanceEnObj {
            get {
                return ResourceManager.GetString("Exception_UsuaSinAlcanceEnObj", resourceCulture);
            }
        }
        
        public static string FltFecha_DesdeHasta {
            get {
                return ResourceManager.GetString("FltFecha_DesdeHasta", resourceCulture);
            }
        }
        
        public static string FltFecha_DesdeSinHasta {
            get {
                return ResourceManager.GetString("FltFecha_DesdeSinHasta", resourceCulture);
            }
        }
        
        public static string FltFecha_HastaSinDesde {
            get {
                return ResourceManager.GetString("FltFecha_HastaSinDesde", resourceCulture);
            }
        }
        
        public static string FltFecha_TodosLosTiempos {
            get {
                return ResourceManager.GetString("FltFecha_TodosLosTiempos", resourceCulture);
            }
        }
        
        public static string Formula_abs {
            get {
                return ResourceManager.GetString("Formula_abs", resourceCulture);
            }
        }
        
        public static string Formula_AddPreg {
            get {
                return ResourceManager.GetString("Formula_AddPreg", resourceCulture);
            }
        }
        
        public static string Formula_cos {
            get {
                return ResourceManager.GetString("Formula_cos", resourceCulture);
            }
        }
        
        public static string Formula_Desvio {
            get {
                return ResourceManager.GetString("Formula_Desvio", resourceCulture);
            }
        }
        
        public static string Formula_DiferenciaEnMinutos {
            get {
                return ResourceManager.GetString("Formula_DiferenciaEnMinutos", resourceCulture);
            }
        }
        
        public static string Formula_DiferenciaHoraria {
            get {
                return ResourceManager.GetString("Formula_DiferenciaHoraria", resourceCulture);
            }
        }
        
        public static string Formula_FdE {
            get {
                return ResourceManager.GetString("Formula_FdE", resourceCulture);
            }
        }
        
        public static string Formula_FdEInf {
            get {
                return ResourceManager.GetString("Formula_FdEInf", resourceCulture);
            }
        }
        
        public static string Formula_FdESup {
            get {
                return ResourceManager.GetString("Formula_FdESup", resourceCulture);
            }
        }
        
        public static string Formula_int {
            get {
                return ResourceManager.GetString("Formula_int", resourceCulture);
            }
        }
        
        public static string Formula_LIE {
            get {
                return ResourceManager.GetString("Formula_LIE", resourceCulture);
            }
        }
        
        public static string Formula_Log10 {
            get {
                return ResourceManager.GetString("Formula_Log10", resourceCulture);
            }
        }
        
        public static string Formula_LogE {
            get {
                return ResourceManager.GetString("Formula_LogE", resourceCulture);
            }
        }
        
        public static string Formula_LSE {
            get {
                return ResourceManager.GetString("Formula_LSE", resourceCulture);
            }
        }
        
        public static string Formula_Max {
            get {
                return ResourceManager.GetString("Formula_Max", resourceCulture);
            }
        }
        
        public static string Formula_MaxAll {
            get {
                return ResourceManager.GetString("Formula_MaxAll", resourceCulture);
            }
        }
        
        public static string Formula_Mediana {
            get {
                return ResourceManager.GetString("Formula_Mediana", resourceCulture);
            }
        }
        
        public static string Formula_Min {
            get {
                return ResourceManager.GetString("Formula_Min", resourceCulture);
            }
        }
        
        public static string Formula_MinAll {
            get {
                return ResourceManager.GetString("Formula_MinAll", resourceCulture);
            }
        }
        
        public static string Formula_NroObs {
            get {
                return ResourceManager.GetString("Formula_NroObs", resourceCulture);
            }
        }
        
        public static string Formula_Promedio {
            get {
                return ResourceManager.GetString("Formula_Promedio", resourceCulture);
            }
        }
        
        public static string Formula_sen {
            get {
                return ResourceManager.GetString("Formula_sen", resourceCulture);
            }
        }
        
        public static string Formula_sqr {
            get {
                return ResourceManager.GetString("Formula_sqr", resourceCulture);
            }
        }
        
        public static string Formula_tan {
            get {
                return ResourceManager.GetString("Formula_tan", resourceCulture);
            }
        }
        
        public static string Formula_ValorCara {
            get {
                return ResourceManager.GetString("Formula_ValorCara", resourceCulture);
            }
        }
        
        public static string Formula_VN {
            get {
                return ResourceManager.GetString("Formula_VN", resourceCulture);
            }
        }
        
        public static string Funcion_ErrDivisionPorCero {
            get {
                return ResourceManager.GetString("Funcion_ErrDivisionPorCero", resourceCulture);
            }
        }
        
        public static string Funcion_ErrNoSeInterpreta {
            get {
                return ResourceManager.GetString("Funcion_ErrNoSeInterpreta", resourceCulture);
            }
        }
        
        public static string Funcion_ErrParentesisNoBalanceados {
            get {
                return ResourceManager.GetString("Funcion_ErrParentesisNoBalanceados", resourceCulture);
            }
        }
        
        public static string Funcion_ErrVariablesNoPermitidas {
            get {
                return ResourceManager.GetString("Funcion_ErrVariablesNoPermitidas", resourceCulture);
            }
        }
        
        public static string Funcion_FuncionNoHallada {
            get {
                return ResourceManager.GetString("Funcion_FuncionNoHallada", resourceCulture);
            }
        }
        
        public static string Funcion_NroParamsInvalido {
            get {
                return ResourceManager.GetString("Funcion_NroParamsInvalido", resourceCulture);
            }
        }
        
        public static string Funcion_OperadorIndefinido {
            get {
                return ResourceManager.GetString("Funcion_OperadorIndefinido", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_Aprobador {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_Aprobador", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_CambioDeEstado {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_CambioDeEstado", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_HijoAgregado {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_HijoAgregado", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_HijoBorrado {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_HijoBorrado", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_PropModificada {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_PropModificada", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_PropModificadaEnSubObjeto {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_PropModificadaEnSubObjeto", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_PropPrevia {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_PropPrevia", resourceCulture);
            }
        }
        
        public static string gifGAccionKIOInfo_Revisor {
            get {
                return ResourceManager.GetString("gifGAccionKIOInfo_Revisor", resourceCulture);
            }
        }
        
        public static string gifGColSelector_col {
            get {
                return ResourceManager.GetString("gifGColSelector_col", resourceCulture);
            }
        }
        
        public static string gifGColSelector_Title {
            get {
                return ResourceManager.GetString("gifGColSelector_Title", resourceCulture);
            }
        }
        
        public static string gifGInputBox_ParseEMail {
            get {
                return ResourceManager.GetString("gifGInputBox_ParseEMail", resourceCulture);
            }
        }
        
        public static string gifGInputBox_ParseFloat {
            get {
                return ResourceManager.GetString("gifGInputBox_ParseFloat", resourceCulture);
            }
        }
        
        public static string gifGInputBox_ParseInt {
            get {
                return ResourceManager.GetString("gifGInputBox_ParseInt", resourceCulture);
            }
        }
        
        public static string gifGSel_SeleccioneElemento {
            get {
                return ResourceManager.GetString("gifGSel_SeleccioneElemento", resourceCulture);
            }
        }
        
        public static string gifGSel_SinDatos {
            get {
                return ResourceManager.GetString("gifGSel_SinDatos", resourceCulture);
            }
        }
        
        public static string gifGSel2_Arbol {
            get {
                return ResourceManager.GetString("gifGSel2_Arbol", resourceCulture);
            }
        }
        
        public static string gifGSel2_BuscarConLenguajeBase {
            get {
                return ResourceManager.GetString("gifGSel2_BuscarConLenguajeBase", resourceCulture);
            }
        }
        
        public static string gifGSel2_elementoNoHallado {
            get {
                return ResourceManager.GetString("gifGSel2_elementoNoHallado", resourceCulture);
            }
        }
        
        public static string gifGSel2_FiltroYaSeleccionado {
            get {
                return ResourceManager.GetString("gifGSel2_FiltroYaSeleccionado", resourceCulture);
            }
        }
        
        public static string gifGSel2_FltNumTipoInicio {
            get {
                return ResourceManager.GetString("gifGSel2_FltNumTipoInicio", resourceCulture);
            }
        }
        
        public static string gifGSel2_FltTxtSepararConComaTT {
            get {
                return ResourceManager.GetString("gifGSel2_FltTxtSepararConComaTT", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_AddRevisorGrupDeUsuaCargado {
            get {
                return ResourceManager.GetString("gifGSelAprobador_AddRevisorGrupDeUsuaCargado", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_AddRevisorUsuaDeGrupCargado {
            get {
                return ResourceManager.GetString("gifGSelAprobador_AddRevisorUsuaDeGrupCargado", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_ErrorAproGrupoYaEstaComoRevisor1 {
            get {
                return ResourceManager.GetString("gifGSelAprobador_ErrorAproGrupoYaEstaComoRevisor1", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_ErrorAproGrupYaTieneUsuaCompatible {
            get {
                return ResourceManager.GetString("gifGSelAprobador_ErrorAproGrupYaTieneUsuaCompatible", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_ErrorAproUsuaYaEstaComoRevisor {
            get {
                return ResourceManager.GetString("gifGSelAprobador_ErrorAproUsuaYaEstaComoRevisor", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_ErrorAproUsuaYaTieneGrupoCompatible {
            get {
                return ResourceManager.GetString("gifGSelAprobador_ErrorAproUsuaYaTieneGrupoCompatible", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_ErrorGrupYaTieneUsuaCompatible {
            get {
                return ResourceManager.GetString("gifGSelAprobador_ErrorGrupYaTieneUsuaCompatible", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_ErrorUsuaYaTieneGrupoCompatible {
            get {
                return ResourceManager.GetString("gifGSelAprobador_ErrorUsuaYaTieneGrupoCompatible", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_EstablecerNuevaVersion {
            get {
                return ResourceManager.GetString("gifGSelAprobador_EstablecerNuevaVersion", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_NuevaVersion {
            get {
                return ResourceManager.GetString("gifGSelAprobador_NuevaVersion", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_RevisorExistente {
            get {
                return ResourceManager.GetString("gifGSelAprobador_RevisorExistente", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_SinUsuario {
            get {
                return ResourceManager.GetString("gifGSelAprobador_SinUsuario", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_Usuario {
            get {
                return ResourceManager.GetString("gifGSelAprobador_Usuario", resourceCulture);
            }
        }
        
        public static string gifGSelAprobador_UsuaSelIgualAAut {
            get {
                return ResourceManager.GetString("gifGSelAprobador_UsuaSelIgualAAut", resourceCulture);
            }
        }
        
        public static string gifGSelectorCheck_SinSel {
            get {
                return ResourceManager.GetString("gifGSelectorCheck_SinSel", resourceCulture);
            }
        }
        
        public static string gifGSelNuevoCod_codIgualAlPrevio {
            get {
                return ResourceManager.GetString("gifGSelNuevoCod_codIgualAlPrevio", resourceCulture);
            }
        }
        
        public static string gifGSelNuevoCod_codNoIngresado {
            get {
                return ResourceManager.GetString("gifGSelNuevoCod_codNoIngresado", resourceCulture);
            }
        }
        
        public static string gifGVersionableSel_SinPermisos {
            get {
                return ResourceManager.GetString("gifGVersionableSel_SinPermisos", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_AddRevisorExistente {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_AddRevisorExistente", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_AddRevisorGrupDeUsuaCargado {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_AddRevisorGrupDeUsuaCargado", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_AddRevisorSecurityExeption {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_AddRevisorSecurityExeption", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_AddRevisorUsuaDeGrupCargado {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_AddRevisorUsuaDeGrupCargado", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_GrupNoSeleccionado {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_GrupNoSeleccionado", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_miccmdOk_GrupNoSel {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_miccmdOk_GrupNoSel", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_SinGrupos {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_SinGrupos", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_SinUsuasDeGrupo {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_SinUsuasDeGrupo", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_UsuaNoSeleccionado {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_UsuaNoSeleccionado", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelAprobador_UsuaSelIgualAAut {
            get {
                return ResourceManager.GetString("gifGVersionableSelAprobador_UsuaSelIgualAAut", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelRevisor_GrupNoSeleccionado {
            get {
                return ResourceManager.GetString("gifGVersionableSelRevisor_GrupNoSeleccionado", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelRevisor_UsuaNoSeleccionado {
            get {
                return ResourceManager.GetString("gifGVersionableSelRevisor_UsuaNoSeleccionado", resourceCulture);
            }
        }
        
        public static string gifGVersionableSelRevisor_UsuaSelIgualAAut {
            get {
                return ResourceManager.GetString("gifGVersionableSelRevisor_UsuaSelIgualAAut", resourceCulture);
            }
        }
        
        public static string gifNota_NroChars {
            get {
                return ResourceManager.GetString("gifNota_NroChars", resourceCulture);
            }
        }
        
        public static string gifNota_SeDebeIngresarRazon {
            get {
                return ResourceManager.GetString("gifNota_SeDebeIngresarRazon", resourceCulture);
            }
        }
        
        public static string gifNota_TituloDefaultNoObligarNota {
            get {
                return ResourceManager.GetString("gifNota_TituloDefaultNoObligarNota", resourceCulture);
            }
        }
        
        public static string gifNota_TituloDefaultObligarNota {
            get {
                return ResourceManager.GetString("gifNota_TituloDefaultObligarNota", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_Futura {
            get {
                return ResourceManager.GetString("ginGVersionableSel_Futura", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_Historica {
            get {
                return ResourceManager.GetString("ginGVersionableSel_Historica", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccbo1_EsperandoApro {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccbo1_EsperandoApro", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccbo1_futold {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccbo1_futold", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccbo1_new {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccbo1_new", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccbo1_old {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccbo1_old", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccbo1_Rechazado {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccbo1_Rechazado", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccbo1_VigenteOHistorico {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccbo1_VigenteOHistorico", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccmdOk_NotSel {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccmdOk_NotSel", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccmdOk_ObjNotSel {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccmdOk_ObjNotSel", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_miccmdSelNuevo_ConBorrador {
            get {
                return ResourceManager.GetString("ginGVersionableSel_miccmdSelNuevo_ConBorrador", resourceCulture);
            }
        }
        
        public static string ginGVersionableSel_Vigente {
            get {
                return ResourceManager.GetString("ginGVersionableSel_Vigente", resourceCulture);
            }
        }
        
        public static string LoginClaveModificada {
            get {
                return ResourceManager.GetString("LoginClaveModificada", resourceCulture);
            }
        }
        
        public static string LoginClaveNoPuedeSerNula {
            get {
                return ResourceManager.GetString("LoginClaveNoPuedeSerNula", resourceCulture);
            }
        }
        
        public static string LoginClavesNoCoinciden {
            get {
                return ResourceManager.GetString("LoginClavesNoCoinciden", resourceCulture);
            }
        }
        
        public static string LoginClaveVencida {
            get {
                return ResourceManager.GetString("LoginClaveVencida", resourceCulture);
            }
        }
        
        public static string LoginConectandoADc {
            get {
                return ResourceManager.GetString("LoginConectandoADc", resourceCulture);
            }
        }
        
        public static string LoginDiasHastaVencimientoPwd {
            get {
                return ResourceManager.GetString("LoginDiasHastaVencimientoPwd", resourceCulture);
            }
        }
        
        public static string LoginIngresarNuevaClave {
            get {
                return ResourceManager.GetString("LoginIngresarNuevaClave", resourceCulture);
            }
        }
        
        public static string LoginIngreseUsuaYPwd {
            get {
                return ResourceManager.GetString("LoginIngreseUsuaYPwd", resourceCulture);
            }
        }
        
        public static string LoginMultiplesClaves {
            get {
                return ResourceManager.GetString("LoginMultiplesClaves", resourceCulture);
            }
        }
        
        public static string LoginNuevaClave {
            get {
                return ResourceManager.GetString("LoginNuevaClave", resourceCulture);
            }
        }
        
        public static string LoginNuevaClave2 {
            get {
                return ResourceManager.GetString("LoginNuevaClave2", resourceCulture);
            }
        }
        
        public static string LoginReEstablecerClave {
            get {
                return ResourceManager.GetString("LoginReEstablecerClave", resourceCulture);
            }
        }
        
        public static string LoginUsuaDebeCambiarClave {
            get {
                return ResourceManager.GetString("LoginUsuaDebeCambiarClave", resourceCulture);
            }
        }
        
        public static string LoginUsuaNoAutenticado {
            get {
                return ResourceManager.GetString("LoginUsuaNoAutenticado", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbBold {
            get {
                return ResourceManager.GetString("micrtf1_tbbBold", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbBullets {
            get {
                return ResourceManager.GetString("micrtf1_tbbBullets", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbCenter {
            get {
                return ResourceManager.GetString("micrtf1_tbbCenter", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbColor {
            get {
                return ResourceManager.GetString("micrtf1_tbbColor", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbCopy {
            get {
                return ResourceManager.GetString("micrtf1_tbbCopy", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbCut {
            get {
                return ResourceManager.GetString("micrtf1_tbbCut", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbDecreaseIndent {
            get {
                return ResourceManager.GetString("micrtf1_tbbDecreaseIndent", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbFont {
            get {
                return ResourceManager.GetString("micrtf1_tbbFont", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbFontColor {
            get {
                return ResourceManager.GetString("micrtf1_tbbFontColor", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbFontSize {
            get {
                return ResourceManager.GetString("micrtf1_tbbFontSize", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbGrowFont {
            get {
                return ResourceManager.GetString("micrtf1_tbbGrowFont", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbIncreaseIndent {
            get {
                return ResourceManager.GetString("micrtf1_tbbIncreaseIndent", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbItalic {
            get {
                return ResourceManager.GetString("micrtf1_tbbItalic", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbJustify {
            get {
                return ResourceManager.GetString("micrtf1_tbbJustify", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbLeft {
            get {
                return ResourceManager.GetString("micrtf1_tbbLeft", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbNumbering {
            get {
                return ResourceManager.GetString("micrtf1_tbbNumbering", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbOpen {
            get {
                return ResourceManager.GetString("micrtf1_tbbOpen", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbPaste {
            get {
                return ResourceManager.GetString("micrtf1_tbbPaste", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbRedo {
            get {
                return ResourceManager.GetString("micrtf1_tbbRedo", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbRight {
            get {
                return ResourceManager.GetString("micrtf1_tbbRight", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbSave {
            get {
                return ResourceManager.GetString("micrtf1_tbbSave", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbShrinkFont {
            get {
                return ResourceManager.GetString("micrtf1_tbbShrinkFont", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbStamp {
            get {
                return ResourceManager.GetString("micrtf1_tbbStamp", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbStrikeout {
            get {
                return ResourceManager.GetString("micrtf1_tbbStrikeout", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbUnderline {
            get {
                return ResourceManager.GetString("micrtf1_tbbUnderline", resourceCulture);
            }
        }
        
        public static string micrtf1_tbbUndo {
            get {
                return ResourceManager.GetString("micrtf1_tbbUndo", resourceCulture);
            }
        }
        
        public static string micrtfEx_StampEditedBy {
            get {
                return ResourceManager.GetString("micrtfEx_StampEditedBy", resourceCulture);
            }
        }
        
        public static string NoSePuedeAbrirArchivoAyuda {
            get {
                return ResourceManager.GetString("NoSePuedeAbrirArchivoAyuda", resourceCulture);
            }
        }
        
        public static string Rpt_Emisor {
            get {
                return ResourceManager.GetString("Rpt_Emisor", resourceCulture);
            }
        }
        
        public static string Rpt_FileLoadException {
            get {
                return ResourceManager.GetString("Rpt_FileLoadException", resourceCulture);
            }
        }
        
        public static string Rpt_FooterFechaEmision {
            get {
                return ResourceManager.GetString("Rpt_FooterFechaEmision", resourceCulture);
            }
        }
        
        public static string Rpt_InformeSpac {
            get {
                return ResourceManager.GetString("Rpt_InformeSpac", resourceCulture);
            }
        }
        
        public static string Rpt_NoSePuedeAbrirPDF {
            get {
                return ResourceManager.GetString("Rpt_NoSePuedeAbrirPDF", resourceCulture);
            }
        }
        
        public static string Rpt_Pagina {
            get {
                return ResourceManager.GetString("Rpt_Pagina", resourceCulture);
            }
        }
        
        public static string SelCodYDescripcion {
            get {
                return ResourceManager.GetString("SelCodYDescripcion", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string UiBr_0NoPuedeSerMayorQue1 {
            get {
                return ResourceManager.GetString("UiBr_0NoPuedeSerMayorQue1", resourceCulture);
            }
        }
        
        public static string UiBr_Activa {
            get {
                return ResourceManager.GetString("UiBr_Activa", resourceCulture);
            }
        }
        
        public static string UiBr_Actualizar {
            get {
                return ResourceManager.GetString("UiBr_Actualizar", resourceCulture);
            }
        }
        
        public static string UiBr_AdjExtensionMail {
            get {
                return ResourceManager.GetString("UiBr_AdjExtensionMail", resourceCulture);
            }
        }
        
        public static string UiBr_Adjuntar {
            get {
                return ResourceManager.GetString("UiBr_Adjuntar", resourceCulture);
            }
        }
        
        public static string UiBr_Adjunto {
            get {
                return ResourceManager.GetString("UiBr_Adjunto", resourceCulture);
            }
        }
        
        public static string UiBr_AdjuntoMayorA5M {
            get {
                return ResourceManager.GetString("UiBr_AdjuntoMayorA5M", resourceCulture);
            }
        }
        
        public static string UiBr_AdjuntoReemplazar {
            get {
                return ResourceManager.GetString("UiBr_AdjuntoReemplazar", resourceCulture);
            }
        }
        
        public static string UiBr_Adjuntos {
            get {
                return ResourceManager.GetString("UiBr_Adjuntos", resourceCulture);
            }
        }
        
        public static string UiBr_Advertencia {
            get {
                return ResourceManager.GetString("UiBr_Advertencia", resourceCulture);
            }
        }
        
        public static string UiBr_AgregarElementoAColeccion {
            get {
                return ResourceManager.GetString("UiBr_AgregarElementoAColeccion", resourceCulture);
            }
        }
        
        public static string UiBr_Alcance {
            get {
                return ResourceManager.GetString("UiBr_Alcance", resourceCulture);
            }
        }
        
        public static string UiBr_AlcanceGlobal {
            get {
                return ResourceManager.GetString("UiBr_AlcanceGlobal", resourceCulture);
            }
        }
        
        public static string UiBr_Alto {
            get {
                return ResourceManager.GetString("UiBr_Alto", resourceCulture);
            }
        }
        
        public static string UiBr_Ancho {
            get {
                return ResourceManager.GetString("UiBr_Ancho", resourceCulture);
            }
        }
        
        public static string UiBr_Anio {
            get {
                return ResourceManager.GetString("UiBr_Anio", resourceCulture);
            }
        }
        
        public static string UiBr_Aprobador {
            get {
                return ResourceManager.GetString("UiBr_Aprobador", resourceCulture);
            }
        }
        
        public static string UiBr_ArchivoAdjunto {
            get {
                return ResourceManager.GetString("UiBr_ArchivoAdjunto", resourceCulture);
            }
        }
        
        public static string UiBr_ArchivoExistenteReemplazar {
            get {
                return ResourceManager.GetString("UiBr_ArchivoExistenteReemplazar", resourceCulture);
            }
        }
        
        public static string UiBr_ArchivoNoPuedeAbrirse {
            get {
                return ResourceManager.GetString("UiBr_ArchivoNoPuedeAbrirse", resourceCulture);
            }
        }
        
        public static string UiBr_AutoNumber {
            get {
                return ResourceManager.GetString("UiBr_AutoNumber", resourceCulture);
            }
        }
        
        public static string UiBr_Autor {
            get {
                return ResourceManager.GetString("UiBr_Autor", resourceCulture);
            }
        }
        
        public static string UiBr_Avance0_3 {
            get {
                return ResourceManager.GetString("UiBr_Avance0_3", resourceCulture);
            }
        }
        
        public static string UiBr_Avance1_3 {
            get {
                return ResourceManager.GetString("UiBr_Avance1_3", resourceCulture);
            }
        }
        
        public static string UiBr_Avance2_3 {
            get {
                return ResourceManager.GetString("UiBr_Avance2_3", resourceCulture);
            }
        }
        
        public static string UiBr_Avance3_3 {
            get {
                return ResourceManager.GetString("UiBr_Avance3_3", resourceCulture);
            }
        }
        
        public static string UiBr_Avanzado {
            get {
                return ResourceManager.GetString("UiBr_Avanzado", resourceCulture);
            }
        }
        
        public static string UiBr_Bitacora {
            get {
                return ResourceManager.GetString("UiBr_Bitacora", resourceCulture);
            }
        }
        
        public static string UiBr_BitacoraAbreviado {
            get {
                return ResourceManager.GetString("UiBr_BitacoraAbreviado", resourceCulture);
            }
        }
        
        public static string UiBr_Buscar {
            get {
                return ResourceManager.GetString("UiBr_Buscar", resourceCulture);
            }
        }
        
        public static string UiBr_Cancel {
            get {
                return ResourceManager.GetString("UiBr_Cancel", resourceCulture);
            }
        }
        
        public static string UiBr_Cancelar {
            get {
                return ResourceManager.GetString("UiBr_Cancelar", resourceCulture);
            }
        }
        
        public static string UiBr_Cantidad {
            get {
                return ResourceManager.GetString("UiBr_Cantidad", resourceCulture);
            }
        }
        
        public static string UiBr_CantidadAprobada {
            get {
                return ResourceManager.GetString("UiBr_CantidadAprobada", resourceCulture);
            }
        }
        
        public static string UiBr_CantidadAprobada_0_1 {
            get {
                return ResourceManager.GetString("UiBr_CantidadAprobada_0_1", resourceCulture);
            }
        }
        
        public static string UiBr_CantidadRechazada {
            get {
                return ResourceManager.GetString("UiBr_CantidadRechazada", resourceCulture);
            }
        }
        
        public static string UiBr_CantidadRechazada_0_1 {
            get {
                return ResourceManager.GetString("UiBr_CantidadRechazada_0_1", resourceCulture);
            }
        }
        
        public static string UiBr_Caracteristica {
            get {
                return ResourceManager.GetString("UiBr_Caracteristica", resourceCulture);
            }
        }
        
        public static string UiBr_Clave {
            get {
                return ResourceManager.GetString("UiBr_Clave", resourceCulture);
            }
        }
        
        public static string UiBr_Cliente {
            get {
                return ResourceManager.GetString("UiBr_Cliente", resourceCulture);
            }
        }
        
        public static string UiBr_Clonar {
            get {
                return ResourceManager.GetString("UiBr_Clonar", resourceCulture);
            }
        }
        
        public static string UiBr_Cnn {
            get {
                return ResourceManager.GetString("UiBr_Cnn", resourceCulture);
            }
        }
        
        public static string UiBr_Codigo {
            get {
                return ResourceManager.GetString("UiBr_Codigo", resourceCulture);
            }
        }
        
        public static string UiBr_ComenzandoProceso {
            get {
                return ResourceManager.GetString("UiBr_ComenzandoProceso", resourceCulture);
            }
        }
        
        public static string UiBr_Completo {
            get {
                return ResourceManager.GetString("UiBr_Completo", resourceCulture);
            }
        }
        
        public static string UiBr_con {
            get {
                return ResourceManager.GetString("UiBr_con", resourceCulture);
            }
        }
        
        public static string UiBr_Configuracion {
            get {
                return ResourceManager.GetString("UiBr_Configuracion", resourceCulture);
            }
        }
        
        public static string UiBr_ConfirmaFinalizarProcesoWeb {
            get {
                return ResourceManager.GetString("UiBr_ConfirmaFinalizarProcesoWeb", resourceCulture);
            }
        }
        
        public static string UiBr_Confirmar {
            get {
                return ResourceManager.GetString("UiBr_Confirmar", resourceCulture);
            }
        }
        
        public static string UiBr_Contiene {
            get {
                return ResourceManager.GetString("UiBr_Contiene", resourceCulture);
            }
        }
        
        public static string UiBr_CreacionFecha {
            get {
                return ResourceManager.GetString("UiBr_CreacionFecha", resourceCulture);
            }
        }
        
        public static string UiBr_Cuando {
            get {
                return ResourceManager.GetString("UiBr_Cuando", resourceCulture);
            }
        }
        
        public static string UiBr_Cumple {
            get {
                return ResourceManager.GetString("UiBr_Cumple", resourceCulture);
            }
        }
        
        public static string UiBr_Custom {
            get {
                return ResourceManager.GetString("UiBr_Custom", resourceCulture);
            }
        }
        
        public static string UiBr_Dato_0_NoPuedeConvertirseANumero {
            get {
                return ResourceManager.GetString("UiBr_Dato_0_NoPuedeConvertirseANumero", resourceCulture);
            }
        }
        
        public static string UiBr_DatoNoPuedeConvertirseAFecha {
            get {
                return ResourceManager.GetString("UiBr_DatoNoPuedeConvertirseAFecha", resourceCulture);
            }
        }
        
        public static string UiBr_Datos {
            get {
                return ResourceManager.GetString("UiBr_Datos", resourceCulture);
            }
        }
        
        public static string UiBr_DebeSeleccionarOpcion {
            get {
                return ResourceManager.GetString("UiBr_DebeSeleccionarOpcion", resourceCulture);
            }
        }
        
        public static string UiBr_DefaultColors {
            get {
                return ResourceManager.GetString("UiBr_DefaultColors", resourceCulture);
            }
        }
        
        public static string UiBr_Descripcion {
            get {
                return ResourceManager.GetString("UiBr_Descripcion", resourceCulture);
            }
        }
        
        public static string UiBr_DescripcionDosPtosYValor {
            get {
                return ResourceManager.GetString("UiBr_DescripcionDosPtosYValor", resourceCulture);
            }
        }
        
        public static string UiBr_Desde {
            get {
                return ResourceManager.GetString("UiBr_Desde", resourceCulture);
            }
        }
        
        public static string UiBr_DeseaContinuar {
            get {
                return ResourceManager.GetString("UiBr_DeseaContinuar", resourceCulture);
            }
        }
        
        public static string UiBr_DeSeleccionarTodosLosElementos {
            get {
                return ResourceManager.GetString("UiBr_DeSeleccionarTodosLosElementos", resourceCulture);
            }
        }
        
        public static string UiBr_DestinatariosYValor {
            get {
                return ResourceManager.GetString("UiBr_DestinatariosYValor", resourceCulture);
            }
        }
        
        public static string UiBr_Destino {
            get {
                return ResourceManager.GetString("UiBr_Destino", resourceCulture);
            }
        }
        
        public static string UiBr_Detalles {
            get {
                return ResourceManager.GetString("UiBr_Detalles", resourceCulture);
            }
        }
        
        public static string UiBr_Dia {
            get {
                return ResourceManager.GetString("UiBr_Dia", resourceCulture);
            }
        }
        
        public static string UiBr_DiaODias {
            get {
                return ResourceManager.GetString("UiBr_DiaODias", resourceCulture);
            }
        }
        
        public static string UiBr_Dias {
            get {
                return ResourceManager.GetString("UiBr_Dias", resourceCulture);
            }
        }
        
        public static string UiBr_Documentacion {
            get {
                return ResourceManager.GetString("UiBr_Documentacion", resourceCulture);
            }
        }
        
        public static string UiBr_Down {
            get {
                return ResourceManager.GetString("UiBr_Down", resourceCulture);
            }
        }
        
        public static string UiBr_dtuCrea {
            get {
                return ResourceManager.GetString("UiBr_dtuCrea", resourceCulture);
            }
        }
        
        public static string UiBr_EditarElementoDeColeccion {
            get {
                return ResourceManager.GetString("UiBr_EditarElementoDeColeccion", resourceCulture);
            }
        }
        
        public static string UiBr_Ejes {
            get {
                return ResourceManager.GetString("UiBr_Ejes", resourceCulture);
            }
        }
        
        public static string UiBr_Eliminar_0_ {
            get {
                return ResourceManager.GetString("UiBr_Eliminar_0_", resourceCulture);
            }
        }
        
        public static string UiBr_EliminarElementoSeleccionado {
            get {
                return ResourceManager.GetString("UiBr_EliminarElementoSeleccionado", resourceCulture);
            }
        }
        
        public static string UiBr_EliminarElementosSeleccionado {
            get {
                return ResourceManager.GetString("UiBr_EliminarElementosSeleccionado", resourceCulture);
            }
        }
        
        public static string UiBr_EliminarObjeto {
            get {
                return ResourceManager.GetString("UiBr_EliminarObjeto", resourceCulture);
            }
        }
        
        public static string UiBr_EMailAsuntoEnviado {
            get {
                return ResourceManager.GetString("UiBr_EMailAsuntoEnviado", resourceCulture);
            }
        }
        
        public static string UiBr_EmisionCancelada {
            get {
                return ResourceManager.GetString("UiBr_EmisionCancelada", resourceCulture);
            }
        }
        
        public static string UiBr_EntidadNoIngresada {
            get {
                return ResourceManager.GetString("UiBr_EntidadNoIngresada", resourceCulture);
            }
        }
        
        public static string UiBr_ErrorRefCruzada {
            get {
                return ResourceManager.GetString("UiBr_ErrorRefCruzada", resourceCulture);
            }
        }
        
        public static string UiBr_Especificacion {
            get {
                return ResourceManager.GetString("UiBr_Especificacion", resourceCulture);
            }
        }
        
        public static string UiBr_Estado {
            get {
                return ResourceManager.GetString("UiBr_Estado", resourceCulture);
            }
        }
        
        public static string UiBr_Estandar {
            get {
                return ResourceManager.GetString("UiBr_Estandar", resourceCulture);
            }
        }
        
        public static string UiBr_Estetica {
            get {
                return ResourceManager.GetString("UiBr_Estetica", resourceCulture);
            }
        }
        
        public static string UiBr_ExtensionArchivoAdjunto {
            get {
                return ResourceManager.GetString("UiBr_ExtensionArchivoAdjunto", resourceCulture);
            }
        }
        
        public static string UiBr_Familias {
            get {
                return ResourceManager.GetString("UiBr_Familias", resourceCulture);
            }
        }
        
        public static string UiBr_Fecha {
            get {
                return ResourceManager.GetString("UiBr_Fecha", resourceCulture);
            }
        }
        
        public static string UiBr_FechaDesde {
            get {
                return ResourceManager.GetString("UiBr_FechaDesde", resourceCulture);
            }
        }
        
        public static string UiBr_FechaDesdeHasta {
            get {
                return ResourceManager.GetString("UiBr_FechaDesdeHasta", resourceCulture);
            }
        }
        
        public static string UiBr_FechaHasta {
            get {
                return ResourceManager.GetString("UiBr_FechaHasta", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroAnioPasado {
            get {
                return ResourceManager.GetString("UiBr_FiltroAnioPasado", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroAyer {
            get {
                return ResourceManager.GetString("UiBr_FiltroAyer", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroDeDatos {
            get {
                return ResourceManager.GetString("UiBr_FiltroDeDatos", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroEstaSemana {
            get {
                return ResourceManager.GetString("UiBr_FiltroEstaSemana", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroEsteAnio {
            get {
                return ResourceManager.GetString("UiBr_FiltroEsteAnio", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroEsteMes {
            get {
                return ResourceManager.GetString("UiBr_FiltroEsteMes", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroHoy {
            get {
                return ResourceManager.GetString("UiBr_FiltroHoy", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroManual {
            get {
                return ResourceManager.GetString("UiBr_FiltroManual", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroMesPasado {
            get {
                return ResourceManager.GetString("UiBr_FiltroMesPasado", resourceCulture);
            }
        }
        
        public static string UiBr_FiltrosAdicionales {
            get {
                return ResourceManager.GetString("UiBr_FiltrosAdicionales", resourceCulture);
            }
        }
        
        public static string UiBr_FiltrosBasicos {
            get {
                return ResourceManager.GetString("UiBr_FiltrosBasicos", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroSemanaPasada {
            get {
                return ResourceManager.GetString("UiBr_FiltroSemanaPasada", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroUlt12Hrs {
            get {
                return ResourceManager.GetString("UiBr_FiltroUlt12Hrs", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroUlt24Hrs {
            get {
                return ResourceManager.GetString("UiBr_FiltroUlt24Hrs", resourceCulture);
            }
        }
        
        public static string UiBr_FiltroUlt8Hrs {
            get {
                return ResourceManager.GetString("UiBr_FiltroUlt8Hrs", resourceCulture);
            }
        }
        
        public static string UiBr_Finalizar {
            get {
                return ResourceManager.GetString("UiBr_Finalizar", resourceCulture);
            }
        }
        
        public static string UiBr_FinalizarYEnviar {
            get {
                return ResourceManager.GetString("UiBr_FinalizarYEnviar", resourceCulture);
            }
        }
        
        public static string UiBr_FlujoNro {
            get {
                return ResourceManager.GetString("UiBr_FlujoNro", resourceCulture);
            }
        }
        
        public static string UiBr_General {
            get {
                return ResourceManager.GetString("UiBr_General", resourceCulture);
            }
        }
        
        public static string UiBr_GrabarParcial {
            get {
                return ResourceManager.GetString("UiBr_GrabarParcial", resourceCulture);
            }
        }
        
        public static string UiBr_Grafico {
            get {
                return ResourceManager.GetString("UiBr_Grafico", resourceCulture);
            }
        }
        
        public static string UiBr_GrupoDeUsuarios {
            get {
                return ResourceManager.GetString("UiBr_GrupoDeUsuarios", resourceCulture);
            }
        }
        
        public static string UiBr_Grupos {
            get {
                return ResourceManager.GetString("UiBr_Grupos", resourceCulture);
            }
        }
        
        public static string UiBr_Guardar {
            get {
                return ResourceManager.GetString("UiBr_Guardar", resourceCulture);
            }
        }
        
        public static string UiBr_GUIDArchivoAdjunto {
            get {
                return ResourceManager.GetString("UiBr_GUIDArchivoAdjunto", resourceCulture);
            }
        }
        
        public static string UiBr_HarmoniousColors {
            get {
                return ResourceManager.GetString("UiBr_HarmoniousColors", resourceCulture);
            }
        }
        
        public static string UiBr_Hasta {
            get {
                return ResourceManager.GetString("UiBr_Hasta", resourceCulture);
            }
        }
        
        public static string UiBr_Help {
            get {
                return ResourceManager.GetString("UiBr_Help", resourceCulture);
            }
        }
        
        public static string UiBr_Hora {
            get {
                return ResourceManager.GetString("UiBr_Hora", resourceCulture);
            }
        }
        
        public static string UiBr_Hora0024 {
            get {
                return ResourceManager.GetString("UiBr_Hora0024", resourceCulture);
            }
        }
        
        public static string UiBr_Horas {
            get {
                return ResourceManager.GetString("UiBr_Horas", resourceCulture);
            }
        }
        
        public static string UiBr_HoraUHoras {
            get {
                return ResourceManager.GetString("UiBr_HoraUHoras", resourceCulture);
            }
        }
        
        public static string UiBr_IdArchivoAdjunto {
            get {
                return ResourceManager.GetString("UiBr_IdArchivoAdjunto", resourceCulture);
            }
        }
        
        public static string UiBr_Imagen {
            get {
                return ResourceManager.GetString("UiBr_Imagen", resourceCulture);
            }
        }
        
        public static string UiBr_ImportarInfo {
            get {
                return ResourceManager.GetString("UiBr_ImportarInfo", resourceCulture);
            }
        }
        
        public static string UiBr_IncorporarEnEMail {
            get {
                return ResourceManager.GetString("UiBr_IncorporarEnEMail", resourceCulture);
            }
        }
        
        public static string UiBr_InfoAdicional {
            get {
                return ResourceManager.GetString("UiBr_InfoAdicional", resourceCulture);
            }
        }
        
        public static string UiBr_InfoBasica {
            get {
                return ResourceManager.GetString("UiBr_InfoBasica", resourceCulture);
            }
        }
        
        public static string UiBr_InformacionAlmacenada {
            get {
                return ResourceManager.GetString("UiBr_InformacionAlmacenada", resourceCulture);
            }
        }
        
        public static string UiBr_IngreseValorCorrecto {
            get {
                return ResourceManager.GetString("UiBr_IngreseValorCorrecto", resourceCulture);
            }
        }
        
        public static string UiBr_Items {
            get {
                return ResourceManager.GetString("UiBr_Items", resourceCulture);
            }
        }
        
        public static string UiBr_Lenguaje {
            get {
                return ResourceManager.GetString("UiBr_Lenguaje", resourceCulture);
            }
        }
        
        public static string UiBr_LimpiarLaPantalla {
            get {
                return ResourceManager.GetString("UiBr_LimpiarLaPantalla", resourceCulture);
            }
        }
        
        public static string UiBr_Logo {
            get {
                return ResourceManager.GetString("UiBr_Logo", resourceCulture);
            }
        }
        
        public static string UiBr_MaxPorcentajeRechazo {
            get {
                return ResourceManager.GetString("UiBr_MaxPorcentajeRechazo", resourceCulture);
            }
        }
        
        public static string UiBr_Mediana {
            get {
                return ResourceManager.GetString("UiBr_Mediana", resourceCulture);
            }
        }
        
        public static string UiBr_Mediciones {
            get {
                return ResourceManager.GetString("UiBr_Mediciones", resourceCulture);
            }
        }
        
        public static string UiBr_Mes {
            get {
                return ResourceManager.GetString("UiBr_Mes", resourceCulture);
            }
        }
        
        public static string UiBr_meses {
            get {
                return ResourceManager.GetString("UiBr_meses", resourceCulture);
            }
        }
        
        public static string UiBr_Minuto {
            get {
                return ResourceManager.GetString("UiBr_Minuto", resourceCulture);
            }
        }
        
        public static string UiBr_Minutos {
            get {
                return ResourceManager.GetString("UiBr_Minutos", resourceCulture);
            }
        }
        
        public static string UiBr_ModificadoPor {
            get {
                return ResourceManager.GetString("UiBr_ModificadoPor", resourceCulture);
            }
        }
        
        public static string UiBr_Modificar_0_ {
            get {
                return ResourceManager.GetString("UiBr_Modificar_0_", resourceCulture);
            }
        }
        
        public static string UiBr_no {
            get {
                return ResourceManager.GetString("UiBr_no", resourceCulture);
            }
        }
        
        public static string UiBr_NoAsignado {
            get {
                return ResourceManager.GetString("UiBr_NoAsignado", resourceCulture);
            }
        }
        
        public static string UiBr_NoOk {
            get {
                return ResourceManager.GetString("UiBr_NoOk", resourceCulture);
            }
        }
        
        public static string UiBr_NoPuedeBorrarseArchivoX {
            get {
                return ResourceManager.GetString("UiBr_NoPuedeBorrarseArchivoX", resourceCulture);
            }
        }
        
        public static string UiBr_NoSePudoAutenticar {
            get {
                return ResourceManager.GetString("UiBr_NoSePudoAutenticar", resourceCulture);
            }
        }
        
        public static string UiBr_NroPrimeraFilaAProcesar {
            get {
                return ResourceManager.GetString("UiBr_NroPrimeraFilaAProcesar", resourceCulture);
            }
        }
        
        public static string UiBr_Nuevo {
            get {
                return ResourceManager.GetString("UiBr_Nuevo", resourceCulture);
            }
        }
        
        public static string UiBr_o_separador {
            get {
                return ResourceManager.GetString("UiBr_o_separador", resourceCulture);
            }
        }
        
        public static string UiBr_ObjetoNoHallado {
            get {
                return ResourceManager.GetString("UiBr_ObjetoNoHallado", resourceCulture);
            }
        }
        
        public static string UiBr_ObjetoNoModificable {
            get {
                return ResourceManager.GetString("UiBr_ObjetoNoModificable", resourceCulture);
            }
        }
        
        public static string UiBr_Obs {
            get {
                return ResourceManager.GetString("UiBr_Obs", resourceCulture);
            }
        }
        
        public static string UiBr_Ok {
            get {
                return ResourceManager.GetString("UiBr_Ok", resourceCulture);
            }
        }
        
        public static string UiBr_OrdenadoPor {
            get {
                return ResourceManager.GetString("UiBr_OrdenadoPor", resourceCulture);
            }
        }
        
        public static string UiBr_OrdenAlfaAsc {
            get {
                return ResourceManager.GetString("UiBr_OrdenAlfaAsc", resourceCulture);
            }
        }
        
        public static string UiBr_OrdenAlfaDesc {
            get {
                return ResourceManager.GetString("UiBr_OrdenAlfaDesc", resourceCulture);
            }
        }
        
        public static string UiBr_OrdenOriginal {
            get {
                return ResourceManager.GetString("UiBr_OrdenOriginal", resourceCulture);
            }
        }
        
        public static string UiBr_Origen {
            get {
                return ResourceManager.GetString("UiBr_Origen", resourceCulture);
            }
        }
        
        public static string UiBr_OtherColors {
            get {
                return ResourceManager.GetString("UiBr_OtherColors", resourceCulture);
            }
        }
        
        public static string UiBr_PageSizeLetter {
            get {
                return ResourceManager.GetString("UiBr_PageSizeLetter", resourceCulture);
            }
        }
        
        public static string UiBr_Pagina {
            get {
                return ResourceManager.GetString("UiBr_Pagina", resourceCulture);
            }
        }
        
        public static string UiBr_Pagina1 {
            get {
                return ResourceManager.GetString("UiBr_Pagina1", resourceCulture);
            }
        }
        
        public static string UiBr_Pagina2 {
            get {
                return ResourceManager.GetString("UiBr_Pagina2", resourceCulture);
            }
        }
        
        public static string UiBr_Pagina3 {
            get {
                return ResourceManager.GetString("UiBr_Pagina3", resourceCulture);
            }
        }
        
        public static string UiBr_PeriodoDeTiempo {
            get {
                return ResourceManager.GetString("UiBr_PeriodoDeTiempo", resourceCulture);
            }
        }
        
        public static string UiBr_PlantaProductiva {
            get {
                return ResourceManager.GetString("UiBr_PlantaProductiva", resourceCulture);
            }
        }
        
        public static string UiBr_Previo {
            get {
                return ResourceManager.GetString("UiBr_Previo", resourceCulture);
            }
        }
        
        public static string UiBr_Printer {
            get {
                return ResourceManager.GetString("UiBr_Printer", resourceCulture);
            }
        }
        
        public static string UiBr_ProcesandoAlgo {
            get {
                return ResourceManager.GetString("UiBr_ProcesandoAlgo", resourceCulture);
            }
        }
        
        public static string UiBr_ProcesandoPorFavorEspera {
            get {
                return ResourceManager.GetString("UiBr_ProcesandoPorFavorEspera", resourceCulture);
            }
        }
        
        public static string UiBr_ProcesoCancelado {
            get {
                return ResourceManager.GetString("UiBr_ProcesoCancelado", resourceCulture);
            }
        }
        
        public static string UiBr_ProcesoFinalizado {
            get {
                return ResourceManager.GetString("UiBr_ProcesoFinalizado", resourceCulture);
            }
        }
        
        public static string UiBr_ProcesoRealizado {
            get {
                return ResourceManager.GetString("UiBr_ProcesoRealizado", resourceCulture);
            }
        }
        
        public static string UiBr_Promedio {
            get {
                return ResourceManager.GetString("UiBr_Promedio", resourceCulture);
            }
        }
        
        public static string UiBr_Proximo {
            get {
                return ResourceManager.GetString("UiBr_Proximo", resourceCulture);
            }
        }
        
        public static string UiBr_Pwd {
            get {
                return ResourceManager.GetString("UiBr_Pwd", resourceCulture);
            }
        }
        
        public static string UiBr_QuePaso {
            get {
                return ResourceManager.GetString("UiBr_QuePaso", resourceCulture);
            }
        }
        
        public static string UiBr_Quien {
            get {
                return ResourceManager.GetString("UiBr_Quien", resourceCulture);
            }
        }
        
        public static string UiBr_RangoDeFechas {
            get {
                return ResourceManager.GetString("UiBr_RangoDeFechas", resourceCulture);
            }
        }
        
        public static string UiBr_RangoDias {
            get {
                return ResourceManager.GetString("UiBr_RangoDias", resourceCulture);
            }
        }
        
        public static string UiBr_Razon {
            get {
                return ResourceManager.GetString("UiBr_Razon", resourceCulture);
            }
        }
        
        public static string UiBr_Reciente {
            get {
                return ResourceManager.GetString("UiBr_Reciente", resourceCulture);
            }
        }
        
        public static string UiBr_RefrescarInformacion {
            get {
                return ResourceManager.GetString("UiBr_RefrescarInformacion", resourceCulture);
            }
        }
        
        public static string UiBr_Reporte {
            get {
                return ResourceManager.GetString("UiBr_Reporte", resourceCulture);
            }
        }
        
        public static string UiBr_Responsable {
            get {
                return ResourceManager.GetString("UiBr_Responsable", resourceCulture);
            }
        }
        
        public static string UiBr_ResultadoDelProcesamiento {
            get {
                return ResourceManager.GetString("UiBr_ResultadoDelProcesamiento", resourceCulture);
            }
        }
        
        public static string UiBr_Resultados {
            get {
                return ResourceManager.GetString("UiBr_Resultados", resourceCulture);
            }
        }
        
        public static string UiBr_RevisionYNro {
            get {
                return ResourceManager.GetString("UiBr_RevisionYNro", resourceCulture);
            }
        }
        
        public static string UiBr_Revisores {
            get {
                return ResourceManager.GetString("UiBr_Revisores", resourceCulture);
            }
        }
        
        public static string UiBr_SalidaInfo {
            get {
                return ResourceManager.GetString("UiBr_SalidaInfo", resourceCulture);
            }
        }
        
        public static string UiBr_Salir {
            get {
                return ResourceManager.GetString("UiBr_Salir", resourceCulture);
            }
        }
        
        public static string UiBr_SeDebeIngresarUnValor {
            get {
                return ResourceManager.GetString("UiBr_SeDebeIngresarUnValor", resourceCulture);
            }
        }
        
        public static string UiBr_SeDebeSeleccionarUnFiltro {
            get {
                return ResourceManager.GetString("UiBr_SeDebeSeleccionarUnFiltro", resourceCulture);
            }
        }
        
        public static string UiBr_Seguridad {
            get {
                return ResourceManager.GetString("UiBr_Seguridad", resourceCulture);
            }
        }
        
        public static string UiBr_Sel {
            get {
                return ResourceManager.GetString("UiBr_Sel", resourceCulture);
            }
        }
        
        public static string UiBr_SeleccionarTodosLosElementos {
            get {
                return ResourceManager.GetString("UiBr_SeleccionarTodosLosElementos", resourceCulture);
            }
        }
        
        public static string UiBr_SeleccioneLaAccionARealizar {
            get {
                return ResourceManager.GetString("UiBr_SeleccioneLaAccionARealizar", resourceCulture);
            }
        }
        
        public static string UiBr_SeleccioneReporteAEmitir {
            get {
                return ResourceManager.GetString("UiBr_SeleccioneReporteAEmitir", resourceCulture);
            }
        }
        
        public static string UiBr_SeleccioneUnaOpcion {
            get {
                return ResourceManager.GetString("UiBr_SeleccioneUnaOpcion", resourceCulture);
            }
        }
        
        public static string UiBr_SeleccionMultiple {
            get {
                return ResourceManager.GetString("UiBr_SeleccionMultiple", resourceCulture);
            }
        }
        
        public static string UiBr_SelLogo {
            get {
                return ResourceManager.GetString("UiBr_SelLogo", resourceCulture);
            }
        }
        
        public static string UiBr_si {
            get {
                return ResourceManager.GetString("UiBr_si", resourceCulture);
            }
        }
        
        public static string UiBr_SinValorAsignado {
            get {
                return ResourceManager.GetString("UiBr_SinValorAsignado", resourceCulture);
            }
        }
        
        public static string UiBr_Submit {
            get {
                return ResourceManager.GetString("UiBr_Submit", resourceCulture);
            }
        }
        
        public static string UiBr_TextoAMostrar {
            get {
                return ResourceManager.GetString("UiBr_TextoAMostrar", resourceCulture);
            }
        }
        
        public static string UiBr_Tipo {
            get {
                return ResourceManager.GetString("UiBr_Tipo", resourceCulture);
            }
        }
        
        public static string UiBr_Titulo {
            get {
                return ResourceManager.GetString("UiBr_Titulo", resourceCulture);
            }
        }
        
        public static string UiBr_TodaLaBase {
            get {
                return ResourceManager.GetString("UiBr_TodaLaBase", resourceCulture);
            }
        }
        
        public static string UiBr_Todos {
            get {
                return ResourceManager.GetString("UiBr_Todos", resourceCulture);
            }
        }
        
        public static string UiBr_TodosLosCamposCValoresParaContinua {
            get {
                return ResourceManager.GetString("UiBr_TodosLosCamposCValoresParaContinua", resourceCulture);
            }
        }
        
        public static string UiBr_Turno {
            get {
                return ResourceManager.GetString("UiBr_Turno", resourceCulture);
            }
        }
        
        public static string UiBr_TurnoManana {
            get {
                return ResourceManager.GetString("UiBr_TurnoManana", resourceCulture);
            }
        }
        
        public static string UiBr_TurnoMananaAbrev {
            get {
                return ResourceManager.GetString("UiBr_TurnoMananaAbrev", resourceCulture);
            }
        }
        
        public static string UiBr_TurnoNoche {
            get {
                return ResourceManager.GetString("UiBr_TurnoNoche", resourceCulture);
            }
        }
        
        public static string UiBr_TurnoNocheAbrev {
            get {
                return ResourceManager.GetString("UiBr_TurnoNocheAbrev", resourceCulture);
            }
        }
        
        public static string UiBr_TurnoTarde {
            get {
                return ResourceManager.GetString("UiBr_TurnoTarde", resourceCulture);
            }
        }
        
        public static string UiBr_TurnoTardeAbrev {
            get {
                return ResourceManager.GetString("UiBr_TurnoTardeAbrev", resourceCulture);
            }
        }
        
        public static string UiBr_UdNoTienePermisosParaModifObj {
            get {
                return ResourceManager.GetString("UiBr_UdNoTienePermisosParaModifObj", resourceCulture);
            }
        }
        
        public static string UiBr_UltMFecha {
            get {
                return ResourceManager.GetString("UiBr_UltMFecha", resourceCulture);
            }
        }
        
        public static string UiBr_Up {
            get {
                return ResourceManager.GetString("UiBr_Up", resourceCulture);
            }
        }
        
        public static string UiBr_User {
            get {
                return ResourceManager.GetString("UiBr_User", resourceCulture);
            }
        }
        
        public static string UiBr_Usuario {
            get {
                return ResourceManager.GetString("UiBr_Usuario", resourceCulture);
            }
        }
        
        public static string UiBr_Utilizacion {
            get {
                return ResourceManager.GetString("UiBr_Utilizacion", resourceCulture);
            }
        }
        
        public static string UiBr_Valor {
            get {
                return ResourceManager.GetString("UiBr_Valor", resourceCulture);
            }
        }
        
        public static string UiBr_ValorMaximo {
            get {
                return ResourceManager.GetString("UiBr_ValorMaximo", resourceCulture);
            }
        }
        
        public static string UiBr_ValorMinimo {
            get {
                return ResourceManager.GetString("UiBr_ValorMinimo", resourceCulture);
            }
        }
        
        public static string UiBr_ValorPredeterminado {
            get {
                return ResourceManager.GetString("UiBr_ValorPredeterminado", resourceCulture);
            }
        }
        
        public static string UiBr_VerArchivoAdjunto {
            get {
                return ResourceManager.GetString("UiBr_VerArchivoAdjunto", resourceCulture);
            }
        }
        
        public static string UiBr_Version {
            get {
                return ResourceManager.GetString("UiBr_Version", resourceCulture);
            }
        }
        
        public static string UiBr_xls_FechaEmision {
            get {
                return ResourceManager.GetString("UiBr_xls_FechaEmision", resourceCulture);
            }
        }
        
        public static string UiBr_xls_Filtros {
            get {
                return ResourceManager.GetString("UiBr_xls_Filtros", resourceCulture);
            }
        }
        
        public static string UiBr_xls_Nota {
            get {
                return ResourceManager.GetString("UiBr_xls_Nota", resourceCulture);
            }
        }
        
        public static string UiBr_xls_SolicitadoPor {
            get {
                return ResourceManager.GetString("UiBr_xls_SolicitadoPor", resourceCulture);
            }
        }
        
        public static string UiBr_Y {
            get {
                return ResourceManager.GetString("UiBr_Y", resourceCulture);
            }
        }
        
        public static string Versionable_Aprobara {
            get {
                return ResourceManager.GetString("Versionable_Aprobara", resourceCulture);
            }
        }
        
        public static string Versionable_AprobaraGrup {
            get {
                return ResourceManager.GetString("Versionable_AprobaraGrup", resourceCulture);
            }
        }
        
        public static string Versionable_Aprobo {
            get {
                return ResourceManager.GetString("Versionable_Aprobo", resourceCulture);
            }
        }
        
        public static string Versionable_Autor {
            get {
                return ResourceManager.GetString("Versionable_Autor", resourceCulture);
            }
        }
        
        public static string Versionable_NroNuevaVersionManual {
            get {
                return ResourceManager.GetString("Versionable_NroNuevaVersionManual", resourceCulture);
            }
        }
        
        public static string Versionable_NroVersion {
            get {
                return ResourceManager.GetString("Versionable_NroVersion", resourceCulture);
            }
        }
        
        public static string Versionable_NroVersionFutura {
            get {
                return ResourceManager.GetString("Versionable_NroVersionFutura", resourceCulture);
            }
        }
        
        public static string Versionable_NroVersionUno {
            get {
                return ResourceManager.GetString("Versionable_NroVersionUno", resourceCulture);
            }
        }
        
        public static string Versionable_Rechazo {
            get {
                return ResourceManager.GetString("Versionable_Rechazo", resourceCulture);
            }
        }
        
        public static string Versionable_SelVersionAVer {
            get {
                return ResourceManager.GetString("Versionable_SelVersionAVer", resourceCulture);
            }
        }
        
        public static string Versionable_strAlcancesPosibles {
            get {
                return ResourceManager.GetString("Versionable_strAlcancesPosibles", resourceCulture);
            }
        }
        
        public static string Versionable_strAprobar {
            get {
                return ResourceManager.GetString("Versionable_strAprobar", resourceCulture);
            }
        }
        
        public static string Versionable_strAprobarRevision {
            get {
                return ResourceManager.GetString("Versionable_strAprobarRevision", resourceCulture);
            }
        }
        
        public static string Versionable_strCancelarBorrador {
            get {
                return ResourceManager.GetString("Versionable_strCancelarBorrador", resourceCulture);
            }
        }
        
        public static string Versionable_strEnviarAApro {
            get {
                return ResourceManager.GetString("Versionable_strEnviarAApro", resourceCulture);
            }
        }
        
        public static string Versionable_strGenerarBorrador {
            get {
                return ResourceManager.GetString("Versionable_strGenerarBorrador", resourceCulture);
            }
        }
        
        public static string Versionable_strNuevaVersion {
            get {
                return ResourceManager.GetString("Versionable_strNuevaVersion", resourceCulture);
            }
        }
        
        public static string Versionable_strRechazar {
            get {
                return ResourceManager.GetString("Versionable_strRechazar", resourceCulture);
            }
        }
        
        public static string Versionable_strRechazarRevision {
            get {
                return ResourceManager.GetString("Versionable_strRechazarRevision", resourceCulture);
            }
        }
        
        public static string Versionable_strReEditar {
            get {
                return ResourceManager.GetString("Versionable_strReEditar", resourceCulture);
            }
        }
        
        public static string Versionable_VerOtrasVersiones {
            get {
                return ResourceManager.GetString("Versionable_VerOtrasVersiones", resourceCulture);
            }
        }
        
        public static string Versionable_VersionFutura {
            get {
                return ResourceManager.GetString("Versionable_VersionFutura", resourceCulture);
            }
        }
        
        public static string Versionable_VersionHistorica {
            get {
                return ResourceManager.GetString("Versionable_VersionHistorica", resourceCulture);
            }
        }
        
        public static string Versionable_VersionMantendraActual {
            get {
                return ResourceManager.GetString("Versionable_VersionMantendraActual", resourceCulture);
            }
        }
        
        public static string Versionable_VersionVigente {
            get {
                return ResourceManager.GetString("Versionable_VersionVigente", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
