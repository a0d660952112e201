/*
 * Gives the check box its font and, in Colorear, the data-panel foreground when the background
 * behind it equals the pattern's data-panel background, otherwise the title/input foreground.
 */
using System.Drawing;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Check box whose text takes the foreground that matches the background behind it.
    /// </summary>
    public class micchk : CheckBox, IColorable
    {
        public micchk()
        {
            Font = FontHelper.GetFontRegular(9.0f);
        }

        public void Colorear(ColorPattern vioColorPattern)
        {
            Control control = Parent;
            // Looks one level past a transparent parent, since that parent's own parent supplies
            // the color that shows.
            if (control != null && control.BackColor == Color.Transparent) control = control.Parent;
            if (control != null && vioColorPattern.ioClrBGDataPanel == control.BackColor)
                ForeColor = vioColorPattern.ioClrFGDataPanel;
            else
                ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
        }
    }
}
