/*
 * A data grid that builds read-only columns from a list of FldGrd descriptions and recolours
 * itself from a ColorPattern. PrepararGrilla clears the columns, unbinds the data source and
 * creates one check box or text box column per description. Columns whose bound name contains a
 * dot get their cell values from micgrd_CellFormatting through reflection. Colorear styles only
 * the columns present at the time of the call, so it has to run after PrepararGrilla.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Fonts;

namespace Selriro.ZalsaVik
{
    public class micgrd: DataGridView, IColorable
    {
        public micgrd()
        {
            BackColor = Color.FromArgb(215, 212, 162);
			ForeColor = System.Drawing.Color.Black;
            // Without this, the system visual style would override the header cell colours set in
            // Colorear.
            EnableHeadersVisualStyles = false;
            RowHeadersWidth = 25;
            Font = FontHelper.GetFontRegular(9.0f);
        }

        public void PrepararGrilla(List<FldGrd> vcoFldGrdActuals)
        {
            Columns.Clear();
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoGenerateColumns = false;

            // Because DataSource is set to null, the caller has to bind the grid again after the
            // columns are built; with AutoGenerateColumns false, that binding adds no columns of
            // its own.
            var ldtsrc = DataSource;
            DataSource = null;

            DataGridViewColumn ldcol = null;
            foreach (FldGrd loFldGrd in vcoFldGrdActuals)
            {
                // Characters 2 to 4 of the field name choose the column type: a name like "abblnX"
                // gets a check box column. A name shorter than five characters makes Substring
                // throw ArgumentOutOfRangeException.
                if (loFldGrd.ivcodFldEnDV.Substring(2, 3) == "bln")
                {
                    ldcol = new DataGridViewCheckBoxColumn();
                    ldcol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                else
                {
                    ldcol = new DataGridViewTextBoxColumn();
                    // An alignment outside these three cases keeps the default cell alignment;
                    // only left-aligned columns wrap their text.
                    switch (loFldGrd.ieAlignment)
                    {
                        case HorizontalAlignment.Center:
                            ldcol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            break;
                        case HorizontalAlignment.Left:
                            ldcol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            ldcol.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
                            break;
                        case HorizontalAlignment.Right:
                            ldcol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                    }

                }
                ldcol.Name = "micgrc" + loFldGrd.ivcodFldEnDV;
                ldcol.DataPropertyName = loFldGrd.ivcodFldEnDV;
                // A dotted name such as "Abc.Def" is not bound directly; its value is supplied
                // when the cell is formatted.
                if (loFldGrd.ivcodFldEnDV.Contains(".")) {
                    CellFormatting += micgrd_CellFormatting;
                }
                ldcol.ReadOnly = true;
                ldcol.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                if (!string.IsNullOrEmpty(loFldGrd.ivnomCaption)) ldcol.HeaderText = loFldGrd.ivnomCaption;
                else ldcol.HeaderText = loFldGrd.ivnomFld;
                // The cast to int truncates the width, so 80.9 pixels gives a column 80 wide.
                ldcol.Width = (int)loFldGrd.ivnroAnchoEnPixels;
                ldcol.ToolTipText = loFldGrd.ivnomFld;
                Columns.Add(ldcol);
            }
        }
        private void micgrd_CellFormatting(object sender,DataGridViewCellFormattingEventArgs e) {
            // The handler fires for every column. Column names are "micgrc" plus the bound name,
            // so a dot in the name marks a dotted column.
            if (!Columns[e.ColumnIndex].Name.Contains(".")) return;

            var ldst = Columns[e.ColumnIndex].DataPropertyName.Split('.');
            // Rows without a bound item, such as the new row, keep the default value.
            if (Rows[e.RowIndex].DataBoundItem == null) return;
            var ldt = Rows[e.RowIndex].DataBoundItem.GetType();
            // Only the first two segments are used. Example: DataPropertyName "Abc.Def" on an item
            // whose type is named "VAbc" shows that item's Def property. Items of any other type
            // keep the default formatting.
            if (ldt.Name == "V" + ldst[0]) {
                // DeclaredOnly limits the lookup to public instance properties declared on the
                // item's own type; inherited ones are not found.
                e.Value = ldt.InvokeMember(ldst[1], System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | 
                                System.Reflection.BindingFlags.Instance | 
                                System.Reflection.BindingFlags.GetProperty, null, Rows[e.RowIndex].DataBoundItem, null);
            }            
        }

        public void Colorear(ColorPattern vioColorPattern)
		{
			Control control = this.Parent;
			if (Parent != null) if (control.BackColor == Color.Transparent) control = control.Parent;

			// The effective parent background becomes the grid's BackColor and decides the scheme.
			// That is the grandparent's background when the parent is transparent; when there is
			// no such control, the current BackColor is kept.
			this.BackColor = control != null ? control.BackColor : this.BackColor;

			// On a data panel, the cells take the input box colours and the headers take the panel
			// colours. Otherwise the two are swapped, so the headers contrast with the cells
			// either way.
			if (vioColorPattern.ioClrBGDataPanel == this.BackColor)
			{
				DefaultCellStyle.BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
				DefaultCellStyle.ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
				BackgroundColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
				// Only columns that exist now are recoloured; columns added later by
				// PrepararGrilla keep the default header style.
				foreach (DataGridViewColumn ldcol in Columns) {
                    ldcol.HeaderCell.Style.BackColor = vioColorPattern.ioClrBGDataPanel;
                    ldcol.HeaderCell.Style.ForeColor = vioColorPattern.ioClrFGDataPanel;
                }

                RowHeadersDefaultCellStyle.BackColor = vioColorPattern.ioClrBGDataPanel;
                RowHeadersDefaultCellStyle.ForeColor = vioColorPattern.ioClrFGDataPanel;
            }
			else
			{
				DefaultCellStyle.BackColor = vioColorPattern.ioClrBGDataPanel;
				DefaultCellStyle.ForeColor = vioColorPattern.ioClrFGDataPanel;
				BackgroundColor = vioColorPattern.ioClrBGDataPanel;
				foreach (DataGridViewColumn ldcol in Columns)
				{
					ldcol.HeaderCell.Style.BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
					ldcol.HeaderCell.Style.ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
				}

                RowHeadersDefaultCellStyle.BackColor = vioColorPattern.ioClrBGFormYBGInputDataBox;
                RowHeadersDefaultCellStyle.ForeColor = vioColorPattern.ioClrFGTitleYInputDataBox;
            }
			Invalidate();
		}
    }
}
