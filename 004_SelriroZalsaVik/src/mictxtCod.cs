/*
 * A single-line code entry box limited to 12 characters. It upper-cases letters as they are typed,
 * drops keys outside a small allowed set and returns its text trimmed. Its font handling,
 * strike-through switch and Colorear follow the same rules as mictxt, except that the non-struck
 * font here is bold Verdana 10.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class mictxtCod : TextBox, IColorable
    {

        Font mioFont = null;

        //--------------------------------------------------
        public mictxtCod(): base()
        {
            // mioFont is assigned only by ivblnBorrado; until then, the Font setter's fallback for
            // null or the default font is null.
            Font = FontHelper.GetFontRegular(10);
            BackColor = Color.FromArgb( 215, 212, 162 );
            ForeColor = Color.Black;
            Multiline = false;
            // MaxLength counts the raw text, before the Trim applied in the getter.
            MaxLength = 12;
        }
        //--------------------------------------------------
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                if (value == null) 
                    base.Font = mioFont;
                else
                  {
                  if (value == System.Windows.Forms.Control.DefaultFont)
                
                            base.Font = mioFont;
                        else 
                            base.Font = value;
                    }
                }
            }
        //--------------------------------------------------
        public override void ResetFont()
        {
            Font = null;
        }
        //--------------------------------------------------
        private bool ShouldSerializeFont()
        {
            return !(Font.Equals(mioFont));
        }

        //--------------------------------------------------
        public override string Text
        {
            set
            {
                base.Text = value;
            }
            get
            {
                // Leading and trailing spaces are dropped on read, so "  AB12 " comes back as
                // "AB12"; the stored text keeps them.
                return base.Text.Trim();
            }
        }

        //--------------------------------------------------
        protected override  void OnKeyPress(KeyPressEventArgs e)
        {
            // Characters from 'a' up to code 172 are shifted down by 32, so 'q' (113) becomes 'Q'
            // (81). Any other character outside A–Z, 0–9, + - . /, backspace and control character
            // 0x18 is marked handled and returns before the base handler, so it never reaches the
            // box.
            if ((e.KeyChar >= 'a') && (e.KeyChar <= 172))
                e.KeyChar = (char)(e.KeyChar - 32);
            else if ((e.KeyChar < 'A' || e.KeyChar > 'Z') && (e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '+') && (e.KeyChar != '-') && (e.KeyChar != '.') && (e.KeyChar != '\x0018') && (e.KeyChar != '/') && (e.KeyChar != '\x0008'))
            {
                // si no es ningun caracter que me interesa lo descarto.
                e.Handled = true;
                return;
            }

            base.OnKeyPress(e);
        }
        //--------------------------------------------------
        public bool  ivblnBorrado
        {
            set
            {
                if (value == true)
                {
                    mioFont = new Font("Verdana", 10f, FontStyle.Strikeout, GraphicsUnit.Point);
                }
                else
                {
                    // Clearing the strike-through sets bold Verdana 10, which also becomes the
                    // reset target in place of the constructor's font.
                    mioFont = new Font("Verdana", 10f, FontStyle.Bold, GraphicsUnit.Point);
                }

                Font = mioFont;
                Invalidate();
            }
        }
        //------------------  ------------------------------------------
        public void Colorear(ColorPattern vioColorPattern)
        {
            Control ControlPadre = Parent;

            if (Parent != null)
                if (ControlPadre.BackColor == Color.Transparent)
                    ControlPadre = ControlPadre.Parent;

            // Same contrast rule as mictxt: skip one transparent parent level, copy the
            // container's colour, then pick the pair that differs from it.
            BackColor = ControlPadre != null ? ControlPadre.BackColor : BackColor;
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
    }
}
