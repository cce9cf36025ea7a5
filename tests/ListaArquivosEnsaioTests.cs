/*
 * Tests that FormListaArquivosEnsaio lists the files in Program.pastaArquivosConfiguracao by name
 * without extension, keeping each full path in the item's Tag. They also check that a double click
 * on the selected item stores that path in ensaioSelecionado and closes the form with OK, and that
 * a folder that does not exist gives an empty list. Each test sets the static folder before it
 * creates and shows the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using editor;
using Xunit;

public class ListaArquivosEnsaioTests
{
    /// <summary>
    /// Shows the form and pumps pending messages before returning the list control found by its
    /// name.
    /// </summary>
    static ListView Lista(FormListaArquivosEnsaio form)
    {
        form.Show();
        Application.DoEvents();
        return (ListView)form.Controls["listViewArquivos"];
    }

    [Fact]
    public void ListaOsArquivosDaPastaEDuploCliqueEscolheUm()
    {
        string pasta = Relatorio.NovaPasta();
        File.WriteAllText(Path.Combine(pasta, "HG371.xml"), "");
        File.WriteAllText(Path.Combine(pasta, "HP5kV.ens"), "");
        Program.pastaArquivosConfiguracao = pasta;

        using (var form = new FormListaArquivosEnsaio())
        {
            var lista = Lista(form);
            // Items are sorted by text because directory enumeration order is not guaranteed.
            var itens = lista.Items.Cast<ListViewItem>().OrderBy(i => i.Text).ToArray();
            Assert.Equal(new[] { "HG371", "HP5kV" }, itens.Select(i => i.Text));
            Assert.Equal(Path.Combine(pasta, "HP5kV.ens"), itens[1].Tag);

            itens[1].Selected = true;
            // OnDoubleClick is protected on Control, so it is called by reflection to raise the
            // list's DoubleClick without a mouse.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lista, new object[] { EventArgs.Empty });

            Assert.Equal(Path.Combine(pasta, "HP5kV.ens"), form.ensaioSelecionado);
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
    }

    [Fact]
    public void PastaInexistenteDeixaAListaVazia()
    {
        // A random name under the temp folder that is never created.
        Program.pastaArquivosConfiguracao = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        using (var form = new FormListaArquivosEnsaio())
            Assert.Empty(Lista(form).Items);
    }
}
