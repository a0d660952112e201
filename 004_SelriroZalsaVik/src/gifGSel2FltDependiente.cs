using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// A filter that gifGSel2 adds when another filter is chosen; avstrOpcionesFlt, when set, are
    /// the values it offers.
    /// </summary>
    public class gifGSel2FltDependiente
    {
        public string ivcodFlt { get; set; }
        public string ivnomFlt { get; set; }
        public eTipoDatoEmbebidoCorto ieTipoDatoEmbebidoCorto { get; set; }
        public string[] avstrOpcionesFlt { get; set; }
    }
}
