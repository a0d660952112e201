/*
 * A WinForms button in the 9-point regular font that takes the ColorPattern's input-box colours in
 * Colorear. IsFlat switches between the flat and standard styles, and IsPressed is a stored flag
 * that also sets the flat border width.
 */
using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Command button in the form colours; IsFlat draws it flat, IsPressed keeps it drawn pressed.
    /// </summary>
    public class miccmd : Button, IColorable
    {
        bool mivblnPressed;

        public miccmd()
        {
            Font = FontHelper.GetFontRegular(9.0f);
        }

        public bool IsFlat
        {
            get { return FlatStyle == FlatStyle.Flat; }
            set { FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; }
        }

        public bool IsPressed
        {
            get { return mivblnPressed; }
            set
            {
                mivblnPressed = value;
                // A border width of 2 marks the pressed state and 1 the normal one.
                FlatAppearance.BorderSize = value ? 2 : 1;
            }
        }

        /// <summary>
        /// Virtual so that subclasses such as miccmdSel can skip the background and keep their own.
        /// </summary>
        public virtual void Colorear(ColorPattern vioColorPattern)
        {
            BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
            ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
        }
    }
}
