using System.IO;

namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Paths for new files in the user's temporary folder; without an extension the caller adds its own.
    /// </summary>
    public static class TmpFileMgr
    {
        public static string GetTmpFile()
        {
            return Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
        }

        public static string GetTmpFile(string vivstrExt)
        {
            return GetTmpFile() + "." + vivstrExt;
        }
    }
}
