using System;

namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Decryption of the values SPAC V2 stores encrypted (marked CRYPTO). Its key is not part of
    /// this code base, so Decrypt refuses.
    /// </summary>
    public static class EncDec
    {
        public static string Decrypt(string vivstr, string vivstrKey)
        {
            throw new NotSupportedException("EncDec: the decryption key is not available.");
        }
    }
}
