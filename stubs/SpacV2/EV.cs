// Stand-in for the SPAC V2 business layer (Selriro.Cylador.Spac.Br.EV.*): the master-data read views.
// Every item is given by the caller through the collection's Cache; nothing is read from a database.
using System;
using System.Collections.Generic;
using System.Linq;
using Selriro.Cylador.Spac.Br.G.ginLib;

using Selriro.MileVex.UiBrDc;

namespace Selriro.Cylador.Spac.Br.EV.ginProd
{
    using Selriro.Cylador.Spac.Br.EV.ginCara;
    using Selriro.Cylador.Spac.Br.EV.ginFami;

    public class VProd : VItem
    {
        public string ivcodProd { get; set; }
        public string ivnomProd { get; set; }
        public string ivcodFami { get; set; }
        public short ivnroVersion { get; set; }
        public int ivnumCnnOwner { get; set; }
    }
    public class VProds : VCol<VProd, VProds>
    {
        public VProds() : base("ivcodProd", "ivcodFami") { }
        public VProd GetVProd(string vivcod, int vivnumNivel, int vivnumNivel2 = 0) { return Get(o => o.ivcodProd == vivcod); }
        public string ivnomProd(string vivcod) { return GetVProd(vivcod, 0)?.ivnomProd; }
        public InfoKO GetInfoKO(string vivcod) { var lo = GetVProd(vivcod, 0); return lo == null ? null : new InfoKO { ivnumCnnOwner = lo.ivnumCnnOwner }; }
    }

    /// <summary>Specification of a characteristic for a product and stage.</summary>
    public interface IVProdCara
    {
        string ivcodProd { get; }
        string ivcodEtap { get; }
        string ivcodCara { get; }
        eTipoCara ieTipoCara { get; }
        bool ivblnLIE { get; }
        bool ivblnLSE { get; }
        bool ivblnVN { get; }
        double ivvalLIE { get; }
        double ivvalLSE { get; }
        double ivvalVN { get; }
        bool ivblnImprimirEnCert { get; }
        short ivnroVersion { get; }
    }
    public class VProdCara : VItem, IVProdCara
    {
        public string ivcodProd { get; set; }
        public string ivcodEtap { get; set; }
        public string ivcodCara { get; set; }
        public eTipoCara ieTipoCara { get { return VCaras.Cache.GetVCara(ivcodCara, 0).ieTipoCara; } }
        public bool ivblnLIE { get; set; }
        public bool ivblnLSE { get; set; }
        public bool ivblnVN { get; set; }
        public double ivvalLIE { get; set; }
        public double ivvalLSE { get; set; }
        public double ivvalVN { get; set; }
        public bool ivblnImprimirEnCert { get; set; }
        public short ivnroVersion { get; set; }
    }
    public class VProdCaraV : VProdCara
    {
        public string ivcodUnid { get; set; }
        public short ivnroDecimales { get; set; }
    }
    public class VProdCaras : VCol<VProdCara, VProdCaras>
    {
        public VProdCaras() : base("ivcodProd", "ivcodEtap", "ivcodCara") { }
        public IVProdCara GetIVProdCara(string vivcodProd, string vivcodEtap, string vivcodCara, int vivnumNivel, int vivnumNivel2)
        {
            return Get(o => o.ivcodProd == vivcodProd && o.ivcodEtap == vivcodEtap && o.ivcodCara == vivcodCara);
        }
    }

    public class VProdProp : VItem
    {
        public string ivcodProd { get; set; }
        public string ivcodProp { get; set; }
        public eTipoDatoEmbebido ieTipoProp { get; set; }
        public string ivobsProdProp { get; set; }
        public string ivrtfProdProp { get; set; }
    }
    public class VProdProps : VCol<VProdProp, VProdProps>
    {
        public VProdProps() : base("ivcodProd", "ivcodProp") { }
        public void DbLeer(int vivnumNivelDetalle, string vivcodLng, bool vivblnAgregarASetExistente, int vivnumCnn) { DbLeer(vivnumNivelDetalle, vivcodLng, vivblnAgregarASetExistente); }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginFami
{
    using Selriro.Cylador.Spac.Br.EV.ginProd;
    using Selriro.Cylador.Spac.Br.EV.ginProt;

    public class VFami : VItem
    {
        public string ivcodFami { get; set; }
        public string ivnomFami { get; set; }
        public string ivcodTipo { get; set; }
    }
    public class VFamis : VCol<VFami, VFamis>
    {
        public VFamis() : base("ivcodFami", "ivcodTipo") { }
        public VFami GetVFami(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodFami == vivcod); }
    }
    public class VEtap : VItem
    {
        public string ivcodEtap { get; set; }
        public string ivnomEtap { get; set; }
    }
    /// <summary>The stages of a product are those its specifications or its family's protocols name.</summary>
    public class VEtaps : VCol<VEtap, VEtaps>
    {
        public VEtaps() : base("ivcodEtap") { }
        public VEtap GetVEtap(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodEtap == vivcod); }
        public VEtaps GetVEtapsDeProd(string vivcodProd, int vivnumNivel)
        {
            var lo = VProds.Cache.GetVProd(vivcodProd, 0);
            return Sel(e => VProdCaras.Cache.Any(c => c.ivcodProd == vivcodProd && c.ivcodEtap == e.ivcodEtap)
                || (lo != null && VProts.Cache.Any(p => p.ivcodFami == lo.ivcodFami && p.ivcodEtap == e.ivcodEtap)));
        }
        public VEtaps GetVEtapsDeFami(string vivcodFami, int vivnumNivel)
        {
            return Sel(e => VProts.Cache.Any(p => p.ivcodFami == vivcodFami && p.ivcodEtap == e.ivcodEtap));
        }
        public VEtaps GetVEtapsDeTipo(string vivcodTipo, int vivnumNivel)
        {
            return Sel(e => VFamis.Cache.Any(f => f.ivcodTipo == vivcodTipo && GetVEtapsDeFami(f.ivcodFami, 0).Contains(e)));
        }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginTipo
{
    public class VTipo : VItem
    {
        public string ivcodTipo { get; set; }
        public string ivnomTipo { get; set; }
    }
    public class VTipos : VCol<VTipo, VTipos>
    {
        public VTipos() : base("ivcodTipo") { }
        public VTipo GetVTipo(string vivcod, int vivnumNivel) { return Get(o => o.ivcodTipo == vivcod); }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginFuen
{
    using Selriro.Cylador.Spac.Br.E.ginFuen;
    using Selriro.Cylador.Spac.Br.EV.ginProd;

    public class VFuen : VItem
    {
        public string ivcodFuen { get; set; }
        public string ivnomFuen { get; set; }
        public string ivstrEMail { get; set; }
        public string ivcodGCnn { get; set; }
        public List<FuenFamiEtap> coFuenFamiEtaps { get; set; } = new List<FuenFamiEtap>();
    }
    /// <summary>The sources of a product are those linked to its family (and stage).</summary>
    public class VFuens : VCol<VFuen, VFuens>
    {
        public VFuens() : base("ivcodFuen", "ivcodGCnn") { }
        public VFuen GetVFuen(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodFuen == vivcod); }
        public VFuens GetVFuensDeProd(string vivcodProd, int vivnumNivel) { return GetVFuensDeProdEtap(vivcodProd, null, vivnumNivel); }
        public VFuens GetVFuensDeProdEtap(string vivcodProd, string vivcodEtap, int vivnumNivel)
        {
            var lo = VProds.Cache.GetVProd(vivcodProd, 0);
            return Sel(f => lo != null && f.coFuenFamiEtaps.Any(r => r.ivcodFami == lo.ivcodFami && (vivcodEtap == null || r.ivcodEtap == vivcodEtap)));
        }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginProt
{
    using Selriro.Cylador.Spac.Br.EV.ginProd;

    public class VProt : VItem
    {
        public string ivcodProt { get; set; }
        public string ivnomProt { get; set; }
        public string ivcodEtap { get; set; }
        /// <summary>Family whose products the protocol tests.</summary>
        public string ivcodFami { get; set; }
        public bool ivblnPermitirCambioFecha { get; set; }
    }
    public class VProts : VCol<VProt, VProts>
    {
        public VProts() : base("ivcodProt", "ivcodEtap") { }
        public VProt GetVProt(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodProt == vivcod); }
        public string ivnomProt(string vivcod) { return GetVProt(vivcod)?.ivnomProt; }
        public VProts GetVProtsDeProdEtap(string vivcodProd, string vivcodEtap, int vivnumNivel)
        {
            var lo = VProds.Cache.GetVProd(vivcodProd, 0);
            return Sel(p => lo != null && p.ivcodFami == lo.ivcodFami && p.ivcodEtap == vivcodEtap);
        }
    }
    public class VProtCara : VItem
    {
        public string ivcodProt { get; set; }
        public string ivcodCara { get; set; }
    }
    public class VProtCaras : VCol<VProtCara, VProtCaras>
    {
        public VProtCaras() : base("ivcodProt") { }
        public VProtCaras GetVProtCarasDeProt(string vivcodProt, int vivnumNivel, int vivnumNivel2) { return Sel(o => o.ivcodProt == vivcodProt); }
    }
    /// <summary>Identifiers (VIds) that a protocol asks for with each test.</summary>
    public class VProtId : VItem
    {
        public string ivcodProt { get; set; }
        public string ivcodId { get; set; }
        public bool ivblnObligatorio { get; set; }
    }
    public class VProtIds : VCol<VProtId, VProtIds>
    {
        public VProtIds() : base("ivcodProt") { }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginCara
{
    /// <summary>Variable (V), attribute (A) and category (C) characteristics, under both names in use.</summary>
    public enum eTipoCara
    {
        eCar_VarNum = 10, caraAProm = 10,
        eCar_AbierChkFp = 20, caraAEstado = 20,
        eCar_Categoria = 30, caraCOrd = 30
    }
    public interface IVCara : Selriro.MileVex.UiBr.IVSelItem
    {
        string ivcodCara { get; }
        string ivnomCara { get; }
        eTipoCara ieTipoCara { get; }
    }
    public class VCara : VItem, IVCara
    {
        public string ivcodCara { get; set; }
        public string ivnomCara { get; set; }
        public eTipoCara ieTipoCara { get; set; }
    }
    public class VCaras : VCol<VCara, VCaras>
    {
        public VCaras() : base("ivcodCara") { }
        public IVCara GetVCara(string vivcod, int vivnumNivel) { return Get(o => o.ivcodCara == vivcod); }
        public string ivnomCara(string vivcod) { return GetVCara(vivcod, 0)?.ivnomCara; }
        public VCaras GetVCarasDeProd(string vivcodProd, int vivnumNivel) { return GetVCarasDeProdEtap(vivcodProd, null, vivnumNivel); }
        public VCaras GetVCarasDeProdEtap(string vivcodProd, string vivcodEtap, int vivnumNivel)
        {
            return Sel(c => ginProd.VProdCaras.Cache.Any(p => p.ivcodProd == vivcodProd && p.ivcodCara == c.ivcodCara && (vivcodEtap == null || p.ivcodEtap == vivcodEtap)));
        }
    }
    public class VCaraCual : VItem
    {
        public string ivcodCara { get; set; }
        public short ivnroCaraCual { get; set; }
        public string ivnomCaraCual { get; set; }
        public short ivnroOrden { get; set; }
    }
    public class VCaraCuals : VCol<VCaraCual, VCaraCuals>
    {
        public VCaraCuals() : base("ivcodCara") { }
        public VCaraCuals GetVCaraCualsDeCara(string vivcodCara, int vivnumNivel) { return Sel(o => o.ivcodCara == vivcodCara); }
        public string GetNomCualDeNroCual(string vivcodCara, short vivnroCaraCual) { return Get(o => o.ivcodCara == vivcodCara && o.ivnroCaraCual == vivnroCaraCual)?.ivnomCaraCual; }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginGlob
{
    public class VIFace : VItem
    {
        public string ivcodIFace { get; set; }
        public string ivnomIFace { get; set; }
    }
    public class VIFaces : VCol<VIFace, VIFaces>
    {
        public VIFaces() : base("ivcodIFace") { }
        public VIFace GetVIFace(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodIFace == vivcod); }
    }
    public class VIFaceProp : VItem
    {
        public string ivcodIFace { get; set; }
        public string ivcodIFaceProp { get; set; }
        public string ivnomValorIFaceProp { get; set; }
        public string ivobs { get; set; }
        public string ivcodObjetoSPAC { get; set; }
    }
    public class VIFaceProps : VCol<VIFaceProp, VIFaceProps> { public VIFaceProps() : base("ivcodIFace") { } }
    public class VIFaceGrup : VItem
    {
        public string ivcodIFace { get; set; }
        public string ivcodGrup { get; set; }
        public bool ivblnAdm { get; set; }
        public bool ivblnCfg { get; set; }
    }
    public class VIFaceGrups : VCol<VIFaceGrup, VIFaceGrups> { public VIFaceGrups() : base("ivcodIFace") { } }

    public class VCnn : VItem
    {
        public int ivnumCnn { get; set; }
        public string ivnomCnn { get; set; }
        public eTipoCnn ieTipoCnn { get; set; }
    }
    public class VCnns : VCol<VCnn, VCnns>
    {
        public VCnns() : base("ivnumCnn") { }
        public VCnn GetVCnn(int vivnumCnn) { return Get(o => o.ivnumCnn == vivnumCnn); }
    }
    public class VGCnn : VItem
    {
        public string ivcodGCnn { get; set; }
        public string ivnomGCnn { get; set; }
    }
    public class VGCnns : VCol<VGCnn, VGCnns>
    {
        public VGCnns() : base("ivcodGCnn") { }
        public VGCnn GetVGCnn(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodGCnn == vivcod); }
    }
    public class VId : VItem
    {
        public string ivcodId { get; set; }
        public string ivnomId { get; set; }
        public eTipoDatoEmbebidoCorto ieTipoId { get; set; }
    }
    public class VIds : VCol<VId, VIds>
    {
        public VIds() : base("ivcodId") { }
        public VId GetVId(string vivcod, int vivnumNivel) { return Get(o => o.ivcodId == vivcod); }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginClie
{
    public class VClie : VItem
    {
        public string ivcodClie { get; set; }
        public string ivnomClie { get; set; }
        public string ivnomEMail { get; set; }
    }
    public class VClies : VCol<VClie, VClies>
    {
        public VClies() : base("ivcodClie") { }
        public VClie GetVClie(string vivcod, int vivnumNivel = 0) { return Get(o => o.ivcodClie == vivcod); }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginArea
{
    /// <summary>Work station; the current one is named after this machine.</summary>
    public class VPue : VItem
    {
        public string ivcodPue { get; set; }
        public string ivcodArea { get; set; }
    }
    public class VPues : VCol<VPue, VPues>
    {
        public VPues() : base("ivcodPue") { }
        public VPue GetVPue(string vivcod) { return Get(o => o.ivcodPue == vivcod); }
        public VPue ioVPueActual { get { return GetVPue(Environment.MachineName); } }
    }
    public class VArea : VItem
    {
        public string ivcodArea { get; set; }
        public string ivnomArea { get; set; }
    }
    public class VAreas : VCol<VArea, VAreas>
    {
        public VAreas() : base("ivcodArea") { }
        public string ivnomArea(string vivcod) { return Get(o => o.ivcodArea == vivcod)?.ivnomArea; }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginDef
{
    public class VDefNC : VItem
    {
        public static class Lng { public static string DefNC { get { return "Definición de NC"; } } }
        public string ivcodDefNC { get; set; }
        public string ivnomDefNC { get; set; }
    }
    public class VDefNCs : VCol<VDefNC, VDefNCs>
    {
        public VDefNCs() : base("ivcodDefNC") { }
        public VDefNC GetVDefNC(string vivcod, int vivnumNivel) { return Get(o => o.ivcodDefNC == vivcod); }
    }
}

namespace Selriro.Cylador.Spac.Br.EV.ginInst
{
    public class VInst : VItem
    {
        public string ivcodInst { get; set; }
        public string ivnomInst { get; set; }
    }
    public class VInsts : VCol<VInst, VInsts> { public VInsts() : base("ivcodInst") { } }
}
