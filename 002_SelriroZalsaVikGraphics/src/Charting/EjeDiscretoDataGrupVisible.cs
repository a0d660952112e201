using Selriro.MileVex.UiBrDc.Stat;

namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>
    /// Data Grup Discreto que debe dibujarse alineado de acuerdo con cómo se ha creado.
    /// </summary>
    public class EjeDiscretoDataGrupVisible {
        /// <summary>
        /// Immutable once built: the group and its visible tick window are fixed at construction
        /// and exposed read-only.
        /// </summary>
        IDataGrupDiscreto mioDataGrup;
        int mivnumTickDesde;
        int mivnumTicksVisibles;

        /// <summary>
        /// No range check is made here, so the caller must pass a tick number from 1 and a positive
        /// count of visible ticks.
        /// </summary>
        public EjeDiscretoDataGrupVisible(IDataGrupDiscreto vioAgrup, int vivnumTickDesde, int vivnumTicksVisibles) {
            mioDataGrup = vioAgrup;
            mivnumTickDesde = vivnumTickDesde;
            mivnumTicksVisibles = vivnumTicksVisibles;
        }

        public IDataGrupDiscreto ioDataGrup {
            get { return mioDataGrup; }
        }

        /// <summary>
        /// Primer tick de los que se han de dibujar de este grup de datos.
        /// Base 1
        /// </summary>
        public int ivnumTickDesde {
            get {
                return mivnumTickDesde;
            }
        }

        /// <summary>
        /// Número de ticks a dibujar de cada grup de datos.
        /// </summary>
        public int ivnumTicksVisibles {
            get {
                return mivnumTicksVisibles;
            }
        }
    }
}
