/*
 * Builds the display text for one data point of a UniSet. The text is an optional censoring
 * prefix, then the untransformed value formatted with the current EspeCV's decimals and unit (or
 * with relative decimals when there is no EspeCV). When a transformation is active, the
 * transformed value follows, inserted through a resource format string. The text is computed once,
 * in the constructor.
 */
using System;
using System.Linq;
using System.Text;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat.Spc;

namespace Selriro.MileVex.UiBrDc.Stat.UniV
{
    public class UniSetDatoViewModel
    {
        private string mivstr;

        public UniSet ioUniSet { get; private set; }
        public int ivnumIdx { get; private set; }

        internal UniSetDatoViewModel(int vivnumIdx, UniSet vioUniSet, eTipoCensura vieTipoCensura)
        {
            ivnumIdx = vivnumIdx;
            ioUniSet = vioUniSet;

            StringBuilder loSB = new StringBuilder();
            switch (vieTipoCensura)
            {
                case eTipoCensura.NoCensurado:
                    break;
                case eTipoCensura.Derecha:
                    loSB.Append("> ");
                    break;
                case eTipoCensura.Izquierda:
                    loSB.Append("< ");
                    break;
            }
            // The displayed value is read from avvalXSinTransformacion, the untransformed data, at
            // ivnumIdx.
            if (vioUniSet.ioEspeCVActual != null)
            {
                loSB.Append(String.Format("{0} {1}", 
                    MathAux.ivstrFormatDeciAbs(vioUniSet.avvalXSinTransformacion[vivnumIdx], vioUniSet.ioEspeCVActual.ivnroDecimales),
                    vioUniSet.ioEspeCVActual.ivcodUnid));
            }
            else
            {
                loSB.Append(MathAux.ivstrFormatDeciRel(vioUniSet.avvalXSinTransformacion[vivnumIdx]));
            }
            // Appended only when a transformation object exists and its type is not
            // SinTransformacion; the transformed value comes from avvalX at the same index.
            if (vioUniSet.ioTrfDatos != null) 
            {
                if (vioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion) 
                {
                    loSB.Append(String.Format(StatResources.UniSetDatoViewModel_Trf,
                        MathAux.ivstrFormatDeciRel(vioUniSet.avvalX[vivnumIdx])));
                }
            }
            mivstr = loSB.ToString();
        }

        public string ivstr
        {
            get { return mivstr; }
        }

    }
}
