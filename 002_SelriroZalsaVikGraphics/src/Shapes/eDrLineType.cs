/*
 * Line segment kind: straight, quadratic Bézier or cubic Bézier, coded 10, 20 and 30.
 */
namespace Selriro.ZalsaVik.Graphics.Shapes {
    public enum eDrLineType {
        Straight=10,
        BezierQuadratic=20,
        BezierCubic=30
    };
}
