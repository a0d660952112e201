/*
 * A WinForms rich-text box that stores a text colour and an optional highlight colour as RtfColor
 * values and applies each to the current selection by colour name. Colorear paints the whole box
 * in the ColorPattern's input-box colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Rich-text box whose text and highlight colours are chosen from the RTF colour table.
    /// </summary>
    public class micrtf : RichTextBox, IColorable
    {
        RtfColor? mieHiglightColor;
        RtfColor mieTextColor = RtfColor.Black;

        public RtfColor? HiglightColor
        {
            get { return mieHiglightColor; }
            set
            {
                mieHiglightColor = value;
                // The colour is looked up by the name of the RtfColor member. Null falls back to
                // the box's own BackColor, which removes the highlight from the selection.
                SelectionBackColor = value.HasValue ? Color.FromName(value.ToString()) : BackColor;
            }
        }

        public RtfColor TextColor
        {
            get { return mieTextColor; }
            set
            {
                mieTextColor = value;
                // Only the current selection is recoloured, and text typed there afterwards takes
                // this colour.
                SelectionColor = Color.FromName(value.ToString());
            }
        }

        public void Colorear(ColorPattern vioColorPattern)
        {
            BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
            ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
        }
    }
}
