/*
 * A WinForms combo box that starts in the 9-point regular font from FontHelper and takes its
 * background and text colours from the ColorPattern passed to Colorear.
 */
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Combo box in the input-box colours.
    /// </summary>
    public class miccbo : ComboBox, IColorable
    {
        public miccbo()
        {
            Font = FontHelper.GetFontRegular(9.0f);
        }

        public void Colorear(ColorPattern vioColorPattern)
        {
            BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
            ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
        }
    }
}
