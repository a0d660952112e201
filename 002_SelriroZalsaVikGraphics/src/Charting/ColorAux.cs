using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public static class ColorAux {
        /// <summary>Black on light colours, white on dark ones (perceived luminance over one half).</summary>
        public static Color ioClrBWContrastandoCon(Color vioClr) {
            return 0.299 * vioClr.R + 0.587 * vioClr.G + 0.114 * vioClr.B > 127.5 ? Colors.Black : Colors.White;
        }
    }
}
