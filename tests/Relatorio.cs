using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using CONTROLADOR;
using PdfSharp.Fonts;
using UglyToad.PdfPig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Makes reports the way the program does: the result (and its test file) written as XML,
/// Form1 opened on the result file, and the path it shows read back.
/// </summary>
static class Relatorio
{
    public static readonly DateTime Data = new DateTime(2026, 12, 14, 10, 30, 0);

    static Relatorio()
    {
        // As Program.Main does: there are no system fonts here.
        GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
    }

    public static string NovaPasta()
    {
        string pasta = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(pasta);
        return pasta;
    }

    /// <summary>
    /// A test file that saves into pasta, with settings for n measurements of each test and
    /// every display option off.
    /// </summary>
    public static ConfigEnsaio Ensaio(string pasta, int n)
    {
        var ensaio = new ConfigEnsaio();
        ensaio.gravacaoResultados.diretorioResultados = pasta;
        ensaio.configHP.medidas = Enumerable.Range(0, n).Select(i => new ConfigMedidaHP()).ToArray();
        ensaio.configIR.medidas = Enumerable.Range(0, n).Select(i => new ConfigMedidaIR()).ToArray();
        ensaio.configGB.medidas = Enumerable.Range(0, n).Select(i => new ConfigMedidaGB()).ToArray();
        ensaio.configLC.medidas = Enumerable.Range(0, n).Select(i => new ConfigMedidaLC()).ToArray();
        ensaio.configTF.medidas = Enumerable.Range(0, n).Select(i => new ConfigMedidaTF()).ToArray();
        return ensaio;
    }

    /// <summary>
    /// Returns what Form1 shows once the report is made: the saved path.
    /// </summary>
    public static string Gera(string pasta, Resultado resultado, ConfigEnsaio ensaio = null)
    {
        resultado.data = Data;
        if (ensaio != null)
        {
            resultado.arquivoEnsaio = Path.Combine(pasta, Path.GetRandomFileName() + ".ens");
            Grava(resultado.arquivoEnsaio, ensaio);
        }
        string arquivo = Path.Combine(pasta, Path.GetRandomFileName() + ".res");
        Grava(arquivo, resultado);

        using (var form = new Form1(arquivo))
        {
            form.Show();
            Application.DoEvents();
            return form.Controls["labelRelatorio"].Text;
        }
    }

    static void Grava<T>(string arquivo, T objeto)
    {
        using (var stream = File.Create(arquivo))
            new XmlSerializer(typeof(T)).Serialize(stream, objeto);
    }

    public static string[] Paginas(string pdf)
    {
        using (var documento = PdfDocument.Open(pdf))
            return documento.GetPages().Select(p => p.Text).ToArray();
    }
}
