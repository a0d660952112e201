/*
 * Builds a read-only window that lists a series of recorded AccionKIO actions as grid rows and can
 * export that grid to a spreadsheet. The main constructor translates each action into a
 * gifGAccionKIOInfoRow: a title, comments and additional info, chosen by action code. Names are
 * translated through the optional IVLng and state or custom-action texts through the optional
 * IVSelEnum catalogs. An optional IUiGifGAccionKIO hook may adjust each row before it is added to
 * micgrd1. The export button sends the grid's current contents, with the two label texts as title
 * and subtitle, to XlsUtil.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Resources;


namespace Selriro.ZalsaVik
{
    /// <summary>
    /// Dialog form that also implements IColorable, so the colour pattern can be applied to it.
    /// </summary>
    public class gifGAccionKIOInfo : Form, IColorable
    {
        private micpnl micpnl1;
        private miclbl miclbl1;
        private miccmd miccmdOk;
        private ToolTip toolTip1;
        private micgrd micgrd1;
        private miclbl miclbl2;
        private miccmd miccmdOut;
        /// <summary>
        /// The five grid columns, added to micgrd1 in this order; the string array built per action
        /// in the constructor must follow the same order.
        /// </summary>
        private DataGridViewTextBoxColumn ivdtm;
        private DataGridViewTextBoxColumn ivstrAcción;
        private DataGridViewTextBoxColumn ivnomUsua;
        private DataGridViewTextBoxColumn ivstrObs;
        private DataGridViewTextBoxColumn ivstrInfo;
        /// <summary>
        /// Designer container that owns the tooltip; it is disposed in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Convenience constructors that chain to the full constructor, passing null for every
        /// helper they do not take and an empty title and subtitle where none is given.
        /// </summary>
        public gifGAccionKIOInfo(string vivstrTitulo, string vivstrSubTitulo, AccionKIO[] vaoAccionKIOs)
            : this(null, null, null, null, vivstrTitulo, vivstrSubTitulo, vaoAccionKIOs) { }

        public gifGAccionKIOInfo(IVSelEnum vioVEnumEstados, string vivstrTitulo, string vivstrSubTitulo, AccionKIO[] vaoAccionKIOs)
            : this(null, null, null, vioVEnumEstados, vivstrTitulo, vivstrSubTitulo, vaoAccionKIOs) { }

        public gifGAccionKIOInfo(IUiGifGAccionKIO vioUI, string vivstrTitulo, string vivstrSubTitulo, AccionKIO[] vaoAccionKIOs)
            : this(vioUI, null, null, null, vivstrTitulo, vivstrSubTitulo, vaoAccionKIOs) { }

        public gifGAccionKIOInfo(IUiGifGAccionKIO vioUI, AccionKIO[] vaoAccionKIOs)
            : this(vioUI, null, null, null, "", "", vaoAccionKIOs) { }

        public gifGAccionKIOInfo(IVLng vioVLng, AccionKIO[] vaoAccionKIOs)
            : this(null, vioVLng, null, null, "", "", vaoAccionKIOs) { }

        /// <summary>
        /// Full constructor: lays out the controls, sets the labels, applies colours, then adds one
        /// grid row per action in array order. vaoAccionKIOs must not be null, because the foreach
        /// over it sits outside the try.
        /// </summary>
        public gifGAccionKIOInfo(IUiGifGAccionKIO vioUI, IVLng vioVLng, IVSelEnum vioVEnumAccionPropietarias
                                , IVSelEnum vioVEnumEstados, string vivstrTitulo, string vivstrSubTitulo, AccionKIO[] vaoAccionKIOs)
        {
            InitializeComponent();

            miclbl1.Text = vivstrTitulo;
            miclbl2.Text = vivstrSubTitulo;

            // Applied after InitializeComponent so the created controls exist, and before any rows
            // are added.
            Colorear(ColorPattern.GetColorPattern());

            foreach (AccionKIO loioAccionKIO in vaoAccionKIOs)
            {
                gifGAccionKIOInfoRow loioAccionKIORow = new gifGAccionKIOInfoRow();
                // Any exception while building the title or texts is swallowed, so the row keeps
                // whatever was filled before the throw and is still added to the grid.
                try
                {
                    // Codes below 10000 are looked up in the built-in VeAccionSobreObjetos
                    // catalog; codes of 10000 and above are looked up in
                    // vioVEnumAccionPropietarias. When that catalog is null, the lookup throws and
                    // the row is left without a title.
                    if (loioAccionKIO.ieAccionSobreObjeto < 10000)
                    {
                        string lostrNomSubObjLng = null;
                        // Default title is the catalog name for the action; the cases below may
                        // replace it.
                        loioAccionKIORow.ivstrTitulo = VeAccionSobreObjetos.coVeAccionSobreObjetos[(eAccionSobreObjeto)loioAccionKIO.ieAccionSobreObjeto].ivnom;
                        switch ((eAccionSobreObjeto)loioAccionKIO.ieAccionSobreObjeto)
                        {
                            case eAccionSobreObjeto.HijoAgregado:
                            case eAccionSobreObjeto.HijoBorrado:
                                // Child added or removed: the child's name is translated when a
                                // language helper is given, and the title is formatted with that
                                // name and the child's id.
                                if (vioVLng != null)
                                {
                                    lostrNomSubObjLng = vioVLng.ivstrLng(loioAccionKIO.ivnomSubObj);
                                }
                                else
                                {
                                    lostrNomSubObjLng = loioAccionKIO.ivnomSubObj;
                                }

                                if (loioAccionKIO.ieAccionSobreObjeto == (int)eAccionSobreObjeto.HijoAgregado)
                                    loioAccionKIORow.ivstrTitulo = String.Format(GlosarioToolsUi.gifGAccionKIOInfo_HijoAgregado, lostrNomSubObjLng, loioAccionKIO.ivstrIdSubObj);
                                else
                                {
                                    loioAccionKIORow.ivstrTitulo = String.Format(GlosarioToolsUi.gifGAccionKIOInfo_HijoBorrado, lostrNomSubObjLng, loioAccionKIO.ivstrIdSubObj);
                                    // For a removed child, the previous text, when present, goes
                                    // to the additional-info column.
                                    if (!String.IsNullOrEmpty(loioAccionKIO.ivobsPrev))
                                    {
                                        loioAccionKIORow.ivobsAdicional = loioAccionKIO.ivobsPrev;
                                    }
                                }
                                break;
                            case eAccionSobreObjeto.Creacion:
                            case eAccionSobreObjeto.ObjetoBorrado_Ya:
                                loioAccionKIORow.ivobsAdicional = loioAccionKIO.ivobsInfoAdicional;
                                break;
                            case eAccionSobreObjeto.VersionableEnvioARevision:
                                loioAccionKIORow.ivobsAdicional = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_Revisor, loioAccionKIO.ivobsInfoAdicional);
                                break;
                            case eAccionSobreObjeto.VersionableEnvioAAprobacion:
                                loioAccionKIORow.ivobsAdicional = string.Format(GlosarioToolsUi.gifGAccionKIOInfo_Aprobador, loioAccionKIO.ivobsInfoAdicional);
                                break;
                            case eAccionSobreObjeto.CambioDeEstado:
                                // Without a states catalog, the default catalog title stays.
                                // Otherwise ivobsNew is converted to a number and used as the key
                                // into the state names; for example "3" selects item 3.
                                if (vioVEnumEstados != null)
                                {
                                    loioAccionKIORow.ivstrTitulo = String.Format(GlosarioToolsUi.gifGAccionKIOInfo_CambioDeEstado, vioVEnumEstados.coEnumItems[Convert.ToInt16(loioAccionKIO.ivobsNew)]);
                                }
                                break;
                            case eAccionSobreObjeto.AccionPropietaria:
                                string lostrNomPropertyLng = null;
                                // With no sub-object, the property label key is the object code
                                // plus "_" plus the property name. For example, code "Doc" and
                                // property "ivnomX" give "Doc_ivnomX".
                                if (string.IsNullOrEmpty(loioAccionKIO.ivnomSubObj))
                                {
                                    if (vioVLng != null)
                                    {
                                        lostrNomPropertyLng = vioVLng.ivstrLng(String.Concat(vioVLng.ivcodObj, "_", loioAccionKIO.ivnomProp));
                                    }
                                    else
                                    {
                                        lostrNomPropertyLng = loioAccionKIO.ivnomProp;
                                    }

                                    loioAccionKIORow.ivstrTitulo = String.Format(GlosarioToolsUi.gifGAccionKIOInfo_PropModificada, lostrNomPropertyLng);
                                }
                                else
                                {
                                    if (vioVLng != null)
                                    {
                                        // With a sub-object, the label key is built from the
                                        // sub-object name instead, and the sub-object name itself
                                        // is also translated.
                                        lostrNomPropertyLng = vioVLng.ivstrLng(String.Concat(loioAccionKIO.ivnomSubObj, "_", loioAccionKIO.ivnomProp));
                                        lostrNomSubObjLng = vioVLng.ivstrLng(loioAccionKIO.ivnomSubObj);
                                    }
                                    else
                                    {
                                        lostrNomPropertyLng = loioAccionKIO.ivnomProp;
                                        lostrNomSubObjLng = loioAccionKIO.ivnomSubObj;
                                    }

                                    loioAccionKIORow.ivstrTitulo = String.Format(GlosarioToolsUi.gifGAccionKIOInfo_PropModificadaEnSubObjeto, lostrNomPropertyLng, lostrNomSubObjLng, loioAccionKIO.ivstrIdSubObj);
                                }
                                // Properties whose name starts with "ivobs" put the new text in
                                // the comments column and the previous text, labelled, in
                                // additional info. Other properties show the previous and new
                                // values together through the PropPrevia format.
                                if (loioAccionKIO.ivnomProp.StartsWith("ivobs"))
                                {
                                    loioAccionKIORow.ivobs = loioAccionKIO.ivobsNew;
                                    if (!String.IsNullOrEmpty(loioAccionKIO.ivobsPrev))
                                    {
                                        loioAccionKIORow.ivobsAdicional = string.Format("{0}: {1}", GlosarioToolsUi.UiBr_Previo, loioAccionKIO.ivobsPrev);
                                    }
                                }
                                else
                                {
                                    loioAccionKIORow.ivobsAdicional = String.Format(GlosarioToolsUi.gifGAccionKIOInfo_PropPrevia, loioAccionKIO.ivobsPrev, loioAccionKIO.ivobsNew);
                                }
                                break;
                            case eAccionSobreObjeto.SetHijoEsResultado:
                                loioAccionKIORow.ivobsAdicional = loioAccionKIO.ivobsInfoAdicional;
                                break;
                            case eAccionSobreObjeto.EliminarAfijo:
                            case eAccionSobreObjeto.CrearAfijoGenerico:
                                // Shown as previous->new, for example "A->B".
                                loioAccionKIORow.ivobsAdicional = string.Format("{0}->{1}", loioAccionKIO.ivobsPrev, loioAccionKIO.ivobsNew);
                                break;
                        }
                    }
                    else
                    {
                        // The custom-action text may be a format template. ivobsInfoAdicional is
                        // split on '~' and the parts fill its placeholders; for example "x~y"
                        // fills {0} with x and {1} with y.
                        string lostrTituloAccionHandlerNoOficial = vioVEnumAccionPropietarias.coEnumItems[loioAccionKIO.ieAccionSobreObjeto];
                        if (lostrTituloAccionHandlerNoOficial.Contains("{0}"))
                        {
                            loioAccionKIORow.ivstrTitulo = string.Format(lostrTituloAccionHandlerNoOficial, loioAccionKIO.ivobsInfoAdicional.Split('~'));
                        }
                        else
                        {
                            loioAccionKIORow.ivstrTitulo = lostrTituloAccionHandlerNoOficial;
                        }
                    }
                }
                catch (Exception) { }

                // The action's own comment is appended to any comment already set, separated by "
                // -   ". For example, "new text" and "checked" become "new text  -   checked".
                if (!String.IsNullOrEmpty(loioAccionKIO.ivobs))
                {
                    if (!String.IsNullOrEmpty(loioAccionKIORow.ivobs))
                    {
                        loioAccionKIORow.ivobs = loioAccionKIORow.ivobs + "  -   " + loioAccionKIO.ivobs;
                    }
                    else
                        loioAccionKIORow.ivobs = loioAccionKIO.ivobs;
                }

                // Optional hook run after all built-in formatting, so its changes to title,
                // comments or additional info reach the grid.
                if (vioUI != null)
                {
                    vioUI.verificarInfoRow(loioAccionKIORow, loioAccionKIO);
                }
                // Date and user are read directly from the action, not from the row object, so a
                // hook changing the row's ivdtm or ivnomUsua has no effect on the grid.
                string[] lostrRow = {
                                    loioAccionKIO.ivdtm.ToString()
                                    ,loioAccionKIORow.ivstrTitulo
                                    ,loioAccionKIO.ivnomUsua
                                    ,loioAccionKIORow.ivobs
                                    ,loioAccionKIORow.ivobsAdicional
                                };
                micgrd1.Rows.Add(lostrRow);
            }
        }

        /// <summary>
        /// Recolouring is delegated entirely to the given pattern, which updates this form's
        /// controls.
        /// </summary>
        public void Colorear(ColorPattern vioColorPattern)
        {
            vioColorPattern.actualizarClrControles(this);
        }

        private void miccmdOk_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handled on MouseUp rather than Click so the pressed button can be read: a left click
        /// exports with the colour pattern, and any other button exports without it. The grid
        /// becomes a single sheet named "SPAC" carrying the two label texts.
        /// </summary>
        private void miccmdOut_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Dictionary<string, Tuple<RecordSet[], XlsUtilOpciones>> oaTabs = new Dictionary<string, Tuple<RecordSet[], XlsUtilOpciones>>();

                XlsUtilOpciones loOpciones = new XlsUtilOpciones()
                {
                    ivblnUsarColorPattern = e.Button == MouseButtons.Left,
                    ivstrTitulo = miclbl1.Text,
                    ivobsAdicional = miclbl2.Text
                };

                RecordSet loRst = XlsUtil.ConstruirRst(this.micgrd1, null);
                oaTabs.Add("SPAC", new Tuple<RecordSet[], XlsUtilOpciones>(new RecordSet[] { loRst }, loOpciones));

                XlsUtil.GenerarXLS(oaTabs, null, false);
            }
            catch (System.Security.SecurityException)
            {
                // A missing permission gets a specific message; any other failure shows its
                // message and stack trace.
                CyladorMessageBox.Show(GlosarioToolsUi.BrSinPermisosParaAccion);
            }
            catch (Exception lo)
            {
                CyladorMessageBox.Show(lo.Message + ":" + lo.StackTrace);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: grid rows cannot be added or deleted by the user, whole rows are
        /// selected, and the OK and export buttons are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGAccionKIOInfo));
            this.micpnl1 = new micpnl();
            this.miclbl2 = new miclbl();
            this.micgrd1 = new micgrd();
            this.ivdtm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ivstrAcción = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ivnomUsua = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ivstrObs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ivstrInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.miclbl1 = new miclbl();
            this.miccmdOk = new miccmd();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.miccmdOut = new miccmd();
            this.micpnl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.micgrd1)).BeginInit();
            this.SuspendLayout();
            // 
            // micpnl1
            // 
            this.micpnl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.micpnl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
            this.micpnl1.Controls.Add(this.miclbl2);
            this.micpnl1.Controls.Add(this.micgrd1);
            this.micpnl1.Controls.Add(this.miclbl1);
            this.micpnl1.Location = new System.Drawing.Point(10, 2);
            this.micpnl1.Name = "micpnl1";
            this.micpnl1.Size = new System.Drawing.Size(635, 284);
            this.micpnl1.TabIndex = 57;
            // 
            // miclbl2
            // 
            this.miclbl2.BackColor = System.Drawing.Color.Transparent;
            this.miclbl2.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.miclbl2.Location = new System.Drawing.Point(17, 29);
            this.miclbl2.Name = "miclbl2";
            this.miclbl2.Size = new System.Drawing.Size(607, 18);
            this.miclbl2.TabIndex = 3;
            this.miclbl2.Text = "Bit[";
            // 
            // micgrd1
            // 
            this.micgrd1.AllowUserToAddRows = false;
            this.micgrd1.AllowUserToDeleteRows = false;
            this.micgrd1.AllowUserToOrderColumns = true;
            this.micgrd1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.micgrd1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.micgrd1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ivdtm,
            this.ivstrAcción,
            this.ivnomUsua,
            this.ivstrObs,
            this.ivstrInfo});
            this.micgrd1.EnableHeadersVisualStyles = false;
            this.micgrd1.Location = new System.Drawing.Point(7, 59);
            this.micgrd1.Name = "micgrd1";
            this.micgrd1.RowHeadersWidth = 25;
            this.micgrd1.RowTemplate.Height = 35;
            this.micgrd1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.micgrd1.Size = new System.Drawing.Size(625, 212);
            this.micgrd1.TabIndex = 2;
            // 
            // ivdtm
            // 
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ivdtm.DefaultCellStyle = dataGridViewCellStyle1;
            this.ivdtm.HeaderText = "Fecha";
            this.ivdtm.Name = "ivdtm";
            this.ivdtm.Width = 150;
            // 
            // ivstrAcción
            // 
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ivstrAcción.DefaultCellStyle = dataGridViewCellStyle2;
            this.ivstrAcción.HeaderText = "Acción";
            this.ivstrAcción.Name = "ivstrAcción";
            this.ivstrAcción.Width = 220;
            // 
            // ivnomUsua
            // 
            this.ivnomUsua.HeaderText = "Usuario";
            this.ivnomUsua.Name = "ivnomUsua";
            this.ivnomUsua.Width = 200;
            // 
            // ivstrObs
            // 
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ivstrObs.DefaultCellStyle = dataGridViewCellStyle3;
            this.ivstrObs.HeaderText = "Comentarios";
            this.ivstrObs.Name = "ivstrObs";
            this.ivstrObs.Width = 150;
            // 
            // ivstrInfo
            // 
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ivstrInfo.DefaultCellStyle = dataGridViewCellStyle4;
            this.ivstrInfo.HeaderText = "Información Adicional";
            this.ivstrInfo.Name = "ivstrInfo";
            this.ivstrInfo.Width = 300;
            // 
            // miclbl1
            // 
            this.miclbl1.BackColor = System.Drawing.Color.Transparent;
            this.miclbl1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.miclbl1.Location = new System.Drawing.Point(15, 10);
            this.miclbl1.Name = "miclbl1";
            this.miclbl1.Size = new System.Drawing.Size(607, 18);
            this.miclbl1.TabIndex = 1;
            this.miclbl1.Text = "Bit[";
            // 
            // miccmdOk
            // 
            this.miccmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdOk.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOk.Image")));
            this.miccmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdOk.IsFlat = true;
            this.miccmdOk.IsPressed = false;
            this.miccmdOk.Location = new System.Drawing.Point(600, 290);
            this.miccmdOk.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdOk.Name = "miccmdOk";
            this.miccmdOk.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdOk.Size = new System.Drawing.Size(45, 40);
            this.miccmdOk.TabIndex = 58;
            this.toolTip1.SetToolTip(this.miccmdOk, "Salir");
            this.miccmdOk.UseVisualStyleBackColor = true;
            this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click_1);
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipTitle = "S";
            // 
            // miccmdOut
            // 
            this.miccmdOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.miccmdOut.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOut.Image")));
            this.miccmdOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdOut.IsFlat = true;
            this.miccmdOut.IsPressed = false;
            this.miccmdOut.Location = new System.Drawing.Point(10, 290);
            this.miccmdOut.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdOut.Name = "miccmdOut";
            this.miccmdOut.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdOut.Size = new System.Drawing.Size(45, 40);
            this.miccmdOut.TabIndex = 59;
            this.miccmdOut.UseVisualStyleBackColor = true;
            this.miccmdOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.miccmdOut_MouseUp);
            // 
            // gifGAccionKIOInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 340);
            this.Controls.Add(this.miccmdOut);
            this.Controls.Add(this.miccmdOk);
            this.Controls.Add(this.micpnl1);
            this.Name = "gifGAccionKIOInfo";
            this.micpnl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.micgrd1)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Formatted texts for one grid row. The constructor fills the title and both comment fields;
    /// ivnomUsua and ivdtm are not set there.
    /// </summary>
    public class gifGAccionKIOInfoRow
    {
        public string ivnomUsua { get; set; }
        public DateTime ivdtm { get; set; }
        public string ivstrTitulo { get; set; }
        public string ivobs { get; set; }
        public string ivobsAdicional { get; set; }
    }
}
