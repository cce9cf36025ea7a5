/*
 * Builds the PDF report of an electrical safety test result with PdfSharp, saves it to a results
 * folder and can send it to the printer. gravaResultadoPDF is the only public method. It picks the
 * file name, draws the fixed blocks of page one, then calls one section method per test type in
 * the order set by the result's order numbers. Every drawing step shares the fields gfx, page and
 * the y cursor offset. When the next block would not fit, the section methods call novaPagina,
 * which keeps the finished page's graphics so insereNumeracao can stamp each page with its number
 * and the total at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Serilog;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

// 28mar23 modificado para suportar novo ensaio Rigidez Dielétrica
// 12mar24 inclui mensagem de erro se não tem acesso de escrita no diretório do resultado

namespace CONTROLADOR
{
    /// <summary>
    /// Draws one report per instance. Each drawing method reads and advances the shared offset
    /// field, so the methods must run in the order gravaResultadoPDF calls them. ordem and the page
    /// lists are set only at construction, so a second call on the same instance continues the
    /// numbering and the page list of the first call.
    /// </summary>
    class ResultadoPDF
    {
        /// <summary>
        /// Owner form, passed in by both constructors and kept here. No method in this class reads
        /// it.
        /// </summary>
        Form1 pai;
        /// <summary>
        /// Measured data drawn into the report: header fields, the five per-test result blocks with
        /// their order numbers, and the pass/fail result of each measurement.
        /// </summary>
        Resultado resultado;
        /// <summary>
        /// Test configuration used to print each measurement's observation, instruction and limits.
        /// The second constructor leaves it null, and only the supply-voltage row in geraPDFLC
        /// checks for that.
        /// </summary>
        ConfigEnsaio ensaio;

        /// <summary>
        /// The document being built, created fresh inside gravaResultadoPDF. page and gfx always
        /// point at the page being drawn, and novaPagina replaces both when a break happens.
        /// </summary>
        PdfDocument document;
        PdfPage page;
        XGraphics gfx;
        /// <summary>
        /// Every page except the current one, with its XGraphics kept open in the same index of
        /// gfxs. The page total is only known after the last break, so earlier pages must stay
        /// drawable until insereNumeracao writes their numbers.
        /// </summary>
        private List<PdfPage> pages;
        private List<XGraphics> gfxs;

        /// <summary>
        /// Fonts and pens are built once by iniciaGFX and shared by every method. fontInstrucao (10
        /// pt) is the font measured against the 341 pt wrap width in the instruction and
        /// observation helpers.
        /// </summary>
        XFont fontTitulo;
        XFont fontTexto;
        XFont fontTextoBold;
        XFont fontInstrucao;
        XPen penBarra;
        XPen penTabela;
        XPen penCabecalhoRalnolor;

        /// <summary>
        /// Running number printed in the first column of each measurement row. It is shared by the
        /// five section methods, so numbering continues across test types instead of restarting in
        /// each section.
        /// </summary>
        int ordem = 1;
        /// <summary>
        /// Height in points of one text line in the results table. Every height check and every row
        /// border is a multiple of this value. A measurement row of n lines is n * 15 pt tall.
        /// </summary>
        int lineHeight = 15;
        /// <summary>
        /// Current y coordinate in PDF points. Every draw call writes at offset and then moves it
        /// down.
        /// </summary>
        int offset; // offset em pontos

        /// <summary>
        /// Display switches copied from the configuration in the first constructor. They decide
        /// which extra lines each measurement row gets, and the section methods count the same
        /// switches when they compute row height.
        /// </summary>
        bool mostraConfig;
        bool mostraInstru;
        bool mostraObs;
        bool mostraResponsavel;
        bool imprime;
        /// <summary>
        /// File-naming options. An empty directory falls back to a folder next to the executable.
        /// tipoNome and dataHoraNome add the model and the timestamp around the serial.
        /// sobrescreveMesmoNome decides whether an existing file is replaced or a numbered name is
        /// chosen.
        /// </summary>
        string diretorioResultados;
        bool tipoNome;
        bool dataHoraNome;
        bool sobrescreveMesmoNome;

        ILogger log;


        /// <summary>
        /// Report with a configuration: the display and naming options come from the test's
        /// result-recording settings. Observations are switched on here whatever the settings say.
        /// </summary>
        public ResultadoPDF(Form1 _pai, ConfigEnsaio _ensaio, Resultado _resultado)
        {
            pai = _pai;
            ensaio = _ensaio;
            resultado = _resultado;

            mostraConfig = ensaio.gravacaoResultados.PDFmostraConfig;
            mostraInstru = ensaio.gravacaoResultados.PDFmostraInstru;
            // Observations have no setting of their own, so this constructor always shows them
            // when they are non-empty.
            mostraObs = true;
            mostraResponsavel = ensaio.gravacaoResultados.PDFmostraResponsavel;
            imprime = ensaio.gravacaoResultados.PDFImprime;
            diretorioResultados = ensaio.gravacaoResultados.diretorioResultados;
            tipoNome = _ensaio.gravacaoResultados.tipoNome;
            dataHoraNome = _ensaio.gravacaoResultados.dataHoraNome;
            sobrescreveMesmoNome = _ensaio.gravacaoResultados.sobrescreveMesmoNome;

            // Fonts, pens and the page lists must exist before gravaResultadoPDF draws anything or
            // novaPagina adds to the lists.
            iniciaGFX();

            log = Log.ForContext<Comunicacao>();
        }

        /// <summary>
        /// Report without a configuration: every optional line is off and ensaio is null.
        /// diretorioResultados, mostraResponsavel and sobrescreveMesmoNome keep their default
        /// values (null and false), so the default folder is used and a clashing name gets a
        /// numbered suffix.
        /// </summary>
        public ResultadoPDF(Form1 _pai, Resultado _resultado)
        {
            pai = _pai;
            resultado = _resultado;
            ensaio = null;

            mostraConfig = false;
            mostraInstru = false;
            mostraObs = false;
            imprime = false;
            tipoNome = false;
            dataHoraNome = false;

            iniciaGFX();

            log = Log.ForContext<Comunicacao>();
        }

        /// <summary>
        /// Creates the shared fonts (20 pt bold title, 12 pt text, 12 pt bold labels, 10 pt
        /// instruction text), the black table pens and the light-gray header pen. It also starts
        /// the empty lists that novaPagina fills.
        /// </summary>
        private void iniciaGFX()
        {
            fontTitulo = new XFont("Times New Roman", 20, XFontStyleEx.Bold);
            fontTexto = new XFont("Times New Roman", 12, XFontStyleEx.Regular);
            fontTextoBold = new XFont("Times New Roman", 12, XFontStyleEx.Bold);
            fontInstrucao = new XFont("Times New Roman", 10, XFontStyleEx.Regular);
            penBarra = new XPen(XColors.Black, 2);
            penTabela = new XPen(XColors.Black, 1);
            penCabecalhoRalnolor = new XPen(XColors.LightGray, 1);
            pages = new List<PdfPage>();
            gfxs = new List<XGraphics>();
        }

        /// <summary>
        /// Writes the full report and returns the saved file path, or null if building or saving
        /// the document threw. The steps run top to bottom on one cursor: choose the name, draw
        /// header, company, client and test blocks, the typed-in data and the overall verdict, then
        /// the results table in test order, optional signature lines, page numbers, save and
        /// optional print. A print failure is only reported, and the path is still returned.
        /// </summary>
        public string gravaResultadoPDF()
        {
            bool sucesso = false;

            String arq;

            // With no directory configured, a "resultados" subfolder beside the executable is used
            // if it exists, otherwise the executable's own folder.
            if (string.IsNullOrEmpty(diretorioResultados))
            {
                arq = Path.GetDirectoryName(Application.ExecutablePath) + "\\resultados";
                if (!Directory.Exists(arq))
                    arq = Path.GetDirectoryName(Application.ExecutablePath);
            }
            else
            {
                arq = diretorioResultados;
            }

            // This only warns the user. The method goes on, and a save that later fails is caught
            // and reported by the catch block around the drawing.
            if (!Utils.IsDirectoryWritable(arq))
                MessageBox.Show("Não é possível escrever no diretório selecionado. Isso pode ser causado pela ausência de permissão de escrita do Windows para o usuário atual nesse diretório, ou pelo bloqueio de um antivírus.", "Erro de gravação", MessageBoxButtons.OK, MessageBoxIcon.Error);

            arq += "\\";

            string nomeArq;

            // Without a serial the name is just the timestamp, for example dd-MM-yyyy-HH-mm-ss as
            // 05-03-2024-14-07-09. With a serial, tipoNome puts "model_" in front and dataHoraNome
            // adds "_timestamp" after it.
            if (string.IsNullOrEmpty(resultado.id))
            {
                arq += resultado.data.ToString("dd-MM-yyyy-HH-mm-ss");
            }
            else
            {
                if (tipoNome)
                    arq += resultado.tipoEquipamento + "_";
                arq += resultado.id;
                if (dataHoraNome)
                    arq += "_" + resultado.data.ToString("dd-MM-yyyy-HH-mm-ss");
            }

            nomeArq = arq + ".pdf";

            // Picks the first free numbered name when overwriting is off. With serial 123 and
            // tipoNome on for model X, the first attempt is X_123.pdf. If that exists the loop
            // tries X_123(2).pdf, then X_123(3).pdf, and so on until File.Exists is false.
            if (!sobrescreveMesmoNome)
            {
                int j = 2;
                while (System.IO.File.Exists(nomeArq))
                {
                    nomeArq = arq + "(" + j++.ToString() + ").pdf";
                }
            }

            // Every drawing step and the save share this block. Any exception, such as a missing
            // font or a locked target file, lands in the single catch below.
            try
            {
                document = new PdfDocument();
                document.Info.Title = "Relatório segurança elétrica";
                page = document.AddPage();
                gfx = XGraphics.FromPdfPage(page);

                // Cursor starts 50 pt from the top. The gray header box then adds 45, so the title
                // is drawn at y = 95.
                offset = 50;

                desenhaCabecalhoRalnolor();

                // The title sits in a 280 x 90 box left of the logo. It is top-aligned when the
                // company box will be drawn under it and centred in the box otherwise.
                if (resultado.dadosEmpresa != null)
                {
                    if (resultado.dadosEmpresa.mostrarRelatorio)
                        gfx.DrawString("Ensaio de segurança elétrica", fontTitulo, XBrushes.Black, new XRect(50, offset, 330, 90), XStringFormats.TopLeft);
                    else
                        gfx.DrawString("Ensaio de segurança elétrica", fontTitulo, XBrushes.Black, new XRect(50, offset, 330, 90), XStringFormats.Center);
                }
                else
                    gfx.DrawString("Ensaio de segurança elétrica", fontTitulo, XBrushes.Black, new XRect(50, offset, 330, 90), XStringFormats.Center);

                // The logo path is relative, so it resolves against the process's current
                // directory, not the executable folder. Size in points is pixels * 72 / dpi: a
                // 220-pixel-wide image at 96 dpi is 165 pt wide. The logo is centred vertically in
                // a 100 pt band starting at offset.
                if (File.Exists("rsc/logo_220x100.png"))
                {
                    XImage img = XImage.FromFile("rsc/logo_220x100.png");
                    double imgw = (double)img.PixelWidth * 72 / img.HorizontalResolution;
                    double imgh = (double)img.PixelHeight * 72 / img.HorizontalResolution;
                    gfx.DrawImage(img, 380, offset + (100 - imgh) / 2, imgw, imgh);
                }

                // From here the company area always ends 80 pt lower. When shown, the box spans
                // 120 to 185 and the cursor steps 20+10+10+10+30 = 80. When hidden, it jumps 80
                // directly. Both paths leave offset at 200.
                offset += 25;

                // Company box, 280 pt wide and 65 pt tall: the first line is centred in the 12 pt
                // font, and the next four lines use the 10 pt font 10 pt apart.
                if (resultado.dadosEmpresa != null)
                {
                    if (resultado.dadosEmpresa.mostrarRelatorio)
                    {
                        gfx.DrawLine(penTabela, 50, offset, 330, offset);
                        gfx.DrawLine(penTabela, 50, offset+65, 330, offset + 65);
                        gfx.DrawLine(penTabela, 50, offset, 50, offset+65);
                        gfx.DrawLine(penTabela, 330, offset, 330, offset + 65);

                        gfx.DrawString(resultado.dadosEmpresa.linha1, fontTexto, XBrushes.Black, new XRect(54, offset + 2, 276, 20), XStringFormats.Center);
                        offset += 20;
                        gfx.DrawString(resultado.dadosEmpresa.linha2, fontInstrucao, XBrushes.Black, new XRect(54, offset + 2, 276, 20), XStringFormats.TopLeft);
                        offset += 10;
                        gfx.DrawString(resultado.dadosEmpresa.linha3, fontInstrucao, XBrushes.Black, new XRect(54, offset + 2, 276, 20), XStringFormats.TopLeft);
                        offset += 10;
                        gfx.DrawString(resultado.dadosEmpresa.linha4, fontInstrucao, XBrushes.Black, new XRect(54, offset + 2, 276, 20), XStringFormats.TopLeft);
                        offset += 10;
                        gfx.DrawString(resultado.dadosEmpresa.linha5, fontInstrucao, XBrushes.Black, new XRect(54, offset + 2, 276, 20), XStringFormats.TopLeft);
                        offset += 30;
                    }
                    else
                        offset += 80;
                }
                else
                    offset += 80;

                // Client table: the four horizontal lines are drawn up front at 0, 20, 40 and 60
                // pt below the top, then each 20 pt row adds its own side borders. The final step
                // of 40 leaves a 20 pt gap after the table's bottom line.
                if (resultado.dadosCliente != null)
                {
                    if (resultado.dadosCliente.mostrarRelatorio)
                    {
                        gfx.DrawLine(penTabela, 50, offset, 545, offset);
                        gfx.DrawLine(penTabela, 50, offset+20, 545, offset+20);
                        gfx.DrawLine(penTabela, 50, offset+40, 545, offset+40);
                        gfx.DrawLine(penTabela, 50, offset+60, 545, offset+60);
                        gfx.DrawLine(penTabela, 50, offset, 50, offset+20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                        gfx.DrawString("Cliente", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 495, 20), XStringFormats.Center);

                        offset += 20;
                        gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                        gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                        gfx.DrawString("Nome", fontTextoBold, XBrushes.Black, new XRect(54, offset+2, 70, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.dadosCliente.nome, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 130, 20), XStringFormats.TopLeft);

                        offset += 20;
                        gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                        gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                        gfx.DrawString("Endereço", fontTextoBold, XBrushes.Black, new XRect(54, offset+2, 70, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.dadosCliente.endereco, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 130, 20), XStringFormats.TopLeft);

                        offset += 40;
                    }
                }

                // Test identification table. The date row is always present, and each later row
                // appears only when its fields are non-empty, each adding 20 pt.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset+20);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                gfx.DrawString("Ensaio", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 495, 20), XStringFormats.Center);

                offset += 20;
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset+20);
                gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                gfx.DrawString("Data-Hora", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);
                gfx.DrawString(resultado.data.ToString("dd/MM/yyyy HH:mm:ss"), fontTexto, XBrushes.Black, new XRect(124, offset + 2, 176, 20), XStringFormats.TopLeft);
                // The operator cell shares the date row and goes in only when an operator name
                // exists, so the row stays a single wide cell otherwise.
                if (!String.IsNullOrEmpty(resultado.operador))
                {
                    gfx.DrawLine(penTabela, 300, offset, 300, offset + 20);
                    gfx.DrawLine(penTabela, 370, offset, 370, offset + 20);
                    gfx.DrawString("Operador", fontTextoBold, XBrushes.Black, new XRect(304, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.operador, fontTexto, XBrushes.Black, new XRect(374, offset + 2, 171, 20), XStringFormats.TopLeft);
                }

                offset += 20;

                // The row appears if either value is filled. An empty value still gets its label,
                // with a blank cell beside it.
                if (!String.IsNullOrEmpty(resultado.temperaturaPreenchido) || !String.IsNullOrEmpty(resultado.umidadePreenchido))
                {
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                    gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                    gfx.DrawLine(penTabela, 300, offset, 300, offset + 20);
                    gfx.DrawLine(penTabela, 370, offset, 370, offset + 20);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                    gfx.DrawString("Temp.", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.temperaturaPreenchido, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 176, 20), XStringFormats.TopLeft);
                    gfx.DrawString("Umidade", fontTextoBold, XBrushes.Black, new XRect(304, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.umidadePreenchido, fontTexto, XBrushes.Black, new XRect(374, offset + 2, 171, 20), XStringFormats.TopLeft);

                    offset += 20;
                }

                // The Modelo and Serial cells float. Without a model, Serial starts at x = 50.
                // With one, x moves 250 pt to the right, so Serial starts at 300.
                if (!String.IsNullOrEmpty(resultado.tipoEquipamento) || !String.IsNullOrEmpty(resultado.id))
                {
                    int x = 50;

                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                    if (!String.IsNullOrEmpty(resultado.tipoEquipamento))
                    {
                        gfx.DrawLine(penTabela, x, offset, x, offset + 20);
                        gfx.DrawLine(penTabela, x + 70, offset, x+70, offset + 20);
                        gfx.DrawString("Modelo", fontTextoBold, XBrushes.Black, new XRect(x + 4, offset + 2, 66, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.tipoEquipamento, fontTexto, XBrushes.Black, new XRect(x + 74, offset + 2, 176, 20), XStringFormats.TopLeft);
                        x = x + 250;
                    }

                    if (!String.IsNullOrEmpty(resultado.id))
                    {
                        gfx.DrawLine(penTabela, x, offset, x, offset + 20);
                        gfx.DrawLine(penTabela, x + 70, offset, x + 70, offset + 20);
                        gfx.DrawString("Serial", fontTextoBold, XBrushes.Black, new XRect(x + 4, offset + 2, 66, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.id, fontTexto, XBrushes.Black, new XRect(x + 74, offset + 2, 171, 20), XStringFormats.TopLeft);
                    }

                    offset += 20;
                }

                // Three label/value pairs in one row. The row appears if any of the three values
                // is set.
                if (!String.IsNullOrEmpty(resultado.equipSobTestePA) || !String.IsNullOrEmpty(resultado.equipSobTesteClasseProt) || !String.IsNullOrEmpty(resultado.equipSobTesteRede))
                {
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                    gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                    gfx.DrawLine(penTabela, 150, offset, 150, offset + 20);
                    gfx.DrawLine(penTabela, 220, offset, 220, offset + 20);
                    gfx.DrawLine(penTabela, 250, offset, 250, offset + 20);
                    gfx.DrawLine(penTabela, 330, offset, 330, offset + 20);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                    gfx.DrawString("Parte apl.", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.equipSobTestePA, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString("Classe", fontTextoBold, XBrushes.Black, new XRect(154, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.equipSobTesteClasseProt, fontTexto, XBrushes.Black, new XRect(224, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString("Rede", fontTextoBold, XBrushes.Black, new XRect(254, offset + 2, 66, 20), XStringFormats.TopLeft);
                    // The network value is a three-letter code expanded to a description. Any
                    // other code leaves the value cell empty.
                    if (resultado.equipSobTesteRede == "EIP")
                        gfx.DrawString("Equipamento instalado permanentemente", fontTexto, XBrushes.Black, new XRect(334, offset + 2, 141, 20), XStringFormats.TopLeft);
                    else if (resultado.equipSobTesteRede == "CND")
                        gfx.DrawString("Cordão de alimentação não destacável", fontTexto, XBrushes.Black, new XRect(334, offset + 2, 141, 20), XStringFormats.TopLeft);
                    else if (resultado.equipSobTesteRede == "CAD") 
                        gfx.DrawString("Cordão de alimentação destacável", fontTexto, XBrushes.Black, new XRect(334, offset + 2, 141, 20), XStringFormats.TopLeft);

                     offset += 20;
                }

                // Long program paths are cut from the left so the end of the path stays visible
                // within 425 pt.
                if (!String.IsNullOrEmpty(resultado.arquivoEnsaio))
                {
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                    gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                    gfx.DrawString("Programa", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 100, 20), XStringFormats.TopLeft);

                    string s = resultado.arquivoEnsaio;

                    // Leading characters are dropped one at a time until "..." plus the rest fits.
                    // A path measuring 500 pt loses characters from its start until "...tail" is
                    // 425 pt or less.
                    if (gfx.MeasureString(s, fontTexto).Width > 425)
                    {
                        while (gfx.MeasureString("..." + s, fontTexto).Width > 425)
                            s = s.Substring(1);
                        s = "..." + s;
                    }

                    gfx.DrawString(s, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 391, 20), XStringFormats.TopLeft);

                    offset += 20;
                }

                if (!String.IsNullOrEmpty(resultado.referencia))
                {
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                    gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                    gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);
                    gfx.DrawString("Referência", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 100, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.referencia, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 391, 20), XStringFormats.TopLeft);

                    offset += 20;
                }

                // Closes the identification table, then leaves a 20 pt gap before the tester
                // block.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                offset += 20;

                // Tester table: title row, model/serial row and an optional calibration row, each
                // 20 pt. The four horizontal lines are drawn up front even when the calibration
                // row is absent. The closing step of 20 leaves a gap below.
                if (resultado.dadosTestador != null)
                {
                    if (resultado.dadosTestador.mostrarRelatorio)
                    {
                        gfx.DrawLine(penTabela, 50, offset, 545, offset);
                        gfx.DrawLine(penTabela, 50, offset + 20, 545, offset + 20);
                        gfx.DrawLine(penTabela, 50, offset + 40, 545, offset + 40);
                        gfx.DrawLine(penTabela, 50, offset + 60, 545, offset + 60);
                        gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                        gfx.DrawString("Testador", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 495, 20), XStringFormats.Center);

                        offset += 20;
                        gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                        gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                        gfx.DrawLine(penTabela, 250, offset, 250, offset + 20);
                        gfx.DrawLine(penTabela, 360, offset, 360, offset + 20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                        gfx.DrawString("Modelo", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 70, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.dadosTestador.modelo, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 130, 20), XStringFormats.TopLeft);

                        gfx.DrawString("Número de série", fontTextoBold, XBrushes.Black, new XRect(254, offset + 2, 70, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.dadosTestador.numSerie, fontTexto, XBrushes.Black, new XRect(364, offset + 2, 180, 20), XStringFormats.TopLeft);

                        offset += 20;

                        // The calibration row is drawn if any of its four fields is set. It splits
                        // the width into eight narrow cells, so long values can run past their
                        // cell.
                        if (!String.IsNullOrEmpty(resultado.dadosTestador.certCalibracao) || !String.IsNullOrEmpty(resultado.dadosTestador.dataCalibracao) || !String.IsNullOrEmpty(resultado.dadosTestador.validadeCalibracao) || !String.IsNullOrEmpty(resultado.dadosTestador.orgaoCalibrador))
                        {
                            gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                            gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
                            gfx.DrawLine(penTabela, 195, offset, 195, offset + 20);
                            gfx.DrawLine(penTabela, 230, offset, 230, offset + 20);
                            gfx.DrawLine(penTabela, 295, offset, 295, offset + 20);
                            gfx.DrawLine(penTabela, 350, offset, 350, offset + 20);
                            gfx.DrawLine(penTabela, 415, offset, 415, offset + 20);
                            gfx.DrawLine(penTabela, 455, offset, 455, offset + 20);
                            gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                            gfx.DrawString("Calibração", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 100, 20), XStringFormats.TopLeft);
                            gfx.DrawString(resultado.dadosTestador.certCalibracao, fontTexto, XBrushes.Black, new XRect(124, offset + 2, 100, 20), XStringFormats.TopLeft);

                            gfx.DrawString("Data", fontTextoBold, XBrushes.Black, new XRect(199, offset + 2, 100, 20), XStringFormats.TopLeft);
                            gfx.DrawString(resultado.dadosTestador.dataCalibracao, fontTexto, XBrushes.Black, new XRect(234, offset + 2, 100, 20), XStringFormats.TopLeft);

                            gfx.DrawString("Validade", fontTextoBold, XBrushes.Black, new XRect(299, offset + 2, 100, 20), XStringFormats.TopLeft);
                            gfx.DrawString(resultado.dadosTestador.validadeCalibracao, fontTexto, XBrushes.Black, new XRect(354, offset + 2, 100, 20), XStringFormats.TopLeft);

                            gfx.DrawString("Orgão", fontTextoBold, XBrushes.Black, new XRect(419, offset + 2, 100, 20), XStringFormats.TopLeft);
                            gfx.DrawString(resultado.dadosTestador.orgaoCalibrador, fontTexto, XBrushes.Black, new XRect(459, offset + 2, 100, 20), XStringFormats.TopLeft);

                            offset += 20;
                        }

                        offset += 20;
                    }
                }

                // Up to six user-typed name/value rows, each its own bordered 20 pt row. The flag
                // records whether any row was drawn, so the gap below appears only once.
                bool mostrouDadosDigitados = false;

                for (int i = 0; i < 6; i++)
                {
                    if (resultado.dadosDigitados.mostrar[i])
                    {
                        gfx.DrawLine(penTabela, 50, offset, 545, offset);
                        gfx.DrawLine(penTabela, 50, offset + 20, 545, offset + 20);
                        gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                        gfx.DrawLine(penTabela, 200, offset, 200, offset + 20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                        gfx.DrawString(resultado.dadosDigitados.nome[i], fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 150, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.dadosDigitados.valor[i], fontTexto, XBrushes.Black, new XRect(204, offset + 2, 345, 20), XStringFormats.TopLeft);

                        offset += 20;

                        mostrouDadosDigitados = true;
                    }
                }

                // Same layout for the second set of typed-in data. Its rows follow straight after
                // the first set, with no separator between the two.
                for (int i = 0; i < 6; i++)
                {
                    if (resultado.dadosDigitadosFinal.mostrar[i])
                    {
                        gfx.DrawLine(penTabela, 50, offset, 545, offset);
                        gfx.DrawLine(penTabela, 50, offset + 20, 545, offset + 20);
                        gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
                        gfx.DrawLine(penTabela, 200, offset, 200, offset + 20);
                        gfx.DrawLine(penTabela, 545, offset, 545, offset + 20);

                        gfx.DrawString(resultado.dadosDigitadosFinal.nome[i], fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 150, 20), XStringFormats.TopLeft);
                        gfx.DrawString(resultado.dadosDigitadosFinal.valor[i], fontTexto, XBrushes.Black, new XRect(204, offset + 2, 345, 20), XStringFormats.TopLeft);

                        offset += 20;

                        mostrouDadosDigitados = true;
                    }
                }

                // A 20 pt gap is added only when at least one typed-in row exists. Otherwise the
                // verdict box follows the tester block directly.
                if (mostrouDadosDigitados)
                    offset += 20;

                // Overall verdict box, 40 pt tall: a 100 pt label cell and a wide cell with
                // Aprovado or Reprovado in the title font, chosen from resultadoFinal.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset + 40, 545, offset + 40);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + 40);
                gfx.DrawLine(penTabela, 150, offset, 150, offset + 40);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + 40);

                gfx.DrawString("Resultado final", fontTexto, XBrushes.Black, new XRect(50, offset, 100, 40), XStringFormats.Center);

                if (resultado.resultadoFinal)
                    gfx.DrawString("Aprovado", fontTitulo, XBrushes.Black, new XRect(150, offset, 395, 40), XStringFormats.Center);
                else
                    gfx.DrawString("Reprovado", fontTitulo, XBrushes.Black, new XRect(150, offset, 395, 40), XStringFormats.Center);

                // Steps past the 40 pt box and leaves a 20 pt gap before the results table header.
                offset += 60;

                // Column layout reused by every measurement row: order number from 50 to 100,
                // measurement details from 100 to 445, result from 445 to 545.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
                gfx.DrawString("Ordem", fontTexto, XBrushes.Black, new XRect(50, offset, 50, lineHeight), XStringFormats.Center);
                gfx.DrawString("Medidas", fontTexto, XBrushes.Black, new XRect(100, offset, 395, lineHeight), XStringFormats.Center);
                gfx.DrawString("Resultado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight), XStringFormats.Center);

                offset += lineHeight;

                // Each line fills one position, 1 to 5. It prints the first test, in the order HP,
                // IR, GB, LC, TF, whose order number matches that position. If two tests share a
                // number, only the first in that chain appears.
                if (resultado.ordemHP == 1) geraPDFHP(); else if (resultado.ordemIR == 1) geraPDFIR(); else if (resultado.ordemGB == 1) geraPDFGB(); else if (resultado.ordemLC == 1) geraPDFLC(); else if (resultado.ordemTF == 1) geraPDFTF();
                // A test whose order number falls outside 1 to 5 matches none of these five lines
                // and is left out of the report.
                if (resultado.ordemHP == 2) geraPDFHP(); else if (resultado.ordemIR == 2) geraPDFIR(); else if (resultado.ordemGB == 2) geraPDFGB(); else if (resultado.ordemLC == 2) geraPDFLC(); else if (resultado.ordemTF == 2) geraPDFTF();
                if (resultado.ordemHP == 3) geraPDFHP(); else if (resultado.ordemIR == 3) geraPDFIR(); else if (resultado.ordemGB == 3) geraPDFGB(); else if (resultado.ordemLC == 3) geraPDFLC(); else if (resultado.ordemTF == 3) geraPDFTF();
                if (resultado.ordemHP == 4) geraPDFHP(); else if (resultado.ordemIR == 4) geraPDFIR(); else if (resultado.ordemGB == 4) geraPDFGB(); else if (resultado.ordemLC == 4) geraPDFLC(); else if (resultado.ordemTF == 4) geraPDFTF();
                if (resultado.ordemHP == 5) geraPDFHP(); else if (resultado.ordemIR == 5) geraPDFIR(); else if (resultado.ordemGB == 5) geraPDFGB(); else if (resultado.ordemLC == 5) geraPDFLC(); else if (resultado.ordemTF == 5) geraPDFTF();

                // Closes the last row of the results table. Each section method draws only the top
                // border of its rows.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);

                // Two signature lines, Responsável and Aprovador, each 45 pt below the previous
                // line.
                if (mostraResponsavel)
                {
                    // Checks for 60 pt of room (4 lines) before each 45 pt step, so a signature
                    // line and its label are never split across pages.
                    if (offset > 792 - lineHeight * 4) novaPagina();

                    offset += lineHeight * 3;
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawString("Responsável", fontTextoBold, XBrushes.Black, new XRect(50, offset, 545, lineHeight), XStringFormats.Center);

                    if (offset > 792 - lineHeight * 4) novaPagina();

                    offset += lineHeight * 3;
                    gfx.DrawLine(penTabela, 50, offset, 545, offset);
                    gfx.DrawString("Aprovador", fontTextoBold, XBrushes.Black, new XRect(50, offset, 545, lineHeight), XStringFormats.Center);
                }

                // Page numbers are written last, because the total page count is only known after
                // every break has happened.
                insereNumeracao();

                // Save throws if the file cannot be written, for example in a read-only folder.
                // Control then goes to the catch, which returns null.
                document.Save(nomeArq);
                sucesso = true;
            }
            catch (Exception e)
            {
                // Shows and logs the failed file name, then returns null, so callers can tell a
                // failed report from a saved one.
                MessageBox.Show("Os resultados não puderam ser gravados no arquivo PDF: " + nomeArq, "Erro de gravação", MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Error("Erro na gravação do arquivo: " + nomeArq);
                log.Debug(e, "Exceção");
                return null;
            }

            try
            {
                // Runs only after a successful save. The shell "print" verb hands the saved file
                // to whatever program is registered to print PDFs.
                if (imprime && sucesso)
                {
                    using (System.Diagnostics.Process p = new System.Diagnostics.Process())
                    {
                        p.StartInfo = new System.Diagnostics.ProcessStartInfo
                        {
                            CreateNoWindow = true,
                            Verb = "print",
                            FileName = nomeArq
                        };
                        p.Start();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("O arquivo PDF " + nomeArq + " não pode ser impresso.", "Erro de impressão", MessageBoxButtons.OK, MessageBoxIcon.Error);
                log.Error("Erro na impressão do PDF: " + nomeArq);
                log.Debug(e, "Exceção");
            }

            // Returns the saved path, including any "(n)" suffix chosen above, whether or not
            // printing worked.
            return nomeArq;
        }

        /// <summary>
        /// Draws the section heading and one row per measurement. Each row holds the order number,
        /// the pass/fail text and the detail lines. The section is skipped entirely when there are
        /// no measurements, so no empty heading appears.
        /// </summary>
        private void geraPDFHP()
        {
            int lines;

            if (resultado.resultadoHP.quantMedidas == 0)
                return;

            // The heading needs one free line. If it would pass y = 792 a new page starts first.
            if(offset > 792 - lineHeight)
            {
                novaPagina();
            }

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            // The heading wording depends on the tester model code held in resultado.testador.
            if (resultado.testador == 51 || resultado.testador == 116 || resultado.testador == 56)
                gfx.DrawString("Tensão suportável", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            else
                gfx.DrawString("Rigidez dielétrica", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;

            for (int i = 0; i < resultado.resultadoHP.quantMedidas; i++)
            {
                // Row height in lines: readings take 1, a non-empty observation adds 1, an
                // instruction adds the label plus 1 or 2 text lines, and the configuration adds
                // the label plus 1. This count must match what the drawing below actually
                // consumes, because the row borders are drawn using it.
                lines = 1;
                if (mostraObs)
                    if (!string.IsNullOrEmpty(ensaio.configHP.medidas[i].observacao))
                        lines++;
                if (mostraInstru && !string.IsNullOrEmpty(ensaio.configHP.medidas[i].instrucao))
                {
                     // 341 pt is the wrap width used by insereInstrucao. Text that fits takes
                     // label + 1 line, anything wider takes label + 2. Empty text takes none, as
                     // insereInstrucao draws nothing for it.
                     if (gfx.MeasureString(ensaio.configHP.medidas[i].instrucao, fontInstrucao).Width <= 341)
                        lines += 2;
                     else
                        lines += 3;
                }
                // The configuration block here is the "Configurações:" label plus one settings
                // line.
                if (mostraConfig)
                    lines += 2;

                // The whole row must fit on the page. With an observation, a short instruction and
                // the configuration, lines = 1+1+2+2 = 6 (90 pt), so a break happens when offset
                // passes 792 - 90 = 702.
                if (offset > 792 - lineHeight * lines)
                {
                    novaPagina();
                }

                // Only the top border and the vertical borders are drawn. The next row's top line,
                // or the closing line, forms this row's bottom edge.
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight * lines);
                // The number is centred over the full row height, and ordem moves on for the next
                // row in any section.
                gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, offset, 50, lineHeight*lines), XStringFormats.Center);
                ordem++;

                // Result code 0 prints Aprovado and 1 prints the IMAX failure. Every other code
                // prints the IMIN failure.
                if (resultado.resultadoHP.medidas[i].resultado == 0)
                    gfx.DrawString("Aprovado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight*lines), XStringFormats.Center);
                else if (resultado.resultadoHP.medidas[i].resultado == 1)
                    gfx.DrawString("Reprovado-IMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else
                    gfx.DrawString("Reprovado-IMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);

                // Observation, instruction, configuration and readings are drawn in this order.
                // Each helper advances offset by what it drew, so the readings end up on the row's
                // last line.
                if (mostraObs)
                    insereObservacao(ensaio.configHP.medidas[i].observacao);
                if (mostraInstru)
                    insereInstrucao(ensaio.configHP.medidas[i].instrucao);

                if (mostraConfig)
                {
                    gfx.DrawString("Configurações:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;

                    string s = "";
                    // For these tester codes the settings line reads "V s" steps joined by
                    // slashes. The step timed by tempoS comes before the main step and the step
                    // timed by tempoD comes after it, each shown only when its time is nonzero.
                    // Current (0.## format: 2.5 stays "2.5", 3.0 becomes "3") and frequency close
                    // the line.
                    if (resultado.testador == 104 || resultado.testador == 112)
                    {
                        if (ensaio.configHP.medidas[i].tempoS != 0)
                            s += ensaio.configHP.medidas[i].vI.ToString() + "V " + ensaio.configHP.medidas[i].tempoS.ToString() + "s / ";
                        s += ensaio.configHP.medidas[i].v.ToString() + "V " + ensaio.configHP.medidas[i].tempo.ToString() + "s";
                        if (ensaio.configHP.medidas[i].tempoD != 0)
                            s += " / " + ensaio.configHP.medidas[i].vF.ToString() + "V " + ensaio.configHP.medidas[i].tempoD.ToString() + "s / ";
                        s += ensaio.configHP.medidas[i].iMax.ToString("0.##") + "mA " + ensaio.configHP.medidas[i].freq.ToString() + "Hz";
                    }
                    else
                    {
                        // Other testers show the voltage range, time and maximum current.
                        s = ensaio.configHP.medidas[i].vMin.ToString() + "V a " + ensaio.configHP.medidas[i].vMax.ToString() + "V " + ensaio.configHP.medidas[i].tempo.ToString() + "s " + ensaio.configHP.medidas[i].iMax.ToString("0.##") + "mA ";
                    }

                    gfx.DrawString(s, fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;
                }

                string strI;
                // 65535.0 in the current reading is printed as "SUP" instead of a number. The same
                // marker value is checked in the GB and LC readings.
                if (resultado.resultadoHP.medidas[i].i != 65535.0)
                    strI = resultado.resultadoHP.medidas[i].i.ToString("0.##");
                else
                    strI = "SUP ";
                // The readings line is centred in the middle column, unlike the left-aligned
                // detail lines above it.
                gfx.DrawString("Leituras:   " + resultado.resultadoHP.medidas[i].v.ToString() + "V    " + strI + "mA ", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                offset += lineHeight;
            }
        }

        /// <summary>
        /// Insulation section. It has the same row structure as geraPDFHP, with a three-line
        /// configuration block (label, connection type, limits and time).
        /// </summary>
        private void geraPDFIR()
        {
            int lines;

            if (resultado.resultadoIR.quantMedidas == 0)
                return;

            if (offset > 792 - lineHeight)
            {
                novaPagina();
            }

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            if (resultado.testador == 105 || resultado.testador == 54)
                gfx.DrawString("Resistência de isolação - IEC 62353 5.3.4", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            else
                gfx.DrawString("Resistência de isolação", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;

            for (int i = 0; i < resultado.resultadoIR.quantMedidas; i++)
            {
                lines = 1;
                if (mostraObs)
                    if (!string.IsNullOrEmpty(ensaio.configIR.medidas[i].observacao))
                        lines++;
                if (mostraInstru && !string.IsNullOrEmpty(ensaio.configIR.medidas[i].instrucao))
                {
                    if (gfx.MeasureString(ensaio.configIR.medidas[i].instrucao, fontInstrucao).Width <= 341)
                        lines += 2;
                    else
                        lines += 3;
                }
                // Configuration adds three lines: the label, the connection-type line and the
                // resistance/time line.
                if (mostraConfig)
                    lines += 3;

                if (offset > 792 - lineHeight * lines)
                {
                    novaPagina();
                }

                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight * lines);
                gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, offset, 50, lineHeight * lines), XStringFormats.Center);
                ordem++;

                if (resultado.resultadoIR.medidas[i].resultado == 0)
                    gfx.DrawString("Aprovado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoIR.medidas[i].resultado == 1)
                    gfx.DrawString("Reprovado-RMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else
                    gfx.DrawString("Reprovado-RMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);

                if (mostraObs)
                    insereObservacao(ensaio.configIR.medidas[i].observacao);
                if (mostraInstru)
                    insereInstrucao(ensaio.configIR.medidas[i].instrucao);

                if (mostraConfig)
                {
                    gfx.DrawString("Configurações:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;

                    // tipo 0 and 1 pick their figure description. Any other value prints the third
                    // description.
                    if (ensaio.configIR.medidas[i].tipo == 0)
                        gfx.DrawString("Fase/neutro para gabinete/terminal de aterramento - IEC 62353 - Figura 9", fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    else if (ensaio.configIR.medidas[i].tipo == 1)
                        gfx.DrawString("Fase/neutro para parte aplicada - IEC 62353 - Figura 10", fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    else
                        gfx.DrawString("Gabinete/terminal de aterramento para parte aplicada - IEC 62353 - Figura 11", fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);

                    offset += lineHeight;

                    // An upper limit of 1000000 or less is printed as a range in kR. Anything
                    // above prints only the lower limit, formatted by Utils.RIR2string, as "acima
                    // de".
                    if (ensaio.configIR.medidas[i].r_max <= 1000000)
                        gfx.DrawString("Resistência de " + Utils.RIR2string(ensaio.configIR.medidas[i].r_min) + " a " + ensaio.configIR.medidas[i].r_max.ToString() + "kR  Tempo: " + ensaio.configIR.medidas[i].tempo.ToString() + "s", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    else
                        gfx.DrawString("Resistência acima de " + Utils.RIR2string(ensaio.configIR.medidas[i].r_min) + " Tempo: " + ensaio.configIR.medidas[i].tempo.ToString() + "s", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);

                    offset += lineHeight;
                }

                // For these tester codes the reading shows the resistance only. Others also print
                // the applied voltage.
                if (resultado.testador == 105 || resultado.testador == 54)
                    gfx.DrawString("Leitura: " + Utils.RIR2string(resultado.resultadoIR.medidas[i].r), fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                else
                    gfx.DrawString("Leitura: " + Utils.RIR2string(resultado.resultadoIR.medidas[i].r) + " " + resultado.resultadoIR.medidas[i].v.ToString() + "V", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                offset += lineHeight;
            }
        }

        /// <summary>
        /// Ground section. The heading wording and the configuration block depend on the tester
        /// code, so the line count uses the same code test as the drawing below.
        /// </summary>
        private void geraPDFGB()
        {
            int lines;

            if (resultado.resultadoGB.quantMedidas == 0)
                return;

            if (offset > 792 - lineHeight)
            {
                novaPagina();
            }

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            if (resultado.testador == 105 || resultado.testador == 54)
                gfx.DrawString("Resistência do terra de proteção - IEC 62353 5.3.2", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            else if (resultado.testador == 51 || resultado.testador == 116 || resultado.testador == 56)
                gfx.DrawString("Continuidade de aterramento", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            else
                gfx.DrawString("Resistência de aterramento", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;

            for (int i = 0; i < resultado.resultadoGB.quantMedidas; i++)
            {
                lines = 1;
                if (mostraObs)
                    if (!string.IsNullOrEmpty(ensaio.configGB.medidas[i].observacao))
                        lines++;
                if (mostraInstru && !string.IsNullOrEmpty(ensaio.configGB.medidas[i].instrucao))
                {
                    if (gfx.MeasureString(ensaio.configGB.medidas[i].instrucao, fontInstrucao).Width <= 341)
                        lines += 2;
                    else
                        lines += 3;
                }
              
                // These two tester codes draw three configuration lines (label, figure, limits).
                // All others draw two (label, settings).
                if (mostraConfig)
                {
                    if (resultado.testador == 105 || resultado.testador == 54)
                        lines += 3;
                    else
                        lines += 2;
                }

                if (offset > 792 - lineHeight * lines)
                {
                    novaPagina();
                }

                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight * lines);
                gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, offset, 50, lineHeight * lines), XStringFormats.Center);
                ordem++;

                if (resultado.resultadoGB.medidas[i].resultado == 0)
                    gfx.DrawString("Aprovado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoGB.medidas[i].resultado == 1)
                    gfx.DrawString("Reprovado-RMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else
                    gfx.DrawString("Reprovado-RMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);

                if (mostraObs)
                    insereObservacao(ensaio.configGB.medidas[i].observacao);
                if (mostraInstru)
                    insereInstrucao(ensaio.configGB.medidas[i].instrucao);

                if (mostraConfig)
                {
                    gfx.DrawString("Configurações:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;

                    // Three configuration layouts: resistance range in mR with a figure line,
                    // current/time/max resistance, or the same plus frequency for the remaining
                    // testers.
                    if (resultado.testador == 105 || resultado.testador == 54)
                    {
                        gfx.DrawString("IEC 62353 - Figura 1", fontInstrucao, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                        gfx.DrawString("Tempo: " + ensaio.configGB.medidas[i].tempo.ToString() + "s   Resistência: " + ensaio.configGB.medidas[i].r_min.ToString() + "mR a " + ensaio.configGB.medidas[i].r_max.ToString() + "mR", fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                    }
                    else if (resultado.testador == 51 || resultado.testador == 116 || resultado.testador == 56)
                    {
                        gfx.DrawString("Corrente: " + ensaio.configGB.medidas[i].i.ToString() + "A   Tempo: " + ensaio.configGB.medidas[i].tempo.ToString() + "s   Resistência: " + ensaio.configGB.medidas[i].r_max.ToString() + "mR", fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                    }
                    else
                    {
                        gfx.DrawString("Corrente: " + ensaio.configGB.medidas[i].i.ToString() + "A   Tempo: " + ensaio.configGB.medidas[i].tempo.ToString() + "s   Resistência: " + ensaio.configGB.medidas[i].r_max.ToString() + "mR   Frequência: " + ensaio.configGB.medidas[i].freq.ToString() + "Hz", fontTexto, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                    }
                }

                string strR;
                // 65535 is shown as "SUP ". Any other value prints as a number in mOhms.
                if (resultado.resultadoGB.medidas[i].r != 65535)
                    strR = resultado.resultadoGB.medidas[i].r.ToString();
                else
                    strR = "SUP ";
                // The current unit differs by tester: mA for these two codes, A for the rest. The
                // value itself is printed unscaled in both cases.
                if (resultado.testador == 105 || resultado.testador == 54)
                    gfx.DrawString("Leituras:   " + resultado.resultadoGB.medidas[i].i.ToString() + "mA    " + strR + " mOhms", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                else
                    gfx.DrawString("Leituras:   " + resultado.resultadoGB.medidas[i].i.ToString() + "A    " + strR + " mOhms", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                offset += lineHeight;
            }
        }

        /// <summary>
        /// Leakage current section. For testers outside the two special codes it adds a
        /// supply-voltage row under the heading. Each measurement then gets the common row layout
        /// with either single or AC/DC readings.
        /// </summary>
        private void geraPDFLC()
        {
            int lines;
            
            if (resultado.resultadoLC.quantMedidas == 0)
                return;

            // Lookup for switch states: false indexes "OFF" and true indexes "ON ".
            String [] on_or_off = {"OFF", "ON "};

            if (offset > 792 - lineHeight)
            {
                novaPagina();
            }

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            if (resultado.testador == 105 || resultado.testador == 54)
                gfx.DrawString("Corrente de fuga - IEC 62353 5.3.3", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            else
                gfx.DrawString("Corrente de fuga", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;

            // The supply-voltage row appears only for testers other than these two codes. It takes
            // one line and is drawn before the per-measurement page-break checks.
            if (resultado.testador != 105 && resultado.testador != 54)
            {
                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
                string s;
                // All three phase voltages are shown only when neither the second nor the third
                // holds the 65535 marker. Otherwise only the first is printed.
                if (resultado.resultadoLC.vAlimF2 != 65535 && resultado.resultadoLC.vAlimF3 != 65535)
                    s = "Tensão de alimentação: " + resultado.resultadoLC.vAlim.ToString() + "V " + resultado.resultadoLC.vAlimF2.ToString() + "V " + resultado.resultadoLC.vAlimF3.ToString() + "V";
                else
                    s = "Tensão de alimentação: " + resultado.resultadoLC.vAlim.ToString() + "V";
                // The configured min/max supply limits are added only when a configuration exists,
                // so the second constructor still produces this row.
                if (ensaio != null)
                    s += "  -  Mínimo: " + ensaio.configLC.valimMin.ToString() + "V  -  Máximo: " + ensaio.configLC.valimMax.ToString() + "V";
                gfx.DrawString(s, fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
                offset += lineHeight;
            }

            for (int i = 0; i < resultado.resultadoLC.quantMedidas; i++)
            {
                lines = 1;
                if (mostraObs)
                    if (!string.IsNullOrEmpty(ensaio.configLC.medidas[i].observacao))
                        lines++;
                // Configuration takes the label + 3 lines, and one more for the three-phase line
                // of the testers other than these two.
                if (mostraConfig)
                {
                    lines += 4;
                    if (resultado.testador != 105 && resultado.testador != 54 && ensaio.configLC.temModTrif)
                        lines++;
                }
                // Instruction lines are counted after the configuration here, but the drawing
                // order below is the same as in the other sections: observation, instruction,
                // configuration.
                if (mostraInstru && !string.IsNullOrEmpty(ensaio.configLC.medidas[i].instrucao))
                {
                    if (gfx.MeasureString(ensaio.configLC.medidas[i].instrucao, fontInstrucao).Width <= 341)
                        lines += 2;
                    else
                        lines += 3;
                }

                if (offset > 792 - lineHeight * lines)
                {
                    novaPagina();
                }

                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight * lines);
                gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, offset, 50, lineHeight * lines), XStringFormats.Center);
                ordem++;

                // For these two testers one result code decides the text, as in geraPDFHP.
                if (resultado.testador == 105 || resultado.testador == 54)
                {
                    if (resultado.resultadoLC.medidas[i].resultado == 0)
                        gfx.DrawString("Aprovado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                    else if (resultado.resultadoLC.medidas[i].resultado == 1)
                        gfx.DrawString("Reprovado-IMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                    else
                        gfx.DrawString("Reprovado-IMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                }
                else
                {
                    // Other testers carry separate AC and DC codes. A code of 1 on either one wins
                    // over a 2, so a row with AC = 2 and DC = 1 prints the IMAX failure.
                    if (resultado.resultadoLC.medidas[i].resultadoCA == 1 || resultado.resultadoLC.medidas[i].resultadoCC == 1)
                        gfx.DrawString("Reprovado-IMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                    else if (resultado.resultadoLC.medidas[i].resultadoCA == 2 || resultado.resultadoLC.medidas[i].resultadoCC == 2)
                        gfx.DrawString("Reprovado-IMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                    else
                        gfx.DrawString("Aprovado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                }

                if (mostraObs)
                    insereObservacao(ensaio.configLC.medidas[i].observacao);
                if (mostraInstru)
                    insereInstrucao(ensaio.configLC.medidas[i].instrucao);

                if (mostraConfig)
                {
                    gfx.DrawString("Configurações:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;

                    // These two testers draw three configuration lines (method/location/polarity,
                    // fixed polarity text, current and times). The others draw three or four lines
                    // of switch states and limits.
                    if (resultado.testador == 105 || resultado.testador == 54)
                    {
                        // Method, location and polarity are integer indexes into the LCMetodo,
                        // LCLocal and LCPolaridade name tables.
                        string s = "Método: " + LCMetodo.toString[ensaio.configLC.medidas[i].metodo] + " - Local: " + LCLocal.toString[ensaio.configLC.medidas[i].local] + " - Polaridade: " + LCPolaridade.toString[ensaio.configLC.medidas[i].polaridade];
                        gfx.DrawString(s, fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                        gfx.DrawString("Polaridade direta e invertida", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                        gfx.DrawString("Corrente: " + ensaio.configLC.medidas[i].i_min.ToString() + "uA a " + ensaio.configLC.medidas[i].i_max.ToString() + "uA  Tempo1: " + ensaio.configLC.medidas[i].tempo1.ToString() + "s  Tempo2: " + ensaio.configLC.medidas[i].tempo2.ToString() + "s", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                    }
                    else
                    {
                        gfx.DrawString("Neutro-S1: " + on_or_off[ensaio.configLC.medidas[i].S1 ? 1 : 0] + "      Inversora-S5: " + on_or_off[ensaio.configLC.medidas[i].S5 ? 1 : 0] + "      Terra-S7: " + on_or_off[ensaio.configLC.medidas[i].S7 ? 1 : 0] + "      S9: " + on_or_off[ensaio.configLC.medidas[i].S9 ? 1 : 0], fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                        gfx.DrawString("DMT1: " + DMTnomes.strDMT1[ensaio.configLC.medidas[i].DMT1] + "  DMT2: " + DMTnomes.strDMT2[ensaio.configLC.medidas[i].DMT2] + "  S10: " + on_or_off[ensaio.configLC.medidas[i].S10 ? 1 : 0] + "  S12: " + on_or_off[ensaio.configLC.medidas[i].S12 ? 1 : 0] + "  S13: " + on_or_off[ensaio.configLC.medidas[i].S13 ? 1 : 0], fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                        gfx.DrawString("Tempo1: " + ensaio.configLC.medidas[i].tempo1.ToString() + "s  Tempo2: " + ensaio.configLC.medidas[i].tempo2.ToString() + "s  Corrente máx: " + ensaio.configLC.medidas[i].CAmax.ToString() + "uA CA  " + ensaio.configLC.medidas[i].CCmax.ToString() + "uA CC", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;

                        // The extra phase-switch line is drawn only when three-phase is
                        // configured, which matches the extra line counted in the row height
                        // above.
                        if (ensaio.configLC.temModTrif)
                        {
                            gfx.DrawString("Fase1-SF1: " + on_or_off[ensaio.configLC.medidas[i].SF1 ? 1 : 0] + "      Fase2-SF2: " + on_or_off[ensaio.configLC.medidas[i].SF2 ? 1 : 0] + "      Fase3-SF3: " + on_or_off[ensaio.configLC.medidas[i].SF3 ? 1 : 0], fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                            offset += lineHeight;
                        }
                    }
                }

                // A single leakage reading in uA, with 65535 printed as SUP.
                if (resultado.testador == 105 || resultado.testador == 54)
                {
                    if (resultado.resultadoLC.medidas[i].ifuga != 65535)
                        gfx.DrawString("Leitura:  " + resultado.resultadoLC.medidas[i].ifuga.ToString() + "uA", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                    else
                        gfx.DrawString("Leitura:  SUP uA", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                    offset += lineHeight;
                }
                else
                {
                    // AC and DC readings are put on one line. Either one holding 65535 is replaced
                    // by "SUP ".
                    string s = "Leitura: ";
                    if (resultado.resultadoLC.medidas[i].ifugaCA != 65535)
                        s += resultado.resultadoLC.medidas[i].ifugaCA.ToString() + "uA CA ";
                    else
                        s += "SUP ";
                    if (resultado.resultadoLC.medidas[i].ifugaCC != 65535)
                        s += resultado.resultadoLC.medidas[i].ifugaCC.ToString() + "uA CC";
                    else
                        s += "SUP ";

                    gfx.DrawString(s, fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                    offset += lineHeight;
                }
            }
        }

        /// <summary>
        /// Functional test section. Its rows have no observation line, and the configuration block
        /// comes before the instruction, unlike the other sections.
        /// </summary>
        private void geraPDFTF()
        {
            int lines;

            if (resultado.resultadoTF.quantMedidas == 0)
                return;

            if (offset > 792 - lineHeight)
            {
                novaPagina();
            }

            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight);
            gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight);
            if (resultado.testador == 105 || resultado.testador == 54)
                gfx.DrawString("Teste funcional - IEC 62353 5.4", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            else
                gfx.DrawString("Teste funcional", fontTextoBold, XBrushes.Black, new XRect(54, offset, 495, lineHeight), XStringFormats.Center);
            offset += lineHeight;

            // The line count covers readings, configuration and instruction only, since nothing in
            // this section draws an observation.
            for (int i = 0; i < resultado.resultadoTF.quantMedidas; i++)
            {
                lines = 1;
                // Configuration takes the label + 1 line for these testers, label + 2 for the
                // others.
                if (mostraConfig)
                {
                    if (resultado.testador == 105 || resultado.testador == 54)
                        lines += 2;
                    else
                        lines += 3;
                }
                if (mostraInstru && !string.IsNullOrEmpty(ensaio.configTF.medidas[i].instrucao))
                {
                    if (gfx.MeasureString(ensaio.configTF.medidas[i].instrucao, fontInstrucao).Width <= 341)
                        lines += 2;
                    else
                        lines += 3;
                }

                if (offset > 792 - lineHeight * lines)
                {
                    novaPagina();
                }

                gfx.DrawLine(penTabela, 50, offset, 545, offset);
                gfx.DrawLine(penTabela, 50, offset, 50, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 100, offset, 100, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 445, offset, 445, offset + lineHeight * lines);
                gfx.DrawLine(penTabela, 545, offset, 545, offset + lineHeight * lines);
                gfx.DrawString(ordem.ToString(), fontTexto, XBrushes.Black, new XRect(50, offset, 50, lineHeight * lines), XStringFormats.Center);
                ordem++;

                // Codes not listed leave the result cell empty.
                if (resultado.resultadoTF.medidas[i].resultado == 0)
                    gfx.DrawString("Aprovado", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoTF.medidas[i].resultado == 3)
                    gfx.DrawString("Reprovado-IMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoTF.medidas[i].resultado == 4)
                    gfx.DrawString("Reprovado-IMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoTF.medidas[i].resultado == 1)
                    gfx.DrawString("Reprovado-VMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoTF.medidas[i].resultado == 2)
                    gfx.DrawString("Reprovado-VMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoTF.medidas[i].resultado == 5)
                    gfx.DrawString("Reprovado-PMAX", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);
                else if (resultado.resultadoTF.medidas[i].resultado == 6)
                    gfx.DrawString("Reprovado-PMIN", fontTexto, XBrushes.Black, new XRect(445, offset, 100, lineHeight * lines), XStringFormats.Center);

                // The configuration is drawn before the instruction here, so the instruction lines
                // sit between the settings and the readings.
                if (mostraConfig)
                {
                    gfx.DrawString("Configurações:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;

                    if (resultado.testador == 105 || resultado.testador == 54)
                    {
                        // The configured control mode picks the limit pair: 1 shows a current
                        // range in A, anything else shows a power range in VA.
                        if (ensaio.configTF.formaControle == 1)
                            gfx.DrawString("Tensão: " + ensaio.configTF.medidas[i].v_min.ToString() + "V a " + ensaio.configTF.medidas[i].v_max.ToString() + "V  Corrente: " + ensaio.configTF.medidas[i].i_min.ToString() + "A a " + ensaio.configTF.medidas[i].i_max.ToString() + "A", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        else
                            gfx.DrawString("Tensão: " + ensaio.configTF.medidas[i].v_min.ToString() + "V a " + ensaio.configTF.medidas[i].v_max.ToString() + "V  Potência: " + ensaio.configTF.medidas[i].p_min.ToString() + "VA a " + ensaio.configTF.medidas[i].p_max.ToString() + "VA", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                    }
                    else
                    {
                        gfx.DrawString("Tensão: " + ensaio.configTF.medidas[i].v_min.ToString() + "V a " + ensaio.configTF.medidas[i].v_max.ToString() + "V  Corrente: " + ensaio.configTF.medidas[i].i_min.ToString() + "A a " + ensaio.configTF.medidas[i].i_max.ToString() + "A  FP: " + ensaio.configTF.medidas[i].fp_min.ToString() + "  a " + ensaio.configTF.medidas[i].fp_max.ToString(), fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                        gfx.DrawString("Pot. ativa: " + ensaio.configTF.medidas[i].pat_min.ToString() + "W a " + ensaio.configTF.medidas[i].pat_max.ToString() + "W  Pot. aparente: " + ensaio.configTF.medidas[i].pap_min.ToString() + "VA a " + ensaio.configTF.medidas[i].pap_max.ToString() + "VA", fontTexto, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                        offset += lineHeight;
                    }
                }

                if (mostraInstru)
                    insereInstrucao(ensaio.configTF.medidas[i].instrucao);

                // The reading format follows resultadoTF.formaControle, which is read separately
                // from the configured mode above. Mode 1 prints i_p as amps with 3 decimals,
                // otherwise as VA with none.
                if (resultado.testador == 105 || resultado.testador == 54)
                {
                    if (resultado.resultadoTF.formaControle == 1)
                        gfx.DrawString("Leituras: " + resultado.resultadoTF.medidas[i].v.ToString("F1") + "V " + resultado.resultadoTF.medidas[i].i_p.ToString("F3") + "A", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                    else
                        gfx.DrawString("Leituras: " + resultado.resultadoTF.medidas[i].v.ToString("F1") + "V " + resultado.resultadoTF.medidas[i].i_p.ToString("F0") + "VA", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                }
                else
                {
                    // Other testers print voltage, current, apparent and active power and power
                    // factor on one line.
                    gfx.DrawString("Leituras: " + resultado.resultadoTF.medidas[i].v.ToString("F1") + "V " + resultado.resultadoTF.medidas[i].i.ToString() + "A " + resultado.resultadoTF.medidas[i].pap.ToString() + "VA " + resultado.resultadoTF.medidas[i].pat.ToString() + "W " + resultado.resultadoTF.medidas[i].fp.ToString("F2") + "fp", fontTextoBold, XBrushes.Black, new XRect(104, offset, 395, lineHeight), XStringFormats.Center);
                }
                offset += lineHeight;
            }
        }

        /// <summary>
        /// Closes the current table at offset, stores the finished page and its graphics for later
        /// numbering, and opens a new page. The new page gets a short header and a mini
        /// identification table. It ends with offset positioned where the next row can start.
        /// </summary>
        private void novaPagina()
        {
            // The rows above only draw top borders, so this line gives the last row on the page
            // its bottom edge.
            gfx.DrawLine(penTabela, 50, offset, 545, offset);
            pages.Add(page);
            gfxs.Add(gfx);

            page = document.AddPage();
            gfx = XGraphics.FromPdfPage(page);

            // Layout trace: offset goes to 50, the short header adds 20 (70), plus 10 (80). The
            // date row spans 80 to 100 and the optional model/serial row 100 to 120. The closing
            // line then comes at 120, and the +40 gap puts the first row at 160, or at 140 without
            // the model/serial row.
            offset = 50;

            desenhaCabecalhoRalnolorSimplificado();

            offset += 10;

            // The small logo is centred on x = 487 and on y = offset + 20, in the space right of
            // the 380 pt wide mini table. The path is relative, as with the main logo.
            if (File.Exists("rsc/logo_88x40.png"))
            {
                XImage img = XImage.FromFile("rsc/logo_88x40.png");
                double imgw = (double)img.PixelWidth * 72 / img.HorizontalResolution;
                double imgh = (double)img.PixelHeight * 72 / img.HorizontalResolution;
                gfx.DrawImage(img, 487 - imgw / 2, offset + 20 - imgh / 2, imgw, imgh);
            }

            // The mini table ends at x = 430 instead of 545 to leave room for the logo. Its
            // columns are narrower than on page one: the operator cell sits at 240 to 310.
            gfx.DrawLine(penTabela, 50, offset, 430, offset);
            gfx.DrawLine(penTabela, 50, offset, 50, offset + 20);
            gfx.DrawLine(penTabela, 120, offset, 120, offset + 20);
            gfx.DrawLine(penTabela, 430, offset, 430, offset + 20);
            gfx.DrawString("Data-Hora", fontTextoBold, XBrushes.Black, new XRect(54, offset + 2, 66, 20), XStringFormats.TopLeft);
            gfx.DrawString(resultado.data.ToString("dd/MM/yyyy HH:mm:ss"), fontTexto, XBrushes.Black, new XRect(124, offset + 2, 176, 20), XStringFormats.TopLeft);
            if (!String.IsNullOrEmpty(resultado.operador))
            {
                gfx.DrawLine(penTabela, 240, offset, 240, offset + 20);
                gfx.DrawLine(penTabela, 310, offset, 310, offset + 20);
                gfx.DrawString("Operador", fontTextoBold, XBrushes.Black, new XRect(244, offset + 2, 66, 20), XStringFormats.TopLeft);
                gfx.DrawString(resultado.operador, fontTexto, XBrushes.Black, new XRect(314, offset + 2, 171, 20), XStringFormats.TopLeft);
            }

            offset += 20;

            if (!String.IsNullOrEmpty(resultado.tipoEquipamento) || !String.IsNullOrEmpty(resultado.id))
            {
                int x = 50;

                gfx.DrawLine(penTabela, 50, offset, 430, offset);
                gfx.DrawLine(penTabela, 430, offset, 430, offset + 20);

                if (!String.IsNullOrEmpty(resultado.tipoEquipamento))
                {
                    gfx.DrawLine(penTabela, x, offset, x, offset + 20);
                    gfx.DrawLine(penTabela, x + 70, offset, x + 70, offset + 20);
                    gfx.DrawString("Modelo", fontTextoBold, XBrushes.Black, new XRect(x + 4, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.tipoEquipamento, fontTexto, XBrushes.Black, new XRect(x + 74, offset + 2, 176, 20), XStringFormats.TopLeft);
                    // Serial moves 190 pt right here instead of 250, to fit the narrower table.
                    x = x + 190;
                }

                if (!String.IsNullOrEmpty(resultado.id))
                {
                    gfx.DrawLine(penTabela, x, offset, x, offset + 20);
                    gfx.DrawLine(penTabela, x + 70, offset, x + 70, offset + 20);
                    gfx.DrawString("Serial", fontTextoBold, XBrushes.Black, new XRect(x + 4, offset + 2, 66, 20), XStringFormats.TopLeft);
                    gfx.DrawString(resultado.id, fontTexto, XBrushes.Black, new XRect(x + 74, offset + 2, 171, 20), XStringFormats.TopLeft);
                }

                offset += 20;
            }

            // Bottom line of the mini table, then a 40 pt gap before the continued results.
            gfx.DrawLine(penTabela, 50, offset, 430, offset);
            offset += 40;
        }

        /// <summary>
        /// Draws the gray header box at fixed coordinates 50 to 90, with two centred light-gray
        /// text lines. It assumes the cursor is at 50 and moves it to 95.
        /// </summary>
        private void desenhaCabecalhoRalnolor()
        {
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 545, 50);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 90, 545, 90);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 50, 90);
            gfx.DrawLine(penCabecalhoRalnolor, 545, 50, 545, 90);

            gfx.DrawString("Documento gerado pelo software CONTROLADOR - versão 2.53", fontTexto, XBrushes.LightGray, new XRect(50, 50, 495, 20), XStringFormats.Center);
            gfx.DrawString("fornecido pela Ralnolor Ind. e Com. de Equip. Eletrônicos LTDA.", fontTexto, XBrushes.LightGray, new XRect(50, 70, 495, 20), XStringFormats.Center);

            // An optional image is drawn at the top right inside the box when the relative file
            // exists. Its size in points comes from pixels and dpi, as with the logos.
            if (File.Exists("rsc/lgetr"))
            {
                XImage img = XImage.FromFile("rsc/lgetr");
                double imgw = (double)img.PixelWidth * 72 / img.HorizontalResolution;
                double imgh = (double)img.PixelHeight * 72 / img.HorizontalResolution;
                gfx.DrawImage(img, 475, 55, imgw, imgh);
            }

            // Adds 45 to the cursor, which only lands below the 40 pt box because the caller set
            // offset to 50 first.
            offset += 45;
        }

        /// <summary>
        /// One-line version of the header, 20 pt tall, used at the top of every continuation page.
        /// It also assumes offset is 50 and moves it to 70.
        /// </summary>
        private void desenhaCabecalhoRalnolorSimplificado()
        {
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 545, 50);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 70, 545, 70);
            gfx.DrawLine(penCabecalhoRalnolor, 50, 50, 50, 70);
            gfx.DrawLine(penCabecalhoRalnolor, 545, 50, 545, 70);

            gfx.DrawString("CONTROLADOR - versão 2.53 - Ralnolor Ind. e Com. de Equip. Eletrônicos LTDA.", fontTexto, XBrushes.LightGray, new XRect(50, 50, 495, 20), XStringFormats.Center);

            offset += 20;
        }

        /// <summary>
        /// Writes "Pág i/n" near the bottom right of every page. The stored pages come first and
        /// the still-current page is last. With two breaks, pages holds 2 entries, so the total is
        /// 3: the stored pages get 1/3 and 2/3 and the current gfx gets 3/3.
        /// </summary>
        private void insereNumeracao()
        {
            int totalPaginas = pages.Count + 1;
            int i;

            // The loop exits with i equal to the number of stored pages, and the final stamp below
            // reuses that i as the last page's index.
            for(i = 0; i < totalPaginas-1; i++)
                gfxs[i].DrawString("Pág " + (i+1).ToString() + "/" + totalPaginas.ToString(), fontTexto, XBrushes.Black, new XRect(495, 802, 50, 20), XStringFormats.Center);

            gfx.DrawString("Pág " + (i + 1).ToString() + "/" + totalPaginas.ToString(), fontTexto, XBrushes.Black, new XRect(495, 802, 50, 20), XStringFormats.Center);
        }

        /// <summary>
        /// Splits the text into at most two lines of 341 pt, cutting one character at a time.
        /// Anything past the second line is dropped. Empty text draws nothing,
        /// not even the label.
        /// </summary>
        private void insereInstrucao(string instrucao)
        {
            string str1 = instrucao;
            string str2 = "";

            // Removes one character from the end at a time until the first line measures 341 pt or
            // less in the 10 pt font. A 500 pt text keeps roughly its first 341 pt here.
            while (gfx.MeasureString(str1, fontInstrucao).Width > 341)
                str1 = str1.Substring(0, str1.Length - 1);

            // If anything was cut, the remainder starts exactly where the first line ended. It is
            // trimmed to 341 pt the same way, so text longer than two lines loses its tail.
            if (str1.Length < instrucao.Length)
            {
                str2 = instrucao.Substring(str1.Length);
                while (gfx.MeasureString(str2, fontInstrucao).Width > 341)
                    str2 = str2.Substring(0, str2.Length - 1);
            }

            // The label and lines are drawn only when the first line is non-empty. This matches
            // the section methods, which add no height for an empty instruction.
            if (str1.Length > 0)
            {
                gfx.DrawString("Instrução:", fontTextoBold, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;
                gfx.DrawString(str1, fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                offset += lineHeight;

                if (str2.Length > 0)
                {
                    gfx.DrawString(str2, fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
                    offset += lineHeight;
                }
            }
        }

        /// <summary>
        /// Draws at most one 341 pt line of the observation, trimmed from the end, and moves the
        /// cursor one line. Empty or null text draws nothing and leaves offset unchanged, which
        /// matches the line counting in the section methods.
        /// </summary>
        private void insereObservacao(string observacao)
        {
            string str;

            if (string.IsNullOrEmpty(observacao))
                return;

            str = observacao;
            // Characters past 341 pt are dropped, not wrapped, because the row height reserves a
            // single line for the observation.
            while (gfx.MeasureString(str, fontInstrucao).Width > 341)
                str = str.Substring(0, str.Length - 1);

            gfx.DrawString(str, fontInstrucao, XBrushes.Black, new XRect(104, offset, 495, lineHeight), XStringFormats.TopLeft);
            offset += lineHeight;
        }
    }
}
