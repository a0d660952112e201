/*
 * Holds the serializable numeric and enum preferences of a diagram branch view, exposed through
 * IIshiRamaViewPref; each property is a DataMember so it round-trips through DataContract
 * serialization.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    [DataContract]
    public class IshiRamaViewPref : IIshiRamaViewPref
    {
        [DataMember]
        public double ivvalPuntoDeInsercion { get; set; }
        [DataMember]
        public double ivvalFi { get; set; }
        [DataMember]
        public double ivvalRatioHWenTexto { get; set; }
        [DataMember]
        public double ivvalRho { get; set; }
        [DataMember]
        public eUbicacionTexto ieUbicacionTexto { get; set; }
        [DataMember]
        public double ivvalMargenTexto { get; set; }
        [DataMember]
        public double ivvalAnchoBorderTexto { get; set; }
        [DataMember]
        public eTipoIshikawaCausa ieTipoIshikawaCausa { get; set; }

        public IshiRamaViewPref()
        {

        }

        /// <summary>
        /// Passing false leaves every member at its zero-valued default; true loads the listed
        /// defaults, such as a text height-width ratio of 1.0 and a text margin of 4.0.
        /// </summary>
        public IshiRamaViewPref(bool vivblnCargarDefaults)
        {
            if (!vivblnCargarDefaults)
                return;
            ivvalPuntoDeInsercion = 0.0;
            ivvalRatioHWenTexto = 1.0;
            ieUbicacionTexto = eUbicacionTexto.Extremo;
            ivvalMargenTexto = 4.0;
            ivvalAnchoBorderTexto = 0.0;
            ieTipoIshikawaCausa =  eTipoIshikawaCausa.SinIdentificar;
        }
    }
}
