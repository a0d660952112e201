/*
 * Holds the serializable options of a single histogram: the class count, class width and start,
 * bar orientation, and which axes, specification lines, sigma bands, median and quartiles,
 * Gaussian curves, classes and frequency polygon are drawn, with their labels.
 */
using System.Windows;
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class HistoPref : IHistoPref
    {
        [DataMember]
        public short ivnroClases { get; set; }

        [DataMember]
        public double ivvalIntervaloClase { get; set; }

        [DataMember]
        public double ivvalInicioClases { get; set; }

        [DataMember]
        public bool ivblnBarrasVerticales { get; set; }

        [DataMember]
        public bool ivblnMostrarEjeX { get; set; }

        [DataMember]
        public bool ivblnMostrarEjeY { get; set; }

        [DataMember]
        public bool ivblnMostrarEspe { get; set; }

        [DataMember]
        public bool ivblnMostrarXm3Sigma { get; set; }

        [DataMember]
        public bool ivblnMostrarXm2Sigma { get; set; }

        [DataMember]
        public bool ivblnMostrarMedianaQ1Q3 { get; set; }

        [DataMember]
        public bool ivblnMostrarLabelsEspe { get; set; }
        
        [DataMember]
        public bool ivblnMostrarLabelsXm3Sigma { get; set; }

        [DataMember]
        public bool ivblnMostrarLabelsXm2Sigma { get; set; }

        [DataMember]
        public bool ivblnMostrarLabelsMedianaQ1Q3 { get; set; }

        [DataMember]
        public bool ivblnMostrarGauss { get; set; }

        [DataMember]
        public bool ivblnMostrarGaussCP { get; set; }

        [DataMember]
        public bool ivblnMostrarHistoClases { get; set; }

        [DataMember]
        public bool ivblnMostrarPoligonoFrecuencia { get; set; }

        public HistoPref() { }
        /// <summary>
        /// The argument is not read. Defaults show both axes, the specification lines with labels,
        /// vertical bars and the classes. ivnroClases, ivvalIntervaloClase and ivvalInicioClases
        /// stay 0, and the median, Gauss CP, polygon and median-label options stay false.
        /// </summary>
        public HistoPref(bool vivblnCargarDefaults)
        {
            ivblnMostrarEjeX = true;
            ivblnMostrarEjeY = true;
            // These false assignments restate the bool default and change nothing.
            ivblnMostrarXm3Sigma = false;
            ivblnMostrarXm2Sigma = false;
            ivblnMostrarGauss = false;
            ivblnMostrarEspe = true;
            ivblnMostrarLabelsEspe = true;
            ivblnMostrarLabelsXm3Sigma = false;
            ivblnMostrarLabelsXm2Sigma = false;

            ivblnBarrasVerticales = true;
            ivblnMostrarHistoClases = true; 
        }
    }
}
