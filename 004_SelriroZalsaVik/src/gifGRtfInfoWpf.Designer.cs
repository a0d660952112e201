namespace Selriro.ZalsaVik
{
    public class gifGRtfInfoWpf : System.Windows.Forms.Form, IColorable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public gifGRtfInfoWpf(string vivstrTitulo)
        {
            InitializeComponent();

            miclbl1.Text = vivstrTitulo;
            icrtf.ivblnModificable = false;

            Colorear(ColorPattern.GetColorPattern());
        }

        /// <summary>
        /// Detalle con dos botones para mostrar al usuario.
        /// </summary>
        public gifGRtfInfoWpf(string vivstrTitulo, bool vivblnOkCancel) : this(vivstrTitulo)
        {
            miccmdOk.Visible = vivblnOkCancel;
            miccmdCancelar.Visible = vivblnOkCancel;
            miccmdSalir.Visible = !vivblnOkCancel;
        }

        public void Colorear(ColorPattern vioColorPattern)
        {
            vioColorPattern.actualizarClrControles(this);
        }


        public Selriro.ZalsaVik.Wpf.Controls.gicRichText icrtf { get { return (Selriro.ZalsaVik.Wpf.Controls.gicRichText)elementHost1.Child; } }

        private void micrtfObs_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {

        }

        private void miccmdSalir_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void miccmdOk_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void miccmdCancelar_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGRtfInfoWpf));
            this.micpnl1 = new Selriro.ZalsaVik.micpnl();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.gicRichText1 = new Selriro.ZalsaVik.Wpf.Controls.gicRichText();
            this.miclbl1 = new Selriro.ZalsaVik.miclbl();
            this.miccmdSalir = new Selriro.ZalsaVik.miccmd();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.miccmdCancelar = new Selriro.ZalsaVik.miccmd();
            this.miccmdOk = new Selriro.ZalsaVik.miccmd();
            this.micpnl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // micpnl1
            // 
            this.micpnl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.micpnl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
            this.micpnl1.Controls.Add(this.elementHost1);
            this.micpnl1.Controls.Add(this.miclbl1);
            this.micpnl1.Location = new System.Drawing.Point(10, 8);
            this.micpnl1.Name = "micpnl1";
            this.micpnl1.Size = new System.Drawing.Size(450, 393);
            this.micpnl1.TabIndex = 57;
            // 
            // elementHost1
            // 
            this.elementHost1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHost1.Location = new System.Drawing.Point(34, 68);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(392, 305);
            this.elementHost1.TabIndex = 2;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.gicRichText1;
            // 
            // miclbl1
            // 
            this.miclbl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.miclbl1.BackColor = System.Drawing.Color.Transparent;
            this.miclbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.miclbl1.Location = new System.Drawing.Point(12, 11);
            this.miclbl1.Name = "miclbl1";
            this.miclbl1.Size = new System.Drawing.Size(423, 50);
            this.miclbl1.TabIndex = 1;
            this.miclbl1.Text = "Resultados de la actualización";
            // 
            // miccmdSalir
            // 
            this.miccmdSalir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdSalir.Image = ((System.Drawing.Image)(resources.GetObject("miccmdSalir.Image")));
            this.miccmdSalir.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdSalir.IsFlat = true;
            this.miccmdSalir.IsPressed = false;
            this.miccmdSalir.Location = new System.Drawing.Point(415, 405);
            this.miccmdSalir.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdSalir.Name = "miccmdSalir";
            this.miccmdSalir.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdSalir.Size = new System.Drawing.Size(45, 40);
            this.miccmdSalir.TabIndex = 58;
            this.toolTip1.SetToolTip(this.miccmdSalir, "Salir");
            this.miccmdSalir.UseVisualStyleBackColor = true;
            this.miccmdSalir.Click += new System.EventHandler(this.miccmdSalir_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipTitle = "S";
            // 
            // miccmdCancelar
            // 
            this.miccmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.miccmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("miccmdCancelar.Image")));
            this.miccmdCancelar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdCancelar.IsFlat = true;
            this.miccmdCancelar.IsPressed = false;
            this.miccmdCancelar.Location = new System.Drawing.Point(10, 406);
            this.miccmdCancelar.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdCancelar.Name = "miccmdCancelar";
            this.miccmdCancelar.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdCancelar.Size = new System.Drawing.Size(59, 39);
            this.miccmdCancelar.TabIndex = 59;
            this.miccmdCancelar.UseVisualStyleBackColor = true;
            this.miccmdCancelar.Visible = false;
            this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click);
            // 
            // miccmdOk
            // 
            this.miccmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.miccmdOk.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOk.Image")));
            this.miccmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.miccmdOk.IsFlat = true;
            this.miccmdOk.IsPressed = false;
            this.miccmdOk.Location = new System.Drawing.Point(401, 405);
            this.miccmdOk.Margin = new System.Windows.Forms.Padding(1);
            this.miccmdOk.Name = "miccmdOk";
            this.miccmdOk.Padding = new System.Windows.Forms.Padding(2);
            this.miccmdOk.Size = new System.Drawing.Size(59, 39);
            this.miccmdOk.TabIndex = 60;
            this.miccmdOk.UseVisualStyleBackColor = true;
            this.miccmdOk.Visible = false;
            this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click);
            // 
            // gifGRtfInfoWpf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 455);
            this.Controls.Add(this.miccmdOk);
            this.Controls.Add(this.miccmdCancelar);
            this.Controls.Add(this.miccmdSalir);
            this.Controls.Add(this.micpnl1);
            this.Name = "gifGRtfInfoWpf";
            this.micpnl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Selriro.ZalsaVik.micpnl micpnl1;
        private Selriro.ZalsaVik.miclbl miclbl1;
        private Selriro.ZalsaVik.miccmd miccmdSalir;
        private System.Windows.Forms.ToolTip toolTip1;
        private Selriro.ZalsaVik.miccmd miccmdCancelar;
        private Selriro.ZalsaVik.miccmd miccmdOk;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Selriro.ZalsaVik.Wpf.Controls.gicRichText gicRichText1;
    }
}
