using System.Runtime.InteropServices;
namespace Microsoft.Office.Core {
    /// <summary>
    /// Office tri-state, embedded as 002 embeds it (002's copy is a local interop type, which the
    /// compiler does not share across assemblies). msoTrue is -1, as COM's VARIANT_TRUE.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoTriState")]
    public enum MsoTriState {
        msoTrue = -1,
        msoFalse = 0
    }
}
