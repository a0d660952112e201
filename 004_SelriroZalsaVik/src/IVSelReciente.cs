using System.Collections.Generic;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// A recent pick of gifGSel2: its text and its keys by key name.
    /// </summary>
    public class IVSelReciente
    {
        public string ivstrDescripcion { get; set; }
        public Dictionary<string, string> coKeys { get; set; }
    }
}
