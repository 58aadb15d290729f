/*
 * Drives the main window end to end: it shows a Form1 with no arguments and clicks the execute
 * button twice, once with the file box empty and once with a trace file. It then reads the XML
 * that was produced and clicks the close button. The helpers in ProcessadorTracerTests write the
 * trace, close any error box, and read the rows back.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MonitorSQL.Tests
{
  public class Form1Tests
  {
    [Fact]
    public void ExecutarConverteOArquivoDaCaixaEIgnoraCaixaVaziaEFecharFechaAJanela()
    {
      using (Form1 vForm = new Form1(new String[0]))
      {
        vForm.Show();
        Application.DoEvents();
        Assert.True(vForm.Visible);
        Button vExecutar = (Button)vForm.Controls["Bo_Executar"];

        // With the file box still empty, no error box may open, so the helper must return null.
        Assert.Null(ProcessadorTracerTests.FechaCaixaDeErro(vExecutar.PerformClick));

        vForm.Controls["Ed_Arquivo"].Text = ProcessadorTracerTests.GravaTrace("janela",
          "000001\t12\t14:02:01\t3\t0,015\tSYSDBA\tBASE\tQryClientes\nSELECT 1\n");
        Assert.Null(ProcessadorTracerTests.FechaCaixaDeErro(vExecutar.PerformClick));

        XmlNodeList vLinhas = ProcessadorTracerTests.LeLinhas("janela");
        Assert.Equal(1, vLinhas.Count);
        Assert.Equal("SELECT 1", vLinhas[0].Attributes["QUERY"].Value);

        ((Button)vForm.Controls["Bo_Fechar"]).PerformClick();
        Assert.False(vForm.Visible);
        // Consome o pedido de saída de Application.Exit, para que não feche a caixa de outro teste.
        Application.DoEvents();
      }
    }
  }
}
