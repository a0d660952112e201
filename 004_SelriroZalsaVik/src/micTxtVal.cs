/*
 * A right-aligned text box that keeps a numeric value in step with its text. Each text change is
 * parsed as Int16, Int32 or double, chosen by ieTipoNumero, and stored in mivvalValor. Writing
 * Valor formats the number back into Text, which triggers that same parse. Colorear picks its
 * colors by comparing the parent's background against a color pattern.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using Selriro.MileVex;
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.Fonts;
using Selriro.MileVex.UiBrDc.Math;


namespace Selriro.ZalsaVik
{
    #region mictxtVal
    public class mictxtVal : TextBox, IColorable
    {
        /// <summary>
        /// Selects the parser used in OnTextChanged and the formatting used by the Valor setter.
        /// </summary>
        eTipoNumero mieTipoNumero = eTipoNumero.Double_val;
        /// <summary>
        /// Holds the last successfully parsed number; a failed parse leaves it unchanged.
        /// </summary>
        double mivvalValor = 0;

        #region mictxtVal
        public mictxtVal()
            : base()
        {
            this.BackColor = Color.FromArgb(215, 212, 162);
            this.ForeColor = Color.Black;
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            
            mieTipoNumero = eTipoNumero.Double_val;
            this.Font = FontHelper.GetFontRegular(9);
        }
        #endregion

        #region OnTextChanged
        /// <summary>
        /// Empty or all-space text counts as 0, so clearing the box sets the value to 0.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            string pivstr = Text.Trim();
            if (pivstr == "")
                pivstr = "0";

            bool pivblnSucces = false;
            int pivnumL = pivstr.Length;
            System.Globalization.NumberStyles pivNumberStyle = 
         System.Globalization.NumberStyles.AllowLeadingWhite |
         System.Globalization.NumberStyles.AllowTrailingWhite |
         System.Globalization.NumberStyles.AllowLeadingSign |
         System.Globalization.NumberStyles.AllowTrailingSign |
         System.Globalization.NumberStyles.AllowDecimalPoint |
         System.Globalization.NumberStyles.AllowThousands |
         System.Globalization.NumberStyles.AllowExponent;

            switch (mieTipoNumero)
            {
                case eTipoNumero.Int16_nro:
                    {
                        Int16 pivvalVal;
                        // The null provider means the current culture supplies the sign, thousands
                        // and decimal symbols.
                        pivblnSucces = Int16.TryParse(pivstr, 
                                pivNumberStyle, null, out pivvalVal);
                        if (pivblnSucces)
                            mivvalValor = pivvalVal;
                    }
                    break;
                case eTipoNumero.Int32_num:
                    {
                        Int32 pivvalVal;
                        pivblnSucces = Int32.TryParse(pivstr, 
                                pivNumberStyle, null, out pivvalVal);
                        if (pivblnSucces)
                            mivvalValor = pivvalVal;
                    }
                    break;
                case eTipoNumero.Double_val:
                default:
                    {
                        // Here only a result with a value replaces the stored number.
                        double? pivdblnResp = MathAux.Val(pivstr);
                        if (pivdblnResp.HasValue)
                            mivvalValor = pivdblnResp.Value;
                    }
                    break;
            }

            // The value is updated before the base call, so TextChanged handlers already see the
            // new value.
            base.OnTextChanged(e);
        }
        #endregion

        #region OnKeyPress
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // In integer modes, typed comma and period keys are swallowed. Pasted text is not
            // filtered here.
            if (mieTipoNumero != eTipoNumero.Double_val)
            {
                if ((e.KeyChar == ',') || (e.KeyChar == '.'))
                {
                    e.Handled = true;
                }

            }

            base.OnKeyPress(e);
        }
        #endregion


        #region Propieties
        #region ieTipoNumero
        /// <summary>
        /// Changing the type does not reparse the current text; the value follows the new type only
        /// after the next text change.
        /// </summary>
        [DefaultValue(eTipoNumero.Double_val)]
        [Category("Appearance")]
        public eTipoNumero ieTipoNumero
        {
            get
            {
                return mieTipoNumero;
            }
            set
            {
                mieTipoNumero = value;
            }
        }
        #endregion


        #region Valor
        [Category("Appearance")]
        [DefaultValue(0)]
        [Description("Convert it to integer when necesary.")]
        public double Valor
        {
            get
            {
                return mivvalValor;
            }
            set
            {
                // The field is set first, but the Text assignment below reparses and overwrites
                // it. In integer modes Convert rounds, so setting 2.7 stores 3. Values outside the
                // Int16 or Int32 range make Convert throw an OverflowException.
                mivvalValor = value;

                
                switch (mieTipoNumero)
                {
                    case eTipoNumero.Double_val:
                        {
                            this.Text = mivvalValor.ToString();
                        }
                        break;
                    default:
                        {
                            if (mieTipoNumero == eTipoNumero.Int16_nro)
                                this.Text = System.Convert.ToInt16(mivvalValor).ToString("");
                            else
                                this.Text = System.Convert.ToInt32(mivvalValor).ToString("");
                        }
                        break;
                }

            }
        }
        #endregion
        #endregion






        #region Colorear
        /// <summary>
        /// A parent is required. A transparent parent is skipped one level up to find the visible
        /// background.
        /// </summary>
        public void Colorear(ColorPattern vioColorPattern)
        {
            Control pioParent = this.Parent;
            if (this.Parent != null)
                if (pioParent.BackColor == Color.Transparent)
                    pioParent = pioParent.Parent;
            // This first assignment only supplies the value for the comparison below, and both
            // branches overwrite it.
            this.BackColor = pioParent.BackColor;

            // On a data-panel background the control takes input-box colors; on any other
            // background it takes data-panel colors, so it stands out either way.
            if (vioColorPattern.ioClrBGDataPanel == this.BackColor)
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
