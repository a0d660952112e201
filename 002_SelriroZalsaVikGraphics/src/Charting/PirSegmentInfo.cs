using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Node of a pie/pyramid/radar hierarchy: an indicator with its id, text and relative weight,
    /// its parent and children, and extra values by key (such as "ivblnVer").
    /// </summary>
    public class PirSegmentInfo : ICyladorDVTag
    {
        private readonly List<PirSegmentInfo> mcoPirSegmentInfos = new List<PirSegmentInfo>();
        private readonly Dictionary<string, object> mcos = new Dictionary<string, object>();

        public PirSegmentInfo(int vivnumId, string vivstr, double vivvalPesoRelativo)
        {
            ivnumId = vivnumId;
            ivstr = vivstr;
            ivvalPesoRelativo = vivvalPesoRelativo;
        }

        public int ivnumId { get; set; }
        public string ivstr { get; set; }
        public double ivvalPesoRelativo { get; set; }
        public PirSegmentInfo ioPirSegmentInfoPadre { get; set; }
        public ReadOnlyCollection<PirSegmentInfo> coPirSegmentInfos { get { return mcoPirSegmentInfos.AsReadOnly(); } }
        public Dictionary<string, object> cos { get { return mcos; } }
        public string ivstrSvgClass { get; set; }
        public string ivstrSvgId { get; set; }

        public void AddChild(PirSegmentInfo vioPirSegmentInfo)
        {
            mcoPirSegmentInfos.Add(vioPirSegmentInfo);
            vioPirSegmentInfo.ioPirSegmentInfoPadre = this;
        }

        /// <summary>Depth of the deepest level below this node, this node being at level vivnumNivel.</summary>
        public int ivnumProfundidad(int vivnumNivel)
        {
            int livnum = vivnumNivel;
            foreach (PirSegmentInfo lo in mcoPirSegmentInfos)
                livnum = System.Math.Max(livnum, lo.ivnumProfundidad(vivnumNivel + 1));
            return livnum;
        }
    }
}
