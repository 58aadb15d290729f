namespace MonitorSQL
{
  partial class Form1
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Button Bo_Arquivo;
    private System.Windows.Forms.Button Bo_Executar;
    private System.Windows.Forms.TextBox Ed_Arquivo;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.Button Bo_Fechar;
    private string[] vArqEntrada;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.Bo_Arquivo = new System.Windows.Forms.Button();
      this.Bo_Executar = new System.Windows.Forms.Button();
      this.Ed_Arquivo = new System.Windows.Forms.TextBox();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.Bo_Fechar = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // Bo_Arquivo
      // 
      this.Bo_Arquivo.Location = new System.Drawing.Point(12, 48);
      this.Bo_Arquivo.Name = "Bo_Arquivo";
      this.Bo_Arquivo.Size = new System.Drawing.Size(75, 23);
      this.Bo_Arquivo.TabIndex = 0;
      this.Bo_Arquivo.Text = "Arquivo...";
      this.Bo_Arquivo.UseVisualStyleBackColor = true;
      this.Bo_Arquivo.Click += new System.EventHandler(this.Bo_Arquivo_Click);
      // 
      // Bo_Executar
      // 
      this.Bo_Executar.Location = new System.Drawing.Point(93, 48);
      this.Bo_Executar.Name = "Bo_Executar";
      this.Bo_Executar.Size = new System.Drawing.Size(75, 23);
      this.Bo_Executar.TabIndex = 1;
      this.Bo_Executar.Text = "Executar";
      this.Bo_Executar.UseVisualStyleBackColor = true;
      this.Bo_Executar.Click += new System.EventHandler(this.Bo_Executar_Click);
      // 
      // Ed_Arquivo
      // 
      this.Ed_Arquivo.Location = new System.Drawing.Point(12, 12);
      this.Ed_Arquivo.Name = "Ed_Arquivo";
      this.Ed_Arquivo.Size = new System.Drawing.Size(392, 20);
      this.Ed_Arquivo.TabIndex = 2;
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.FileName = "openFileDialog1";
      // 
      // Bo_Fechar
      // 
      this.Bo_Fechar.Location = new System.Drawing.Point(329, 48);
      this.Bo_Fechar.Name = "Bo_Fechar";
      this.Bo_Fechar.Size = new System.Drawing.Size(75, 23);
      this.Bo_Fechar.TabIndex = 3;
      this.Bo_Fechar.Text = "Fechar";
      this.Bo_Fechar.UseVisualStyleBackColor = true;
      this.Bo_Fechar.Click += new System.EventHandler(this.Bo_Fechar_Click);
      // 
      // Form1
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(416, 83);
      this.Controls.Add(this.Bo_Fechar);
      this.Controls.Add(this.Ed_Arquivo);
      this.Controls.Add(this.Bo_Executar);
      this.Controls.Add(this.Bo_Arquivo);
      this.Name = "Form1";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Form1";
      this.Load += new System.EventHandler(this.Form1_Load);
      this.Shown += new System.EventHandler(this.Form1_Shown);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
