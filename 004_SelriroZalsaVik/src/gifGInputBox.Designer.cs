namespace Selriro.ZalsaVik
{
	partial class gifGInputBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Código generado por el Diseñador de Windows Forms

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGInputBox));
			this.micpnl1 = new Selriro.ZalsaVik.micpnl();
			this.miclblTitulo = new Selriro.ZalsaVik.miclbl();
			this.miccboOpciones = new Selriro.ZalsaVik.miccbo();
			this.micdtp2 = new Selriro.ZalsaVik.micdtp();
			this.micchk1 = new Selriro.ZalsaVik.micchk();
			this.micdtp1 = new Selriro.ZalsaVik.micdtp();
			this.mictxtValor = new Selriro.ZalsaVik.mictxt();
			this.miccmdCancelar = new Selriro.ZalsaVik.miccmd();
			this.miccmdOk = new Selriro.ZalsaVik.miccmd();
            this.miclblObs = new Selriro.ZalsaVik.miclbl();
			this.micpnl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// micpnl1
			// 
			this.micpnl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.micpnl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
			this.micpnl1.Controls.Add(this.miclblTitulo);
			this.micpnl1.Controls.Add(this.miccboOpciones);
			this.micpnl1.Controls.Add(this.micdtp2);
			this.micpnl1.Controls.Add(this.micchk1);
			this.micpnl1.Controls.Add(this.micdtp1);
			this.micpnl1.Controls.Add(this.mictxtValor);
			this.micpnl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.micpnl1.Location = new System.Drawing.Point(10, 12);
			this.micpnl1.Name = "micpnl1";
			this.micpnl1.Size = new System.Drawing.Size(463, 96);
			this.micpnl1.TabIndex = 57;
			// 
			// miclblTitulo
			// 
			this.miclblTitulo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.miclblTitulo.BackColor = System.Drawing.Color.Transparent;
			this.miclblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.miclblTitulo.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.miclblTitulo.Location = new System.Drawing.Point(11, 4);
			this.miclblTitulo.Name = "miclblTitulo";
			this.miclblTitulo.Size = new System.Drawing.Size(450, 55);
			this.miclblTitulo.TabIndex = 2;
			this.miclblTitulo.Text = "miclbl1";
			// 
			// miccboOpciones
			// 
			this.miccboOpciones.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.miccboOpciones.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
			this.miccboOpciones.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.miccboOpciones.ForeColor = System.Drawing.Color.Black;
			this.miccboOpciones.FormattingEnabled = true;
			this.miccboOpciones.Location = new System.Drawing.Point(32, 60);
			this.miccboOpciones.Name = "miccboOpciones";
			this.miccboOpciones.Size = new System.Drawing.Size(405, 23);
			this.miccboOpciones.TabIndex = 3;
			this.miccboOpciones.Visible = false;
            this.miccboOpciones.SelectedIndexChanged += new System.EventHandler(this.miccboOpciones_SelectedIndexChanged);
			// 
			// micdtp2
			// 
			this.micdtp2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.micdtp2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
			this.micdtp2.CustomFormat = "HH:mm";
			this.micdtp2.ForeColor = System.Drawing.Color.Black;
			this.micdtp2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.micdtp2.Location = new System.Drawing.Point(335, 60);
			this.micdtp2.Name = "micdtp2";
			this.micdtp2.ShowUpDown = true;
			this.micdtp2.Size = new System.Drawing.Size(66, 23);
			this.micdtp2.TabIndex = 5;
			this.micdtp2.Visible = false;
			// 
			// micchk1
			// 
			this.micchk1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.micchk1.AutoSize = true;
			this.micchk1.BackColor = System.Drawing.Color.Transparent;
			this.micchk1.ForeColor = System.Drawing.Color.Black;
			this.micchk1.Location = new System.Drawing.Point(221, 64);
			this.micchk1.Name = "micchk1";
			this.micchk1.Size = new System.Drawing.Size(15, 14);
			this.micchk1.TabIndex = 6;
			this.micchk1.UseVisualStyleBackColor = false;
			this.micchk1.Visible = false;
			// 
			// micdtp1
			// 
			this.micdtp1.AllowDrop = true;
			this.micdtp1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.micdtp1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
			this.micdtp1.ForeColor = System.Drawing.Color.Black;
			this.micdtp1.Location = new System.Drawing.Point(11, 60);
			this.micdtp1.Name = "micdtp1";
			this.micdtp1.Size = new System.Drawing.Size(318, 23);
			this.micdtp1.TabIndex = 4;
			this.micdtp1.Visible = false;
			// 
			// mictxtValor
			// 
			this.mictxtValor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mictxtValor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
			this.mictxtValor.ForeColor = System.Drawing.Color.Black;
			this.mictxtValor.Location = new System.Drawing.Point(11, 60);
			this.mictxtValor.Name = "mictxtValor";
			this.mictxtValor.Size = new System.Drawing.Size(439, 22);
			this.mictxtValor.TabIndex = 1;
			this.mictxtValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.mictxtValor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mictxtValor_KeyPress);
            this.mictxtValor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.mictxtValor_KeyUp);
			// 
			// miccmdCancelar
			// 
			this.miccmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.miccmdCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.miccmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("miccmdCancelar.Image")));
			this.miccmdCancelar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.miccmdCancelar.IsFlat = true;
			this.miccmdCancelar.IsPressed = false;
			this.miccmdCancelar.Location = new System.Drawing.Point(10, 112);
			this.miccmdCancelar.Margin = new System.Windows.Forms.Padding(1);
			this.miccmdCancelar.Name = "miccmdCancelar";
			this.miccmdCancelar.Padding = new System.Windows.Forms.Padding(2);
			this.miccmdCancelar.Size = new System.Drawing.Size(49, 39);
			this.miccmdCancelar.TabIndex = 56;
			this.miccmdCancelar.UseVisualStyleBackColor = true;
			this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click);
			// 
			// miccmdOk
			// 
			this.miccmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.miccmdOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.miccmdOk.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOk.Image")));
			this.miccmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.miccmdOk.IsFlat = true;
			this.miccmdOk.IsPressed = false;
			this.miccmdOk.Location = new System.Drawing.Point(418, 112);
			this.miccmdOk.Margin = new System.Windows.Forms.Padding(1);
			this.miccmdOk.Name = "miccmdOk";
			this.miccmdOk.Padding = new System.Windows.Forms.Padding(2);
			this.miccmdOk.Size = new System.Drawing.Size(59, 39);
			this.miccmdOk.TabIndex = 55;
			this.miccmdOk.UseVisualStyleBackColor = true;
			this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click);
			// 
			// miclblObs
			// 
			this.miclblObs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.miclblObs.BackColor = System.Drawing.Color.Transparent;
			this.miclblObs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.miclblObs.ieTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.miclblObs.Location = new System.Drawing.Point(63, 110);
			this.miclblObs.Name = "miclblObs";
			this.miclblObs.Size = new System.Drawing.Size(351, 41);
			this.miclblObs.TabIndex = 58;
			// 
			// gifGInputBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(487, 161);
            this.Controls.Add(this.miclblObs);
			this.Controls.Add(this.micpnl1);
			this.Controls.Add(this.miccmdCancelar);
			this.Controls.Add(this.miccmdOk);
			this.Name = "gifGInputBox";
            this.Activated += new System.EventHandler(this.gifGInputBox_Activated);
			this.micpnl1.ResumeLayout(false);
			this.micpnl1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private miccmd miccmdCancelar;
		private miccmd miccmdOk;
		private micpnl micpnl1;
		private mictxt mictxtValor;
		private miclbl miclblTitulo;
		private miccbo miccboOpciones;
		private micdtp micdtp1;
		private micdtp micdtp2;
		private micchk micchk1;
        private miclbl miclblObs;
    }
}
