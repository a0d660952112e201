/*
 * Holds display options for a chart axis: whether the line, the ticks, the grid lines and an
 * end-of-line arrow are shown, the orientation, the title and its alignment, and the angle of the
 * label font. The flag constructor only turns ticks on, while the parameterless one leaves every
 * option at its type default.
 */
using System.Windows;

namespace Selriro.ZalsaVik.Graphics.Charting {
    public class EjePref : IEjePref {
        public bool ivblnVerLinea { get; set; }

        public bool ivblnVerTicks { get; set; }

        public bool ivblnGridLineas { get; set; }

        private eEjeOrientacion mieEjeOrientacion;

        public eEjeOrientacion ieEjeOrientacion {
            get { return mieEjeOrientacion; }
            set { mieEjeOrientacion = value; }
        }

        public bool ivblnVerFlechaFinDeLinea { get; set; }

        public HorizontalAlignment ieAlignTitulo { get; set; }

        public string ivstrTitulo { get; set; }

        /// <summary>
        /// Ángulo de la fuente respecto a la horizontal.
        /// </summary>
        public double ivvalAnguloFontRespectoAHorizontal { get; set; }

        public EjePref() { }

        /// <summary>
        /// Sets only ivblnVerTicks, whatever the argument is; the other options stay false, null or
        /// zero.
        /// </summary>
        public EjePref(bool vivblnCargarDefault) {
            // default específicos de Axis:
            ivblnVerTicks = true;
        }
    }
}
