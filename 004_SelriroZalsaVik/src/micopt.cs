/*
 * A transparent radio button whose Colorear changes only the text colour, based on the background
 * of the parent or, if that is transparent, the grandparent.
 */
using System.Drawing;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class micopt : RadioButton, IColorable
    {
		public micopt()
		{
			BackColor = Color.Transparent;
			ForeColor = System.Drawing.Color.Black;
			Font = FontHelper.GetFontRegular(9.0f);
		}

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{
			Control control = this.Parent;
			if (Parent != null) if (control.BackColor == Color.Transparent) control = control.Parent;
			// With no effective parent, or one not on a data panel, the title colour is used.
			if (control != null && vioColorPattern.ioClrBGDataPanel == control.BackColor)
			{
				ForeColor = vioColorPattern.ioClrFGDataPanel;
			}
			else
			{
				ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox ;
			}
			Invalidate();
		}

		#endregion
	}
}
