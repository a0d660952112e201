namespace Selriro.ZalsaVik
{
  partial class gifGVersionableSel
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGVersionableSel));
      this.miccmdCancelar = new miccmd3D();
      this.miccmdOk = new miccmd3D();
      this.micpnlSelNuevoDeExistente = new micpnl();
      this.miclbl2 = new miclbl();
      this.miccmdSelParaNuevaRevision = new miccmdSel();
      this.miclblNuevo = new miclbl();
      this.miccbo1 = new miccbo();
      this.micpnlFutExistente = new micpnl();
      this.micchkVerBorradoresDeMiAutoria = new micchk();
      this.micgrd1 = new micgrd();
      this.ivstrDescripcion = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.aUTORDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.fECHAINICIODataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ivobsCbioEstado = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ivstrEstado = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.miobndVRtf = new System.Windows.Forms.BindingSource(this.components);
      this.micpnlVigenteOHistorico = new micpnl();
      this.micoptFut = new micopt();
      this.miccboHsts = new miccbo();
      this.micoptHst = new micopt();
      this.micoptVig = new micopt();
      this.miclbl1 = new miclbl();
      this.miccmdSel = new miccmdSel();
      this.miclblNomObj = new miclbl();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.micpnlNuevo = new micpnl();
      this.miccmdSelClon = new miccmdSel();
      this.miclblClon = new miclbl();
      this.micchkClon = new micchk();
      this.miclbl3 = new miclbl();
      this.miccmdOut = new miccmd3D();
      this.micpnlSelNuevoDeExistente.SuspendLayout();
      this.micpnlFutExistente.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.micgrd1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.miobndVRtf)).BeginInit();
      this.micpnlVigenteOHistorico.SuspendLayout();
      this.micpnlNuevo.SuspendLayout();
      this.SuspendLayout();
      // 
      // miccmdCancelar
      // 
      this.miccmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.miccmdCancelar.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
      this.miccmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("miccmdCancelar.Image")));
      this.miccmdCancelar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdCancelar.Location = new System.Drawing.Point(12, 278);
      this.miccmdCancelar.Name = "miccmdCancelar";
      this.miccmdCancelar.Size = new System.Drawing.Size(60, 60);
      this.miccmdCancelar.TabIndex = 55;
      this.toolTip1.SetToolTip(this.miccmdCancelar, "Volver");
      this.miccmdCancelar.UseVisualStyleBackColor = true;
      this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click);
      // 
      // miccmdOk
      // 
      this.miccmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.miccmdOk.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
      this.miccmdOk.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOk.Image")));
      this.miccmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdOk.Location = new System.Drawing.Point(630, 278);
      this.miccmdOk.Name = "miccmdOk";
      this.miccmdOk.Size = new System.Drawing.Size(60, 60);
      this.miccmdOk.TabIndex = 54;
      this.miccmdOk.Text = "cyladorButton2";
      this.toolTip1.SetToolTip(this.miccmdOk, "Confirmar Cambios");
      this.miccmdOk.UseVisualStyleBackColor = true;
      this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click);
      // 
      // micpnlSelNuevoDeExistente
      // 
      this.micpnlSelNuevoDeExistente.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.micpnlSelNuevoDeExistente.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
      this.micpnlSelNuevoDeExistente.Controls.Add(this.miclbl2);
      this.micpnlSelNuevoDeExistente.Controls.Add(this.miccmdSelParaNuevaRevision);
      this.micpnlSelNuevoDeExistente.Controls.Add(this.miclblNuevo);
      this.micpnlSelNuevoDeExistente.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.micpnlSelNuevoDeExistente.Location = new System.Drawing.Point(12, 57);
      this.micpnlSelNuevoDeExistente.Name = "micpnlSelNuevoDeExistente";
      this.micpnlSelNuevoDeExistente.Size = new System.Drawing.Size(678, 204);
      this.micpnlSelNuevoDeExistente.TabIndex = 61;
      // 
      // miclbl2
      // 
      this.miclbl2.BackColor = System.Drawing.Color.Transparent;
      this.miclbl2.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.miclbl2.Location = new System.Drawing.Point(22, 28);
      this.miclbl2.Name = "miclbl2";
      this.miclbl2.Size = new System.Drawing.Size(613, 29);
      this.miclbl2.TabIndex = 61;
      this.miclbl2.Text = "Seleccione el objeto para el cual desea crear una NUEVA Revisión";
      // 
      // miccmdSelParaNuevaRevision
      // 
      this.miccmdSelParaNuevaRevision.AutoSize = true;
      this.miccmdSelParaNuevaRevision.BackColor = System.Drawing.Color.Transparent;
      this.miccmdSelParaNuevaRevision.Image = ((System.Drawing.Image)(resources.GetObject("miccmdSelParaNuevaRevision.Image")));
      this.miccmdSelParaNuevaRevision.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdSelParaNuevaRevision.Location = new System.Drawing.Point(43, 100);
      this.miccmdSelParaNuevaRevision.MinimumSize = new System.Drawing.Size(25, 25);
      this.miccmdSelParaNuevaRevision.Name = "miccmdSelParaNuevaRevision";
      this.miccmdSelParaNuevaRevision.Size = new System.Drawing.Size(25, 25);
      this.miccmdSelParaNuevaRevision.TabIndex = 60;
      this.miccmdSelParaNuevaRevision.Click += new System.EventHandler(this.miccmdSelProdNuevo_Click);
      // 
      // miclblNuevo
      // 
      this.miclblNuevo.BackColor = System.Drawing.Color.Transparent;
      this.miclblNuevo.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
      this.miclblNuevo.Location = new System.Drawing.Point(74, 100);
      this.miclblNuevo.Name = "miclblNuevo";
      this.miclblNuevo.Size = new System.Drawing.Size(572, 22);
      this.miclblNuevo.TabIndex = 59;
      // 
      // miccbo1
      // 
      this.miccbo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.miccbo1.BackColor = System.Drawing.Color.FromArgb(215, 212, 162);
      this.miccbo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.miccbo1.Font = new System.Drawing.Font("Verdana", 12F);
      this.miccbo1.ForeColor = System.Drawing.Color.Black;
      this.miccbo1.FormattingEnabled = true;
      this.miccbo1.Location = new System.Drawing.Point(12, 12);
      this.miccbo1.Name = "miccbo1";
      this.miccbo1.Size = new System.Drawing.Size(678, 26);
      this.miccbo1.TabIndex = 60;
      this.miccbo1.SelectedIndexChanged += new System.EventHandler(this.miccbo1_SelectedIndexChanged);
      // 
      // micpnlFutExistente
      // 
      this.micpnlFutExistente.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.micpnlFutExistente.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
      this.micpnlFutExistente.Controls.Add(this.micchkVerBorradoresDeMiAutoria);
      this.micpnlFutExistente.Controls.Add(this.micgrd1);
      this.micpnlFutExistente.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.micpnlFutExistente.Location = new System.Drawing.Point(12, 57);
      this.micpnlFutExistente.Name = "micpnlFutExistente";
      this.micpnlFutExistente.Size = new System.Drawing.Size(678, 204);
      this.micpnlFutExistente.TabIndex = 62;
      // 
      // micchkVerBorradoresDeMiAutoria
      // 
      this.micchkVerBorradoresDeMiAutoria.AutoSize = true;
      this.micchkVerBorradoresDeMiAutoria.BackColor = System.Drawing.Color.Transparent;
      this.micchkVerBorradoresDeMiAutoria.ForeColor = System.Drawing.Color.Black;
      this.micchkVerBorradoresDeMiAutoria.Location = new System.Drawing.Point(15, 4);
      this.micchkVerBorradoresDeMiAutoria.Name = "micchkVerBorradoresDeMiAutoria";
      this.micchkVerBorradoresDeMiAutoria.Size = new System.Drawing.Size(209, 19);
      this.micchkVerBorradoresDeMiAutoria.TabIndex = 1;
      this.micchkVerBorradoresDeMiAutoria.Text = "Mostrar borradores de mi autoría.";
      this.micchkVerBorradoresDeMiAutoria.UseVisualStyleBackColor = true;
      this.micchkVerBorradoresDeMiAutoria.CheckedChanged += new System.EventHandler(this.micchkVerBorradoresDeMiAutoria_CheckedChanged);
      // 
      // micgrd1
      // 
      this.micgrd1.AllowUserToAddRows = false;
      this.micgrd1.AllowUserToDeleteRows = false;
      this.micgrd1.AllowUserToOrderColumns = true;
      this.micgrd1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.micgrd1.AutoGenerateColumns = false;
      this.micgrd1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.micgrd1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ivstrDescripcion,
            this.aUTORDataGridViewTextBoxColumn,
            this.fECHAINICIODataGridViewTextBoxColumn,
            this.ivobsCbioEstado,
            this.ivstrEstado});
      this.micgrd1.DataSource = this.miobndVRtf;
      this.micgrd1.EnableHeadersVisualStyles = false;
      this.micgrd1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.micgrd1.Location = new System.Drawing.Point(15, 24);
      this.micgrd1.Name = "micgrd1";
      this.micgrd1.ReadOnly = true;
      this.micgrd1.RowHeadersWidth = 25;
      this.micgrd1.Size = new System.Drawing.Size(657, 174);
      this.micgrd1.TabIndex = 0;
      this.micgrd1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.micgrd1_CellFormatting);
      this.micgrd1.DoubleClick += new System.EventHandler(this.micgrd1_DoubleClick);
      // 
      // ivstrDescripcion
      // 
      this.ivstrDescripcion.HeaderText = "";
      this.ivstrDescripcion.Name = "ivstrDescripcion";
      this.ivstrDescripcion.ReadOnly = true;
      this.ivstrDescripcion.Width = 300;
      // 
      // aUTORDataGridViewTextBoxColumn
      // 
      this.aUTORDataGridViewTextBoxColumn.DataPropertyName = "ivcodUsuaAut";
      this.aUTORDataGridViewTextBoxColumn.HeaderText = "AUTOR";
      this.aUTORDataGridViewTextBoxColumn.Name = "aUTORDataGridViewTextBoxColumn";
      this.aUTORDataGridViewTextBoxColumn.ReadOnly = true;
      // 
      // fECHAINICIODataGridViewTextBoxColumn
      // 
      this.fECHAINICIODataGridViewTextBoxColumn.DataPropertyName = "ivdtuIni";
      this.fECHAINICIODataGridViewTextBoxColumn.HeaderText = "FECHA INICIO";
      this.fECHAINICIODataGridViewTextBoxColumn.Name = "fECHAINICIODataGridViewTextBoxColumn";
      this.fECHAINICIODataGridViewTextBoxColumn.ReadOnly = true;
      // 
      // ivobsCbioEstado
      // 
      this.ivobsCbioEstado.DataPropertyName = "ivobsCbioEstado";
      this.ivobsCbioEstado.HeaderText = "Comentarios";
      this.ivobsCbioEstado.Name = "ivobsCbioEstado";
      this.ivobsCbioEstado.ReadOnly = true;
      this.ivobsCbioEstado.Width = 200;
      // 
      // ivstrEstado
      // 
      this.ivstrEstado.DataPropertyName = "ieEstadoVersion";
      this.ivstrEstado.HeaderText = "Estado";
      this.ivstrEstado.Name = "ivstrEstado";
      this.ivstrEstado.ReadOnly = true;
      this.ivstrEstado.Visible = false;
      this.ivstrEstado.Width = 200;
      // 
      // miobndVRtf
      // 
      this.miobndVRtf.DataSource = typeof(Selriro.MileVex.UiBr.IVSelItemVersionable);
      // 
      // micpnlVigenteOHistorico
      // 
      this.micpnlVigenteOHistorico.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.micpnlVigenteOHistorico.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
      this.micpnlVigenteOHistorico.Controls.Add(this.micoptFut);
      this.micpnlVigenteOHistorico.Controls.Add(this.miccboHsts);
      this.micpnlVigenteOHistorico.Controls.Add(this.micoptHst);
      this.micpnlVigenteOHistorico.Controls.Add(this.micoptVig);
      this.micpnlVigenteOHistorico.Controls.Add(this.miclbl1);
      this.micpnlVigenteOHistorico.Controls.Add(this.miccmdSel);
      this.micpnlVigenteOHistorico.Controls.Add(this.miclblNomObj);
      this.micpnlVigenteOHistorico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.micpnlVigenteOHistorico.Location = new System.Drawing.Point(12, 57);
      this.micpnlVigenteOHistorico.Name = "micpnlVigenteOHistorico";
      this.micpnlVigenteOHistorico.Size = new System.Drawing.Size(678, 204);
      this.micpnlVigenteOHistorico.TabIndex = 63;
      // 
      // micoptFut
      // 
      this.micoptFut.AutoSize = true;
      this.micoptFut.BackColor = System.Drawing.Color.Transparent;
      this.micoptFut.Font = new System.Drawing.Font("Verdana", 9.75F);
      this.micoptFut.ForeColor = System.Drawing.Color.Black;
      this.micoptFut.Location = new System.Drawing.Point(35, 171);
      this.micoptFut.Name = "micoptFut";
      this.micoptFut.Size = new System.Drawing.Size(14, 13);
      this.micoptFut.TabIndex = 66;
      this.micoptFut.TabStop = true;
      this.micoptFut.UseVisualStyleBackColor = true;
      this.micoptFut.Visible = false;
      this.micoptFut.CheckedChanged += new System.EventHandler(this.micoptFut_CheckedChanged);
      // 
      // miccboHsts
      // 
      this.miccboHsts.BackColor = System.Drawing.Color.FromArgb(215, 212, 162);
      this.miccboHsts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.miccboHsts.ForeColor = System.Drawing.Color.Black;
      this.miccboHsts.FormattingEnabled = true;
      this.miccboHsts.Location = new System.Drawing.Point(53, 145);
      this.miccboHsts.Name = "miccboHsts";
      this.miccboHsts.Size = new System.Drawing.Size(612, 23);
      this.miccboHsts.TabIndex = 65;
      this.miccboHsts.Visible = false;
      // 
      // micoptHst
      // 
      this.micoptHst.AutoSize = true;
      this.micoptHst.BackColor = System.Drawing.Color.Transparent;
      this.micoptHst.Font = new System.Drawing.Font("Verdana", 8.25F);
      this.micoptHst.ForeColor = System.Drawing.Color.Black;
      this.micoptHst.Location = new System.Drawing.Point(35, 128);
      this.micoptHst.Name = "micoptHst";
      this.micoptHst.Size = new System.Drawing.Size(210, 17);
      this.micoptHst.TabIndex = 64;
      this.micoptHst.TabStop = true;
      this.micoptHst.Text = "Recuperar una revisión histórica";
      this.micoptHst.UseVisualStyleBackColor = true;
      this.micoptHst.CheckedChanged += new System.EventHandler(this.micoptHst_CheckedChanged);
      // 
      // micoptVig
      // 
      this.micoptVig.AutoSize = true;
      this.micoptVig.BackColor = System.Drawing.Color.Transparent;
      this.micoptVig.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
      this.micoptVig.ForeColor = System.Drawing.Color.Black;
      this.micoptVig.Location = new System.Drawing.Point(35, 90);
      this.micoptVig.Name = "micoptVig";
      this.micoptVig.Size = new System.Drawing.Size(14, 13);
      this.micoptVig.TabIndex = 63;
      this.micoptVig.TabStop = true;
      this.micoptVig.UseVisualStyleBackColor = true;
      this.micoptVig.CheckedChanged += new System.EventHandler(this.micoptVig_CheckedChanged);
      // 
      // miclbl1
      // 
      this.miclbl1.BackColor = System.Drawing.Color.Transparent;
      this.miclbl1.Font = new System.Drawing.Font("Verdana", 9F);
      this.miclbl1.Location = new System.Drawing.Point(22, 22);
      this.miclbl1.Name = "miclbl1";
      this.miclbl1.Size = new System.Drawing.Size(443, 17);
      this.miclbl1.TabIndex = 61;
      this.miclbl1.Text = "Seleccione el objeto que desea visualizar";
      // 
      // miccmdSel
      // 
      this.miccmdSel.AutoSize = true;
      this.miccmdSel.BackColor = System.Drawing.Color.Transparent;
      this.miccmdSel.Image = ((System.Drawing.Image)(resources.GetObject("miccmdSel.Image")));
      this.miccmdSel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdSel.Location = new System.Drawing.Point(32, 54);
      this.miccmdSel.MinimumSize = new System.Drawing.Size(25, 25);
      this.miccmdSel.Name = "miccmdSel";
      this.miccmdSel.Size = new System.Drawing.Size(25, 25);
      this.miccmdSel.TabIndex = 60;
      this.miccmdSel.Click += new System.EventHandler(this.miccmdSelProd_Click);
      // 
      // miclblNomObj
      // 
      this.miclblNomObj.BackColor = System.Drawing.Color.Transparent;
      this.miclblNomObj.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
      this.miclblNomObj.Location = new System.Drawing.Point(63, 54);
      this.miclblNomObj.Name = "miclblNomObj";
      this.miclblNomObj.Size = new System.Drawing.Size(609, 22);
      this.miclblNomObj.TabIndex = 59;
      // 
      // micpnlNuevo
      // 
      this.micpnlNuevo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.micpnlNuevo.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
      this.micpnlNuevo.Controls.Add(this.miccmdSelClon);
      this.micpnlNuevo.Controls.Add(this.miclblClon);
      this.micpnlNuevo.Controls.Add(this.micchkClon);
      this.micpnlNuevo.Controls.Add(this.miclbl3);
      this.micpnlNuevo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.micpnlNuevo.Location = new System.Drawing.Point(12, 57);
      this.micpnlNuevo.Name = "micpnlNuevo";
      this.micpnlNuevo.Size = new System.Drawing.Size(678, 204);
      this.micpnlNuevo.TabIndex = 64;
      // 
      // miccmdSelClon
      // 
      this.miccmdSelClon.AutoSize = true;
      this.miccmdSelClon.BackColor = System.Drawing.Color.Transparent;
      this.miccmdSelClon.Image = ((System.Drawing.Image)(resources.GetObject("miccmdSelClon.Image")));
      this.miccmdSelClon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdSelClon.Location = new System.Drawing.Point(43, 170);
      this.miccmdSelClon.MinimumSize = new System.Drawing.Size(25, 25);
      this.miccmdSelClon.Name = "miccmdSelClon";
      this.miccmdSelClon.Size = new System.Drawing.Size(25, 25);
      this.miccmdSelClon.TabIndex = 64;
      this.miccmdSelClon.Click += new System.EventHandler(this.miccmdSelProdNuevo_Click);
      // 
      // miclblClon
      // 
      this.miclblClon.BackColor = System.Drawing.Color.Transparent;
      this.miclblClon.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
      this.miclblClon.Location = new System.Drawing.Point(74, 170);
      this.miclblClon.Name = "miclblClon";
      this.miclblClon.Size = new System.Drawing.Size(572, 22);
      this.miclblClon.TabIndex = 63;
      // 
      // micchkClon
      // 
      this.micchkClon.AutoSize = true;
      this.micchkClon.BackColor = System.Drawing.Color.Transparent;
      this.micchkClon.ForeColor = System.Drawing.Color.Black;
      this.micchkClon.Location = new System.Drawing.Point(22, 145);
      this.micchkClon.Name = "micchkClon";
      this.micchkClon.Size = new System.Drawing.Size(72, 19);
      this.micchkClon.TabIndex = 62;
      this.micchkClon.Text = "micchk1";
      this.micchkClon.UseVisualStyleBackColor = false;
      this.micchkClon.CheckedChanged += new System.EventHandler(this.micchkClon_CheckedChanged);
      // 
      // miclbl3
      // 
      this.miclbl3.BackColor = System.Drawing.Color.Transparent;
      this.miclbl3.Font = new System.Drawing.Font("Verdana", 11.25F);
      this.miclbl3.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.miclbl3.Location = new System.Drawing.Point(15, 82);
      this.miclbl3.Name = "miclbl3";
      this.miclbl3.Size = new System.Drawing.Size(650, 29);
      this.miclbl3.TabIndex = 61;
      this.miclbl3.Text = "Se volverá a la pantalla EN BLANCO para cargar un nuevo objeto.";
      // 
      // miccmdOut
      // 
      this.miccmdOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.miccmdOut.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
      this.miccmdOut.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOut.Image")));
      this.miccmdOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdOut.Location = new System.Drawing.Point(303, 278);
      this.miccmdOut.Name = "miccmdOut";
      this.miccmdOut.Size = new System.Drawing.Size(60, 60);
      this.miccmdOut.TabIndex = 70;
      this.miccmdOut.Text = "cyladorButton3";
      this.miccmdOut.UseVisualStyleBackColor = true;
      this.miccmdOut.Visible = false;
      this.miccmdOut.Click += new System.EventHandler(this.miccmdOut_Click);
      // 
      // gifGVersionableSel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(702, 341);
      this.Controls.Add(this.miccmdOut);
      this.Controls.Add(this.miccbo1);
      this.Controls.Add(this.miccmdCancelar);
      this.Controls.Add(this.miccmdOk);
      this.Controls.Add(this.micpnlNuevo);
      this.Controls.Add(this.micpnlSelNuevoDeExistente);
      this.Controls.Add(this.micpnlFutExistente);
      this.Controls.Add(this.micpnlVigenteOHistorico);
      this.Name = "gifGVersionableSel";
      this.Text = "Selección de revisiones vigentes";
      this.micpnlSelNuevoDeExistente.ResumeLayout(false);
      this.micpnlSelNuevoDeExistente.PerformLayout();
      this.micpnlFutExistente.ResumeLayout(false);
      this.micpnlFutExistente.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.micgrd1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.miobndVRtf)).EndInit();
      this.micpnlVigenteOHistorico.ResumeLayout(false);
      this.micpnlVigenteOHistorico.PerformLayout();
      this.micpnlNuevo.ResumeLayout(false);
      this.micpnlNuevo.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private miccmd3D miccmdCancelar;
    private miccmd3D miccmdOk;
    private miccbo miccbo1;
    private micpnl micpnlSelNuevoDeExistente;
    private miclbl miclbl2;
    private miccmdSel miccmdSelParaNuevaRevision;
    private miclbl miclblNuevo;
    private micpnl micpnlFutExistente;
    private micgrd micgrd1;
    private System.Windows.Forms.BindingSource miobndVRtf;
    private micpnl micpnlVigenteOHistorico;
    private miclbl miclbl1;
    private miccmdSel miccmdSel;
    private miclbl miclblNomObj;
    private miccbo miccboHsts;
    private micopt micoptHst;
    private micopt micoptVig;
    private System.Windows.Forms.ToolTip toolTip1;
    private micchk micchkVerBorradoresDeMiAutoria;
    private micopt micoptFut;
    private micpnl micpnlNuevo;
    private miclbl miclbl3;
    private System.Windows.Forms.DataGridViewTextBoxColumn ivstrDescripcion;
    private System.Windows.Forms.DataGridViewTextBoxColumn aUTORDataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn fECHAINICIODataGridViewTextBoxColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn ivobsCbioEstado;
    private System.Windows.Forms.DataGridViewTextBoxColumn ivstrEstado;
    private micchk micchkClon;
    private miccmdSel miccmdSelClon;
    private miclbl miclblClon;
    private miccmd3D miccmdOut;
  }
}
