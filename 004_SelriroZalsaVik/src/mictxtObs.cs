/*
 * A multiline observation box with a vertical scroll bar that normalises line breaks when text is
 * assigned. It keeps a fixed default font and colours, and its Colorear picks a colour pair by the
 * same contrast rule as the other text boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public   class mictxtObs : TextBox, IColorable
    {

        Font mioFont = null;

        //--------------------------------------------------
        public mictxtObs(): base()
        {
           // mioFont is never assigned in this class, so the Font setter's fallback for null or
           // the default font is null.
           Font = FontHelper.GetFontRegular(9);
           BackColor =  Color.FromArgb( 215, 212, 162 );
           ForeColor =  Color.Black;
			// Multiline must be on for the CRLF conversion in Text to produce visible line breaks.
			Multiline = true;
            ScrollBars = ScrollBars.Vertical;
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
            get
            {
                return base.Text;
            }
            set
            {
                // A multiline TextBox breaks lines on \r\n, so bare \n is converted and "a\nb" is
                // stored as "a\r\nb". If the value already contains any \r\n, nothing is replaced,
                // and mixed input keeps its bare \n. Null goes straight to the base setter.
                if (value != null)
                    if (!value.Contains(Environment.NewLine))
                        value = value.Replace("\n","\r\n");
                        
                base.Text = value;
            }
        }
//------------------  ------------------------------------------
        public void Colorear(ColorPattern vioColorPattern)
        {
            // Same contrast rule as the other text boxes.
            Control ControlPadre = Parent;

            if (Parent != null)
                if (ControlPadre.BackColor == Color.Transparent)
                    ControlPadre = ControlPadre.Parent;

            // Copying the container's colour first makes the test below compare against it; with
            // no container, the box keeps and compares its own colour.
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
