/*
 * Carries the show/hide and orientation switches for a Gauss chart view as data-contract
 * properties, so a preference set can be serialized and restored; the parameterless constructor
 * leaves every flag false.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    [DataContract]
    public class GaussPref : IGaussPref
    {
        [DataMember]
        public bool ivblnMostrarEjeX { get; set; }
        [DataMember]
        public bool ivblnMostrarEspe { get; set; }
        [DataMember]
        public bool ivblnMostrarMedianaQ1Q3 { get; set; }
        [DataMember]
        public bool ivblnMostrarLabelsEspe { get; set; }
        [DataMember]
        public bool ivblnColorearRojoYVerdeDeAcuerdoAEspe { get; set; }
        [DataMember]
        public bool ivblnOrientacionVertical { get; set; }
        [DataMember]
        public bool ivblnMostrarGauss { get; set; }

        public GaussPref()
        {
        }

        /// <summary>
        /// The argument's value is never read: passing true or false alike turns on six flags and
        /// leaves ivblnMostrarMedianaQ1Q3 false.
        /// </summary>
        public GaussPref(bool vivblnCargarDefaults)
        {
            ivblnMostrarEjeX = true;
            ivblnMostrarGauss = true;
            ivblnMostrarEspe = true;
            ivblnMostrarLabelsEspe = true;
            ivblnColorearRojoYVerdeDeAcuerdoAEspe = true;
            ivblnOrientacionVertical = true;
        }
    }
}
