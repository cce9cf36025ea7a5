/*
 * Tests the PDF reports written by Relatorio.Gera from a Resultado, with or without an ensaio
 * file: their text, file name, pagination, unit scaling and row border geometry. The helpers build
 * results with fixed readings, so the expected text can be written out in full. Relatorio.Paginas
 * returns the extracted text of each page, where adjacent cells run together without spaces; that
 * is why expected strings read like "Resultado finalAprovado". The last test opens the PDF with
 * PdfPig to measure drawn paths and word positions.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CONTROLADOR;
using UglyToad.PdfPig;
using Xunit;

public class RelatorioTests
{
    /// <summary>
    /// One high-voltage reading per given current, each at 1250 V, with quantMedidas kept equal to
    /// the array length.
    /// </summary>
    static ResultadoHP HP(params int[] correntes)
    {
        return new ResultadoHP
        {
            quantMedidas = correntes.Length,
            medidas = correntes.Select(i => new ResultadoMedidaHP { v = 1250, i = i }).ToArray()
        };
    }

    /// <summary>
    /// quantidade identical ground readings of 12 A and 42, printed as "12A 42 mOhms".
    /// </summary>
    static ResultadoGB GB(int quantidade)
    {
        return new ResultadoGB
        {
            quantMedidas = quantidade,
            medidas = Enumerable.Range(0, quantidade).Select(i => new ResultadoMedidaGB { r = 42, i = 12 }).ToArray()
        };
    }

    /// <summary>
    /// One insulation reading per given resistance, each at 500 V.
    /// </summary>
    static ResultadoIR IR(params int[] resistencias)
    {
        return new ResultadoIR
        {
            quantMedidas = resistencias.Length,
            medidas = resistencias.Select(r => new ResultadoMedidaIR { r = r, v = 500 }).ToArray()
        };
    }

    /// <summary>
    /// One functional reading per result code, each at 220 V.
    /// </summary>
    static ResultadoTF TF(params int[] codigos)
    {
        return new ResultadoTF
        {
            quantMedidas = codigos.Length,
            medidas = codigos.Select(c => new ResultadoMedidaTF { resultado = c, v = 220 }).ToArray()
        };
    }

    [Fact]
    public void RelatorioCompletoComArquivoDeEnsaio()
    {
        string pasta = Relatorio.NovaPasta();
        var ensaio = Relatorio.Ensaio(pasta, 1);
        ensaio.gravacaoResultados.PDFmostraConfig = true;
        ensaio.gravacaoResultados.PDFmostraInstru = true;
        ensaio.configHP.medidas[0] = new ConfigMedidaHP { observacao = "Fase e neutro unidos", instrucao = "Conecte a garra ao gabinete.", vMin = 1000, vMax = 1500, tempo = 10, iMax = 5 };
        // The ordem fields set the position of each section, and the report prints that position
        // after the title, as in "Tensão suportável1".
        var resultado = new Resultado { id = "77", testador = 51, resultadoFinal = true, ordemHP = 1, ordemGB = 2, resultadoHP = HP(2), resultadoGB = GB(1) };

        string pdf = Relatorio.Gera(pasta, resultado, ensaio);

        // With no naming flags set, the name is the id followed by ".pdf".
        Assert.Equal(pasta + "\\77.pdf", pdf);
        Assert.Single(Directory.GetFiles(pasta, "*.pdf"));
        string texto = Relatorio.Paginas(pdf).Single();
        Assert.Contains("Resultado finalAprovado", texto);
        // The configuration line comes from configHP measurement 0 (1000 V to 1500 V, 10 s, 5 mA),
        // and the reading comes from HP(2).
        Assert.Contains("Tensão suportável1AprovadoFase e neutro unidosInstrução:Conecte a garra ao gabinete.Configurações:1000V a 1500V 10s 5mA Leituras:   1250V    2mA", texto);
        Assert.Contains("Continuidade de aterramento2Aprovado", texto);
        Assert.Contains("Leituras:   12A    42 mOhms", texto);
        Assert.EndsWith("Pág 1/1", texto);
    }

    [Fact]
    public void RelatorioSoDoResultadoVaiParaAPastaPadrao()
    {
        // A random id keeps this file from clashing with others beside the executable, and the
        // finally block deletes it.
        var resultado = new Resultado { id = Path.GetRandomFileName(), testador = 51, ordemGB = 1, resultadoGB = GB(1) };

        // Without an ensaio the given folder is ignored, the file goes to the executable's folder
        // and no configuration line is printed.
        string pdf = Relatorio.Gera(Relatorio.NovaPasta(), resultado);
        try
        {
            Assert.Equal(Path.GetDirectoryName(Application.ExecutablePath) + "\\" + resultado.id + ".pdf", pdf);
            string texto = Relatorio.Paginas(pdf).Single();
            Assert.Contains("Leituras:   12A    42 mOhms", texto);
            Assert.DoesNotContain("Configurações:", texto);
        }
        finally
        {
            File.Delete(pdf);
        }
    }

    [Fact]
    public void NomeDoArquivo()
    {
        string pasta = Relatorio.NovaPasta();
        var ensaio = Relatorio.Ensaio(pasta, 1);
        ensaio.gravacaoResultados.tipoNome = true;
        ensaio.gravacaoResultados.dataHoraNome = true;

        // With tipoNome and dataHoraNome the name is type, id and timestamp joined by underscores.
        Assert.Equal(pasta + "\\Bomba_77_14-12-2026-10-30-00.pdf", Relatorio.Gera(pasta, new Resultado { id = "77", tipoEquipamento = "Bomba" }, ensaio));
        // Without an id the type is dropped as well, so only the timestamp remains.
        Assert.Equal(pasta + "\\14-12-2026-10-30-00.pdf", Relatorio.Gera(pasta, new Resultado { tipoEquipamento = "Bomba" }, ensaio));
        // The same name again gets "(2)" instead of replacing the earlier file.
        Assert.Equal(pasta + "\\14-12-2026-10-30-00(2).pdf", Relatorio.Gera(pasta, new Resultado(), ensaio));

        ensaio.gravacaoResultados.sobrescreveMesmoNome = true;
        // With sobrescreveMesmoNome the name is reused, so four reports leave three files: the
        // named one, the bare timestamp and its "(2)" copy.
        Assert.Equal(pasta + "\\14-12-2026-10-30-00.pdf", Relatorio.Gera(pasta, new Resultado(), ensaio));
        Assert.Equal(3, Directory.GetFiles(pasta, "*.pdf").Length);
    }

    [Fact]
    public void PaginacaoRepeteOCabecalhoENumeraAsPaginas()
    {
        string pasta = Relatorio.NovaPasta();
        // Forty ground readings do not fit on one page, so the second page starts with the
        // repeated header and ends with reading 40.
        var resultado = new Resultado { id = "77", testador = 51, ordemGB = 1, resultadoGB = GB(40) };

        string[] paginas = Relatorio.Paginas(Relatorio.Gera(pasta, resultado, Relatorio.Ensaio(pasta, 40)));

        Assert.Equal(2, paginas.Length);
        Assert.EndsWith("Pág 1/2", paginas[0]);
        Assert.StartsWith("CONTROLADOR - versão 2.53 - Ralnolor Ind. e Com. de Equip. Eletrônicos LTDA.Data-Hora14/12/2026 10:30:00Serial77", paginas[1]);
        Assert.Contains("40Aprovado", paginas[1]);
        Assert.EndsWith("Pág 2/2", paginas[1]);
    }

    [Fact]
    public void MarcadoresRotulosQuintaPosicaoETitulosIEC()
    {
        string pasta = Relatorio.NovaPasta();
        // A reading of 65535 prints as "SUP" for both the high-voltage current and the leakage
        // current.
        var resultado = new Resultado
        {
            testador = 105,
            ordemHP = 1, resultadoHP = HP(65535),
            ordemIR = 2, resultadoIR = IR(850),
            ordemGB = 3, resultadoGB = GB(1),
            ordemLC = 4, resultadoLC = new ResultadoLC { quantMedidas = 1, medidas = new[] { new ResultadoMedidaLC { ifuga = 65535 } } },
            ordemTF = 5, resultadoTF = TF(0, 1, 2, 3, 4, 5, 6)
        };

        string texto = Relatorio.Paginas(Relatorio.Gera(pasta, resultado, Relatorio.Ensaio(pasta, 7))).Single();

        Assert.Contains("Leituras:   1250V    SUP mA", texto);
        Assert.Contains("Leitura:  SUP uA", texto);
        Assert.Contains("Resistência de isolação - IEC 62353 5.3.4", texto);
        Assert.Contains("Resistência do terra de proteção - IEC 62353 5.3.2", texto);
        Assert.Contains("Corrente de fuga - IEC 62353 5.3.3", texto);
        string[] rotulos = { "Teste funcional - IEC 62353 5.4", "Aprovado", "Reprovado-VMAX", "Reprovado-VMIN", "Reprovado-IMAX", "Reprovado-IMIN", "Reprovado-PMAX", "Reprovado-PMIN" };
        int posicao = 0;
        // Each label is searched from where the previous one was found, so the TF codes 0 to 6
        // must print, in order, as Aprovado through Reprovado-PMIN under the fifth section.
        foreach (string rotulo in rotulos)
        {
            posicao = texto.IndexOf(rotulo, posicao);
            Assert.True(posicao >= 0, rotulo);
        }
    }

    [Fact]
    public void ResistenciaDeIsolacaoComAUnidadeQueCabe()
    {
        string pasta = Relatorio.NovaPasta();
        // The resistance is scaled to the largest unit that still gives a whole number: 850 stays
        // kR, 25000 becomes 25MR and 3000000 becomes 3GR.
        var resultado = new Resultado { testador = 51, ordemIR = 1, resultadoIR = IR(850, 25000, 3000000) };

        string texto = Relatorio.Paginas(Relatorio.Gera(pasta, resultado, Relatorio.Ensaio(pasta, 3))).Single();

        Assert.Contains("Leitura: 850kR 500V", texto);
        Assert.Contains("Leitura: 25MR 500V", texto);
        Assert.Contains("Leitura: 3GR 500V", texto);
    }

    /// <summary>
    /// The borders of a row are drawn with the height that it counts, so each reading, the last
    /// line of its row, must lie within the last line of the row's left border. The instructions
    /// are shown and empty, so they take no line.
    /// </summary>
    [Fact]
    public void LinhasDeConfiguracaoCabemNaBordaDaLinha()
    {
        string pasta = Relatorio.NovaPasta();
        var ensaio = Relatorio.Ensaio(pasta, 1);
        ensaio.gravacaoResultados.PDFmostraConfig = true;
        ensaio.gravacaoResultados.PDFmostraInstru = true;
        ensaio.configLC.temModTrif = true;
        ensaio.configTF.medidas[0] = new ConfigMedidaTF { pat_min = 50, pat_max = 150, pap_min = 60, pap_max = 200 };
        var resultado = new Resultado
        {
            testador = 104,
            ordemLC = 1, resultadoLC = new ResultadoLC { vAlim = 220, vAlimF2 = 65535, vAlimF3 = 65535, quantMedidas = 1, medidas = new[] { new ResultadoMedidaLC() } },
            ordemTF = 2, resultadoTF = TF(0)
        };

        string pdf = Relatorio.Gera(pasta, resultado, ensaio);

        using (var documento = PdfDocument.Open(pdf))
        {
            var pagina = documento.GetPage(1);
            // The TF configuration line shows the active and apparent power limits from
            // measurement 0.
            Assert.Contains("Pot. ativa: 50W a 150W  Pot. aparente: 60VA a 200VA", pagina.Text);
            // Vertical segments with zero width at x = 50 are the left borders of the table rows.
            var bordas = pagina.Paths.Select(p => p.GetBoundingRectangle().Value).Where(r => r.Width == 0 && r.Left == 50).ToList();
            var leituras = pagina.GetWords().Where(w => w.Text.StartsWith("Leitura")).ToList();
            Assert.Equal(2, leituras.Count);
            foreach (var leitura in leituras)
                Assert.Contains(bordas, b => b.Bottom < leitura.BoundingBox.Bottom && b.Bottom > leitura.BoundingBox.Bottom - 15 && b.Top > leitura.BoundingBox.Top);
        }
    }
}
