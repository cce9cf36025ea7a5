/*
 * When the window is shown, the result file named on the command line is read as XML, its test
 * file is loaded if it exists, and a PDF report is built and saved. The label then shows the saved
 * path, or a notice that no report was written. Any failure while reading either file shows an
 * error box, is logged, and leaves the label empty.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Serilog;

namespace CONTROLADOR
{
    /// <summary>
    /// Main window. When shown, it reads the result file, makes its PDF report and shows the
    /// saved path.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set from Program's first argument; null or empty means there is nothing to report.
        /// </summary>
        String arquivoResultado;

        public Form1(String _arquivoResultado)
        {
            arquivoResultado = _arquivoResultado;

            InitializeComponent();
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(arquivoResultado))
                return;

            ResultadoPDF resultadoPDF;

            // The test file named in the result gives the full report; without it the report
            // holds the result alone.
            try
            {
                Resultado resultado;
                using (var stream = File.OpenRead(arquivoResultado))
                    resultado = (Resultado)new XmlSerializer(typeof(Resultado)).Deserialize(stream);

                // File.Exists is false for the default "" too, so a result with no test file gets
                // the result-only report.
                if (File.Exists(resultado.arquivoEnsaio))
                {
                    ConfigEnsaio ensaio;
                    using (var stream = File.OpenRead(resultado.arquivoEnsaio))
                        ensaio = (ConfigEnsaio)new XmlSerializer(typeof(ConfigEnsaio)).Deserialize(stream);
                    resultadoPDF = new ResultadoPDF(this, ensaio, resultado);
                }
                else
                    resultadoPDF = new ResultadoPDF(this, resultado);
            }
            catch (Exception ex)
            {
                MessageBox.Show("O arquivo de resultado não pôde ser lido: " + arquivoResultado, "Erro de leitura", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Error("Erro na leitura do arquivo: " + arquivoResultado);
                Log.Debug(ex, "Exceção");
                return;
            }

            // A null return is treated as no report written.
            string arq = resultadoPDF.gravaResultadoPDF();

            if (arq != null)
                labelRelatorio.Text = arq;
            else
                labelRelatorio.Text = "Nenhum relatório foi gravado.";
        }
    }
}
