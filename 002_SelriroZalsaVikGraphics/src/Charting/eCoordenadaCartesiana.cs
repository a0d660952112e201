/*
 * Names the three Cartesian axes; X is 0, so it is the default value.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum eCoordenadaCartesiana {
        X,
        Y,
        Z
    }
}
