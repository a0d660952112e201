/*
 * Local copy of the Office text-orientation enum, marked with TypeIdentifier so it stands in for
 * the interop type. COM receives the integer itself, so each value must stay exactly as listed,
 * for example vertical 5 and mixed -2.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
namespace Microsoft.Office.Core {
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTextOrientation")]
    public enum MsoTextOrientation {
        msoTextOrientationMixed = -2,
        msoTextOrientationHorizontal = 1,
        msoTextOrientationUpward = 2,
        msoTextOrientationDownward = 3,
        msoTextOrientationVerticalFarEast = 4,
        msoTextOrientationVertical = 5,
        msoTextOrientationHorizontalRotatedFarEast = 6
    }
}
