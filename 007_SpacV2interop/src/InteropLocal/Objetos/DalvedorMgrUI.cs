/*
 * Answers the callbacks that a test-entry engine makes into its user interface without showing any
 * screen of its own. Each question becomes a keyed GetData request on the IBrToUiRequest passed to
 * the constructor, and each notice becomes a Msg call on it. The eTipoDatoEmbebidoCorto argument
 * names the expected type of the answer: number, date-time, text or yes/no. When a required value
 * comes back null, an exception is built from a resource string; optional values fall back to a
 * default instead. Callbacks that only update a view are empty, and confirmation questions return
 * fixed answers, so those steps never ask anything.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Selriro.Cylador.Spac.Br.D.ginIng;
using Selriro.Cylador.Spac.Br.EV.ginDef;
using Selriro.Cylador.Spac.Br.EV.ginInst;
using Selriro.Cylador.Spac.Br.EV.ginProt;
using Selriro.Cylador.Spac.BrUi.D.ginCEP;
using Selriro.Cylador.Spac.BrUi.D.ginIng;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.ZalsaVik.BrToUi;

namespace SpacV2interop.InteropLocal.Objetos
{
    using DalvedorCara = Selriro.Cylador.Spac.Br.D.ginIng.DalvedorCara;

    /// <summary>
    /// Keeps no state besides the request object, so every answer depends only on the arguments and
    /// on what GetData or Msg return.
    /// </summary>
    public class DalvedorMgrUI : IUIDalvedorCaraMgr
    {
        /// <summary>
        /// Every data request and message in this class goes through this object, which only the
        /// constructor sets.
        /// </summary>
        private IBrToUiRequest mioBrToUiRequest = null;

        public DalvedorMgrUI(IBrToUiRequest vioBrToUiRequest) { mioBrToUiRequest = vioBrToUiRequest; }

        /// <summary>
        /// Left empty, like the other view-update callbacks in this class, so the cara, instance
        /// and CEP data passed in are ignored.
        /// </summary>
        public void ActViewCara(DalvedorCara vioCara, VInsts vcoVInstPosibles, bool vivblnPermitirModificarNroObs, CEPInfo vioCEPInfo, CEPInfoD rioCEPInfoDActual)
        {
        }

        public void CambioEstadoCara(string vivcodCara, eEstadoIngresoCara vieNuevoEstado, bool vivblnHayCarasPendientesDeCarga)
        {
        }

        public void CaraA_MedActualBlnOk(int vivnroMedB0, bool vivblnIngresada, bool vivblnOk, string vivstrTextoMed)
        {
        }

        public void CaraA_MedActualNroNoOk(bool vivblnIngresada, int vivnroNoOk, string vivstrTextoMed)
        {
        }

        public void CaraC_MedActual(int vivnroMedB0, bool vivblnIngresada, short vivnroCaraOpc, short vivnroOrden, string vivstrTextoMed)
        {
        }

        public void CaraV_Formula_Error(string vivnomCara, string vivstrError)
        {
        }

        public void CaraV_Formula_HayDatosCensuradosSeUsaUmbral(string vivnomCara, double vivvalUmbral)
        {
        }

        public bool CaraV_Formula_ReIngresar(string vivnomCara, int vivnroMedB0, double vivval, eTipoCensura vieTipoCensura, string vivstrVal)
        {
            return true;
        }

        /// <summary>
        /// Reports the problem text through Msg and returns the engine's own can-be-saved flag, so
        /// the nullable result is always true or false and never null.
        /// </summary>
        public bool? CaraV_Formula_ResultadoConProblemas(string vivnomCara, bool vivblnPuedeGuardarse, string vivstrMsg, double vivvalResultado)
        {
            this.mioBrToUiRequest.Msg(vivstrMsg);
            return vivblnPuedeGuardarse;
        }

        /// <summary>
        /// Asks for a floating-point value under a fixed key, with the formula text as the prompt.
        /// A null answer means no number was supplied and ends the formula with an exception; any
        /// other answer is unboxed as a Double.
        /// </summary>
        public double CaraV_Formula_SolicitarNumero(string vivstr)
        {
            object loOData = this.mioBrToUiRequest.GetData("CaraV_Formula_SolicitarNumero", vivstr, eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivstr));
            return (Double)loOData;
        }

        /// <summary>
        /// Requests two date-times in order and returns F2 minus F1 in hours, so a later F2 gives a
        /// positive result. For example, 08:00 and 10:30 give 2.5, and the reversed pair gives
        /// -2.5. A null answer for either value throws before any subtraction.
        /// </summary>
        public double CaraV_Formula_SolicitarNumeroDeDiferenciaDeHoras(string vivstrF1, string vivstrF2)
        {
            object loOData = this.mioBrToUiRequest.GetData("CaraV_Formula_SolicitarNumeroDeDiferenciaDeHoras_1", vivstrF1, eTipoDatoEmbebidoCorto.FechaHora, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivstrF1));
            DateTime loF1 = (DateTime)loOData;

            loOData = this.mioBrToUiRequest.GetData("CaraV_Formula_SolicitarNumeroDeDiferenciaDeHoras_2", vivstrF2, eTipoDatoEmbebidoCorto.FechaHora, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivstrF2));
            DateTime loF2 = (DateTime)loOData;

            Double lvalRet = (loF2 - loF1).TotalHours;
            return lvalRet;
        }

        /// <summary>
        /// Reads both instants under the same request keys as the hours variant and differs only in
        /// taking TotalMinutes, so 08:00 and 10:30 give 150.
        /// </summary>
        public double CaraV_Formula_SolicitarNumeroDeDiferenciaDeMinutos(string vivstrF1, string vivstrF2)
        {
            object loOData = this.mioBrToUiRequest.GetData("CaraV_Formula_SolicitarNumeroDeDiferenciaDeHoras_1", vivstrF1, eTipoDatoEmbebidoCorto.FechaHora, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivstrF1));
            DateTime loF1 = (DateTime)loOData;

            loOData = this.mioBrToUiRequest.GetData("CaraV_Formula_SolicitarNumeroDeDiferenciaDeHoras_2", vivstrF2, eTipoDatoEmbebidoCorto.FechaHora, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivstrF2));
            DateTime loF2 = (DateTime)loOData;

            Double lvalRet = (loF2 - loF1).TotalMinutes;
            return lvalRet;
        }

        /// <summary>
        /// The prompt combines the title and the magnitude code through a resource format, while
        /// the failure message names only the title.
        /// </summary>
        public double CaraV_Formula_SolicitarNumeroDeInstrum(string vivcodMagn, string vivstrTitulo)
        {
            object loOData = this.mioBrToUiRequest.GetData("CaraV_Formula_SolicitarNumeroDeInstrum", String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumeroDeInstrum, vivstrTitulo, vivcodMagn), eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivstrTitulo));
            return (Double)loOData;
        }

        /// <summary>
        /// Appending the table code to the key gives each constant table its own request key, so
        /// two different tables are asked for separately.
        /// </summary>
        public double CaraV_Formula_SolicitarNumeroDeTblCte(string vivcodTblCte)
        {
            object loOData = this.mioBrToUiRequest.GetData("CaraV_Formula_SolicitarNumeroDeTblCte_" + vivcodTblCte, String.Format(Resource1.DalvedorMgrUi_FormulaValTblCteManual, vivcodTblCte), eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivcodTblCte));
            return (Double)loOData;
        }

        public void CaraV_MedActual(int vivnroMedB0, bool vivblnIngresada, double vivval, eTipoCensura vieTipoCensura, string vivstrVal, bool vivblnPermitirEdicion, string vivstrTextoMed)
        {
        }

        /// <summary>
        /// A null answer here throws, unlike ivstrInfoAdicionalEnCert, where a null answer becomes
        /// an empty string.
        /// </summary>
        public string Cara_SolicitarObsPorFdE(string vivnomCara)
        {
            object loOData = this.mioBrToUiRequest.GetData("Cara_SolicitarObsPorFdE", String.Format(Resource1.DalvedorMgrUi_ObsCaraFdE, vivnomCara), eTipoDatoEmbebidoCorto.Texto, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, vivnomCara));
            return (String)loOData;
        }

        /// <summary>
        /// Fixed answers: the end of the test is always confirmed, and the certificate,
        /// mandatory-id and copy-count questions further down get constant values without any
        /// request.
        /// </summary>
        public bool ConfirmarFinDeEnsayo()
        {
            return true;
        }

        /// <summary>
        /// The error and information callbacks only forward their text to Msg; nothing else is done
        /// with it here.
        /// </summary>
        public void ErrorAlEnviarElEnsayo(string vivstrMsg)
        {
            this.mioBrToUiRequest.Msg(vivstrMsg);
        }

        public void ErrorAlImprimirCert(string vivstrMsg)
        {
            this.mioBrToUiRequest.Msg(vivstrMsg);
        }

        public void ErrorAlImprimirEtiquetaNC(string vivstrMsg)
        {
            this.mioBrToUiRequest.Msg(vivstrMsg);
        }

        public void Informar(string vivstr)
        {
            this.mioBrToUiRequest.Msg(vivstr);
        }

        public void InformarMuestreoDeFlujos(string vivobsEsquemaFlujos, short vivnroFlujos, List<short> lcvnroFlujosAMuestrear, short vivnroMaxObsPorFlujo, string vivobs)
        {
        }

        public void ResultadoAnalisisCara(string vivstrResultado, CEPInfo vioCEPInfo, ref CEPInfoD rioCEPInfoDActual)
        {
        }

        /// <summary>
        /// Both text outputs are set to empty because they are never requested. The quantity is
        /// required and throws on null. The non-conformity definition is optional: a null answer
        /// leaves rioVDefNC null, and any other text is looked up in the VDefNCs cache with 0 as
        /// the second argument.
        /// </summary>
        public void SolicitarCantidadNc(string vivcodCant, out double rivvalCant, out string rivstrCantSospechosa, out VDefNC rioVDefNC, out string rivobs)
        {
            rivstrCantSospechosa = "";
            rivobs = "";
            object loOData = this.mioBrToUiRequest.GetData("SolicitarCantidadNc_ivvalCant", vivcodCant, eTipoDatoEmbebidoCorto.NumeroPuntoFlotante, null);
            if (loOData == null)
                throw new Exception(String.Format(Resource1.DalvedorMgrUi_CaraV_Formula_SolicitarNumero, "SolicitarCantidadNc"));
            rivvalCant = (Double)loOData;
            rioVDefNC = null;
            loOData = this.mioBrToUiRequest.GetData("SolicitarCantidadNc_VDefNC", VDefNC.Lng.DefNC, eTipoDatoEmbebidoCorto.Texto, null);
            if (loOData != null)
            {
                rioVDefNC = VDefNCs.Cache.GetVDefNC((String)loOData, 0);
            }
        }

        public bool SolicitarIdsObligatoriosPendientes()
        {
            return false;
        }

        /// <summary>
        /// Returns 0 whatever the cara name or the suggested default.
        /// </summary>
        public int SolicitarNroObsEnCara(string vivnomCara, int vivnroDefault)
        {
            return 0;
        }

        /// <summary>
        /// This implementation cannot supply a lot quantity, so every call throws
        /// NotSupportedException.
        /// </summary>
        public double SolicitarValCantLote(string vivnomCara)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Asks one yes/no question per pending cara, with false as the default. Only an explicit
        /// false adds the cara to the caller's list; true or null leaves it out. For example, three
        /// pending caras answered true, false and null add one cara.
        /// </summary>
        public void VerificarCaraPends(List<DalvedorCara> vcoDalvedorCaraPends, ref List<DalvedorCara> rcoDalvedorCaraQueNoSeMediran, out string rivstrRazon)
        {
            rivstrRazon = "";
            foreach (DalvedorCara loDalvedorCara in vcoDalvedorCaraPends)
            {
                object loOData = this.mioBrToUiRequest.GetData("VerificarCaraPends_DejarPendiente", loDalvedorCara.ivcodCara, eTipoDatoEmbebidoCorto.SiNo, false);
                if (loOData != null) {
                    if (!(Boolean)loOData) {
                        rcoDalvedorCaraQueNoSeMediran.Add(loDalvedorCara);
                    }                    
                }
            }
            // The count includes any caras the caller had already put in the list, so a reason is
            // requested whenever the list is non-empty. A null reason leaves the empty string set
            // earlier.
            if (rcoDalvedorCaraQueNoSeMediran.Count > 0) {
                object loOData = this.mioBrToUiRequest.GetData("VerificarCaraPends_DejarPendiente_Razon", Selriro.ZalsaVik.Resources.GlosarioToolsUi.UiBr_Razon, eTipoDatoEmbebidoCorto.Texto, null);
                if (loOData != null) {
                    rivstrRazon = (String)loOData;
                }
            }
        }

        public bool ivblnImprimirCertConEnsayoParcial()
        {
            return false;
        }

        public bool ivblnImprimirCertConEnsayoRechazado()
        {
            return false;
        }

        public int ivnumCopiasAEmitirEnEtiquetaNC(string vivstrTitulo, string vivobs)
        {
            return 1;
        }

        /// <summary>
        /// Optional text: a null answer returns "" instead of raising an exception.
        /// </summary>
        public string ivstrInfoAdicionalEnCert(String vivobs)
        {
            object loOData = this.mioBrToUiRequest.GetData("ivstrInfoAdicionalEnCert", vivobs, eTipoDatoEmbebidoCorto.Texto, null);
            if (loOData == null)
                return "";
            return (String)loOData;
        }
    }
}
