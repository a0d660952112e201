/*
 * Local copy of the Office MsoScaleFrom enum. TypeIdentifier makes the runtime treat it as the
 * same type as the interop enum, so COM calls accept it without the full interop assembly.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
namespace Microsoft.Office.Core {
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoScaleFrom")]
    public enum MsoScaleFrom {
        msoScaleFromTopLeft,
        msoScaleFromMiddle,
        msoScaleFromBottomRight
    }
}
