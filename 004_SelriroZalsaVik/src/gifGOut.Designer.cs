using System;

namespace Selriro.ZalsaVik
{
    partial class gifGOut
    {
    /// <summary>
    /// Campo requerido por el Diseñador de Windows Forms.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Limpiar los recursos que se estén utilizando.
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

    #region Código generado por el Diseñador de Windows Forms

    public class GOutOpcion
    {
      public string ivstr;
      public bool ivbln;
      public int? ivnumIdxOutOpcionObligatoriaJuntoAEsta = null;
      public object ioTag = null;
    }

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(gifGOut));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.micflpOpciones = new System.Windows.Forms.FlowLayoutPanel();
      this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
      this.micoptExcel = new Selriro.ZalsaVik.micopt();
      this.micoptPDF = new Selriro.ZalsaVik.micopt();
      this.micoptWord = new Selriro.ZalsaVik.micopt();
      this.micoptClipBoard = new Selriro.ZalsaVik.micopt();
      this.micoptSpacFL = new Selriro.ZalsaVik.micopt();
      this.miccmdCancelar = new Selriro.ZalsaVik.miccmd3D();
      this.miccmdOk = new Selriro.ZalsaVik.miccmd3D();
      this.flowLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "ClipBoard");
      this.imageList1.Images.SetKeyName(1, "Excel");
      this.imageList1.Images.SetKeyName(2, "Acrobat");
      this.imageList1.Images.SetKeyName(3, "WinWord");
      this.imageList1.Images.SetKeyName(4, "spacFL.ico");
      // 
      // micflpOpciones
      // 
      this.micflpOpciones.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.micflpOpciones.AutoScroll = true;
      this.micflpOpciones.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this.micflpOpciones.Location = new System.Drawing.Point(12, 69);
      this.micflpOpciones.Name = "micflpOpciones";
      this.micflpOpciones.Size = new System.Drawing.Size(507, 187);
      this.micflpOpciones.TabIndex = 69;
      // 
      // flowLayoutPanel2
      // 
      this.flowLayoutPanel2.Controls.Add(this.micoptExcel);
      this.flowLayoutPanel2.Controls.Add(this.micoptPDF);
      this.flowLayoutPanel2.Controls.Add(this.micoptWord);
      this.flowLayoutPanel2.Controls.Add(this.micoptClipBoard);
      this.flowLayoutPanel2.Controls.Add(this.micoptSpacFL);
      this.flowLayoutPanel2.Location = new System.Drawing.Point(13, 12);
      this.flowLayoutPanel2.Name = "flowLayoutPanel2";
      this.flowLayoutPanel2.Size = new System.Drawing.Size(265, 48);
      this.flowLayoutPanel2.TabIndex = 70;
      // 
      // micoptExcel
      // 
      this.micoptExcel.Appearance = System.Windows.Forms.Appearance.Button;
      this.micoptExcel.AutoSize = true;
      this.micoptExcel.BackColor = System.Drawing.Color.Transparent;
      this.micoptExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.micoptExcel.ForeColor = System.Drawing.Color.Black;
      this.micoptExcel.ImageKey = "Excel";
      this.micoptExcel.ImageList = this.imageList1;
      this.micoptExcel.Location = new System.Drawing.Point(3, 3);
      this.micoptExcel.Name = "micoptExcel";
      this.micoptExcel.Size = new System.Drawing.Size(38, 38);
      this.micoptExcel.TabIndex = 70;
      this.micoptExcel.TabStop = true;
      this.micoptExcel.UseVisualStyleBackColor = true;
      this.micoptExcel.CheckedChanged += new System.EventHandler(this.micoptTipoGOut_CheckedChanged);
      // 
      // micoptPDF
      // 
      this.micoptPDF.Appearance = System.Windows.Forms.Appearance.Button;
      this.micoptPDF.AutoSize = true;
      this.micoptPDF.BackColor = System.Drawing.Color.Transparent;
      this.micoptPDF.ForeColor = System.Drawing.Color.Black;
      this.micoptPDF.ImageKey = "Acrobat";
      this.micoptPDF.ImageList = this.imageList1;
      this.micoptPDF.Location = new System.Drawing.Point(47, 3);
      this.micoptPDF.Name = "micoptPDF";
      this.micoptPDF.Size = new System.Drawing.Size(38, 38);
      this.micoptPDF.TabIndex = 71;
      this.micoptPDF.TabStop = true;
      this.micoptPDF.UseVisualStyleBackColor = true;
      this.micoptPDF.CheckedChanged += new System.EventHandler(this.micoptTipoGOut_CheckedChanged);
      // 
      // micoptWord
      // 
      this.micoptWord.Appearance = System.Windows.Forms.Appearance.Button;
      this.micoptWord.AutoSize = true;
      this.micoptWord.BackColor = System.Drawing.Color.Transparent;
      this.micoptWord.ForeColor = System.Drawing.Color.Black;
      this.micoptWord.ImageKey = "WinWord";
      this.micoptWord.ImageList = this.imageList1;
      this.micoptWord.Location = new System.Drawing.Point(91, 3);
      this.micoptWord.Name = "micoptWord";
      this.micoptWord.Size = new System.Drawing.Size(38, 38);
      this.micoptWord.TabIndex = 72;
      this.micoptWord.TabStop = true;
      this.micoptWord.UseVisualStyleBackColor = true;
      this.micoptWord.CheckedChanged += new System.EventHandler(this.micoptTipoGOut_CheckedChanged);
      // 
      // micoptClipBoard
      // 
      this.micoptClipBoard.Appearance = System.Windows.Forms.Appearance.Button;
      this.micoptClipBoard.AutoSize = true;
      this.micoptClipBoard.BackColor = System.Drawing.Color.Transparent;
      this.micoptClipBoard.ForeColor = System.Drawing.Color.Black;
      this.micoptClipBoard.ImageKey = "ClipBoard";
      this.micoptClipBoard.ImageList = this.imageList1;
      this.micoptClipBoard.Location = new System.Drawing.Point(135, 3);
      this.micoptClipBoard.Name = "micoptClipBoard";
      this.micoptClipBoard.Size = new System.Drawing.Size(38, 38);
      this.micoptClipBoard.TabIndex = 69;
      this.micoptClipBoard.TabStop = true;
      this.micoptClipBoard.UseVisualStyleBackColor = true;
      this.micoptClipBoard.CheckedChanged += new System.EventHandler(this.micoptTipoGOut_CheckedChanged);
      // 
      // micoptSpacFL
      // 
      this.micoptSpacFL.Appearance = System.Windows.Forms.Appearance.Button;
      this.micoptSpacFL.AutoSize = true;
      this.micoptSpacFL.BackColor = System.Drawing.Color.Transparent;
      this.micoptSpacFL.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.micoptSpacFL.ForeColor = System.Drawing.Color.Black;
      this.micoptSpacFL.ImageKey = "spacFL.ico";
      this.micoptSpacFL.ImageList = this.imageList1;
      this.micoptSpacFL.Location = new System.Drawing.Point(179, 3);
      this.micoptSpacFL.Name = "micoptSpacFL";
      this.micoptSpacFL.Size = new System.Drawing.Size(38, 38);
      this.micoptSpacFL.TabIndex = 73;
      this.micoptSpacFL.TabStop = true;
      this.micoptSpacFL.UseVisualStyleBackColor = true;
      this.micoptSpacFL.CheckedChanged += new System.EventHandler(this.micoptTipoGOut_CheckedChanged);
      // 
      // miccmdCancelar
      // 
      this.miccmdCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.miccmdCancelar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
      this.miccmdCancelar.Image = ((System.Drawing.Image)(resources.GetObject("miccmdCancelar.Image")));
      this.miccmdCancelar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdCancelar.Location = new System.Drawing.Point(12, 262);
      this.miccmdCancelar.Name = "miccmdCancelar";
      this.miccmdCancelar.Size = new System.Drawing.Size(60, 60);
      this.miccmdCancelar.TabIndex = 59;
      this.miccmdCancelar.UseVisualStyleBackColor = true;
      this.miccmdCancelar.Click += new System.EventHandler(this.miccmdCancelar_Click);
      // 
      // miccmdOk
      // 
      this.miccmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.miccmdOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(111)))), ((int)(((byte)(53)))));
      this.miccmdOk.Image = ((System.Drawing.Image)(resources.GetObject("miccmdOk.Image")));
      this.miccmdOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.miccmdOk.Location = new System.Drawing.Point(459, 262);
      this.miccmdOk.Name = "miccmdOk";
      this.miccmdOk.Size = new System.Drawing.Size(60, 60);
      this.miccmdOk.TabIndex = 58;
      this.miccmdOk.Text = "cyladorButton2";
      this.miccmdOk.UseVisualStyleBackColor = true;
      this.miccmdOk.Click += new System.EventHandler(this.miccmdOk_Click);
      // 
      // gifGOut
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(531, 323);
      this.Controls.Add(this.flowLayoutPanel2);
      this.Controls.Add(this.micflpOpciones);
      this.Controls.Add(this.miccmdCancelar);
      this.Controls.Add(this.miccmdOk);
      this.Name = "gifGOut";
      this.Text = "Salida de Información.";
      this.Load += new System.EventHandler(this.gifGOut_Load);
      this.flowLayoutPanel2.ResumeLayout(false);
      this.flowLayoutPanel2.PerformLayout();
      this.ResumeLayout(false);

        }

    #endregion

    private miccmd3D miccmdCancelar;
    private miccmd3D miccmdOk;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.FlowLayoutPanel micflpOpciones;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    private micopt micoptWord;
    private micopt micoptPDF;
    private micopt micoptExcel;
    private micopt micoptClipBoard;
    private micopt micoptSpacFL;
  }
}
