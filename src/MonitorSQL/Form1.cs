/*
 * Holds a trace file path in Ed_Arquivo and runs TracerSQL.ProcessadorTracer on it. The path comes
 * from the file dialog or from the first startup argument. Executar converts whatever path the box
 * holds, and Fechar ends the application. Program passes this form an empty array, so the argument
 * branches stay idle on that path.
 */
using System;
using System.Windows.Forms;

namespace MonitorSQL
{
  public partial class Form1 : Form
  {
    public Form1(string[] pNome)
    {
      InitializeComponent();
      vArqEntrada = pNome;
    }

    private void Bo_Arquivo_Click(object sender, EventArgs e)
    {
      if (openFileDialog1.ShowDialog() == DialogResult.OK)
      {
        Ed_Arquivo.Text = openFileDialog1.FileName;
      }
    }

    /// <summary>
    /// An empty box does nothing. Each click builds a new ProcessadorTracer, so no row or query
    /// text carries over from an earlier run.
    /// </summary>
    private void Bo_Executar_Click(object sender, EventArgs e)
    {
      if (!String.IsNullOrEmpty(Ed_Arquivo.Text))
      {
        TracerSQL.ProcessadorTracer vP = new TracerSQL.ProcessadorTracer();
        vP.vNomeArquivo = Ed_Arquivo.Text;
        vP.ProcessaArquivo();
      }
    }

    private void Bo_Fechar_Click(object sender, EventArgs e)
    {
      Application.Exit();
    }

    /// <summary>
    /// This only fills the box; the conversion for an argument already happened in Form1_Load.
    /// </summary>
    private void Form1_Shown(object sender, EventArgs e)
    {
      if (vArqEntrada.Length > 0)
      {
        Ed_Arquivo.Text = vArqEntrada[0];
      }
    }

    /// <summary>
    /// Runs before Shown. With an argument the file is converted here and Application.Exit is
    /// called; without one the window stays open.
    /// </summary>
    private void Form1_Load(object sender, EventArgs e)
    {
      if (vArqEntrada.Length > 0)
      {
        TracerSQL.ProcessadorTracer vP = new TracerSQL.ProcessadorTracer();
        vP.vNomeArquivo = vArqEntrada[0];
        vP.ProcessaArquivo();
        Application.Exit();
      }
    }
  }
}
