/*
 * Dash patterns with explicit codes; no member is 0, so an unset value matches none of them.
 */
namespace Selriro.ZalsaVik.Graphics.Shapes {
    // MS Http://msdn.microsoft.com/en-us/library/System.Windows.Media.DashStyle(v=vs.110).aspx
    public enum eDashStyle {
        Solid=10,
        Dash=20,
        Dot=25,
        DashDot=30,
        DashDotDot=40
    }
}
