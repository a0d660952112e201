namespace Selriro.ZalsaVik
{

    partial class gifGRtfInfo
    {
        private micpnl micpnl1;
        private miclbl miclbl1;
        private miccmd miccmdSalir;
        private System.Windows.Forms.ToolTip toolTip1;
        private micrtf micrtfObs;
        private miccmd miccmdCancelar;
        private miccmd miccmdOk;

        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpia los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Método necesario para admitir el Diseñador.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGRtfInfo));
            this.micpnl1 = new micpnl();
            this.micrtfObs = new micrtf();
            this.miclbl1 = new miclbl();
            this.miccmdSalir = new miccmd();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.miccmdCancelar = new miccmd();
            this.miccmdOk = new miccmd();
            this.micpnl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // micpnl1
            // 
            resources.ApplyResources(this.micpnl1, "micpnl1");
            this.micpnl1.BackColor = System.Drawing.Color.FromArgb(115, 111, 53);
            this.micpnl1.Controls.Add(this.micrtfObs);
            this.micpnl1.Controls.Add(this.miclbl1);
            this.micpnl1.Name = "micpnl1";
            // 
            // micrtfObs
            // 
            resources.ApplyResources(this.micrtfObs, "micrtfObs");
            this.micrtfObs.BackColor = System.Drawing.Color.FromArgb(215, 212, 162);
            this.micrtfObs.ForeColor = System.Drawing.Color.Black;
            this.micrtfObs.HiglightColor = null;
            this.micrtfObs.Name = "micrtfObs";
            this.micrtfObs.TextColor = RtfColor.Black;
            this.micrtfObs.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.micrtfObs_LinkClicked);
            // 
            // miclbl1
            // 
            resources.ApplyResources(this.miclbl1, "miclbl1");
            this.miclbl1.BackColor = System.Drawing.Color.Transparent;
            this.miclbl1.Name = "miclbl1";
            // 
            // miccmdSalir
            // 
            resources.ApplyResources(this.miccmdSalir, "miccmdSalir");
            this.miccmdSalir.IsFlat = true;
            this.miccmdSalir.IsPressed = false;
            this.miccmdSalir.Name = "miccmdSalir";
            this.toolTip1.SetToolTip(this.miccmdSalir, resources.GetString("miccmdSalir.ToolTip"));
            this.miccmdSalir.UseVisualStyleBackColor = true;
            this.miccmdSalir.Click += new System.EventHandler(this.miccmdSalir_Click);
            // 
            // miccmdCancelar
            // 
            resources.ApplyResources(this.miccmdCancelar, "miccmdCancelar");
            this.miccmdCancelar.IsFlat = true;
            this.miccmdCancelar.IsPressed = false;
            this.miccmdCancelar.Name = "miccmdCancelar";
            this.miccmdCancelar.UseVisualStyleBackColor = true;
            this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click);
            // 
            // miccmdOk
            // 
            resources.ApplyResources(this.miccmdOk, "miccmdOk");
            this.miccmdOk.IsFlat = true;
            this.miccmdOk.IsPressed = false;
            this.miccmdOk.Name = "miccmdOk";
            this.miccmdOk.UseVisualStyleBackColor = true;
            this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click);
            // 
            // gifGRtfInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.miccmdOk);
            this.Controls.Add(this.miccmdCancelar);
            this.Controls.Add(this.miccmdSalir);
            this.Controls.Add(this.micpnl1);
            this.Name = "gifGRtfInfo";
            this.micpnl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
