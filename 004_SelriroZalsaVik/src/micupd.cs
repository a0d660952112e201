using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using Selriro.MileVex;
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    #region micupd
    /// <summary>
    /// Numeric spinner that applies the same theme rule as mictxtVal.
    /// </summary>
    public class micupd : NumericUpDown, IColorable
    {
        #region Constructor
        public micupd()
            : base()
        {
            this.BackColor = Color.FromArgb(215, 212, 162);
            this.ForeColor = Color.Black;
            

            this.Font = FontHelper.GetFontRegular(9);
            
        }
        #endregion



        #region Colorear
        public void Colorear(ColorPattern vioColorPattern)
        {
            // Needs a parent, or this throws. A transparent parent is not skipped, unlike in
            // mictxtVal.
            // Uses input-box colors on a data-panel background and data-panel colors anywhere
            // else.
            if (vioColorPattern.ioClrBGDataPanel == this.Parent.BackColor)
            {
                this.BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
                this.ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
            }
            else
            {
                this.BackColor = vioColorPattern.ioClrBGDataPanel;
                this.ForeColor = vioColorPattern.ioClrFGDataPanel;
            }
            this.Invalidate();
        }
        #endregion
    }
    #endregion
}
