/*
 * Signature for handlers receiving the source and an EjeDiscreto axis; the parameter keeps the
 * name vioEjeContinuo.
 */
namespace Selriro.ZalsaVik.Graphics.Charting.Eje {
    public delegate void EjeDiscretoSelEventHandler(object vioSource, EjeDiscreto vioEjeContinuo);
}
