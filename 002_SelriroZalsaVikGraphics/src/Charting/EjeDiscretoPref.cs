/*
 * Holds the first visible tick and the number of visible ticks for a discrete axis, optionally
 * preset to 1 and 1.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public class EjeDiscretoPref : IEjeDiscretoPref {
        public int ivnumTicksVisibles { get; set; }

        public int ivnumTickDesde { get; set; }

        public EjeDiscretoPref() { }

        public EjeDiscretoPref(bool vivblnCargarDefault) {
            if (vivblnCargarDefault) {
                ivnumTicksVisibles = 1;
                ivnumTickDesde = 1;
            }
        }
    }
}
