namespace Selriro.ZalsaVik.Graphics {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class FenteTro {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal FenteTro() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selriro.ZalsaVik.Graphics.FenteTro", typeof(FenteTro).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string AutoHeight {
            get {
                return ResourceManager.GetString("AutoHeight", resourceCulture);
            }
        }
        public static string AutoWidth {
            get {
                return ResourceManager.GetString("AutoWidth", resourceCulture);
            }
        }
        public static string ColorFondo {
            get {
                return ResourceManager.GetString("ColorFondo", resourceCulture);
            }
        }
        public static string DrPoint_Circulo {
            get {
                return ResourceManager.GetString("DrPoint_Circulo", resourceCulture);
            }
        }
        public static string DrPoint_Cruz {
            get {
                return ResourceManager.GetString("DrPoint_Cruz", resourceCulture);
            }
        }
        public static string DrPoint_Cruz45 {
            get {
                return ResourceManager.GetString("DrPoint_Cruz45", resourceCulture);
            }
        }
        public static string DrPoint_Cuadrado {
            get {
                return ResourceManager.GetString("DrPoint_Cuadrado", resourceCulture);
            }
        }
        public static string DrPoint_Rombo {
            get {
                return ResourceManager.GetString("DrPoint_Rombo", resourceCulture);
            }
        }
        public static string DrPoint_Tilde {
            get {
                return ResourceManager.GetString("DrPoint_Tilde", resourceCulture);
            }
        }
        public static string DrPoint_TrianguloHaciaAbajo {
            get {
                return ResourceManager.GetString("DrPoint_TrianguloHaciaAbajo", resourceCulture);
            }
        }
        public static string DrPoint_TrianguloHaciaArriba {
            get {
                return ResourceManager.GetString("DrPoint_TrianguloHaciaArriba", resourceCulture);
            }
        }
        public static string DrPoint_TrianguloHaciaArribaYAbajo {
            get {
                return ResourceManager.GetString("DrPoint_TrianguloHaciaArribaYAbajo", resourceCulture);
            }
        }
        public static string eComparInfoRender_MasMenos3s {
            get {
                return ResourceManager.GetString("eComparInfoRender_MasMenos3s", resourceCulture);
            }
        }
        public static string eComparInfoRender_Maximo {
            get {
                return ResourceManager.GetString("eComparInfoRender_Maximo", resourceCulture);
            }
        }
        public static string eComparInfoRender_MaxMin {
            get {
                return ResourceManager.GetString("eComparInfoRender_MaxMin", resourceCulture);
            }
        }
        public static string eComparInfoRender_Minimo {
            get {
                return ResourceManager.GetString("eComparInfoRender_Minimo", resourceCulture);
            }
        }
        public static string eComparInfoRender_PromedioMas3s {
            get {
                return ResourceManager.GetString("eComparInfoRender_PromedioMas3s", resourceCulture);
            }
        }
        public static string eComparInfoRender_PromedioMasMenos3s {
            get {
                return ResourceManager.GetString("eComparInfoRender_PromedioMasMenos3s", resourceCulture);
            }
        }
        public static string eComparInfoRender_PromedioMaxMin {
            get {
                return ResourceManager.GetString("eComparInfoRender_PromedioMaxMin", resourceCulture);
            }
        }
        public static string eComparInfoRender_PromedioMenos3s {
            get {
                return ResourceManager.GetString("eComparInfoRender_PromedioMenos3s", resourceCulture);
            }
        }
        public static string EjeContinuoPref_EscalaManual_IniMayorIgualFin {
            get {
                return ResourceManager.GetString("EjeContinuoPref_EscalaManual_IniMayorIgualFin", resourceCulture);
            }
        }
        public static string EjeContinuoPref_EscalaManual_PasoInvalido {
            get {
                return ResourceManager.GetString("EjeContinuoPref_EscalaManual_PasoInvalido", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ieAlignUnid {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ieAlignUnid", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ivblnEscalaManual {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ivblnEscalaManual", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ivblnMostrarUnidadAlLadoDelValor {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ivblnMostrarUnidadAlLadoDelValor", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ivblnVerLineaTrf {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ivblnVerLineaTrf", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ivcodUnid {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ivcodUnid", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ivvalEscalaManualFin {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ivvalEscalaManualFin", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ivvalEscalaManualIni {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ivvalEscalaManualIni", resourceCulture);
            }
        }
        public static string EjeContinuoPref_ivvalEscalaManualPaso {
            get {
                return ResourceManager.GetString("EjeContinuoPref_ivvalEscalaManualPaso", resourceCulture);
            }
        }
        public static string EjeContinuoStyle_ivvalFontSizeTrf {
            get {
                return ResourceManager.GetString("EjeContinuoStyle_ivvalFontSizeTrf", resourceCulture);
            }
        }
        public static string EjePref_ieAlignTitulo {
            get {
                return ResourceManager.GetString("EjePref_ieAlignTitulo", resourceCulture);
            }
        }
        public static string EjePref_ivblnGridLineas {
            get {
                return ResourceManager.GetString("EjePref_ivblnGridLineas", resourceCulture);
            }
        }
        public static string EjePref_ivblnVerLinea {
            get {
                return ResourceManager.GetString("EjePref_ivblnVerLinea", resourceCulture);
            }
        }
        public static string EjePref_ivstrTitulo {
            get {
                return ResourceManager.GetString("EjePref_ivstrTitulo", resourceCulture);
            }
        }
        public static string EjePref_ivvalAnguloFontRespectoAHorizontal {
            get {
                return ResourceManager.GetString("EjePref_ivvalAnguloFontRespectoAHorizontal", resourceCulture);
            }
        }
        public static string EjeStyle_ioClr {
            get {
                return ResourceManager.GetString("EjeStyle_ioClr", resourceCulture);
            }
        }
        public static string EjeStyle_ivvalFontSizeLabel {
            get {
                return ResourceManager.GetString("EjeStyle_ivvalFontSizeLabel", resourceCulture);
            }
        }
        public static string EjeStyle_ivvalFontSizeTitulo {
            get {
                return ResourceManager.GetString("EjeStyle_ivvalFontSizeTitulo", resourceCulture);
            }
        }
        public static string eTipoGrafCont_3wayR {
            get {
                return ResourceManager.GetString("eTipoGrafCont_3wayR", resourceCulture);
            }
        }
        public static string eTipoGrafCont_3wayR_Abrev {
            get {
                return ResourceManager.GetString("eTipoGrafCont_3wayR_Abrev", resourceCulture);
            }
        }
        public static string eTipoGrafCont_3wayS {
            get {
                return ResourceManager.GetString("eTipoGrafCont_3wayS", resourceCulture);
            }
        }
        public static string eTipoGrafCont_3wayS_Abrev {
            get {
                return ResourceManager.GetString("eTipoGrafCont_3wayS_Abrev", resourceCulture);
            }
        }
        public static string eTipoGrafCont_c {
            get {
                return ResourceManager.GetString("eTipoGrafCont_c", resourceCulture);
            }
        }
        public static string eTipoGrafCont_CUSUM {
            get {
                return ResourceManager.GetString("eTipoGrafCont_CUSUM", resourceCulture);
            }
        }
        public static string eTipoGrafCont_EWMA {
            get {
                return ResourceManager.GetString("eTipoGrafCont_EWMA", resourceCulture);
            }
        }
        public static string eTipoGrafCont_Indefinido {
            get {
                return ResourceManager.GetString("eTipoGrafCont_Indefinido", resourceCulture);
            }
        }
        public static string eTipoGrafCont_np {
            get {
                return ResourceManager.GetString("eTipoGrafCont_np", resourceCulture);
            }
        }
        public static string eTipoGrafCont_p {
            get {
                return ResourceManager.GetString("eTipoGrafCont_p", resourceCulture);
            }
        }
        public static string eTipoGrafCont_R {
            get {
                return ResourceManager.GetString("eTipoGrafCont_R", resourceCulture);
            }
        }
        public static string eTipoGrafCont_Rm {
            get {
                return ResourceManager.GetString("eTipoGrafCont_Rm", resourceCulture);
            }
        }
        public static string eTipoGrafCont_RunChart {
            get {
                return ResourceManager.GetString("eTipoGrafCont_RunChart", resourceCulture);
            }
        }
        public static string eTipoGrafCont_RunChart_Abrev {
            get {
                return ResourceManager.GetString("eTipoGrafCont_RunChart_Abrev", resourceCulture);
            }
        }
        public static string eTipoGrafCont_s {
            get {
                return ResourceManager.GetString("eTipoGrafCont_s", resourceCulture);
            }
        }
        public static string eTipoGrafCont_u {
            get {
                return ResourceManager.GetString("eTipoGrafCont_u", resourceCulture);
            }
        }
        public static string eTipoGrafCont_X {
            get {
                return ResourceManager.GetString("eTipoGrafCont_X", resourceCulture);
            }
        }
        public static string eTipoGrafCont_XInd {
            get {
                return ResourceManager.GetString("eTipoGrafCont_XInd", resourceCulture);
            }
        }
        public static string eTipoGrafCont_XM {
            get {
                return ResourceManager.GetString("eTipoGrafCont_XM", resourceCulture);
            }
        }
        public static string eTipoGrafCont_XR {
            get {
                return ResourceManager.GetString("eTipoGrafCont_XR", resourceCulture);
            }
        }
        public static string eTipoGrafCont_XRm {
            get {
                return ResourceManager.GetString("eTipoGrafCont_XRm", resourceCulture);
            }
        }
        public static string eTipoGrafCont_XRmTbE {
            get {
                return ResourceManager.GetString("eTipoGrafCont_XRmTbE", resourceCulture);
            }
        }
        public static string eTipoGrafCont_Xs {
            get {
                return ResourceManager.GetString("eTipoGrafCont_Xs", resourceCulture);
            }
        }
        public static string eTipoGrafCont_XsPooled {
            get {
                return ResourceManager.GetString("eTipoGrafCont_XsPooled", resourceCulture);
            }
        }
        public static string eTipoIshikawaCausa_Descartada {
            get {
                return ResourceManager.GetString("eTipoIshikawaCausa_Descartada", resourceCulture);
            }
        }
        public static string eTipoIshikawaCausa_Raiz {
            get {
                return ResourceManager.GetString("eTipoIshikawaCausa_Raiz", resourceCulture);
            }
        }
        public static string eTipoIshikawaCausa_SinIdentificar {
            get {
                return ResourceManager.GetString("eTipoIshikawaCausa_SinIdentificar", resourceCulture);
            }
        }
        public static string eTipoPuntoStyler_AnchoTotalPunto {
            get {
                return ResourceManager.GetString("eTipoPuntoStyler_AnchoTotalPunto", resourceCulture);
            }
        }
        public static string eTipoPuntoStyler_ClrBordePunto {
            get {
                return ResourceManager.GetString("eTipoPuntoStyler_ClrBordePunto", resourceCulture);
            }
        }
        public static string eTipoPuntoStyler_ClrInteriorPunto {
            get {
                return ResourceManager.GetString("eTipoPuntoStyler_ClrInteriorPunto", resourceCulture);
            }
        }
        public static string eTipoPuntoStyler_GrosorBordePunto {
            get {
                return ResourceManager.GetString("eTipoPuntoStyler_GrosorBordePunto", resourceCulture);
            }
        }
        public static string eTipoPuntoStyler_TipoDrPoint {
            get {
                return ResourceManager.GetString("eTipoPuntoStyler_TipoDrPoint", resourceCulture);
            }
        }
        public static string gifCompar {
            get {
                return ResourceManager.GetString("gifCompar", resourceCulture);
            }
        }
        public static string gifCompar_AgregarOQuitarGrafs {
            get {
                return ResourceManager.GetString("gifCompar_AgregarOQuitarGrafs", resourceCulture);
            }
        }
        public static string gifCompar_LineasRef {
            get {
                return ResourceManager.GetString("gifCompar_LineasRef", resourceCulture);
            }
        }
        public static string gifCompar_LineasRefAdd {
            get {
                return ResourceManager.GetString("gifCompar_LineasRefAdd", resourceCulture);
            }
        }
        public static string gifCompar_LineasRefRemove {
            get {
                return ResourceManager.GetString("gifCompar_LineasRefRemove", resourceCulture);
            }
        }
        public static string gifCompar_MostrarTituloDSDim {
            get {
                return ResourceManager.GetString("gifCompar_MostrarTituloDSDim", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrup_NoAgrupar {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrup_NoAgrupar", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_Dicomizar {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_Dicomizar", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_DicomizarMediana {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_DicomizarMediana", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_DicomizarPromedio {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_DicomizarPromedio", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_DicomizarUnValor {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_DicomizarUnValor", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_DicotomizarErrorValor {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_DicotomizarErrorValor", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_NCotomizar {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_NCotomizar", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_NCotomizarErrorIntervalos {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_NCotomizarErrorIntervalos", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupNumerico_NCotomizarIntervalos {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupNumerico_NCotomizarIntervalos", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupTemporal {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupTemporal", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupTemporal_Agrupar {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupTemporal_Agrupar", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupTemporal_AgruparConsolidado {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupTemporal_AgruparConsolidado", resourceCulture);
            }
        }
        public static string gifDSDimSubAgrupTemporal_AgruparDicotomizado {
            get {
                return ResourceManager.GetString("gifDSDimSubAgrupTemporal_AgruparDicotomizado", resourceCulture);
            }
        }
        public static string gifEjeContinuoConfig {
            get {
                return ResourceManager.GetString("gifEjeContinuoConfig", resourceCulture);
            }
        }
        public static string gifGrafCont_EspeEnPromedios {
            get {
                return ResourceManager.GetString("gifGrafCont_EspeEnPromedios", resourceCulture);
            }
        }
        public static string gifGrafCont_MostrarLabelsDatos {
            get {
                return ResourceManager.GetString("gifGrafCont_MostrarLabelsDatos", resourceCulture);
            }
        }
        public static string gifGrafCont_MostrarLabelsLimites {
            get {
                return ResourceManager.GetString("gifGrafCont_MostrarLabelsLimites", resourceCulture);
            }
        }
        public static string gifGrafCont_PtosEnPantalla {
            get {
                return ResourceManager.GetString("gifGrafCont_PtosEnPantalla", resourceCulture);
            }
        }
        public static string gifGrafCont_Ver_Espe {
            get {
                return ResourceManager.GetString("gifGrafCont_Ver_Espe", resourceCulture);
            }
        }
        public static string gifGrafContSel_Activo {
            get {
                return ResourceManager.GetString("gifGrafContSel_Activo", resourceCulture);
            }
        }
        public static string gifGrafContSel_SeleccionarValor {
            get {
                return ResourceManager.GetString("gifGrafContSel_SeleccionarValor", resourceCulture);
            }
        }
        public static string gifGrafContSel_Subgrupo {
            get {
                return ResourceManager.GetString("gifGrafContSel_Subgrupo", resourceCulture);
            }
        }
        public static string gifHisto {
            get {
                return ResourceManager.GetString("gifHisto", resourceCulture);
            }
        }
        public static string gifHisto_DatosBajoLIE {
            get {
                return ResourceManager.GetString("gifHisto_DatosBajoLIE", resourceCulture);
            }
        }
        public static string gifHisto_DatosSobreLSE {
            get {
                return ResourceManager.GetString("gifHisto_DatosSobreLSE", resourceCulture);
            }
        }
        public static string gifHisto_Desvio {
            get {
                return ResourceManager.GetString("gifHisto_Desvio", resourceCulture);
            }
        }
        public static string gifHisto_Filtros {
            get {
                return ResourceManager.GetString("gifHisto_Filtros", resourceCulture);
            }
        }
        public static string gifHisto_NroClases {
            get {
                return ResourceManager.GetString("gifHisto_NroClases", resourceCulture);
            }
        }
        public static string gifHisto_NroDatos {
            get {
                return ResourceManager.GetString("gifHisto_NroDatos", resourceCulture);
            }
        }
        public static string gifHisto_Promedio {
            get {
                return ResourceManager.GetString("gifHisto_Promedio", resourceCulture);
            }
        }
        public static string gifHisto_Ver_BoxPlot {
            get {
                return ResourceManager.GetString("gifHisto_Ver_BoxPlot", resourceCulture);
            }
        }
        public static string gifHisto_Ver_DotPlot {
            get {
                return ResourceManager.GetString("gifHisto_Ver_DotPlot", resourceCulture);
            }
        }
        public static string gifHisto_Ver_GaussCP {
            get {
                return ResourceManager.GetString("gifHisto_Ver_GaussCP", resourceCulture);
            }
        }
        public static string gifHisto_Ver_Lim2S {
            get {
                return ResourceManager.GetString("gifHisto_Ver_Lim2S", resourceCulture);
            }
        }
        public static string gifHisto_Ver_Lim3S {
            get {
                return ResourceManager.GetString("gifHisto_Ver_Lim3S", resourceCulture);
            }
        }
        public static string gifHisto_Ver_LimEspe {
            get {
                return ResourceManager.GetString("gifHisto_Ver_LimEspe", resourceCulture);
            }
        }
        public static string gifHisto_Ver_LimEspePrueba {
            get {
                return ResourceManager.GetString("gifHisto_Ver_LimEspePrueba", resourceCulture);
            }
        }
        public static string gifHisto_Ver_MedianaQ1Q3 {
            get {
                return ResourceManager.GetString("gifHisto_Ver_MedianaQ1Q3", resourceCulture);
            }
        }
        public static string gifHisto_Ver_ProbPlot {
            get {
                return ResourceManager.GetString("gifHisto_Ver_ProbPlot", resourceCulture);
            }
        }
        public static string gifHisto_Ver_ProbPlotRecta {
            get {
                return ResourceManager.GetString("gifHisto_Ver_ProbPlotRecta", resourceCulture);
            }
        }
        public static string gifPareto {
            get {
                return ResourceManager.GetString("gifPareto", resourceCulture);
            }
        }
        public static string gifPareto_BaseReferidaA {
            get {
                return ResourceManager.GetString("gifPareto_BaseReferidaA", resourceCulture);
            }
        }
        public static string gifPareto_CadaClaseEs {
            get {
                return ResourceManager.GetString("gifPareto_CadaClaseEs", resourceCulture);
            }
        }
        public static string gifPareto_MostrarValoresAbsBaseYRefDeBarra {
            get {
                return ResourceManager.GetString("gifPareto_MostrarValoresAbsBaseYRefDeBarra", resourceCulture);
            }
        }
        public static string gifPareto_NoVerClasesEnCero {
            get {
                return ResourceManager.GetString("gifPareto_NoVerClasesEnCero", resourceCulture);
            }
        }
        public static string gifPareto_SelGrupDeSeleccion {
            get {
                return ResourceManager.GetString("gifPareto_SelGrupDeSeleccion", resourceCulture);
            }
        }
        public static string gifPareto_TT_BarrasHorizontal {
            get {
                return ResourceManager.GetString("gifPareto_TT_BarrasHorizontal", resourceCulture);
            }
        }
        public static string gifPareto_TT_BarrasVertical {
            get {
                return ResourceManager.GetString("gifPareto_TT_BarrasVertical", resourceCulture);
            }
        }
        public static string gifPareto_TT_LineaAcumulada {
            get {
                return ResourceManager.GetString("gifPareto_TT_LineaAcumulada", resourceCulture);
            }
        }
        public static string gifPareto_TT_MostrarValoresAbsBaseYRefDeBarra {
            get {
                return ResourceManager.GetString("gifPareto_TT_MostrarValoresAbsBaseYRefDeBarra", resourceCulture);
            }
        }
        public static string gifPareto_TT_NoVerClasesEnCero {
            get {
                return ResourceManager.GetString("gifPareto_TT_NoVerClasesEnCero", resourceCulture);
            }
        }
        public static string gifPareto_TT_VerDatoEnBarra {
            get {
                return ResourceManager.GetString("gifPareto_TT_VerDatoEnBarra", resourceCulture);
            }
        }
        public static string gifPareto_TT_VerPorcEnBarra {
            get {
                return ResourceManager.GetString("gifPareto_TT_VerPorcEnBarra", resourceCulture);
            }
        }
        public static string gifPareto_TT_VerPorcEnLineaAcum {
            get {
                return ResourceManager.GetString("gifPareto_TT_VerPorcEnLineaAcum", resourceCulture);
            }
        }
        public static string gifPareto_TT_VerXDato {
            get {
                return ResourceManager.GetString("gifPareto_TT_VerXDato", resourceCulture);
            }
        }
        public static string gifPareto_TT_VerXPorc {
            get {
                return ResourceManager.GetString("gifPareto_TT_VerXPorc", resourceCulture);
            }
        }
        public static string gifPir {
            get {
                return ResourceManager.GetString("gifPir", resourceCulture);
            }
        }
        public static string gifSel_Title {
            get {
                return ResourceManager.GetString("gifSel_Title", resourceCulture);
            }
        }
        public static string gifTrfDatos {
            get {
                return ResourceManager.GetString("gifTrfDatos", resourceCulture);
            }
        }
        public static string gifTrfDatos_Adicionar {
            get {
                return ResourceManager.GetString("gifTrfDatos_Adicionar", resourceCulture);
            }
        }
        public static string gifTrfDatos_BuscarOptimo {
            get {
                return ResourceManager.GetString("gifTrfDatos_BuscarOptimo", resourceCulture);
            }
        }
        public static string gifTrfDatos_LblCompresion {
            get {
                return ResourceManager.GetString("gifTrfDatos_LblCompresion", resourceCulture);
            }
        }
        public static string gifTrfDatos_MultiplicarPor {
            get {
                return ResourceManager.GetString("gifTrfDatos_MultiplicarPor", resourceCulture);
            }
        }
        public static string gifTrfDatos_MultiplierCero {
            get {
                return ResourceManager.GetString("gifTrfDatos_MultiplierCero", resourceCulture);
            }
        }
        public static string gifTrfDatos_MultiplierOAddModificados {
            get {
                return ResourceManager.GetString("gifTrfDatos_MultiplierOAddModificados", resourceCulture);
            }
        }
        public static string gifVEspeCV {
            get {
                return ResourceManager.GetString("gifVEspeCV", resourceCulture);
            }
        }
        public static string gifVEspeCV_LIE {
            get {
                return ResourceManager.GetString("gifVEspeCV_LIE", resourceCulture);
            }
        }
        public static string gifVEspeCV_LSE {
            get {
                return ResourceManager.GetString("gifVEspeCV_LSE", resourceCulture);
            }
        }
        public static string gifVEspeCV_VN {
            get {
                return ResourceManager.GetString("gifVEspeCV_VN", resourceCulture);
            }
        }
        public static string gifXY {
            get {
                return ResourceManager.GetString("gifXY", resourceCulture);
            }
        }
        public static string Graf_Acumulado {
            get {
                return ResourceManager.GetString("Graf_Acumulado", resourceCulture);
            }
        }
        public static string Graf_AnalisisDentro {
            get {
                return ResourceManager.GetString("Graf_AnalisisDentro", resourceCulture);
            }
        }
        public static string Graf_AnalisisGlobal {
            get {
                return ResourceManager.GetString("Graf_AnalisisGlobal", resourceCulture);
            }
        }
        public static string Graf_Capacidad {
            get {
                return ResourceManager.GetString("Graf_Capacidad", resourceCulture);
            }
        }
        public static string Graf_CritAp {
            get {
                return ResourceManager.GetString("Graf_CritAp", resourceCulture);
            }
        }
        public static string Graf_DatosEstadisticos {
            get {
                return ResourceManager.GetString("Graf_DatosEstadisticos", resourceCulture);
            }
        }
        public static string Graf_Distribucion {
            get {
                return ResourceManager.GetString("Graf_Distribucion", resourceCulture);
            }
        }
        public static string Graf_Escala {
            get {
                return ResourceManager.GetString("Graf_Escala", resourceCulture);
            }
        }
        public static string Graf_General {
            get {
                return ResourceManager.GetString("Graf_General", resourceCulture);
            }
        }
        public static string Graf_Graficos {
            get {
                return ResourceManager.GetString("Graf_Graficos", resourceCulture);
            }
        }
        public static string Graf_Grosor {
            get {
                return ResourceManager.GetString("Graf_Grosor", resourceCulture);
            }
        }
        public static string Graf_Grupos {
            get {
                return ResourceManager.GetString("Graf_Grupos", resourceCulture);
            }
        }
        public static string Graf_Indicador {
            get {
                return ResourceManager.GetString("Graf_Indicador", resourceCulture);
            }
        }
        public static string Graf_LIEdePrueba {
            get {
                return ResourceManager.GetString("Graf_LIEdePrueba", resourceCulture);
            }
        }
        public static string Graf_LSEdePrueba {
            get {
                return ResourceManager.GetString("Graf_LSEdePrueba", resourceCulture);
            }
        }
        public static string Graf_Set {
            get {
                return ResourceManager.GetString("Graf_Set", resourceCulture);
            }
        }
        public static string Graf_TablaDeValores {
            get {
                return ResourceManager.GetString("Graf_TablaDeValores", resourceCulture);
            }
        }
        public static string Graf_TablaFrecuencias {
            get {
                return ResourceManager.GetString("Graf_TablaFrecuencias", resourceCulture);
            }
        }
        public static string Graf_Tipo {
            get {
                return ResourceManager.GetString("Graf_Tipo", resourceCulture);
            }
        }
        public static string Graf_Ver {
            get {
                return ResourceManager.GetString("Graf_Ver", resourceCulture);
            }
        }
        public static string Graf_VNdePrueba {
            get {
                return ResourceManager.GetString("Graf_VNdePrueba", resourceCulture);
            }
        }
        public static string GrafCont {
            get {
                return ResourceManager.GetString("GrafCont", resourceCulture);
            }
        }
        public static string GrafCont_Desvios {
            get {
                return ResourceManager.GetString("GrafCont_Desvios", resourceCulture);
            }
        }
        public static string GrafCont_LimiteInferior {
            get {
                return ResourceManager.GetString("GrafCont_LimiteInferior", resourceCulture);
            }
        }
        public static string GrafCont_LimitesDeControl {
            get {
                return ResourceManager.GetString("GrafCont_LimitesDeControl", resourceCulture);
            }
        }
        public static string GrafCont_LimitesManuales {
            get {
                return ResourceManager.GetString("GrafCont_LimitesManuales", resourceCulture);
            }
        }
        public static string GrafCont_LimiteSuperior {
            get {
                return ResourceManager.GetString("GrafCont_LimiteSuperior", resourceCulture);
            }
        }
        public static string GrafCont_LineaCentral {
            get {
                return ResourceManager.GetString("GrafCont_LineaCentral", resourceCulture);
            }
        }
        public static string GrafCont_NroSubgrupos {
            get {
                return ResourceManager.GetString("GrafCont_NroSubgrupos", resourceCulture);
            }
        }
        public static string GrafCont_Promedios {
            get {
                return ResourceManager.GetString("GrafCont_Promedios", resourceCulture);
            }
        }
        public static string GrafCont_Rangos {
            get {
                return ResourceManager.GetString("GrafCont_Rangos", resourceCulture);
            }
        }
        public static string GrafCont_RangosMoviles {
            get {
                return ResourceManager.GetString("GrafCont_RangosMoviles", resourceCulture);
            }
        }
        public static string GrafCont_UnidPorSubgrupo {
            get {
                return ResourceManager.GetString("GrafCont_UnidPorSubgrupo", resourceCulture);
            }
        }
        public static string GrafCont_UnidPorSubgrupoVariable {
            get {
                return ResourceManager.GetString("GrafCont_UnidPorSubgrupoVariable", resourceCulture);
            }
        }
        public static string GrafContEnsamble_SigmaCP3w {
            get {
                return ResourceManager.GetString("GrafContEnsamble_SigmaCP3w", resourceCulture);
            }
        }
        public static string HistoGrup_MasDeUnaTrf {
            get {
                return ResourceManager.GetString("HistoGrup_MasDeUnaTrf", resourceCulture);
            }
        }
    }
}
