/*
 * Lists every file in the configured folder once the form is shown, and on double-click returns
 * the chosen file's full path through ensaioSelecionado, closing with DialogResult OK.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace editor
{
    public partial class FormListaArquivosEnsaio : Form
    {
        /// <summary>
        /// Set only by a double-click on a row, so it stays null if the form closes any other way.
        /// </summary>
        public String ensaioSelecionado;

        public FormListaArquivosEnsaio()
        {
            InitializeComponent();
        }

        private void FormListaArquivosEnsaio_Shown(object sender, EventArgs e)
        {
            // A missing folder leaves the list empty.
            if (Directory.Exists(Program.pastaArquivosConfiguracao))
            {
                var lResults = Directory.GetFiles(Program.pastaArquivosConfiguracao);

                foreach (string lArquivo in lResults)
                {
                    ListViewItem lNovoItem = new ListViewItem(Path.GetFileNameWithoutExtension(lArquivo));
                    // The full path goes in Tag because the row text drops the folder and
                    // extension.
                    lNovoItem.Tag = lArquivo;
                    this.listViewArquivos.Items.Add(lNovoItem);
                }
            }
        }

        private void listViewArquivos_DoubleClick(object sender, EventArgs e)
        {
            if (listViewArquivos.SelectedItems.Count > 0)
            {
                ensaioSelecionado = listViewArquivos.SelectedItems[0]
                    .Tag.ToString();

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }
    }
}
