using System;

namespace Selriro.MileVex.UiBrDc.Stat.Spc
{
    /// <summary>
    /// Especificación de una característica de valor: límites inferior (LIE) y superior (LSE),
    /// valor nominal (VN), unidad y decimales con que se muestra.
    /// </summary>
    [Serializable]
    public class EspeCV
    {
        public EspeCV(double? vivvalLIE, double? vivvalVN, double? vivvalLSE)
        {
            ivvalLIE = vivvalLIE;
            ivvalVN = vivvalVN;
            ivvalLSE = vivvalLSE;
        }

        public double? ivvalLIE { get; set; }
        public double? ivvalVN { get; set; }
        public double? ivvalLSE { get; set; }
        public string ivcodUnid { get; set; }
        public short ivnroDecimales { get; set; }

        /// <summary>Smallest limit set; double.MaxValue when none is.</summary>
        public double ivvalMin
        {
            get { return System.Math.Min(ivvalLIE ?? double.MaxValue, System.Math.Min(ivvalVN ?? double.MaxValue, ivvalLSE ?? double.MaxValue)); }
        }

        /// <summary>Largest limit set; double.MinValue when none is.</summary>
        public double ivvalMax
        {
            get { return System.Math.Max(ivvalLIE ?? double.MinValue, System.Math.Max(ivvalVN ?? double.MinValue, ivvalLSE ?? double.MinValue)); }
        }

        public bool EsIgualA(EspeCV vioEspeCV)
        {
            return vioEspeCV != null && ivvalLIE == vioEspeCV.ivvalLIE && ivvalVN == vioEspeCV.ivvalVN
                && ivvalLSE == vioEspeCV.ivvalLSE && ivcodUnid == vioEspeCV.ivcodUnid;
        }

        /// <summary>False, with the reason, when the limits are out of order.</summary>
        public bool VerificarEspe(out string rivstrMsg)
        {
            rivstrMsg = null;
            if (ivvalLIE > ivvalLSE) rivstrMsg = StatResources.EspeCV_LIEMayorQueLSE;
            else if (ivvalLIE > ivvalVN) rivstrMsg = StatResources.EspeCV_LIEMayorQueVN;
            else if (ivvalVN > ivvalLSE) rivstrMsg = StatResources.EspeCV_VNMayorQueLSE;
            return rivstrMsg == null;
        }

        /// <summary>Cp or Pp for the given σ: (LSE - LIE) / 6σ; null without both limits.</summary>
        public double? ivvalXp(double vivvalS)
        {
            if (ivvalLIE == null || ivvalLSE == null || vivvalS <= 0) return null;
            return (ivvalLSE.Value - ivvalLIE.Value) / vivvalS / 6;
        }

        public double? ivvalXpU(double vivvalS, double vivvalXm)
        {
            if (ivvalLSE == null || vivvalS <= 0) return null;
            return (ivvalLSE.Value - vivvalXm) / vivvalS / 3;
        }

        public double? ivvalXpL(double vivvalS, double vivvalXm)
        {
            if (ivvalLIE == null || vivvalS <= 0) return null;
            return (vivvalXm - ivvalLIE.Value) / vivvalS / 3;
        }

        /// <summary>The smaller of XpU and XpL, or the one that exists.</summary>
        public double? ivvalXpK(double vivvalS, double vivvalXm)
        {
            double? lvalU = ivvalXpU(vivvalS, vivvalXm);
            double? lvalL = ivvalXpL(vivvalS, vivvalXm);
            if (lvalU == null) return lvalL;
            if (lvalL == null) return lvalU;
            return System.Math.Min(lvalU.Value, lvalL.Value);
        }

        /// <summary>Cpm or Ppm: (LSE - LIE) / 6√(σ² + (x̄ - VN)²); needs both limits and VN.</summary>
        public double? ivvalXpm(double vivvalS, double vivvalXm)
        {
            if (ivvalLIE == null || ivvalLSE == null || ivvalVN == null || vivvalS <= 0) return null;
            return (ivvalLSE.Value - ivvalLIE.Value)
                / System.Math.Sqrt(vivvalS * vivvalS + System.Math.Pow(vivvalXm - ivvalVN.Value, 2)) / 6;
        }

        public override string ToString()
        {
            return string.Format("{0} / {1} / {2} {3}", Fmt(ivvalLIE), Fmt(ivvalVN), Fmt(ivvalLSE), ivcodUnid).Trim();
        }

        private string Fmt(double? vivval)
        {
            return vivval == null ? "-" : Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(vivval.Value, ivnroDecimales);
        }
    }
}
