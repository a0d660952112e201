/*
 * Control chart types with explicit, gapped codes, fixed so that reordering members doesn't change
 * them; TipoIndefinido is 0, so it is also the default.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum eTipoGrafCont {
        TipoIndefinido = 0,
        RunChart = 5,
        XR = 10,
        XM = 12,
        Xs = 15,
        XRm = 20,
        XRmTbE = 30,
        X = 40,
        XInd = 42,
        R = 45,
        Rm = 50,
        s = 55,
        p = 100,
        np = 105,
        u = 110,
        c = 120,
        ThreeWayR = 200,
        ThreeWayS = 210,
        CUSUM = 300,
        EWMA = 310
    }
}
