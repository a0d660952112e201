/*
 * Empty style type for a discrete axis, with no settings.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public class EjeDiscretoStyle : IEjeDiscretoStyle {
        public EjeDiscretoStyle() { }

        public EjeDiscretoStyle(bool vivblnCargarDefault) {

        }
    }
}
