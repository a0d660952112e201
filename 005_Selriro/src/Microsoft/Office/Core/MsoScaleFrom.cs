using System.Runtime.InteropServices;
namespace Microsoft.Office.Core {
    /// <summary>
    /// Embedded interop copy of the Office enum, as MsoTriState.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoScaleFrom")]
    public enum MsoScaleFrom {
        msoScaleFromTopLeft = 0
    }
}
