/*
 * Holds two serializable box-plot display flags; the parameterless constructor leaves both false,
 * while the bool constructor sets both true whatever value it receives.
 */
using System.Runtime.Serialization;

namespace Selriro.ZalsaVik.Graphics.Charting {
    [DataContract()]
    public class BoxPlotPref : IBoxPlotPref {

        [DataMember()]
        public bool ivblnMostrarEje { get; set; }

        [DataMember()]
        public bool ivblnHorizontal { get; set; }

        public BoxPlotPref() {
                
        }
        public BoxPlotPref(bool vivblnCargarDefaults) {
            ivblnMostrarEje = true;
            ivblnHorizontal = true;
        }
    }
}
