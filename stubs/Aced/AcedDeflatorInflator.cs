// Stand-in for the AcedUtils compression library (AcedDeflator/AcedInflator), which no registry
// serves. DeflateStream does the work, behind a 4-byte length header; blobs written by the real
// library are not read.
using System;
using System.IO;
using System.IO.Compression;

namespace Selriro.MileVex.BrDc
{
    public class AcedDeflator
    {
        public static readonly AcedDeflator Instance = new AcedDeflator();

        public byte[] Compress(byte[] src, int idx, int len, AcedCompressionLevel level, int beforeGap, int afterGap)
        {
            var ms = new MemoryStream();
            ms.Write(new byte[beforeGap], 0, beforeGap);
            ms.Write(BitConverter.GetBytes(len), 0, 4);
            // Any level other than Store gets DeflateStream's Optimal setting, so levels that
            // differ in the library act alike here.
            using (var ds = new DeflateStream(ms, level == AcedCompressionLevel.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal, true))
                ds.Write(src, idx, len);
            ms.Write(new byte[afterGap], 0, afterGap);
            return ms.ToArray();
        }
    }

    public class AcedInflator
    {
        public static readonly AcedInflator Instance = new AcedInflator();

        public byte[] Decompress(byte[] src, int idx, int beforeGap, int afterGap)
        {
            int len = BitConverter.ToInt32(src, idx);
            var res = new byte[beforeGap + len + afterGap];
            using (var ds = new DeflateStream(new MemoryStream(src, idx + 4, src.Length - idx - 4), CompressionMode.Decompress))
            {
                int read = 0, n;
                while (read < len && (n = ds.Read(res, beforeGap + read, len - read)) > 0) read += n;
            }
            return res;
        }
    }
}
