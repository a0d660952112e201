/*
 * Holds the serializable preferences of a probability plot: a rank adjustment value, flags for
 * which reference lines, labels, axes and regression line to show, the orientation, and string
 * codes for point styling. The parameterless constructor leaves every member at its type default
 * (zero, false or null). The bool overload loads a default set whatever value its argument has.
 */
using System.Runtime.Serialization;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using System.Windows;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class ProbPlotPref : IProbPlotPref
    {
        [DataMember]
        public double ivvalRankAdjustment { get; set; }

        [DataMember]
        public bool ivblnCorreccionFilliben { get; set; }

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
        public bool ivblnMostrarLineaRegresion { get; set; }

        [DataMember]
        public bool ivblnMostrarEjeX { get; set; }

        [DataMember]
        public bool ivblnMostrarEjeY { get; set; }

        [DataMember]
        public bool ivblnHorizontal { get; set; }

        [DataMember]
        public string ivcodDictStylerClrInteriorPunto { get; set; }
        [DataMember]
        public string ivcodDictStylerTipoDrPoint { get; set; }
        [DataMember]
        public string ivcodDictStylerClrBordePunto { get; set; }
        [DataMember]
        public string ivcodDictStylerGrosorBordePunto { get; set; }
        [DataMember]
        public string ivcodDictStylerAnchoTotalPunto { get; set; }

        public ProbPlotPref() { }

        public ProbPlotPref(bool vivblnCargarDefaults)
        {
            // Only some members get a default here: ivblnCorreccionFilliben,
            // ivblnMostrarMedianaQ1Q3, ivblnMostrarLabelsMedianaQ1Q3 and the five ivcodDictStyler
            // codes stay false or null.
            ivvalRankAdjustment = 0.375;

            ivblnMostrarLineaRegresion = true;
            ivblnMostrarEjeX = true;
            ivblnMostrarEjeY = true;
            // The 3-sigma and 2-sigma lines and their labels start hidden, while the spec lines
            // and their labels start shown.
            ivblnMostrarXm3Sigma = false;
            ivblnMostrarXm2Sigma = false;
            ivblnMostrarEspe = true;
            ivblnHorizontal = true;
            ivblnMostrarLabelsEspe = true;
            ivblnMostrarLabelsXm3Sigma = false;
            ivblnMostrarLabelsXm2Sigma = false;
        }
    }
}
