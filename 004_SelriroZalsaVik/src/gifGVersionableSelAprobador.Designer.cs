namespace Selriro.ZalsaVik
{
    partial class gifGVersionableSelAprobador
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGVersionableSelAprobador));
            this.miccmdCancelar = new miccmd3D();
            this.miccmdOk = new miccmd3D();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.miccmdRevisorRemove = new miccmd();
            this.miccmdRevisorAdd = new miccmd();
            this.mictab1 = new mictab();
            this.tabPage1 = new mictabPage();
            this.micgrd1 = new micgrd();
            this.ivnomRevisorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.miobndRevisorVersion = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage2 = new mictabPage();
            this.mictxtNroVersion = new mictxtVal();
            this.micchkEstablecerNroVersion = new micchk();
            this.miccboUsua = new miccbo();
            this.miclbl1 = new miclbl();
            this.miccboGrup = new miccbo();
            this.micchkUsuaApro = new micchk();
            this.miclblSubTitulo2 = new miclbl();
            this.miclblSubTitulo1 = new miclbl();
            this.miclblTitulo = new miclbl();
            this.mictab1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.micgrd1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.miobndRevisorVersion)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // miccmdCancelar
            // 
            this.miccmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.miccmdCancelar.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
            this.miccmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("miccmdCancelar.Image")));
            this.miccmdCancelar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdCancelar.Location = new System.Drawing.Point(1, 283);
            this.miccmdCancelar.Name = "miccmdCancelar";
            this.miccmdCancelar.Size = new System.Drawing.Size(60, 60);
            this.miccmdCancelar.TabIndex = 57;
            this.toolTip1.SetToolTip(this.miccmdCancelar, "Cancelar solicitud de aprobación");
            this.miccmdCancelar.UseVisualStyleBackColor = true;
            this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click);
            // 
            // miccmdOk
            // 
            this.miccmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdOk.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
            this.miccmdOk.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOk.Image")));
            this.miccmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdOk.Location = new System.Drawing.Point(375, 283);
            this.miccmdOk.Name = "miccmdOk";
            this.miccmdOk.Size = new System.Drawing.Size(60, 60);
            this.miccmdOk.TabIndex = 56;
            this.miccmdOk.Text = "cyladorButton2";
            this.toolTip1.SetToolTip(this.miccmdOk, "Solicitar aprobación");
            this.miccmdOk.UseVisualStyleBackColor = true;
            this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click);
            // 
            // miccmdRevisorRemove
            // 
            this.miccmdRevisorRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdRevisorRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdRevisorRemove.Image = ((System.Drawing.Image)(resources.GetObject("miccmdRevisorRemove.Image")));
            this.miccmdRevisorRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdRevisorRemove.IsFlat = true;
            this.miccmdRevisorRemove.IsPressed = false;
            this.miccmdRevisorRemove.Location = new System.Drawing.Point(399, 89);
            this.miccmdRevisorRemove.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdRevisorRemove.Name = "miccmdRevisorRemove";
            this.miccmdRevisorRemove.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdRevisorRemove.Size = new System.Drawing.Size(33, 41);
            this.miccmdRevisorRemove.TabIndex = 11;
            this.toolTip1.SetToolTip(this.miccmdRevisorRemove, "Eliminar Valor");
            this.miccmdRevisorRemove.UseVisualStyleBackColor = true;
            this.miccmdRevisorRemove.Click += new System.EventHandler(this.miccmdRevisorRemove_Click);
            // 
            // miccmdRevisorAdd
            // 
            this.miccmdRevisorAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdRevisorAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.miccmdRevisorAdd.Image = ((System.Drawing.Image)(resources.GetObject("miccmdRevisorAdd.Image")));
            this.miccmdRevisorAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdRevisorAdd.IsFlat = true;
            this.miccmdRevisorAdd.IsPressed = false;
            this.miccmdRevisorAdd.Location = new System.Drawing.Point(399, 43);
            this.miccmdRevisorAdd.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdRevisorAdd.Name = "miccmdRevisorAdd";
            this.miccmdRevisorAdd.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdRevisorAdd.Size = new System.Drawing.Size(33, 41);
            this.miccmdRevisorAdd.TabIndex = 10;
            this.toolTip1.SetToolTip(this.miccmdRevisorAdd, "Agregar Valor");
            this.miccmdRevisorAdd.UseVisualStyleBackColor = true;
            this.miccmdRevisorAdd.Click += new System.EventHandler(this.miccmdRevisorAdd_Click);
            // 
            // mictab1
            // 
            this.mictab1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.mictab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mictab1.Controls.Add(this.tabPage1);
            this.mictab1.Controls.Add(this.tabPage2);
            this.mictab1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mictab1.Location = new System.Drawing.Point(1, 84);
            this.mictab1.Name = "mictab1";
            this.mictab1.SelectedIndex = 0;
            this.mictab1.Size = new System.Drawing.Size(444, 193);
            this.mictab1.TabIndex = 63;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
            this.tabPage1.Controls.Add(this.miccmdRevisorRemove);
            this.tabPage1.Controls.Add(this.miccmdRevisorAdd);
            this.tabPage1.Controls.Add(this.micgrd1);
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(436, 164);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Revisores";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // micgrd1
            // 
            this.micgrd1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.micgrd1.AutoGenerateColumns = false;
            this.micgrd1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.micgrd1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ivnomRevisorDataGridViewTextBoxColumn});
            this.micgrd1.DataSource = this.miobndRevisorVersion;
            this.micgrd1.EnableHeadersVisualStyles = false;
            this.micgrd1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.micgrd1.Location = new System.Drawing.Point(6, 6);
            this.micgrd1.Name = "micgrd1";
            this.micgrd1.RowHeadersWidth = 25;
            this.micgrd1.Size = new System.Drawing.Size(389, 152);
            this.micgrd1.TabIndex = 0;
            this.micgrd1.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.micgrd1_RowPostPaint);
            // 
            // ivnomRevisorDataGridViewTextBoxColumn
            // 
            this.ivnomRevisorDataGridViewTextBoxColumn.DataPropertyName = "ivnomRevisor";
            this.ivnomRevisorDataGridViewTextBoxColumn.HeaderText = "Revisor";
            this.ivnomRevisorDataGridViewTextBoxColumn.Name = "ivnomRevisorDataGridViewTextBoxColumn";
            this.ivnomRevisorDataGridViewTextBoxColumn.ReadOnly = true;
            this.ivnomRevisorDataGridViewTextBoxColumn.Width = 300;
            // 
            // miobndRevisorVersion
            // 
            this.miobndRevisorVersion.DataSource = typeof(Selriro.MileVex.UiBr.IRevisorVersion);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
            this.tabPage2.Controls.Add(this.mictxtNroVersion);
            this.tabPage2.Controls.Add(this.micchkEstablecerNroVersion);
            this.tabPage2.Controls.Add(this.miccboUsua);
            this.tabPage2.Controls.Add(this.miclbl1);
            this.tabPage2.Controls.Add(this.miccboGrup);
            this.tabPage2.Controls.Add(this.micchkUsuaApro);
            this.tabPage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(436, 161);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Aprobador";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // mictxtNroVersion
            // 
            this.mictxtNroVersion.BackColor = System.Drawing.Color.FromArgb(215, 212, 162);
            this.mictxtNroVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.mictxtNroVersion.ForeColor = System.Drawing.Color.Black;
            this.mictxtNroVersion.ieTipoNumero = eTipoNumero.Int16_nro;
            this.mictxtNroVersion.Location = new System.Drawing.Point(226, 128);
            this.mictxtNroVersion.Name = "mictxtNroVersion";
            this.mictxtNroVersion.Size = new System.Drawing.Size(34, 20);
            this.mictxtNroVersion.TabIndex = 70;
            this.mictxtNroVersion.Text = "1";
            this.mictxtNroVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.mictxtNroVersion.Valor = 1D;
            this.mictxtNroVersion.Visible = false;
            // 
            // micchkEstablecerNroVersion
            // 
            this.micchkEstablecerNroVersion.AutoSize = true;
            this.micchkEstablecerNroVersion.BackColor = System.Drawing.Color.Transparent;
            this.micchkEstablecerNroVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.micchkEstablecerNroVersion.ForeColor = System.Drawing.Color.Black;
            this.micchkEstablecerNroVersion.Location = new System.Drawing.Point(10, 128);
            this.micchkEstablecerNroVersion.Name = "micchkEstablecerNroVersion";
            this.micchkEstablecerNroVersion.Size = new System.Drawing.Size(194, 19);
            this.micchkEstablecerNroVersion.TabIndex = 69;
            this.micchkEstablecerNroVersion.Text = "Establecer Revisión Inicial (>1)";
            this.micchkEstablecerNroVersion.UseVisualStyleBackColor = false;
            this.micchkEstablecerNroVersion.Visible = false;
            this.micchkEstablecerNroVersion.CheckedChanged += new System.EventHandler(this.micchkEstablecerNroVersion_CheckedChanged);
            // 
            // miccboUsua
            // 
            this.miccboUsua.BackColor = System.Drawing.Color.FromArgb(215, 212, 162);
            this.miccboUsua.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.miccboUsua.ForeColor = System.Drawing.Color.Black;
            this.miccboUsua.FormattingEnabled = true;
            this.miccboUsua.Location = new System.Drawing.Point(10, 95);
            this.miccboUsua.Name = "miccboUsua";
            this.miccboUsua.Size = new System.Drawing.Size(399, 23);
            this.miccboUsua.TabIndex = 66;
            this.miccboUsua.Visible = false;
            // 
            // miclbl1
            // 
            this.miclbl1.BackColor = System.Drawing.Color.Transparent;
            this.miclbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.miclbl1.Location = new System.Drawing.Point(8, 14);
            this.miclbl1.Name = "miclbl1";
            this.miclbl1.Size = new System.Drawing.Size(373, 15);
            this.miclbl1.TabIndex = 65;
            this.miclbl1.Text = "Grupo de usuarios que puede aprobar";
            // 
            // miccboGrup
            // 
            this.miccboGrup.BackColor = System.Drawing.Color.FromArgb(215, 212, 162);
            this.miccboGrup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.miccboGrup.ForeColor = System.Drawing.Color.Black;
            this.miccboGrup.FormattingEnabled = true;
            this.miccboGrup.Location = new System.Drawing.Point(10, 33);
            this.miccboGrup.Name = "miccboGrup";
            this.miccboGrup.Size = new System.Drawing.Size(399, 23);
            this.miccboGrup.TabIndex = 64;
            this.miccboGrup.SelectedIndexChanged += new System.EventHandler(this.miccboGrup_SelectedIndexChanged);
            // 
            // micchkUsuaApro
            // 
            this.micchkUsuaApro.AutoSize = true;
            this.micchkUsuaApro.BackColor = System.Drawing.Color.Transparent;
            this.micchkUsuaApro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.micchkUsuaApro.ForeColor = System.Drawing.Color.Black;
            this.micchkUsuaApro.Location = new System.Drawing.Point(10, 77);
            this.micchkUsuaApro.Name = "micchkUsuaApro";
            this.micchkUsuaApro.Size = new System.Drawing.Size(255, 19);
            this.micchkUsuaApro.TabIndex = 63;
            this.micchkUsuaApro.Text = "Determinar un usuario para la aprobación";
            this.micchkUsuaApro.UseVisualStyleBackColor = false;
            this.micchkUsuaApro.CheckedChanged += new System.EventHandler(this.micchkUsuaApro_CheckedChanged);
            // 
            // miclblSubTitulo2
            // 
            this.miclblSubTitulo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.miclblSubTitulo2.BackColor = System.Drawing.Color.Transparent;
            this.miclblSubTitulo2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.miclblSubTitulo2.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.miclblSubTitulo2.Location = new System.Drawing.Point(1, 63);
            this.miclblSubTitulo2.Name = "miclblSubTitulo2";
            this.miclblSubTitulo2.Size = new System.Drawing.Size(444, 15);
            this.miclblSubTitulo2.TabIndex = 71;
            this.miclblSubTitulo2.Text = "Grupo de usuarios que puede aprobar";
            // 
            // miclblSubTitulo1
            // 
            this.miclblSubTitulo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.miclblSubTitulo1.BackColor = System.Drawing.Color.Transparent;
            this.miclblSubTitulo1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.miclblSubTitulo1.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.miclblSubTitulo1.Location = new System.Drawing.Point(1, 42);
            this.miclblSubTitulo1.Name = "miclblSubTitulo1";
            this.miclblSubTitulo1.Size = new System.Drawing.Size(444, 15);
            this.miclblSubTitulo1.TabIndex = 70;
            this.miclblSubTitulo1.Text = "Grupo de usuarios que puede aprobar";
            // 
            // miclblTitulo
            // 
            this.miclblTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.miclblTitulo.BackColor = System.Drawing.Color.Transparent;
            this.miclblTitulo.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.miclblTitulo.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.miclblTitulo.Location = new System.Drawing.Point(5, 12);
            this.miclblTitulo.Name = "miclblTitulo";
            this.miclblTitulo.Size = new System.Drawing.Size(436, 26);
            this.miclblTitulo.TabIndex = 69;
            this.miclblTitulo.Text = "Grupo de usuarios que puede aprobar";
            // 
            // gifGVersionableSelAprobador
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 340);
            this.Controls.Add(this.miclblSubTitulo2);
            this.Controls.Add(this.miclblSubTitulo1);
            this.Controls.Add(this.miclblTitulo);
            this.Controls.Add(this.mictab1);
            this.Controls.Add(this.miccmdCancelar);
            this.Controls.Add(this.miccmdOk);
            this.Name = "gifGVersionableSelAprobador";
            this.Text = "Indicar Aprobadores y Revisores";
            this.mictab1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.micgrd1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.miobndRevisorVersion)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private miccmd3D miccmdCancelar;
        private miccmd3D miccmdOk;
        private System.Windows.Forms.ToolTip toolTip1;
        private mictab mictab1;
        private mictabPage tabPage1;
        private mictabPage tabPage2;
        private miccbo miccboUsua;
        private miclbl miclbl1;
        private miccbo miccboGrup;
        private micchk micchkUsuaApro;
        private micgrd micgrd1;
        private System.Windows.Forms.BindingSource miobndRevisorVersion;
        private miccmd miccmdRevisorRemove;
        private miccmd miccmdRevisorAdd;
        private System.Windows.Forms.DataGridViewTextBoxColumn ivnomRevisorDataGridViewTextBoxColumn;
        private mictxtVal mictxtNroVersion;
        private micchk micchkEstablecerNroVersion;
        private miclbl miclblSubTitulo2;
        private miclbl miclblSubTitulo1;
        private miclbl miclblTitulo;
    }
}
