/*
 * Objects implementing Colorear apply a given ColorPattern to themselves.
 */
namespace Selriro.ZalsaVik {
    public interface IColorable {
        void Colorear(ColorPattern vioColorPattern);
    }
}
