/*
 * A list box with a preset look. Its Colorear switches between the pattern's data panel and input
 * box colour pairs, chosen by the background of the parent or, when that is transparent, the
 * grandparent.
 */
using System.Drawing;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class miclst : ListBox, IColorable
    {
		public miclst()
		{
			BackColor = Color.FromArgb(215, 212, 162);
			ForeColor = System.Drawing.Color.Black;
			Font = FontHelper.GetFontRegular(9.0f);
		}

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{

			Control control = this.Parent;
			if (Parent != null) if (control.BackColor == Color.Transparent) control = control.Parent;

			BackColor = control != null ? control.BackColor : BackColor;
			// On a data panel, the list takes the input box colours, so it contrasts with the
			// panel.
			if (vioColorPattern.ioClrBGDataPanel == BackColor)
			{
				BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
				ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
			}
			else
			{
				BackColor = vioColorPattern.ioClrBGDataPanel;
				ForeColor = vioColorPattern.ioClrFGDataPanel;
			}
			Invalidate();
		}

		#endregion
	}
}
