/*
 * A single-line text box with a Verdana 9 default font and a write-only switch to struck-through
 * text. Its Colorear chooses a colour pair that contrasts with the nearest non-transparent parent.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public   class mictxt : TextBox, IColorable
    {

        Font mioFont = null;

        //--------------------------------------------------
        public mictxt(): base()
        {
            // mioFont is the fallback the Font setter uses for null and Control.DefaultFont, and
            // the baseline that ShouldSerializeFont compares against.
            mioFont = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point);
            Font = mioFont;
            BackColor = Color.FromArgb(215, 212, 162);
            ForeColor = Color.Black;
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
                // Null or the shared default font map to mioFont, so ResetFont, which assigns
                // null, restores the current mioFont.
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
            // The designer writes Font only when it differs from mioFont.
            return !(Font.Equals(mioFont));
        }

        //--------------------------------------------------
        public bool  ivblnBorrado
        {
            // Replaces mioFont as well as the current font, so a later ResetFont or default-font
            // assignment keeps the struck-through or regular choice.
            set
            {
              if (value == true)
                {
                    mioFont = new Font("Verdana", 9f, FontStyle.Strikeout, GraphicsUnit.Point);
                }
                else
                {
                    mioFont = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point);
                }

                Font = mioFont;
                Invalidate();
            }
        }
        //------------------  ------------------------------------------
        public void Colorear(ColorPattern vioColorPattern)
        {
            // A transparent parent is skipped one level so the real background decides the
            // contrast.
            Control ControlPadre = Parent;

            if (Parent != null)
                if (ControlPadre.BackColor == Color.Transparent)
                    ControlPadre = ControlPadre.Parent;

            // Copying the parent's colour first makes the comparison below run against the
            // container; with no container the box's own BackColor is compared. For example,
            // inside a transparent panel on a data-panel-coloured form, the box takes the
            // ioClrBGFormYBGInputDataBox and ioClrFGTitleYInputDataBox pair.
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
