namespace Selriro.MileVex.UiBrDc.Stat {
}
namespace Selriro.MileVex.UiBrDc.Stat {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StatResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StatResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selriro.MileVex.UiBrDc.Stat.StatResources", typeof(StatResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        public static string AplicarTransformacion {
            get {
                return ResourceManager.GetString("AplicarTransformacion", resourceCulture);
            }
        }
        
        public static string Curtosis {
            get {
                return ResourceManager.GetString("Curtosis", resourceCulture);
            }
        }
        
        public static string CV {
            get {
                return ResourceManager.GetString("CV", resourceCulture);
            }
        }
        
        public static string Datos {
            get {
                return ResourceManager.GetString("Datos", resourceCulture);
            }
        }
        
        public static string DescripcionEspeLIE {
            get {
                return ResourceManager.GetString("DescripcionEspeLIE", resourceCulture);
            }
        }
        
        public static string DescripcionEspeLIESinCrit {
            get {
                return ResourceManager.GetString("DescripcionEspeLIESinCrit", resourceCulture);
            }
        }
        
        public static string DescripcionEspeLSE {
            get {
                return ResourceManager.GetString("DescripcionEspeLSE", resourceCulture);
            }
        }
        
        public static string DescripcionEspeLSESinCrit {
            get {
                return ResourceManager.GetString("DescripcionEspeLSESinCrit", resourceCulture);
            }
        }
        
        public static string DescripcionEspeVN {
            get {
                return ResourceManager.GetString("DescripcionEspeVN", resourceCulture);
            }
        }
        
        public static string DSDim_Categorica {
            get {
                return ResourceManager.GetString("DSDim_Categorica", resourceCulture);
            }
        }
        
        public static string DSDim_Numerica {
            get {
                return ResourceManager.GetString("DSDim_Numerica", resourceCulture);
            }
        }
        
        public static string DSDim_Temporal {
            get {
                return ResourceManager.GetString("DSDim_Temporal", resourceCulture);
            }
        }
        
        public static string DSDim_Texto {
            get {
                return ResourceManager.GetString("DSDim_Texto", resourceCulture);
            }
        }
        
        public static string Espe {
            get {
                return ResourceManager.GetString("Espe", resourceCulture);
            }
        }
        
        public static string Espe_LIE {
            get {
                return ResourceManager.GetString("Espe_LIE", resourceCulture);
            }
        }
        
        public static string Espe_LSE {
            get {
                return ResourceManager.GetString("Espe_LSE", resourceCulture);
            }
        }
        
        public static string Espe_NroFdE {
            get {
                return ResourceManager.GetString("Espe_NroFdE", resourceCulture);
            }
        }
        
        public static string Espe_VN {
            get {
                return ResourceManager.GetString("Espe_VN", resourceCulture);
            }
        }
        
        public static string EspeCV_LIEMayorQueLSE {
            get {
                return ResourceManager.GetString("EspeCV_LIEMayorQueLSE", resourceCulture);
            }
        }
        
        public static string EspeCV_LIEMayorQueVN {
            get {
                return ResourceManager.GetString("EspeCV_LIEMayorQueVN", resourceCulture);
            }
        }
        
        public static string EspeCV_VNMayorQueLSE {
            get {
                return ResourceManager.GetString("EspeCV_VNMayorQueLSE", resourceCulture);
            }
        }
        
        public static string EspeDePrueba {
            get {
                return ResourceManager.GetString("EspeDePrueba", resourceCulture);
            }
        }
        
        public static string EstimadorPuntual {
            get {
                return ResourceManager.GetString("EstimadorPuntual", resourceCulture);
            }
        }
        
        public static string eTipoDistribucion_Desconocida {
            get {
                return ResourceManager.GetString("eTipoDistribucion_Desconocida", resourceCulture);
            }
        }
        
        public static string eTipoDistribucion_Exponencial {
            get {
                return ResourceManager.GetString("eTipoDistribucion_Exponencial", resourceCulture);
            }
        }
        
        public static string eTipoDistribucion_Hipergeometrica {
            get {
                return ResourceManager.GetString("eTipoDistribucion_Hipergeometrica", resourceCulture);
            }
        }
        
        public static string eTipoDistribucion_LogNormal {
            get {
                return ResourceManager.GetString("eTipoDistribucion_LogNormal", resourceCulture);
            }
        }
        
        public static string eTipoDistribucion_Normal {
            get {
                return ResourceManager.GetString("eTipoDistribucion_Normal", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrup_SinSubagrupar {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrup_SinSubagrupar", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupNumerico_DicotomizarPorMediana {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupNumerico_DicotomizarPorMediana", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupNumerico_DicotomizarPorPromedio {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupNumerico_DicotomizarPorPromedio", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupNumerico_NCotomizarPorIntervalosAutomaticos {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupNumerico_NCotomizarPorIntervalosAutomaticos", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupNumerico_NCotomizarPorIntervalosManuales {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupNumerico_NCotomizarPorIntervalosManuales", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_Anio {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_Anio", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_Dia {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_Dia", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_DiaDeSemanaGeneral {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_DiaDeSemanaGeneral", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_DiaGeneral {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_DiaGeneral", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_DicotomizarFechas {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_DicotomizarFechas", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_Hora {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_Hora", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_HoraGeneral {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_HoraGeneral", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_Mes {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_Mes", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_MesGeneral {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_MesGeneral", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_Minuto {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_Minuto", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_Semana {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_Semana", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_Turno {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_Turno", resourceCulture);
            }
        }
        
        public static string eTipoDSDimSubAgrupTemporal_TurnoGeneral {
            get {
                return ResourceManager.GetString("eTipoDSDimSubAgrupTemporal_TurnoGeneral", resourceCulture);
            }
        }
        
        public static string eTipoFdC_Rule2de3sobre2s {
            get {
                return ResourceManager.GetString("eTipoFdC_Rule2de3sobre2s", resourceCulture);
            }
        }
        
        public static string eTipoFdC_Rule4de5sobre1s {
            get {
                return ResourceManager.GetString("eTipoFdC_Rule4de5sobre1s", resourceCulture);
            }
        }
        
        public static string eTipoFdC_Rule8deUnLado {
            get {
                return ResourceManager.GetString("eTipoFdC_Rule8deUnLado", resourceCulture);
            }
        }
        
        public static string eTipoFdC_RuleBahiLimiteInf {
            get {
                return ResourceManager.GetString("eTipoFdC_RuleBahiLimiteInf", resourceCulture);
            }
        }
        
        public static string eTipoFdC_RuleSobreLimiteSup {
            get {
                return ResourceManager.GetString("eTipoFdC_RuleSobreLimiteSup", resourceCulture);
            }
        }
        
        public static string eTipoFdC_RuleTendencia6Ascendente {
            get {
                return ResourceManager.GetString("eTipoFdC_RuleTendencia6Ascendente", resourceCulture);
            }
        }
        
        public static string eTipoFdC_RuleTendencia6Descendente {
            get {
                return ResourceManager.GetString("eTipoFdC_RuleTendencia6Descendente", resourceCulture);
            }
        }
        
        public static string IC90 {
            get {
                return ResourceManager.GetString("IC90", resourceCulture);
            }
        }
        
        public static string IC90Mayor {
            get {
                return ResourceManager.GetString("IC90Mayor", resourceCulture);
            }
        }
        
        public static string IC90Menor {
            get {
                return ResourceManager.GetString("IC90Menor", resourceCulture);
            }
        }
        
        public static string IC95 {
            get {
                return ResourceManager.GetString("IC95", resourceCulture);
            }
        }
        
        public static string IC95Mayor {
            get {
                return ResourceManager.GetString("IC95Mayor", resourceCulture);
            }
        }
        
        public static string IC95Menor {
            get {
                return ResourceManager.GetString("IC95Menor", resourceCulture);
            }
        }
        
        public static string IC99 {
            get {
                return ResourceManager.GetString("IC99", resourceCulture);
            }
        }
        
        public static string IC99Mayor {
            get {
                return ResourceManager.GetString("IC99Mayor", resourceCulture);
            }
        }
        
        public static string IC99Menor {
            get {
                return ResourceManager.GetString("IC99Menor", resourceCulture);
            }
        }
        
        public static string ICUnilateral {
            get {
                return ResourceManager.GetString("ICUnilateral", resourceCulture);
            }
        }
        
        public static string lbl_trfRootY {
            get {
                return ResourceManager.GetString("lbl_trfRootY", resourceCulture);
            }
        }
        
        public static string LIE {
            get {
                return ResourceManager.GetString("LIE", resourceCulture);
            }
        }
        
        public static string LSE {
            get {
                return ResourceManager.GetString("LSE", resourceCulture);
            }
        }
        
        public static string Maximo {
            get {
                return ResourceManager.GetString("Maximo", resourceCulture);
            }
        }
        
        public static string Mediana {
            get {
                return ResourceManager.GetString("Mediana", resourceCulture);
            }
        }
        
        public static string Minimo {
            get {
                return ResourceManager.GetString("Minimo", resourceCulture);
            }
        }
        
        public static string NroDeSubgrupos {
            get {
                return ResourceManager.GetString("NroDeSubgrupos", resourceCulture);
            }
        }
        
        public static string NroObsPorSubgrupo {
            get {
                return ResourceManager.GetString("NroObsPorSubgrupo", resourceCulture);
            }
        }
        
        public static string Parametro {
            get {
                return ResourceManager.GetString("Parametro", resourceCulture);
            }
        }
        
        public static string Promedio {
            get {
                return ResourceManager.GetString("Promedio", resourceCulture);
            }
        }
        
        public static string PromedioAbrev {
            get {
                return ResourceManager.GetString("PromedioAbrev", resourceCulture);
            }
        }
        
        public static string Promedios {
            get {
                return ResourceManager.GetString("Promedios", resourceCulture);
            }
        }
        
        public static string Q1 {
            get {
                return ResourceManager.GetString("Q1", resourceCulture);
            }
        }
        
        public static string Q3 {
            get {
                return ResourceManager.GetString("Q3", resourceCulture);
            }
        }
        
        public static string Rango {
            get {
                return ResourceManager.GetString("Rango", resourceCulture);
            }
        }
        
        public static string Sesgo {
            get {
                return ResourceManager.GetString("Sesgo", resourceCulture);
            }
        }
        
        public static string StdDev {
            get {
                return ResourceManager.GetString("StdDev", resourceCulture);
            }
        }
        
        public static string StdDevAbrev {
            get {
                return ResourceManager.GetString("StdDevAbrev", resourceCulture);
            }
        }
        
        public static string StdDevDentro {
            get {
                return ResourceManager.GetString("StdDevDentro", resourceCulture);
            }
        }
        
        public static string StdDevDentroAbrev {
            get {
                return ResourceManager.GetString("StdDevDentroAbrev", resourceCulture);
            }
        }
        
        public static string StdDevGlobal {
            get {
                return ResourceManager.GetString("StdDevGlobal", resourceCulture);
            }
        }
        
        public static string TestDeNormalidad {
            get {
                return ResourceManager.GetString("TestDeNormalidad", resourceCulture);
            }
        }
        
        public static string TransformacionDosPuntos {
            get {
                return ResourceManager.GetString("TransformacionDosPuntos", resourceCulture);
            }
        }
        
        public static string Trf_ArcSin {
            get {
                return ResourceManager.GetString("Trf_ArcSin", resourceCulture);
            }
        }
        
        public static string Trf_BoxCox {
            get {
                return ResourceManager.GetString("Trf_BoxCox", resourceCulture);
            }
        }
        
        public static string Trf_FactorNormalizador {
            get {
                return ResourceManager.GetString("Trf_FactorNormalizador", resourceCulture);
            }
        }
        
        public static string Trf_GaussianInvCdf {
            get {
                return ResourceManager.GetString("Trf_GaussianInvCdf", resourceCulture);
            }
        }
        
        public static string Trf_Inversa {
            get {
                return ResourceManager.GetString("Trf_Inversa", resourceCulture);
            }
        }
        
        public static string Trf_Log {
            get {
                return ResourceManager.GetString("Trf_Log", resourceCulture);
            }
        }
        
        public static string Trf_LogIt {
            get {
                return ResourceManager.GetString("Trf_LogIt", resourceCulture);
            }
        }
        
        public static string Trf_Potencia {
            get {
                return ResourceManager.GetString("Trf_Potencia", resourceCulture);
            }
        }
        
        public static string Trf_Raiz {
            get {
                return ResourceManager.GetString("Trf_Raiz", resourceCulture);
            }
        }
        
        public static string Trf_SinTransformacion {
            get {
                return ResourceManager.GetString("Trf_SinTransformacion", resourceCulture);
            }
        }
        
        public static string Trf_TransformacionLineal {
            get {
                return ResourceManager.GetString("Trf_TransformacionLineal", resourceCulture);
            }
        }
        
        public static string TrfDatos_Exponente {
            get {
                return ResourceManager.GetString("TrfDatos_Exponente", resourceCulture);
            }
        }
        
        public static string TrfDatos_Lambda {
            get {
                return ResourceManager.GetString("TrfDatos_Lambda", resourceCulture);
            }
        }
        
        public static string UniSet_CapacidadNoCalc_SinDatos {
            get {
                return ResourceManager.GetString("UniSet_CapacidadNoCalc_SinDatos", resourceCulture);
            }
        }
        
        public static string UniSet_CapacidadNoCalc_SinEspe {
            get {
                return ResourceManager.GetString("UniSet_CapacidadNoCalc_SinEspe", resourceCulture);
            }
        }
        
        public static string UniSet_CapacidadNoCalc_SinSigma {
            get {
                return ResourceManager.GetString("UniSet_CapacidadNoCalc_SinSigma", resourceCulture);
            }
        }
        
        public static string UniSet_DatoNoPuedeTransformarse {
            get {
                return ResourceManager.GetString("UniSet_DatoNoPuedeTransformarse", resourceCulture);
            }
        }
        
        public static string UniSet_ICDescripcion {
            get {
                return ResourceManager.GetString("UniSet_ICDescripcion", resourceCulture);
            }
        }
        
        public static string UniSet_ICIntervalo {
            get {
                return ResourceManager.GetString("UniSet_ICIntervalo", resourceCulture);
            }
        }
        
        public static string UniSetDatoViewModel_Trf {
            get {
                return ResourceManager.GetString("UniSetDatoViewModel_Trf", resourceCulture);
            }
        }
        
        public static string Valor {
            get {
                return ResourceManager.GetString("Valor", resourceCulture);
            }
        }
        
        public static string Valores {
            get {
                return ResourceManager.GetString("Valores", resourceCulture);
            }
        }
        
        public static string VN {
            get {
                return ResourceManager.GetString("VN", resourceCulture);
            }
        }
    }
}
