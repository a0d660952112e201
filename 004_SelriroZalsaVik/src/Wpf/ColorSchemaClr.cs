namespace Selriro.ZalsaVik.Wpf
{
    public class ColorSchemaClr
    {
        /// <summary>
        /// Color asociado al ColorSchema
        /// </summary>
        public System.Windows.Media.Color ioClr { get; set; }
        /// <summary>
        /// 0 => BlackContrast; 1 => DarkContrast; 2 => BarMediumContrast; 3 =>LightContrast; 4 => WhiteContrast
        /// </summary>
        public bool[] avblnContrastes { get; set; }

        public ColorSchemaClr()
        {
            // Always five entries, one per contrast level listed above, all false at first.
            this.avblnContrastes = new bool[5];
        }
    }
}
