using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selriro.ZalsaVik
{
	partial class gifGVersionableSelRevisor
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(Boolean disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGVersionableSelRevisor));
			this.miccboUsua = new Selriro.ZalsaVik.miccbo();
			this.miclbl1 = new Selriro.ZalsaVik.miclbl();
			this.miccboGrup = new Selriro.ZalsaVik.miccbo();
			this.micchkUsuaApro = new Selriro.ZalsaVik.micchk();
			this.miccmdCancelar = new Selriro.ZalsaVik.miccmd3D();
			this.miccmdOk = new Selriro.ZalsaVik.miccmd3D();
			this.SuspendLayout();
			// 
			// miccboUsua
			// 
			this.miccboUsua.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
			this.miccboUsua.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.miccboUsua.ForeColor = System.Drawing.Color.Black;
			this.miccboUsua.FormattingEnabled = true;
			this.miccboUsua.Location = new System.Drawing.Point(13, 83);
			this.miccboUsua.Name = "miccboUsua";
			this.miccboUsua.Size = new System.Drawing.Size(399, 23);
			this.miccboUsua.TabIndex = 70;
			this.miccboUsua.Visible = false;
			// 
			// miclbl1
			// 
			this.miclbl1.BackColor = System.Drawing.Color.Transparent;
			this.miclbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.miclbl1.Location = new System.Drawing.Point(10, 13);
			this.miclbl1.Name = "miclbl1";
			this.miclbl1.Size = new System.Drawing.Size(373, 15);
			this.miclbl1.TabIndex = 69;
			this.miclbl1.Text = "Grupo de usuários que Revisará";
			// 
			// miccboGrup
			// 
			this.miccboGrup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(212)))), ((int)(((byte)(162)))));
			this.miccboGrup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.miccboGrup.ForeColor = System.Drawing.Color.Black;
			this.miccboGrup.FormattingEnabled = true;
			this.miccboGrup.Location = new System.Drawing.Point(12, 32);
			this.miccboGrup.Name = "miccboGrup";
			this.miccboGrup.Size = new System.Drawing.Size(399, 23);
			this.miccboGrup.TabIndex = 68;
			this.miccboGrup.SelectedIndexChanged += new System.EventHandler(this.miccboGrup_SelectedIndexChanged);
			// 
			// micchkUsuaApro
			// 
			this.micchkUsuaApro.AutoSize = true;
			this.micchkUsuaApro.BackColor = System.Drawing.Color.Transparent;
			this.micchkUsuaApro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.micchkUsuaApro.ForeColor = System.Drawing.Color.Black;
			this.micchkUsuaApro.Location = new System.Drawing.Point(13, 65);
			this.micchkUsuaApro.Name = "micchkUsuaApro";
			this.micchkUsuaApro.Size = new System.Drawing.Size(211, 19);
			this.micchkUsuaApro.TabIndex = 67;
			this.micchkUsuaApro.Text = "Determinar um usuário específico";
			this.micchkUsuaApro.UseVisualStyleBackColor = false;
			this.micchkUsuaApro.CheckedChanged += new System.EventHandler(this.micchkUsuaApro_CheckedChanged);
			// 
			// miccmdCancelar
			// 
			this.miccmdCancelar.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.miccmdCancelar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
			this.miccmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("miccmdCancelar.Image")));
			this.miccmdCancelar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.miccmdCancelar.Location = new System.Drawing.Point(10, 112);
			this.miccmdCancelar.Name = "miccmdCancelar";
			this.miccmdCancelar.Size = new System.Drawing.Size(60, 60);
			this.miccmdCancelar.TabIndex = 72;
			this.miccmdCancelar.UseVisualStyleBackColor = true;
			this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click);
			// 
			// miccmdOk
			// 
			this.miccmdOk.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.miccmdOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
			this.miccmdOk.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOk.Image")));
			this.miccmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.miccmdOk.Location = new System.Drawing.Point(362, 112);
			this.miccmdOk.Name = "miccmdOk";
			this.miccmdOk.Size = new System.Drawing.Size(60, 60);
			this.miccmdOk.TabIndex = 71;
			this.miccmdOk.Text = "cyladorButton2";
			this.miccmdOk.UseVisualStyleBackColor = true;
			this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click);
			// 
			// gifGVersionableSelRevisor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 173);
			this.Controls.Add(this.miccmdCancelar);
			this.Controls.Add(this.miccmdOk);
			this.Controls.Add(this.miccboUsua);
			this.Controls.Add(this.miclbl1);
			this.Controls.Add(this.miccboGrup);
			this.Controls.Add(this.micchkUsuaApro);
			this.Name = "gifGVersionableSelRevisor";
			this.Text = "Revisores";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
