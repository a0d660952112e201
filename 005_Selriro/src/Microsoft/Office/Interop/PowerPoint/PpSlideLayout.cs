using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.PowerPoint {
    /// <summary>
    /// Embedded interop copy of PowerPoint's slide layout enum: only the blank layout is used.
    /// PowerPoint itself is reached late-bound, by name, so no other PowerPoint type is declared.
    /// </summary>
    [TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.PpSlideLayout")]
    public enum PpSlideLayout {
        ppLayoutBlank = 12
    }
}
