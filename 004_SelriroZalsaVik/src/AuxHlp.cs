namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Opens a help document: the address plus its extension, with the program the system uses.
    /// </summary>
    public static class AuxHlp
    {
        public static void DispararHlp(string vivstrUrl, string vivstrExt)
        {
            System.Diagnostics.Process.Start(vivstrUrl + "." + vivstrExt);
        }
    }
}
