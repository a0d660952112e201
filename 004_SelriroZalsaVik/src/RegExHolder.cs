using System;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Both properties start as null. This class only stores the pattern and message and does not
    /// check input itself.
    /// </summary>
    public class RegExHolder
    {
        #region propiedades
        /// <summary>
        /// RegEx que debe cumplir el input, o null
        /// </summary>
        public String ivstrRegEx { get; set; }
        /// <summary>
        /// mensaje que se muestra cuando el texto no cumple el ivstrRegEx, o null.
        /// </summary>
        public string ivstrMsgInvalidRegEx { get; set; }
        #endregion
    }
}
