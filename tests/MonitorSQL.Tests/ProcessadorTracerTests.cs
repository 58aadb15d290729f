/*
 * Tests the conversion of tab-separated trace text into a DATAPACKET XML file in the TracerXML
 * folder. Each test writes its trace through GravaTrace, which also deletes any earlier XML of the
 * same name, so a stale result cannot make a test pass. Conversion runs either through
 * ProcessadorTracer or through the assembly entry point, always inside FechaCaixaDeErro so a
 * message box cannot block the test. LeLinhas then loads the ROW elements for the assertions on
 * header detection, field mapping, MESSAGE truncation and error handling.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MonitorSQL.Tests
{
  public class ProcessadorTracerTests
  {
    // Grava o trace num arquivo temporário e devolve seu caminho; a pasta TracerXML fica em
    // Application.StartupPath, que sob dotnet test é a pasta do test host.
    public static String GravaTrace(String pNome, String pTexto)
    {
      Directory.CreateDirectory(Path.Combine(Application.StartupPath, "TracerXML"));
      // Deleting the old XML first means the later existence and content checks see only this
      // run's output.
      File.Delete(CaminhoXml(pNome));
      // A fresh GUID folder for each call keeps traces that share a name apart.
      String vPasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(vPasta);
      String vArquivo = Path.Combine(vPasta, pNome + ".txt");
      File.WriteAllText(vArquivo, pTexto);
      return vArquivo;
    }

    public static String CaminhoXml(String pNome)
    {
      return Path.Combine(Application.StartupPath, "TracerXML", pNome + ".xml");
    }

    public static XmlNodeList LeLinhas(String pNome)
    {
      XmlDocument vXml = new XmlDocument();
      vXml.Load(CaminhoXml(pNome));
      return vXml.SelectNodes("/DATAPACKET/ROWDATA/ROW");
    }

    // Executa pAcao e fecha a caixa de mensagem de um erro de conversão, para que o teste falhe em
    // vez de esperar um clique; devolve o título da caixa, ou null se nenhuma abriu.
    public static String FechaCaixaDeErro(Action pAcao)
    {
      String vTitulo = null;
      // This is the Windows Forms timer, so it ticks on the UI thread, and the modal message box's
      // own message loop keeps those ticks running while the box is open.
      Timer vRelogio = new Timer();
      vRelogio.Interval = 100;
      vRelogio.Tick += (s, e) =>
      {
        // Every open form other than Form1 is treated as the error box. ToArray copies the list
        // first because Close changes OpenForms during the loop. If several boxes close, the last
        // title is the one returned.
        foreach (Form vCaixa in Application.OpenForms.Cast<Form>().Where(f => !(f is Form1)).ToArray())
        {
          vTitulo = vCaixa.Text;
          vCaixa.Close();
        }
      };
      vRelogio.Start();
      try
      {
        pAcao();
      }
      finally
      {
        // Disposing the timer stops it, so it cannot close forms after the action has returned.
        vRelogio.Dispose();
      }
      return vTitulo;
    }

    static String Converte(String pNome, String pTexto)
    {
      TracerSQL.ProcessadorTracer vP = new TracerSQL.ProcessadorTracer();
      vP.vNomeArquivo = GravaTrace(pNome, pTexto);
      return FechaCaixaDeErro(vP.ProcessaArquivo);
    }

    [Fact]
    public void MainComArquivoConverteSemJanela()
    {
      String vArquivo = GravaTrace("linhacomando",
        "000001\t12\t14:02:01\t3\t0,015\tSYSDBA\tBASE\tQryClientes\nSELECT *\nFROM CLIENTES\n" +
        "000002\t13\t14:02:02\t1\t1,5\tADMIN\tVENDAS\tQryPedidos\nUPDATE PEDIDOS\nSET X = 1\n");
      // Passing a file path to the entry point takes the command-line route, which is expected to
      // convert the file with no error box.
      Assert.Null(FechaCaixaDeErro(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { new String[] { vArquivo } })));

      XmlNodeList vLinhas = LeLinhas("linhacomando");
      Assert.Equal(2, vLinhas.Count);
      Assert.Equal("000001", vLinhas[0].Attributes["TRACEID"].Value);
      // The trace's "0,015" comes out as "0.015" in the XML.
      Assert.Equal("0.015", vLinhas[0].Attributes["TIMEEXEC"].Value);
      Assert.Equal("SYSDBA", vLinhas[0].Attributes["USUARIO"].Value);
      Assert.Equal("QryClientes", vLinhas[0].Attributes["COMPONENT"].Value);
      // Query lines are joined with \r, and the trailing newline is dropped.
      Assert.Equal("SELECT *\rFROM CLIENTES", vLinhas[0].Attributes["QUERY"].Value);
      Assert.Equal("13", vLinhas[1].Attributes["SESSION"].Value);
      Assert.Equal("VENDAS", vLinhas[1].Attributes["CONEXAO"].Value);
      Assert.Equal("UPDATE PEDIDOS\rSET X = 1", vLinhas[1].Attributes["QUERY"].Value);
      // BOOKMARK comes out as "N" even though no trace field supplies it.
      Assert.Equal("N", vLinhas[1].Attributes["BOOKMARK"].Value);
    }

    [Fact]
    public void SoLinhaComDigitoETabNaPosicaoSeisECabecalho()
    {
      // Only "123456\t..." counts as a header. "A23456" starts with a letter, "1234567" has its
      // tab in the seventh position, and "12345" is too short. All three become query lines of the
      // single record, and the blank last line is dropped.
      Assert.Null(Converte("cabecalho", "123456\t1\t10:00\t0\t0\tU\tC\tQ\nA23456\tx\n1234567\tx\n12345\n\n"));
      XmlNodeList vLinhas = LeLinhas("cabecalho");

      Assert.Equal(1, vLinhas.Count);
      Assert.Equal("A23456\tx\r1234567\tx\r12345", vLinhas[0].Attributes["QUERY"].Value);
    }

    [Fact]
    public void MessageCortaEmCemEQueryPerdeRetornosEEspacosFinais()
    {
      String vLonga = new String('L', 150);
      Assert.Null(Converte("campos",
        "000001\t1\t10:00\t0\t0\tU\tC\tQ\n" + vLonga + "\n" +
        "000002\t1\t10:00\t0\t0\tU\tC\tQ\nSELECT 1\n" +
        "000003\t1\t10:00\t0\t0\tU\tC\tQ\nx \n \n"));
      XmlNodeList vLinhas = LeLinhas("campos");

      // From the 150 L's, MESSAGE keeps the first 100 while QUERY keeps all 150.
      Assert.Equal(vLonga.Substring(0, 100), vLinhas[0].Attributes["MESSAGE"].Value);
      Assert.Equal(vLonga, vLinhas[0].Attributes["QUERY"].Value);
      Assert.Equal("SELECT 1", vLinhas[1].Attributes["MESSAGE"].Value);
      // From the lines "x " and " ", MESSAGE keeps "x \r ", while QUERY is trimmed to "x".
      Assert.Equal("x \r ", vLinhas[2].Attributes["MESSAGE"].Value);
      Assert.Equal("x", vLinhas[2].Attributes["QUERY"].Value);
    }

    [Fact]
    public void CabecalhoIncompletoOuArquivoFaltandoMostraErroENaoGrava()
    {
      // A header with only three fields raises the "Monitor SQL" box, and no XML is written.
      Assert.Equal("Monitor SQL", Converte("incompleto", "000001\t12\t14:02:01\nSELECT 1\n"));
      Assert.False(File.Exists(CaminhoXml("incompleto")));

      TracerSQL.ProcessadorTracer vP = new TracerSQL.ProcessadorTracer();
      // This path is never created, so the same error box is expected.
      vP.vNomeArquivo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
      Assert.Equal("Monitor SQL", FechaCaixaDeErro(vP.ProcessaArquivo));
    }
  }
}
