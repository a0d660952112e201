/*
 * A tree view with a fixed default font and colours. It switches between two colour pairs from a
 * ColorPattern, depending on its parent's background.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public   class mictvw : TreeView, IColorable
    {
        Font mioFont = null;
        //--------------------------------------------------
        public mictvw():base()
        {
          Font = FontHelper.GetFontRegular(10);
          BackColor = Color.FromArgb( 215, 212, 162 );
          ForeColor = Color.Black;
        }

        //--------------------------------------------------
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // A null font or the shared Control.DefaultFont is replaced by mioFont; ResetFont
                // relies on this by assigning null.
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

        //------------------  ------------------------------------------
        public void Colorear(ColorPattern vioColorPattern)
        {
            // Reads Parent.BackColor directly, so the control must already be in a container. If
            // the parent shows the data-panel colour, the tree uses the form and title colours to
            // stand out; otherwise it uses the data-panel pair.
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

            this.Invalidate();
        }

    }
    
}
