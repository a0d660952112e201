// Stand-in for the SPAC V2 business layer (Selriro.Cylador.Spac.Br.E.ginFuen): the editable data source.
// EndEdit writes it into VFuens.Cache.
using System.Collections.Generic;
using System.Linq;
using Selriro.Cylador.Spac.Br.EV.ginFami;
using Selriro.Cylador.Spac.Br.EV.ginFuen;
using Selriro.Cylador.Spac.Br.EV.ginGlob;
using Selriro.Cylador.Spac.Br.G.ginSeg;
using Selriro.MileVex.UiBrDc;

namespace Selriro.Cylador.Spac.Br.E.ginFuen
{
    public class FuenFamiEtap
    {
        public string ivcodFami { get; set; }
        public string ivcodEtap { get; set; }
    }
    public class FuenFamiEtaps : List<FuenFamiEtap>
    {
        internal bool ivblnModificado;
        public void Add(VFami vioVFami, VEtap vioVEtap)
        {
            Add(new FuenFamiEtap { ivcodFami = vioVFami.ivcodFami, ivcodEtap = vioVEtap.ivcodEtap });
            ivblnModificado = true;
        }
    }

    public class Fuen
    {
        string mivnomFuen, mivcodGCnn;
        bool mivblnModificado;

        /// <summary>New source.</summary>
        public Fuen(object vioPadre) { ivblnNuevo = true; }
        /// <summary>Saved source, for editing.</summary>
        public Fuen(object vioPadre, string vivcodFuen)
        {
            var lo = VFuens.Cache.GetVFuen(vivcodFuen);
            if (lo == null) throw new BrObjetoInexistenteException("Fuen " + vivcodFuen);
            ivcodFuen = lo.ivcodFuen;
            mivnomFuen = lo.ivnomFuen;
            mivcodGCnn = lo.ivcodGCnn;
            coFuenFamiEtaps.AddRange(lo.coFuenFamiEtaps);
        }

        public bool ivblnNuevo { get; }
        public string ivcodFuen { get; set; }
        public string ivnomFuen
        {
            get { return mivnomFuen; }
            set { mivblnModificado |= mivnomFuen != value; mivnomFuen = value; }
        }
        public FuenFamiEtaps coFuenFamiEtaps { get; } = new FuenFamiEtaps();
        public bool ivblnModificado { get { return ivblnNuevo || mivblnModificado || coFuenFamiEtaps.ivblnModificado; } }

        public void AsignarVGCnn(VGCnn vioVGCnn)
        {
            var livcod = vioVGCnn?.ivcodGCnn;
            mivblnModificado |= mivcodGCnn != livcod;
            mivcodGCnn = livcod;
        }

        public void EndEdit()
        {
            var lo = VFuens.Cache.GetVFuen(ivcodFuen);
            if (ivblnNuevo && lo != null) throw new BrObjetoExistenteException(SpacPrincipal.ioSpacPrincipal?.ivcodUsua, System.DateTime.Now);
            if (lo == null) VFuens.Cache.Add(lo = new VFuen { ivcodFuen = ivcodFuen });
            lo.ivnomFuen = ivnomFuen;
            lo.ivcodGCnn = mivcodGCnn;
            lo.coFuenFamiEtaps = coFuenFamiEtaps.ToList();
        }
    }
}
