namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Wingdings box characters: Char168 an empty box, Char254 a checked box.
    /// </summary>
    public static class CharSym
    {
        public const char Char168 = (char)168;
        public const char Char254 = (char)254;
    }
}
