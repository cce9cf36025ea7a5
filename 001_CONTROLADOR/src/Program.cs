using System;
using System.IO;
using System.Windows.Forms;
using PdfSharp.Fonts;
using Serilog;

namespace CONTROLADOR
{
    static class Program
    {
        /// <summary>
        /// The first argument is the result file that the tester hands over. Without one the
        /// window opens with nothing to report.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(Path.GetDirectoryName(Application.ExecutablePath) + "\\log.txt")
                .CreateLogger();

            // Fonts the system can't give come from the resolver shipped with PDFsharp.
            GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args.Length > 0 ? args[0] : null));

            Log.CloseAndFlush();
        }
    }
}
