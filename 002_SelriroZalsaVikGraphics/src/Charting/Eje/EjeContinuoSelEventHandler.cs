/*
 * Signature for handlers told of a selection, receiving the source and the selected EjeContinuo
 * axis.
 */
namespace Selriro.ZalsaVik.Graphics.Charting.Eje {
    public delegate void EjeContinuoSelEventHandler(object vioSource, EjeContinuo vioEjeContinuo);
}
