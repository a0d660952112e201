using Microsoft.Win32;
using System;


namespace Selriro.MileVex.UiBrDc
{
    /// <summary>
    /// Keeps per-user settings as registry values under one HKCU key, using the filename as the
    /// value name.
    /// </summary>
    public static class StorageHelper
    {
        public static void Save(string filename, string content)
        {
            // SetValue creates the key if it is missing. A null content throws.
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Cylador\Spac2", filename, content);
        }


        /// <summary>
        /// Carga un Registry value
        /// </summary>
        /// <param name="vivstrDefault">Valor por Defecto (si no existe el Key !)</param>
        public static string Load(string filename, string vivstrDefault)
        {
            // GetValue returns null when the key is missing. An empty stored value also falls back
            // to the default below.
            string returnvalue = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Cylador\Spac2", filename, vivstrDefault));
            if (string.IsNullOrEmpty(returnvalue))
            {
                returnvalue = vivstrDefault;
            }
            return returnvalue;
        }

        public static void SaveBinary(string filename, byte[] content)
        {
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Cylador\Spac2", filename, content, RegistryValueKind.Binary);
        }

        /// <summary>
        /// Null when nothing was saved under that name.
        /// </summary>
        public static byte[] LoadBinary(string filename)
        {
            return Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Cylador\Spac2", filename, null) as byte[];
        }

        /// <summary>
        /// The text with every character that a file name can't hold replaced by '_'.
        /// </summary>
        public static string GetFileNameFriendly(string vivstr)
        {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars()) vivstr = vivstr.Replace(c, '_');
            return vivstr;
        }
    }


}
