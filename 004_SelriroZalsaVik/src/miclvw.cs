/*
 * A list view with a preset look whose Colorear picks contrasting colours from the pattern based
 * on the parent's background.
 */
using System.Drawing;
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class miclvw : ListView, IColorable
    {
		public miclvw()
		{
			BackColor = Color.FromArgb(215, 212, 162);
			ForeColor = System.Drawing.Color.Black;
			Font = FontHelper.GetFontRegular(9.0f);
		}

		#region IColorable Miembros

		public void Colorear(ColorPattern vioColorPattern)
		{

			// Needs a parent and does not look past a transparent one.
			if (vioColorPattern.ioClrBGDataPanel == Parent.BackColor)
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
