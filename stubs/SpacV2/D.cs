// Stand-in for the SPAC V2 business layer (Selriro.Cylador.Spac.Br.D/DV/R.ginIng, BrUi.D.*): tests (Dalvedor),
// their entry engine and the views and reports that read them back. Saved tests stay in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Selriro.Cylador.Spac.Br.D.ginIng;
using Selriro.Cylador.Spac.Br.EV.ginArea;
using Selriro.Cylador.Spac.Br.EV.ginCara;
using Selriro.Cylador.Spac.Br.EV.ginClie;
using Selriro.Cylador.Spac.Br.EV.ginDef;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.EV.ginInst;
using Selriro.Cylador.Spac.Br.EV.ginProd;
using Selriro.Cylador.Spac.Br.EV.ginProt;
using Selriro.Cylador.Spac.Br.EV.ginSeg;
using Selriro.Cylador.Spac.Br.G.ginLib;
using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.Cylador.Spac.BrUi.D.ginCEP;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Math;

namespace Selriro.Cylador.Spac.Br.D.ginIng
{
    public class PrepDalvedor { public bool ivblnPermitirCambioFecha { get; set; } }
    public class PrepDalvedorId { public bool ivblnObligatorio { get; set; } }

    public class DalvedorId
    {
        public string ivcodId { get; set; }
        public string ivnomId { get; set; }
        public eTipoDatoEmbebidoCorto ieTipoId { get; set; }
        public string ivnomValorId { get; set; }
        public PrepDalvedorId ioPrepDalvedorId { get; set; }
    }
    public class DalvedorCaraD
    {
        public double ivvalDato { get; set; }
        public eTipoCensura ieTipoCensura { get; set; }
    }
    public class DalvedorCara
    {
        public string ivcodCara { get; set; }
        public string ivnomCara { get; set; }
        public eTipoCara ieTipoCara { get; set; }
        public string ivobs { get; set; }
        public short ivnroObs { get; set; }
        public int ivnroNoOk { get; set; }
        public short ivnroFdEInf { get; set; }
        public short ivnroFdESup { get; set; }
        public double ivvalXM { get; set; }
        /// <summary>Range of the values.</summary>
        public double ivvalRS { get; set; }
        /// <summary>10 while the characteristic of a saved test has no data.</summary>
        public short ieEstadoDalvedorCaraPend { get; set; }
        public List<DalvedorCaraD> coDalvedorCaraDs { get; set; } = new List<DalvedorCaraD>();
    }

    /// <summary>
    /// A test: new from a product, protocol and source (the protocol gives its characteristics and
    /// identifiers), or a copy of a saved one by number. Saving happens through DalvedorCaraMgr.
    /// </summary>
    public class Dalvedor
    {
        internal static readonly List<Dalvedor> scoGrabados = new List<Dalvedor>();

        public Dalvedor(object vioPadre, VProd vioVProd, VProt vioVProt, VFuen vioVFuen, int vivnumMue, int vivnum1, int vivnum2)
        {
            // The stand-in keeps no samples, so a test from a sample has nothing to start from.
            if (vioVProd == null || vioVProt == null || vioVFuen == null) throw new BrObjetoInexistenteException("Mue " + vivnumMue);
            ivcodProd = vioVProd.ivcodProd;
            ivcodProt = vioVProt.ivcodProt;
            ivcodEtap = vioVProt.ivcodEtap;
            ivcodFuen = vioVFuen.ivcodFuen;
            ivnomFuen = vioVFuen.ivnomFuen;
            ivnumMue = vivnumMue;
            ivdtmDalvedor = DateTime.Now;
            ivcodUsua = SpacPrincipal.ioSpacPrincipal.ivcodUsua;
            ioPrepDalvedor = new PrepDalvedor { ivblnPermitirCambioFecha = vioVProt.ivblnPermitirCambioFecha };
            foreach (VProtCara lo in VProtCaras.Cache.GetVProtCarasDeProt(ivcodProt, 0, 0))
            {
                var loVCara = VCaras.Cache.GetVCara(lo.ivcodCara, 0);
                coDalvedorCaras.Add(new DalvedorCara { ivcodCara = lo.ivcodCara, ivnomCara = loVCara.ivnomCara, ieTipoCara = loVCara.ieTipoCara });
            }
            foreach (var lo in VProtIds.Cache.Where(i => i.ivcodProt == ivcodProt))
            {
                var loVId = VIds.Cache.GetVId(lo.ivcodId, 0);
                coDalvedorIds.Add(new DalvedorId { ivcodId = lo.ivcodId, ivnomId = loVId.ivnomId, ieTipoId = loVId.ieTipoId, ioPrepDalvedorId = new PrepDalvedorId { ivblnObligatorio = lo.ivblnObligatorio } });
            }
        }

        public Dalvedor(object vioPadre, int vivnumDalvedor, bool vivblnParaModificar)
        {
            var lo = scoGrabados.FirstOrDefault(d => d.ivnumDalvedor == vivnumDalvedor);
            if (lo == null) throw new BrObjetoInexistenteException("Dalvedor " + vivnumDalvedor);
            foreach (var loProp in GetType().GetProperties().Where(p => p.CanWrite)) loProp.SetValue(this, loProp.GetValue(lo, null), null);
            coDalvedorIds = lo.coDalvedorIds.Select(i => (DalvedorId)i.MemberwiseCloneDe()).ToList();
            coDalvedorCaras = lo.coDalvedorCaras.Select(c =>
            {
                var r = (DalvedorCara)c.MemberwiseCloneDe();
                r.coDalvedorCaraDs = c.coDalvedorCaraDs.Select(d => (DalvedorCaraD)d.MemberwiseCloneDe()).ToList();
                return r;
            }).ToList();
        }

        public int ivnumDalvedor { get; set; }
        public string ivcodProd { get; set; }
        public string ivcodEtap { get; set; }
        public string ivcodProt { get; set; }
        public string ivcodFuen { get; set; }
        public string ivnomFuen { get; set; }
        public string ivcodClie { get; set; }
        public string ivcodUsua { get; set; }
        public string ivcodPue { get; set; }
        public string ivcodIFace { get; set; }
        public DateTime ivdtmDalvedor { get; set; }
        public double ivvalCant { get; set; }
        public string ivobs { get; set; }
        public int ivnumMue { get; set; }
        public int ivnumCnn { get; set; }
        public bool ivblnRechazado { get; set; }
        public int ivnumNC { get; set; }
        public PrepDalvedor ioPrepDalvedor { get; set; }
        public string ivcodFami { get { return VProds.Cache.GetVProd(ivcodProd, 0)?.ivcodFami; } }
        public string ivcodTipo { get { return VFamis.Cache.GetVFami(ivcodFami)?.ivcodTipo; } }
        public List<DalvedorId> coDalvedorIds { get; private set; } = new List<DalvedorId>();
        public List<DalvedorCara> coDalvedorCaras { get; private set; } = new List<DalvedorCara>();

        public void AsignarVPue(VPue vio) { ivcodPue = vio?.ivcodPue; }
        public void AsignarVIFace(VIFace vio) { ivcodIFace = vio?.ivcodIFace; }
        public void AsignarVClie(VClie vio) { ivcodClie = vio?.ivcodClie; }
        public void Modificar_VUsua(VUsua vio, string vivobs) { ivcodUsua = vio.ivcodUsua; }

        internal void Grabar()
        {
            ivnumCnn = SpacPrincipal.ioSpacPrincipal.ivnumCnn;
            if (ivnumDalvedor == 0) ivnumDalvedor = scoGrabados.Count == 0 ? 1 : scoGrabados.Max(d => d.ivnumDalvedor) + 1;
            scoGrabados.RemoveAll(d => d.ivnumDalvedor == ivnumDalvedor);
            scoGrabados.Add(this);
        }
    }

    static class AuxClon
    {
        static readonly System.Reflection.MethodInfo smi = typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        public static object MemberwiseCloneDe(this object vio) { return smi.Invoke(vio, null); }
    }
}

namespace Selriro.Cylador.Spac.BrUi.D.ginCEP
{
    /// <summary>Control-chart info shown while a test is entered; the stand-in draws no charts.</summary>
    public class CEPInfo { }
    public class CEPInfoD { }
}

namespace Selriro.Cylador.Spac.BrUi.D.ginIng
{
    public enum eEstadoIngresoCara { Pendiente = 0, Ingresando = 10, Ingresada = 20 }

    /// <summary>What the entry engine asks its user interface.</summary>
    public interface IUIDalvedorCaraMgr
    {
        void ActViewCara(DalvedorCara vioCara, VInsts vcoVInstPosibles, bool vivblnPermitirModificarNroObs, CEPInfo vioCEPInfo, CEPInfoD rioCEPInfoDActual);
        void CambioEstadoCara(string vivcodCara, eEstadoIngresoCara vieNuevoEstado, bool vivblnHayCarasPendientesDeCarga);
        void CaraA_MedActualBlnOk(int vivnroMedB0, bool vivblnIngresada, bool vivblnOk, string vivstrTextoMed);
        void CaraA_MedActualNroNoOk(bool vivblnIngresada, int vivnroNoOk, string vivstrTextoMed);
        void CaraC_MedActual(int vivnroMedB0, bool vivblnIngresada, short vivnroCaraOpc, short vivnroOrden, string vivstrTextoMed);
        void CaraV_Formula_Error(string vivnomCara, string vivstrError);
        void CaraV_Formula_HayDatosCensuradosSeUsaUmbral(string vivnomCara, double vivvalUmbral);
        bool CaraV_Formula_ReIngresar(string vivnomCara, int vivnroMedB0, double vivval, eTipoCensura vieTipoCensura, string vivstrVal);
        bool? CaraV_Formula_ResultadoConProblemas(string vivnomCara, bool vivblnPuedeGuardarse, string vivstrMsg, double vivvalResultado);
        double CaraV_Formula_SolicitarNumero(string vivstr);
        double CaraV_Formula_SolicitarNumeroDeDiferenciaDeHoras(string vivstrF1, string vivstrF2);
        double CaraV_Formula_SolicitarNumeroDeDiferenciaDeMinutos(string vivstrF1, string vivstrF2);
        double CaraV_Formula_SolicitarNumeroDeInstrum(string vivcodMagn, string vivstrTitulo);
        double CaraV_Formula_SolicitarNumeroDeTblCte(string vivcodTblCte);
        void CaraV_MedActual(int vivnroMedB0, bool vivblnIngresada, double vivval, eTipoCensura vieTipoCensura, string vivstrVal, bool vivblnPermitirEdicion, string vivstrTextoMed);
        string Cara_SolicitarObsPorFdE(string vivnomCara);
        bool ConfirmarFinDeEnsayo();
        void ErrorAlEnviarElEnsayo(string vivstrMsg);
        void ErrorAlImprimirCert(string vivstrMsg);
        void ErrorAlImprimirEtiquetaNC(string vivstrMsg);
        void Informar(string vivstr);
        void InformarMuestreoDeFlujos(string vivobsEsquemaFlujos, short vivnroFlujos, List<short> lcvnroFlujosAMuestrear, short vivnroMaxObsPorFlujo, string vivobs);
        void ResultadoAnalisisCara(string vivstrResultado, CEPInfo vioCEPInfo, ref CEPInfoD rioCEPInfoDActual);
        void SolicitarCantidadNc(string vivcodCant, out double rivvalCant, out string rivstrCantSospechosa, out VDefNC rioVDefNC, out string rivobs);
        bool SolicitarIdsObligatoriosPendientes();
        int SolicitarNroObsEnCara(string vivnomCara, int vivnroDefault);
        double SolicitarValCantLote(string vivnomCara);
        void VerificarCaraPends(List<DalvedorCara> vcoDalvedorCaraPends, ref List<DalvedorCara> rcoDalvedorCaraQueNoSeMediran, out string rivstrRazon);
        bool ivblnImprimirCertConEnsayoParcial();
        bool ivblnImprimirCertConEnsayoRechazado();
        int ivnumCopiasAEmitirEnEtiquetaNC(string vivstrTitulo, string vivobs);
        string ivstrInfoAdicionalEnCert(string vivobs);
    }

    /// <summary>
    /// Entry engine: takes the values of one characteristic at a time, working out their mean, range
    /// and values out of the specification (VProdCaras), and saves the test. A test with a value out
    /// of specification is rejected and gets a nonconformity number.
    /// </summary>
    public class DalvedorCaraMgr
    {
        static int sivnumNC = 0;
        readonly IUIDalvedorCaraMgr mioUI;
        int mivnroMed;

        public DalvedorCaraMgr(Dalvedor vioDalvedor, IUIDalvedorCaraMgr vioUI)
        {
            ioDalvedor = vioDalvedor;
            mioUI = vioUI;
        }

        public Dalvedor ioDalvedor { get; }
        public DalvedorCara ioDalvedorCaraActual { get; private set; }
        public int ivnumNC { get; private set; }

        public void ActualizarCaracteristica(string vivcodCara)
        {
            ioDalvedorCaraActual = ioDalvedor.coDalvedorCaras.First(c => c.ivcodCara == vivcodCara);
            mivnroMed = 0;
        }
        public void ActualizarCaracteristica(string vivcodCara, int vivnroObs)
        {
            ActualizarCaracteristica(vivcodCara);
            ioDalvedorCaraActual.ivnroObs = (short)vivnroObs;
            ioDalvedorCaraActual.coDalvedorCaraDs = Enumerable.Range(0, vivnroObs).Select(i => new DalvedorCaraD()).ToList();
        }
        public void MedicionProxima(bool vivblnCircular) { mivnroMed++; }

        public void CaraV_SetValDato(double vivval, eTipoCensura vieTipoCensura) { CaraV_Modificar_ValDato(mivnroMed, vivval, vieTipoCensura, null); }
        public void CaraV_Modificar_ValDato(int vivnroMed, double vivval, eTipoCensura vieTipoCensura, string vivobs)
        {
            var lo = ioDalvedorCaraActual.coDalvedorCaraDs[vivnroMed];
            lo.ivvalDato = vivval;
            lo.ieTipoCensura = vieTipoCensura;
            Calcular();
        }
        public int CaraA_NroNoOk
        {
            get { return ioDalvedorCaraActual.ivnroNoOk; }
            set { ioDalvedorCaraActual.ivnroNoOk = value; Calcular(); }
        }
        public void CaraA_ModificarNroNoOk(int vivnroMed, int vivnroNoOk, string vivobs) { CaraA_NroNoOk = vivnroNoOk; }
        public short CaraC_OrdenDeValor
        {
            get { return (short)ioDalvedorCaraActual.coDalvedorCaraDs[mivnroMed].ivvalDato; }
            set { CaraC_ModificarOrdenDeValor(mivnroMed, value, null); }
        }
        public void CaraC_ModificarOrdenDeValor(int vivnroMed, short vivnroOrden, string vivobs)
        {
            ioDalvedorCaraActual.coDalvedorCaraDs[vivnroMed].ivvalDato = vivnroOrden;
            Calcular();
        }

        /// <summary>False, and nothing saved, when no characteristic has data or the user does not confirm.</summary>
        public bool FinalizarYGrabarEnsayo()
        {
            if (!ioDalvedor.coDalvedorCaras.Any(c => c.ivnroObs > 0) || !mioUI.ConfirmarFinDeEnsayo()) return false;
            foreach (var loCara in ioDalvedor.coDalvedorCaras)
            {
                loCara.ieEstadoDalvedorCaraPend = (short)(loCara.ivnroObs == 0 ? 10 : 0);
            }
            ioDalvedor.ivblnRechazado = ioDalvedor.coDalvedorCaras.Any(c => c.ivnroFdEInf + c.ivnroFdESup > 0);
            if (ioDalvedor.ivblnRechazado && ioDalvedor.ivnumNC == 0) ioDalvedor.ivnumNC = ++sivnumNC;
            ivnumNC = ioDalvedor.ivnumNC;
            ioDalvedor.Grabar();
            return true;
        }

        /// <summary>Mean, range and values out of specification of the current characteristic.</summary>
        void Calcular()
        {
            var loCara = ioDalvedorCaraActual;
            if (loCara.ieTipoCara == eTipoCara.caraAEstado)
            {
                loCara.ivvalXM = loCara.ivnroNoOk;
                loCara.ivnroFdESup = (short)loCara.ivnroNoOk;
                return;
            }
            var loEspe = VProdCaras.Cache.GetIVProdCara(ioDalvedor.ivcodProd, ioDalvedor.ivcodEtap, loCara.ivcodCara, 0, 0);
            var lavval = loCara.coDalvedorCaraDs.Select(d => d.ivvalDato).ToList();
            loCara.ivvalXM = lavval.Average();
            loCara.ivvalRS = lavval.Max() - lavval.Min();
            loCara.ivnroFdEInf = (short)(loEspe != null && loEspe.ivblnLIE ? lavval.Count(v => v < loEspe.ivvalLIE) : 0);
            loCara.ivnroFdESup = (short)(loEspe != null && loEspe.ivblnLSE ? lavval.Count(v => v > loEspe.ivvalLSE) : 0);
        }
    }
}

namespace Selriro.Cylador.Spac.Br.DV.ginMue
{
    public static class VMue { public static class Lng { public static string Mue { get { return "Muestra "; } } } }
}

namespace Selriro.Cylador.Spac.Br.DV.ginIng
{
    public class VDalvedor : VItem
    {
        internal VDalvedor(Dalvedor vio)
        {
            ivnumDalvedor = vio.ivnumDalvedor; ivcodProd = vio.ivcodProd; ivcodEtap = vio.ivcodEtap; ivcodFuen = vio.ivcodFuen; ivcodProt = vio.ivcodProt;
            ivcodClie = vio.ivcodClie; ivcodUsua = vio.ivcodUsua; ivdtmDalvedor = vio.ivdtmDalvedor; ivcodFami = vio.ivcodFami; ivcodTipo = vio.ivcodTipo;
        }
        public int ivnumDalvedor { get; }
        public string ivcodProd { get; }
        public string ivcodEtap { get; }
        public string ivcodFuen { get; }
        public string ivcodProt { get; }
        public string ivcodClie { get; }
        public string ivcodUsua { get; }
        public DateTime ivdtmDalvedor { get; }
        public string ivcodFami { get; }
        public string ivcodTipo { get; }
    }
    public class VEnsas : VCol<VDalvedor, VEnsas>
    {
        internal static readonly string[] savcodFlts = { "ivdtmDalvedor", "ivnumDalvedor", "ivcodProd", "ivcodFami", "ivcodTipo", "ivcodEtap", "ivcodFuen", "ivcodProt", "ivcodClie", "ivcodUsua" };
        public VEnsas() : base(savcodFlts) { }
        protected override IEnumerable<VDalvedor> Leer() { return Dalvedor.scoGrabados.Select(d => new VDalvedor(d)); }
    }
    public class VDalvedorId : VItem
    {
        public int ivnumDalvedor { get; set; }
        public string ivcodId { get; set; }
        public string ivnomValorId { get; set; }
    }
    public class VDalvedorIds : VCol<VDalvedorId, VDalvedorIds>
    {
        public VDalvedorIds() : base("ivcodId", "ivnumDalvedor") { }
        protected override IEnumerable<VDalvedorId> Leer()
        {
            return Dalvedor.scoGrabados.SelectMany(d => d.coDalvedorIds.Where(i => !string.IsNullOrEmpty(i.ivnomValorId))
                .Select(i => new VDalvedorId { ivnumDalvedor = d.ivnumDalvedor, ivcodId = i.ivcodId, ivnomValorId = i.ivnomValorId }));
        }
    }
}

namespace Selriro.Cylador.Spac.Br.R.ginIng
{
    using Selriro.Cylador.Spac.Br.DV.ginIng;

    /// <summary>Characteristics with data of saved tests, one row each.</summary>
    public class RDalvedorCara : RBase
    {
        public RDalvedorCara() : base(VEnsas.savcodFlts.Concat(new[] { "Dalvedor.ivdtmDalvedor", "Dalvedor.ivcodProd", "Dalvedor.ivcodEtap", "Dalvedor.ivcodProt", "DalvedorId.ivcodId", "DalvedorId.ivnomValorId" }).ToArray()) { }
        protected override IEnumerable<object[]> Filas()
        {
            return Dalvedor.scoGrabados.SelectMany(d => d.coDalvedorCaras.Where(c => c.ivnroObs > 0).Select(c => new object[] { c, d }.Concat(d.coDalvedorIds).ToArray()));
        }
    }
    public class RDalvedor : RBase
    {
        public RDalvedor() : base(VEnsas.savcodFlts) { }
        protected override IEnumerable<object[]> Filas() { return Dalvedor.scoGrabados.Select(d => new object[] { d }.Concat(d.coDalvedorIds).ToArray()); }
    }
    public class RDalvedorId : RBase
    {
        public RDalvedorId() : base("ivnumDalvedor", "ivcodId") { }
        protected override IEnumerable<object[]> Filas()
        {
            return Dalvedor.scoGrabados.SelectMany(d => d.coDalvedorIds.Where(i => !string.IsNullOrEmpty(i.ivnomValorId)).Select(i => new object[] { i, d }));
        }
    }
    public class RDalvedorCaraPend : RBase
    {
        public RDalvedorCaraPend() : base("ivnumDalvedor", "ieEstadoDalvedorCaraPend") { }
        protected override IEnumerable<object[]> Filas() { return Dalvedor.scoGrabados.SelectMany(d => d.coDalvedorCaras.Select(c => new object[] { c, d })); }
    }
}
