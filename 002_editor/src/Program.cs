using System;
using System.IO;
using System.Windows.Forms;

namespace editor
{
    static class Program
    {
        /// <summary>
        /// Folder of the test files, "ensaios" beside the executable.
        /// </summary>
        public static string pastaArquivosConfiguracao = Path.GetDirectoryName(Application.ExecutablePath) + "\\ensaios";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormListaArquivosEnsaio());
        }
    }
}
