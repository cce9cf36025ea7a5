namespace editor
{
    partial class FormListaArquivosEnsaio
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chArquivo = new System.Windows.Forms.ColumnHeader();
            this.listViewArquivos = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // chArquivo
            // 
            this.chArquivo.Text = "Nome do arquivo";
            this.chArquivo.Width = 476;
            // 
            // listViewArquivos
            // 
            this.listViewArquivos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewArquivos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArquivo});
            this.listViewArquivos.FullRowSelect = true;
            this.listViewArquivos.HideSelection = false;
            this.listViewArquivos.Location = new System.Drawing.Point(12, 12);
            this.listViewArquivos.MultiSelect = false;
            this.listViewArquivos.Name = "listViewArquivos";
            this.listViewArquivos.Size = new System.Drawing.Size(476, 426);
            this.listViewArquivos.TabIndex = 1;
            this.listViewArquivos.UseCompatibleStateImageBehavior = false;
            this.listViewArquivos.View = System.Windows.Forms.View.Details;
            this.listViewArquivos.DoubleClick += new System.EventHandler(this.listViewArquivos_DoubleClick);
            // 
            // FormListaArquivosEnsaio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 450);
            this.Controls.Add(this.listViewArquivos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormListaArquivosEnsaio";
            this.Text = "Arquivos de ensaio";
            this.Shown += new System.EventHandler(this.FormListaArquivosEnsaio_Shown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColumnHeader chArquivo;
        private System.Windows.Forms.ListView listViewArquivos;
    }
}
