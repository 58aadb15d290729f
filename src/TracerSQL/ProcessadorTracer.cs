/*
 * Converts a tab-separated trace text file into an XML data packet loaded from an embedded schema.
 * Each header line appends a ROW element under DATAPACKET/ROWDATA and fills its attributes. The
 * lines that follow are gathered in vQuery until the next header or the end of the file, and then
 * added as MESSAGE, QUERY and BOOKMARK. Rows, pending text and the current line live in fields
 * shared by the methods, so InterpretaCabecalho must follow each ROW's creation and
 * InterpretaQuery must run before the next one. The result is saved under TracerXML beside the
 * executable, and any failure is shown in a message box.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace TracerSQL
{
  public class ProcessadorTracer
  {
    public String vNomeArquivo;
    XmlDocument vArqXml;
    XmlNode vLinhaXml;
    XmlAttribute vAtributo;
    String[] vAtributos;
    String vQuery = "";
    String vLinhaTxt = "";
    /// <summary>
    /// Digits tested against the first character of a line to spot headers.
    /// </summary>
    char[] vNumero = new Char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

    public ProcessadorTracer()
    {

    }

    public void ProcessaArquivo()
    {
      // vArq serves only for its Name: the last three characters are replaced by "xml", e.g.
      // trace.txt becomes TracerXML\trace.xml.
      FileInfo vArq = new FileInfo(vNomeArquivo);
      StreamReader vLinhaArq = null;
      vArqXml = new XmlDocument();
      try
      {
        vLinhaArq = new StreamReader(vNomeArquivo);
        Stream vEsquema;
        // The schema must contain DATAPACKET/ROWDATA, because every ROW is appended there.
        vEsquema = Assembly.GetExecutingAssembly().GetManifestResourceStream("MonitorSQL.ClientDataSetSchema.xml");
        vArqXml.Load(vEsquema);
        vEsquema.Close();
        while (!vLinhaArq.EndOfStream)
        {
          vLinhaTxt = vLinhaArq.ReadLine();
          if (LinhaCabecalho(vLinhaTxt))
          {
            // Pending statement text is flushed only once a ROW exists; text before the first
            // header belongs to no ROW and is not kept.
            if (vLinhaXml != null)
              InterpretaQuery();
            // Insere uma nova LinhaXml
            vLinhaXml = vArqXml["DATAPACKET"]["ROWDATA"].AppendChild(vArqXml.CreateElement("ROW"));
            // InterpretaCabecalho reads vLinhaTxt and vLinhaXml, so it must run before the next
            // ReadLine or ROW.
            InterpretaCabecalho();
          }
          else if (vLinhaXml != null)
          {
            // Each continuation line ends in '\r', e.g. "SELECT *" and "FROM T" give "SELECT
            // *\rFROM T\r".
            vQuery += vLinhaTxt + '\r';
          }
        }
        // Output da última linha
        if (vLinhaXml != null)
          InterpretaQuery();
        // Grava o XML
        if (Application.StartupPath.Length > 3)
          vArqXml.Save(Application.StartupPath + "\\TracerXML\\" + vArq.Name.Substring(0, vArq.Name.Length - 3) + "xml");
        else
          vArqXml.Save(Application.StartupPath + "TracerXML\\" + vArq.Name.Substring(0, vArq.Name.Length - 3) + "xml");
      }
      catch (Exception e)
      {
        // Any exception ends the run before the save, so no partial XML is written.
        MessageBox.Show(e.ToString(), "Monitor SQL", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
      finally
      {
        // Releases the trace file, after an error too.
        if (vLinhaArq != null)
          vLinhaArq.Close();
      }
    }

    bool LinhaCabecalho(String pLinha)
    {
      // A header has more than six characters, a digit first and a tab at index 6, e.g.
      // "123456\t..." passes but "12345\t..." fails.
      return !String.IsNullOrEmpty(pLinha) && (pLinha.Length > 6) && (pLinha.IndexOfAny(vNumero, 0, 1) != -1) && (pLinha[6] == '\t');
    }

    // Significado dos campos: 1)TRACEID	2)SESSION	3)TIMENOW	4)ROWS	5)TIMEEXEC	6)USER	7)CONNECTION	8)COMPONENT
    void InterpretaCabecalho()
    {
      // Needs at least eight tab-separated fields; fewer throws and is reported by
      // ProcessaArquivo, and extra fields are ignored.
      vAtributos = vLinhaTxt.Split('\t');
      // trace ID
      vAtributo = vArqXml.CreateAttribute("TRACEID");
      vAtributo.Value = vAtributos[0];
      vLinhaXml.Attributes.Append(vAtributo);
      // Sessão
      vAtributo = vArqXml.CreateAttribute("SESSION");
      vAtributo.Value = vAtributos[1];
      vLinhaXml.Attributes.Append(vAtributo);
      // Hora
      vAtributo = vArqXml.CreateAttribute("TIMENOW");
      vAtributo.Value = vAtributos[2];
      vLinhaXml.Attributes.Append(vAtributo);
      // Rows
      vAtributo = vArqXml.CreateAttribute("ROWS");
      vAtributo.Value = vAtributos[3];
      vLinhaXml.Attributes.Append(vAtributo);
      // Tempo
      vAtributo = vArqXml.CreateAttribute("TIMEEXEC");
      // A decimal comma becomes a dot, e.g. "1,25" gives "1.25".
      vAtributo.Value = vAtributos[4].Replace(",", ".");
      vLinhaXml.Attributes.Append(vAtributo);
      // Usuário
      vAtributo = vArqXml.CreateAttribute("USUARIO");
      vAtributo.Value = vAtributos[5];
      vLinhaXml.Attributes.Append(vAtributo);
      // Conexão
      vAtributo = vArqXml.CreateAttribute("CONEXAO");
      vAtributo.Value = vAtributos[6];
      vLinhaXml.Attributes.Append(vAtributo);
      // Componente
      vAtributo = vArqXml.CreateAttribute("COMPONENT");
      vAtributo.Value = vAtributos[7];
      vLinhaXml.Attributes.Append(vAtributo);
    }

    void InterpretaQuery()
    {
      vAtributo = vArqXml.CreateAttribute("MESSAGE");
      if (!String.IsNullOrEmpty(vQuery))
      {
        // MESSAGE takes the first 100 characters; shorter text drops its last one, the trailing
        // '\r', e.g. "SELECT 1\r" gives "SELECT 1".
        if (vQuery.Length >= 100)
          vAtributo.Value = vQuery.Substring(0, 100);
        else
          vAtributo.Value = vQuery.Substring(0, vQuery.Length - 1);
      }
      else
        vAtributo.Value = "";
      vLinhaXml.Attributes.Append(vAtributo);
      vAtributo = vArqXml.CreateAttribute("QUERY");
      // Eliminando caracteres desnecessários ao final
      while (((vQuery.Length > 0) && (vQuery[vQuery.Length - 1] == '\r')) | ((vQuery.Length > 0) && (vQuery[vQuery.Length - 1] == ' ')))
      {
        // Trailing runs of '\r' and ' ' are stripped in turn until neither ends the text, e.g. "X
        // \r \r" gives "X".
        if (vQuery[vQuery.Length - 1] == '\r')
          vQuery = vQuery.TrimEnd('\r');
        else if (vQuery[vQuery.Length - 1] == ' ')
          vQuery = vQuery.TrimEnd(' ');
      }
      vAtributo.Value = vQuery;
      vLinhaXml.Attributes.Append(vAtributo);
      vAtributo = vArqXml.CreateAttribute("BOOKMARK");
      vAtributo.Value = "N";
      vLinhaXml.Attributes.Append(vAtributo);
      // This clears the text so the next ROW starts empty.
      vQuery = "";
    }
  }
}
