/*
 * Holds the serializable preferences of a grouped histogram: titles, the nested ensemble
 * preferences, a grouping criterion code with its extra info strings, and whether the X-axis scale
 * shows.
 */
using System.Windows;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class HistoGrupPref 
    {
        [DataMember]
        public string ivstrTitulo { get; set; }

        [DataMember]
        public string ivstrSubTitulo { get; set; }

        [DataMember]
        public HistoEnsamblePref ioHistoEnsamblePref { get; set; }

        [DataMember]
        public string ivcodCriterioDataGrup { get; set; }

        [DataMember]
        public string ivstrInfoAdicionalDataGrup { get; set; }

        [DataMember]
        public string ivstrLngInfoAdicionalDataGrup { get; set; }

        [DataMember]
        public bool ivblnMostrarEscalaEjeX { get; set; }

        public HistoGrupPref() { }

        /// <summary>
        /// The argument is not read, so any value loads these defaults; the parameterless
        /// constructor leaves every member null or false.
        /// </summary>
        public HistoGrupPref(bool vivblnCargarDefaults)
        {
            ivstrTitulo = "Histograma SPAC";
            ivstrSubTitulo = "";
            ioHistoEnsamblePref = new HistoEnsamblePref(true);
            ivblnMostrarEscalaEjeX = true;
        }
    }
}
