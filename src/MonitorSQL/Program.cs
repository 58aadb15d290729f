using System;
using System.Windows.Forms;

namespace MonitorSQL
{
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      // With a path argument the file is converted without opening any window; otherwise Form1
      // opens.
      if (args.Length > 0)
      {
        TracerSQL.ProcessadorTracer vP = new TracerSQL.ProcessadorTracer();
        vP.vNomeArquivo = args[0];
        vP.ProcessaArquivo();
        // Modo terminal
      }
      else
      {
        Application.Run(new Form1(args));
      }
    }
  }
}
